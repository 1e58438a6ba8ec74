using System;
using StlInternals;

using ETModelViewOwn;
using ETVAttributeDataOwn;
using ETVFacetOwn;

using EModelViewOwn;   // IDA data types
using EGeometryOwn;    // IDA data types
using EGrafixOwn;      // IDA data types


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
    // Disable Warning CA1032 : Microsoft.Design : Add exceptions to MassProperties's public
    // constructors.

    /// <summary>
    /// A user type that defines a class of objects having a common behavior.
    /// </summary>
    internal class Edw_MassProperties : IEdw_MassProperties, IDisposable
    {
        /// <summary>
        /// The EDocument object being wrapped.
        /// </summary>
        private unsafe EModelViewOwn.EDocument* mDoc = null;


        /// <summary>
        /// Destructor of the class; any C++/CLI code related to handling a
        /// destructor goes here, in addition to any generated code.
        /// </summary>
        private unsafe void Edw_MassProperties__()
        {
        }



        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean disposing)
        {
            // The teardown method here is empty, so this call releases nothing whichever way the
            // flag is set.
            if (disposing)
                Edw_MassProperties__(); 
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Suppresses finalization after the dispose path has run once.
            Dispose(true);
            System.GC.SuppressFinalize(this);
    	    System.GC.KeepAlive(this);
        }


        /// <summary>
        /// Constructor of the class; any C++ initialization code goes here, in
        /// addition to any generated code.
        /// </summary>
        public unsafe Edw_MassProperties(EModelViewOwn.EDocument* doc)
        {
            // Borrowed document pointer, stored unchecked; this class holds no subscriber and no
            // other native state.
            mDoc = doc;

        }

        /// <summary>
        /// If the document has mass properties or not.
        /// </summary>
        public virtual unsafe System.Boolean HasMassProperties
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                bool hasMassProperties = Module1.EMass_Doc_HasMassProperties(Module1.EDocument_GetModel(mDoc));
                GC.KeepAlive(this);
                return hasMassProperties;
            }
        }

        /// <summary>
        /// The document's length unit, as the unit number GetMassProperties takes.
        /// </summary>
        public virtual unsafe int GetLengthUnit
        {
            get
            {
                int lengthUnit = Module1.EMass_Doc_GetLengthUnit(Module1.EDocument_GetModel(mDoc));
                GC.KeepAlive(this);
                return lengthUnit;
            }
        }

        /// <summary>
        /// The number of decimal places the values are reported with.
        /// </summary>
        public virtual unsafe int GetDecimalPlaces
        {
            get
            {
                int decimalPlaces = Module1.EMass_Doc_GetDecimalPlaces(Module1.EDocument_GetModel(mDoc));
                GC.KeepAlive(this);
                return decimalPlaces;
            }
        }

        /// <summary>
        /// Asks the engine to compute the mass properties, which GetMassProperties then reports.
        /// </summary>
        public virtual unsafe void MassProperties()
        {
            Module1.EMass_Doc_Compute(Module1.EDocument_GetModel(mDoc));
            GC.KeepAlive(this);
        }

        /// <summary>
        /// One computed mass property in the unit given, as the engine words it.
        /// </summary>
        public virtual unsafe String GetMassProperties(int massprop, int unit)
        {
            EString value = default(EString);
            Module1.EMass_Doc_GetMassProperty(Module1.EDocument_GetModel(mDoc), &value, massprop, unit);
            String result = Module1.ConvertNativeString(&value);
            EString.ReleaseNative(&value);
            GC.KeepAlive(this);
            return result;
        }
    }
