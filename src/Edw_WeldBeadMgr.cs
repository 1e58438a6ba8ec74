/*
 * Connects a native document's weld beads to managed callers: it lists beads, wraps IDs back into
 * beads and turns engine events into twelve managed events. The constructor registers the
 * subscriber manager through SubscribeAll, and Disconnect unregisters it. Between those calls,
 * Receive keeps only events for this document and hands each known name to a raise_ method or a
 * private handler. Weld bead IDs here are native addresses, so WrapWeldBeadID reverses
 * Edw_WeldBead.ID. Welds wraps every bead anew on each read, and HasWelds caches that result in
 * mWeldList.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;

internal partial class Edw_WeldBeadMgr : IEdw.IEdw_WeldBeadMgr, Edw_Subscriber, Edw_Disconnect, IDisposable
{
	/// <summary>
	/// Holds the handle passed to SubscribeAll in the constructor and to UnsubscribeAll in
	/// Disconnect; replacing it between those calls would unregister a different handle.
	/// </summary>
	public Edw_EventSubscriberManager mSubscriberManager;

	private bool mIsDisconnected;

	private IEdw.IEdw_WeldBeadMgr.SelectionChangedDelegate mSelectionChanged;
	private IEdw.IEdw_WeldBeadMgr.SelectionAddedDelegate mSelectionAdded;
	private IEdw.IEdw_WeldBeadMgr.SelectionRemovedDelegate mSelectionRemoved;
	private IEdw.IEdw_WeldBeadMgr.WeldBeadsVisibilityChangedDelegate mWeldBeadsVisibilityChanged;
	private IEdw.IEdw_WeldBeadMgr.WeldBeadCallBackDelegate mWeldBeadCallBackTriggered;
	private IEdw.IEdw_WeldBeadMgr.WeldBeadStateUndoVisibilityDelegate mWeldBeadStateUndoVisibility;
	private IEdw.IEdw_WeldBeadMgr.WeldBeadStateRedoVisibilityDelegate mWeldBeadStateRedoVisibility;
	private IEdw.IEdw_WeldBeadMgr.WeldBeadIsolateStateChangeDelegate mWeldBeadIsolateStateChange;
	private IEdw.IEdw_WeldBeadMgr.SelectionHoverChangedDelegate mSelectionHoverChanged;
	private IEdw.IEdw_WeldBeadMgr.SelectionHoverAddedDelegate mSelectionHoverAdded;
	private IEdw.IEdw_WeldBeadMgr.SelectionHoverRemovedDelegate mSelectionHoverRemoved;
	private IEdw.IEdw_WeldBeadMgr.WeldBeadNameChangedDelegate mWeldBeadNameChanged;

	/// <summary>
	/// Native document that Welds and Receive work from; this class never frees it, so it must
	/// outlive the manager.
	/// </summary>
	private unsafe EDocument* mDoc;

	private unsafe EView* mView;

	private float mTransDelta;

	private float mRotDelta;

	private unsafe EGeoPoint* mTriadCenter;

	private bool mTriadIsShown;

	private unsafe EGeoPoint* mPositionEditBoxes;

	private bool mUINeedsUpdate;

	private bool mIsZombie;

	private bool mOnceSelectionChanged;

	private bool mOnceSelectionAdded;

	private bool mOnceSelectionRemoved;

	private bool mOnceSelectionHoverChanged;

	private bool mOnceSelectionHoverAdded;

	private bool mOnceSelectionHoverRemoved;

	/// <summary>
	/// Null until HasWelds is first read, then the list that read built.
	/// </summary>
	private List<IEdw.IEdw_WeldBead> mWeldList;

	/// <summary>
	/// Native pointer set to null in the constructor and by ResetAtHome; this class never frees it,
	/// so clearing it only drops the reference.
	/// </summary>
	private unsafe ECmdDisplaySegment* mUndoTransitObject;

	public unsafe Edw_WeldBeadMgr(EDocument* doc, EView* view)
	{
		mDoc = doc;
		mView = view;
		mIsZombie = false;
		mUndoTransitObject = null;
		mSubscriberManager = new Edw_EventSubscriberManager(this);
		// Registration happens in the constructor, so events can reach Receive as soon as the
		// object exists, before any handler has been added.
		Module1.SubscribeAll(mSubscriberManager.SubscriberManager);
		mIsDisconnected = false;
	}

	private void OnEDWSelectionChanged()
	{
	}

	/// <summary>
	/// The event argument is not read; any visibility event for this document raises
	/// OnWeldBeadsVisibilityChanged with no arguments.
	/// </summary>
	private unsafe void OnEDWWeldBeadsVisibilityChanged(Event* inEvent)
	{
		raise_OnWeldBeadsVisibilityChanged();
	}

	public virtual bool IsDisconnected()
	{
		return mIsDisconnected;
	}

	public unsafe virtual void Disconnect()
	{
		// The flag is set before unregistering, so IsDisconnected already reports true while
		// UnsubscribeAll runs; GC.KeepAlive then keeps this object alive until that native call
		// ends.
		mIsDisconnected = true;
		Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
		GC.KeepAlive(this);
	}

	public virtual bool HasWelds
	{
		get
		{
			// Goes through the virtual Welds getter, so each read walks every bead natively, and
			// an override of Welds changes what is cached.
			List<IEdw.IEdw_WeldBead> welds = Welds;
			mWeldList = welds;
			bool result = welds.Count > 0;
			GC.KeepAlive(this);
			return result;
		}
	}

	public unsafe virtual IEdw.IEdw_WeldBead WrapWeldBeadID(long ID)
	{
		// A nonzero ID is cast straight to a bead pointer without checking it against the
		// document, so it must come from Edw_WeldBead.ID. For example, a bead at address 4096 has
		// ID 4096, and WrapWeldBeadID(4096) wraps that same address; ID 0 gives null.
		if (ID != 0)
		{
			return new Edw_WeldBead((EScnWeldBead*)ID);
		}
		return null;
	}

	/// <summary>
	/// This flag and the five Once flags below are only stored and returned; raising an event
	/// neither reads nor resets them.
	/// </summary>
	public virtual bool OnceSelectionChanged
	{
		get
		{
			return mOnceSelectionChanged;
		}
		set
		{
			mOnceSelectionChanged = value;
		}
	}

	public virtual bool OnceSelectionAdded
	{
		get
		{
			return mOnceSelectionAdded;
		}
		set
		{
			mOnceSelectionAdded = value;
		}
	}

	public virtual bool OnceSelectionRemoved
	{
		get
		{
			return mOnceSelectionRemoved;
		}
		set
		{
			mOnceSelectionRemoved = value;
		}
	}

	public virtual bool OnceSelectionHoverChanged
	{
		get
		{
			return mOnceSelectionHoverChanged;
		}
		set
		{
			mOnceSelectionHoverChanged = value;
		}
	}

	public virtual bool OnceSelectionHoverAdded
	{
		get
		{
			return mOnceSelectionHoverAdded;
		}
		set
		{
			mOnceSelectionHoverAdded = value;
		}
	}

	public virtual bool OnceSelectionHoverRemoved
	{
		get
		{
			return mOnceSelectionHoverRemoved;
		}
		set
		{
			mOnceSelectionHoverRemoved = value;
		}
	}

	public virtual bool UINeedsUpdate => mUINeedsUpdate;

	public unsafe virtual void ResetAtHome()
	{
		// Only the managed reference is cleared; the engine is not called.
		mUndoTransitObject = null;
	}

	public virtual event IEdw.IEdw_WeldBeadMgr.SelectionChangedDelegate OnSelectionChanged
	{
		// Synchronized locks on this instance, so concurrent add and remove calls cannot lose a
		// handler; every event below uses the same locking.
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mSelectionChanged = (IEdw.IEdw_WeldBeadMgr.SelectionChangedDelegate)Delegate.Combine(mSelectionChanged, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mSelectionChanged = (IEdw.IEdw_WeldBeadMgr.SelectionChangedDelegate)Delegate.Remove(mSelectionChanged, value);
			GC.KeepAlive(this);
		}
	}

	protected virtual void raise_OnSelectionChanged()
	{
		// The field is copied to a local first, so a handler removed on another thread after the
		// null check cannot cause a null call; every raise_ method here follows this pattern.
		IEdw.IEdw_WeldBeadMgr.SelectionChangedDelegate selectionChangedDelegate = mSelectionChanged;
		if (selectionChangedDelegate != null)
		{
			selectionChangedDelegate();
		}
	}

	public virtual event IEdw.IEdw_WeldBeadMgr.SelectionAddedDelegate OnSelectionAdded
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mSelectionAdded = (IEdw.IEdw_WeldBeadMgr.SelectionAddedDelegate)Delegate.Combine(mSelectionAdded, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mSelectionAdded = (IEdw.IEdw_WeldBeadMgr.SelectionAddedDelegate)Delegate.Remove(mSelectionAdded, value);
			GC.KeepAlive(this);
		}
	}

	protected virtual void raise_OnSelectionAdded(List<long> newIDs)
	{
		// Handlers get the list taken from the event argument itself, not a copy, so a change one
		// handler makes is seen by the next.
		IEdw.IEdw_WeldBeadMgr.SelectionAddedDelegate selectionAddedDelegate = mSelectionAdded;
		if (selectionAddedDelegate != null)
		{
			selectionAddedDelegate(newIDs);
		}
	}

	public virtual event IEdw.IEdw_WeldBeadMgr.SelectionRemovedDelegate OnSelectionRemoved
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mSelectionRemoved = (IEdw.IEdw_WeldBeadMgr.SelectionRemovedDelegate)Delegate.Combine(mSelectionRemoved, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mSelectionRemoved = (IEdw.IEdw_WeldBeadMgr.SelectionRemovedDelegate)Delegate.Remove(mSelectionRemoved, value);
			GC.KeepAlive(this);
		}
	}

	protected virtual void raise_OnSelectionRemoved(List<long> removedIDs)
	{
		IEdw.IEdw_WeldBeadMgr.SelectionRemovedDelegate selectionRemovedDelegate = mSelectionRemoved;
		if (selectionRemovedDelegate != null)
		{
			selectionRemovedDelegate(removedIDs);
		}
	}

	public virtual event IEdw.IEdw_WeldBeadMgr.WeldBeadsVisibilityChangedDelegate OnWeldBeadsVisibilityChanged
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			// Handlers take no arguments, so they must query Welds themselves to learn which beads
			// changed.
			mWeldBeadsVisibilityChanged = (IEdw.IEdw_WeldBeadMgr.WeldBeadsVisibilityChangedDelegate)Delegate.Combine(mWeldBeadsVisibilityChanged, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mWeldBeadsVisibilityChanged = (IEdw.IEdw_WeldBeadMgr.WeldBeadsVisibilityChangedDelegate)Delegate.Remove(mWeldBeadsVisibilityChanged, value);
			GC.KeepAlive(this);
		}
	}

	protected virtual void raise_OnWeldBeadsVisibilityChanged()
	{
		IEdw.IEdw_WeldBeadMgr.WeldBeadsVisibilityChangedDelegate weldBeadsVisibilityChangedDelegate = mWeldBeadsVisibilityChanged;
		if (weldBeadsVisibilityChangedDelegate != null)
		{
			weldBeadsVisibilityChangedDelegate();
		}
	}

	public virtual event IEdw.IEdw_WeldBeadMgr.WeldBeadCallBackDelegate WeldBeadCallBackTriggered
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mWeldBeadCallBackTriggered = (IEdw.IEdw_WeldBeadMgr.WeldBeadCallBackDelegate)Delegate.Combine(mWeldBeadCallBackTriggered, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mWeldBeadCallBackTriggered = (IEdw.IEdw_WeldBeadMgr.WeldBeadCallBackDelegate)Delegate.Remove(mWeldBeadCallBackTriggered, value);
			GC.KeepAlive(this);
		}
	}

	/// <summary>
	/// The operation code arrives as a long, which Receive unboxes from the event argument.
	/// </summary>
	protected virtual void raise_WeldBeadCallBackTriggered(long weldbead_operation)
	{
		IEdw.IEdw_WeldBeadMgr.WeldBeadCallBackDelegate weldBeadCallBackDelegate = mWeldBeadCallBackTriggered;
		if (weldBeadCallBackDelegate != null)
		{
			weldBeadCallBackDelegate(weldbead_operation);
		}
	}

	public virtual event IEdw.IEdw_WeldBeadMgr.WeldBeadStateUndoVisibilityDelegate OnWeldBeadStateUndoVisibility
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mWeldBeadStateUndoVisibility = (IEdw.IEdw_WeldBeadMgr.WeldBeadStateUndoVisibilityDelegate)Delegate.Combine(mWeldBeadStateUndoVisibility, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mWeldBeadStateUndoVisibility = (IEdw.IEdw_WeldBeadMgr.WeldBeadStateUndoVisibilityDelegate)Delegate.Remove(mWeldBeadStateUndoVisibility, value);
			GC.KeepAlive(this);
		}
	}

	/// <summary>
	/// weldBeadID and weldBeadIDs are passed to handlers unchanged; handlers receive the same list instance,
	/// so a change one handler makes is seen by the next.
	/// </summary>
	protected virtual void raise_OnWeldBeadStateUndoVisibility(long weldBeadID, List<long> weldBeadIDs)
	{
		IEdw.IEdw_WeldBeadMgr.WeldBeadStateUndoVisibilityDelegate weldBeadStateUndoVisibilityDelegate = mWeldBeadStateUndoVisibility;
		if (weldBeadStateUndoVisibilityDelegate != null)
		{
			weldBeadStateUndoVisibilityDelegate(weldBeadID, weldBeadIDs);
		}
	}

	public virtual event IEdw.IEdw_WeldBeadMgr.WeldBeadStateRedoVisibilityDelegate OnWeldBeadStateRedoVisibility
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mWeldBeadStateRedoVisibility = (IEdw.IEdw_WeldBeadMgr.WeldBeadStateRedoVisibilityDelegate)Delegate.Combine(mWeldBeadStateRedoVisibility, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mWeldBeadStateRedoVisibility = (IEdw.IEdw_WeldBeadMgr.WeldBeadStateRedoVisibilityDelegate)Delegate.Remove(mWeldBeadStateRedoVisibility, value);
			GC.KeepAlive(this);
		}
	}

	protected virtual void raise_OnWeldBeadStateRedoVisibility(long weldBeadID, List<long> weldBeadIDs)
	{
		// As with the undo raise, the ID and the list come from the event tuple unchanged, and
		// every handler sees the same list instance.
		IEdw.IEdw_WeldBeadMgr.WeldBeadStateRedoVisibilityDelegate weldBeadStateRedoVisibilityDelegate = mWeldBeadStateRedoVisibility;
		if (weldBeadStateRedoVisibilityDelegate != null)
		{
			weldBeadStateRedoVisibilityDelegate(weldBeadID, weldBeadIDs);
		}
	}

	public virtual event IEdw.IEdw_WeldBeadMgr.WeldBeadIsolateStateChangeDelegate OnWeldBeadIsolateStateChange
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mWeldBeadIsolateStateChange = (IEdw.IEdw_WeldBeadMgr.WeldBeadIsolateStateChangeDelegate)Delegate.Combine(mWeldBeadIsolateStateChange, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mWeldBeadIsolateStateChange = (IEdw.IEdw_WeldBeadMgr.WeldBeadIsolateStateChangeDelegate)Delegate.Remove(mWeldBeadIsolateStateChange, value);
			GC.KeepAlive(this);
		}
	}

	protected virtual void raise_OnWeldBeadIsolateStateChange(long weldBeadID, List<long> weldBeadIDs)
	{
		// Same tuple shape as the undo and redo events; weldBeadID and weldBeadIDs are passed
		// through without checking that one contains the other.
		IEdw.IEdw_WeldBeadMgr.WeldBeadIsolateStateChangeDelegate weldBeadIsolateStateChangeDelegate = mWeldBeadIsolateStateChange;
		if (weldBeadIsolateStateChangeDelegate != null)
		{
			weldBeadIsolateStateChangeDelegate(weldBeadID, weldBeadIDs);
		}
	}

	public virtual event IEdw.IEdw_WeldBeadMgr.SelectionHoverChangedDelegate OnSelectionHoverChanged
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mSelectionHoverChanged = (IEdw.IEdw_WeldBeadMgr.SelectionHoverChangedDelegate)Delegate.Combine(mSelectionHoverChanged, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mSelectionHoverChanged = (IEdw.IEdw_WeldBeadMgr.SelectionHoverChangedDelegate)Delegate.Remove(mSelectionHoverChanged, value);
			GC.KeepAlive(this);
		}
	}

	protected virtual void raise_OnSelectionHoverChanged()
	{
		IEdw.IEdw_WeldBeadMgr.SelectionHoverChangedDelegate selectionHoverChangedDelegate = mSelectionHoverChanged;
		if (selectionHoverChangedDelegate != null)
		{
			selectionHoverChangedDelegate();
		}
	}

	public virtual event IEdw.IEdw_WeldBeadMgr.SelectionHoverAddedDelegate OnSelectionHoverAdded
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mSelectionHoverAdded = (IEdw.IEdw_WeldBeadMgr.SelectionHoverAddedDelegate)Delegate.Combine(mSelectionHoverAdded, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mSelectionHoverAdded = (IEdw.IEdw_WeldBeadMgr.SelectionHoverAddedDelegate)Delegate.Remove(mSelectionHoverAdded, value);
			GC.KeepAlive(this);
		}
	}

	/// <summary>
	/// Hover lists come straight from the event argument, as with the selection lists, so handlers
	/// share one instance.
	/// </summary>
	protected virtual void raise_OnSelectionHoverAdded(List<long> newIDs)
	{
		IEdw.IEdw_WeldBeadMgr.SelectionHoverAddedDelegate selectionHoverAddedDelegate = mSelectionHoverAdded;
		if (selectionHoverAddedDelegate != null)
		{
			selectionHoverAddedDelegate(newIDs);
		}
	}

	public virtual event IEdw.IEdw_WeldBeadMgr.SelectionHoverRemovedDelegate OnSelectionHoverRemoved
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mSelectionHoverRemoved = (IEdw.IEdw_WeldBeadMgr.SelectionHoverRemovedDelegate)Delegate.Combine(mSelectionHoverRemoved, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mSelectionHoverRemoved = (IEdw.IEdw_WeldBeadMgr.SelectionHoverRemovedDelegate)Delegate.Remove(mSelectionHoverRemoved, value);
			GC.KeepAlive(this);
		}
	}

	protected virtual void raise_OnSelectionHoverRemoved(List<long> removedIDs)
	{
		IEdw.IEdw_WeldBeadMgr.SelectionHoverRemovedDelegate selectionHoverRemovedDelegate = mSelectionHoverRemoved;
		if (selectionHoverRemovedDelegate != null)
		{
			selectionHoverRemovedDelegate(removedIDs);
		}
	}

	public virtual event IEdw.IEdw_WeldBeadMgr.WeldBeadNameChangedDelegate OnWeldBeadNameChanged
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mWeldBeadNameChanged = (IEdw.IEdw_WeldBeadMgr.WeldBeadNameChangedDelegate)Delegate.Combine(mWeldBeadNameChanged, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mWeldBeadNameChanged = (IEdw.IEdw_WeldBeadMgr.WeldBeadNameChangedDelegate)Delegate.Remove(mWeldBeadNameChanged, value);
			GC.KeepAlive(this);
		}
	}

	protected virtual void raise_OnWeldBeadNameChanged()
	{
		IEdw.IEdw_WeldBeadMgr.WeldBeadNameChangedDelegate weldBeadNameChangedDelegate = mWeldBeadNameChanged;
		if (weldBeadNameChangedDelegate != null)
		{
			weldBeadNameChangedDelegate();
		}
	}

	/// <summary>
	/// Has no body, so Dispose() releases nothing beyond telling the runtime to skip finalization.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		// Disposing does not unsubscribe; Disconnect must be called separately to stop Receive
		// from getting events.
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// The document's weld beads, in the engine's order, each wrapped anew.
	/// </summary>
	public unsafe virtual List<IEdw.IEdw_WeldBead> Welds
	{
		get
		{
			List<IEdw.IEdw_WeldBead> list = new List<IEdw.IEdw_WeldBead>();
			// The count and each bead come from the document's model directly, with no container
			// step in between, and the model is looked up again for every index.
			int count = Module1.GetWeldBeadCount(Module1.EDocument_GetModel(mDoc));
			for (int i = 0; i < count; i++)
			{
				// Each read creates new wrappers, so lists from two reads hold distinct objects
				// over the same native beads.
				list.Add(new Edw_WeldBead(Module1.GetWeldBeadAt(Module1.EDocument_GetModel(mDoc), i)));
			}
			GC.KeepAlive(this);
			return list;
		}
	}

	/// <summary>
	/// Hands each engine event to the handler or event it raises here.
	/// </summary>
	public virtual unsafe void Receive(Event* inEvent, int inAdministrateHandler)
	{
		// Events that carry another document are ignored before any handler runs.
		if (!inEvent->IsFor(mDoc))
			return;
		// Names not listed are ignored; for the listed ones, Arg must hold exactly the type each
		// case casts to, or the cast throws InvalidCastException.
		switch (inEvent->Name)
		{
		// EDWSelectionChanged raises no managed event; only the SelectionChanged name raises
		// OnSelectionChanged.
		case "EDWSelectionChanged":
			OnEDWSelectionChanged();
			break;
		case "SelectionChanged":
			raise_OnSelectionChanged();
			break;
		case "SelectionAdded":
			raise_OnSelectionAdded((List<long>)inEvent->Arg);
			break;
		case "SelectionRemoved":
			raise_OnSelectionRemoved((List<long>)inEvent->Arg);
			break;
		// This case passes the whole event to a private handler, which raises the parameterless
		// visibility event.
		case "EDWWeldBeadsVisibilityChanged":
			OnEDWWeldBeadsVisibilityChanged(inEvent);
			break;
		case "WeldBeadCallBackTriggered":
			// Arg must be a boxed long here; a boxed int would make the unboxing cast throw.
			raise_WeldBeadCallBackTriggered((long)inEvent->Arg);
			break;
		// The three state events carry a (long, List<long>) tuple in Arg, which is unboxed and
		// split before raising. For example, Arg (42, {42, 43}) raises with weldBeadID 42 and that
		// same list.
		case "WeldBeadStateUndoVisibility":
		{
			(long weldBeadID, List<long> weldBeadIDs) = ((long, List<long>))inEvent->Arg;
			raise_OnWeldBeadStateUndoVisibility(weldBeadID, weldBeadIDs);
			break;
		}
		case "WeldBeadStateRedoVisibility":
		{
			(long weldBeadID, List<long> weldBeadIDs) = ((long, List<long>))inEvent->Arg;
			raise_OnWeldBeadStateRedoVisibility(weldBeadID, weldBeadIDs);
			break;
		}
		case "WeldBeadIsolateStateChange":
		{
			(long weldBeadID, List<long> weldBeadIDs) = ((long, List<long>))inEvent->Arg;
			raise_OnWeldBeadIsolateStateChange(weldBeadID, weldBeadIDs);
			break;
		}
		// Hover changes use their own parameterless event, separate from OnSelectionChanged.
		case "SelectionHoverChanged":
			raise_OnSelectionHoverChanged();
			break;
		case "SelectionHoverAdded":
			raise_OnSelectionHoverAdded((List<long>)inEvent->Arg);
			break;
		case "SelectionHoverRemoved":
			raise_OnSelectionHoverRemoved((List<long>)inEvent->Arg);
			break;
		// No name or ID travels with this event; handlers must read names from the beads
		// themselves.
		case "WeldBeadNameChanged":
			raise_OnWeldBeadNameChanged();
			break;
		}
	}
}
