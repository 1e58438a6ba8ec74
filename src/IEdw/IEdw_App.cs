using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IEdw
{
    /// <summary>
    /// Contract for the viewer application: edition checks, the news feed, the application-wide
    /// managers and the creation of documents.
    /// </summary>
    public interface IEdw_App
    {
        /// <summary>
        /// Asks the application for a new, empty document; open a file into it with LoadFromFile.
        /// </summary>
        IEdw_Doc CreateNewDoc();
        void Shutdown();
        IEdw_Options GetOptions();
        IEdw_RecentDocs GetRecentDocs();

        [return: MarshalAs(UnmanagedType.U1)]
        bool IsProfessionalVersion();
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsSolidworksEDU();
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsSolidworksSDK();
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsSolidworksSE();
        IntPtr GetCOMHandleToApp();

        /// <summary>
        /// -1 when no application is attached, otherwise the number of feed lines.
        /// </summary>
        IntPtr GetRssFeedTotalLines();
        void OnRssNewsButtonClick();
        void OnRssLinkClick(int iWhichOne);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsRssFeedInitialized();
        [return: MarshalAs(UnmanagedType.U1)]
        bool InitializeRssFeed();

        IEdw_OptionsMgr GetOptionsMgr();
        IEdw_DialogMgr GetDialogMgr();

        /// <summary>
        /// Refresh and FitWindow act on the browser opened by the latest LaunchSegmentBrowser.
        /// </summary>
        void LaunchSegmentBrowser(IntPtr hWndParent);
        void Refresh();
        void FitWindow(IntPtr hWndParent);

        [return: MarshalAs(UnmanagedType.U1)]
        bool IsRenderSystemSupported();
        string GetVersion();
        /// <summary>
        /// A boxed IntPtr.
        /// </summary>
        ValueType GetVersionNumber();
        void SetReadOnly([MarshalAs(UnmanagedType.U1)] bool bVal);
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetReadOnly();
    }
}
