/*
 * Disposable holder of one native document data block, which it frees when disposed.
 */
using System;
using System.Runtime.InteropServices;

namespace E_NET;

public class E_NET_XSection_Doc : IDisposable
{
	private unsafe E_NET_XSection_Doc_Data* mData;

	private unsafe void ReleaseData()
	{
		// The pointer is null after the first release, so a repeat Dispose does nothing.
		if (mData != null)
		{
			Module1.FreeDocHandleSlot((msclr.DocHandleSlot*)mData);
			Module1.delete((void*)mData, 8uL);
			mData = null;
		}
		GC.KeepAlive(this);
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseData();
		}
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}
