using System;
using System.Collections.Generic;

internal partial class Edw_3DViewsMgr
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
		case "DragEnd":
			raise_OnDragEnd();
			break;
		case "ExplodeSelection":
			raise_ExplodeSelection((string)inEvent->Arg);
			break;
		case "MBVSelection":
			raise_MBVSelection((string)inEvent->Arg);
			break;
		case "SectionSelection":
			raise_SectionSelection((bool)inEvent->Arg);
			break;
		}
	}

	/// <summary>
	/// Refills the list with the names of the document's 3D views, in the engine's order.
	/// </summary>
	private unsafe void Populate3DViewsList()
	{
		if (m_3dViewsList == null)
			m_3dViewsList = new List<string>();
		m_3dViewsList.Clear();
		int count = Module1.Get3DViewCount(Module1.EDocument_GetScene(mDoc));
		for (int i = 0; i < count; i++)
		{
			m_3dViewsList.Add(Module1.Get3DViewName(Module1.EDocument_GetScene(mDoc), i));
		}
		GC.KeepAlive(this);
	}
}
