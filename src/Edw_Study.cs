using System;
using StlInternals;

using EModelCALOwn;   // IDA data types
using EModelViewOwn;
using EModelTransferOWN;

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
    // Disable Warning CA1032 : Microsoft.Design : Add exceptions to Study's public
    // constructors.

    /// <summary>
    /// A user type that defines a class of objects having a common behavior.
    /// </summary>
    internal class Edw_Study : IEdw_Study, IDisposable
    {
        /// <summary>
        /// The study node data held by this wrapper; it is released in the teardown method.
        /// </summary>
        private unsafe EModelViewOwn.EStudyNodeData* mStudyNodeData = null;

        /// <summary>
        /// Destructor of the class; any C++/CLI code related to handling a
        /// destructor goes here, in addition to any generated code.
        /// </summary>
        private unsafe void Edw_Study__()
        {
            // Release is called only for a non-null pointer, so tearing down twice is harmless
            // after the first run clears the field.
            if (mStudyNodeData != null)
	        {
		        // The argument is passed unchanged to the native release.
		        mStudyNodeData->Release(1);
	        }
	        // Cleared after release so later teardowns skip the native call.
	        mStudyNodeData = null;
        }

        /// <summary>
        /// Constructor of the class; any C++/CLI initialization code goes here, in
        /// addition to any generated code.
        /// </summary>
        /// <param name="iStudyData"></param>
        public unsafe Edw_Study(EModelViewOwn.EStudyNodeData* iStudyData)
        {
            // The wrapper takes the pointer as given and releases it when disposed.
            mStudyNodeData = iStudyData;
        }

        public virtual unsafe Int64 ID
        {
            get
            {
                // The ID is the pointer value itself; WrapID in the study manager turns such an ID
                // back into a wrapper.
                return (Int64)mStudyNodeData;
            }
        }

        public virtual unsafe Int64 ParentID
        {
            get
            {
                // Dereferences the node data without a null check, so this fails once the wrapper
                // has been disposed.
                Int64 parentID = (Int64)(*mStudyNodeData).mParentID;
                // Keeps the wrapper alive while the field is read.
                GC.KeepAlive(this);
                return parentID;
            }
        }

        public virtual unsafe System.Collections.Generic.List<Int64> ChildIDs
        {
            get
            {
                // The IDs are the child node pointers, in the order the node holds them.
                System.Collections.Generic.List<Int64> childIDs = new System.Collections.Generic.List<Int64>();
                for (EModelViewOwn.EStudyNodeData** child = (*mStudyNodeData).mChildren._Myfirst; child != (*mStudyNodeData).mChildren._Mylast; child++)
                {
                    childIDs.Add((Int64)(*child));
                }
                GC.KeepAlive(this);
                return childIDs;
            }
        }

        public virtual unsafe int ChildCount
        {
            get
            {
                int childCount = (int)((*mStudyNodeData).mChildren._Mylast - (*mStudyNodeData).mChildren._Myfirst);
                GC.KeepAlive(this);
                return childCount;
            }
        }

        public virtual unsafe String Name
        {
            get
            {
                String name = Module1.ConvertNativeString(&(*mStudyNodeData).mName);
                GC.KeepAlive(this);
                return name;
            }
        }

        public virtual unsafe Int64 HoopsID
        {
            get
            {
                Int64 hoopsID = (*mStudyNodeData).mHoopsID;
                GC.KeepAlive(this);
                return hoopsID;
            }
        }

        public virtual unsafe int ImageID
        {
            get
            {
                int imageID = (*mStudyNodeData).mImageID;
                GC.KeepAlive(this);
                return imageID;
            }
        }

        public virtual unsafe int SelectedImageID
        {
            get
            {
                int selectedImageID = (*mStudyNodeData).mSelectedImageID;
                GC.KeepAlive(this);
                return selectedImageID;
            }
        }

        public unsafe EModelViewOwn.EStudyNodeData* GetStudyData()
        {
            // The returned pointer stays owned by this wrapper and becomes invalid after disposal.
            return mStudyNodeData;
        }

        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean disposing)
        {
            // Native release runs only on an explicit Dispose.
            if (disposing)
                Edw_Study__();
        }

        public void Dispose()
        {
            // Releases once, then suppresses finalization.
            Dispose(true);
            System.GC.SuppressFinalize(this);
    	    System.GC.KeepAlive(this);
        }
    }
