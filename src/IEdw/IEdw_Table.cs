/*
 * Declares a table with a name, an Int64 ID and a settable visibility flag marshaled as one byte.
 */
using System;
using System.Runtime.InteropServices;
namespace IEdw
{
    public interface IEdw_Table
    {
        /********** Properties ***********/
        string Name { get; }
        Int64 ID { get; }

        bool Visibility { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
    }
}
