using System;
using System.Collections.Generic;
using IEdw;
using System.Runtime.CompilerServices;

partial class Edw_DrawingMgr : IEdw.IEdw_DrawingMgr, Edw_Subscriber, Edw_Disconnect, IDisposable
{
	public Edw_EventSubscriberManager mSubscriberManager;
	private bool mIsDisconnected;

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
	private System.Collections.Generic.List<IEdw.IEdw_View> mViewList;
	/// <summary>
	/// Subscribes to native events on construction; the subscription lasts until Disconnect calls
	/// UnsubscribeAll, not until Dispose.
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
	public virtual bool IsDisconnected()
	{
		return mIsDisconnected;
	}
	/// <summary>
	/// Sets the flag before unsubscribing so IsDisconnected already reports true while
	/// UnsubscribeAll runs. Calling it twice repeats UnsubscribeAll.
	/// </summary>
	public virtual unsafe void Disconnect()
	{
		mIsDisconnected = true;
		Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
		// Keeps this object reachable until the native unsubscribe call has returned.
		System.GC.KeepAlive(this);
	}
	public virtual unsafe IEdw.IEdw_Sheet ActiveSheet
	{
		get
		{
			// Walks document, drawing document, sheet manager and then the active sheet; a null
			// sheet reference yields a null wrapper, not an exception.
			EScnSheet* activeSheetRef = Module1.EDrw_Doc_GetActiveSheetRef(Module1.EDrw_Doc_GetSheetMgr(Module1.GetDrawingDocument(mDoc)));
			if (activeSheetRef == null)
			{
				System.GC.KeepAlive(this);
				return null;
			}
			// The native pointer value itself becomes the sheet ID, so the returned wrapper is
			// only valid while that native sheet exists.
			return WrapID((long)activeSheetRef);
		}
		set
		{
			// A null value is ignored: the active sheet stays as it is and no event is raised.
			if (value != null)
			{
				Module1.EDrw_Doc_ActivateSheetR(Module1.EDrw_Doc_GetSheetMgr(Module1.GetDrawingDocument(mDoc)), value.ID, true);
				// Views are rebuilt after activation and before the event, so handlers already see
				// the new sheet's views.
				Module1.EDrw_Doc_BuildAllViews(Module1.GetDrawingDocument(mDoc), true);
				// The event is raised with false when the change comes from this setter.
				raise_OnActiveSheetChanged(false);
			}
		}
	}
	public virtual System.Collections.Generic.List<IEdw.IEdw_View> Views
	{
		get
		{
			// The list is refilled on every read, so an earlier reference to the returned list can
			// change on the next read.
			PopulateViewsList();
			return mViewList;
		}
	}
	/// <summary>
	/// Creates a new wrapper on each call, so two wrappers for one sheet are separate objects.
	/// </summary>
	public virtual unsafe IEdw.IEdw_Sheet WrapID(long ID)
	{
		return new Edw_Sheet((EScnSheet*)ID);
	}
	public virtual unsafe void EnsureLoaded(IEdw.IEdw_Sheet sheet)
	{
		Module1.EDrw_Doc_EnsureSheetLoaded(sheet.ID);
		System.GC.KeepAlive(this);
	}
	public virtual event IEdw.IEdw_DrawingMgr.ActiveSheetChanged OnActiveSheetChanged
	{
		// Synchronized add and remove lock on this instance, so concurrent subscribers do not lose
		// each other's handlers.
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
	protected virtual void raise_OnActiveSheetChanged(System.Boolean value0)
	{
		// Copies the delegate first so a handler removed on another thread cannot turn the field
		// null between the check and the call.
		IEdw.IEdw_DrawingMgr.ActiveSheetChanged OnActiveSheetChangedLocalRef = OnActiveSheetChangedEvent;
		if (OnActiveSheetChangedLocalRef != null)
		{
			OnActiveSheetChangedLocalRef(value0);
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
	[System.Runtime.CompilerServices.SpecialName]
	protected virtual void raise_DrawingViewCallBackMethod(long value0)
	{
		IEdw.IEdw_DrawingMgr.ViewCallBackDelegate DrawingViewCallBackMethodLocalRef = DrawingViewCallBackMethodEvent;
		if (DrawingViewCallBackMethodLocalRef != null)
		{
			DrawingViewCallBackMethodLocalRef(value0);
		}
	}
	/// <summary>
	/// Destroy runs only for an explicit Dispose; the finalizer path with disposing false does
	/// nothing.
	/// </summary>
	protected virtual void Dispose(System.Boolean disposing)
	{
		if (disposing)
		{
			Destroy();
		}
	}
	public void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
		System.GC.KeepAlive(this);
	}
}
partial class Edw_ConfigMgr : IEdw.IEdw_ConfigMgr, Edw_Subscriber, Edw_Disconnect
{
	public Edw_EventSubscriberManager mSubscriberManager;
	private bool mIsDisconnected;

	private IEdw.IEdw_ConfigMgr.ActiveConfigChanged OnActiveConfigChangedEvent;

	private unsafe EDocument* mDoc;
	private System.Collections.Generic.List<IEdw.IEdw_Config> mConfigList;
	private System.Collections.Generic.List<System.Drawing.Image> mConfigImageList;
	/// <summary>
	/// Same subscription rule as the drawing manager: unsubscribe happens only in Disconnect.
	/// </summary>
	public unsafe Edw_ConfigMgr(EDocument* doc)
	{
		mDoc = doc;
		mSubscriberManager = new Edw_EventSubscriberManager(this);
		Module1.Subscribe(mSubscriberManager.SubscriberManager);
		mIsDisconnected = false;
	}
	public virtual bool IsDisconnected()
	{
		return mIsDisconnected;
	}
	public virtual unsafe void Disconnect()
	{
		mIsDisconnected = true;
		Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
		System.GC.KeepAlive(this);
	}
	public virtual System.Collections.Generic.List<IEdw.IEdw_Config> Configs
	{
		get
		{
			// Refilled on every read; the same list object is returned each time.
			PopulateConfigsList();
			return mConfigList;
		}
	}
	public virtual System.Collections.Generic.List<System.Drawing.Image> ConfigImages
	{
		get
		{
			// Images come from a separate populate step and are not tied by index to Configs in
			// this code.
			PopulateConfigImagessList();
			return mConfigImageList;
		}
	}
	public virtual unsafe IEdw.IEdw_Config WrapID(long ID)
	{
		return new Edw_Config((EScnConfig*)ID);
	}
	public virtual unsafe void UnsetConditionsForAllAnnotations()
	{
		// Acts on the whole document, not on one configuration.
		Module1.EDrw_Doc_UnsetConditionsForAllAnnotations(Module1.GetEDrwDocument(mDoc));
		System.GC.KeepAlive(this);
	}
	public virtual unsafe bool IsConfigAllowed()
	{
		System.Boolean ReturnValue = Module1.EDrw_Doc_IsConfigAllowed(Module1.GetEDocument(mDoc));
		System.GC.KeepAlive(this);
		return ReturnValue;
	}
	public virtual event IEdw.IEdw_ConfigMgr.ActiveConfigChanged OnActiveConfigChanged
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			OnActiveConfigChangedEvent = (IEdw.IEdw_ConfigMgr.ActiveConfigChanged)System.Delegate.Combine(OnActiveConfigChangedEvent, value);
			System.GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			OnActiveConfigChangedEvent = (IEdw.IEdw_ConfigMgr.ActiveConfigChanged)System.Delegate.Remove(OnActiveConfigChangedEvent, value);
			System.GC.KeepAlive(this);
		}
	}
	[System.Runtime.CompilerServices.SpecialName]
	protected virtual void raise_OnActiveConfigChanged()
	{
		// Copies the delegate before the null check so an unsubscribe during the call cannot cause
		// a null call.
		IEdw.IEdw_ConfigMgr.ActiveConfigChanged OnActiveConfigChangedLocalRef = OnActiveConfigChangedEvent;
		if (OnActiveConfigChangedLocalRef != null)
		{
			OnActiveConfigChangedLocalRef();
		}
	}
}
