/*
 * Wraps a borrowed native document and passes explode, animation and slider calls to the engine's
 * scene for that document through Module1, fetching the scene from mDoc again on every call. The
 * constructor creates an Edw_EventSubscriberManager around this object and connects it, so engine
 * events reach Receive. Receive keeps only events for mDoc and turns the ExplodeChanged and
 * ExplodeTimer events into the managed OnExplodeChanged and OnExplodeTimer events. Disconnect sets
 * the disconnected flag and unsubscribes all, and Dispose runs an empty cleanup method. The class
 * never frees mDoc, so the document must stay valid for as long as the manager is used.
 */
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
    // Disable Warning CA1032 : Microsoft.Design : Add exceptions to ExplodeMgr's public
    // constructors.

    /// <summary>
    /// A user type that defines a class of objects having a common behavior.
    /// </summary>
    internal class Edw_ExplodeMgr : IEdw_ExplodeMgr, Edw_Subscriber, Edw_Disconnect, IDisposable
    {
        /// <summary>
        /// Created in the constructor with this object as its subscriber and connected there;
        /// Disconnect passes its native SubscriberManager to UnsubscribeAll.
        /// </summary>
        public Edw_EventSubscriberManager mSubscriberManager;

        /// <summary>
        /// Only Disconnect sets this, and nothing here clears it again; Receive does not read it.
        /// </summary>
        private Boolean mIsDisconnected = false;

        /// <summary>
        /// Defines the delegate called when the Explode view is changed.
        /// </summary>
        private IEdw_ExplodeMgr.ExplodeRefreshUIDelegate ExplodeRefreshUIDelegate_ = null;

        
        /// <summary>
        /// Backing delegate for OnExplodeTimer. It is null while no handler is attached, which
        /// raise_OnExplodeTimer checks before calling it.
        /// </summary>
        private IEdw_ExplodeMgr.ExplodeTimerDelegate ExplodeTimerDelegate_ = null;

        /// <summary>
        /// Set once by the constructor. Receive compares every event against it, and every engine
        /// call gets its scene from it.
        /// </summary>
        private unsafe EModelViewOwn.EDocument* mDoc = null;


        /// <summary>
        /// Destructor of the class; any C++/CLI code related to handling a
        /// destructor goes here, in addition to any generated code.
        /// </summary>
        private unsafe void Edw_ExplodeMgr__()
        {
        }


        /// <summary>
        /// U1 marshals the result as a one-byte boolean for native callers.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool IsDisconnected()
        {
            return mIsDisconnected;
        }

        public virtual unsafe void Disconnect()
        {
            mIsDisconnected = true;
            // The flag is set before unsubscribing, so IsDisconnected already reports true while
            // UnsubscribeAll runs.
            Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
    	    // Keeps this object reachable until the native call has returned, because after
    	    // mSubscriberManager has been read nothing else uses this. The same reason applies to
    	    // every later GC.KeepAlive(this).
    	    GC.KeepAlive(this);
        }


        public virtual unsafe bool HasExplodes
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                bool result = Module1.HasExplodes(Module1.EDocument_GetScene(mDoc));
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// A new list of the explode names on every read, in the engine's order.
        /// </summary>
        public virtual unsafe List<String> Explodes
        {
            get
            {
                List<String> explodes = new List<String>();
                // The count is read once. If it is zero the loop does not run and an empty list is
                // returned, never null.
                int count = Module1.GetExplodeCount(Module1.EDocument_GetScene(mDoc));
                for (int i = 0; i < count; i++)
                {
                    // Names are fetched by index from 0 to count - 1, so list position i holds the
                    // engine's explode at index i.
                    explodes.Add(Module1.GetExplodeName(Module1.EDocument_GetScene(mDoc), i));
                }
                GC.KeepAlive(this);
                return explodes;
            }
        }

        public virtual unsafe void ExplodeOrCollapse(String explname, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool explode)
        {
            // The name is passed unchanged; explode true asks for the exploded state and false for
            // the collapsed one.
            Module1.ExplodeOrCollapse(Module1.EDocument_GetScene(mDoc), explname, explode);
            GC.KeepAlive(this);
        }

        public virtual unsafe void ResetExplode(String explname)
        {
            Module1.ResetExplode(Module1.EDocument_GetScene(mDoc), explname);
            GC.KeepAlive(this);
        }

        public virtual unsafe void SetExplodeTick(Single inPercent)
        {
            // inPercent is passed to the engine as it is, with no range check here.
            Module1.SetExplodeTick(Module1.EDocument_GetScene(mDoc), inPercent);
            GC.KeepAlive(this);
        }

        public virtual unsafe void StopBehaviorAnimations([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool alsoGoHome)
        {
            // alsoGoHome is passed through unchanged.
            Module1.StopBehaviorAnimations(Module1.EDocument_GetScene(mDoc), alsoGoHome);
            GC.KeepAlive(this);
        }

        public virtual unsafe void PauseBehaviorAnimations()
        {
            Module1.PauseBehaviorAnimations(Module1.EDocument_GetScene(mDoc));
            GC.KeepAlive(this);
        }

        public virtual unsafe void ResumeBehaviorAnimations()
        {
            Module1.ResumeBehaviorAnimations(Module1.EDocument_GetScene(mDoc));
            GC.KeepAlive(this);
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual unsafe bool GetExploded()
        {
            bool result = Module1.GetExploded(Module1.EDocument_GetScene(mDoc));
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The argument is pinned and handed to the engine, which writes whether another animation
        /// is active into it.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual unsafe bool HasValidBehaviors(ref bool anyOtherAnimationActive)
        {
            bool result;
            // fixed pins the caller's bool so the runtime cannot move it while the engine holds
            // its address. The pointer is only valid inside this block, so the engine must finish
            // writing before the block ends.
            fixed (bool* active = &anyOtherAnimationActive)
            {
                result = Module1.HasValidBehaviors(Module1.EDocument_GetScene(mDoc), active);
            }
            GC.KeepAlive(this);
            return result;
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual unsafe bool IsWorkingOnTicker()
        {
            bool result = Module1.IsWorkingOnTicker(Module1.EDocument_GetScene(mDoc));
            GC.KeepAlive(this);
            return result;
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual unsafe bool GetAutoExplodeNotPossible()
        {
            bool result = Module1.GetAutoExplodeNotPossible(Module1.EDocument_GetScene(mDoc));
            GC.KeepAlive(this);
            return result;
        }

        public virtual unsafe void SetHoopsSlideRatio(Single inRatio)
        {
            // The ratio is passed unchanged; GetHoopsSliderRatio reads the stored value back.
            Module1.SetHoopsSlideRatio(Module1.EDocument_GetScene(mDoc), inRatio);
            GC.KeepAlive(this);
        }

        public virtual unsafe Single GetHoopsSliderRatio()
        {
            Single result = Module1.GetHoopsSliderRatio(Module1.EDocument_GetScene(mDoc));
            GC.KeepAlive(this);
            return result;
        }

        public virtual unsafe void DoAutoExplode([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool iIsUsingTicker)
        {
            // iIsUsingTicker is passed through unchanged.
            Module1.DoAutoExplode(Module1.EDocument_GetScene(mDoc), iIsUsingTicker);
            GC.KeepAlive(this);
        }

        public virtual unsafe void ResetDefaultExplode()
        {
            Module1.ResetDefaultExplode(Module1.EDocument_GetScene(mDoc));
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Hands each engine event to the event it raises here.
        /// </summary>
        public virtual unsafe void Receive(Event* inEvent, int inAdministrateHandler)
        {
            // An event for another document returns here and raises nothing, so managers for
            // different documents do not fire each other's handlers.
            if (!inEvent->IsFor(mDoc))
                return;
            // Any event name other than the two cases below falls through and is ignored.
            switch (inEvent->Name)
            {
            // The event argument is read as a (String, Int64) pair: Item1 becomes opt and Item2
            // becomes id.
            case "ExplodeChanged":
                (String, Int64) change = ((String, Int64))inEvent->Arg;
                raise_OnExplodeChanged(change.Item1, change.Item2);
                break;
            case "ExplodeTimer":
                // The argument is read as a Single and passed on as expldecimalcontrol.
                raise_OnExplodeTimer((Single)inEvent->Arg);
                break;
            }
        }




        /// <summary>
        /// Event man be triggered to notify client when a exploded view is changed.
        /// </summary>
        public virtual event IEdw_ExplodeMgr.ExplodeRefreshUIDelegate OnExplodeChanged
        {
            // Synchronized locks on this instance, so an add and a remove running on two threads
            // cannot overwrite each other's result.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine returns a new delegate and, when the field is still null, just
                // the value. Combining the same handler twice makes it run twice.
                ExplodeRefreshUIDelegate_ = (IEdw_ExplodeMgr.ExplodeRefreshUIDelegate)Delegate.Combine(ExplodeRefreshUIDelegate_, value);
    	        GC.KeepAlive(this);
            }

            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                // Removing a handler that was never added leaves the field unchanged; removing the
                // last one sets it to null.
                ExplodeRefreshUIDelegate_ = (IEdw_ExplodeMgr.ExplodeRefreshUIDelegate)Delegate.Remove(ExplodeRefreshUIDelegate_, value);
    	        GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// implement a call for the delegate
        /// </summary>
        /// <param name="opt"></param>
        /// <param name="id"></param>
        protected virtual void raise_OnExplodeChanged(String opt, Int64 id)
        {
            // The field is copied into a local first. A concurrent remove that sets it to null
            // between the check and the call cannot then cause a null call.
            IEdw_ExplodeMgr.ExplodeRefreshUIDelegate evnt = ExplodeRefreshUIDelegate_;
            
            if (evnt != null)
            {
                // Handlers run synchronously on the thread that called Receive, in the order they
                // were added. An exception from one handler stops the ones after it.
                evnt(opt, id);
            }
        }



        public virtual event IEdw_ExplodeMgr.ExplodeTimerDelegate OnExplodeTimer
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                ExplodeTimerDelegate_ = (IEdw_ExplodeMgr.ExplodeTimerDelegate)Delegate.Combine(ExplodeTimerDelegate_, value);
    	        GC.KeepAlive(this);
            }

            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                ExplodeTimerDelegate_ = (IEdw_ExplodeMgr.ExplodeTimerDelegate)Delegate.Remove(ExplodeTimerDelegate_, value);
    	        GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// implement a call for the delegate
        /// </summary>
        /// <param name="expldecimalcontrol"></param>
        protected virtual void raise_OnExplodeTimer(Single expldecimalcontrol)
        {
            // Same local copy as raise_OnExplodeChanged, for the same reason.
            IEdw_ExplodeMgr.ExplodeTimerDelegate evnt = ExplodeTimerDelegate_;
            
            if (evnt != null)
            {
                evnt(expldecimalcontrol);
            }
        }


        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean disposing)
        {
            // Only the explicit Dispose path calls the cleanup method, which is empty here;
            // disposing false does nothing.
            if (disposing)
                Edw_ExplodeMgr__(); 
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime that no finalization is needed after an explicit Dispose.
            System.GC.SuppressFinalize(this);
    	    System.GC.KeepAlive(this);
        }


        /// <summary>
        /// Constructor of the class; any C++ initialization code goes here, in
        /// addition to any generated code.
        /// </summary>
        public unsafe Edw_ExplodeMgr(EModelViewOwn.EDocument* doc)
        {
            // mDoc is set before subscribing, so an event that arrives once Connect returns is
            // already compared against the right document.
            mDoc = doc;
            mSubscriberManager = new Edw_EventSubscriberManager(this);

    	    // mSubscriberManager is assigned on the line above, so it exists when Connect is
    	    // reached.
    	    mSubscriberManager.SubscriberManager->Connect();
            GC.KeepAlive(this);
        }
    }
