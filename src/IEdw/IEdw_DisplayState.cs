using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IEdw
{
    /// <summary>
    /// Contract for one display state, identified by its ID.
    /// </summary>
    public interface IEdw_DisplayState
    {
        /********** Properties ***********/
        Int64 ID { get; }
        bool LinkedToConfig { [return: MarshalAs(UnmanagedType.U1)] get; }
        int DisplayStateIndex { get; }
    }
}
