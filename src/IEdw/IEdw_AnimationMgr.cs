using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IEdw
{
    /// <summary>
    /// Contract for playing the document's animations.
    /// </summary>
    public interface IEdw_AnimationMgr
    {
        /// <summary>
        /// Null or empty names are ignored by the setter.
        /// </summary>
        string ActiveAnimationName { get; set; }
        Int32 LoopType { get; }
        Single Speed { get; }

        event AnimationCompleteDelegate OnAnimationCompleted;
        event AnimationStartDelegate OnAnimationStarted;


        public delegate void AnimationCompleteDelegate();
        public delegate void AnimationStartDelegate();
    }
}
