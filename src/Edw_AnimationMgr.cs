/*
 * Turns engine events for one document into managed events. The constructor registers a subscriber
 * manager with Module1. Receive then filters each event by document and by name, and raises
 * OnAnimationCompleted or OnAnimationStarted. Disconnect marks the object and unsubscribes
 * everything registered through that manager. Loop type and speed keep their constructor values
 * here, and only the active animation name can be set.
 */
using System;
using System.Collections.Generic;
using IEdw;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

class Edw_AnimationMgr : IEdw.IEdw_AnimationMgr, Edw_Subscriber, Edw_Disconnect, IDisposable
{
	public Edw_EventSubscriberManager mSubscriberManager;
	private bool mIsDisconnected;

	private IEdw.IEdw_AnimationMgr.AnimationCompleteDelegate OnAnimationCompletedEvent;
	private IEdw.IEdw_AnimationMgr.AnimationStartDelegate OnAnimationStartedEvent;

	private unsafe EDocument* mDoc;
	private System.Int32 mLoopType;
	private float mSpeed;
	private string mActiveAnimationName;
	private float mLastStopTime;
	public unsafe Edw_AnimationMgr(EDocument* doc)
	{
		mDoc = doc;
		mLoopType = 0;
		mSpeed = 1f;
		mLastStopTime = 0f;
		// The manager is given this object, and its SubscriberManager is the handle that both
		// Subscribe here and UnsubscribeAll in Disconnect use.
		mSubscriberManager = new Edw_EventSubscriberManager(this);
		Module1.Subscribe(mSubscriberManager.SubscriberManager);
		mIsDisconnected = false;
	}
	private void Destroy()
	{
	}
	/// <summary>
	/// Hands each engine event to the event it raises here.
	/// </summary>
	public virtual unsafe void Receive(Event* inEvent, System.Int32 inAdministrateHandler)
	{
		// Events for any other document are dropped, and names other than the two matched below
		// fall through the switch without effect.
		if (!inEvent->IsFor(mDoc))
			return;
		switch (inEvent->Name)
		{
		case "AnimationCompleted":
			raise_OnAnimationCompleted();
			break;
		case "AnimationStarted":
			raise_OnAnimationStarted();
			break;
		}
	}
	public virtual bool IsDisconnected()
	{
		return mIsDisconnected;
	}
	public virtual unsafe void Disconnect()
	{
		// The flag is set before unsubscribing, so IsDisconnected already reports true while
		// UnsubscribeAll runs; nothing here sets it back to false.
		mIsDisconnected = true;
		Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
		System.GC.KeepAlive(this);
	}
	public virtual string ActiveAnimationName
	{
		get
		{
			return mActiveAnimationName;
		}
		set
		{
			// A null or empty name is ignored and the previous name is kept; before the first
			// valid set, the getter returns null.
			if (!String.IsNullOrEmpty(value))
			{
				mActiveAnimationName = value;
			}
		}
	}
	public virtual System.Int32 LoopType
	{
		get
		{
			return mLoopType;
		}
	}
	public virtual System.Single Speed
	{
		get
		{
			return mSpeed;
		}
	}
	public virtual event IEdw.IEdw_AnimationMgr.AnimationCompleteDelegate OnAnimationCompleted
	{
		// Synchronized on an instance accessor locks this object, so concurrent add and remove
		// calls cannot lose each other's combine.
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			OnAnimationCompletedEvent = (IEdw.IEdw_AnimationMgr.AnimationCompleteDelegate)System.Delegate.Combine(OnAnimationCompletedEvent, value);
			System.GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			OnAnimationCompletedEvent = (IEdw.IEdw_AnimationMgr.AnimationCompleteDelegate)System.Delegate.Remove(OnAnimationCompletedEvent, value);
			System.GC.KeepAlive(this);
		}
	}
	[System.Runtime.CompilerServices.SpecialName]
	protected virtual void raise_OnAnimationCompleted()
	{
		// The delegate is copied to a local before the null check, so a handler removed on another
		// thread between the check and the call cannot cause a null invocation.
		IEdw.IEdw_AnimationMgr.AnimationCompleteDelegate OnAnimationCompletedLocalRef = OnAnimationCompletedEvent;
		if (OnAnimationCompletedLocalRef != null)
		{
			OnAnimationCompletedLocalRef();
		}
	}
	public virtual event IEdw.IEdw_AnimationMgr.AnimationStartDelegate OnAnimationStarted
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			OnAnimationStartedEvent = (IEdw.IEdw_AnimationMgr.AnimationStartDelegate)System.Delegate.Combine(OnAnimationStartedEvent, value);
			System.GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			OnAnimationStartedEvent = (IEdw.IEdw_AnimationMgr.AnimationStartDelegate)System.Delegate.Remove(OnAnimationStartedEvent, value);
			System.GC.KeepAlive(this);
		}
	}
	[System.Runtime.CompilerServices.SpecialName]
	protected virtual void raise_OnAnimationStarted()
	{
		IEdw.IEdw_AnimationMgr.AnimationStartDelegate OnAnimationStartedLocalRef = OnAnimationStartedEvent;
		if (OnAnimationStartedLocalRef != null)
		{
			OnAnimationStartedLocalRef();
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
