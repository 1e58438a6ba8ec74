/*
 * Declares the weld-bead side of a document: callers read the welds, turn a bead's ID back into an
 * object through WrapWeldBeadID, and subscribe to events reporting selection, hover, visibility,
 * undo/redo, isolation and name changes. Selection and hover events come in changed/added/removed
 * triples; the added and removed forms carry the affected bead IDs as Int64 lists, while the
 * changed forms carry nothing. Every bool member is marshalled as a one-byte value (U1).
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IEdw
{
    /// <summary>
    /// Contract for the weld beads of a document: wrapping IDs, and selection, visibility and name
    /// events.
    /// </summary>
    public interface IEdw_WeldBeadMgr
    {
        bool HasWelds { [return: MarshalAs(UnmanagedType.U1)] get; }
        List<IEdw_WeldBead> Welds { get; }
        /// <summary>
        /// Returns null for ID 0; the ID must come from IEdw_WeldBead.ID.
        /// </summary>
        IEdw_WeldBead WrapWeldBeadID(Int64 ID);
        /// <summary>
        /// Settable flags, paired with the selection and hover events.
        /// </summary>
        bool OnceSelectionChanged { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool OnceSelectionAdded { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool OnceSelectionRemoved { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool OnceSelectionHoverChanged { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool OnceSelectionHoverAdded { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool OnceSelectionHoverRemoved { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool UINeedsUpdate { [return: MarshalAs(UnmanagedType.U1)] get; }
        void ResetAtHome();

        /// <summary>
        /// These are declared as events, so code outside the implementing class can only add or
        /// remove handlers and cannot raise them.
        /// </summary>
        event SelectionChangedDelegate OnSelectionChanged;
        event SelectionAddedDelegate OnSelectionAdded;
        event SelectionRemovedDelegate OnSelectionRemoved;
        event WeldBeadsVisibilityChangedDelegate OnWeldBeadsVisibilityChanged;
        event WeldBeadCallBackDelegate WeldBeadCallBackTriggered;
        event WeldBeadStateUndoVisibilityDelegate OnWeldBeadStateUndoVisibility;
        event WeldBeadStateRedoVisibilityDelegate OnWeldBeadStateRedoVisibility;
        event WeldBeadIsolateStateChangeDelegate OnWeldBeadIsolateStateChange;
        /// <summary>
        /// The hover events mirror the selection events with the same argument shapes, each paired
        /// with its OnceSelectionHover flag.
        /// </summary>
        event SelectionHoverChangedDelegate OnSelectionHoverChanged;
        event SelectionHoverAddedDelegate OnSelectionHoverAdded;
        event SelectionHoverRemovedDelegate OnSelectionHoverRemoved;
        event WeldBeadNameChangedDelegate OnWeldBeadNameChanged;


        /// <summary>
        /// These delegates are nested in the interface, so outside code names them through it, for
        /// example IEdw_WeldBeadMgr.SelectionChangedDelegate.
        /// </summary>
        public delegate void SelectionChangedDelegate();
        public delegate void SelectionAddedDelegate(List<Int64> newIDs);
        public delegate void SelectionRemovedDelegate(List<Int64> removedIDs);
        public delegate void WeldBeadsVisibilityChangedDelegate();
        public delegate void WeldBeadCallBackDelegate(Int64 weldbead_operation);
        /// <summary>
        /// One weld bead ID, then a list of further weld bead IDs.
        /// </summary>
        public delegate void WeldBeadStateUndoVisibilityDelegate(Int64 weldBeadID, List<Int64> weldBeadIDs);
        /// <summary>
        /// The redo and isolate delegates take the undo delegate's arguments: one bead ID, then a
        /// list of further IDs.
        /// </summary>
        public delegate void WeldBeadStateRedoVisibilityDelegate(Int64 weldBeadID, List<Int64> weldBeadIDs);
        public delegate void WeldBeadIsolateStateChangeDelegate(Int64 weldBeadID, List<Int64> weldBeadIDs);
        public delegate void SelectionHoverChangedDelegate();
        public delegate void SelectionHoverAddedDelegate(List<Int64> newIDs);
        public delegate void SelectionHoverRemovedDelegate(List<Int64> removedIDs);
        public delegate void WeldBeadNameChangedDelegate();
    }
}
