using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using StlInternals;
using IEdw;

using EModelViewOwn;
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
    internal class Edw_MagnifierMgr : IEdw_MagnifierMgr, Edw_Subscriber, Edw_Disconnect, IDisposable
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
        /// Delegate called when the magnifier window position changes.
        /// </summary>
        private IEdw_MagnifierMgr.HoopsMagnifierWindowPositionChangedDelegate HoopsMagnifierWindowPositionChangedDelegate_ = null;

        /// <summary>
        /// Borrowed native document; its lifetime is managed elsewhere and must exceed this
        /// manager's.
        /// </summary>
        private unsafe EModelViewOwn.EDocument*mDoc = null;

        /// <summary>
        /// Destructor of the class; any C++/CLI code related to handling a
        /// destructor goes here, in addition to any generated code.
        /// </summary>
        private unsafe void Edw_MagnifierMgr__()
        {
        }


        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool IsDisconnected()
        {
            // Returns the managed flag only.
            return mIsDisconnected;
        }

        public virtual unsafe void Disconnect()
        {
            // The flag is raised first so the manager already reports itself disconnected during
            // the native unsubscribe.
            mIsDisconnected = true;
            // Ends every native subscription held by this manager.
            Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
    	    // Keeps the manager and its subscriber reachable until the native call completes.
    	    GC.KeepAlive(this);
        }




        /// <summary>
        /// This event is triggered when the magnifier window position changes.
        /// </summary>
        public virtual event IEdw_MagnifierMgr.HoopsMagnifierWindowPositionChangedDelegate OnHoopsMagnifierPosChanged
        {
            // Instance lock keeps add and remove from racing on the delegate field.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Combine builds a new list; the field swap keeps any raise in progress on its own
                // snapshot.
                HoopsMagnifierWindowPositionChangedDelegate_ = (IEdw_MagnifierMgr.HoopsMagnifierWindowPositionChangedDelegate)Delegate.Combine(HoopsMagnifierWindowPositionChangedDelegate_, value);
    	        GC.KeepAlive(this);
            }

            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                // Removing a handler not present changes nothing; removing the last one leaves
                // null.
                HoopsMagnifierWindowPositionChangedDelegate_ = (IEdw_MagnifierMgr.HoopsMagnifierWindowPositionChangedDelegate)Delegate.Remove(HoopsMagnifierWindowPositionChangedDelegate_, value);
    	        GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// implement a call for the delegate
        /// </summary>
        /// <param name="pos_x"></param>
        /// <param name="pos_y"></param>
        protected virtual void raise_OnHoopsMagnifierPosChanged(Int64 pos_x, Int64 pos_y)
        {
            // Local snapshot avoids a null call if the last handler is removed concurrently.
            IEdw_MagnifierMgr.HoopsMagnifierWindowPositionChangedDelegate evnt = HoopsMagnifierWindowPositionChangedDelegate_;
            
            if (evnt != null)
            {
                // Both 64-bit values are forwarded unchanged to every handler, in subscription
                // order.
                evnt(pos_x, pos_y);
            }
        }

        /// <summary>
        /// Hands the engine's report of the magnifier window's new position to the event.
        /// </summary>
        public virtual unsafe void Receive(Event* inEvent, [MarshalAs(UnmanagedType.I4)] int inAdministrateHandler)
        {
            if (!inEvent->IsFor(mDoc))
                return;
            switch (inEvent->Name)
            {
                case "HoopsMagnifierPosChanged":
                    (Int64 pos_x, Int64 pos_y) = ((Int64, Int64))inEvent->Arg;
                    raise_OnHoopsMagnifierPosChanged(pos_x, pos_y);
                    break;
            }
        }

        /// <summary>
        /// The magnifier calls below act on the magnifier window of the document's view.
        /// </summary>
        public virtual unsafe void MagnifierWindowChanged(double x, double y)
        {
            Module1.EDocument_MagnifierWindowChanged(mDoc, x, y);
    	    GC.KeepAlive(this);
        }

        public virtual unsafe void SetRenderModeForMagnifier(int mode)
        {
            Module1.EDocument_SetRenderModeForMagnifier(mDoc, mode);
    	    GC.KeepAlive(this);
        }

        public virtual unsafe void MagnifierWindowChangeDone()
        {
            Module1.EDocument_MagnifierWindowChangeDone(mDoc);
    	    GC.KeepAlive(this);
        }

        public virtual unsafe void SetMagnifierValue(double value)
        {
            Module1.EDocument_SetMagnifierValue(mDoc, value);
    	    GC.KeepAlive(this);
        }

        public virtual unsafe void StartSectionInMagnifyingWindow([MarshalAs(UnmanagedType.U1)] bool start)
        {
            Module1.EDocument_StartSectionInMagnifyingWindow(mDoc, start);
    	    GC.KeepAlive(this);
        }

        public virtual unsafe void SetMagnifierBackgroundMode(int mode)
        {
            Module1.EDocument_SetMagnifierBackgroundMode(mDoc, mode);
    	    GC.KeepAlive(this);
        }

        public virtual unsafe void InsertLight(int mode)
        {
            Module1.EDocument_InsertLight(mDoc, mode);
    	    GC.KeepAlive(this);
        }




        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean disposing)
        {
            if (disposing)
                Edw_MagnifierMgr__(); 
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Runs the dispose path once and then suppresses finalization.
            Dispose(true);
            System.GC.SuppressFinalize(this);
    	    System.GC.KeepAlive(this);
        }


        /// <summary>
        /// Constructor of the class; any C++ initialization code goes here, in
        /// addition to any generated code.
        /// </summary>
        public unsafe Edw_MagnifierMgr(EModelViewOwn.EDocument* doc)
        {
            // Stored without a null check.
            mDoc = doc;
            // Ties the native subscriber to this manager so viewer events can reach it.
            mSubscriberManager = new Edw_EventSubscriberManager(this);

            // Connect must follow construction of the subscriber manager.
            mSubscriberManager.SubscriberManager->Connect();

            // Keeps this object alive through Connect, during which only native code refers to it.
            GC.KeepAlive(this);
        }



    }
