using System;
using System.Collections.Generic;

internal partial class Edw_AnnotationMgr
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
		case "Toggle2DModel":
			raise_OnToggle2DModel();
			break;
		}
	}

	/// <summary>
	/// Refills the list with one row per annotation view of the document and of its components, in
	/// the engine's order.
	/// </summary>
	private unsafe void PopulateAnnotationList()
	{
		if (m_AnnotationList == null)
			m_AnnotationList = new List<structInteropAnnotTreeViewData>();
		m_AnnotationList.Clear();
		int count = Module1.GetAnnotViewCount(Module1.EDocument_GetScene(mDoc));
		for (int i = 0; i < count; i++)
		{
			structInteropAnnotTreeViewData annotation = new structInteropAnnotTreeViewData();
			annotation.m_CompPath = Module1.GetAnnotViewCompPath(Module1.EDocument_GetScene(mDoc), i);
			annotation.m_AnnotID = Module1.GetAnnotViewID(Module1.EDocument_GetScene(mDoc), i);
			annotation.m_IsChecked = Module1.IsAnnotViewChecked(Module1.EDocument_GetScene(mDoc), i);
			annotation.m_AnnotViewName = Module1.GetAnnotViewName(Module1.EDocument_GetScene(mDoc), i);
			m_AnnotationList.Add(annotation);
		}
		GC.KeepAlive(this);
	}
}
