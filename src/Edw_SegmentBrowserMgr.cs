/*
 * Forwards launch and permission queries to the native segment-browser manager of one document.
 * Unlike the markup and stamp managers, the constructor calls SubscribeAll, yet Receive ignores
 * every event; Disconnect drops those subscriptions. The launched flag is static, so all instances
 * share it, and it stays true once any instance launches.
 */
using IEdw;
using System;
using System.Runtime.InteropServices;

internal class Edw_SegmentBrowserMgr : IEdw_SegmentBrowserMgr, Edw_Subscriber, Edw_Disconnect, IDisposable
{
	private bool mIsDisconnected;

	public Edw_EventSubscriberManager mSubscriberManager;

	private unsafe EDocument* mDoc;

	private static bool bIsLaunched;

	static Edw_SegmentBrowserMgr()
	{
		bIsLaunched = false;
	}

	public unsafe Edw_SegmentBrowserMgr(EDocument* doc)
	{
		mDoc = doc;
		mSubscriberManager = new Edw_EventSubscriberManager(this);
		Module1.SubscribeAll(mSubscriberManager.SubscriberManager);
	}

	private void DisposeInternal()
	{
	}

	public virtual unsafe void Receive(Event* inEvent, int inAdministrateHandler)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual bool IsDisconnected()
	{
		return mIsDisconnected;
	}

	public virtual unsafe void Disconnect()
	{
		mIsDisconnected = true;
		Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
		GC.KeepAlive(this);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual unsafe bool IsAllowed()
	{
		bool isAllowed = Module1.SegmentBrowserMgr_IsAllowed(Module1.GetSegmentBrowserMgr(mDoc));
		GC.KeepAlive(this);
		return isAllowed;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual bool IsLaunched()
	{
		return bIsLaunched;
	}

	public virtual unsafe void OnLaunch()
	{
		ESegmentBrowser_Mgr* segmentBrowserManagerXP = Module1.GetSegmentBrowserMgr(mDoc);
		// Set before the native launch call, so IsLaunched reports true even if that call throws.
		bIsLaunched = true;
		Module1.SegmentBrowserMgr_OnLaunch(segmentBrowserManagerXP, 0L);
		GC.KeepAlive(this);
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			DisposeInternal();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}
