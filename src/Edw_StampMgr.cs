/*
 * Passes stamp requests for one document to its native stamp manager, and lets Disconnect drop the
 * subscriptions made through the subscriber manager. Receive is empty, so engine events have no
 * effect here, and disposing releases nothing.
 */
using IEdw;
using System;
using System.Runtime.InteropServices;

internal class Edw_StampMgr : IEdw_StampMgr, Edw_Subscriber, Edw_Disconnect, IDisposable
{
	/// <summary>
	/// The constructor never assigns it, so it starts as the field default, false. Only Disconnect
	/// sets it.
	/// </summary>
	private bool mIsDisconnected;

	public Edw_EventSubscriberManager mSubscriberManager;

	private unsafe EDocument* mDoc;

	public unsafe Edw_StampMgr(EDocument* doc)
	{
		mDoc = doc;
		mSubscriberManager = new Edw_EventSubscriberManager(this);
		Module1.InitSubscriberManager(mSubscriberManager.SubscriberManager);
		GC.KeepAlive(this);
	}

	private void DisposeInternal()
	{
	}

	public virtual unsafe void Receive(Event* inEvent, int inAdministrateHandler)
	{
	}

	/// <summary>
	/// Places the stamp image read from filename in the document.
	/// </summary>
	public virtual unsafe void OnStamp(string filename)
	{
		Module1.StampMgr_OnStamp(Module1.GetStampMgr(mDoc), filename);
		GC.KeepAlive(this);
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
