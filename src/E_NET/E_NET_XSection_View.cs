/*
 * Wraps a native view data block and publishes two parameterless notifications, activation and
 * position changes. Any caller can fire them through the public Raise_ methods, and subclasses can
 * use the protected raise_ ones. Handler changes are serialized on the instance. Dispose destroys
 * the native block once.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace E_NET;

public class E_NET_XSection_View : IDisposable
{
	public delegate void ActivationChanged();

	public delegate void PositionChanged();

	private ActivationChanged mOnActivationChanged;

	private PositionChanged mOnPositionChanged;

	private unsafe E_NET_XSection_View_Data* mData;

	public event ActivationChanged OnActivationChanged
	{
		// Synchronized locks on this instance, so two threads adding or removing handlers at the
		// same moment cannot lose each other's change to the delegate chain.
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mOnActivationChanged = (ActivationChanged)Delegate.Combine((Delegate)mOnActivationChanged, (Delegate)value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mOnActivationChanged = (ActivationChanged)Delegate.Remove((Delegate)mOnActivationChanged, (Delegate)value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected void raise_OnActivationChanged()
	{
		// Reading the field into a local first means a handler removed on another thread after the
		// null check cannot leave a null to invoke.
		ActivationChanged activationChanged = mOnActivationChanged;
		if (activationChanged != null)
		{
			activationChanged();
		}
	}

	/// <summary>
	/// Same body as the protected raiser, but callable from code outside the class hierarchy.
	/// </summary>
	public void Raise_OnActivationChanged()
	{
		ActivationChanged activationChanged = mOnActivationChanged;
		if (activationChanged != null)
		{
			activationChanged();
		}
	}

	public event PositionChanged OnPositionChanged
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mOnPositionChanged = (PositionChanged)Delegate.Combine((Delegate)mOnPositionChanged, (Delegate)value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mOnPositionChanged = (PositionChanged)Delegate.Remove((Delegate)mOnPositionChanged, (Delegate)value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected void raise_OnPositionChanged()
	{
		PositionChanged positionChanged = mOnPositionChanged;
		if (positionChanged != null)
		{
			positionChanged();
		}
	}

	public void Raise_OnPositionChanged()
	{
		PositionChanged positionChanged = mOnPositionChanged;
		if (positionChanged != null)
		{
			positionChanged();
		}
	}

	private unsafe void ReleaseData()
	{
		// The pointer is set to null after it is destroyed, so a second Dispose skips the native
		// call.
		if (mData != null)
		{
			Module1.DestroyXSectionViewData(mData, 1u);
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
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}
