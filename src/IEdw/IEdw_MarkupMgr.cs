/*
 * Declares the markup manager. Markups are reached by ID through WrapID or by key through WrapKey,
 * roots come from GetRootMarkups, and one markup is chosen through SelectedMarkupID. Parameterless
 * On… calls start individual markup tools, while save, load, reply, delete and rename act on
 * markups and markup files. Selection changes, comments added or deleted on a sheet, and general
 * markup changes are reported through three events.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IEdw
{
    public interface IEdw_MarkupMgr
    {
        IEdw_Markup WrapID(Int64 ID);
        IEdw_Markup WrapKey(Int64 ID);
        List<Int64> GetRootMarkups();
        bool Has_MarkUps { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool Allowed { [return: MarshalAs(UnmanagedType.U1)] get; }
        Int64 SelectedMarkupID { get; set; }
        List<string> Reviewers { get; }

        void OnSaveMarkupFile();
        void OnSaveMarkup(string reviewName);
        void OnDimension();
        void OnImage();
        void OnText();
        void OnTextLeader();
        void OnCloudLeader();
        void OnCloudText();
        void OnCloud();
        void OnLine();
        void OnRectangle();
        void OnCircle();
        void OnArc();
        void OnSpline();
        void OnDrawInk();
        void OnEraseInk();
        void OnSelectInk();
        void OnNew();
        /// <summary>
        /// The only tool call that returns a result, an Int64.
        /// </summary>
        Int64 OnReply();
        void OnOptions();
        void OnDelete();
        [return: MarshalAs(UnmanagedType.U1)]
        bool HasValidSelection();
        void OnRename();
        /// <summary>
        /// Units and degree format are passed as two separate Int32 codes.
        /// </summary>
        void OnSwitchMarkUpUnits(Int32 unitType, Int32 degType);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsThisMyComment(Int64 key);
        /// <summary>
        /// Takes an E_NET.E_NET_Measure_View rather than an ID, so callers need the measure view
        /// object itself.
        /// </summary>
        void SetFilters(E_NET.E_NET_Measure_View measureView);
        void LoadMarkupFile(string fileNameAndPath);


        event SelectionChangedDelegate OnSelectionChanged;
        event CommentAddDeleteDelegate OnAddDeleteComment;
        event MarkUpRefreshUIDelegate OnMarkUpChanged;

        /// <summary>
        /// The add/delete event carries the Int64 ID of the affected sheet, and the other two
        /// events carry nothing.
        /// </summary>
        public delegate void CommentAddDeleteDelegate(Int64 sheetID);
        public delegate void MarkUpRefreshUIDelegate();
        public delegate void SelectionChangedDelegate();
    }
}
