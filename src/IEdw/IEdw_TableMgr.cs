/*
 * Declares table visibility and selection. Tables are wrapped by ID, and visibility is set either
 * for a list of IDs or for all other tables. Selection is both a settable list of IDs and
 * add/remove events that carry the changed IDs. OnceSelectionAdded and OnceSelectionRemoved are
 * settable flags beside those events.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IEdw
{
    public interface IEdw_TableMgr
    {
        IEdw_Table WrapTableID(Int64 ID);
        void SetVisibilityByTableIDs(List<Int64> compIDs, [MarshalAs(UnmanagedType.U1)]bool newVisibility);
        void SetVisibilityOfOtherByTableIDs(List<Int64> TableIDs);
        bool HasTables { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        List<IEdw_Table> Tables { get; }
        List<Int64> SelectedTableIDs { get; set; }
        bool OnceSelectionAdded { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool OnceSelectionRemoved { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        event SelectionAddedDelegate OnSelectionAdded;
        event SelectionRemovedDelegate OnSelectionRemoved;
        event TableMgrCallBackTriggeredDelegate OnTableMgrCallBackTriggred;


        public delegate void SelectionAddedDelegate(List<Int64> newIDs);
        public delegate void SelectionRemovedDelegate(List<Int64> removedIDs);
        public delegate void TableMgrCallBackTriggeredDelegate(Int32 tableOperation);
    }
}
