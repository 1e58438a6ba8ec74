/*
 * Declares control of named explode states and behavior animations. Explodes lists the names that
 * ExplodeOrCollapse and ResetExplode take, and SetExplodeTick moves an explode by a float amount.
 * Separate calls stop, pause and resume behavior animations. Changes are reported through
 * OnExplodeChanged with a string and an Int64 ID, and timer steps through OnExplodeTimer with a
 * float.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace IEdw
{
    public interface IEdw_ExplodeMgr
    {
        bool HasExplodes { [return: MarshalAs(UnmanagedType.U1)] get; }
        List<string> Explodes { get; }

        void ExplodeOrCollapse(string explname, [MarshalAs(UnmanagedType.U1)] bool explode);
        void ResetExplode(string explname);
        void SetExplodeTick(float inPercent);
        void StopBehaviorAnimations([MarshalAs(UnmanagedType.U1)] bool alsoGoHome);
        void PauseBehaviorAnimations();
        void ResumeBehaviorAnimations();
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetExploded(); //To check whether the model has been exploded

        /// <summary>
        /// The ref bool is a second result: callers must assign it before the call and read it
        /// afterwards.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool HasValidBehaviors(ref bool anyOtherAnimationActive);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsWorkingOnTicker();
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetAutoExplodeNotPossible();
        void SetHoopsSlideRatio(float inRatio);
        float GetHoopsSliderRatio();
        void DoAutoExplode([MarshalAs(UnmanagedType.U1)] bool iIsUsingTicker);
        void ResetDefaultExplode();

        event ExplodeRefreshUIDelegate OnExplodeChanged;
        event ExplodeTimerDelegate OnExplodeTimer;

        public delegate void ExplodeRefreshUIDelegate(string opt, Int64 id);
        public delegate void ExplodeTimerDelegate(float expldecimalcontrol);
    }
}
