/*
 * Declares the drawing-document contract. Sheets are listed by 64-bit ID and turned into
 * IEdw_Sheet objects through WrapID, and one sheet is active at a time. Drawing views are exposed
 * as IEdw_View objects. Changes to sheets, views, the selection and the active sheet are reported
 * through events whose delegate types are nested here.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace IEdw
{
    public interface IEdw_DrawingMgr
    {
        List<Int64> SheetIDs { get; }
        IEdw_Sheet ActiveSheet { get; set; }
        List<IEdw_View> Views { get; }

        /// <summary>
        /// Takes the Int64 IDs that SheetIDs returns. EnsureLoaded takes a sheet object, so callers
        /// wrap an ID before asking for the sheet to be loaded.
        /// </summary>
        IEdw_Sheet WrapID(Int64 ID);
        void EnsureLoaded(IEdw_Sheet sheet);
        int GetDispModeinActiveView();
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsAnyViewSelected();
        event ActiveSheetChanged OnActiveSheetChanged;
        event SelectionChangedDelegate OnSelectionChanged;
        event SheetCreatedDelegate OnSheetCreated;
        event SheetRenamedDelegate OnSheetRenamed;
        event SheetDeletedDelegate OnSheetDeleted;
        event ViewCreatedDelegate OnViewCreated;
        event ViewRenamedDelegate OnViewRenamed;
        event ViewDeletedDelegate OnViewDeleted;
        event ViewCallBackDelegate DrawingViewCallBackMethod;


        /// <summary>
        /// The active-sheet event is the only one that passes a flag, a one-byte bool named
        /// populate. ViewCallBackDelegate is the only other delegate with an argument, an Int64
        /// operation code.
        /// </summary>
        public delegate void ActiveSheetChanged([MarshalAs(UnmanagedType.U1)] bool populate);
        public delegate void SelectionChangedDelegate();
        public delegate void SheetCreatedDelegate();
        public delegate void SheetRenamedDelegate();
        public delegate void SheetDeletedDelegate();
        public delegate void ViewCreatedDelegate();
        public delegate void ViewRenamedDelegate();
        public delegate void ViewDeletedDelegate();
        public delegate void ViewCallBackDelegate(Int64 view_operation);
    }
}
