/*
 * Adapts a native EDocumentRS pointer to the IEdw_Doc interface so that managed callers can treat
 * a render-system document like any other document. The pointer given to the constructor is kept
 * for the object's lifetime and comes back out through Document() and ID. Render settings,
 * undo/redo flags, load flags and parent/child links are plain managed storage. File operations
 * and manager getters answer with fixed results such as false, an empty string or null. Events use
 * synchronized add/remove accessors and protected raise_ methods. Disconnect sets a flag and then
 * drops the subscriptions held by mSubscriberManager.
 */
using IEdw;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Plays three roles: IEdw_Doc for document queries, Edw_Subscriber, and Edw_Disconnect, which lets
/// it be detached from event sources through Disconnect and queried through IsDisconnected.
/// </summary>
internal unsafe class Edw_Doc_RS : IEdw.IEdw_Doc, Edw_Subscriber, Edw_Disconnect
{
    /// <summary>
    /// Stores the native pointer without checking it, so a null pointer is accepted and makes ID
    /// read 0. Sky and floor start as "None", light intensity starts at 0 and floor size at 1.
    /// Shadows start on, while horizon fade and all load and undo/redo flags start off.
    /// mEnableRealView and mUseRSForBestAppearance are not set here and keep the bool default,
    /// false.
    /// </summary>
    public Edw_Doc_RS(EDocumentRS* doc)
    {
        mDoc = doc;
        mOnceFileLoaded = false;
        mIsUndoEnabled = false;
        mIsRedoEnabled = false;
        mHasNoSection = false;
        mOnceNewUILoaded = false;
        mSelectedSky = "None";
        mSelectedFloor = "None";
        mSelectedLightIntensity = 0.0f;
        mSelectedFloorSize = 1;
        mHorizonFadeEnabled = false;
        mShadowEnabled = true;
    }
    /// <summary>
    /// Assigned from outside this class. Disconnect dereferences it to reach SubscriberManager, so
    /// it must be non-null before Disconnect runs, or a NullReferenceException is thrown.
    /// </summary>
    public Edw_EventSubscriberManager mSubscriberManager;
    /// <summary>
    /// Only Disconnect sets this, and nothing clears it, so once a document is disconnected it
    /// stays reported as disconnected.
    /// </summary>
    bool mIsDisconnected = false;
    /// <summary>
    /// I1 makes the bool cross to native callers as a single byte. The same attribute recurs on
    /// every bool getter below.
    /// </summary>
    [return: MarshalAsAttribute(UnmanagedType.I1)]
    public virtual bool IsDisconnected()
    {
        return mIsDisconnected;
    }
    public virtual void Disconnect()
    {
        // The flag is raised before unsubscribing, so IsDisconnected already reports true while
        // UnsubscribeAll is running.
        mIsDisconnected = true;
        Module1.UnsubscribeAll(this.mSubscriberManager.SubscriberManager);
        // Marks this instance as reachable up to this point, so the garbage collector cannot
        // reclaim it while the unsubscribe call is still in progress.
        System.GC.KeepAlive(this);
    }
    public virtual EI_Document* Document()
    {
        // Reinterprets the stored EDocumentRS pointer as an EI_Document pointer with no conversion
        // or check. The result is exactly the address passed to the constructor.
        return (EI_Document*)mDoc;
    }
    /// <summary>
    /// The document is reported as never locked and never opened read-only. SetOpenedReadOnly has
    /// an empty body, so GetOpenedReadOnly stays false even after it is called with true.
    /// </summary>
    [return: MarshalAsAttribute(UnmanagedType.I1)]
    public virtual bool IsLocked()
    {
        return false;
    }
    [return: MarshalAsAttribute(UnmanagedType.I1)]
    public virtual bool GetOpenedReadOnly()
    {
        return false;
    }
    public virtual void SetOpenedReadOnly([In, MarshalAs(UnmanagedType.I1)] bool read_only)
    {
    }
    public virtual void CreateNewEmptyModel(string path)
    {
    }
    public virtual void DestroyTheFile()
    {
    }
    public virtual void DumpAsHMF(string fileNameAndPath)
    {
    }
    /// <summary>
    /// Save, SaveAs and SaveAsHWF all return false without touching disk, so callers that test the
    /// result see every save as not done.
    /// </summary>
    [return: MarshalAsAttribute(UnmanagedType.I1)]
    public virtual bool Save()
    {
        return false;
    }
    [return: MarshalAsAttribute(UnmanagedType.I1)]
    public virtual bool SaveAs(string fileNameAndPath)
    {
        return false;
    }
    [return: MarshalAsAttribute(UnmanagedType.I1)]
    public virtual bool SaveAsHWF([In] string HWF)
    {
        return false;
    }
    /// <summary>
    /// Returns an empty string. SetFileBeingOpened has an empty body, so a set followed by a get
    /// does not round-trip; the same holds for the disc-path pair.
    /// </summary>
    public virtual string GetFileBeingOpened()
    {
        return "";
    }
    public virtual void SetFileBeingOpened(string fileName)
    {
    }
    public virtual string GetFileDiscPath()
    {
        return "";
    }
    public virtual void SetFileDiscPath(string fileDiscPath)
    {
    }
    /// <summary>
    /// Returns 0 whatever node id and type are passed.
    /// </summary>
    public virtual int SelectNSnode(uint nodeid, int type)
    {
        return 0;
    }
    /// <summary>
    /// Backed by mEnableRealView, which starts false because the constructor leaves it unset; the
    /// setter below is the only writer.
    /// </summary>
    [return: MarshalAsAttribute(UnmanagedType.I1)]
    public virtual bool GetEnableRealView()
    {
        return mEnableRealView;
    }
    public virtual void SetEnableRealView([In, MarshalAs(UnmanagedType.I1)] bool enable_realview)
    {
        mEnableRealView = enable_realview;
    }
    [return: MarshalAsAttribute(UnmanagedType.I1)]
    public virtual bool GetUseRSForBestAppearance()
    {
        return mUseRSForBestAppearance;
    }
    public virtual void SetUseRSForBestAppearance([In, MarshalAs(UnmanagedType.I1)] bool isRSBestAppearanceMode)
    {
        mUseRSForBestAppearance = isRSBestAppearanceMode;
    }
    /// <summary>
    /// Returns the stored parent, which is null until SetParentDoc is called. The link is one-way:
    /// setting a parent does not add this document to the parent's child list.
    /// </summary>
    public virtual IEdw_Doc GetParentDoc()
    {
        return mParentDoc;
    }
    public virtual void SetParentDoc([In] IEdw_Doc parentDoc)
    {
        mParentDoc = parentDoc;
    }
    /// <summary>
    /// Creates the list on first use and then appends. There is no duplicate check, so adding the
    /// same child twice stores it twice.
    /// </summary>
    public virtual void AddChildReferrence(IEdw_Doc childDoc)
    {
        if (mChildDocs == null)
        {
            mChildDocs = new List<IEdw_Doc>();
        }

        mChildDocs.Add(childDoc);
        System.GC.KeepAlive(this);
    }
	/// <summary>
	/// List.Remove drops only the first equal entry, so a child added twice needs two removals.
	/// Removing before any add, or removing a child that is not present, does nothing.
	/// </summary>
	public virtual void RemoveChildReferrence(IEdw_Doc childDoc)
	{
		if (mChildDocs != null)
		{
			mChildDocs.Remove(childDoc);
		}
        System.GC.KeepAlive(this);
    }
    public virtual void DisconnectAllMgrs()
    {
    }
    public virtual void SetDocInMarkUpMode()
    {
    }
    public virtual void SetDocInNormalMode()
    {
    }
    public virtual void SetTempFile([MarshalAs(UnmanagedType.I1)] bool isTemp)
    {
    }
    [return: MarshalAsAttribute(UnmanagedType.I1)]
    public virtual bool IsTempFile()
    {
        return false;
    }
    /// <summary>
    /// A factor of 1.0 leaves lengths unchanged: a value of 25.4 multiplied by it stays 25.4.
    /// </summary>
    public virtual float GetUnitConversionFactorForHEFiles()
    {
        return 1.0f;
    }
    [return: MarshalAsAttribute(UnmanagedType.I1)]
    public virtual bool IsExportSTLOkay()
    {
        return false;
    }
    /// <summary>
    /// Every manager getter from here through GetMagnifierMgr returns null, so callers must
    /// null-check the result before using it.
    /// </summary>
    public virtual IEdw_CommandMgr GetCommandMgr()
    {
        return null;
    }
    public virtual IEdw_ConfigMgr GetConfigMgr()
    {
        return null;
    }
    public virtual IEdw_DrawingMgr GetDrawingMgr()
    {
        return null;
    }
    public virtual IEdw_AnimationMgr GetAnimationMgr()
    {
        return null;
    }
    public virtual IEdw_ExplodeMgr GetExplodeMgr()
    {
        return null;
    }
    public virtual IEdw_MBVMgr GetMBVMgr()
    {
        return null;
    }
    public virtual IEdw_3DPointerMgr Get3DPointerMgr()
    {
        return null;
    }
    public virtual IEdw_3DViewsMgr Get3DViewsMgr()
    {
        return null;
    }
    public virtual IEdw_AnnotationMgr GetAnnotationMgr()
    {
        return null;
    }
    public virtual IEdw_LayerMgr GetLayerMgr()
    {
        return null;
    }
    public virtual IEdw_MassProperties GetMassProperties()
    {
        return null;
    }
    public virtual IEdw_FileProperties GetFileProperties()
    {
        return null;
    }
    public virtual IEdw_OverviewMgr GetOverviewMgr()
    {
        return null;
    }
    public virtual IEdw_LayoutMgr GetLayoutMgr()
    {
        return null;
    }
    public virtual IEdw_TableMgr GetTableMgr()
    {
        return null;
    }
    public virtual IEdw_WeldBeadMgr GetWeldBeadMgr()
    {
        return null;
    }
    public virtual IEdw_MarkupMgr GetMarkupMgr()
    {
        return null;
    }
    public virtual IEdw_StampMgr GetStampMgr()
    {
        return null;
    }
    public virtual IEdw_SegmentBrowserMgr GetSegmentBrowserMgr()
    {
        return null;
    }
    public virtual IEdw_StudyMgr GetStudyMgr()
    {
        return null;
    }
    public virtual IEdw_MagnifierMgr GetMagnifierMgr()
    {
        return null;
    }
    /// <summary>
    /// Uses the native pointer's address as the identifier. Two wrappers around the same
    /// EDocumentRS therefore share an ID, and a null pointer gives 0.
    /// </summary>
    public virtual long ID
    {
        get { return (long)mDoc; }
    }
    public virtual bool isAssembly
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get { return false; }
    }
    /// <summary>
    /// Among the document-kind flags in this class, only isRenderSystem reports true; isAssembly,
    /// isPart, isDrawing and isShading all report false.
    /// </summary>
    public virtual bool isRenderSystem
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get { return true; }
    }
    public virtual bool isVRPlaying
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get { return false; }
    }
    public virtual bool Has3dViews
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get { return false; }
    }
    public virtual bool HasAnnotations
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get { return false; }
    }
    public virtual bool IsLegendVisible
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get { return false; }
    }
    public virtual bool IsTitleVisible
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get { return false; }
    }
    public virtual bool IsMeshVisible
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get { return false; }
    }
    public virtual bool HasNamedViews
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get { return false; }
    }
    public virtual bool HasMBVs
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get { return false; }
    }
    public virtual bool isPart
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get { return false; }
    }
    public virtual bool isDrawing
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get { return false; }
    }
    public virtual bool isShading
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get { return false; }
    }

    public virtual bool isMoveComponentAvailable
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get { return false;  }
    }
    public virtual bool is2DModelVisible
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get { return false; }
    }
	/// <summary>
	/// No third-party data is reported, and the type code 0 goes with that false flag.
	/// </summary>
	public virtual bool IsThirdPartyDataPresent
	{
        [return: MarshalAsAttribute(UnmanagedType.I1)]
		get { return false; }
	}
	public virtual int ThirdPartyDataType
	{
        get { return 0; }
    }
    public virtual bool hasSelectedNormal
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Plain storage for the undo flag. Setting it does not raise OnUndoMenuChange, and raising
    /// that event does not update this flag.
    /// </summary>
    public virtual bool IsUndoEnabled
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get
        {
            return mIsUndoEnabled;
        }
        // Inbound values arrive as one-byte booleans.
        [param: MarshalAsAttribute(UnmanagedType.U1)]
        set
        {
            mIsUndoEnabled = value;
        }
    }
    /// <summary>
    /// Mirrors IsUndoEnabled. It stores the redo flag without raising OnRedoMenuChange.
    /// </summary>
    public virtual bool IsRedoEnabled
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get
        {
            return mIsRedoEnabled;
        }
        [param: MarshalAsAttribute(UnmanagedType.U1)]
        set
        {
            mIsRedoEnabled = value;
        }
    }
    /// <summary>
    /// Starts false in the constructor and changes only through this setter.
    /// </summary>
    public virtual bool HasNoSection
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get
        {
            return mHasNoSection;
        }
        [param: MarshalAsAttribute(UnmanagedType.I1)]
        set
        {
            mHasNoSection = value;
        }
    }

    /// <summary>
    /// Reads are always false, and writes are ignored.
    /// </summary>
    public virtual bool HasShowAll3dViews
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get
        {
            return false;
        }
        [param: MarshalAsAttribute(UnmanagedType.I1)]
        set { }
    }

    /// <summary>
    /// Starts false and changes only when a caller sets it. No load path in this class sets it.
    /// </summary>
    public virtual bool OnceFileLoaded
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get
        {
            return mOnceFileLoaded;
        }
        [param: MarshalAsAttribute(UnmanagedType.I1)]
        set
        {
            mOnceFileLoaded = value;
        }
    }
    public virtual bool OnceNewUILoaded
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get
        {
            return mOnceNewUILoaded;
        }
        [param: MarshalAsAttribute(UnmanagedType.I1)]
        set
        {
            mOnceNewUILoaded = value;
        }
    }
    /// <summary>
    /// Reads are always -1 and writes are ignored, so no attachment is ever reported.
    /// </summary>
    public virtual int AttachmentId
    {
        get { return -1; }
		set { }
	}
    /// <summary>
    /// Lazily creates the same list that AddChildReferrence uses and returns it directly. Callers
    /// therefore see, and can change, the live collection.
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
    /// Holds whatever string is set, null included; it starts as "None".
    /// </summary>
    public virtual string SelectedSky
    {
        get { return mSelectedSky; }
        set { mSelectedSky = value; }
    }

    public virtual string SelectedFloor
    {
        get { return mSelectedFloor; }
        set { mSelectedFloor = value; }
    }

    /// <summary>
    /// Stored as a float but exposed as an int, so the getter truncates toward zero. The setter
    /// takes an int, so stored values are whole numbers. However, ints above 16,777,216 lose
    /// precision in the float: setting 16,777,217 reads back as 16,777,216.
    /// </summary>
    public virtual int SelectedLightIntensity
    {
        get { return (int)mSelectedLightIntensity; }
        set { mSelectedLightIntensity = value; }
    }

    /// <summary>
    /// Starts at 1. There is no range check, so 0 or negative sizes are stored as given.
    /// </summary>
    public virtual int SelectedFloorSize
    {
        get { return mSelectedFloorSize; }
        set { mSelectedFloorSize = value; }
    }

    public virtual bool HorizonFadeEnabled
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get { return mHorizonFadeEnabled; }
        [param: MarshalAsAttribute(UnmanagedType.U1)]
        set { mHorizonFadeEnabled = value; }
    }

    /// <summary>
    /// The only render toggle that starts enabled; horizon fade above starts disabled.
    /// </summary>
    public virtual bool ShadowEnabled
    {
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        get { return mShadowEnabled; }
        [param: MarshalAsAttribute(UnmanagedType.U1)]
        set { mShadowEnabled = value; }
    }

	/// <summary>
	/// Backing delegate for the event. It is null while the event has no subscribers.
	/// </summary>
	private IEdw.IEdw_Doc.DocFileLoadStartedDelegate mOnDocFileLoadStarted;
    public virtual event IEdw.IEdw_Doc.DocFileLoadStartedDelegate OnDocFileLoadStarted
    {
        // Synchronized takes a lock on this instance. Concurrent add and remove calls therefore
        // cannot lose a handler by racing each other through the read-combine-write of the field.
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        add
        {
            // Delegate.Combine returns value itself when the field is null, and a multicast
            // delegate otherwise.
            mOnDocFileLoadStarted = (IEdw.IEdw_Doc.DocFileLoadStartedDelegate)System.Delegate.Combine(mOnDocFileLoadStarted, value);
            System.GC.KeepAlive(this);
        }
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        remove
        {
            // Delegate.Remove drops the last matching occurrence. Removing the only handler sets
            // the field back to null, and removing a handler that was never added leaves the field
            // unchanged.
            mOnDocFileLoadStarted = (IEdw.IEdw_Doc.DocFileLoadStartedDelegate)System.Delegate.Remove(mOnDocFileLoadStarted, value);
            System.GC.KeepAlive(this);
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnDocFileLoadStarted()
    {
        // Copies the field to a local first. A handler removed on another thread between the null
        // check and the call therefore cannot cause a NullReferenceException. Handlers run in
        // subscription order.
        var handler = mOnDocFileLoadStarted;
        if (handler != null)
        {
            handler();
        }
    }
	/// <summary>
	/// Backing delegate for load progress. It uses the same synchronized accessor pattern as the
	/// load-started event.
	/// </summary>
	private IEdw.IEdw_Doc.DocFileLoadingDelegate mOnDocFileLoading;
    public virtual event IEdw.IEdw_Doc.DocFileLoadingDelegate OnDocFileLoading
    {
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        add
        {
            mOnDocFileLoading = (IEdw.IEdw_Doc.DocFileLoadingDelegate)System.Delegate.Combine(mOnDocFileLoading, value);
            System.GC.KeepAlive(this);
        }
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        remove
        {
            mOnDocFileLoading = (IEdw.IEdw_Doc.DocFileLoadingDelegate)System.Delegate.Remove(mOnDocFileLoading, value);
            System.GC.KeepAlive(this);
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnDocFileLoading(float value0)
    {
        // Passes the float progress value to the subscribers unchanged. No range is enforced here.
        var handler = mOnDocFileLoading;
        if (handler != null)
        {
            handler(value0);
        }
    }
	/// <summary>
	/// Backing delegate for the load-finished notification. It is null until a handler is added.
	/// </summary>
	private IEdw.IEdw_Doc.DocFileLoadFinishedDelegate mOnDocFileLoadFinished;
    public virtual event IEdw.IEdw_Doc.DocFileLoadFinishedDelegate OnDocFileLoadFinished
    {
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        add
        {
            mOnDocFileLoadFinished = (IEdw.IEdw_Doc.DocFileLoadFinishedDelegate)System.Delegate.Combine(mOnDocFileLoadFinished, value);
            System.GC.KeepAlive(this);
        }
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        remove
        {
            mOnDocFileLoadFinished = (IEdw.IEdw_Doc.DocFileLoadFinishedDelegate)System.Delegate.Remove(mOnDocFileLoadFinished, value);
            System.GC.KeepAlive(this);
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnDocFileLoadFinished()
    {
        var handler = mOnDocFileLoadFinished;
        if (handler != null)
        {
            handler();
        }
    }
	/// <summary>
	/// Backing delegate for the save-started notification. None of Save, SaveAs or SaveAsHWF raises
	/// it.
	/// </summary>
	private IEdw.IEdw_Doc.DocFileSaveStartedDelegate mOnDocFileSaveStarted;
    public virtual event IEdw.IEdw_Doc.DocFileSaveStartedDelegate OnDocFileSaveStarted
    {
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        add
        {
            mOnDocFileSaveStarted = (IEdw.IEdw_Doc.DocFileSaveStartedDelegate)System.Delegate.Combine(mOnDocFileSaveStarted, value);
            System.GC.KeepAlive(this);
        }
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        remove
        {
            mOnDocFileSaveStarted = (IEdw.IEdw_Doc.DocFileSaveStartedDelegate)System.Delegate.Remove(mOnDocFileSaveStarted, value);
            System.GC.KeepAlive(this);
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnDocFileSaveStarted()
    {
        var handler = mOnDocFileSaveStarted;
        if (handler != null)
        {
            handler();
        }
    }
	/// <summary>
	/// Backing delegate for the save-finished notification, with the same locking and snapshot
	/// raise as the others.
	/// </summary>
	private IEdw.IEdw_Doc.DocFileSaveFinishedDelegate mOnDocFileSaveFinished;
    public virtual event IEdw.IEdw_Doc.DocFileSaveFinishedDelegate OnDocFileSaveFinished
    {
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        add
        {
            mOnDocFileSaveFinished = (IEdw.IEdw_Doc.DocFileSaveFinishedDelegate)System.Delegate.Combine(mOnDocFileSaveFinished, value);
            System.GC.KeepAlive(this);
        }
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        remove
        {
            mOnDocFileSaveFinished = (IEdw.IEdw_Doc.DocFileSaveFinishedDelegate)System.Delegate.Remove(mOnDocFileSaveFinished, value);
            System.GC.KeepAlive(this);
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnDocFileSaveFinished()
    {
        var handler = mOnDocFileSaveFinished;
        if (handler != null)
        {
            handler();
        }
    }
	/// <summary>
	/// Backing delegate for file-name changes. SetFileBeingOpened and SetFileDiscPath do not raise
	/// it.
	/// </summary>
	private IEdw.IEdw_Doc.DocFileNameChangedDelegate mOnDocFileNameChanged;
    public virtual event IEdw.IEdw_Doc.DocFileNameChangedDelegate OnDocFileNameChanged
    {
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        add
        {
            mOnDocFileNameChanged = (IEdw.IEdw_Doc.DocFileNameChangedDelegate)System.Delegate.Combine(mOnDocFileNameChanged, value);
            System.GC.KeepAlive(this);
        }
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        remove
        {
            mOnDocFileNameChanged = (IEdw.IEdw_Doc.DocFileNameChangedDelegate)System.Delegate.Remove(mOnDocFileNameChanged, value);
            System.GC.KeepAlive(this);
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnDocFileNameChanged(string value0)
    {
        // The string is forwarded as given, null included, so handlers must accept null.
        var handler = mOnDocFileNameChanged;
        if (handler != null)
        {
            handler(value0);
        }
    }
	/// <summary>
	/// Backing delegate for status text, which is forwarded unchanged by raise_OnDocStatus.
	/// </summary>
	private IEdw.IEdw_Doc.DocStatusDelegate mOnDocStatus;
    public virtual event IEdw.IEdw_Doc.DocStatusDelegate OnDocStatus
    {
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        add
        {
            mOnDocStatus = (IEdw.IEdw_Doc.DocStatusDelegate)System.Delegate.Combine(mOnDocStatus, value);
            System.GC.KeepAlive(this);
        }
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        remove
        {
            mOnDocStatus = (IEdw.IEdw_Doc.DocStatusDelegate)System.Delegate.Remove(mOnDocStatus, value);
            System.GC.KeepAlive(this);
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnDocStatus(string value0)
    {
        var handler = mOnDocStatus;
        if (handler != null)
        {
            handler(value0);
        }
    }
	/// <summary>
	/// Backing delegate for the markup-open notification. SetDocInMarkUpMode does not raise it.
	/// </summary>
	private IEdw.IEdw_Doc.DocMarkupFileOpenDone mOnDocMarkupFileOpenDone;
    public virtual event IEdw.IEdw_Doc.DocMarkupFileOpenDone OnDocMarkupFileOpenDone
    {
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        add
        {
            mOnDocMarkupFileOpenDone = (IEdw.IEdw_Doc.DocMarkupFileOpenDone)System.Delegate.Combine(mOnDocMarkupFileOpenDone, value);
            System.GC.KeepAlive(this);
        }
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        remove
        {
            mOnDocMarkupFileOpenDone = (IEdw.IEdw_Doc.DocMarkupFileOpenDone)System.Delegate.Remove(mOnDocMarkupFileOpenDone, value);
            System.GC.KeepAlive(this);
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnDocMarkupFileOpenDone()
    {
        var handler = mOnDocMarkupFileOpenDone;
        if (handler != null)
        {
            handler();
        }
    }
	/// <summary>
	/// Backing delegate for the drop notification. Its raise method forwards the dropped file's
	/// string unchanged.
	/// </summary>
	private IEdw.IEdw_Doc.DropFileDone mOnDropFileDone;
    public virtual event IEdw.IEdw_Doc.DropFileDone OnDropFileDone
    {
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        add
        {
            mOnDropFileDone = (IEdw.IEdw_Doc.DropFileDone)System.Delegate.Combine(mOnDropFileDone, value);
            System.GC.KeepAlive(this);
        }
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        remove
        {
            mOnDropFileDone = (IEdw.IEdw_Doc.DropFileDone)System.Delegate.Remove(mOnDropFileDone, value);
            System.GC.KeepAlive(this);
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnDropFileDone(string value0)
    {
        var handler = mOnDropFileDone;
        if (handler != null)
        {
            handler(value0);
        }
    }
	/// <summary>
	/// Backing delegate for undo menu changes. It is independent of the mIsUndoEnabled field.
	/// </summary>
	private IEdw.IEdw_Doc.UndoMenuChange mOnUndoMenuChange;
    public virtual event IEdw.IEdw_Doc.UndoMenuChange OnUndoMenuChange
    {
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        add
        {
            mOnUndoMenuChange = (IEdw.IEdw_Doc.UndoMenuChange)System.Delegate.Combine(mOnUndoMenuChange, value);
            System.GC.KeepAlive(this);
        }
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        remove
        {
            mOnUndoMenuChange = (IEdw.IEdw_Doc.UndoMenuChange)System.Delegate.Remove(mOnUndoMenuChange, value);
            System.GC.KeepAlive(this);
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnUndoMenuChange([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool value0)
    {
        // Raising this does not write mIsUndoEnabled, so the flag and the event can disagree
        // unless the caller updates both.
        var handler = mOnUndoMenuChange;
        if (handler != null)
        {
            handler(value0);
        }
    }
	/// <summary>
	/// Backing delegate for redo menu changes. It is independent of the mIsRedoEnabled field.
	/// </summary>
	private IEdw.IEdw_Doc.RedoMenuChange mOnRedoMenuChange;
    public virtual event IEdw.IEdw_Doc.RedoMenuChange OnRedoMenuChange
    {
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        add
        {
            mOnRedoMenuChange = (IEdw.IEdw_Doc.RedoMenuChange)System.Delegate.Combine(mOnRedoMenuChange, value);
            System.GC.KeepAlive(this);
        }
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        remove
        {
            mOnRedoMenuChange = (IEdw.IEdw_Doc.RedoMenuChange)System.Delegate.Remove(mOnRedoMenuChange, value);
            System.GC.KeepAlive(this);
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnRedoMenuChange([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool value0)
    {
        var handler = mOnRedoMenuChange;
        if (handler != null)
        {
            handler(value0);
        }
    }
	/// <summary>
	/// Backing delegate for the modal-dialog notification. It carries a one-byte bool marshaled as
	/// I1.
	/// </summary>
	private IEdw.IEdw_Doc.Win32ModalDialog mOnWin32ModalDialog;
    public virtual event IEdw.IEdw_Doc.Win32ModalDialog OnWin32ModalDialog
    {
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        add
        {
            mOnWin32ModalDialog = (IEdw.IEdw_Doc.Win32ModalDialog)System.Delegate.Combine(mOnWin32ModalDialog, value);
            System.GC.KeepAlive(this);
        }
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        remove
        {
            mOnWin32ModalDialog = (IEdw.IEdw_Doc.Win32ModalDialog)System.Delegate.Remove(mOnWin32ModalDialog, value);
            System.GC.KeepAlive(this);
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_OnWin32ModalDialog([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool value0)
    {
        var handler = mOnWin32ModalDialog;
        if (handler != null)
        {
            handler(value0);
        }
    }
	private void OnEDWDocFileLoadStarted([In] Event* inEvent)
	{
	}
	private void OnEDWDocFileLoading([In] Event* inEvent)
	{
	}
	private void OnEDWDocFileLoadFinished([In] Event* inEvent)
	{
	}
	private void OnEDWDocFileSaveStarted([In] Event* inEvent)
	{
	}
	private void OnEDWDocFileSaveFinished([In] Event* inEvent)
	{
	}
	private void OnEDWDocFileNameChanged([In] Event* inEvent)
	{
	}
	private void OnEDWDocStatus([In] Event* inEvent)
	{
	}
	private void OnEDWDocMarkupFileOpenDone([In] Event* inEvent)
	{
	}
	private void OnEDWDropFileDone([In] Event* inEvent)
	{
	}
	private void OnEDWUndoMenuChange([In] Event* inEvent)
	{
	}
	private void OnEDWRedoMenuChange([In] Event* inEvent)
	{
	}
	private void OnEDWWin32ModalDialog([In] Event* inEvent)
	{
	}

    /// <summary>
    /// Raw native document pointer. This class never frees it and never changes it after
    /// construction.
    /// </summary>
    unsafe EDocumentRS* mDoc;
    /// <summary>
    /// Stays null until a child is added or ChildDocs is read, and both paths create it.
    /// </summary>
    private List<IEdw_Doc>  mChildDocs;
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
    /// The load, undo/redo and section flags start false in the constructor and change only through
    /// their property setters.
    /// </summary>
    private bool mOnceFileLoaded;
    private bool mIsUndoEnabled;
    private bool mIsRedoEnabled;
    private bool mHasNoSection;
    private bool mOnceNewUILoaded;
    /// <summary>
    /// These two are the only bool flags left unset by the constructor, so they rely on the default
    /// of false.
    /// </summary>
    private bool mEnableRealView;
    private bool mUseRSForBestAppearance;
    /// <summary>
    /// Render-scene settings behind the Selected*, HorizonFadeEnabled and ShadowEnabled properties.
    /// They live only in managed memory, and this class never writes them to mDoc.
    /// </summary>
    private string mSelectedSky;
    private string mSelectedFloor;
    private float mSelectedLightIntensity;
    private int mSelectedFloorSize;
    private bool mHorizonFadeEnabled;
    private bool mShadowEnabled;
}
