using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IEdw
{
    /// <summary>
    /// Contract for the annotation views of a document and of its components.
    /// </summary>
    public interface IEdw_AnnotationMgr
    {
        /// <summary>
        /// Annotation ID to a single view name and its checked state, for the top-level document
        /// only; CompAnnotViews gives the same for one component path.
        /// </summary>
        Dictionary<int, Dictionary<string, bool>> Views { get; }
        int GetCurrentAnnotID();
        Dictionary<int, Dictionary<string, bool>> CompAnnotViews(string f_AssemFullPath);

        event DragEndDelegate OnDragEnd;
        event Toggle2dModelDelegate OnToggle2DModel;


        public delegate void DragEndDelegate();
        public delegate void Toggle2dModelDelegate();
    }
}
