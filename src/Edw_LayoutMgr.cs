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
    // Disable Warning CA1032 : Microsoft.Design : Add exceptions to LayoutMgr's public
    // constructors.

    /// <summary>
    /// A user type that defines a class of objects having a common behavior.
    /// </summary>
    internal class Edw_LayoutMgr : IEdw_LayoutMgr, Edw_Subscriber, Edw_Disconnect, IDisposable
    {
        /// <summary>
        /// Public so the subscriber plumbing can reach the native subscriber that belongs to this
        /// layout manager.
        /// </summary>
        public Edw_EventSubscriberManager mSubscriberManager;

        /// <summary>
        /// Becomes true on Disconnect and is never reset, even though the constructor writes false
        /// again.
        /// </summary>
        private Boolean mIsDisconnected = false;

        /// <summary>
        /// When a layout's view is selected, this callback is registered under the
        /// event. Clients can respond to this by modifying UI to indicate which
        /// view is active, as well as set the context menu to launch the
        /// appropriate tools.
        /// </summary>
        private IEdw_LayoutMgr.ViewSelectedDelegate ViewSelectedDelegate_ = null;

        /// <summary>
        /// Borrowed native document; this manager does not own or free it.
        /// </summary>
        private unsafe EModelViewOwn.EDocument*mDoc = null;

        /// <summary>
        /// Destructor of the class; any C++/CLI code related to handling a
        /// destructor goes here, in addition to any generated code.
        /// </summary>
        private unsafe void Edw_LayoutMgr__()
        {
        }


        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool IsDisconnected()
        {
            // Reflects only the managed flag, not the state of the native subscriptions.
            return mIsDisconnected;
        }

        public virtual unsafe void Disconnect()
        {
            // The flag is raised before the native unsubscribe so any check during that call
            // already sees the manager as disconnected.
            mIsDisconnected = true;
            // Removes every subscription held by this manager's native subscriber.
            Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
    	    // Keeps this object reachable until the native unsubscribe returns.
    	    GC.KeepAlive(this);
        }



        /// <summary>
        /// This event will be triggered when a layout's view is selected. The
        /// event reports the PK associated with the selected layout view. Clients
        /// can respond to this by modifying UI to indicate which view is active,
        /// as well as set the context menu to launch the appropriate tools.
        /// </summary>
        public virtual event IEdw_LayoutMgr.ViewSelectedDelegate OnViewSelected
        {
            // Synchronized on the instance so concurrent subscription changes cannot drop a
            // handler.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Combine returns a new invocation list, so raises in progress keep the list they
                // started with.
                ViewSelectedDelegate_ = (IEdw_LayoutMgr.ViewSelectedDelegate)Delegate.Combine(ViewSelectedDelegate_, value);
    	        GC.KeepAlive(this);
            }

            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                // Removing an unknown handler is a no-op; removing the last one leaves the field
                // null.
                ViewSelectedDelegate_ = (IEdw_LayoutMgr.ViewSelectedDelegate)Delegate.Remove(ViewSelectedDelegate_, value);
    	        GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// implement a call for the delegate
        /// </summary>
        /// <param name="view_id"></param>
        protected virtual void raise_OnViewSelected(Int64 view_id)
        {
            // Copied to a local so a concurrent remove cannot null the field between the check and
            // the call.
            IEdw_LayoutMgr.ViewSelectedDelegate evnt = ViewSelectedDelegate_;
            
            if (evnt != null)
            {
                // The value passed is the key of the selected layout view as reported by the
                // viewer.
                evnt(view_id);
            }
        }







        /// <summary>
        /// Hands each engine event to the event it raises here.
        /// </summary>
        public virtual unsafe void Receive(Event* inEvent, int inAdministrateHandler)
        {
            if (!inEvent->IsFor(mDoc))
                return;
            switch (inEvent->Name)
            {
            case "ViewSelected":
                raise_OnViewSelected((Int64)inEvent->Arg);
                break;
            }
        }

        /// <summary>
        /// Makes a new layout sheet in the document, on which views can then be dropped.
        /// </summary>
        public virtual unsafe void CreateLayoutView()
        {
            Module1.EDrw_Doc_CreateLayoutView(Module1.GetDrawingDocument(mDoc));
    	    GC.KeepAlive(this);
        }

        /// <summary>
        /// Places the view with the given ID on the layout sheet at the given point; the engine
        /// then reports the placed view through OnViewSelected.
        /// </summary>
        public virtual unsafe void DropView(Int64 viewID, double viewPTX, double viewPTY)
        {
            Module1.EDrw_Doc_DropView(Module1.GetDrawingDocument(mDoc), viewID, viewPTX, viewPTY);
    	    GC.KeepAlive(this);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean disposing)
        {
            if (disposing)
                Edw_LayoutMgr__(); 
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Disposes first, then suppresses finalization because cleanup has already been
            // attempted.
            Dispose(true);
            System.GC.SuppressFinalize(this);
    	    System.GC.KeepAlive(this);
        }


        /// <summary>
        /// Constructor of the class; any C++ initialization code goes here, in
        /// addition to any generated code.
        /// </summary>
        public unsafe Edw_LayoutMgr(EModelViewOwn.EDocument* doc)
        {
            // The document pointer is stored as given, with no null check.
            mDoc = doc;
            // Created with this object so native events can be routed back to this manager.
            mSubscriberManager = new Edw_EventSubscriberManager(this);

    	    // Connect runs only after the subscriber manager exists, since it is reached through
    	    // it.
    	    mSubscriberManager.SubscriberManager->Connect();
            // Reasserts the connected state once Connect has run.
            mIsDisconnected = false;

        }



    }
