using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace IEdw
{
    /// <summary>
    /// Contract for the layers of a document.
    /// </summary>
    public interface IEdw_LayerMgr
    {
        IEdw_Layer WrapID(Int64 ID);
        /// <summary>
        /// Returns layer IDs, to be turned into wrappers with WrapID.
        /// </summary>
        List<Int64> GetLayers(); 
        [return: MarshalAs(UnmanagedType.U1)]
        bool HasLayers();        //Indicates whether the Model has Layers or not

        /// <summary>
        /// Reading the layers and showing them are separate calls made one after the other.
        /// </summary>
        void ReadLayers();
        void DisplayLayers();
    }
}
