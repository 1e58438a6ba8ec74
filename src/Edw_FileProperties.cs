using System;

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
    // Disable Warning CA1032 : Microsoft.Design : Add exceptions to FileProperties's public
    // constructors.

    /// <summary>
    /// A user type that defines a class of objects having a common behavior.
    /// </summary>
    internal class Edw_FileProperties : IEdw_FileProperties, IDisposable
    {
        /// <summary>
        /// This is the 3dmodelviewowned doc.
        /// </summary>
        private unsafe EModelViewOwn.EDocument* mDoc = null;

        /// <summary>
        /// Stores the current file name.
        /// </summary>
        private unsafe EString* mFileName = null;

        /// <summary>
        /// Stores the custom properties for the current file.
        /// </summary>
        private unsafe ETModelViewOwn.CustomProperties* mCustomProperties = null;

        /// <summary>
        /// Stores the configuration-specific properties for the current file.
        /// </summary>
        private unsafe ETModelViewOwn.ConfigSpecificProperty* mConfigSpfcProperties = null;


        /// <summary>
        /// Destructor of the class; any C++/CLI code related to handling a
        /// destructor goes here, in addition to any generated code.
        /// </summary>
        private unsafe void Edw_FileProperties__()
        {
            // Each native object is checked on its own, so either may be absent without affecting
            // the other.
            if (mCustomProperties != null)
            {
                // Reset clears the contents before the memory is freed, since delete here only
                // releases the 120-byte block and runs no destructor.
                mCustomProperties->Reset();
                // The size passed to delete must match the native allocation size of
                // CustomProperties.
                Module1.delete((void*)mCustomProperties, 120UL);
                mCustomProperties = null;
            }
		    // Same two-step release for the configuration-specific properties, whose native
		    // allocation is 40 bytes.
		    if (mConfigSpfcProperties != null)
		    {
			    mConfigSpfcProperties->Reset();
                // The size given must match the ConfigSpecificProperty allocation.
                Module1.delete((void*)mConfigSpfcProperties, 40UL);
                mConfigSpfcProperties = null;
		    }

            // Keeps this object reachable until both native releases have finished.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Constructor of the class; any C++/CLI initialization code goes here, in
        /// addition to any generated code.
        /// </summary>
        /// <param name="doc"></param>
        public unsafe Edw_FileProperties(EModelViewOwn.EDocument* doc)
        {
            mDoc = doc;
            // An empty file name until SetFileName.
            EString* fileName = (EString*)Module1.@new(88UL);
            mFileName = (fileName != null) ? Module1.EString_Construct(fileName) : null;
            ETModelViewOwn.CustomProperties* customProperties = (ETModelViewOwn.CustomProperties*)Module1.@new(120UL);
            mCustomProperties = (customProperties != null) ? Module1.CustomProperties_Construct(customProperties) : null;
            ETModelViewOwn.ConfigSpecificProperty* configSpfcProperties = (ETModelViewOwn.ConfigSpecificProperty*)Module1.@new(40UL);
            mConfigSpfcProperties = (configSpfcProperties != null) ? Module1.ConfigSpecificProperty_Construct(configSpfcProperties) : null;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Checks whether the currently-loaded file contains any custom or
        /// configuration-specific properties.
        /// </summary>
        /// 
        /// <returns>
        /// true if the current file contained custom or
        /// configuration-specific properties, and false otherwise.
        /// </returns>
        /// 
        public virtual unsafe System.Boolean HasFileProperties
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                // Custom properties are checked first; the configuration-specific set is only
                // queried when the custom set is empty.
                bool fileHasProps = mCustomProperties->HasPropertyElements();
                // Both sets are dereferenced without a null check, so this getter requires both
                // native objects to exist.
                if (!fileHasProps)
                    fileHasProps = mConfigSpfcProperties->HasPropertyElements();

                // Keeps the wrapper alive across the native calls so its pointers stay valid.
                GC.KeepAlive(this);
                return fileHasProps;
            }
        }

        /// <summary>
        /// Checks whether the currently-open file has any file references.
        /// </summary>
        /// <returns>
        /// true if the current file has file references and
        /// false otherwise.
        /// </returns>
        public virtual unsafe System.Boolean HasFileReferences
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                // Only the custom properties object is consulted for file references; the
                // configuration-specific set is not.
                bool fileHasReferences = mCustomProperties->HasFileReferences();

                // Keeps the wrapper alive while the native query runs.
                GC.KeepAlive(this);
                return fileHasReferences;
            }
        }

        /// <summary>
        /// Reads the custom and configuration-specific properties of the file named by
        /// SetFileName (of the document's own file while no name is set).
        /// </summary>
        public virtual unsafe void GetFileProperties()
        {
            mCustomProperties->ReadProperties(Module1.EDocument_GetModel(mDoc), mFileName);
            mConfigSpfcProperties->ReadProperties(Module1.EDocument_GetModel(mDoc), mFileName);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The custom properties read by GetFileProperties: each property's name followed by its
        /// value.
        /// </summary>
        public virtual unsafe System.Collections.Generic.List<System.String> GetAllCustomProperties()
        {
            System.Collections.Generic.List<System.String> properties = new System.Collections.Generic.List<System.String>();
            int count = mCustomProperties->GetPropertyCount();
            for (int i = 0; i < count; i++)
            {
                properties.Add(Module1.ConvertNativeString(mCustomProperties->GetPropertyName(i)));
                properties.Add(Module1.ConvertNativeString(mCustomProperties->GetPropertyValue(i)));
            }
            GC.KeepAlive(this);
            return properties;
        }

        /// <summary>
        /// The properties specific to one configuration, read by GetFileProperties: each
        /// property's name followed by its value. Empty for a configuration the file has not.
        /// </summary>
        public virtual unsafe System.Collections.Generic.List<System.String> GetConfSpecificProperties(System.String config_name)
        {
            System.Collections.Generic.List<System.String> properties = new System.Collections.Generic.List<System.String>();
            int count = mConfigSpfcProperties->GetPropertyCount(config_name);
            for (int i = 0; i < count; i++)
            {
                properties.Add(Module1.ConvertNativeString(mConfigSpfcProperties->GetPropertyName(config_name, i)));
                properties.Add(Module1.ConvertNativeString(mConfigSpfcProperties->GetPropertyValue(config_name, i)));
            }
            GC.KeepAlive(this);
            return properties;
        }

        /// <summary>
        /// Names the file whose properties GetFileProperties reads.
        /// </summary>
        public virtual unsafe void SetFileName(System.String filename)
        {
            Module1.EString_Assign(mFileName, filename);
            GC.KeepAlive(this);
        }












        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean disposing)
        {
            // Native cleanup runs only on an explicit Dispose, never from a finalizer path.
            if (disposing)
                Edw_FileProperties__();
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Cleanup runs once through Dispose(true), then the finalizer is suppressed.
            Dispose(true);
            System.GC.SuppressFinalize(this);
    	    System.GC.KeepAlive(this);
        }


    }
