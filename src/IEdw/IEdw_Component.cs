using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IEdw
{
    /// <summary>
    /// Contract for one component of an assembly, identified by its ID.
    /// </summary>
    public interface IEdw_Component
    {
        /********** Properties ***********/
        Int64 ID { get; }
        /// <summary>
        /// Reads and writes the suppression state, so true means suppressed.
        /// </summary>
        bool Visibility { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool IsSpeedPakNode { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool IsSingleConfig { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool Translucency { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool IsExpanded { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        /// <summary>
        /// IDs in the same form as ID; 0 when there is no parent.
        /// </summary>
        Int64 ParentID { get; }
        Int64 RootComponentID { get; }
        bool DefaultVisibility { [return: MarshalAs(UnmanagedType.U1)] get; }
    }
}
