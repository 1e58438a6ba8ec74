/*
 * Declares a layer with an Int64 ID, a renamable name and a visibility flag marshaled as one byte.
 */
using System;
using System.Runtime.InteropServices;

namespace IEdw
{
    public interface IEdw_Layer
    {
        /********** Properties ***********/
        Int64 ID { get; }
        string Name { get; set; }
        bool Visibility { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    }
}
