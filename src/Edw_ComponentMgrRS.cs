/*
 * Connects a native document and view to the managed component-manager interface. It keeps raw
 * pointers to both, registers an event subscriber manager with the document, and holds the
 * selection as an observable collection of component wrappers. The constructor allocates and
 * constructs two 12-byte native points, the triad center and the edit-box position, and
 * Dispose(true) frees them. Each public event has a protected raise_ method that calls it only
 * when handlers are attached. Disconnect unsubscribes the native subscriber manager and sets the
 * disconnected flag; most query members return empty lists, null or fixed values without reading
 * the native document.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

partial class Edw_ComponentMgrRS : IEdw.IEdw_ComponentMgr, Edw_Subscriber, Edw_Disconnect, System.IDisposable
{
	// Local variables
	unsafe EDocumentRS* mDoc;
    /// <summary>
    /// The view pointer, like mDoc above, is stored as passed to the constructor; Dispose frees
    /// neither, so the document and view must outlive this object.
    /// </summary>
    unsafe EViewRS* mView;
    // The transaction delta, it is the Euclide distance of the translations, if has sliders
    private float mTransDelta;
    // The rotation delta
    private float mRotDelta;
    // Where the triad is actually located
    private unsafe EGeoPoint* mTriadCenter;
    // Local information about if the triad should be shown or not
    private bool mTriadIsShown;
    // The location of the position edit boxes
    private unsafe EGeoPoint* mPositionEditBoxes;
	// Flag to check with the client, if the UI needs to be updated
	private bool mUINeedsUpdate;
    // Is the Component ID invalidated since a bi-directional model has been disconnected?(either EDW or SNT(Parasolid))
    // If it is true, WrapID should return NULL if we get a invalidated ID.
    private bool mIsZombie;

	// These objects can keep locally the state of the selected components
	bool mOnceSelectionChanged;
	bool mOnceSelectionAdded;
	bool mOnceSelectionRemoved;

	bool mOnceSelectionHoverChanged;
	bool mOnceSelectionHoverAdded;
	bool mOnceSelectionHoverRemoved;

	// A pointer to the UI subscriber manager
	public Edw_EventSubscriberManager mSubscriberManager;
	// It is true when all the subscribers are disconnected
	private bool mIsDisconnected;

	/// <summary>
	/// Created and hooked to OnCollectionChanged in the constructor; the SelectedComponents setter
	/// can replace it.
	/// </summary>
	private ObservableCollection<IEdw.IEdw_Component> mSelectedComponents;

    // A transition object for undo
    private unsafe ECmdDisplaySegment* mUndoTransitObject;

    /// <summary>
    /// Order: the subscriber manager is built around this instance and added to the document first,
    /// then each point is allocated and constructed. If the raw allocation comes back null,
    /// construction is skipped and the field stays null.
    /// </summary>
    public unsafe Edw_ComponentMgrRS(EDocumentRS* doc, EViewRS* view)
    {
        this.mDoc = doc;
        this.mView = view;
        mTriadIsShown = false;
        mIsZombie = false;
        mUndoTransitObject = null;
        mSubscriberManager = new Edw_EventSubscriberManager(this);
        // Disconnect later passes this same native handle to UnsubscribeAll, so registration and
        // unsubscription refer to one manager.
        Module1.EDocument_addSubscriber(mSubscriberManager.SubscriberManager);
        mIsDisconnected = false;

        // Store the center where the EDraw Triad is, initialize it to 0, 0, 0
        mTriadCenter = (EGeoPoint*)Module1.@new(12UL);
        try
        {
            if (mTriadCenter != null)
                mTriadCenter = Module1.EGeoPoint_EGeoPoint_V((EGeoPoint*)mTriadCenter);
        }
        catch
        {
            // If the native constructor throws, the raw block is freed here with its allocation
            // size and the exception is rethrown, so the constructor fails without keeping this
            // block.
            Module1.delete((void*)mTriadCenter, 12UL);
            throw;
        }

        // Store the position of the edit boxes in the UI
        mPositionEditBoxes = (EGeoPoint*)Module1.@new(12UL);
        try
        {
            if (mPositionEditBoxes != null)
                mPositionEditBoxes = Module1.EGeoPoint_EGeoPoint_V((EGeoPoint*)mPositionEditBoxes);
        }
        catch
        {
            Module1.delete((void*)mPositionEditBoxes, 12UL);
            throw;
        }

        // The change handler is attached only to this first collection; assigning
        // SelectedComponents later replaces the reference but does not move the handler to the new
        // collection.
        mSelectedComponents = new ObservableCollection<IEdw.IEdw_Component>();
        mSelectedComponents.CollectionChanged += OnCollectionChanged;
    }

    /// <summary>
    /// Frees both points with the 12-byte size used to allocate them and clears the fields, so a
    /// second call frees nothing.
    /// </summary>
    private unsafe void ReleaseNativePoints()
    {
        Module1.delete((void*)this.mTriadCenter, 12UL);
        Module1.delete((void*)this.mPositionEditBoxes, 12UL);
        this.mTriadCenter = this.mPositionEditBoxes = null;
    }

    public virtual bool IsDisconnected()
    {
        return mIsDisconnected;
    }

    /// <summary>
    /// The flag is set before unsubscribing, so IsDisconnected reports true even if UnsubscribeAll
    /// throws.
    /// </summary>
    public unsafe virtual void Disconnect()
    {
        mIsDisconnected = true;
        Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
    }

    /// <summary>
    /// Returns null for every ID, which is the result the mIsZombie note describes for invalidated
    /// IDs; callers must handle a null wrapper.
    /// </summary>
    public virtual IEdw.IEdw_Component WrapID(long ID)
    {
        return null;
    }

    /// <summary>
    /// Returns a fresh empty list, while GetTopNodeComponentIDFromConfig and
    /// GetEnvelopeCompoentsIDFromConfig return null, so callers of those two must check for null
    /// before iterating.
    /// </summary>
    public virtual List<long> GetRootComponentIDsFromConfig(IEdw.IEdw_Config config)
    {
        return new List<long>();
    }

    public virtual List<long> GetTopNodeComponentIDFromConfig(IEdw.IEdw_Config config)
    {
        return null;
    }

    /// <summary>
    /// The view's ID is read as a native scene-view pointer, and the component tree is requested
    /// only when that pointer is non-null. The method returns a new empty list in both cases.
    /// </summary>
    public unsafe virtual List<long> GetRootComponentIDsFromView(IEdw.IEdw_View view)
    {
        EScnView* scnView = view.ID;
        if (scnView != null)
        {
            Module1.EScnView_getComponentTree(scnView);
        }
        return new List<long>();
    }

    public virtual List<long> GetEnvelopeCompoentsIDFromConfig(IEdw.IEdw_Config config)
    {
        return null;
    }

    /// <summary>
    /// Builds a new empty list on each read, independent of mSelectedComponents, so the IDs here do
    /// not follow the observable selection.
    /// </summary>
    public unsafe virtual List<long> SelectedComponentIDs
    {
        get
        {
            return new List<long>();
        }
    }

    public virtual ObservableCollection<IEdw.IEdw_Component> SelectedComponents
    {
        get
        {
            return mSelectedComponents;
        }
        set
        {
            mSelectedComponents = value;
        }
    }

    // Get the current state in which the user is in "move" mode
    public unsafe virtual bool MoveComponent
    {
        // Reads as false, and the setter discards its value, so reading after a set still gives
        // false.
        get
        {
            return false;
        }
        set
        {
            
        }
    }

    public unsafe virtual bool Explode
    {
        get
        { 
            // Reads as true whatever was last assigned, because the setter discards its value.
            return true;
        }
        set
        {   

        }
    }

    /// <summary>
    /// The six Once properties are plain read/write wrappers, and each getter returns what the last
    /// set stored. The fields start false, the default for bool.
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

    // Check with the C# client, through the interface if the UI needs to be updated
    public virtual bool UINeedsUpdate
    {
        // Read-only through this property; the field starts false because the constructor never
        // assigns it.
        get
        {
            return mUINeedsUpdate;
        }
    }

    public virtual bool TriadIsShown
    {
        get
        {
            // The constructor sets this false, and this property has no setter.
            return mTriadIsShown;
        }
    }

    public virtual float TriadCenterX
    {
        get
        {
            unsafe
            {
                // Reads the first float stored at the start of the 12-byte native point. The point
                // must still be allocated, since ReleaseNativePoints sets the field to null.
                return *(float*)mTriadCenter;
            }
        }
    }

    public virtual int Units
    {
        get
        {
            // Reports 0 regardless of the document.
            return 0;
        }
    }

    public virtual void SetMoveMode(int mode)
    {
        
    }

    public virtual void SetComponentShowTransitionMode(bool isShowDone)
    {
       
    }

    public virtual void SetSelectedComponentsPosition(float x, float y, float z)
    {
       
    }

    public virtual void TranslateSelectedComponents(float x, float y, float z)
    {
        
    }

    public virtual void RotateSelectedComponents(float axis_x, float axis_y, float axis_z, float angle_degrees)
    {
       
    }

    public virtual void SetVisibilityByComponentIDs(List<long> compIDs, bool newVisibility)
    {
       
    }

    public virtual void SetTranslucencyByComponentIDs(List<long> compIDs, bool newTranslucency)
    {
        
    }

    public virtual void SetVisibilityOfOtherByComponentIDs(List<long> compIDs)
    {
       
    }

    public virtual void SetTranslucencyOfOthersByComponentIDs(List<long> compIDs, bool newTranslucency,
                                                              bool setOthers)
    {
       
    }

    public virtual void IsolateComponents(List<long> compIDs)
    {
       
    }

    public virtual void IsolateComponentsFromGA(List<long> compIDs)
    {
       
    }

    public virtual void Update()
    {
       
    }

    public virtual void ShowAll(bool isReset)
    {
       
    }

    public virtual void NewPartDocument()
    {
        
    }

    public virtual void NewAssemblyDocument()
    {
       
    }

    /// <summary>
    /// Only the undo pointer is cleared; the triad, selection and visibility state stay as they
    /// are.
    /// </summary>
    public virtual unsafe void ResetAtHome()
    {
        // Reset the undo transition, We don't need undo to the status when model is firstly opened
        mUndoTransitObject = null;
    }
	public virtual List<long> GetComponentsMatchingFilter(string filterString, bool filterHiddenComponents, bool filterComponentRefProp)
	{
		// Returns a fresh empty list whatever the filter string or flags are, including a null
		// filterString.
		return new List<long>();
	}

    public virtual event IEdw.IEdw_ComponentMgr.SelectionChangedDelegate OnSelectionChanged;
	[System.Runtime.CompilerServices.SpecialName()]
	protected virtual void raise_OnSelectionChanged()
    {
        // Every raise_ method below has this shape: the event is called only when at least one
        // handler is attached, so raising it with none attached does nothing instead of throwing.
        // Handlers run on the caller's thread in subscription order.
        if (OnSelectionChanged != null)
        {
            OnSelectionChanged();
        }
    }
    public virtual event IEdw.IEdw_ComponentMgr.SelectionAddedDelegate OnSelectionAdded;
	[System.Runtime.CompilerServices.SpecialName()]
	protected virtual void raise_OnSelectionAdded(List<long> value0)
    {
        if (OnSelectionAdded != null)
        {
            OnSelectionAdded(value0);
        }
    }
    public virtual event IEdw.IEdw_ComponentMgr.SelectionRemovedDelegate OnSelectionRemoved;
	[System.Runtime.CompilerServices.SpecialName()]
	protected virtual void raise_OnSelectionRemoved(List<long> value0)
    {
        if (OnSelectionRemoved != null)
        {
            OnSelectionRemoved(value0);
        }
    }
    public virtual event IEdw.IEdw_ComponentMgr.ComponentsVisibilityChangedDelegate OnComponentsVisibilityChanged;
	[System.Runtime.CompilerServices.SpecialName()]
	protected virtual void raise_OnComponentsVisibilityChanged()
    {
        if (OnComponentsVisibilityChanged != null)
        {
            OnComponentsVisibilityChanged();
        }
    }
    public virtual event IEdw.IEdw_ComponentMgr.ComponentsTranslucencyChangedDelegate OnComponentsTranslucencyChanged;
	[System.Runtime.CompilerServices.SpecialName()]
	protected virtual void raise_OnComponentsTranslucencyChanged()
    {
        if (OnComponentsTranslucencyChanged != null)
        {
            OnComponentsTranslucencyChanged();
        }
    }
    public virtual event IEdw.IEdw_ComponentMgr.TriadChangedChangedDelegate OnTriadChanged;
	[System.Runtime.CompilerServices.SpecialName()]
	protected virtual void raise_OnTriadChanged()
    {
        if (OnTriadChanged != null)
        {
            OnTriadChanged();
        }
    }
    public virtual event IEdw.IEdw_ComponentMgr.CreateNewDocCompleteDelegate OnCreateNewDocCompleted;
	[System.Runtime.CompilerServices.SpecialName()]
	protected virtual void raise_OnCreateNewDocCompleted(string value0)
    {
        if (OnCreateNewDocCompleted != null)
        {
            OnCreateNewDocCompleted(value0);
        }
    }
    public virtual event IEdw.IEdw_ComponentMgr.DocFileLoadFinishedDelegate OnDocFileLoadFinished;
	[System.Runtime.CompilerServices.SpecialName()]
	protected virtual void raise_OnDocFileLoadFinished()
    {
        if (OnDocFileLoadFinished != null)
        {
            OnDocFileLoadFinished();
        }
    }
    public virtual event IEdw.IEdw_ComponentMgr.ComponentCallBackDelegate ComponentCallBackTriggered;
	[System.Runtime.CompilerServices.SpecialName()]
	protected virtual void raise_ComponentCallBackTriggered(long value0)
    {
        if (ComponentCallBackTriggered != null)
        {
            ComponentCallBackTriggered(value0);
        }
    }
    public virtual event IEdw.IEdw_ComponentMgr.ComponentStateUndoVisibilityDelegate OnComponentStateUndoVisibility;
	[System.Runtime.CompilerServices.SpecialName()]
	protected virtual void raise_OnComponentStateUndoVisibility(long value0, List<long> value1)
    {
        if (OnComponentStateUndoVisibility != null)
        {
            OnComponentStateUndoVisibility(value0, value1);
        }
    }
    public virtual event IEdw.IEdw_ComponentMgr.ComponentStateRedoVisibilityDelegate OnComponentStateRedoVisibility;
	[System.Runtime.CompilerServices.SpecialName()]
	protected virtual void raise_OnComponentStateRedoVisibility(long value0, List<long> value1)
    {
        if (OnComponentStateRedoVisibility != null)
        {
            OnComponentStateRedoVisibility(value0, value1);
        }
    }
    public virtual event IEdw.IEdw_ComponentMgr.ComponentStateUndoTranslucencyDelegate OnComponentStateUndoTranslucency;
	[System.Runtime.CompilerServices.SpecialName()]
	protected virtual void raise_OnComponentStateUndoTranslucency(long value0, List<long> value1)
    {
        if (OnComponentStateUndoTranslucency != null)
        {
            OnComponentStateUndoTranslucency(value0, value1);
        }
    }
    public virtual event IEdw.IEdw_ComponentMgr.ComponentStateRedoTranslucencyDelegate OnComponentStateRedoTranslucency;
	[System.Runtime.CompilerServices.SpecialName()]
	protected virtual void raise_OnComponentStateRedoTranslucency(long value0, List<long> value1)
    {
        if (OnComponentStateRedoTranslucency != null)
        {
            OnComponentStateRedoTranslucency(value0, value1);
        }
    }
    public virtual event IEdw.IEdw_ComponentMgr.ComponentIsolateStateChangeDelegate OnComponentIsolateStateChange;
	[System.Runtime.CompilerServices.SpecialName()]
	protected virtual void raise_OnComponentIsolateStateChange(long value0, List<long> value1)
    {
        if (OnComponentIsolateStateChange != null)
        {
            OnComponentIsolateStateChange(value0, value1);
        }
    }
    public virtual event IEdw.IEdw_ComponentMgr.UpdateComponentTreeDelegate OnUpdateComponentTree;
	[System.Runtime.CompilerServices.SpecialName()]
	protected virtual void raise_OnUpdateComponentTree()
    {
        if (OnUpdateComponentTree != null)
        {
            OnUpdateComponentTree();
        }
    }
    public virtual event IEdw.IEdw_ComponentMgr.SelectionHoverChangedDelegate OnSelectionHoverChanged;
	[System.Runtime.CompilerServices.SpecialName()]
	protected virtual void raise_OnSelectionHoverChanged()
    {
        if (OnSelectionHoverChanged != null)
        {
            OnSelectionHoverChanged();
        }
    }
    public virtual event IEdw.IEdw_ComponentMgr.SelectionHoverAddedDelegate OnSelectionHoverAdded;
	[System.Runtime.CompilerServices.SpecialName()]
	protected virtual void raise_OnSelectionHoverAdded(List<long> value0)
    {
        if (OnSelectionHoverAdded != null)
        {
            OnSelectionHoverAdded(value0);
        }
    }
    public virtual event IEdw.IEdw_ComponentMgr.SelectionHoverRemovedDelegate OnSelectionHoverRemoved;
	[System.Runtime.CompilerServices.SpecialName()]
	protected virtual void raise_OnSelectionHoverRemoved(List<long> value0)
    {
        if (OnSelectionHoverRemoved != null)
        {
            OnSelectionHoverRemoved(value0);
        }
    }
    public virtual event IEdw.IEdw_ComponentMgr.ComponentNameChangedDelegate OnComponentNameChanged;
	[System.Runtime.CompilerServices.SpecialName()]
	protected virtual void raise_OnComponentNameChanged()
    {
        if (OnComponentNameChanged != null)
        {
            OnComponentNameChanged();
        }
    }

    /// <summary>
    /// Each native handler takes a raw Event pointer and keeps no copy of it, so the pointer only
    /// needs to stay valid during the call.
    /// </summary>
    private unsafe void OnEDWSelectionChanged(Event* inEvent)
    {
      
    }
    private unsafe void OnEDWSelectionAdded(Event* inEvent)
    {
       
    }
    private unsafe void OnEDWSelectionRemoved(Event* inEvent)
    {
       
    }
    private unsafe void OnEDWComponentsVisibilityChanged(Event* inEvent)
    {
       
    }
    private unsafe void OnEDWComponentsTranslucencyChanged(Event* inEvent)
    {
       
    }
    private unsafe void OnEDWTriadChanged(Event* inEvent)
    {
       
    }
    private unsafe void OnEDWDocumentCreated(Event* inEvent)
    {
       
    }
    private unsafe void OnEDWDocLoadFinished(Event* inEvent)
    {
       
    }
    private unsafe void OnComponentCallBack(Event* inEvent)
    {
        
    }
    private unsafe void OnEDWSelectionHoverChanged(Event* inEvent)
    {
        
    }
    private unsafe void OnEDWSelectionHoverAdded(Event* inEvent)
    {

    }
    private unsafe void OnEDWSelectionHoverRemoved(Event* inEvent)
    {
        
    }
    private unsafe void OnComponentNamesChanged(Event* inEvent)
    {
       
    }
    private unsafe void OnEDWCompUndoVisibility(Event* inEvent)
    {
       
    }
    private unsafe void OnEDWCompRedoVisibility(Event* inEvent)
    {
       

    }
    private unsafe void OnEDWCompUndoTranslucency(Event* inEvent)
    {
       
    }
    private unsafe void OnEDWCompRedoTranslucency(Event* inEvent)
    {
      

    }
    private unsafe void OnEDWIsolateComponent(Event* inEvent)
    {
     
    }
    /// <summary>
    /// The tree pointer is never dereferenced, so a null tree also gives a new empty list.
    /// </summary>
    private unsafe List<long> GetRootComponentIDsFromComponentTree(EScnComponentTree* compTree)
    {
        return new List<long>();
    }
    private unsafe void RegisterIsolateUndo(ECmdDisplaySegment* iUndoObject, bool iFromGA)
    {
      
    }
    /// <summary>
    /// The record pointer is never read; the result is a new empty list for any input, null
    /// included.
    /// </summary>
    private unsafe List<long> GetCompIDsFromCompNodes(NameRecord* iDocumentEvent)
    {
        return new List<long>();
    }

    /// <summary>
    /// The native points are freed only when disposing is true; a call with false releases nothing.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            ReleaseNativePoints();
        }
    }

    /// <summary>
    /// Dispose does not call Disconnect, so the subscriber manager stays registered with the
    /// document until Disconnect is called on its own.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        // Tells the runtime not to run a finalizer for this object, since Dispose(true) has
        // already freed its native points.
        System.GC.SuppressFinalize(this);
    }
}
