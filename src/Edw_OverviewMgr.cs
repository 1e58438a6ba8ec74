using System;
using System.Runtime.InteropServices;
using StlInternals;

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
    // Disable Warning CA1032 : Microsoft.Design : Add exceptions to OverviewMgr's public
    // constructors.

    /// <summary>
    /// A user type that defines a class of objects having a common behavior.
    /// </summary>
    internal class Edw_OverviewMgr : IEdw_OverviewMgr, Edw_Subscriber, Edw_Disconnect, IDisposable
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
        /// Borrowed native document; not freed here.
        /// </summary>
        private unsafe EModelViewOwn.EDocument*mDoc = null;
        /// <summary>
        /// Destructor of the class; any C++/CLI code related to handling a
        /// destructor goes here, in addition to any generated code.
        /// </summary>
        private unsafe void Edw_OverviewMgr__()
        {
        }

        /// <summary>
        /// Constructor of the class; any C++/CLI initialization code goes here, in
        /// addition to any generated code.
        /// </summary>
        public unsafe Edw_OverviewMgr(EModelViewOwn.EDocument* doc)
        {
            // Stored without a null check.
            mDoc = doc;
            // Ties native notifications to this manager.
            mSubscriberManager = new Edw_EventSubscriberManager(this);

            // Connect must follow creation of the subscriber manager.
            mSubscriberManager.SubscriberManager->Connect();
            // Keeps this object reachable through Connect.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Native events arrive here and are ignored.
        /// </summary>
        public unsafe virtual void Receive(Event* inEvent, [MarshalAs(UnmanagedType.I4)] int inAdministrateHandler)
        {
        }

        /// <summary>
        /// Shows the overview window of the document's view.
        /// </summary>
        public virtual unsafe void ShowOverView()
        {
            Module1.EDocument_ShowOverView(mDoc);
    	    GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsDisconnected()
        {
            // Managed flag only.
            return mIsDisconnected;
        }

        public virtual unsafe void Disconnect()
        {
            // Raised before the native unsubscribe so the flag is already true during it.
            mIsDisconnected = true;
            // Ends all native subscriptions of this manager.
            Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
    	    // Keeps this object alive through the native call.
    	    GC.KeepAlive(this);
        }



        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] System.Boolean disposing)
        {
            if (disposing)
                Edw_OverviewMgr__(); 
        }

        public void Dispose()
        {
            // Dispose runs once, then finalization is suppressed.
            Dispose(true);
            System.GC.SuppressFinalize(this);
    	    System.GC.KeepAlive(this);
        }




    }
