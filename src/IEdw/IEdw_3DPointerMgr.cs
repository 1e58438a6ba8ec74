using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IEdw
{
    /// <summary>
    /// Contract for the 3D pointer of the document's view.
    /// </summary>
    public interface IEdw_3DPointerMgr
    {
        bool Active { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        /// <summary>
        /// False when the view has no native view behind it.
        /// </summary>
        bool Allowed { [return: MarshalAs(UnmanagedType.U1)] get; }

        event Activated OnActivated;


        public delegate void Activated();
    }
}
