/*
 * Wraps the 3D pointer tool of one native view for managed callers. The constructor registers a
 * subscriber manager through Module1, and that manager's events reach Receive, which turns only
 * this view's Activated event into OnActivated. Disconnect sets the flag and removes the manager's
 * subscriptions. Active and Allowed ask the engine on every access and cache nothing.
 */
using System;
using System.Collections.Generic;
using IEdw;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

class Edw_3DPointerMgr : IEdw.IEdw_3DPointerMgr, Edw_Subscriber, Edw_Disconnect, IDisposable
{
	public Edw_EventSubscriberManager mSubscriberManager;
	private bool mIsDisconnected;

	private IEdw.IEdw_3DPointerMgr.Activated OnActivatedEvent;

	private unsafe EView* mView;
	public unsafe Edw_3DPointerMgr(EView* view)
	{
		mView = view;
		mSubscriberManager = new Edw_EventSubscriberManager(this);
		Module1.Subscribe(mSubscriberManager.SubscriberManager);
		System.GC.KeepAlive(this);
	}
	private void Destroy()
	{
	}
	/// <summary>
	/// Hands the engine's report that this view's 3D pointer was activated to OnActivated.
	/// </summary>
	public virtual unsafe void Receive(Event* inEvent, System.Int32 inAdministrateHandler)
	{
		// Events that name another view are dropped, so each wrapper reacts only to its own view.
		if (!inEvent->IsFor(mView))
			return;
		switch (inEvent->Name)
		{
		case "Activated":
			raise_OnActivated();
			break;
		}
	}
	public virtual bool IsDisconnected()
	{
		return mIsDisconnected;
	}
	public virtual unsafe void Disconnect()
	{
		mIsDisconnected = true;
		Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
		System.GC.KeepAlive(this);
	}
	public virtual unsafe bool Active
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			// The pointer manager is looked up from the view on every read and write.
			bool ReturnValue = Module1.EHw_3DPointerMgr_IsActive(Module1.EHw_View_Get3DPointerMgr(mView));
			System.GC.KeepAlive(this);
			return ReturnValue;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			Module1.EHw_3DPointerMgr_SetActive(Module1.EHw_View_Get3DPointerMgr(mView), value);
			System.GC.KeepAlive(this);
		}
	}
	public virtual unsafe bool Allowed
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			HoopsView* hView = Module1.EHw_View_GetHoopsView(mView);
			// With no inner view pointer the answer is false and the engine is not asked;
			// otherwise the view's 3D pointer setting and the interaction check must both be true.
			if (hView != null)
			{
				var result = Module1.EHw_View_GetIs3DPointerAllowed(hView) && Module1.EHw_3DPointerMgr_IsInteractionAllowed(hView);
				System.GC.KeepAlive(this);
				return result;
			}
			System.GC.KeepAlive(this);
			return false;
		}
	}
	public virtual event IEdw.IEdw_3DPointerMgr.Activated OnActivated
	{
		// Synchronized locks the instance, so concurrent add and remove calls cannot lose a
		// handler.
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			OnActivatedEvent = (IEdw.IEdw_3DPointerMgr.Activated)System.Delegate.Combine(OnActivatedEvent, value);
			System.GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			OnActivatedEvent = (IEdw.IEdw_3DPointerMgr.Activated)System.Delegate.Remove(OnActivatedEvent, value);
			System.GC.KeepAlive(this);
		}
	}
	[System.Runtime.CompilerServices.SpecialName]
	protected virtual void raise_OnActivated()
	{
		// Copying the field into a local first means a handler removed on another thread between
		// the null check and the call cannot cause a null invocation.
		IEdw.IEdw_3DPointerMgr.Activated OnActivatedLocalRef = OnActivatedEvent;
		if (OnActivatedLocalRef != null)
		{
			OnActivatedLocalRef();
		}
	}
	protected virtual void Dispose(System.Boolean disposing)
	{
	}
	public void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
		System.GC.KeepAlive(this);
	}
}
