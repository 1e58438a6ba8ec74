/*
 * Wraps a native document and view for managed callers of the IEdw component-manager interface.
 * The constructor hands this instance to an Edw_EventSubscriberManager and subscribes it to engine
 * events. Receive then drops any event not meant for the owned document and routes the rest by
 * name to a raise_ method, which invokes the matching managed event. The other members go straight
 * to engine state through Module1 calls on mDoc and mView: move mode, unit code, display refresh
 * and the root component IDs of a view's tree. Two native points are allocated in the constructor
 * and freed through Dispose. Disconnect sets a flag and calls UnsubscribeAll on the same
 * subscriber manager.
 */
using System.Runtime.InteropServices;

internal partial class Edw_ComponentMgr: IEdw.IEdw_ComponentMgr, Edw_Subscriber, Edw_Disconnect, System.IDisposable
{
/// <summary>
/// The document and view pointers are stored but not owned: nothing in this class frees them, so
/// they must stay valid for as long as this object makes engine calls. All flags start false and
/// the undo object starts null before any engine call is made.
/// </summary>
unsafe public Edw_ComponentMgr(EDocument* doc, EView* view)
{
mDoc	= doc;
mView	= view;

mTriadIsShown = false;
mIsZombie	= false;
mUINeedsUpdate	= false;
mUndoTransitObject	= null;

// The manager is given this instance, which implements Edw_Subscriber and so supplies the Receive
// method that incoming events reach.
mSubscriberManager = new Edw_EventSubscriberManager(this);
// SubscribeAll registers the manager's inner SubscriberManager. Disconnect later passes the same
// inner object to UnsubscribeAll, so mSubscriberManager must not be replaced between the two
// calls.
Module1.SubscribeAll(mSubscriberManager.SubscriberManager);

// Cleared here and set only by Disconnect; IsDisconnected reports it.
mIsDisconnected = false;

{
{
// The point is placed in native memory through Module1.@new and then set up by Module1.EGeoPoint_Construct. If EGeoPoint_Construct
// throws, the finally block returns the raw block so it does not leak. If EGeoPoint_Construct succeeds,
// mTriadCenter owns the block until __Dispose__ frees it.
EGeoPoint* point = (EGeoPoint*)Module1.@new((ulong)sizeof(EGeoPoint));
bool constructed = false;
try
{
// If Module1.@new returned null, construction is skipped and the field stays null. The flag is
// still set in that case, so the finally block does not call delete on a null block.
mTriadCenter = (point != null) ? Module1.EGeoPoint_Construct(point) : null;
constructed = true;
}
finally
{
// The flag is set only after the field holds the result of EGeoPoint_Construct. An exception between allocation
// and assignment therefore still reaches this delete, and a successful path never does.
if (!constructed)
{
Module1.delete(point, (ulong)sizeof(EGeoPoint));
}
}
}
}

{
{
// Same allocate, construct and release-on-failure pattern as for mTriadCenter. It yields the point
// that mPositionEditBoxes owns until __Dispose__.
EGeoPoint* point = (EGeoPoint*)Module1.@new((ulong)sizeof(EGeoPoint));
bool constructed = false;
try
{
mPositionEditBoxes = (point != null) ? Module1.EGeoPoint_Construct(point) : null;
constructed = true;
}
finally
{
if (!constructed)
{
Module1.delete(point, (ulong)sizeof(EGeoPoint));
}
}
}
}
// Keeps this instance reachable up to here, so the garbage collector cannot treat it as dead while
// native calls that use its fields are still running. Most methods in this class end with the same
// call for that reason.
System.GC.KeepAlive(this);
}
/// <summary>
/// Reached through Dispose(true). The two points are the only native memory this class allocates;
/// mDoc and mView are left alone.
/// </summary>
unsafe void __Dispose__()
{
// Both deletes run even if the constructor stored null in a field. The fields are cleared after,
// so a second call frees nothing.
Module1.delete(mTriadCenter, (ulong)sizeof(EGeoPoint));
Module1.delete(mPositionEditBoxes, (ulong)sizeof(EGeoPoint));
// From here on TriadCenterX would read through a null pointer, so it must not be used once the
// object is disposed.
mTriadCenter = mPositionEditBoxes = null;
System.GC.KeepAlive(this);
}
/// <summary>
/// MarshalAs U1 makes the bool cross the native boundary as a single byte, as on the other boolean
/// members of this class.
/// </summary>
[return:MarshalAs(UnmanagedType.U1)]
public virtual bool IsDisconnected()
{
return this.mIsDisconnected;
}
/// <summary>
/// The flag is set before unsubscribing, so IsDisconnected reports true even if UnsubscribeAll
/// throws. Nothing resets the flag, and Dispose does not call this method, so disconnecting is a
/// separate step for the caller.
/// </summary>
unsafe public virtual void Disconnect()
{
this.mIsDisconnected = true;
Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
System.GC.KeepAlive(this);
}
/// <summary>
/// The ID is the address of a native EScnComponent stored as a long, the same form
/// GetRootComponentIDsFromComponentTree produces. Zero maps to null rather than to a wrapper. Any
/// non-zero ID must be the address of a live component. Each call builds a new Edw_Component, so
/// two calls with one ID give two distinct wrapper objects.
/// </summary>
unsafe public virtual IEdw.IEdw_Component WrapID(long ID)
{
if (ID != 0L)
{
return new Edw_Component((EScnComponent*)ID);
}
return null;
}
/// <summary>
/// view.ID is reinterpreted as an EScnView pointer. An ID of zero skips the engine entirely and
/// yields an empty list through the null-tree path of GetRootComponentIDsFromComponentTree. A null
/// view argument throws when its ID is read.
/// </summary>
unsafe public virtual System.Collections.Generic.List<System.Int64> GetRootComponentIDsFromView(IEdw.IEdw_View view)
{
EScnComponentTree* fnRes = null;
{
EScnView* fnOut = (EScnView*)view.ID;
if (fnOut != null)
{
fnRes = Module1.EScnView_GetComponentTree(fnOut);
}
else
{
fnRes = null;
}
}
System.Collections.Generic.List<System.Int64> _result = GetRootComponentIDsFromComponentTree(fnRes);
System.GC.KeepAlive(this);
return _result;
}
/// <summary>
/// Each read and write fetches the document's position manager again, with no cached copy. If the
/// document has no manager, the setter does nothing and the getter returns false.
/// </summary>
unsafe public virtual bool MoveComponent
{
[param:MarshalAs(UnmanagedType.U1)]
set
{
EComp_ComponentPositionMgr* posMgr;
posMgr = Module1.EDocument_GetComponentPositionMgr(mDoc);
if (posMgr != null)
{
// If moving is already on, it is turned off first; then the written value is applied.
if (Module1.EComp_ComponentPositionMgr_IsMoving(posMgr) == true)
{
Module1.EComp_ComponentPositionMgr_SetMoving(posMgr, false);
}
// Because moving is switched off first, writing true while already moving gives the manager an
// off-then-on sequence rather than a repeated on.
Module1.EComp_ComponentPositionMgr_SetMoving(posMgr, value);
}
System.GC.KeepAlive(this);
}
[return:MarshalAs(UnmanagedType.U1)]
get
{
// The answer is built as a byte and compared with zero on return. For example, a present manager
// that reports moving sets 1, and the getter returns true.
byte _result;
EComp_ComponentPositionMgr* posMgr;
posMgr = Module1.EDocument_GetComponentPositionMgr(mDoc);
if ((posMgr != null) && Module1.EComp_ComponentPositionMgr_IsMoving(posMgr))
{
_result = 1;
}
else
{
_result = 0;
}
System.GC.KeepAlive(this);
return (_result != 0);
}
}
public virtual bool Explode
{
[param:MarshalAs(UnmanagedType.U1)]
set
{
}
[return:MarshalAs(UnmanagedType.U1)]
get
{
return true;
}
}
/// <summary>
/// Each Once property here is a plain stored flag that only its own accessors touch. Receive raises
/// the selection and hover events without consulting any of them.
/// </summary>
public virtual bool OnceSelectionChanged
{
[param:MarshalAs(UnmanagedType.U1)]
set
{
mOnceSelectionChanged = value;
}
[return:MarshalAs(UnmanagedType.U1)]
get
{
return mOnceSelectionChanged;
}
}
public virtual bool OnceSelectionAdded
{
[param:MarshalAs(UnmanagedType.U1)]
set
{
mOnceSelectionAdded = value;
}
[return:MarshalAs(UnmanagedType.U1)]
get
{
return mOnceSelectionAdded;
}
}
public virtual bool OnceSelectionRemoved
{
[param:MarshalAs(UnmanagedType.U1)]
set
{
mOnceSelectionRemoved = value;
}
[return:MarshalAs(UnmanagedType.U1)]
get
{
return mOnceSelectionRemoved;
}
}
public virtual bool OnceSelectionHoverChanged
{
[param:MarshalAs(UnmanagedType.U1)]
set
{
mOnceSelectionHoverChanged = value;
}
[return:MarshalAs(UnmanagedType.U1)]
get
{
return mOnceSelectionHoverChanged;
}
}
public virtual bool OnceSelectionHoverAdded
{
[param:MarshalAs(UnmanagedType.U1)]
set
{
mOnceSelectionHoverAdded = value;
}
[return:MarshalAs(UnmanagedType.U1)]
get
{
return mOnceSelectionHoverAdded;
}
}
public virtual bool OnceSelectionHoverRemoved
{
[param:MarshalAs(UnmanagedType.U1)]
set
{
mOnceSelectionHoverRemoved = value;
}
[return:MarshalAs(UnmanagedType.U1)]
get
{
return mOnceSelectionHoverRemoved;
}
}
/// <summary>
/// Set false in the constructor; nothing else in this class writes it.
/// </summary>
public virtual bool UINeedsUpdate
{
[return:MarshalAs(UnmanagedType.U1)]
get
{
return mUINeedsUpdate;
}
}
/// <summary>
/// Set false in the constructor; nothing else in this class writes it.
/// </summary>
public virtual bool TriadIsShown
{
[return:MarshalAs(UnmanagedType.U1)]
get
{
return mTriadIsShown;
}
}
/// <summary>
/// Returns the first float stored at mTriadCenter's address, which assumes X sits at offset zero in
/// EGeoPoint. It is only valid between a successful construction that stored a non-null point and
/// disposal.
/// </summary>
unsafe public virtual float TriadCenterX
{
get
{
return *(float*)mTriadCenter;
}
}
/// <summary>
/// The document's unit value is fetched afresh on every read and converted by GetUnitCode into the
/// int code returned.
/// </summary>
unsafe public virtual int Units
{
get
{
int _result;
_result = Module1.GetUnitCode(Module1.EDocument_GetUnits(mDoc));
System.GC.KeepAlive(this);
return _result;
}
}
public virtual System.Collections.ObjectModel.ObservableCollection<IEdw.IEdw_Component> SelectedComponents
{
set
{
}
get
{
return null;
}
}
/// <summary>
/// The mode number goes to the position manager without any range check. If the document has no
/// manager, the call is dropped without error.
/// </summary>
unsafe public virtual void SetMoveMode(int mode)
{
EComp_ComponentPositionMgr* posMgr;
posMgr = Module1.EDocument_GetComponentPositionMgr(mDoc);
if (posMgr != null)
{
Module1.EComp_ComponentPositionMgr_SetMoveMode(posMgr, mode);
}
System.GC.KeepAlive(this);
}
/// <summary>
/// The graphics view is looked up from mView on every call, and the flag is passed straight
/// through, so nothing is cached here.
/// </summary>
unsafe public virtual void SetComponentShowTransitionMode([MarshalAs(UnmanagedType.U1)] bool isShowDone)
{
Module1.EHw_View_SetComponentShowTransition(Module1.EHw_View_GetGraphicsView(mView), isShowDone);
System.GC.KeepAlive(this);
}
/// <summary>
/// The model is fetched from mDoc on each call, and EDocument_RefreshDisplay is then called on it
/// with true.
/// </summary>
unsafe public virtual void Update()
{
Module1.EDocument_RefreshDisplay(Module1.EDocument_GetModel(mDoc), true);
System.GC.KeepAlive(this);
}
/// <summary>
/// Only clears the pointer; the object it referred to is not freed here. mUndoTransitObject is
/// assigned only null anywhere in this class.
/// </summary>
unsafe public virtual void ResetAtHome()
{
mUndoTransitObject	= null;
}
public virtual System.Collections.Generic.List<IEdw.IEdw_Component> GetRootComponentFromNodeSystem()
{
return null;
}
/// <summary>
/// Each event pairs a private delegate field with add and remove accessors marked Synchronized, so
/// both lock on this instance. Delegate.Combine and Delegate.Remove build a new delegate rather
/// than changing the stored one. Removing a handler that was never added leaves the field
/// unchanged, and removing the last handler sets it to null.
/// </summary>
public virtual event IEdw.IEdw_ComponentMgr.SelectionChangedDelegate OnSelectionChanged { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add
{
mSelectionChangedHandler = (IEdw.IEdw_ComponentMgr.SelectionChangedDelegate)System.Delegate.Combine(mSelectionChangedHandler, value);
System.GC.KeepAlive(this);
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove
{
mSelectionChangedHandler = (IEdw.IEdw_ComponentMgr.SelectionChangedDelegate)System.Delegate.Remove(mSelectionChangedHandler, value);
System.GC.KeepAlive(this);
}}
/// <summary>
/// Each raise method reads the handler field once, for the null check and the call alike. A concurrent
/// remove, which is synchronised on this instance, cannot then null the delegate between the check
/// and the call. Handlers run on the caller's thread in the order they were added, and an exception
/// in one stops the rest.
/// </summary>
[System.Runtime.CompilerServices.SpecialName]
protected virtual void raise_OnSelectionChanged()
{
mSelectionChangedHandler?.Invoke();
}
public virtual event IEdw.IEdw_ComponentMgr.SelectionAddedDelegate OnSelectionAdded { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add
{
mSelectionAddedHandler = (IEdw.IEdw_ComponentMgr.SelectionAddedDelegate)System.Delegate.Combine(mSelectionAddedHandler, value);
System.GC.KeepAlive(this);
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove
{
mSelectionAddedHandler = (IEdw.IEdw_ComponentMgr.SelectionAddedDelegate)System.Delegate.Remove(mSelectionAddedHandler, value);
System.GC.KeepAlive(this);
}}
[System.Runtime.CompilerServices.SpecialName]
protected virtual void raise_OnSelectionAdded(System.Collections.Generic.List<long> newIDs)
{
// newIDs is passed on as received, so every handler gets the same list object and a change made by
// one handler is seen by the handlers after it.
mSelectionAddedHandler?.Invoke(newIDs);
}
public virtual event IEdw.IEdw_ComponentMgr.SelectionRemovedDelegate OnSelectionRemoved { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add
{
mSelectionRemovedHandler = (IEdw.IEdw_ComponentMgr.SelectionRemovedDelegate)System.Delegate.Combine(mSelectionRemovedHandler, value);
System.GC.KeepAlive(this);
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove
{
mSelectionRemovedHandler = (IEdw.IEdw_ComponentMgr.SelectionRemovedDelegate)System.Delegate.Remove(mSelectionRemovedHandler, value);
System.GC.KeepAlive(this);
}}
[System.Runtime.CompilerServices.SpecialName]
protected virtual void raise_OnSelectionRemoved(System.Collections.Generic.List<long> removedIDs)
{
mSelectionRemovedHandler?.Invoke(removedIDs);
}
public virtual event IEdw.IEdw_ComponentMgr.ComponentsVisibilityChangedDelegate OnComponentsVisibilityChanged { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add
{
mComponentsVisibilityChangedHandler = (IEdw.IEdw_ComponentMgr.ComponentsVisibilityChangedDelegate)System.Delegate.Combine(mComponentsVisibilityChangedHandler, value);
System.GC.KeepAlive(this);
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove
{
mComponentsVisibilityChangedHandler = (IEdw.IEdw_ComponentMgr.ComponentsVisibilityChangedDelegate)System.Delegate.Remove(mComponentsVisibilityChangedHandler, value);
System.GC.KeepAlive(this);
}}
[System.Runtime.CompilerServices.SpecialName]
protected virtual void raise_OnComponentsVisibilityChanged()
{
mComponentsVisibilityChangedHandler?.Invoke();
}
public virtual event IEdw.IEdw_ComponentMgr.ComponentsTranslucencyChangedDelegate OnComponentsTranslucencyChanged { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add
{
mComponentsTranslucencyChangedHandler = (IEdw.IEdw_ComponentMgr.ComponentsTranslucencyChangedDelegate)System.Delegate.Combine(mComponentsTranslucencyChangedHandler, value);
System.GC.KeepAlive(this);
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove
{
mComponentsTranslucencyChangedHandler = (IEdw.IEdw_ComponentMgr.ComponentsTranslucencyChangedDelegate)System.Delegate.Remove(mComponentsTranslucencyChangedHandler, value);
System.GC.KeepAlive(this);
}}
[System.Runtime.CompilerServices.SpecialName]
protected virtual void raise_OnComponentsTranslucencyChanged()
{
mComponentsTranslucencyChangedHandler?.Invoke();
}
public virtual event IEdw.IEdw_ComponentMgr.TriadChangedChangedDelegate OnTriadChanged { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add
{
mTriadChangedHandler = (IEdw.IEdw_ComponentMgr.TriadChangedChangedDelegate)System.Delegate.Combine(mTriadChangedHandler, value);
System.GC.KeepAlive(this);
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove
{
mTriadChangedHandler = (IEdw.IEdw_ComponentMgr.TriadChangedChangedDelegate)System.Delegate.Remove(mTriadChangedHandler, value);
System.GC.KeepAlive(this);
}}
[System.Runtime.CompilerServices.SpecialName]
protected virtual void raise_OnTriadChanged()
{
mTriadChangedHandler?.Invoke();
}
public virtual event IEdw.IEdw_ComponentMgr.CreateNewDocCompleteDelegate OnCreateNewDocCompleted { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add
{
mCreateNewDocCompletedHandler = (IEdw.IEdw_ComponentMgr.CreateNewDocCompleteDelegate)System.Delegate.Combine(mCreateNewDocCompletedHandler, value);
System.GC.KeepAlive(this);
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove
{
mCreateNewDocCompletedHandler = (IEdw.IEdw_ComponentMgr.CreateNewDocCompleteDelegate)System.Delegate.Remove(mCreateNewDocCompletedHandler, value);
System.GC.KeepAlive(this);
}}
[System.Runtime.CompilerServices.SpecialName]
protected virtual void raise_OnCreateNewDocCompleted(string fileName)
{
// fileName is the event argument that Receive casts to string.
mCreateNewDocCompletedHandler?.Invoke(fileName);
}
public virtual event IEdw.IEdw_ComponentMgr.DocFileLoadFinishedDelegate OnDocFileLoadFinished { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add
{
mDocFileLoadFinishedHandler = (IEdw.IEdw_ComponentMgr.DocFileLoadFinishedDelegate)System.Delegate.Combine(mDocFileLoadFinishedHandler, value);
System.GC.KeepAlive(this);
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove
{
mDocFileLoadFinishedHandler = (IEdw.IEdw_ComponentMgr.DocFileLoadFinishedDelegate)System.Delegate.Remove(mDocFileLoadFinishedHandler, value);
System.GC.KeepAlive(this);
}}
[System.Runtime.CompilerServices.SpecialName]
protected virtual void raise_OnDocFileLoadFinished()
{
mDocFileLoadFinishedHandler?.Invoke();
}
public virtual event IEdw.IEdw_ComponentMgr.ComponentCallBackDelegate ComponentCallBackTriggered { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add
{
mComponentCallBackTriggeredHandler = (IEdw.IEdw_ComponentMgr.ComponentCallBackDelegate)System.Delegate.Combine(mComponentCallBackTriggeredHandler, value);
System.GC.KeepAlive(this);
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove
{
mComponentCallBackTriggeredHandler = (IEdw.IEdw_ComponentMgr.ComponentCallBackDelegate)System.Delegate.Remove(mComponentCallBackTriggeredHandler, value);
System.GC.KeepAlive(this);
}}
[System.Runtime.CompilerServices.SpecialName]
protected virtual void raise_ComponentCallBackTriggered(long component_operation)
{
// component_operation is the event argument unboxed as a long in Receive; that cast throws if the
// argument holds a value of any other type.
mComponentCallBackTriggeredHandler?.Invoke(component_operation);
}
public virtual event IEdw.IEdw_ComponentMgr.ComponentStateUndoVisibilityDelegate OnComponentStateUndoVisibility { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add
{
mComponentStateUndoVisibilityHandler = (IEdw.IEdw_ComponentMgr.ComponentStateUndoVisibilityDelegate)System.Delegate.Combine(mComponentStateUndoVisibilityHandler, value);
System.GC.KeepAlive(this);
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove
{
mComponentStateUndoVisibilityHandler = (IEdw.IEdw_ComponentMgr.ComponentStateUndoVisibilityDelegate)System.Delegate.Remove(mComponentStateUndoVisibilityHandler, value);
System.GC.KeepAlive(this);
}}
[System.Runtime.CompilerServices.SpecialName]
protected virtual void raise_OnComponentStateUndoVisibility(long compID, System.Collections.Generic.List<long> compIDs)
{
// compID and compIDs arrive as one tuple argument that Receive splits. The redo, translucency and
// isolate events use the same shape.
mComponentStateUndoVisibilityHandler?.Invoke(compID, compIDs);
}
public virtual event IEdw.IEdw_ComponentMgr.ComponentStateRedoVisibilityDelegate OnComponentStateRedoVisibility { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add
{
mComponentStateRedoVisibilityHandler = (IEdw.IEdw_ComponentMgr.ComponentStateRedoVisibilityDelegate)System.Delegate.Combine(mComponentStateRedoVisibilityHandler, value);
System.GC.KeepAlive(this);
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove
{
mComponentStateRedoVisibilityHandler = (IEdw.IEdw_ComponentMgr.ComponentStateRedoVisibilityDelegate)System.Delegate.Remove(mComponentStateRedoVisibilityHandler, value);
System.GC.KeepAlive(this);
}}
[System.Runtime.CompilerServices.SpecialName]
protected virtual void raise_OnComponentStateRedoVisibility(long compID, System.Collections.Generic.List<long> compIDs)
{
mComponentStateRedoVisibilityHandler?.Invoke(compID, compIDs);
}
public virtual event IEdw.IEdw_ComponentMgr.ComponentStateUndoTranslucencyDelegate OnComponentStateUndoTranslucency { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add
{
mComponentStateUndoTranslucencyHandler = (IEdw.IEdw_ComponentMgr.ComponentStateUndoTranslucencyDelegate)System.Delegate.Combine(mComponentStateUndoTranslucencyHandler, value);
System.GC.KeepAlive(this);
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove
{
mComponentStateUndoTranslucencyHandler = (IEdw.IEdw_ComponentMgr.ComponentStateUndoTranslucencyDelegate)System.Delegate.Remove(mComponentStateUndoTranslucencyHandler, value);
System.GC.KeepAlive(this);
}}
[System.Runtime.CompilerServices.SpecialName]
protected virtual void raise_OnComponentStateUndoTranslucency(long compID, System.Collections.Generic.List<long> compIDs)
{
mComponentStateUndoTranslucencyHandler?.Invoke(compID, compIDs);
}
public virtual event IEdw.IEdw_ComponentMgr.ComponentStateRedoTranslucencyDelegate OnComponentStateRedoTranslucency { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add
{
mComponentStateRedoTranslucencyHandler = (IEdw.IEdw_ComponentMgr.ComponentStateRedoTranslucencyDelegate)System.Delegate.Combine(mComponentStateRedoTranslucencyHandler, value);
System.GC.KeepAlive(this);
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove
{
mComponentStateRedoTranslucencyHandler = (IEdw.IEdw_ComponentMgr.ComponentStateRedoTranslucencyDelegate)System.Delegate.Remove(mComponentStateRedoTranslucencyHandler, value);
System.GC.KeepAlive(this);
}}
[System.Runtime.CompilerServices.SpecialName]
protected virtual void raise_OnComponentStateRedoTranslucency(long compID, System.Collections.Generic.List<long> compIDs)
{
mComponentStateRedoTranslucencyHandler?.Invoke(compID, compIDs);
}
public virtual event IEdw.IEdw_ComponentMgr.ComponentIsolateStateChangeDelegate OnComponentIsolateStateChange { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add
{
mComponentIsolateStateChangeHandler = (IEdw.IEdw_ComponentMgr.ComponentIsolateStateChangeDelegate)System.Delegate.Combine(mComponentIsolateStateChangeHandler, value);
System.GC.KeepAlive(this);
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove
{
mComponentIsolateStateChangeHandler = (IEdw.IEdw_ComponentMgr.ComponentIsolateStateChangeDelegate)System.Delegate.Remove(mComponentIsolateStateChangeHandler, value);
System.GC.KeepAlive(this);
}}
[System.Runtime.CompilerServices.SpecialName]
protected virtual void raise_OnComponentIsolateStateChange(long compID, System.Collections.Generic.List<long> compIDs)
{
mComponentIsolateStateChangeHandler?.Invoke(compID, compIDs);
}
public virtual event IEdw.IEdw_ComponentMgr.UpdateComponentTreeDelegate OnUpdateComponentTree { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add
{
mUpdateComponentTreeHandler = (IEdw.IEdw_ComponentMgr.UpdateComponentTreeDelegate)System.Delegate.Combine(mUpdateComponentTreeHandler, value);
System.GC.KeepAlive(this);
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove
{
mUpdateComponentTreeHandler = (IEdw.IEdw_ComponentMgr.UpdateComponentTreeDelegate)System.Delegate.Remove(mUpdateComponentTreeHandler, value);
System.GC.KeepAlive(this);
}}
[System.Runtime.CompilerServices.SpecialName]
protected virtual void raise_OnUpdateComponentTree()
{
mUpdateComponentTreeHandler?.Invoke();
}
public virtual event IEdw.IEdw_ComponentMgr.SelectionHoverChangedDelegate OnSelectionHoverChanged { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add
{
mSelectionHoverChangedHandler = (IEdw.IEdw_ComponentMgr.SelectionHoverChangedDelegate)System.Delegate.Combine(mSelectionHoverChangedHandler, value);
System.GC.KeepAlive(this);
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove
{
mSelectionHoverChangedHandler = (IEdw.IEdw_ComponentMgr.SelectionHoverChangedDelegate)System.Delegate.Remove(mSelectionHoverChangedHandler, value);
System.GC.KeepAlive(this);
}}
[System.Runtime.CompilerServices.SpecialName]
protected virtual void raise_OnSelectionHoverChanged()
{
mSelectionHoverChangedHandler?.Invoke();
}
public virtual event IEdw.IEdw_ComponentMgr.SelectionHoverAddedDelegate OnSelectionHoverAdded { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add
{
mSelectionHoverAddedHandler = (IEdw.IEdw_ComponentMgr.SelectionHoverAddedDelegate)System.Delegate.Combine(mSelectionHoverAddedHandler, value);
System.GC.KeepAlive(this);
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove
{
mSelectionHoverAddedHandler = (IEdw.IEdw_ComponentMgr.SelectionHoverAddedDelegate)System.Delegate.Remove(mSelectionHoverAddedHandler, value);
System.GC.KeepAlive(this);
}}
[System.Runtime.CompilerServices.SpecialName]
protected virtual void raise_OnSelectionHoverAdded(System.Collections.Generic.List<long> newIDs)
{
mSelectionHoverAddedHandler?.Invoke(newIDs);
}
public virtual event IEdw.IEdw_ComponentMgr.SelectionHoverRemovedDelegate OnSelectionHoverRemoved { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add
{
mSelectionHoverRemovedHandler = (IEdw.IEdw_ComponentMgr.SelectionHoverRemovedDelegate)System.Delegate.Combine(mSelectionHoverRemovedHandler, value);
System.GC.KeepAlive(this);
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove
{
mSelectionHoverRemovedHandler = (IEdw.IEdw_ComponentMgr.SelectionHoverRemovedDelegate)System.Delegate.Remove(mSelectionHoverRemovedHandler, value);
System.GC.KeepAlive(this);
}}
[System.Runtime.CompilerServices.SpecialName]
protected virtual void raise_OnSelectionHoverRemoved(System.Collections.Generic.List<long> removedIDs)
{
mSelectionHoverRemovedHandler?.Invoke(removedIDs);
}
public virtual event IEdw.IEdw_ComponentMgr.ComponentNameChangedDelegate OnComponentNameChanged { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add
{
mComponentNameChangedHandler = (IEdw.IEdw_ComponentMgr.ComponentNameChangedDelegate)System.Delegate.Combine(mComponentNameChangedHandler, value);
System.GC.KeepAlive(this);
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove
{
mComponentNameChangedHandler = (IEdw.IEdw_ComponentMgr.ComponentNameChangedDelegate)System.Delegate.Remove(mComponentNameChangedHandler, value);
System.GC.KeepAlive(this);
}}
[System.Runtime.CompilerServices.SpecialName]
protected virtual void raise_OnComponentNameChanged()
{
mComponentNameChangedHandler?.Invoke();
}
/// <summary>
/// Hands each engine event to the handler or event it raises here.
/// </summary>
unsafe public virtual void Receive(Event* inEvent, int inAdministrateHandler)
{
// Events for any other document are dropped before the name is even looked at, so this manager
// raises events only for its own mDoc.
if (!inEvent->IsFor(mDoc))
return;
// Names are matched exactly and case-sensitively, and a name not listed falls through and is
// ignored. Each payload is cast to the type its raise method takes, so an Arg of the wrong type
// makes the cast throw out of Receive. For example, SelectionAdded with Arg holding a List<long>
// of two IDs calls raise_OnSelectionAdded with that same list.
switch (inEvent->Name)
{
case "SelectionChanged":
raise_OnSelectionChanged();
break;
case "SelectionAdded":
raise_OnSelectionAdded((System.Collections.Generic.List<long>)inEvent->Arg);
break;
case "SelectionRemoved":
raise_OnSelectionRemoved((System.Collections.Generic.List<long>)inEvent->Arg);
break;
// Four names, the visibility, translucency, component-tree and component-names events, go through
// small private handlers rather than straight to a raise method. Only the component-names handler
// adds a check of its own.
case "EDWComponentsVisibilityChanged":
OnEDWComponentsVisibilityChanged(inEvent);
break;
case "EDWComponentsTranslucencyChanged":
OnEDWComponentsTranslucencyChanged(inEvent);
break;
case "TriadChanged":
raise_OnTriadChanged();
break;
case "CreateNewDocCompleted":
raise_OnCreateNewDocCompleted((string)inEvent->Arg);
break;
case "DocFileLoadFinished":
raise_OnDocFileLoadFinished();
break;
case "ComponentCallBackTriggered":
raise_ComponentCallBackTriggered((long)inEvent->Arg);
break;
case "ComponentStateUndoVisibility":
{
(long compID, System.Collections.Generic.List<long> compIDs) = ((long, System.Collections.Generic.List<long>))inEvent->Arg;
raise_OnComponentStateUndoVisibility(compID, compIDs);
break;
}
case "ComponentStateRedoVisibility":
{
(long compID, System.Collections.Generic.List<long> compIDs) = ((long, System.Collections.Generic.List<long>))inEvent->Arg;
raise_OnComponentStateRedoVisibility(compID, compIDs);
break;
}
case "ComponentStateUndoTranslucency":
{
(long compID, System.Collections.Generic.List<long> compIDs) = ((long, System.Collections.Generic.List<long>))inEvent->Arg;
raise_OnComponentStateUndoTranslucency(compID, compIDs);
break;
}
case "ComponentStateRedoTranslucency":
{
(long compID, System.Collections.Generic.List<long> compIDs) = ((long, System.Collections.Generic.List<long>))inEvent->Arg;
raise_OnComponentStateRedoTranslucency(compID, compIDs);
break;
}
case "ComponentIsolateStateChange":
{
(long compID, System.Collections.Generic.List<long> compIDs) = ((long, System.Collections.Generic.List<long>))inEvent->Arg;
raise_OnComponentIsolateStateChange(compID, compIDs);
break;
}
case "EDWUpdateComponentTree":
OnEDWUpdateComponentTree(inEvent);
break;
case "SelectionHoverChanged":
raise_OnSelectionHoverChanged();
break;
case "SelectionHoverAdded":
raise_OnSelectionHoverAdded((System.Collections.Generic.List<long>)inEvent->Arg);
break;
case "SelectionHoverRemoved":
raise_OnSelectionHoverRemoved((System.Collections.Generic.List<long>)inEvent->Arg);
break;
case "ComponentNamesChanged":
OnComponentNamesChanged(inEvent);
break;
}
}
unsafe void OnEDWComponentsVisibilityChanged(Event* inEvent)
{
raise_OnComponentsVisibilityChanged();
}
unsafe void OnEDWComponentsTranslucencyChanged(Event* inEvent)
{
raise_OnComponentsTranslucencyChanged();
}
/// <summary>
/// Suppressed while mIsZombie is true. The constructor sets it false and nothing else in this class
/// changes it, so as written the event is always raised.
/// </summary>
unsafe void OnComponentNamesChanged(Event* inEvent)
{
if (mIsZombie)
{
return;
}
raise_OnComponentNameChanged();
}
unsafe void OnEDWUpdateComponentTree(Event* inEvent)
{
raise_OnUpdateComponentTree();
}
/// <summary>
/// The IDs of the tree's root components, in the tree's order; a null tree gives an empty list.
/// The engine copies the roots into a vector of this method's own, which is released at the end.
/// </summary>
unsafe System.Collections.Generic.List<System.Int64> GetRootComponentIDsFromComponentTree(EScnComponentTree* compTree)
{
// A new list is made on every call, so the caller owns it and may change it freely.
System.Collections.Generic.List<System.Int64> _result = new System.Collections.Generic.List<System.Int64>();
if (compTree != null)
{
StlInternals.ComponentVector roots = default;
Module1.EComponentTree_GetRootComponents(compTree, &roots);
// The vector's first two 64-bit words are read as its begin and end pointers, and their byte
// difference is divided by 8, the size of one slot. For example, begin at byte 4096 and end at
// byte 4120 give 24 bytes, which is 3 roots.
ulong count = (ulong)((((long*)&roots)[1] - ((long*)&roots)[0]) / 8L);
for (ulong i = 0UL; i < count; i++)
{
// Each slot holds a component pointer, which is stored in the list as its address cast to long.
// WrapID turns such an ID back into a wrapper.
_result.Add((long)(*Module1.ComponentSlotAt(&roots, i)));
}
// Called once the copy loop has finished, so no pointer into the vector's storage is kept after
// this point.
Module1.ReleaseComponentVector(&roots);
}
System.GC.KeepAlive(this);
return _result;
}
/// <summary>
/// Only the disposing path frees the native points; a call with false does nothing.
/// </summary>
protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
{
if (disposing)
{
this.__Dispose__();
}
}
/// <summary>
/// SuppressFinalize is called after the native points are freed. A later finaliser run does not
/// repeat the work, and a second call to Dispose frees nothing.
/// </summary>
public void Dispose()
{
this.Dispose(true);
System.GC.SuppressFinalize(this);
System.GC.KeepAlive(this);
}
/// <summary>
/// Public, so outside code can replace it. Replacing it would make Disconnect unsubscribe a
/// different object from the one the constructor subscribed.
/// </summary>
public Edw_EventSubscriberManager mSubscriberManager;
bool mIsDisconnected;
/// <summary>
/// Borrowed native document and view. Every engine call in this class goes through one of them, and
/// neither is freed here.
/// </summary>
unsafe EDocument* mDoc;
unsafe EView* mView;
float mTransDelta;
float mRotDelta;
/// <summary>
/// Owned native point, allocated in the constructor and freed by __Dispose__. It is null after
/// disposal, or when the allocation returned null.
/// </summary>
unsafe EGeoPoint* mTriadCenter;
bool mTriadIsShown;
unsafe EGeoPoint* mPositionEditBoxes;
bool mUINeedsUpdate;
bool mIsZombie;
bool mOnceSelectionChanged;
bool mOnceSelectionAdded;
bool mOnceSelectionRemoved;
bool mOnceSelectionHoverChanged;
bool mOnceSelectionHoverAdded;
bool mOnceSelectionHoverRemoved;
/// <summary>
/// Assigned only null anywhere in this class.
/// </summary>
unsafe ECmdDisplaySegment* mUndoTransitObject;
/// <summary>
/// One backing delegate per event, null while no handler is attached. Each raise_ method tests it
/// with ?. before invoking it.
/// </summary>
IEdw.IEdw_ComponentMgr.SelectionChangedDelegate mSelectionChangedHandler;
IEdw.IEdw_ComponentMgr.SelectionAddedDelegate mSelectionAddedHandler;
IEdw.IEdw_ComponentMgr.SelectionRemovedDelegate mSelectionRemovedHandler;
IEdw.IEdw_ComponentMgr.ComponentsVisibilityChangedDelegate mComponentsVisibilityChangedHandler;
IEdw.IEdw_ComponentMgr.ComponentsTranslucencyChangedDelegate mComponentsTranslucencyChangedHandler;
IEdw.IEdw_ComponentMgr.TriadChangedChangedDelegate mTriadChangedHandler;
IEdw.IEdw_ComponentMgr.CreateNewDocCompleteDelegate mCreateNewDocCompletedHandler;
IEdw.IEdw_ComponentMgr.DocFileLoadFinishedDelegate mDocFileLoadFinishedHandler;
IEdw.IEdw_ComponentMgr.ComponentCallBackDelegate mComponentCallBackTriggeredHandler;
IEdw.IEdw_ComponentMgr.ComponentStateUndoVisibilityDelegate mComponentStateUndoVisibilityHandler;
IEdw.IEdw_ComponentMgr.ComponentStateRedoVisibilityDelegate mComponentStateRedoVisibilityHandler;
IEdw.IEdw_ComponentMgr.ComponentStateUndoTranslucencyDelegate mComponentStateUndoTranslucencyHandler;
IEdw.IEdw_ComponentMgr.ComponentStateRedoTranslucencyDelegate mComponentStateRedoTranslucencyHandler;
IEdw.IEdw_ComponentMgr.ComponentIsolateStateChangeDelegate mComponentIsolateStateChangeHandler;
IEdw.IEdw_ComponentMgr.UpdateComponentTreeDelegate mUpdateComponentTreeHandler;
IEdw.IEdw_ComponentMgr.SelectionHoverChangedDelegate mSelectionHoverChangedHandler;
IEdw.IEdw_ComponentMgr.SelectionHoverAddedDelegate mSelectionHoverAddedHandler;
IEdw.IEdw_ComponentMgr.SelectionHoverRemovedDelegate mSelectionHoverRemovedHandler;
IEdw.IEdw_ComponentMgr.ComponentNameChangedDelegate mComponentNameChangedHandler;
}
