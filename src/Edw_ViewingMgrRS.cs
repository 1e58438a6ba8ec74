using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using IEdw;

// Class Edw_ViewingMgrRS

internal class Edw_ViewingMgrRS : IEdw_ViewingMgr, Edw_Subscriber, Edw_Disconnect, IDisposable
{
  // Window messages posted to the native view
  private const uint WM_COMMAND = 0x0111;
  /// <summary>
  /// Posted messages are queued to the window's thread and return at once, so none of the view
  /// commands here waits for the native view to act on them.
  /// </summary>
  private const uint WM_MOUSEWHEEL = 0x020A;

  // Subscriber manager
  public Edw_EventSubscriberManager mSubscriberManager;

  // Indicates if the object is has been disconnected from native
  private bool mIsDisconnected;

  // Event handlers
  private IEdw.IEdw_ViewingMgr.CameraChangeDelegate mOnCameraChange;
  private IEdw.IEdw_ViewingMgr.CameraChangeFinishedDelegate mOnCameraChangeFinished;
  private IEdw.IEdw_ViewingMgr.ViewChangeCompleteDelegate mOnViewChangeCompleted;
  private IEdw.IEdw_ViewingMgr.ClickEmptySpaceDelegate mOnClickEmptySpace;
  private IEdw.IEdw_ViewingMgr.FaceSelectionChangedDelegate mOnFaceSelectionChanged;
  private IEdw.IEdw_ViewingMgr.ComponentSelectionChangedDelegate mOnComponentSelectionChanged;
  private IEdw.IEdw_ViewingMgr.UpdateUIDelegate mOnUpdateUI;
  private IEdw.IEdw_ViewingMgr.ModelModifiedDelegate mOnModelModified;
  private IEdw.IEdw_ViewingMgr.SceneModifiedDelegate mOnSceneModified;

  // Native view
  private unsafe EViewRS* mView;

  // Constructor(s)

  // Edw_ViewingMgrRS::Edw_ViewingMgrRS

  public unsafe Edw_ViewingMgrRS(EViewRS* view)
  {
    // The native view pointer is only stored, not owned: nothing in this class frees it, so it
    // must outlive every call that reaches GetViewWindow.
    this.mView = view;
    // The subscriber manager is created before SubscribeAll so that native callbacks already have
    // a managed target when subscription starts.
    Edw_EventSubscriberManager subscriberManager = new Edw_EventSubscriberManager(this);
    this.mSubscriberManager = subscriberManager;
    Module1.SubscribeAll(subscriberManager.SubscriberManager);
    // The flag is cleared only after subscribing; a caller that sees false can expect the native
    // subscriptions to be in place.
    this.mIsDisconnected = false;
  }

  // Edw_ViewingMgrRS::~Edw_ViewingMgrRS

  private void Edw_ViewingMgrRSm_dtor()
  {
  }

  // Disconnect

  // Edw_ViewingMgrRS::IsDisconnected

  [return: MarshalAs(UnmanagedType.U1)]
  public virtual bool IsDisconnected()
  {
    return this.mIsDisconnected;
  }

  // Edw_ViewingMgrRS::Disconnect

  public virtual unsafe void Disconnect()
  {
    // The flag is set before UnsubscribeAll, so IsDisconnected already reports true while the
    // native side is being detached. Calling Disconnect twice repeats UnsubscribeAll.
    this.mIsDisconnected = true;
    Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
    // Keeps the wrapper reachable until the native unsubscribe returns, so the collector cannot
    // reclaim it while native code still holds a reference to its subscriber.
    GC.KeepAlive(this);
  }

  // Events

  // Edw_ViewingMgrRS::OnCameraChange
  public virtual event IEdw.IEdw_ViewingMgr.CameraChangeDelegate OnCameraChange
  {
    // Synchronized locks on the instance, so concurrent add and remove calls on any event of this
    // object are serialized and no subscription is lost.
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      mOnCameraChange = (IEdw.IEdw_ViewingMgr.CameraChangeDelegate) Delegate.Combine (mOnCameraChange, value);
      // Ensure this wrapper won't be garbage collected (while 'this' is being alive).
      GC.KeepAlive(this);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      mOnCameraChange = (IEdw.IEdw_ViewingMgr.CameraChangeDelegate) Delegate.Remove (mOnCameraChange, value);
      // Ensure this wrapper won't be garbage collected (while 'this' is being alive).
      GC.KeepAlive(this);
    }
  }

  // Invoker(s)

  // Edw_ViewingMgrRS::raise_OnCameraChange

  [SpecialName]
  protected virtual void raise_OnCameraChange(long value0, int value1)
  {
    // Copying the field first means a concurrent unsubscribe cannot turn it null between the check
    // and the call; handlers removed after the copy may still be invoked once.
    IEdw.IEdw_ViewingMgr.CameraChangeDelegate evt_local = mOnCameraChange;
    // With no subscribers this is a no-op. An exception thrown by a handler stops the later
    // handlers and propagates to the native callback that raised it.
    if (evt_local != null) evt_local.Invoke(value0, value1);
  }

  // Edw_ViewingMgrRS::OnCameraChangeFinished
  public virtual event IEdw.IEdw_ViewingMgr.CameraChangeFinishedDelegate OnCameraChangeFinished
  {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      mOnCameraChangeFinished = (IEdw.IEdw_ViewingMgr.CameraChangeFinishedDelegate) Delegate.Combine (mOnCameraChangeFinished, value);
      // Ensure this wrapper won't be garbage collected (while 'this' is being alive).
      GC.KeepAlive(this);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      mOnCameraChangeFinished = (IEdw.IEdw_ViewingMgr.CameraChangeFinishedDelegate) Delegate.Remove (mOnCameraChangeFinished, value);
      // Ensure this wrapper won't be garbage collected (while 'this' is being alive).
      GC.KeepAlive(this);
    }
  }

  // Invoker(s)

  // Edw_ViewingMgrRS::raise_OnCameraChangeFinished

  [SpecialName]
  protected virtual void raise_OnCameraChangeFinished()
  {
    IEdw.IEdw_ViewingMgr.CameraChangeFinishedDelegate evt_local = mOnCameraChangeFinished;
    if (evt_local != null) evt_local.Invoke();
  }

  // Edw_ViewingMgrRS::OnViewChangeCompleted
  public virtual event IEdw.IEdw_ViewingMgr.ViewChangeCompleteDelegate OnViewChangeCompleted
  {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      mOnViewChangeCompleted = (IEdw.IEdw_ViewingMgr.ViewChangeCompleteDelegate) Delegate.Combine (mOnViewChangeCompleted, value);
      // Ensure this wrapper won't be garbage collected (while 'this' is being alive).
      GC.KeepAlive(this);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      mOnViewChangeCompleted = (IEdw.IEdw_ViewingMgr.ViewChangeCompleteDelegate) Delegate.Remove (mOnViewChangeCompleted, value);
      // Ensure this wrapper won't be garbage collected (while 'this' is being alive).
      GC.KeepAlive(this);
    }
  }

  // Invoker(s)

  // Edw_ViewingMgrRS::raise_OnViewChangeCompleted

  [SpecialName]
  protected virtual void raise_OnViewChangeCompleted()
  {
    IEdw.IEdw_ViewingMgr.ViewChangeCompleteDelegate evt_local = mOnViewChangeCompleted;
    if (evt_local != null) evt_local.Invoke();
  }

  // Edw_ViewingMgrRS::OnClickEmptySpace
  public virtual event IEdw.IEdw_ViewingMgr.ClickEmptySpaceDelegate OnClickEmptySpace
  {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      mOnClickEmptySpace = (IEdw.IEdw_ViewingMgr.ClickEmptySpaceDelegate) Delegate.Combine (mOnClickEmptySpace, value);
      // Ensure this wrapper won't be garbage collected (while 'this' is being alive).
      GC.KeepAlive(this);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      mOnClickEmptySpace = (IEdw.IEdw_ViewingMgr.ClickEmptySpaceDelegate) Delegate.Remove (mOnClickEmptySpace, value);
      // Ensure this wrapper won't be garbage collected (while 'this' is being alive).
      GC.KeepAlive(this);
    }
  }

  // Invoker(s)

  // Edw_ViewingMgrRS::raise_OnClickEmptySpace

  [SpecialName]
  protected virtual void raise_OnClickEmptySpace()
  {
    IEdw.IEdw_ViewingMgr.ClickEmptySpaceDelegate evt_local = mOnClickEmptySpace;
    if (evt_local != null) evt_local.Invoke();
  }

  // Edw_ViewingMgrRS::OnFaceSelectionChanged
  public virtual event IEdw.IEdw_ViewingMgr.FaceSelectionChangedDelegate OnFaceSelectionChanged
  {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      mOnFaceSelectionChanged = (IEdw.IEdw_ViewingMgr.FaceSelectionChangedDelegate) Delegate.Combine (mOnFaceSelectionChanged, value);
      // Ensure this wrapper won't be garbage collected (while 'this' is being alive).
      GC.KeepAlive(this);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      mOnFaceSelectionChanged = (IEdw.IEdw_ViewingMgr.FaceSelectionChangedDelegate) Delegate.Remove (mOnFaceSelectionChanged, value);
      // Ensure this wrapper won't be garbage collected (while 'this' is being alive).
      GC.KeepAlive(this);
    }
  }

  // Invoker(s)

  // Edw_ViewingMgrRS::raise_OnFaceSelectionChanged

  [SpecialName]
  protected virtual void raise_OnFaceSelectionChanged()
  {
    IEdw.IEdw_ViewingMgr.FaceSelectionChangedDelegate evt_local = mOnFaceSelectionChanged;
    if (evt_local != null) evt_local.Invoke();
  }

  // Edw_ViewingMgrRS::OnComponentSelectionChanged
  public virtual event IEdw.IEdw_ViewingMgr.ComponentSelectionChangedDelegate OnComponentSelectionChanged
  {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      mOnComponentSelectionChanged = (IEdw.IEdw_ViewingMgr.ComponentSelectionChangedDelegate) Delegate.Combine (mOnComponentSelectionChanged, value);
      // Ensure this wrapper won't be garbage collected (while 'this' is being alive).
      GC.KeepAlive(this);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      mOnComponentSelectionChanged = (IEdw.IEdw_ViewingMgr.ComponentSelectionChangedDelegate) Delegate.Remove (mOnComponentSelectionChanged, value);
      // Ensure this wrapper won't be garbage collected (while 'this' is being alive).
      GC.KeepAlive(this);
    }
  }

  // Invoker(s)

  // Edw_ViewingMgrRS::raise_OnComponentSelectionChanged

  [SpecialName]
  protected virtual void raise_OnComponentSelectionChanged()
  {
    IEdw.IEdw_ViewingMgr.ComponentSelectionChangedDelegate evt_local = mOnComponentSelectionChanged;
    if (evt_local != null) evt_local.Invoke();
  }

  // Edw_ViewingMgrRS::OnUpdateUI
  public virtual event IEdw.IEdw_ViewingMgr.UpdateUIDelegate OnUpdateUI
  {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      mOnUpdateUI = (IEdw.IEdw_ViewingMgr.UpdateUIDelegate) Delegate.Combine (mOnUpdateUI, value);
      // Ensure this wrapper won't be garbage collected (while 'this' is being alive).
      GC.KeepAlive(this);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      mOnUpdateUI = (IEdw.IEdw_ViewingMgr.UpdateUIDelegate) Delegate.Remove (mOnUpdateUI, value);
      // Ensure this wrapper won't be garbage collected (while 'this' is being alive).
      GC.KeepAlive(this);
    }
  }

  // Invoker(s)

  // Edw_ViewingMgrRS::raise_OnUpdateUI

  [SpecialName]
  protected virtual void raise_OnUpdateUI()
  {
    IEdw.IEdw_ViewingMgr.UpdateUIDelegate evt_local = mOnUpdateUI;
    if (evt_local != null) evt_local.Invoke();
  }

  // Edw_ViewingMgrRS::OnModelModified
  public virtual event IEdw.IEdw_ViewingMgr.ModelModifiedDelegate OnModelModified
  {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      mOnModelModified = (IEdw.IEdw_ViewingMgr.ModelModifiedDelegate) Delegate.Combine (mOnModelModified, value);
      // Ensure this wrapper won't be garbage collected (while 'this' is being alive).
      GC.KeepAlive(this);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      mOnModelModified = (IEdw.IEdw_ViewingMgr.ModelModifiedDelegate) Delegate.Remove (mOnModelModified, value);
      // Ensure this wrapper won't be garbage collected (while 'this' is being alive).
      GC.KeepAlive(this);
    }
  }

  // Invoker(s)

  // Edw_ViewingMgrRS::raise_OnModelModified

  [SpecialName]
  protected virtual void raise_OnModelModified(long value0, [MarshalAs(UnmanagedType.U1)] bool value1)
  {
    IEdw.IEdw_ViewingMgr.ModelModifiedDelegate evt_local = mOnModelModified;
    if (evt_local != null) evt_local.Invoke(value0, value1);
  }

  // Edw_ViewingMgrRS::OnSceneModified
  public virtual event IEdw.IEdw_ViewingMgr.SceneModifiedDelegate OnSceneModified
  {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add
    {
      mOnSceneModified = (IEdw.IEdw_ViewingMgr.SceneModifiedDelegate) Delegate.Combine (mOnSceneModified, value);
      // Ensure this wrapper won't be garbage collected (while 'this' is being alive).
      GC.KeepAlive(this);
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove
    {
      mOnSceneModified = (IEdw.IEdw_ViewingMgr.SceneModifiedDelegate) Delegate.Remove (mOnSceneModified, value);
      // Ensure this wrapper won't be garbage collected (while 'this' is being alive).
      GC.KeepAlive(this);
    }
  }

  // Invoker(s)

  // Edw_ViewingMgrRS::raise_OnSceneModified

  [SpecialName]
  protected virtual void raise_OnSceneModified(long value0, int value1)
  {
    IEdw.IEdw_ViewingMgr.SceneModifiedDelegate evt_local = mOnSceneModified;
    if (evt_local != null) evt_local.Invoke(value0, value1);
  }

  // Callback(s)

  // Edw_ViewingMgrRS::OnEDWCameraChangeFinished

  private unsafe void OnEDWCameraChangeFinished(Event* inEvent)
  {
    // The native event payload is ignored; subscribers get only the notification.
    raise_OnCameraChangeFinished();
  }

  // Edw_ViewingMgrRS::OnEDWClickEmptySpace

  private unsafe void OnEDWClickEmptySpace(Event* inEvent)
  {
    raise_OnClickEmptySpace();
  }

  // Edw_ViewingMgrRS::OnEDWFaceSelectionChanged

  private unsafe void OnEDWFaceSelectionChanged(Event* inEvent)
  {
    raise_OnFaceSelectionChanged();
  }

  // Edw_ViewingMgrRS::OnEDWComponentSelectionChanged

  private unsafe void OnEDWComponentSelectionChanged(Event* inEvent)
  {
    raise_OnComponentSelectionChanged();
  }

  // Edw_ViewingMgrRS::OnEDWUpdateUI

  private unsafe void OnEDWUpdateUI(Event* inEvent)
  {
    raise_OnUpdateUI();
  }

  // Properties

  // Edw_ViewingMgrRS::get_CurrentView

  public virtual unsafe int CurrentView
  {
    get
    {
      // Reads straight from the native view on every access, nothing is cached.
      int retValue = Module1.GetCurrentView(this.mView);
      GC.KeepAlive(this);
      return retValue;
    }
  }
  // Edw_ViewingMgrRS::get_CurrentRenderMode

  public virtual int CurrentRenderMode
  {
    get
    {

      {
        // Fixed value; the native render mode is not queried.
        return 1;
      }
    }
  }
  // Edw_ViewingMgrRS::get_CurrentOperator

  public virtual int CurrentOperator
  {
    get
    {

      {
        // Fixed value; the native operator is not queried.
        return 0;
      }
    }
  }
  // Edw_ViewingMgrRS::get_Perspective

  public virtual bool Perspective
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get
    {

      {
        // Always reports true, and the setter below discards its value, so a write cannot be read
        // back.
        return true;
      }
    }
    [param: MarshalAs(UnmanagedType.U1)]
    set
    {

    }
  }
  // Edw_ViewingMgrRS::get_AmbientOcclusion

  public virtual bool AmbientOcclusion
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get
    {

      {
        // Always reports true, and the setter below discards its value.
        return true;
      }
    }
    [param: MarshalAs(UnmanagedType.U1)]
    set
    {

    }
  }
  // Edw_ViewingMgrRS::get_AmbientOcclusionAllowed

  public virtual bool AmbientOcclusionAllowed
  {
    [return: MarshalAs(UnmanagedType.U1)]
    get
    {

      {
        return true;
      }
    }
  }

  // Method(s)

  // Edw_ViewingMgrRS::MouseWheel

  public virtual unsafe void MouseWheel(ulong wParam, long lParam)
  {
    // wParam and lParam are forwarded unchanged, so they must already be packed as WM_MOUSEWHEEL
    // expects (delta and key state in wParam, screen position in lParam).
    Module1.PostMessageW(Module1.GetViewWindow(this.mView), WM_MOUSEWHEEL, wParam, lParam);
    GC.KeepAlive(this);
  }

  // Edw_ViewingMgrRS::ZoomToFit

  public virtual unsafe void ZoomToFit()
  {
    // Two commands are posted in this order; the window receives them one after another, since
    // posted messages on the same thread are processed first-in, first-out.
    Module1.PostMessageW(Module1.GetViewWindow(this.mView), WM_COMMAND, 32774UL, 0L);
    Module1.PostMessageW(Module1.GetViewWindow(this.mView), WM_COMMAND, 32790UL, 0L);
    GC.KeepAlive(this);
  }

  // Edw_ViewingMgrRS::ZoomWindow

  public virtual unsafe void ZoomWindow()
  {
    Module1.PostMessageW(Module1.GetViewWindow(this.mView), WM_COMMAND, 32775UL, 0L);
    GC.KeepAlive(this);
  }

  // Edw_ViewingMgrRS::ZoomInOut

  public virtual unsafe void ZoomInOut()
  {
    Module1.PostMessageW(Module1.GetViewWindow(this.mView), WM_COMMAND, 32776UL, 0L);
    GC.KeepAlive(this);
  }

  // Edw_ViewingMgrRS::Magnify

  public virtual unsafe void Magnify()
  {
    Module1.PostMessageW(Module1.GetViewWindow(this.mView), WM_COMMAND, 36503UL, 0L);
    GC.KeepAlive(this);
  }

  // Edw_ViewingMgrRS::Home

  public virtual unsafe void Home()
  {
    Module1.PostMessageW(Module1.GetViewWindow(this.mView), WM_COMMAND, 32819UL, 0L);
    GC.KeepAlive(this);
  }

  // Edw_ViewingMgrRS::ShowHideAllAnnotations

  public virtual unsafe void ShowHideAllAnnotations()
  {
    Module1.PostMessageW(Module1.GetViewWindow(this.mView), WM_COMMAND, 32880UL, 0L);
    GC.KeepAlive(this);
  }

  // Edw_ViewingMgrRS::HiddenLinesRemoved

  public virtual void HiddenLinesRemoved()
  {
  }

  // Edw_ViewingMgrRS::HiddenLinesVisible

  public virtual void HiddenLinesVisible()
  {
  }

  // Edw_ViewingMgrRS::NormalToView

  public virtual unsafe void NormalToView()
  {
    Module1.PostMessageW(Module1.GetViewWindow(this.mView), WM_COMMAND, 32832UL, 0L);
    GC.KeepAlive(this);
  }

  // Edw_ViewingMgrRS::ViewsPlay

  public virtual unsafe void ViewsPlay()
  {
    Module1.PostMessageW(Module1.GetViewWindow(this.mView), WM_COMMAND, 32782UL, 0L);
    GC.KeepAlive(this);
  }

  // Edw_ViewingMgrRS::ViewsStop

  public virtual unsafe void ViewsStop()
  {
    Module1.PostMessageW(Module1.GetViewWindow(this.mView), WM_COMMAND, 32783UL, 0L);
    GC.KeepAlive(this);
  }

  // Edw_ViewingMgrRS::ViewsNext

  public virtual unsafe void ViewsNext()
  {
    Module1.PostMessageW(Module1.GetViewWindow(this.mView), WM_COMMAND, 32784UL, 0L);
    GC.KeepAlive(this);
  }

  // Edw_ViewingMgrRS::ViewsPrevious

  public virtual unsafe void ViewsPrevious()
  {
    Module1.PostMessageW(Module1.GetViewWindow(this.mView), WM_COMMAND, 32785UL, 0L);
    GC.KeepAlive(this);
  }

  // Edw_ViewingMgrRS::Properties

  public virtual unsafe void Properties()
  {
    Module1.PostMessageW(Module1.GetViewWindow(this.mView), WM_COMMAND, 32770UL, 0L);
    GC.KeepAlive(this);
  }

  // Edw_ViewingMgrRS::ExplodeModel

  public virtual void ExplodeModel([MarshalAs(UnmanagedType.U1)] bool iIsUsingTicker)
  {
  }

  // Edw_ViewingMgrRS::IsDirty

  [return: MarshalAs(UnmanagedType.U1)]
  public virtual bool IsDirty()
  {

    {
      // Always false; no change tracking is consulted.
      return false;
    }
  }

  // Edw_ViewingMgrRS::Undo

  public virtual unsafe void Undo()
  {
    // Undo and Redo post adjacent command IDs, 57643 and 57644.
    Module1.PostMessageW(Module1.GetViewWindow(this.mView), WM_COMMAND, 57643UL, 0L);
    GC.KeepAlive(this);
  }

  // Edw_ViewingMgrRS::Redo

  public virtual unsafe void Redo()
  {
    Module1.PostMessageW(Module1.GetViewWindow(this.mView), WM_COMMAND, 57644UL, 0L);
    GC.KeepAlive(this);
  }

  // Edw_ViewingMgrRS::SaveAsSTLFor3DMarketplace

  public virtual void SaveAsSTLFor3DMarketplace(string fileDiscPath)
  {
  }

  // Edw_ViewingMgrRS::~Edw_ViewingMgrRS

  protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    // Only the explicit Dispose path runs the cleanup; there is no finalizer, so a collected but
    // undisposed instance does not unsubscribe from native events.
    if (disposing)
    {
      Edw_ViewingMgrRSm_dtor();
    }
  }
  public void Dispose()
  {
    Dispose(true);
    // Disposing does not call Disconnect; native subscriptions stay active until Disconnect is
    // called separately.
    GC.SuppressFinalize(this);

    // Ensure this wrapper won't be garbage collected (while 'this' is being alive).
    GC.KeepAlive(this);
  }
}
