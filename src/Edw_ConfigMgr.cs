/*
 * Lists a document's configurations and their preview images, and relays the engine's
 * ActiveConfigChanged event. Configs and ConfigImages rebuild their cached lists from the document
 * on each read, and WrapID turns a number back into a configuration wrapper. The constructor
 * subscribes through Module1, Receive filters by document, and Disconnect sets the flag and drops
 * the subscriptions.
 */
using System;
using System.Collections.Generic;
using IEdw;
using System.Runtime.CompilerServices;

partial class Edw_ConfigMgr : IEdw.IEdw_ConfigMgr, Edw_Subscriber, Edw_Disconnect
{
	public Edw_EventSubscriberManager mSubscriberManager;
	private bool mIsDisconnected;

	private IEdw.IEdw_ConfigMgr.ActiveConfigChanged OnActiveConfigChangedEvent;

	private unsafe EDocument* mDoc;
	/// <summary>
	/// Both lists are reused across reads: a list returned earlier is cleared and refilled by the
	/// next read of its property.
	/// </summary>
	private System.Collections.Generic.List<IEdw.IEdw_Config> mConfigList;
	private System.Collections.Generic.List<System.Drawing.Image> mConfigImageList;
	public unsafe Edw_ConfigMgr(EDocument* doc)
	{
		mDoc = doc;
		mSubscriberManager = new Edw_EventSubscriberManager(this);
		Module1.Subscribe(mSubscriberManager.SubscriberManager);
		mIsDisconnected = false;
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
	public virtual System.Collections.Generic.List<IEdw.IEdw_Config> Configs
	{
		get
		{
			PopulateConfigsList();
			return mConfigList;
		}
	}
	public virtual System.Collections.Generic.List<System.Drawing.Image> ConfigImages
	{
		get
		{
			PopulateConfigImagessList();
			return mConfigImageList;
		}
	}
	public virtual unsafe IEdw.IEdw_Config WrapID(long ID)
	{
		// The number is cast straight to a native configuration pointer, so it must hold one; no
		// check is made.
		return new Edw_Config((EScnConfig*)ID);
	}
	public virtual unsafe void UnsetConditionsForAllAnnotations()
	{
		Module1.EDrw_Doc_UnsetConditionsForAllAnnotations(Module1.GetEDrwDocument(mDoc));
		System.GC.KeepAlive(this);
	}
	public virtual unsafe bool IsConfigAllowed()
	{
		System.Boolean ReturnValue = Module1.EDrw_Doc_IsConfigAllowed(Module1.GetEDocument(mDoc));
		System.GC.KeepAlive(this);
		return ReturnValue;
	}
	public virtual event IEdw.IEdw_ConfigMgr.ActiveConfigChanged OnActiveConfigChanged
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			OnActiveConfigChangedEvent = (IEdw.IEdw_ConfigMgr.ActiveConfigChanged)System.Delegate.Combine(OnActiveConfigChangedEvent, value);
			System.GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			OnActiveConfigChangedEvent = (IEdw.IEdw_ConfigMgr.ActiveConfigChanged)System.Delegate.Remove(OnActiveConfigChangedEvent, value);
			System.GC.KeepAlive(this);
		}
	}
	[System.Runtime.CompilerServices.SpecialName]
	protected virtual void raise_OnActiveConfigChanged()
	{
		IEdw.IEdw_ConfigMgr.ActiveConfigChanged OnActiveConfigChangedLocalRef = OnActiveConfigChangedEvent;
		if (OnActiveConfigChangedLocalRef != null)
		{
			OnActiveConfigChangedLocalRef();
		}
	}

	/// <summary>
	/// Hands each engine event to the event it raises here.
	/// </summary>
	public virtual unsafe void Receive(Event* inEvent, int inAdministrateHandler)
	{
		// Events for another document are dropped, and other names are ignored.
		if (!inEvent->IsFor(mDoc))
			return;
		switch (inEvent->Name)
		{
		case "ActiveConfigChanged":
			raise_OnActiveConfigChanged();
			break;
		}
	}

	/// <summary>
	/// Refills the list with the document's configurations, in the model's order.
	/// </summary>
	private unsafe void PopulateConfigsList()
	{
		if (mConfigList == null)
			mConfigList = new System.Collections.Generic.List<IEdw.IEdw_Config>();
		mConfigList.Clear();
		StlInternals.ConfigVector* configs = Module1.EDrw_Doc_GetConfigs(Module1.GetEDocument(mDoc));
		// The vector's first two 64-bit words are treated as the start and end of an array of
		// 8-byte entries, so their byte gap divided by 8 is the count. For example, words 0x1000
		// and 0x1018 give 24 / 8 = 3.
		ulong count = (ulong)((((long*)configs)[1] - ((long*)configs)[0]) / 8L);
		for (ulong i = 0UL; i < count; i++)
		{
			mConfigList.Add(new Edw_Config(*Module1.ConfigAt(configs, i)));
		}
		System.GC.KeepAlive(this);
	}

	/// <summary>
	/// Refills the list with one image for each configuration that has a preview, in the model's
	/// order; a configuration without one adds nothing. The images are read from the preview files
	/// the engine names.
	/// </summary>
	private unsafe void PopulateConfigImagessList()
	{
		if (mConfigImageList == null)
			mConfigImageList = new System.Collections.Generic.List<System.Drawing.Image>();
		mConfigImageList.Clear();
		StlInternals.ConfigVector* configs = Module1.EDrw_Doc_GetConfigs(Module1.GetEDocument(mDoc));
		ulong count = (ulong)((((long*)configs)[1] - ((long*)configs)[0]) / 8L);
		for (ulong i = 0UL; i < count; i++)
		{
			EString* preview = Module1.EDrw_Doc_GetConfigPreviewFile(Module1.GetEDocument(mDoc), *Module1.ConfigAt(configs, i));
			// Skipped configurations leave no gap, so positions in ConfigImages need not line up
			// with positions in Configs.
			if (preview != null)
			{
				// Image.FromFile keeps the file open until the image is disposed, and throws if
				// the file is missing or is not a valid image.
				mConfigImageList.Add(System.Drawing.Image.FromFile(Module1.ConvertNativeString(preview)));
			}
		}
		System.GC.KeepAlive(this);
	}
}
