using System;
using System.Collections.Generic;

partial class Edw_ConfigMgr
{
	/// <summary>
	/// Hands each engine event to the event it raises here.
	/// </summary>
	public virtual unsafe void Receive(Event* inEvent, int inAdministrateHandler)
	{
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
			if (preview != null)
			{
				mConfigImageList.Add(System.Drawing.Image.FromFile(Module1.ConvertNativeString(preview)));
			}
		}
		System.GC.KeepAlive(this);
	}
}
