using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IEdw
{
    /// <summary>
    /// Contract for the state the application's dialogs read.
    /// </summary>
    public interface IEdw_DialogMgr
    {
        bool IsOpenFileReadOnly { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool IsEnableRealView { [return: MarshalAs(UnmanagedType.U1)] get; }
    }
}
