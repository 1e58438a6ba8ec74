using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using StlInternals;

using ETModelViewOwn;
using EModelViewOwn;

using IEdwNS;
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
    // Disable Warning CA1032 : Microsoft.Design : Add exceptions to MBVMgr's public
    // constructors.

    /// <summary>
    /// A user type that defines a class of objects having a common behavior.
    /// </summary>
    internal class MbvManager : IEdw_MBVMgr, Edw_Subscriber, Edw_Disconnect, IDisposable
    {
        /// <summary>
        /// Public so the subscriber plumbing can reach this manager's native subscriber.
        /// </summary>
        public Edw_EventSubscriberManager mSubscriberManager;

        /// <summary>
        /// Set by Disconnect and never cleared.
        /// </summary>
        private Boolean mIsDisconnected = false;

        /// <summary>
        /// Defines the delegate called when the Multibody view is changed.
        /// </summary>
        private IEdw_MBVMgr.MBVRefreshUIDelegate MBVRefreshUIDelegate_ = null;

        /// <summary>
        /// Borrowed native document; not freed by this manager.
        /// </summary>
        private unsafe EModelViewOwn.EDocument*mDoc = null;

        /// <summary>
        /// Destructor of the class; any C++/CLI code related to handling a
        /// destructor goes here, in addition to any generated code.
        /// </summary>
        private unsafe void MbvManager__()
        {
        }


        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool IsDisconnected()
        {
            // Reports only the managed flag.
            return mIsDisconnected;
        }

        public virtual unsafe void Disconnect()
        {
            // The flag is raised before the native unsubscribe so it already reads true during
            // that call.
            mIsDisconnected = true;
            // Drops every native subscription of this manager.
            Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
    	    // Keeps this object alive until the native call returns.
    	    GC.KeepAlive(this);
        }


        public virtual unsafe bool HasMBVs
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                bool result = Module1.EDocument_HasMBVs(Module1.EDocument_GetScene(mDoc));
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// A new list of the multibody view names on every read, in the engine's order.
        /// </summary>
        public virtual unsafe List<String> MBVs
        {
            get
            {
                List<String> mbvs = new List<String>();
                int count = Module1.GetMBVCount(Module1.EDocument_GetScene(mDoc));
                for (int i = 0; i < count; i++)
                {
                    mbvs.Add(Module1.GetMBVName(Module1.EDocument_GetScene(mDoc), i));
                }
                GC.KeepAlive(this);
                return mbvs;
            }
        }

        public virtual unsafe void ModelBreakOrUnbreak(String mbvname, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool f_break)
        {
            Module1.ModelBreakOrUnbreak(Module1.EDocument_GetScene(mDoc), mbvname, f_break);
            GC.KeepAlive(this);
        }

        public virtual unsafe void ResetMBV(String mbvname)
        {
            Module1.ResetMBV(Module1.EDocument_GetScene(mDoc), mbvname);
            GC.KeepAlive(this);
        }

        public virtual unsafe void CollapseAllMBVViews()
        {
            Module1.CollapseAllMBVViews(Module1.EDocument_GetScene(mDoc));
            GC.KeepAlive(this);
        }



        /// <summary>
        /// Event man be triggered to notify client when a multibody view is
        /// changed.
        /// </summary>
        public virtual event IEdw_MBVMgr.MBVRefreshUIDelegate OnMBVChanged
        {
            // Instance-level lock serializes changes to the handler list.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Copy-on-write combine; a raise in progress keeps its snapshot.
                MBVRefreshUIDelegate_ = (IEdw_MBVMgr.MBVRefreshUIDelegate)Delegate.Combine(MBVRefreshUIDelegate_, value);
    	        GC.KeepAlive(this);
            }

            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                // A missing handler is ignored; the last removal leaves null.
                MBVRefreshUIDelegate_ = (IEdw_MBVMgr.MBVRefreshUIDelegate)Delegate.Remove(MBVRefreshUIDelegate_, value);
    	        GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// implement a call for the delegate
        /// </summary>
        /// <param name="opt"></param>
        /// <param name="id"></param>
        protected virtual void raise_OnMBVChanged(String opt, Int64 id)
        {
            // Local snapshot prevents a null invocation if handlers are removed concurrently.
            IEdw_MBVMgr.MBVRefreshUIDelegate evnt = MBVRefreshUIDelegate_;
            
            if (evnt != null)
            {
                // The string and 64-bit value are passed through unchanged to each handler in
                // order.
                evnt(opt, id);
            }
        }


        /// <summary>
        /// Receives the raw native event pointer; it does not read the event or raise OnMBVChanged.
        /// </summary>
        private unsafe void OnEDWMBV(Event* inEvent)
        {
        }

        /// <summary>
        /// Hands each engine event to the handler or event it has here.
        /// </summary>
        public virtual unsafe void Receive(Event* inEvent, int inAdministrateHandler)
        {
            if (!inEvent->IsFor(mDoc))
                return;
            switch (inEvent->Name)
            {
            case "EDWMBV":
                OnEDWMBV(inEvent);
                break;
            case "MBVChanged":
                (String, Int64) change = ((String, Int64))inEvent->Arg;
                raise_OnMBVChanged(change.Item1, change.Item2);
                break;
            }
        }



        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean disposing)
        {
            if (disposing)
                MbvManager__(); 
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Runs dispose once, then suppresses finalization.
            Dispose(true);
            System.GC.SuppressFinalize(this);
    	    System.GC.KeepAlive(this);
        }


        /// <summary>
        /// Constructor of the class; any C++ initialization code goes here, in
        /// addition to any generated code.
        /// </summary>
        public unsafe MbvManager(EModelViewOwn.EDocument* doc)
        {
            // Stored unchecked; the document must outlive this manager.
            mDoc = doc;
            // Created with this object so native notifications route back here.
            mSubscriberManager = new Edw_EventSubscriberManager(this);

    	    // Connect must follow creation of the subscriber manager.
    	    mSubscriberManager.SubscriberManager->Connect();
            // Keeps this object reachable through Connect.
            GC.KeepAlive(this);
        }


    }
