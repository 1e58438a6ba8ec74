using System;
using StlInternals;
using EModelViewOwn;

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
    // Disable Warning CA1032 : Microsoft.Design : Add exceptions to Config's public
    // constructors.

    /// <summary>
    /// A user type that defines a class of objects having a common behavior.
    /// </summary>
    internal class Edw_Config : IEdw_Config
    {
        /// <summary>
        /// The EScnConfig object.
        /// </summary>
        private unsafe EModelViewOwn.EScnConfig* mConfig = null;

        /// <summary>
        /// Stores the display state manager for qualified configurations.
        /// </summary>
        private IEdw_DisplayStateMgr mDisplayStateMgr = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="config"></param>
        public unsafe Edw_Config(EModelViewOwn.EScnConfig* config)
        {
            // Borrowed native configuration; this wrapper never frees it.
            mConfig = config;
        }

        /// <summary>
        /// Returns the pointer object to the EScnConfig object being wrapped.
        /// </summary>
        public virtual unsafe Int64 ID
        {
            get
            {
                // The ID is the native pointer value itself, so it is only meaningful while that
                // configuration exists in this process.
                return ((Int64)mConfig);
            }
        }


        /// <summary>
        /// Determines whether the current configuration has 3D views in the view
        /// filter menu.
        /// </summary>
        /// <returns>
        /// true if the current configuration has 3D views in the view
        /// filter menu and false otherwise.
        /// </returns>
        public virtual unsafe System.Boolean Has3dViews
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                // Dereferences the configuration with no null check; a wrapper built on null fails
                // here.
                bool has3dViews = mConfig->HasViews();

                // Keeps the wrapper alive while the native query runs.
                GC.KeepAlive(this);
                return has3dViews;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
            }
        }

        /// <summary>
        /// Allows access to the EScnConfig object the class wraps.
        /// </summary>
        /// 
        /// <returns>
        /// A pointer to the EScnConfig object that the class wraps.
        /// </returns>
        /// 
        public virtual unsafe EModelViewOwn.EScnConfig* GetConfig()
        {
            // Returns the borrowed pointer; the caller must not free it.
            return mConfig;
        }


        /// <summary>
        /// Determines whether the current configuration has display states in the
        /// view filter menu.
        /// </summary>
        /// <returns>
        /// true if the current configuration has display states in
        /// the view filter menu and false otherwise.
        /// </returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual unsafe System.Boolean HasDisplayStates()
        {
            // Asks the native configuration directly; nothing is cached.
            bool hasDisplayStates = mConfig->HasDisplayStates();

            // Keeps the wrapper reachable during the native call.
            GC.KeepAlive(this);
            return hasDisplayStates;
        }

        /// <summary>
        /// Returns the display state manager for this configuration.
        /// </summary>
        /// 
        /// <returns>
        /// The display state manager for this configuration.
        /// </returns>
        /// 
        public virtual unsafe IEdw_DisplayStateMgr GetDisplayStateMgr()
        {
            // by default, the display state manager is not instantiated.
            if (mDisplayStateMgr == null)
            {
                // The configuration's segment is cast to a scene segment to reach its display
                // state; no step here checks for null.
                EModelViewOwn.EScnDisplayState* displayState =
                    ((EModelViewOwn.EScnSegment*)mConfig->GetSegment())->GetDisplayState();

                // The UI object of the display state is what the managed manager wraps.
                EModelViewOwn.EScnDisplayStateUI* displayStateUI =
                    displayState->GetDisplayStateUI();

                // Created once and cached, so later calls return the same manager even if the
                // native display state changes.
                mDisplayStateMgr = new Edw_DisplayStateMgr(displayStateUI);
            }

            // Keeps the wrapper alive across the native calls above.
            GC.KeepAlive(this);
            return mDisplayStateMgr;
        }
    }
