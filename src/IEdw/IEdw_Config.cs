using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IEdw
{
    /// <summary>
    /// Contract for one configuration, identified by its ID.
    /// </summary>
    public interface IEdw_Config
    {
        /********** Properties ***********/
        Int64 ID { get; }
        /// <summary>
        /// The setter has no effect; the value comes from the configuration.
        /// </summary>
        bool Has3dViews { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        [return: MarshalAs(UnmanagedType.U1)]
        bool HasDisplayStates();
        /// <summary>
        /// Created on the first call and cached.
        /// </summary>
        IEdw_DisplayStateMgr GetDisplayStateMgr();
    }
}
