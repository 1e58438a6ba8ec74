/*
 * Wraps the engine's native application for the managed interface. The constructor fetches the
 * application pointer once, and most members forward to one native call on it, then keep the
 * wrapper reachable until that call returns. Only the RSS-feed and read-only members check for a
 * null application first; the others pass the pointer on unchecked. A segment-browser manager is
 * created on launch and reused by later refresh and resize calls. The options manager, dialog
 * manager and recent-document list are built on first request and cached in fields.
 */
using IEdw;
using System;
using System.Runtime.InteropServices;
using static NativeMethods;

public class Edw_App: IEdw.IEdw_App
{
    /// <summary>
    /// Set once in the constructor from the engine's instance getter. The RSS and read-only members
    /// guard against it being null.
    /// </summary>
    private unsafe EApplication* mApp = null;
    /// <summary>
    /// Assigned only by LaunchSegmentBrowser. Refresh and FitWindow pass whatever it holds, so they
    /// rely on a launch having happened first.
    /// </summary>
    private unsafe ESegmentBrowser_Mgr* sbMgr;
    private IEdw.IEdw_OptionsMgr mOptionsMgr = null;
    private IEdw.IEdw_DialogMgr mDialogMgr = null;
    private IEdw.IEdw_RecentDocs mRecentDocs = null;

    /// <summary>
    /// Attaches the engine's application.
    /// </summary>
    public unsafe Edw_App()
    {
        mApp = EmodelApplication_GetInstance();
        // Keeps this wrapper reachable until the native lookup has been stored. The same call
        // follows each native call below for the same reason.
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Asks the application for a new native document and wraps it.
    /// </summary>
    public virtual unsafe IEdw.IEdw_Doc CreateNewDoc()
    {
        IEdw.IEdw_Doc result = new Edw_Doc(EmodelApplication_CreateNewDocument(mApp));
        GC.KeepAlive(this);
        return result;
    }

    public virtual unsafe void Shutdown()
    {
        EmodelApplication_Shutdown(mApp);
        GC.KeepAlive(this);
    }

    public virtual IEdw.IEdw_Options GetOptions()
    {
        // Unlike the managers and recent-document list, a new options object is returned on every
        // call and nothing is cached.
        return new Edw_Options();
    }

    public virtual IEdw.IEdw_RecentDocs GetRecentDocs()
    {
        // Created on first request and shared afterwards, so files added through one caller are
        // seen by every later caller.
        if (mRecentDocs == null)
        {
            mRecentDocs = new Edw_RecentDocs();
        }

        return mRecentDocs;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool IsProfessionalVersion()
    {
        bool result = EmodelApplication_IsProfessionalVersion(mApp);
        GC.KeepAlive(this);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool IsSolidworksEDU()
    {
        bool result = EmodelApplication_IsSolidworksEDU(mApp);
        GC.KeepAlive(this);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool IsSolidworksSDK()
    {
        bool result = EmodelApplication_IsSolidworksSDK(mApp);
        GC.KeepAlive(this);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool IsSolidworksSE()
    {
        bool result = EmodelApplication_IsSolidworksSE(mApp);
        GC.KeepAlive(this);
        return result;
    }

    public virtual unsafe IntPtr GetCOMHandleToApp()
    {
        IntPtr result = new IntPtr(EmodelApplication_GetCOMHandleToApp(mApp));
        GC.KeepAlive(this);
        return result;
    }

    public virtual unsafe IntPtr GetRssFeedTotalLines()
    {
        if (mApp == null)
        {
            // With no application attached, -1 is returned in place of a line count.
            IntPtr result = new IntPtr(-1);
            GC.KeepAlive(this);
            return result;
        }

        IntPtr result2 = new IntPtr(EmodelApplication_GetRssFeedTotalLines(mApp));
        GC.KeepAlive(this);
        return result2;
    }

    public virtual unsafe void OnRssNewsButtonClick()
    {
        if (mApp != null)
        {
            EmodelApplication_OnRssNewsButtonClick(mApp);
        }

        GC.KeepAlive(this);
    }

    public virtual unsafe void OnRssLinkClick(int iWhichOne)
    {
        if (mApp != null)
        {
            EmodelApplication_OnRssLinkClick(mApp, iWhichOne);
        }

        GC.KeepAlive(this);
    }


    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool IsRssFeedInitialized()
    {
        if (mApp == null)
        {
            // With no application, the feed counts as not initialized and no native call is made.
            return false;
        }

        bool result = EmodelApplication_IsRssFeedInitialized(mApp);
        GC.KeepAlive(this);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool InitializeRssFeed()
    {
        if (mApp == null)
        {
            return false;
        }

        bool result = EmodelApplication_InitializeRssFeed(mApp);
        GC.KeepAlive(this);
        return result;
    }

    public virtual IEdw.IEdw_OptionsMgr GetOptionsMgr()
    {
        if (mOptionsMgr == null)
        {
            mOptionsMgr = new Edw_OptionsMgr();
        }

        return mOptionsMgr;
    }

    public virtual IEdw.IEdw_DialogMgr GetDialogMgr()
    {
        if (mDialogMgr == null)
        {
            mDialogMgr = new Edw_DialogMgr();
        }

        return mDialogMgr;
    }

    public virtual unsafe void LaunchSegmentBrowser(IntPtr hWndParent)
    {
        // Each launch creates a new manager and overwrites the stored pointer, so Refresh and
        // FitWindow act on the most recently launched browser.
        sbMgr = EmodelApplication_CreateSegmentBrowserMgr(0L);
        // The managed handle is handed to native code as the raw window pointer it wraps.
        HWND__* hWnd = (HWND__*)hWndParent.ToPointer();
        EmodelApplication_LaunchSegmentBrowser(sbMgr, hWnd);
        GC.KeepAlive(this);
    }

    public virtual unsafe void Refresh()
    {
        EmodelApplication_SegmentBrowserMgr_Refresh(sbMgr);
        GC.KeepAlive(this);
    }

    public virtual unsafe void FitWindow(IntPtr hWndParent)
    {
        HWND__* hWnd = (HWND__*)hWndParent.ToPointer();
        EmodelApplication_SegmentBrowserMgr_FitWindow(sbMgr, hWnd);
        GC.KeepAlive(this);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool IsRenderSystemSupported()
    {
        // Constant answer; no native query is made.
        return true;
    }

    public virtual string GetVersion()
    {
        return "2026";
    }

    public virtual ValueType GetVersionNumber()
    {
        // Fixed value 34, boxed as an IntPtr; it is not read from the native application.
        IntPtr result = new IntPtr(2 * 17);
        GC.KeepAlive(this);
        return result;
    }

    public virtual unsafe void SetReadOnly([MarshalAs(UnmanagedType.U1)] bool bVal)
    {
        if (mApp != null)
        {
            EmodelApplication_SetReadOnly(mApp, bVal);
        }

        GC.KeepAlive(this);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool GetReadOnly()
    {
        // Stays false when no application is attached, so the native getter is skipped.
        bool result = false;
        if (mApp != null)
        {
            result = EmodelApplication_GetReadOnly(mApp);
        }

        GC.KeepAlive(this);
        return result;
    }


}
