using IEdw;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Edw_DisplayStateMgr : IEdw_DisplayStateMgr, Edw_Subscriber, Edw_Disconnect
{
	private bool mIsDisconnected;

	private IEdw_DisplayStateMgr.ActiveDisplayStateChanged mActiveDisplayStateChanged;

	public Edw_EventSubscriberManager mSubscriberManager;

	/// <summary>
	/// Raw pointer to the native display-state UI of one configuration; this wrapper does not free
	/// it, so the configuration must outlive the manager.
	/// </summary>
	private unsafe EModelViewOwn.EScnDisplayStateUI* mDoc;

	private List<IEdw_DisplayState> mDisplayStateList;

	public unsafe Edw_DisplayStateMgr(EModelViewOwn.EScnDisplayStateUI* doc)
	{
		mDoc = doc;
		// The subscriber manager is built with this object as its owner before the native side is
		// initialised on its handle.
		mSubscriberManager = new Edw_EventSubscriberManager(this);
		Module1.InitSubscriberManager(mSubscriberManager.SubscriberManager);
		mIsDisconnected = false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual bool IsDisconnected()
	{
		return mIsDisconnected;
	}

	public virtual unsafe void Disconnect()
	{
		// The flag is set before unsubscribing so IsDisconnected reports true even while
		// UnsubscribeAll is still running.
		mIsDisconnected = true;
		Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
		// Keeps this object reachable until the native unsubscribe returns, so the subscriber
		// manager it owns cannot be collected mid-call.
		GC.KeepAlive(this);
	}

	public virtual List<IEdw_DisplayState> DisplayStates
	{
		get
		{
			// The list is rebuilt on every read, so callers get fresh state but should not hold
			// the returned list across changes.
			PopulateDisplayStatesList();
			return mDisplayStateList;
		}
	}

	public virtual unsafe bool LinkToConfigs
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			// Asks the scene manager's link whether display states follow configurations, rather
			// than any single display state.
			bool result = Module1.IsLinkedToConfiguration(Module1.GetScnManagerLink(Module1.GetScnManager(mDoc)));
			GC.KeepAlive(this);
			return result;
		}
	}

	/// <summary>
	/// ID must be a value earlier returned by Edw_DisplayState.ID; any other number is cast
	/// straight to a native pointer.
	/// </summary>
	public virtual unsafe IEdw_DisplayState WrapID(long ID)
	{
		return new Edw_DisplayState((EScnDisplayState*)ID);
	}

	public virtual event IEdw_DisplayStateMgr.ActiveDisplayStateChanged OnActiveDisplayStateChanged
	{
		// Synchronized locks on this instance, so concurrent add and remove calls cannot lose a
		// handler.
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mActiveDisplayStateChanged = (IEdw_DisplayStateMgr.ActiveDisplayStateChanged)Delegate.Combine(mActiveDisplayStateChanged, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mActiveDisplayStateChanged = (IEdw_DisplayStateMgr.ActiveDisplayStateChanged)Delegate.Remove(mActiveDisplayStateChanged, value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected virtual void raise_OnActiveDisplayStateChanged()
	{
		// Copying the delegate first means a handler removed on another thread during the raise
		// cannot null it between the check and the call.
		IEdw_DisplayStateMgr.ActiveDisplayStateChanged onActiveDisplayStateChanged = mActiveDisplayStateChanged;
		if (onActiveDisplayStateChanged != null)
		{
			onActiveDisplayStateChanged();
		}
	}

	/// <summary>
	/// Hands each engine event to the event it raises here.
	/// </summary>
	public virtual unsafe void Receive(Event* inEvent, int inAdministrateHandler)
	{
		if (!inEvent->IsFor(mDoc))
			return;
		switch (inEvent->Name)
		{
		case "ActiveDisplayStateChanged":
			raise_OnActiveDisplayStateChanged();
			break;
		}
	}

	/// <summary>
	/// Refills the list with the configuration's display states, in the engine's order. The engine
	/// copies them into a vector of this method's own, which is cleared at the end.
	/// </summary>
	private unsafe void PopulateDisplayStatesList()
	{
		if (mDisplayStateList == null)
			mDisplayStateList = new List<IEdw_DisplayState>();
		mDisplayStateList.Clear();
		StlInternals.DisplayStateVector displayStates = default;
		Module1.GetDisplayStates(mDoc, &displayStates);
		ulong count = (ulong)((((long*)&displayStates)[1] - ((long*)&displayStates)[0]) / 8L);
		for (ulong i = 0UL; i < count; i++)
		{
			mDisplayStateList.Add(new Edw_DisplayState(*Module1.DisplayStateAt(&displayStates, i)));
		}
		Module1.ClearDisplayStates(&displayStates);
		GC.KeepAlive(this);
	}
}
