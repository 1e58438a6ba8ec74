using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IEdw
{
    /// <summary>
    /// Contract for the display states of a document.
    /// </summary>
    public interface IEdw_DisplayStateMgr
    {
        /// <summary>
        /// Rebuilt on every read.
        /// </summary>
        List<IEdw_DisplayState> DisplayStates { get; }
        /// <summary>
        /// Whether display states follow configurations.
        /// </summary>
        bool LinkToConfigs { [return: MarshalAs(UnmanagedType.U1)] get; }
        /// <summary>
        /// ID must come from IEdw_DisplayState.ID.
        /// </summary>
        IEdw_DisplayState WrapID(Int64 ID);

        event ActiveDisplayStateChanged OnActiveDisplayStateChanged;


        public delegate void ActiveDisplayStateChanged();
    }
}
