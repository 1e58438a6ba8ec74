using System;
using System.Runtime.InteropServices;
namespace IEdw
{
    /// <summary>
    /// Contract for one drawing view.
    /// </summary>
    public interface IEdw_View
    {
        /********** Properties ***********/
        Int64 ID { get; }
        string Name { get; }
        /// <summary>
        /// Read-only here; change it through the sheet's SetVisibilityByViewID.
        /// </summary>
        bool Visibility { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool Selected { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        
        /// <summary>
        /// Write-only, like the sheet's Zoomed.
        /// </summary>
        bool Zoomed { [param: MarshalAs(UnmanagedType.U1)] set; }  // Set the Zoom in/out for the specified View

        void ExplodeModel();
        void DeleteLayout(); //Delete the layout created
    }
}
