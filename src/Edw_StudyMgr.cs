using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using StlInternals;

using EModelViewOwn;
using EModelCALOwn;
using ETModelViewOwn;   // For study status constants
using IEdw;
using WTL;

/******************************************************/
/*                                                    */
/*                       C++/CLI                      */
/*                                                    */
/******************************************************/


///////////////////////////////////////////////////////
//                      P R I V A T E                //
///////////////////////////////////////////////////////

#pragma warning disable CA1711
    // Disable Warning CA1711 : Microsoft.Naming : Identifiers should not have incorrect suffix
#pragma warning restore CA1711

#pragma warning disable CA1707

#pragma warning disable CA1720
    // Disable Warning CA1720 : Microsoft.Naming : Type name contains 
    // identifier 'Int32'.

#pragma warning disable CA1720
    // Disable Warning CA1720 : Microsoft.Naming : Type name contains 
    // identifier 'Double'.

#pragma warning restore CA1720
#pragma warning restore CA1720

#pragma warning disable CA1032
    // Disable Warning CA1032 : Microsoft.Design : Add exceptions to StudyMgr's public
    // constructors.

    /// <summary>
    /// A user type that defines a class of objects having a common behavior.
    /// </summary>
    internal class Edw_StudyMgr : IEdw_StudyMgr, Edw_Subscriber, Edw_Disconnect, IDisposable
    {
        /// <summary>
        /// Public so the subscriber plumbing can reach this manager's native subscriber.
        /// </summary>
        public Edw_EventSubscriberManager mSubscriberManager;

        /// <summary>
        /// Set once by Disconnect and never cleared.
        /// </summary>
        private Boolean mIsDisconnected = false;

        /// <summary>
        /// This event will be triggered when a GDT or Study is selected or
        /// deselected in the model tree.
        /// </summary>
        private IEdw_StudyMgr.SelectionChangedDelegate SelectionChangedDelegate_ = null;

        /// <summary>
        /// The EDocument object being wrapped.
        /// </summary>
        private unsafe EModelViewOwn.EDocument* mDoc = null;

        /// <summary>
        /// The EView object being wrapped.
        /// </summary>
        private unsafe EModelViewOwn.EView* mView = null;

        /// <summary>
        /// Store the THIRDPARTYDATA parser.
        /// </summary>
        private unsafe ETModelViewOwn.ThirdPartyDataParser* mStudyParser = null;

        /// <summary>
        /// A list of the pressures previously applied (for the most common config).
        /// </summary>
        private System.Collections.Generic.List<Int64> mPresssureKeys;

        /// <summary>
        /// A list of the forces previously applied (for the most common config).
        /// </summary>
        private System.Collections.Generic.List<Int64> mForceKeys;

        /// <summary>
        /// A list of the fixtures previously applied (for the most common config).
        /// </summary>
        private System.Collections.Generic.List<Int64> mFixtureKeys;

        /// <summary>
        /// The names of the pressures previously applied (for the most common
        /// config).
        /// </summary>
        private System.Collections.Generic.List<System.String> mPressureNames;

        /// <summary>
        /// The names of the forces previously applied (for the most common
        /// config).
        /// </summary>
        private System.Collections.Generic.List<System.String> mForceNames;

        /// <summary>
        /// The names of the fixtures previously applied (for the most common
        /// config).
        /// </summary>
        private System.Collections.Generic.List<System.String> mFixtureNames;



        /// <summary>
        /// Destructor of the class; any C++/CLI code related to handling a
        /// destructor goes here, in addition to any generated code.
        /// </summary>
        private unsafe void Edw_StudyMgr__()
        {
            // Copied to a local before the check so the field can be cleared once the block is
            // freed.
            ETModelViewOwn.ThirdPartyDataParser* tpdParser = mStudyParser;
            if (tpdParser != null)
            {
                // Reset clears the parser's contents first, because delete here releases only the
                // 48-byte block.
                tpdParser->Reset();
                // The size passed must match the parser's native allocation.
                Module1.delete((void*)tpdParser, 48UL);
                // Cleared so a second teardown skips the free.
                mStudyParser = null;
            }
        
        }

        /// <summary>
        /// Constructor of the class; any C++/CLI initialization code goes here, in
        /// addition to any generated code.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="view"></param>
        public unsafe Edw_StudyMgr(EModelViewOwn.EDocument* doc, EModelViewOwn.EView* view)
        {
            // Borrowed pointers; the parser is made by Initialize.
            mDoc = doc;
            mView = view;
            mSubscriberManager = new Edw_EventSubscriberManager(this);
            // Registered so the selection events reach Receive; Disconnect ends it.
            Module1.SubscribeAll(mSubscriberManager.SubscriberManager);
    	    GC.KeepAlive(this);
        }

        /// <summary>
        /// Reads the document's study results into the parser (made on first use) and keeps the
        /// loads and fixtures applied.
        /// </summary>
        /// <returns>false when the document has no study results.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual unsafe bool Initialize()
        {
            if (mStudyParser == null)
            {
                ETModelViewOwn.ThirdPartyDataParser* tpdParser = (ETModelViewOwn.ThirdPartyDataParser*)Module1.@new(48UL);
                mStudyParser = (tpdParser != null) ? Module1.ThirdPartyDataParser_Construct(tpdParser) : null;
            }
            bool initialized = mStudyParser->Parse(Module1.EDocument_GetModel(mDoc)) == EStudyStatus.eStudyStatus_OK;
            if (initialized)
            {
                mFixtureKeys = new System.Collections.Generic.List<Int64>();
                mFixtureNames = new System.Collections.Generic.List<System.String>();
                PopulateLoadList(EStudyLoadType.eStudyLoad_Fixture, mFixtureKeys, mFixtureNames);
                mForceKeys = new System.Collections.Generic.List<Int64>();
                mForceNames = new System.Collections.Generic.List<System.String>();
                PopulateLoadList(EStudyLoadType.eStudyLoad_Force, mForceKeys, mForceNames);
                mPresssureKeys = new System.Collections.Generic.List<Int64>();
                mPressureNames = new System.Collections.Generic.List<System.String>();
                PopulateLoadList(EStudyLoadType.eStudyLoad_Pressure, mPresssureKeys, mPressureNames);
            }
    	    GC.KeepAlive(this);
            return initialized;
        }

        /// <summary>
        /// Fills the keys and names of the loads of one kind that the parser read.
        /// </summary>
        private unsafe void PopulateLoadList(ETModelViewOwn.EStudyLoadType loadType, System.Collections.Generic.List<Int64> keys, System.Collections.Generic.List<System.String> names)
        {
            int count = mStudyParser->GetLoadCount(loadType);
            for (int i = 0; i < count; i++)
            {
                EStudyNodeData* load = mStudyParser->GetLoad(loadType, i);
                keys.Add((*load).mHoopsID);
                names.Add(Module1.ConvertNativeString(&(*load).mName));
            }
    	    GC.KeepAlive(this);
        }

        /// <summary>
        /// The root of the study tree, or null before Initialize or when there is none.
        /// </summary>
        public virtual unsafe IEdw_Study GetRootNode()
        {
            if (mStudyParser == null)
                return null;
            EStudyNodeData* root = mStudyParser->GetRootNode();
    	    GC.KeepAlive(this);
            return (root != null) ? new Edw_Study(root) : null;
        }

        /// <summary>
        /// Shows in the view the result whose graphics item has this ID.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual unsafe bool StudyNodeClicked(Int64 iHoopsID)
        {
            if (mStudyParser == null)
                return false;
            bool shown = mStudyParser->ShowResult(mView, iHoopsID);
    	    GC.KeepAlive(this);
            return shown;
        }

        /// <summary>
        /// Shows or hides the legend of the result plot (flag 16, which the document reads back).
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual unsafe bool OnLegendClicked()
        {
            bool toggled = Module1.EStudy_Doc_ToggleDisplay(Module1.EDocument_GetScene(mDoc), 16u);
    	    GC.KeepAlive(this);
            return toggled;
        }

        /// <summary>
        /// Shows or hides the mesh of the result plot (flag 8).
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual unsafe bool OnMeshClicked()
        {
            bool toggled = Module1.EStudy_Doc_ToggleDisplay(Module1.EDocument_GetScene(mDoc), 8u);
    	    GC.KeepAlive(this);
            return toggled;
        }

        /// <summary>
        /// Shows or hides the title of the result plot (flag 32).
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual unsafe bool OnTitleClicked()
        {
            bool toggled = Module1.EStudy_Doc_ToggleDisplay(Module1.EDocument_GetScene(mDoc), 32u);
    	    GC.KeepAlive(this);
            return toggled;
        }

        /// <summary>
        /// Opens the study options over the view.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual unsafe bool OnOptionClicked()
        {
            bool shown = Module1.EStudy_Doc_ShowOptions(Module1.EDocument_GetScene(mDoc), mView);
    	    GC.KeepAlive(this);
            return shown;
        }

        /// <summary>
        /// Hides or shows the graphics of the fixture, force or pressure of that name.
        /// </summary>
        /// <returns>false when no load or fixture has that name.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual unsafe bool HideOrShowNode(System.String nodeName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool hide)
        {
            System.Collections.Generic.List<System.String>[] names = { mFixtureNames, mForceNames, mPressureNames };
            System.Collections.Generic.List<Int64>[] keys = { mFixtureKeys, mForceKeys, mPresssureKeys };
            for (int i = 0; i < names.Length; i++)
            {
                int index = (names[i] != null) ? names[i].IndexOf(nodeName) : -1;
                if (index >= 0)
                {
                    bool done = Module1.EStudy_Doc_SetSegmentVisibility(Module1.EDocument_GetScene(mDoc), keys[i][index], !hide);
    	            GC.KeepAlive(this);
                    return done;
                }
            }
            return false;
        }

        /// <summary>
        /// Hands each engine event to its handler.
        /// </summary>
        public virtual unsafe void Receive(Event* inEvent, int inAdministrateHandler)
        {
            if (!inEvent->IsFor(mDoc))
                return;
            switch (inEvent->Name)
            {
            case "EDWSelectionChanged":
                OnEDWSelectionChanged(inEvent);
                break;
            }
        }



        /// <summary>
        /// 
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public virtual unsafe IEdw_Study WrapID(Int64 ID)
        {
            // The ID is cast straight back to a node pointer; a new wrapper is made on each call
            // and releases that node when disposed, so wrapping one ID twice gives two owners of
            // the same node.
            return new Edw_Study((EStudyNodeData*)ID);
        }


        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool IsDisconnected()
        {
            // Managed flag only.
            return mIsDisconnected;
        }

        public virtual unsafe void Disconnect()
        {
            // Raised before the native unsubscribe so it already reads true during that call.
            mIsDisconnected = true;
            // Ends all native subscriptions of this manager.
            Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
    	    // Keeps this object alive through the native call.
    	    GC.KeepAlive(this);
        }






        /// <summary>
        /// This event will be triggered when a GDT or Study is selected or
        /// deselected in the model tree.
        /// </summary>
        public virtual event IEdw_StudyMgr.SelectionChangedDelegate OnSelectionChanged
        {
            // Instance lock serializes changes to the handler list.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Copy-on-write combine; a raise in progress keeps its own snapshot.
                SelectionChangedDelegate_ = (IEdw_StudyMgr.SelectionChangedDelegate)Delegate.Combine(SelectionChangedDelegate_, value);
    	        GC.KeepAlive(this);
            }

            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                // Unknown handlers are ignored; removing the last one leaves null.
                SelectionChangedDelegate_ = (IEdw_StudyMgr.SelectionChangedDelegate)Delegate.Remove(SelectionChangedDelegate_, value);
    	        GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// implement a call for the delegate
        /// </summary>
        protected virtual void raise_OnSelectionChanged()
        {
            // Local snapshot prevents a null call if handlers are removed concurrently.
            IEdw_StudyMgr.SelectionChangedDelegate evnt = SelectionChangedDelegate_;
            
            if (evnt != null)
            {
                // No arguments are passed; handlers must query the manager for the new selection.
                evnt();
            }
        }

        /// <summary>
        /// The native event is not read; every event delivered here raises OnSelectionChanged.
        /// </summary>
        private unsafe void OnEDWSelectionChanged(Event* inEvent)
        {
            raise_OnSelectionChanged();

        }

        public virtual bool HasFixtures
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                return (this.mFixtureKeys != null) && (this.mFixtureKeys.Count > 0);
            }
        }

        public virtual bool HasForces
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                return (this.mForceKeys != null) && (this.mForceKeys.Count > 0);
            }
        }

        public virtual bool HasPressures
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                return (this.mPresssureKeys != null) && (this.mPresssureKeys.Count > 0);
            }
        }

        /// <summary>
        /// List of fixtures applied to part in current GDT for multiple studies
        /// </summary>
        public virtual System.Collections.Generic.List<System.String> Fixtures
        {
            get
            {
                // Returns the live list, not a copy, so callers see and can change the stored
                // names; it is null until assigned.
                return this.mFixtureNames;
            }
        }

        /// <summary>
        /// List of forces applied to part in current GDT for multiple studies
        /// </summary>
        public virtual System.Collections.Generic.List<System.String> Forces
        {
            get
            {
                // Returns the live list, so callers share it; null until assigned.
                return this.mForceNames;
            }
        }

        /// <summary>
        /// List of pressures applied to part in current GDT for multiple studies
        /// </summary>
        public virtual System.Collections.Generic.List<System.String> Pressures
        {
            get
            {
                // Returns the live list, so callers share it; null until assigned.
                return this.mPressureNames;
            }
        }


        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean disposing)
        {
            // The parser is freed only on an explicit Dispose.
            if (disposing)
                Edw_StudyMgr__();
        }

        public void Dispose()
        {
            // Frees the parser once, then suppresses finalization.
            Dispose(true);
            System.GC.SuppressFinalize(this);
    	    System.GC.KeepAlive(this);
        }



    }
