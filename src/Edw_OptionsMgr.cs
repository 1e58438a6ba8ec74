using System;
using System.Runtime.InteropServices;
using StlInternals;

using EModelViewOwn;

using IEdw;
using IEdwNS;
using WTL;

/******************************************************/
/*                                                    */
/*                       C++/CLI                      */
/*                                                    */
/******************************************************/


///////////////////////////////////////////////////////
//                      P R I V A T E                //
///////////////////////////////////////////////////////


    /// <summary>
    /// A user type that defines a class of objects having a common behavior.
    /// </summary>
    internal class Edw_OptionsMgr : IEdw_OptionsMgr, Edw_Subscriber, Edw_Disconnect, IDisposable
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
        /// Destructor of the class; any C++/CLI code related to handling a
        /// destructor goes here, in addition to any generated code.
        /// </summary>
        private unsafe void Edw_OptionsMgr__()
        {
        }


        /// <summary>
        /// Constructor of the class; any C++/CLI initialization code goes here, in
        /// addition to any generated code.
        /// </summary>
        public unsafe Edw_OptionsMgr()
        {
            // This manager wraps no document; only the subscriber is set up.
            mSubscriberManager = new Edw_EventSubscriberManager(this);

            // Connect must follow creation of the subscriber manager.
            mSubscriberManager.SubscriberManager->Connect();
            // Keeps this object reachable while native code connects it.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Receives native events and ignores them; the event pointer is never read here.
        /// </summary>
        public unsafe virtual void Receive(Event* inEvent, [MarshalAs(UnmanagedType.I4)] int inAdministrateHandler)
        {
        }

        /// <summary>
        /// Opens the options dialog of the engine.
        /// </summary>
        public virtual unsafe void ShowOptions()
        {
            EOptionsMgr.GetInstance()->ShowOptionsDialog();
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
            // Raised before unsubscribing so the flag already reads true during the native call.
            mIsDisconnected = true;
            // Ends all native subscriptions of this manager.
            Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
    	    // Keeps this object alive through the native call.
    	    GC.KeepAlive(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] System.Boolean disposing)
        {
            if (disposing)
                Edw_OptionsMgr__(); 
        }

        public void Dispose()
        {
            // Runs the dispose path once and suppresses finalization.
            Dispose(true);
            System.GC.SuppressFinalize(this);
    	    System.GC.KeepAlive(this);
        }







    }
