/*
 * Wraps one native engine document behind the IEdw_Doc interface. Most calls pass the native
 * pointer to a Module1 function and return its result. Construction subscribes the object to
 * engine events, and Receive turns the events meant for this document into the managed events
 * declared here. Feature managers are created on first request, share the same native document,
 * and are cached until DisconnectAllMgrs disconnects them together with this document. Destroy
 * releases the native document and nulls the pointer, so any call after it hands the engine a null
 * document.
 */
using EDrawingsSWIGProxy;
using IEdw;
using System;
using System.Collections.Generic;

/// <summary>
/// Also acts as an event subscriber and as something DisconnectAllMgrs can switch off, which is why
/// it carries both Edw_Subscriber and Edw_Disconnect.
/// </summary>
internal class Edw_Doc : IEdw_Doc, Edw_Subscriber, Edw_Disconnect
{
  /// <summary>
  /// Created in the constructor around this object; its SubscriberManager is the handle given to
  /// Module1 for subscribing and unsubscribing.
  /// </summary>
  public Edw_EventSubscriberManager mSubscriberManager;

  /// <summary>
  /// Set to true only by Disconnect and never reset, so once disconnected the document reports so
  /// for the rest of its life.
  /// </summary>
  private bool mIsDisconnected;

  /// <summary>
  /// Fired by LoadFromFile before the engine starts reading, whether or not the load then succeeds.
  /// </summary>
  public virtual event IEdw_Doc.DocFileLoadStartedDelegate OnDocFileLoadStarted;

  public virtual event IEdw_Doc.DocFileLoadingDelegate OnDocFileLoading;

  public virtual event IEdw_Doc.DocFileLoadFinishedDelegate OnDocFileLoadFinished;

  public virtual event IEdw_Doc.DocFileSaveStartedDelegate OnDocFileSaveStarted;

  public virtual event IEdw_Doc.DocFileSaveFinishedDelegate OnDocFileSaveFinished;

  public virtual event IEdw_Doc.DocFileNameChangedDelegate OnDocFileNameChanged;

  public virtual event IEdw_Doc.DocStatusDelegate OnDocStatus;

  public virtual event IEdw_Doc.DocMarkupFileOpenDone OnDocMarkupFileOpenDone;

  public virtual event IEdw_Doc.DropFileDone OnDropFileDone;

  public virtual event IEdw_Doc.UndoMenuChange OnUndoMenuChange;

  public virtual event IEdw_Doc.RedoMenuChange OnRedoMenuChange;

  public virtual event IEdw_Doc.Win32ModalDialog OnWin32ModalDialog;

  /// <summary>
  /// Native document pointer shared by every manager this class creates; Destroy sets it to null,
  /// after which ID reads 0 and the unit factor falls back to 1.0.
  /// </summary>
  private unsafe EDocument* mDoc;

  /// <summary>
  /// Created lazily by AddChildReferrence or the ChildDocs getter; it stays null until one of them
  /// runs.
  /// </summary>
  private List<IEdw_Doc> mChildDocs;

  private IEdw_Doc mParentDoc;

  private IEdw_CommandMgr mCommandMgr;

  private IEdw_ConfigMgr mConfigMgr;

  private IEdw_ComponentMgr mComponentMgr;

  private IEdw_DrawingMgr mDrawingMgr;

  private IEdw_AnimationMgr mAnimationMgr;

  private IEdw_ExplodeMgr mExplodeMgr;

  private IEdw_MBVMgr mMBVMgr;

  private IEdw_3DPointerMgr m3DPointerMgr;

  private IEdw_3DViewsMgr m3DViewsMgr;

  private IEdw_AnnotationMgr mAnnotationMgr;

  private IEdw_ViewingMgr mViewingMgr;

  private IEdw_LayerMgr mLayerMgr;

  private IEdw_MassProperties mMassProperties;

  private IEdw_FileProperties mFileProperties;

  private IEdw_OverviewMgr mOverviewMgr;

  private IEdw_LayoutMgr mLayoutMgr;

  private IEdw_TableMgr mTableMgr;

  private IEdw_WeldBeadMgr mWeldBeadMgr;

  private IEdw_MarkupMgr mMarkupMgr;

  private IEdw_StampMgr mStampMgr;

  private IEdw_SegmentBrowserMgr mSegmentBrowserMgr;

  private IEdw_StudyMgr mStudyMgr;

  private IEdw_MagnifierMgr mMagnifierMgr;

  /// <summary>
  /// Plain flag for callers; nothing in this class sets it, not even a successful LoadFromFile.
  /// </summary>
  private bool mOnceFileLoaded;

  /// <summary>
  /// These two flags change only through their setters; Receive raises the undo and redo menu
  /// events without touching them.
  /// </summary>
  private bool mIsUndoEnabled;

  private bool mIsRedoEnabled;

  /// <summary>
  /// Starts as true in the constructor and is changed only by the HasNoSection setter.
  /// </summary>
  private bool mHasNoSection;

  /// <summary>
  /// Local copy of the value also pushed to the engine scene; the getter reads only this copy.
  /// </summary>
  private bool mOnceNewUILoaded;

  /// <summary>
  /// Takes the native document as given and does not load anything; a file is read only by
  /// LoadFromFile.
  /// </summary>
  public unsafe Edw_Doc(EDocument* doc)
  {
    mDoc = doc;
    // The subscriber manager must exist before SubscribeAll, because SubscribeAll is handed its
    // SubscriberManager.
    mSubscriberManager = new Edw_EventSubscriberManager(this);
    // From here on the engine can call Receive, so events may arrive before any manager has been
    // requested.
    Module1.SubscribeAll(mSubscriberManager.SubscriberManager);
    mIsDisconnected = false;
    mIsUndoEnabled = false;
    mIsRedoEnabled = false;
    mHasNoSection = true;
  }

  public virtual bool IsDisconnected()
  {
    return mIsDisconnected;
  }

  public virtual unsafe void Disconnect()
  {
    // The flag is set before unsubscribing, so IsDisconnected already reports true while
    // UnsubscribeAll runs.
    mIsDisconnected = true;
    Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
    // GC.KeepAlive keeps this object reachable until the preceding native call has returned; the
    // same call follows native calls throughout the class.
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Gives back the same pointer cast to the engine's interface type, without a copy or a check.
  /// </summary>
  public virtual unsafe EI_Document* Document()
  {
    return (EI_Document*)mDoc;
  }

  /// <summary>
  /// These members return fixed values and ignore their arguments: -1 for the int results, null for
  /// GetInfo, true for RealView and false for the RS appearance mode.
  /// </summary>
  public virtual bool IsInsideVM()
  {
    return false;
  }

  public virtual void DestroyTheFile()
  {
  }

  public virtual int SetSceneSettings(IEdw_SceneSettings ss)
  {
    return -1;
  }

  public virtual IEdw_Info GetInfo()
  {
    return null;
  }

  public virtual int GetNSnode(IEdw_NSnode node)
  {
    return -1;
  }

  public virtual int SelectNSnode(uint nodeid, int type)
  {
    return -1;
  }

  public virtual bool GetEnableRealView()
  {
    return true;
  }

  public virtual void SetEnableRealView(bool enable_RealView)
  {
  }

  public virtual bool GetUseRSForBestAppearance()
  {
    return false;
  }

  public virtual void SetUseRSForBestAppearance(bool isRSBestAppearanceMode)
  {
  }

  /// <summary>
  /// The reason the engine gave for the last failed open or save, or "" after a success.
  /// </summary>
  public virtual unsafe string GetLastError()
  {
    string result = Module1.EDocument_GetLastError(mDoc);
    GC.KeepAlive(this);
    return result;
  }

  public virtual IEdw_Doc GetParentDoc()
  {
    return mParentDoc;
  }

  public virtual void SetParentDoc(IEdw_Doc parentDoc)
  {
    mParentDoc = parentDoc;
  }

  /// <summary>
  /// Duplicates are allowed, because List.Add does not check; adding one child twice needs two
  /// removals.
  /// </summary>
  public virtual void AddChildReferrence(IEdw_Doc childDoc)
  {
    if (mChildDocs == null)
    {
      mChildDocs = new List<IEdw_Doc>();
    }
    mChildDocs.Add(childDoc);
    GC.KeepAlive(this);
  }

  public virtual void RemoveChildReferrence(IEdw_Doc childDoc)
  {
    // Does nothing if no child was ever added; otherwise List.Remove drops only the first matching
    // entry.
    mChildDocs?.Remove(childDoc);
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Children are unlinked first, then each manager created so far is disconnected, and this
  /// document disconnects itself last.
  /// </summary>
  public virtual void DisconnectAllMgrs()
  {
    // Children stay in mChildDocs after this loop; only their link back to this parent is cleared.
    if (mChildDocs != null)
    {
      foreach (IEdw_Doc mChildDoc in mChildDocs)
      {
        mChildDoc.SetParentDoc(null);
      }
    }
    if (mParentDoc != null)
    {
      ((Edw_Disconnect)mParentDoc).Disconnect();
    }
    // Every manager handed out that can be disconnected is; mass and file properties hold no
    // subscription.
    if (mAnimationMgr != null)
    {
      ((Edw_Disconnect)mAnimationMgr).Disconnect();
    }
    if (mAnnotationMgr != null)
    {
      ((Edw_Disconnect)mAnnotationMgr).Disconnect();
    }
    if (mComponentMgr != null)
    {
      ((Edw_Disconnect)mComponentMgr).Disconnect();
    }
    if (mConfigMgr != null)
    {
      ((Edw_Disconnect)mConfigMgr).Disconnect();
    }
    if (mDrawingMgr != null)
    {
      ((Edw_Disconnect)mDrawingMgr).Disconnect();
    }
    if (mLayoutMgr != null)
    {
      ((Edw_Disconnect)mLayoutMgr).Disconnect();
    }
    if (mMarkupMgr != null)
    {
      ((Edw_Disconnect)mMarkupMgr).Disconnect();
    }
    if (mStudyMgr != null)
    {
      ((Edw_Disconnect)mStudyMgr).Disconnect();
    }
    if (mViewingMgr != null)
    {
      ((Edw_Disconnect)mViewingMgr).Disconnect();
    }
    if (mCommandMgr != null)
    {
      ((Edw_Disconnect)mCommandMgr).Disconnect();
    }
    if (mExplodeMgr != null)
    {
      ((Edw_Disconnect)mExplodeMgr).Disconnect();
    }
    if (m3DPointerMgr != null)
    {
      ((Edw_Disconnect)m3DPointerMgr).Disconnect();
    }
    if (m3DViewsMgr != null)
    {
      ((Edw_Disconnect)m3DViewsMgr).Disconnect();
    }
    if (mLayerMgr != null)
    {
      ((Edw_Disconnect)mLayerMgr).Disconnect();
    }
    if (mOverviewMgr != null)
    {
      ((Edw_Disconnect)mOverviewMgr).Disconnect();
    }
    if (mSegmentBrowserMgr != null)
    {
      ((Edw_Disconnect)mSegmentBrowserMgr).Disconnect();
    }
    if (mStampMgr != null)
    {
      ((Edw_Disconnect)mStampMgr).Disconnect();
    }
    if (mMBVMgr != null)
    {
      ((Edw_Disconnect)mMBVMgr).Disconnect();
    }
    if (mTableMgr != null)
    {
      ((Edw_Disconnect)mTableMgr).Disconnect();
    }
    if (mMagnifierMgr != null)
    {
      ((Edw_Disconnect)mMagnifierMgr).Disconnect();
    }
    if (mWeldBeadMgr != null)
    {
      ((Edw_Disconnect)mWeldBeadMgr).Disconnect();
    }
    // Runs after the managers, so this document stops receiving events only once all of them have
    // been switched off.
    Disconnect();
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Reads the factor from the engine while the document is alive; after Destroy it returns 1.0,
  /// meaning no conversion.
  /// </summary>
  public virtual unsafe float GetUnitConversionFactorForHEFiles()
  {
    if (mDoc != null)
    {
      float result = Module1.EDocument_GetUnitConversionFactor(mDoc);
      GC.KeepAlive(this);
      return result;
    }
    GC.KeepAlive(this);
    return 1.0f;
  }

  public virtual unsafe IEdw_CommandMgr GetCommandMgr()
  {
    // Each Get...Mgr follows the same pattern: build on the first call, then return the cached
    // instance, so repeated calls share one manager and its state.
    if (mCommandMgr == null)
    {
      mCommandMgr = new Edw_CommandMgr(mDoc);
    }
    return mCommandMgr;
  }

  public virtual unsafe IEdw_ConfigMgr GetConfigMgr()
  {
    if (mConfigMgr == null)
    {
      mConfigMgr = new Edw_ConfigMgr(mDoc);
    }
    return mConfigMgr;
  }

  public virtual unsafe IEdw_DrawingMgr GetDrawingMgr()
  {
    if (mDrawingMgr == null)
    {
      mDrawingMgr = new Edw_DrawingMgr(mDoc);
    }
    return mDrawingMgr;
  }

  public virtual unsafe IEdw_AnimationMgr GetAnimationMgr()
  {
    if (mAnimationMgr == null)
    {
      mAnimationMgr = new Edw_AnimationMgr(mDoc);
    }
    return mAnimationMgr;
  }

  public virtual unsafe IEdw_ExplodeMgr GetExplodeMgr()
  {
    if (mExplodeMgr == null)
    {
      mExplodeMgr = new Edw_ExplodeMgr(mDoc);
    }
    return mExplodeMgr;
  }

  public virtual unsafe IEdw_MBVMgr GetMBVMgr()
  {
    if (mMBVMgr == null)
    {
      mMBVMgr = new MbvManager(mDoc);
    }
    return mMBVMgr;
  }

  public virtual unsafe IEdw_3DViewsMgr Get3DViewsMgr()
  {
    if (m3DViewsMgr == null)
    {
      m3DViewsMgr = new Edw_3DViewsMgr(mDoc);
    }
    return m3DViewsMgr;
  }

  public virtual unsafe IEdw_AnnotationMgr GetAnnotationMgr()
  {
    if (mAnnotationMgr == null)
    {
      mAnnotationMgr = new Edw_AnnotationMgr(mDoc);
    }
    return mAnnotationMgr;
  }

  public virtual unsafe IEdw_LayerMgr GetLayerMgr()
  {
    if (mLayerMgr == null)
    {
      mLayerMgr = new Edw_LayerMgr(mDoc);
    }
    return mLayerMgr;
  }

  public virtual unsafe IEdw_MassProperties GetMassProperties()
  {
    if (mMassProperties == null)
    {
      mMassProperties = new Edw_MassProperties(mDoc);
    }
    return mMassProperties;
  }

  public virtual unsafe IEdw_OverviewMgr GetOverviewMgr()
  {
    if (mOverviewMgr == null)
    {
      mOverviewMgr = new Edw_OverviewMgr(mDoc);
    }
    return mOverviewMgr;
  }

  public virtual unsafe IEdw_LayoutMgr GetLayoutMgr()
  {
    if (mLayoutMgr == null)
    {
      mLayoutMgr = new Edw_LayoutMgr(mDoc);
    }
    return mLayoutMgr;
  }

  public virtual unsafe IEdw_TableMgr GetTableMgr()
  {
    if (mTableMgr == null)
    {
      mTableMgr = new Edw_TableMgr(mDoc);
    }
    return mTableMgr;
  }

  public virtual unsafe IEdw_MarkupMgr GetMarkupMgr()
  {
    if (mMarkupMgr == null)
    {
      mMarkupMgr = new Edw_MarkupMgr(mDoc);
    }
    return mMarkupMgr;
  }

  public virtual unsafe IEdw_StampMgr GetStampMgr()
  {
    if (mStampMgr == null)
    {
      mStampMgr = new Edw_StampMgr(mDoc);
    }
    return mStampMgr;
  }

  public virtual unsafe IEdw_SegmentBrowserMgr GetSegmentBrowserMgr()
  {
    if (mSegmentBrowserMgr == null)
    {
      mSegmentBrowserMgr = new Edw_SegmentBrowserMgr(mDoc);
    }
    return mSegmentBrowserMgr;
  }

  public virtual unsafe IEdw_MagnifierMgr GetMagnifierMgr()
  {
    if (mMagnifierMgr == null)
    {
      mMagnifierMgr = new Edw_MagnifierMgr(mDoc);
    }
    return mMagnifierMgr;
  }

  /// <summary>
  /// The managers below act on a view as well; they get the document's view from the engine.
  /// </summary>
  public virtual unsafe IEdw_ComponentMgr GetComponentMgr()
  {
    if (mComponentMgr == null)
    {
      // The view is read once, when the manager is first built; later calls return the cached
      // manager without asking the engine for the active view again.
      mComponentMgr = new Edw_ComponentMgr(mDoc, Module1.EDocument_GetActiveView(mDoc));
    }
    return mComponentMgr;
  }

  public virtual unsafe IEdw_ViewingMgr GetViewingMgr()
  {
    if (mViewingMgr == null)
    {
      mViewingMgr = new Edw_ViewingMgr(Module1.EDocument_GetActiveView(mDoc));
    }
    return mViewingMgr;
  }

  public virtual unsafe IEdw_WeldBeadMgr GetWeldBeadMgr()
  {
    if (mWeldBeadMgr == null)
    {
      mWeldBeadMgr = new Edw_WeldBeadMgr(mDoc, Module1.EDocument_GetActiveView(mDoc));
    }
    return mWeldBeadMgr;
  }

  public virtual unsafe IEdw_3DPointerMgr Get3DPointerMgr()
  {
    if (m3DPointerMgr == null)
    {
      m3DPointerMgr = new Edw_3DPointerMgr(Module1.EDocument_GetActiveView(mDoc));
    }
    return m3DPointerMgr;
  }

  public virtual unsafe IEdw_StudyMgr GetStudyMgr()
  {
    if (mStudyMgr == null)
    {
      mStudyMgr = new Edw_StudyMgr(mDoc, Module1.EDocument_GetActiveView(mDoc));
    }
    return mStudyMgr;
  }

  public virtual unsafe IEdw_FileProperties GetFileProperties()
  {
    if (mFileProperties == null)
    {
      mFileProperties = new Edw_FileProperties(mDoc);
    }
    return mFileProperties;
  }

  /// <summary>
  /// Hands the engine's events about this document to their handlers.
  /// </summary>
  public virtual unsafe void Receive(Event* inEvent, int inAdministrateHandler)
  {
    // The engine sends events to every subscriber, so events for other documents are dropped here
    // before their names are compared.
    if (!inEvent->IsFor(mDoc))
      return;
    // Event names not listed below are ignored without any effect.
    switch (inEvent->Name)
    {
    case "EDWDocFileSaveStarted":
      OnEDWDocFileSaveStarted(inEvent);
      break;
    case "EDWDocFileSaveFinished":
      OnEDWDocFileSaveFinished(inEvent);
      break;
    case "DocStatus":
      // Arg is cast to the type each event carries: a string for status and dropped-file events, a
      // bool for the undo, redo and modal-dialog events; the wrong type would throw
      // InvalidCastException.
      raise_OnDocStatus((string)inEvent->Arg);
      break;
    case "DocMarkupFileOpenDone":
      raise_OnDocMarkupFileOpenDone();
      break;
    case "DropFileDone":
      raise_OnDropFileDone((string)inEvent->Arg);
      break;
    case "UndoMenuChange":
      raise_OnUndoMenuChange((bool)inEvent->Arg);
      break;
    case "RedoMenuChange":
      raise_OnRedoMenuChange((bool)inEvent->Arg);
      break;
    case "Win32ModalDialog":
      raise_OnWin32ModalDialog((bool)inEvent->Arg);
      break;
    }
  }

  /// <summary>
  /// A new engine view of this document, wrapped for the caller.
  /// </summary>
  public virtual unsafe E_NET.E_NET_View_Base CreateNewView()
  {
    // Every call makes a new engine view; the caller owns it and should hand it back to
    // DestroyView.
    E_NET.E_NET_View result = new E_NET.E_NET_View((EI_View*)Module1.EDocument_CreateView(mDoc));
    GC.KeepAlive(this);
    return result;
  }

  public virtual unsafe void DestroyView(E_NET.E_NET_View_Base view)
  {
    // Passes to the engine the native view inside the wrapper; the wrapper object itself is left
    // as it is.
    Module1.EDocument_DestroyView(mDoc, (EView*)view.View());
    GC.KeepAlive(this);
  }

  public virtual unsafe void Destroy()
  {
    Module1.EDocument_Destroy(mDoc);
    // Nulling the pointer lets ID and GetUnitConversionFactorForHEFiles notice the destroyed
    // state; other members still pass the null pointer to the engine.
    mDoc = null;
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Opens a model file, raising the load events around it. Returns 0 on success; otherwise the
  /// engine's status, with its reason left for GetLastError.
  /// </summary>
  public virtual unsafe int LoadFromFile(string fileNameAndPath, string swmatpath)
  {
    // The start event fires before the engine call, so handlers may run even for a file that then
    // fails to open.
    raise_OnDocFileLoadStarted();
    int result = Module1.EDocument_LoadFromFile(mDoc, fileNameAndPath, swmatpath);
    // On success handlers get a single progress event of 100 and then the finished event; on
    // failure, for example a status of 3, only the start event has fired and 3 is returned.
    if (result == 0)
    {
      raise_OnDocFileLoading(100f);
      raise_OnDocFileLoadFinished();
    }
    GC.KeepAlive(this);
    return result;
  }

  public virtual unsafe void CreateNewEmptyModel(string path)
  {
    Module1.EDocument_CreateNewEmptyModel(mDoc, path);
    GC.KeepAlive(this);
  }

  public virtual unsafe bool IsLocked()
  {
    bool result = Module1.EDocument_IsLocked(mDoc);
    GC.KeepAlive(this);
    return result;
  }

  public virtual unsafe bool GetOpenedReadOnly()
  {
    bool result = Module1.EDocument_GetOpenedReadOnly(mDoc);
    GC.KeepAlive(this);
    return result;
  }

  public virtual unsafe void SetOpenedReadOnly(bool read_only)
  {
    Module1.EDocument_SetOpenedReadOnly(mDoc, read_only);
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Same engine write as SaveAsHWF, but the success result is discarded.
  /// </summary>
  public virtual unsafe void DumpAsHMF(string fileNameAndPath)
  {
    Module1.EDocument_WriteFile(mDoc, fileNameAndPath);
    GC.KeepAlive(this);
  }

  public virtual unsafe bool Save()
  {
    // Saves over the document's current file name, read from the engine at call time.
    bool result = Module1.EDocument_Save(mDoc, Module1.EDocument_GetFilenameAndPath(mDoc));
    GC.KeepAlive(this);
    return result;
  }

  /// <summary>
  /// Saves to the new path; on success the document takes that name.
  /// </summary>
  public virtual unsafe bool SaveAs(string fileNameAndPath)
  {
    // The save events come from the engine through Receive; this method raises only the
    // name-change event.
    bool result = Module1.EDocument_Save(mDoc, fileNameAndPath);
    // On failure the old file name stays and no name-change event fires.
    if (result)
    {
      Module1.EDocument_SetFilenameAndPath(mDoc, fileNameAndPath);
      raise_OnDocFileNameChanged(fileNameAndPath);
    }
    GC.KeepAlive(this);
    return result;
  }

  public virtual unsafe bool SaveAsHWF(string HWF)
  {
    bool result = Module1.EDocument_WriteFile(mDoc, HWF);
    GC.KeepAlive(this);
    return result;
  }

  public virtual unsafe string FilenameAndPath()
  {
    string result = Module1.EDocument_GetFilenameAndPath(mDoc);
    GC.KeepAlive(this);
    return result;
  }

  public virtual unsafe void SetFilenameAndPath(string fileName)
  {
    Module1.EDocument_SetFilenameAndPath(mDoc, fileName);
    GC.KeepAlive(this);
  }

  public virtual unsafe string GetFileBeingOpened()
  {
    string result = Module1.EDocument_GetFileBeingOpened(mDoc);
    GC.KeepAlive(this);
    return result;
  }

  public virtual unsafe void SetFileBeingOpened(string fileName)
  {
    Module1.EDocument_SetFileBeingOpened(mDoc, fileName);
    GC.KeepAlive(this);
  }

  public virtual unsafe string GetFileDiscPath()
  {
    string result = Module1.EDocument_GetFileDiscPath(mDoc);
    GC.KeepAlive(this);
    return result;
  }

  public virtual unsafe void SetFileDiscPath(string fileDiscPath)
  {
    Module1.EDocument_SetFileDiscPath(mDoc, fileDiscPath);
    GC.KeepAlive(this);
  }

  public virtual unsafe void SetDocInMarkUpMode()
  {
    Module1.EDocument_SetMarkupMode(mDoc, true);
    GC.KeepAlive(this);
  }

  public virtual unsafe void SetDocInNormalMode()
  {
    Module1.EDocument_SetMarkupMode(mDoc, false);
    GC.KeepAlive(this);
  }

  public virtual unsafe bool IsExportSTLOkay()
  {
    bool result = Module1.EDocument_IsExportSTLOkay(mDoc);
    GC.KeepAlive(this);
    return result;
  }

  public virtual unsafe void SetTempFile(bool isTemp)
  {
    Module1.EDocument_SetTempFile(mDoc, isTemp);
    GC.KeepAlive(this);
  }

  public virtual unsafe bool IsTempFile()
  {
    bool result = Module1.EDocument_IsTempFile(mDoc);
    GC.KeepAlive(this);
    return result;
  }

  /// <summary>
  /// Read-only queries below ask the engine each time and cache nothing.
  /// </summary>
  public virtual unsafe bool isMoveComponentAvailable
  {
    get
    {
      bool result = Module1.EDocument_IsMoveComponentAvailable(mDoc);
      GC.KeepAlive(this);
      return result;
    }
  }

  public virtual unsafe bool IsThirdPartyDataPresent
  {
    get
    {
      // Any nonzero type counts as present: a type of 0 gives false, any other value gives true.
      bool result = Module1.EDocument_GetThirdPartyDataType(mDoc) != 0;
      GC.KeepAlive(this);
      return result;
    }
  }

  public virtual unsafe int ThirdPartyDataType
  {
    get
    {
      int result = Module1.EDocument_GetThirdPartyDataType(mDoc);
      GC.KeepAlive(this);
      return result;
    }
  }

  /// <summary>
  /// The native pointer value serves as the identity, so two wrappers of one native document have
  /// equal IDs; after Destroy it is 0.
  /// </summary>
  public virtual unsafe long ID
  {
    get
    {
      return (long)mDoc;
    }
  }

  /// <summary>
  /// The document-kind queries (isAssembly, isPart, isDrawing, AttachmentId) go through EDocument_GetModel. The
  /// display-state queries go through EDocument_GetScene.
  /// </summary>
  public virtual unsafe bool isAssembly
  {
    get
    {
      bool result = Module1.EDocument_IsAssembly(Module1.EDocument_GetModel(mDoc));
      GC.KeepAlive(this);
      return result;
    }
  }

  public virtual bool isRenderSystem
  {
    get
    {
      return false;
    }
  }

  public virtual bool isVRPlaying
  {
    get
    {
      return false;
    }
  }

  public virtual unsafe bool Has3dViews
  {
    get
    {
      bool result = Module1.EDocument_Has3dViews(Module1.EDocument_GetScene(mDoc));
      GC.KeepAlive(this);
      return result;
    }
  }

  public virtual unsafe bool HasAnnotations
  {
    get
    {
      bool result = Module1.EDocument_HasAnnotations(Module1.EDocument_GetScene(mDoc));
      GC.KeepAlive(this);
      return result;
    }
  }

  public virtual unsafe bool IsLegendVisible
  {
    get
    {
      // Each display check passes a different flag constant to the same engine query on the
      // document's scene.
      bool result = Module1.EStudy_Doc_IsDisplayed(Module1.EDocument_GetScene(mDoc), 16u);
      GC.KeepAlive(this);
      return result;
    }
  }

  public virtual unsafe bool IsTitleVisible
  {
    get
    {
      bool result = Module1.EStudy_Doc_IsDisplayed(Module1.EDocument_GetScene(mDoc), 32u);
      GC.KeepAlive(this);
      return result;
    }
  }

  public virtual unsafe bool IsMeshVisible
  {
    get
    {
      bool result = Module1.EStudy_Doc_IsDisplayed(Module1.EDocument_GetScene(mDoc), 8u);
      GC.KeepAlive(this);
      return result;
    }
  }

  public virtual unsafe bool HasNamedViews
  {
    get
    {
      bool result = Module1.EDocument_HasNamedViews(Module1.EDocument_GetScene(mDoc));
      GC.KeepAlive(this);
      return result;
    }
  }

  public virtual unsafe bool HasMBVs
  {
    get
    {
      bool result = Module1.EDocument_HasMBVs(Module1.EDocument_GetScene(mDoc));
      GC.KeepAlive(this);
      return result;
    }
  }

  public virtual unsafe bool isPart
  {
    get
    {
      bool result = Module1.EDocument_IsPart(Module1.EDocument_GetModel(mDoc));
      GC.KeepAlive(this);
      return result;
    }
  }

  public virtual unsafe bool isDrawing
  {
    get
    {
      bool result = Module1.EDocument_IsDrawing(Module1.EDocument_GetModel(mDoc));
      GC.KeepAlive(this);
      return result;
    }
  }

  public virtual unsafe bool isShading
  {
    get
    {
      bool result = Module1.EDocument_IsShading(Module1.EDocument_GetScene(mDoc));
      GC.KeepAlive(this);
      return result;
    }
  }

  public virtual unsafe bool is2DModelVisible
  {
    get
    {
      bool result = Module1.EDocument_Is2DModelVisible(Module1.EDocument_GetScene(mDoc));
      GC.KeepAlive(this);
      return result;
    }
  }

  public virtual unsafe bool hasSelectedNormal
  {
    get
    {
      bool result = Module1.EDocument_HasSelectedNormal(Module1.EDocument_GetScene(mDoc));
      GC.KeepAlive(this);
      return result;
    }
  }

  /// <summary>
  /// Plain stored flags with no engine call; Receive does not update them.
  /// </summary>
  public virtual bool IsUndoEnabled
  {
    get
    {
      return mIsUndoEnabled;
    }
    set
    {
      mIsUndoEnabled = value;
    }
  }

  public virtual bool IsRedoEnabled
  {
    get
    {
      return mIsRedoEnabled;
    }
    set
    {
      mIsRedoEnabled = value;
    }
  }

  public virtual bool HasNoSection
  {
    get
    {
      return mHasNoSection;
    }
    set
    {
      mHasNoSection = value;
    }
  }

  public virtual unsafe bool HasShowAll3dViews
  {
    get
    {
      bool result = Module1.EDocument_GetShowAll3dViews(Module1.EDocument_GetScene(mDoc));
      GC.KeepAlive(this);
      return result;
    }
    set
    {
      Module1.EDocument_SetShowAll3dViews(Module1.EDocument_GetScene(mDoc), value);
      GC.KeepAlive(this);
    }
  }

  public virtual bool OnceFileLoaded
  {
    get
    {
      return mOnceFileLoaded;
    }
    set
    {
      mOnceFileLoaded = value;
    }
  }

  /// <summary>
  /// The setter writes the local copy first and then the engine scene; the getter never reads the
  /// scene back.
  /// </summary>
  public virtual unsafe bool OnceNewUILoaded
  {
    get
    {
      return mOnceNewUILoaded;
    }
    set
    {
      mOnceNewUILoaded = value;
      Module1.EDocument_SetOnceNewUILoaded(Module1.EDocument_GetScene(mDoc), value);
      GC.KeepAlive(this);
    }
  }

  public virtual unsafe int AttachmentId
  {
    get
    {
      int result = Module1.EDocument_AttachmentId(Module1.EDocument_GetModel(mDoc));
      GC.KeepAlive(this);
      return result;
    }
    // The setter uses the same engine function name as the getter, here called with the new value.
    set
    {
      Module1.EDocument_AttachmentId(Module1.EDocument_GetModel(mDoc), value);
      GC.KeepAlive(this);
    }
  }

  /// <summary>
  /// Creates the list on first read, so it never returns null; callers get the live list, and
  /// changes to it affect the child bookkeeping.
  /// </summary>
  public virtual List<IEdw_Doc> ChildDocs
  {
    get
    {
      if (mChildDocs == null)
      {
        mChildDocs = new List<IEdw_Doc>();
      }
      return mChildDocs;
    }
  }

  /// <summary>
  /// These scene-setting properties return fixed values and drop anything assigned to them.
  /// </summary>
  public virtual string SelectedSky
  {
    get
    {
      return "None";
    }
    set
    {
    }
  }

  public virtual string SelectedFloor
  {
    get
    {
      return "None";
    }
    set
    {
    }
  }

  public virtual int SelectedLightIntensity
  {
    get
    {
      return 0;
    }
    set
    {
    }
  }

  public virtual int SelectedFloorSize
  {
    get
    {
      return -1;
    }
    set
    {
    }
  }

  public virtual bool HorizonFadeEnabled
  {
    get
    {
      return false;
    }
    set
    {
    }
  }

  public virtual bool ShadowEnabled
  {
    get
    {
      return false;
    }
    set
    {
    }
  }

  /// <summary>
  /// The raise_ methods use ?.Invoke, so an event with no handlers is skipped instead of throwing.
  /// </summary>
  protected virtual void raise_OnDocFileLoadStarted()
  {
    OnDocFileLoadStarted?.Invoke();
  }

  protected virtual void raise_OnDocFileLoading(float percentDone)
  {
    OnDocFileLoading?.Invoke(percentDone);
  }

  protected virtual void raise_OnDocFileLoadFinished()
  {
    OnDocFileLoadFinished?.Invoke();
  }

  protected virtual void raise_OnDocFileSaveStarted()
  {
    OnDocFileSaveStarted?.Invoke();
  }

  protected virtual void raise_OnDocFileSaveFinished()
  {
    OnDocFileSaveFinished?.Invoke();
  }

  protected virtual void raise_OnDocFileNameChanged(string filenameAndPath)
  {
    OnDocFileNameChanged?.Invoke(filenameAndPath);
  }

  protected virtual void raise_OnDocStatus(string statusMessage)
  {
    OnDocStatus?.Invoke(statusMessage);
  }

  protected virtual void raise_OnDocMarkupFileOpenDone()
  {
    OnDocMarkupFileOpenDone?.Invoke();
  }

  protected virtual void raise_OnDropFileDone(string filename)
  {
    OnDropFileDone?.Invoke(filename);
  }

  protected virtual void raise_OnUndoMenuChange(bool enable)
  {
    OnUndoMenuChange?.Invoke(enable);
  }

  protected virtual void raise_OnRedoMenuChange(bool enable)
  {
    OnRedoMenuChange?.Invoke(enable);
  }

  protected virtual void raise_OnWin32ModalDialog(bool value0)
  {
    OnWin32ModalDialog?.Invoke(value0);
  }

  /// <summary>
  /// The event argument is not read; only the fact that the event arrived matters.
  /// </summary>
  private unsafe void OnEDWDocFileSaveStarted(Event* inEvent)
  {
    raise_OnDocFileSaveStarted();
  }

  private unsafe void OnEDWDocFileSaveFinished(Event* inEvent)
  {
    raise_OnDocFileSaveFinished();
  }
}
