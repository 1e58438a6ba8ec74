/*
 * Gives managed code a drawing document's sheets and the views of its active sheet, and relays
 * nine engine notifications as events. The constructor subscribes a subscriber manager through
 * Module1. Receive drops events for other documents and maps each known name to its raise method,
 * and Disconnect sets the flag and removes the subscriptions. ActiveSheet, Views and SheetIDs read
 * the sheet manager anew on each access. SheetIDs lists native sheet pointers as numbers, which
 * WrapID casts back.
 */
using System;
using System.Collections.Generic;
using IEdw;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

partial class Edw_DrawingMgr : IEdw.IEdw_DrawingMgr, Edw_Subscriber, Edw_Disconnect, IDisposable
{
	public Edw_EventSubscriberManager mSubscriberManager;
	private bool mIsDisconnected;

	/// <summary>
	/// There is one delegate field per event, and each is combined and removed only under the
	/// instance lock that the Synchronized accessors take.
	/// </summary>
	private IEdw.IEdw_DrawingMgr.ActiveSheetChanged OnActiveSheetChangedEvent;
	private IEdw.IEdw_DrawingMgr.SelectionChangedDelegate OnSelectionChangedEvent;
	private IEdw.IEdw_DrawingMgr.SheetCreatedDelegate OnSheetCreatedEvent;
	private IEdw.IEdw_DrawingMgr.SheetRenamedDelegate OnSheetRenamedEvent;
	private IEdw.IEdw_DrawingMgr.SheetDeletedDelegate OnSheetDeletedEvent;
	private IEdw.IEdw_DrawingMgr.ViewCreatedDelegate OnViewCreatedEvent;
	private IEdw.IEdw_DrawingMgr.ViewRenamedDelegate OnViewRenamedEvent;
	private IEdw.IEdw_DrawingMgr.ViewDeletedDelegate OnViewDeletedEvent;
	private IEdw.IEdw_DrawingMgr.ViewCallBackDelegate DrawingViewCallBackMethodEvent;

	private unsafe EDocument* mDoc;
	/// <summary>
	/// Reused by every Views read, so a list obtained earlier is cleared and refilled when Views is
	/// read again.
	/// </summary>
	private System.Collections.Generic.List<IEdw.IEdw_View> mViewList;
	/// <summary>
	/// mIsDisconnected starts false, and Subscribe registers the manager with Module1 so that
	/// Receive gets events.
	/// </summary>
	public unsafe Edw_DrawingMgr(EDocument* doc)
	{
		mDoc = doc;
		mSubscriberManager = new Edw_EventSubscriberManager(this);
		Module1.Subscribe(mSubscriberManager.SubscriberManager);
		mIsDisconnected = false;
	}
	private void Destroy()
	{
	}
	/// <summary>
	/// Set only by Disconnect; this class never clears it.
	/// </summary>
	public virtual bool IsDisconnected()
	{
		return mIsDisconnected;
	}
	public virtual unsafe void Disconnect()
	{
		// After this, IsDisconnected reports true and the manager's subscriptions are removed, so
		// events no longer reach Receive through them.
		mIsDisconnected = true;
		Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
		System.GC.KeepAlive(this);
	}
	public virtual unsafe IEdw.IEdw_Sheet ActiveSheet
	{
		get
		{
			// The sheet pointer comes from the drawing's sheet manager; with no active sheet the
			// getter returns null rather than a wrapper.
			EScnSheet* activeSheetRef = Module1.EDrw_Doc_GetActiveSheetRef(Module1.EDrw_Doc_GetSheetMgr(Module1.GetDrawingDocument(mDoc)));
			if (activeSheetRef == null)
			{
				System.GC.KeepAlive(this);
				return null;
			}
			// The pointer passes through WrapID as a number, so each read returns a new Edw_Sheet
			// for the same native sheet.
			return WrapID((long)activeSheetRef);
		}
		set
		{
			// Assigning null does nothing. Otherwise the sheet is activated by its ID and every
			// view of the drawing is rebuilt, and only after that rebuild are handlers called,
			// with false as the argument.
			if (value != null)
			{
				Module1.EDrw_Doc_ActivateSheetR(Module1.EDrw_Doc_GetSheetMgr(Module1.GetDrawingDocument(mDoc)), value.ID, true);
				Module1.EDrw_Doc_BuildAllViews(Module1.GetDrawingDocument(mDoc), true);
				raise_OnActiveSheetChanged(false);
			}
		}
	}
	public virtual System.Collections.Generic.List<IEdw.IEdw_View> Views
	{
		get
		{
			PopulateViewsList();
			return mViewList;
		}
	}
	public virtual unsafe IEdw.IEdw_Sheet WrapID(long ID)
	{
		// The number is cast straight back to a native sheet pointer, so it must be one such as
		// SheetIDs returns; no check is made.
		return new Edw_Sheet((EScnSheet*)ID);
	}
	/// <summary>
	/// Only the sheet's ID is passed on; a null sheet throws NullReferenceException before the
	/// engine is called.
	/// </summary>
	public virtual unsafe void EnsureLoaded(IEdw.IEdw_Sheet sheet)
	{
		Module1.EDrw_Doc_EnsureSheetLoaded(sheet.ID);
		System.GC.KeepAlive(this);
	}
	public virtual event IEdw.IEdw_DrawingMgr.ActiveSheetChanged OnActiveSheetChanged
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			OnActiveSheetChangedEvent = (IEdw.IEdw_DrawingMgr.ActiveSheetChanged)System.Delegate.Combine(OnActiveSheetChangedEvent, value);
			System.GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			OnActiveSheetChangedEvent = (IEdw.IEdw_DrawingMgr.ActiveSheetChanged)System.Delegate.Remove(OnActiveSheetChangedEvent, value);
			System.GC.KeepAlive(this);
		}
	}
	[System.Runtime.CompilerServices.SpecialName]
	protected virtual void raise_OnActiveSheetChanged(System.Boolean populate)
	{
		// The field is copied to a local before the null check, so a handler removed on another
		// thread in between cannot cause a null invocation.
		IEdw.IEdw_DrawingMgr.ActiveSheetChanged OnActiveSheetChangedLocalRef = OnActiveSheetChangedEvent;
		if (OnActiveSheetChangedLocalRef != null)
		{
			OnActiveSheetChangedLocalRef(populate);
		}
	}
	public virtual event IEdw.IEdw_DrawingMgr.SelectionChangedDelegate OnSelectionChanged
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			OnSelectionChangedEvent = (IEdw.IEdw_DrawingMgr.SelectionChangedDelegate)System.Delegate.Combine(OnSelectionChangedEvent, value);
			System.GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			OnSelectionChangedEvent = (IEdw.IEdw_DrawingMgr.SelectionChangedDelegate)System.Delegate.Remove(OnSelectionChangedEvent, value);
			System.GC.KeepAlive(this);
		}
	}
	[System.Runtime.CompilerServices.SpecialName]
	protected virtual void raise_OnSelectionChanged()
	{
		IEdw.IEdw_DrawingMgr.SelectionChangedDelegate OnSelectionChangedLocalRef = OnSelectionChangedEvent;
		if (OnSelectionChangedLocalRef != null)
		{
			OnSelectionChangedLocalRef();
		}
	}
	public virtual event IEdw.IEdw_DrawingMgr.SheetCreatedDelegate OnSheetCreated
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			OnSheetCreatedEvent = (IEdw.IEdw_DrawingMgr.SheetCreatedDelegate)System.Delegate.Combine(OnSheetCreatedEvent, value);
			System.GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			OnSheetCreatedEvent = (IEdw.IEdw_DrawingMgr.SheetCreatedDelegate)System.Delegate.Remove(OnSheetCreatedEvent, value);
			System.GC.KeepAlive(this);
		}
	}
	[System.Runtime.CompilerServices.SpecialName]
	protected virtual void raise_OnSheetCreated()
	{
		IEdw.IEdw_DrawingMgr.SheetCreatedDelegate OnSheetCreatedLocalRef = OnSheetCreatedEvent;
		if (OnSheetCreatedLocalRef != null)
		{
			OnSheetCreatedLocalRef();
		}
	}
	public virtual event IEdw.IEdw_DrawingMgr.SheetRenamedDelegate OnSheetRenamed
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			OnSheetRenamedEvent = (IEdw.IEdw_DrawingMgr.SheetRenamedDelegate)System.Delegate.Combine(OnSheetRenamedEvent, value);
			System.GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			OnSheetRenamedEvent = (IEdw.IEdw_DrawingMgr.SheetRenamedDelegate)System.Delegate.Remove(OnSheetRenamedEvent, value);
			System.GC.KeepAlive(this);
		}
	}
	[System.Runtime.CompilerServices.SpecialName]
	protected virtual void raise_OnSheetRenamed()
	{
		IEdw.IEdw_DrawingMgr.SheetRenamedDelegate OnSheetRenamedLocalRef = OnSheetRenamedEvent;
		if (OnSheetRenamedLocalRef != null)
		{
			OnSheetRenamedLocalRef();
		}
	}
	public virtual event IEdw.IEdw_DrawingMgr.SheetDeletedDelegate OnSheetDeleted
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			OnSheetDeletedEvent = (IEdw.IEdw_DrawingMgr.SheetDeletedDelegate)System.Delegate.Combine(OnSheetDeletedEvent, value);
			System.GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			OnSheetDeletedEvent = (IEdw.IEdw_DrawingMgr.SheetDeletedDelegate)System.Delegate.Remove(OnSheetDeletedEvent, value);
			System.GC.KeepAlive(this);
		}
	}
	[System.Runtime.CompilerServices.SpecialName]
	protected virtual void raise_OnSheetDeleted()
	{
		IEdw.IEdw_DrawingMgr.SheetDeletedDelegate OnSheetDeletedLocalRef = OnSheetDeletedEvent;
		if (OnSheetDeletedLocalRef != null)
		{
			OnSheetDeletedLocalRef();
		}
	}
	public virtual event IEdw.IEdw_DrawingMgr.ViewCreatedDelegate OnViewCreated
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			OnViewCreatedEvent = (IEdw.IEdw_DrawingMgr.ViewCreatedDelegate)System.Delegate.Combine(OnViewCreatedEvent, value);
			System.GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			OnViewCreatedEvent = (IEdw.IEdw_DrawingMgr.ViewCreatedDelegate)System.Delegate.Remove(OnViewCreatedEvent, value);
			System.GC.KeepAlive(this);
		}
	}
	[System.Runtime.CompilerServices.SpecialName]
	protected virtual void raise_OnViewCreated()
	{
		IEdw.IEdw_DrawingMgr.ViewCreatedDelegate OnViewCreatedLocalRef = OnViewCreatedEvent;
		if (OnViewCreatedLocalRef != null)
		{
			OnViewCreatedLocalRef();
		}
	}
	public virtual event IEdw.IEdw_DrawingMgr.ViewRenamedDelegate OnViewRenamed
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			OnViewRenamedEvent = (IEdw.IEdw_DrawingMgr.ViewRenamedDelegate)System.Delegate.Combine(OnViewRenamedEvent, value);
			System.GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			OnViewRenamedEvent = (IEdw.IEdw_DrawingMgr.ViewRenamedDelegate)System.Delegate.Remove(OnViewRenamedEvent, value);
			System.GC.KeepAlive(this);
		}
	}
	[System.Runtime.CompilerServices.SpecialName]
	protected virtual void raise_OnViewRenamed()
	{
		IEdw.IEdw_DrawingMgr.ViewRenamedDelegate OnViewRenamedLocalRef = OnViewRenamedEvent;
		if (OnViewRenamedLocalRef != null)
		{
			OnViewRenamedLocalRef();
		}
	}
	public virtual event IEdw.IEdw_DrawingMgr.ViewDeletedDelegate OnViewDeleted
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			OnViewDeletedEvent = (IEdw.IEdw_DrawingMgr.ViewDeletedDelegate)System.Delegate.Combine(OnViewDeletedEvent, value);
			System.GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			OnViewDeletedEvent = (IEdw.IEdw_DrawingMgr.ViewDeletedDelegate)System.Delegate.Remove(OnViewDeletedEvent, value);
			System.GC.KeepAlive(this);
		}
	}
	[System.Runtime.CompilerServices.SpecialName]
	protected virtual void raise_OnViewDeleted()
	{
		IEdw.IEdw_DrawingMgr.ViewDeletedDelegate OnViewDeletedLocalRef = OnViewDeletedEvent;
		if (OnViewDeletedLocalRef != null)
		{
			OnViewDeletedLocalRef();
		}
	}
	public virtual event IEdw.IEdw_DrawingMgr.ViewCallBackDelegate DrawingViewCallBackMethod
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			DrawingViewCallBackMethodEvent = (IEdw.IEdw_DrawingMgr.ViewCallBackDelegate)System.Delegate.Combine(DrawingViewCallBackMethodEvent, value);
			System.GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			DrawingViewCallBackMethodEvent = (IEdw.IEdw_DrawingMgr.ViewCallBackDelegate)System.Delegate.Remove(DrawingViewCallBackMethodEvent, value);
			System.GC.KeepAlive(this);
		}
	}
	/// <summary>
	/// The long operation value from the event reaches handlers as is.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	protected virtual void raise_DrawingViewCallBackMethod(long view_operation)
	{
		IEdw.IEdw_DrawingMgr.ViewCallBackDelegate DrawingViewCallBackMethodLocalRef = DrawingViewCallBackMethodEvent;
		if (DrawingViewCallBackMethodLocalRef != null)
		{
			DrawingViewCallBackMethodLocalRef(view_operation);
		}
	}
	protected virtual void Dispose(System.Boolean disposing)
	{
		if (disposing)
		{
			Destroy();
		}
	}
	/// <summary>
	/// Dispose(true) runs Destroy, and then finalization is suppressed for this object.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
		System.GC.KeepAlive(this);
	}

	/// <summary>
	/// Hands each engine event to the event it raises here.
	/// </summary>
	public virtual unsafe void Receive(Event* inEvent, int inAdministrateHandler)
	{
		// Events for another document are dropped, and names not listed below are ignored.
		if (!inEvent->IsFor(mDoc))
			return;
		switch (inEvent->Name)
		{
		case "ActiveSheetChanged":
			// ActiveSheetChanged carries a bool and DrawingViewCallBackMethod a long, and these
			// casts throw InvalidCastException if Arg holds another type. The other seven raise
			// methods take no argument.
			raise_OnActiveSheetChanged((bool)inEvent->Arg);
			break;
		case "SelectionChanged":
			raise_OnSelectionChanged();
			break;
		case "SheetCreated":
			raise_OnSheetCreated();
			break;
		case "SheetRenamed":
			raise_OnSheetRenamed();
			break;
		case "SheetDeleted":
			raise_OnSheetDeleted();
			break;
		case "ViewCreated":
			raise_OnViewCreated();
			break;
		case "ViewRenamed":
			raise_OnViewRenamed();
			break;
		case "ViewDeleted":
			raise_OnViewDeleted();
			break;
		case "DrawingViewCallBackMethod":
			raise_DrawingViewCallBackMethod((long)inEvent->Arg);
			break;
		}
	}

	/// <summary>
	/// The IDs of the drawing's sheets, in the sheet manager's order; the list is new on every
	/// read.
	/// </summary>
	public virtual unsafe System.Collections.Generic.List<long> SheetIDs
	{
		get
		{
			System.Collections.Generic.List<long> sheetIDs = new System.Collections.Generic.List<long>();
			StlInternals.SheetVector* sheets = Module1.EDrw_Doc_GetSheets(Module1.EDrw_Doc_GetSheetMgr(Module1.GetDrawingDocument(mDoc)));
			// The vector's first two 64-bit words are read as the start and end addresses of
			// 8-byte entries. A gap of 0x10 bytes gives 16 / 8 = 2 sheets, and equal words give
			// zero sheets and an empty list.
			ulong count = (ulong)((((long*)sheets)[1] - ((long*)sheets)[0]) / 8L);
			for (ulong i = 0UL; i < count; i++)
			{
				// Each entry is a native sheet pointer stored as a long, the same form that
				// ActiveSheet passes to WrapID and WrapID casts back.
				sheetIDs.Add((long)(*Module1.SheetAt(sheets, i)));
			}
			System.GC.KeepAlive(this);
			return sheetIDs;
		}
	}

	/// <summary>
	/// This query and IsAnyViewSelected go to the drawing document, not to a sheet wrapper, and
	/// return the engine's answer unchanged.
	/// </summary>
	public virtual unsafe int GetDispModeinActiveView()
	{
		int ReturnValue = Module1.EDrw_Doc_GetDispModeInActiveView(Module1.GetDrawingDocument(mDoc));
		System.GC.KeepAlive(this);
		return ReturnValue;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual unsafe bool IsAnyViewSelected()
	{
		System.Boolean ReturnValue = Module1.EDrw_Doc_IsAnyViewSelected(Module1.GetDrawingDocument(mDoc));
		System.GC.KeepAlive(this);
		return ReturnValue;
	}

	/// <summary>
	/// Refills the list with the views of the active sheet, in the sheet's order; with no active
	/// sheet the list is left empty.
	/// </summary>
	private unsafe void PopulateViewsList()
	{
		if (mViewList == null)
			mViewList = new System.Collections.Generic.List<IEdw.IEdw_View>();
		mViewList.Clear();
		// The active sheet is looked up again on each read, so after ActiveSheet is set, the next
		// Views read lists the new sheet's views.
		EScnSheet* activeSheetRef = Module1.EDrw_Doc_GetActiveSheetRef(Module1.EDrw_Doc_GetSheetMgr(Module1.GetDrawingDocument(mDoc)));
		if (activeSheetRef != null)
		{
			StlInternals.ViewVector* views = Module1.EDrw_Sheet_GetViews(activeSheetRef);
			// The same count rule as SheetIDs applies: the byte gap between the vector's first two
			// words, divided by 8.
			ulong count = (ulong)((((long*)views)[1] - ((long*)views)[0]) / 8L);
			for (ulong i = 0UL; i < count; i++)
			{
				// Each entry is dereferenced to a native view pointer and wrapped in a new
				// Edw_View, so wrappers are not shared between reads.
				mViewList.Add(new Edw_View(*Module1.ViewAt(views, i)));
			}
		}
		System.GC.KeepAlive(this);
	}
}
