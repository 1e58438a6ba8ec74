/*
 * Bridges one native 3D view to .NET. Properties read and set camera and display state. The
 * viewing commands, except ExplodeModel, post a fixed command ID to the view's window. Engine
 * events come back as .NET events: construction subscribes, and Receive drops events meant for
 * other views and routes the rest by name to a raise_ method. Each raise_ method copies its
 * delegate field and invokes it when there is a listener. Handlers are added and removed under a
 * lock on the instance. Disconnect ends the subscription, while Dispose leaves it in place.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using IEdw;

internal class Edw_ViewingMgr : IEdw_ViewingMgr, Edw_Subscriber, Edw_Disconnect, IDisposable
{
	/// <summary>
	/// There is one delegate chain per event; null means no subscriber, and each raise_ method
	/// tests for that before invoking.
	/// </summary>
	private IEdw_ViewingMgr.CameraChangeDelegate mOnCameraChange;

	private IEdw_ViewingMgr.CameraChangeFinishedDelegate mOnCameraChangeFinished;

	private IEdw_ViewingMgr.ViewChangeCompleteDelegate mOnViewChangeCompleted;

	private IEdw_ViewingMgr.ClickEmptySpaceDelegate mOnClickEmptySpace;

	private IEdw_ViewingMgr.FaceSelectionChangedDelegate mOnFaceSelectionChanged;

	private IEdw_ViewingMgr.ComponentSelectionChangedDelegate mOnComponentSelectionChanged;

	private IEdw_ViewingMgr.UpdateUIDelegate mOnUpdateUI;

	private IEdw_ViewingMgr.ModelModifiedDelegate mOnModelModified;

	private IEdw_ViewingMgr.SceneModifiedDelegate mOnSceneModified;

	/// <summary>
	/// Built around this object in the constructor; its SubscriberManager is what SubscribeAll and
	/// UnsubscribeAll receive.
	/// </summary>
	public Edw_EventSubscriberManager mSubscriberManager;

	/// <summary>
	/// The native view that every property, command and event filter refers to; it is assigned only
	/// in the constructor.
	/// </summary>
	private unsafe EView* mView;

	private bool mIsDisconnected;

	/// <summary>
	/// Returned as the engine's plain int, with no mapping to names here.
	/// </summary>
	public virtual unsafe int CurrentView
	{
		get
		{
			int result = Module1.EHw_View_GetCurrentView(mView);
			GC.KeepAlive(this);
			return result;
		}
	}

	/// <summary>
	/// The render mode, likewise passed through as the engine's int.
	/// </summary>
	public virtual unsafe int CurrentRenderMode
	{
		get
		{
			int result = Module1.EHw_View_GetRenderMode(mView);
			GC.KeepAlive(this);
			return result;
		}
	}

	/// <summary>
	/// Both accessors call the engine directly, so a read reflects the current native state rather
	/// than a cached copy.
	/// </summary>
	public virtual unsafe bool Perspective
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			bool result = Module1.EHw_View_GetPerspective(mView);
			GC.KeepAlive(this);
			return result;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			Module1.EHw_View_SetPerspective(mView, value);
			GC.KeepAlive(this);
		}
	}

	public virtual unsafe bool AmbientOcclusion
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			bool result = Module1.EHw_View_GetAmbientOcclusion(mView);
			GC.KeepAlive(this);
			return result;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			Module1.EHw_View_SetAmbientOcclusion(mView, value);
			GC.KeepAlive(this);
		}
	}

	/// <summary>
	/// A read-only query answered by the engine, separate from the AmbientOcclusion on or off
	/// state.
	/// </summary>
	public virtual unsafe bool AmbientOcclusionAllowed
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			bool result = Module1.EHw_View_IsAmbientOcclusionAllowed(mView);
			GC.KeepAlive(this);
			return result;
		}
	}

	public unsafe Edw_ViewingMgr(EView* view)
	{
		// mView is set before subscribing, since Receive filters every event against it.
		mView = view;
		mSubscriberManager = new Edw_EventSubscriberManager(this);
		Module1.SubscribeAll(mSubscriberManager.SubscriberManager);
		mIsDisconnected = false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual bool IsDisconnected()
	{
		return mIsDisconnected;
	}

	public virtual unsafe void Disconnect()
	{
		// The flag is set before unsubscribing, so IsDisconnected reads true even if
		// UnsubscribeAll throws.
		mIsDisconnected = true;
		Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
		GC.KeepAlive(this);
	}

	public virtual event IEdw_ViewingMgr.CameraChangeDelegate OnCameraChange
	{
		// Synchronized takes a lock on this instance, so concurrent add and remove calls cannot
		// overwrite each other's new delegate chain; the other eight events follow the same
		// pattern.
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mOnCameraChange = (IEdw_ViewingMgr.CameraChangeDelegate)Delegate.Combine((Delegate)mOnCameraChange, (Delegate)value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mOnCameraChange = (IEdw_ViewingMgr.CameraChangeDelegate)Delegate.Remove((Delegate)mOnCameraChange, (Delegate)value);
			GC.KeepAlive(this);
		}
	}

	/// <summary>
	/// Protected and virtual, so a subclass can intercept or reroute a notification before
	/// subscribers see it.
	/// </summary>
	[SpecialName]
	protected virtual void raise_OnCameraChange(long id, int type)
	{
		// The local copy stops a handler removed on another thread, between the null check and the
		// call, from leaving a null to invoke.
		IEdw_ViewingMgr.CameraChangeDelegate cameraChangeDelegate = mOnCameraChange;
		if (cameraChangeDelegate != null)
		{
			cameraChangeDelegate(id, type);
		}
	}

	public virtual event IEdw_ViewingMgr.CameraChangeFinishedDelegate OnCameraChangeFinished
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mOnCameraChangeFinished = (IEdw_ViewingMgr.CameraChangeFinishedDelegate)Delegate.Combine((Delegate)mOnCameraChangeFinished, (Delegate)value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mOnCameraChangeFinished = (IEdw_ViewingMgr.CameraChangeFinishedDelegate)Delegate.Remove((Delegate)mOnCameraChangeFinished, (Delegate)value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected virtual void raise_OnCameraChangeFinished()
	{
		IEdw_ViewingMgr.CameraChangeFinishedDelegate cameraChangeFinishedDelegate = mOnCameraChangeFinished;
		if (cameraChangeFinishedDelegate != null)
		{
			cameraChangeFinishedDelegate();
		}
	}

	public virtual event IEdw_ViewingMgr.ViewChangeCompleteDelegate OnViewChangeCompleted
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mOnViewChangeCompleted = (IEdw_ViewingMgr.ViewChangeCompleteDelegate)Delegate.Combine((Delegate)mOnViewChangeCompleted, (Delegate)value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mOnViewChangeCompleted = (IEdw_ViewingMgr.ViewChangeCompleteDelegate)Delegate.Remove((Delegate)mOnViewChangeCompleted, (Delegate)value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected virtual void raise_OnViewChangeCompleted()
	{
		IEdw_ViewingMgr.ViewChangeCompleteDelegate viewChangeCompleteDelegate = mOnViewChangeCompleted;
		if (viewChangeCompleteDelegate != null)
		{
			viewChangeCompleteDelegate();
		}
	}

	public virtual event IEdw_ViewingMgr.ClickEmptySpaceDelegate OnClickEmptySpace
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mOnClickEmptySpace = (IEdw_ViewingMgr.ClickEmptySpaceDelegate)Delegate.Combine((Delegate)mOnClickEmptySpace, (Delegate)value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mOnClickEmptySpace = (IEdw_ViewingMgr.ClickEmptySpaceDelegate)Delegate.Remove((Delegate)mOnClickEmptySpace, (Delegate)value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected virtual void raise_OnClickEmptySpace()
	{
		IEdw_ViewingMgr.ClickEmptySpaceDelegate clickEmptySpaceDelegate = mOnClickEmptySpace;
		if (clickEmptySpaceDelegate != null)
		{
			clickEmptySpaceDelegate();
		}
	}

	public virtual event IEdw_ViewingMgr.FaceSelectionChangedDelegate OnFaceSelectionChanged
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mOnFaceSelectionChanged = (IEdw_ViewingMgr.FaceSelectionChangedDelegate)Delegate.Combine((Delegate)mOnFaceSelectionChanged, (Delegate)value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mOnFaceSelectionChanged = (IEdw_ViewingMgr.FaceSelectionChangedDelegate)Delegate.Remove((Delegate)mOnFaceSelectionChanged, (Delegate)value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected virtual void raise_OnFaceSelectionChanged()
	{
		IEdw_ViewingMgr.FaceSelectionChangedDelegate faceSelectionChangedDelegate = mOnFaceSelectionChanged;
		if (faceSelectionChangedDelegate != null)
		{
			faceSelectionChangedDelegate();
		}
	}

	public virtual event IEdw_ViewingMgr.ComponentSelectionChangedDelegate OnComponentSelectionChanged
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mOnComponentSelectionChanged = (IEdw_ViewingMgr.ComponentSelectionChangedDelegate)Delegate.Combine((Delegate)mOnComponentSelectionChanged, (Delegate)value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mOnComponentSelectionChanged = (IEdw_ViewingMgr.ComponentSelectionChangedDelegate)Delegate.Remove((Delegate)mOnComponentSelectionChanged, (Delegate)value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected virtual void raise_OnComponentSelectionChanged()
	{
		IEdw_ViewingMgr.ComponentSelectionChangedDelegate componentSelectionChangedDelegate = mOnComponentSelectionChanged;
		if (componentSelectionChangedDelegate != null)
		{
			componentSelectionChangedDelegate();
		}
	}

	public virtual event IEdw_ViewingMgr.UpdateUIDelegate OnUpdateUI
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mOnUpdateUI = (IEdw_ViewingMgr.UpdateUIDelegate)Delegate.Combine((Delegate)mOnUpdateUI, (Delegate)value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mOnUpdateUI = (IEdw_ViewingMgr.UpdateUIDelegate)Delegate.Remove((Delegate)mOnUpdateUI, (Delegate)value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected virtual void raise_OnUpdateUI()
	{
		IEdw_ViewingMgr.UpdateUIDelegate updateUIDelegate = mOnUpdateUI;
		if (updateUIDelegate != null)
		{
			updateUIDelegate();
		}
	}

	public virtual event IEdw_ViewingMgr.ModelModifiedDelegate OnModelModified
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mOnModelModified = (IEdw_ViewingMgr.ModelModifiedDelegate)Delegate.Combine((Delegate)mOnModelModified, (Delegate)value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mOnModelModified = (IEdw_ViewingMgr.ModelModifiedDelegate)Delegate.Remove((Delegate)mOnModelModified, (Delegate)value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected virtual void raise_OnModelModified(long id, [MarshalAs(UnmanagedType.U1)] bool modified)
	{
		IEdw_ViewingMgr.ModelModifiedDelegate modelModifiedDelegate = mOnModelModified;
		if (modelModifiedDelegate != null)
		{
			modelModifiedDelegate(id, modified);
		}
	}

	public virtual event IEdw_ViewingMgr.SceneModifiedDelegate OnSceneModified
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mOnSceneModified = (IEdw_ViewingMgr.SceneModifiedDelegate)Delegate.Combine((Delegate)mOnSceneModified, (Delegate)value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mOnSceneModified = (IEdw_ViewingMgr.SceneModifiedDelegate)Delegate.Remove((Delegate)mOnSceneModified, (Delegate)value);
			GC.KeepAlive(this);
		}
	}

	/// <summary>
	/// Scene changes carry an ID and an int kind, the same shape as camera changes.
	/// </summary>
	[SpecialName]
	protected virtual void raise_OnSceneModified(long id, int type)
	{
		IEdw_ViewingMgr.SceneModifiedDelegate sceneModifiedDelegate = mOnSceneModified;
		if (sceneModifiedDelegate != null)
		{
			sceneModifiedDelegate(id, type);
		}
	}

	/// <summary>
	/// These adapters drop the native event pointer and raise the matching parameterless event.
	/// </summary>
	private unsafe void OnEDWCameraChangeFinished(Event* inEvent)
	{
		raise_OnCameraChangeFinished();
	}

	private unsafe void OnEDWClickEmptySpace(Event* inEvent)
	{
		raise_OnClickEmptySpace();
	}

	private unsafe void OnEDWFaceSelectionChanged(Event* inEvent)
	{
		raise_OnFaceSelectionChanged();
	}

	private unsafe void OnEDWComponentSelectionChanged(Event* inEvent)
	{
		raise_OnComponentSelectionChanged();
	}

	private unsafe void OnEDWUpdateUI(Event* inEvent)
	{
		raise_OnUpdateUI();
	}

	/// <summary>
	/// Hands each viewer event to its handler; the camera, model and scene changes carry their ID
	/// and kind.
	/// </summary>
	public virtual unsafe void Receive(Event* inEvent, int inAdministrateHandler)
	{
		// Events aimed at a different view are skipped, so this manager's handlers fire only for
		// its own mView.
		if (!inEvent->IsFor(mView))
			return;
		// Names not listed fall through the switch and are ignored.
		switch (inEvent->Name)
		{
		// Arg is unboxed to an (id, type) tuple; a payload of any other type makes the cast throw
		// InvalidCastException.
		case "CameraChange":
		{
			(long id, int type) = ((long, int))inEvent->Arg;
			raise_OnCameraChange(id, type);
			break;
		}
		// Some names go through the OnEDW adapters and others call a raise_ method directly; in
		// both cases listeners see the same event.
		case "EDWCameraChangeFinished":
			OnEDWCameraChangeFinished(inEvent);
			break;
		case "ViewChangeCompleted":
			raise_OnViewChangeCompleted();
			break;
		case "EDWClickEmptySpace":
			OnEDWClickEmptySpace(inEvent);
			break;
		case "EDWFaceSelectionChanged":
			OnEDWFaceSelectionChanged(inEvent);
			break;
		case "EDWComponentSelectionChanged":
			OnEDWComponentSelectionChanged(inEvent);
			break;
		case "EDWUpdateUI":
			OnEDWUpdateUI(inEvent);
			break;
		// Here the tuple's second item is a bool, not the int used by camera and scene changes.
		case "ModelModified":
		{
			(long id, bool modified) = ((long, bool))inEvent->Arg;
			raise_OnModelModified(id, modified);
			break;
		}
		case "SceneModified":
		{
			(long id, int type) = ((long, int))inEvent->Arg;
			raise_OnSceneModified(id, type);
			break;
		}
		}
	}

	/// <summary>
	/// Forwards the raw wheel parameters to the view's window with PostMessageW, which queues the
	/// message and returns without waiting; the window handles it later on its own thread.
	/// </summary>
	public virtual unsafe void MouseWheel(ulong wParam, long lParam)
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 522u, wParam, lParam);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Two commands are queued in order, and the second is the same ID that PointerReset posts, so
	/// ZoomToFit ends with that command too.
	/// </summary>
	public virtual unsafe void ZoomToFit()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32774uL, 0L);
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32790uL, 0L);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Each command method below has this shape: get the view's window, post a fixed command ID
	/// with a zero lParam, and return before the window acts on it. No result or failure comes back
	/// to the caller.
	/// </summary>
	public virtual unsafe void ZoomWindow()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32775uL, 0L);
		GC.KeepAlive(this);
	}

	public virtual unsafe void ZoomInOut()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32776uL, 0L);
		GC.KeepAlive(this);
	}

	public virtual unsafe void Magnify()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 36503uL, 0L);
		GC.KeepAlive(this);
	}

	public virtual unsafe void Home()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32819uL, 0L);
		GC.KeepAlive(this);
	}

	public virtual unsafe void PointerReset()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32790uL, 0L);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Rotate and Pan only post their commands; the class keeps no record of which mode is active.
	/// </summary>
	public virtual unsafe void Rotate()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32777uL, 0L);
		GC.KeepAlive(this);
	}

	public virtual unsafe void Pan()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32778uL, 0L);
		GC.KeepAlive(this);
	}

	public virtual unsafe void ShowHideAllAnnotations()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32880uL, 0L);
		GC.KeepAlive(this);
	}

	public virtual unsafe void Shaded()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 36506uL, 0L);
		GC.KeepAlive(this);
	}

	public virtual unsafe void ShadedEdges()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32787uL, 0L);
		GC.KeepAlive(this);
	}

	public virtual unsafe void HiddenLine()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 36505uL, 0L);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// The hidden-line variants each post their own fixed ID and share no logic beyond posting.
	/// </summary>
	public virtual unsafe void HiddenLinesRemoved()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 62143uL, 0L);
		GC.KeepAlive(this);
	}

	public virtual unsafe void HiddenLinesVisible()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 36504uL, 0L);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// The six standard views, iso and normal-to-view each post their own fixed ID and change
	/// nothing in this object.
	/// </summary>
	public virtual unsafe void FrontView()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32825uL, 0L);
		GC.KeepAlive(this);
	}

	public virtual unsafe void LeftView()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32827uL, 0L);
		GC.KeepAlive(this);
	}

	public virtual unsafe void RightView()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32828uL, 0L);
		GC.KeepAlive(this);
	}

	public virtual unsafe void TopView()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32829uL, 0L);
		GC.KeepAlive(this);
	}

	public virtual unsafe void BottomView()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32830uL, 0L);
		GC.KeepAlive(this);
	}

	public virtual unsafe void BackView()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32826uL, 0L);
		GC.KeepAlive(this);
	}

	public virtual unsafe void IsoView()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32831uL, 0L);
		GC.KeepAlive(this);
	}

	public virtual unsafe void NormalToView()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32832uL, 0L);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Play, stop, next and previous post separate IDs; nothing here tracks whether views are
	/// playing.
	/// </summary>
	public virtual unsafe void ViewsPlay()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32782uL, 0L);
		GC.KeepAlive(this);
	}

	public virtual unsafe void ViewsStop()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32783uL, 0L);
		GC.KeepAlive(this);
	}

	public virtual unsafe void ViewsNext()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32784uL, 0L);
		GC.KeepAlive(this);
	}

	public virtual unsafe void ViewsPrevious()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32785uL, 0L);
		GC.KeepAlive(this);
	}

	public virtual unsafe void Properties()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 32770uL, 0L);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Unlike the posted commands, this calls the engine directly and so runs before the method
	/// returns; the flag is passed through unchanged.
	/// </summary>
	public virtual unsafe void ExplodeModel([MarshalAs(UnmanagedType.U1)] bool iIsUsingTicker)
	{
		Module1.EHw_View_ExplodeModel(mView, iIsUsingTicker);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Asks the engine on every call; nothing is cached here.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public virtual unsafe bool IsDirty()
	{
		bool result = Module1.EHw_View_IsDirty(mView);
		GC.KeepAlive(this);
		return result;
	}

	/// <summary>
	/// Undo and Redo are posted like the view commands, so they run after this method returns and
	/// their success is not reported.
	/// </summary>
	public virtual unsafe void Undo()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 57643uL, 0L);
		GC.KeepAlive(this);
	}

	public virtual unsafe void Redo()
	{
		Module1.PostMessageW(Module1.EHw_View_GetWindow(mView), 273u, 57644uL, 0L);
		GC.KeepAlive(this);
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// Dispose(false) does nothing; an override must call this base version for
		// ReleaseResources to run.
		if (disposing)
		{
			ReleaseResources();
		}
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Empty. Disposing frees nothing, leaves the event subscription in place and does not set the
	/// disconnected flag; only Disconnect stops events.
	/// </summary>
	private void ReleaseResources()
	{
	}
}
