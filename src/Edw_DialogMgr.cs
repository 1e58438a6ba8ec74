/*
 * Subscribes to events through Module1 on construction and unsubscribes on Disconnect, recording
 * that through mIsDisconnected. Both calls pass the same SubscriberManager handle from
 * mSubscriberManager, so Disconnect releases the subscription the constructor made.
 */
using System;
using System.Runtime.InteropServices;

internal class Edw_DialogMgr : IEdw.IEdw_DialogMgr, Edw_Subscriber, Edw_Disconnect, IDisposable
{
	public Edw_EventSubscriberManager mSubscriberManager;

	private bool mIsDisconnected;

	private bool mFile_read_only;

	private bool mEnable_RealView;

	public unsafe Edw_DialogMgr()
	{
		mFile_read_only = false;
		mSubscriberManager = new Edw_EventSubscriberManager(this);
		Module1.SubscribeAll(mSubscriberManager.SubscriberManager);
		// Keeps this object reachable until the subscription call above has finished.
		GC.KeepAlive(this);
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

	public virtual bool IsOpenFileReadOnly
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return mFile_read_only;
		}
	}

	public virtual bool IsEnableRealView
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return mEnable_RealView;
		}
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
	}

	public void Dispose()
	{
		Dispose(true);
		// Skips finalization, since the object has already been disposed.
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}
