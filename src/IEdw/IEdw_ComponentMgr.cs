/*
 * Declares what a document's component manager offers to UI code. It turns Int64 component IDs
 * into IEdw_Component wrappers and exposes move, explode and triad state. It also raises events
 * for selection, hover, visibility, translucency, undo and redo, isolation and loading. Most
 * events carry bare IDs or lists of IDs, so a handler that needs component objects passes each ID
 * through WrapID. Every bool member is marshalled as a one-byte value (U1), so implementations
 * must keep that attribute to stay in step with the native side.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace IEdw
{
    /// <summary>
    /// Contract for the components of an assembly: wrapping IDs, moving components, the triad, and
    /// selection, visibility and translucency events.
    /// </summary>
    public interface IEdw_ComponentMgr
    {
        /// <summary>
        /// Returns null for ID 0; each call builds a new wrapper.
        /// </summary>
        IEdw_Component WrapID(Int64 ID);
        /// <summary>
        /// Gives IDs, not wrappers. Because WrapID builds a new wrapper on each call, compare
        /// components by ID rather than by reference.
        /// </summary>
        List<Int64> GetRootComponentIDsFromView(IEdw_View view);
        /// <summary>
        /// Unlike GetRootComponentIDsFromView, this returns wrappers directly and needs no view
        /// argument.
        /// </summary>
        List<IEdw_Component> GetRootComponentFromNodeSystem();

        /// <summary>
        /// MoveComponent and Explode are both readable and settable, so a caller can read the
        /// current mode before changing it.
        /// </summary>
        bool MoveComponent { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool Explode { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        /// <summary>
        /// Settable flags, paired with the selection and hover events.
        /// </summary>
        bool OnceSelectionChanged { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool OnceSelectionAdded { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool OnceSelectionRemoved { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool OnceSelectionHoverChanged { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool OnceSelectionHoverAdded { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool OnceSelectionHoverRemoved { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        /// <summary>
        /// UINeedsUpdate has no setter, so callers can only read it.
        /// </summary>
        bool UINeedsUpdate { [return: MarshalAs(UnmanagedType.U1)] get; }
        /// <summary>
        /// Only a show flag and the X coordinate of the triad's centre are exposed. OnTriadChanged
        /// passes no arguments, so a handler must read these properties again.
        /// </summary>
        bool TriadIsShown { [return: MarshalAs(UnmanagedType.U1)] get; }
        float TriadCenterX { get; }
        /// <summary>
        /// The document's unit code, as a raw int.
        /// </summary>
        int Units { get; }
        /// <summary>
        /// The setter can replace the whole collection. Handlers attached to the old collection's
        /// CollectionChanged then no longer see selection changes.
        /// </summary>
        ObservableCollection<IEdw_Component> SelectedComponents { get; set; }

        /// <summary>
        /// The mode is a plain int with no enum constraining it.
        /// </summary>
        void SetMoveMode(int mode);
        void SetComponentShowTransitionMode([MarshalAs(UnmanagedType.U1)] bool isShowDone);
        void Update();
        void ResetAtHome();

        /// <summary>
        /// OnSelectionChanged carries no data, while the Added and Removed events pass the IDs
        /// involved.
        /// </summary>
        event SelectionChangedDelegate OnSelectionChanged;
        event SelectionAddedDelegate OnSelectionAdded;
        event SelectionRemovedDelegate OnSelectionRemoved;
        event ComponentsVisibilityChangedDelegate OnComponentsVisibilityChanged;
        event ComponentsTranslucencyChangedDelegate OnComponentsTranslucencyChanged;
        event TriadChangedChangedDelegate OnTriadChanged;
        /// <summary>
        /// OnCreateNewDocCompleted passes a file name, while OnDocFileLoadFinished passes nothing.
        /// </summary>
        event CreateNewDocCompleteDelegate OnCreateNewDocCompleted;
        event DocFileLoadFinishedDelegate OnDocFileLoadFinished;
        /// <summary>
        /// Carries a single Int64 value, component_operation, rather than a list.
        /// </summary>
        event ComponentCallBackDelegate ComponentCallBackTriggered;
        event ComponentStateUndoVisibilityDelegate OnComponentStateUndoVisibility;
        event ComponentStateRedoVisibilityDelegate OnComponentStateRedoVisibility;
        event ComponentStateUndoTranslucencyDelegate OnComponentStateUndoTranslucency;
        event ComponentStateRedoTranslucencyDelegate OnComponentStateRedoTranslucency;
        event ComponentIsolateStateChangeDelegate OnComponentIsolateStateChange;
        event UpdateComponentTreeDelegate OnUpdateComponentTree;
        /// <summary>
        /// The hover events follow the same pattern as the selection events: Changed carries
        /// nothing, while Added and Removed pass ID lists.
        /// </summary>
        event SelectionHoverChangedDelegate OnSelectionHoverChanged;
        event SelectionHoverAddedDelegate OnSelectionHoverAdded;
        event SelectionHoverRemovedDelegate OnSelectionHoverRemoved;
        event ComponentNameChangedDelegate OnComponentNameChanged;


        public delegate void SelectionChangedDelegate();
        /// <summary>
        /// The list holds raw component IDs. Resolve them with WrapID if component objects are
        /// needed.
        /// </summary>
        public delegate void SelectionAddedDelegate(List<Int64> newIDs);
        public delegate void SelectionRemovedDelegate(List<Int64> removedIDs);
        public delegate void ComponentsVisibilityChangedDelegate();
        public delegate void ComponentsTranslucencyChangedDelegate();
        public delegate void TriadChangedChangedDelegate();
        public delegate void CreateNewDocCompleteDelegate(string fileName);
        public delegate void DocFileLoadFinishedDelegate();
        public delegate void ComponentCallBackDelegate(Int64 component_operation);
        /// <summary>
        /// One component ID, then a list of further component IDs.
        /// </summary>
        public delegate void ComponentStateUndoVisibilityDelegate(Int64 compID, List<Int64> compIDs);
        /// <summary>
        /// The redo, translucency and isolate delegates all share this shape, so one handler method
        /// can be attached to any of them.
        /// </summary>
        public delegate void ComponentStateRedoVisibilityDelegate(Int64 compID, List<Int64> compIDs);
        public delegate void ComponentStateUndoTranslucencyDelegate(Int64 compID, List<Int64> compIDs);
        public delegate void ComponentStateRedoTranslucencyDelegate(Int64 compID, List<Int64> compIDs);
        public delegate void ComponentIsolateStateChangeDelegate(Int64 compID, List<Int64> compIDs);
        public delegate void UpdateComponentTreeDelegate();
        public delegate void SelectionHoverChangedDelegate();
        public delegate void SelectionHoverAddedDelegate(List<Int64> newIDs);
        public delegate void SelectionHoverRemovedDelegate(List<Int64> removedIDs);
        /// <summary>
        /// Carries no name data. Read the names again from the components after it fires.
        /// </summary>
        public delegate void ComponentNameChangedDelegate();
    }
}
