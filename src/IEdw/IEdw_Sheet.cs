/*
 * Declares one drawing sheet: its Int64 ID and name, and the IDs of its views, which WrapID or
 * FindViewByID turn into IEdw_View objects. It also provides per-view visibility control and
 * layout checks. Zoomed can only be written, and IsMirrored can only be read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace IEdw
{
    public interface IEdw_Sheet
    {
        /********** Properties ***********/
        Int64 ID { get; }
        List<Int64> ViewIDs { get; }
        string Name { get; }


        bool Zoomed { [param: MarshalAs(UnmanagedType.U1)] set; }

        bool IsMirrored { [return: MarshalAs(UnmanagedType.U1)] get; }

        IEdw_View WrapID(Int64 ID);
        IEdw_View FindViewByID(Int64 viewID);
        void SetVisibilityByViewID(Int64 viewID, [MarshalAs(UnmanagedType.U1)] bool newVisibility);
        void SetVisibilityOfOthersByViewID(Int64 viewID);
        void ShowAll();
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsLayout();
        void DeleteLayout();

    }
}
