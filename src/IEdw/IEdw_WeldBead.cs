using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IEdw
{
    /// <summary>
    /// Contract for one weld bead, identified by its ID.
    /// </summary>
    public interface IEdw_WeldBead
    {
        /********** Properties ***********/
        Int64 ID { get; }
        bool Visibility { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    }
}
