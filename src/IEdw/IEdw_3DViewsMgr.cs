using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IEdw
{
    /// <summary>
    /// Contract for the 3D views of a document, listed by name and chosen by index.
    /// </summary>
    public interface IEdw_3DViewsMgr
    {
        /// <summary>
        /// Refilled on every read.
        /// </summary>
        List<string> Views { get; }
        /// <summary>
        /// The index is an index into Views; UnSet3dView clears the choice.
        /// </summary>
        void Set3dView(int index);
        void UnSet3dView();

        event DragEndDelegate OnDragEnd;
        event ExplodeSelectionDelegate ExplodeSelection;
        event MBVSelectionDelegate MBVSelection;
        event SectionSelectionDelegate SectionSelection;


        public delegate void DragEndDelegate();
        public delegate void ExplodeSelectionDelegate(string explodeName);
        public delegate void MBVSelectionDelegate(string mbvName);
        public delegate void SectionSelectionDelegate([MarshalAs(UnmanagedType.U1)] bool val);
    }
}
