using System;
using StlInternals;

using EModelViewOwn;
using EGrafixOwn;
using ETModelViewOwn;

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
    // Disable Warning CA1032 : Microsoft.Design : Add exceptions to View's public
    // constructors.

    /// <summary>
    /// A user type that defines a class of objects having a common behavior.
    /// </summary>
    internal class Edw_View : IEdw_View
    {
        /// <summary>
        /// The EView object.
        /// </summary>
        private unsafe EModelViewOwn.EScnView* mView = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="view"></param>
        public unsafe Edw_View(EModelViewOwn.EScnView* view)
        {
            // Borrowed native view; stored without a null check.
            mView = view;
        }

        /// <summary>
        /// Returns the pointer object to the EScnView object being wrapped.
        /// </summary>
        public virtual unsafe Int64 ID
        {
            get
            {
                // The ID is the native pointer value, valid only while that view exists.
                return ((Int64)mView);
            }
        }


        public virtual unsafe System.Boolean Visibility
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                // Queried live from the native view on each call.
                bool instanceIsVisible = mView->IsVisible();
                // Keeps the wrapper alive during the native call.
                GC.KeepAlive(this);
                return instanceIsVisible;
            }
        }

        public virtual unsafe System.Boolean Selected
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                bool instanceIsVisible = mView->IsSelected();
                // Keeps the wrapper alive during the native call.
                GC.KeepAlive(this);
                return instanceIsVisible;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                mView->SetSelected(value);
                // Keeps the wrapper alive during the native call.
                GC.KeepAlive(this);
            }
        }

        public virtual unsafe System.String Name
        {
            get
            {
                System.String name = Module1.ConvertNativeString(mView->GetName());
                // Keeps the wrapper alive during the native call.
                GC.KeepAlive(this);
                return name;
            }
        }

        public virtual unsafe System.Boolean Zoomed
        {
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                mView->SetZoomed(value);
                // Keeps the wrapper alive during the native call.
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Takes the view off its sheet when that sheet is a layout; a view of the drawing itself
        /// stays.
        /// </summary>
        public virtual unsafe void DeleteLayout()
        {
            mView->DeleteLayout();
            // Keeps the wrapper alive during the native call.
            GC.KeepAlive(this);
        }

        public virtual unsafe void ExplodeModel()
        {
            // The scene view pointer is reinterpreted as a view; the null check that follows
            // applies to that cast pointer.
            EModelViewOwn.EView* view = (EModelViewOwn.EView*)mView;
            if (view != null)
                view->SetExploded(true);

    	    // Keeps the wrapper alive through the native call.
    	    GC.KeepAlive(this);
        }
    }
