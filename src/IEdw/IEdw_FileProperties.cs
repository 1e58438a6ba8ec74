using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace IEdw
{
    /// <summary>
    /// Contract for reading the custom and per-configuration properties of a document file.
    /// </summary>
    public interface IEdw_FileProperties
    {
        /********** Properties ***********/
        
        bool HasFileProperties { [return: MarshalAs(UnmanagedType.U1)] get; }   // If the Doc has properties then indicate by true else false
        bool HasFileReferences { [return: MarshalAs(UnmanagedType.U1)] get; }

        /// <summary>
        /// Returns nothing, so the properties are presumably read into the implementation and
        /// fetched later with the list calls.
        /// </summary>
        void GetFileProperties();
        List<string> GetAllCustomProperties();
        void SetFileName(string filename);
        /// <summary>
        /// Takes the configuration name whose specific properties are wanted.
        /// </summary>
        List<string> GetConfSpecificProperties(string config_name);
    }
}
