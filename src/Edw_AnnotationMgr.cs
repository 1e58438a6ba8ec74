/*
 * Reads a document's annotation views once, at construction, into rows that each hold a component
 * path, a view ID, a checked state and a name. Views groups the rows without a component path by
 * ID, and CompAnnotViews does the same for one component path. GetCurrentAnnotID asks the scene
 * directly. Receive turns this document's DragEnd and Toggle2DModel events into managed events.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Rows with an empty or null m_CompPath are the ones Views reports; CompAnnotViews finds the
/// others by their exact path.
/// </summary>
internal class structInteropAnnotTreeViewData
{
	public string m_CompPath;

	public int m_AnnotID;

	public bool m_IsChecked;

	public string m_AnnotViewName;
}

internal partial class Edw_AnnotationMgr : IEdw.IEdw_AnnotationMgr, Edw_Subscriber, Edw_Disconnect
{
	public Edw_EventSubscriberManager mSubscriberManager;

	private bool mIsDisconnected;

	private IEdw.IEdw_AnnotationMgr.DragEndDelegate mOnDragEnd;

	private IEdw.IEdw_AnnotationMgr.Toggle2dModelDelegate mOnToggle2DModel;

	private unsafe EDocument* mDoc;

	private List<structInteropAnnotTreeViewData> m_AnnotationList;

	private Dictionary<int, Dictionary<string, bool>> m_CompAnnotationList;

	public unsafe Edw_AnnotationMgr(EDocument* doc)
	{
		mDoc = doc;
		mSubscriberManager = new Edw_EventSubscriberManager(this);
		Module1.SubscribeAll(mSubscriberManager.SubscriberManager);
		mIsDisconnected = false;
		// This is the only place the list is filled, so Views and CompAnnotViews report the
		// annotation views as they stood when the manager was built.
		PopulateAnnotationList();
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

	public virtual Dictionary<int, Dictionary<string, bool>> Views
	{
		get
		{
			// A new dictionary is built from the cached rows on each read, and each value holds
			// exactly one name with its checked state.
			Dictionary<int, Dictionary<string, bool>> views = new Dictionary<int, Dictionary<string, bool>>();
			foreach (structInteropAnnotTreeViewData annotation in m_AnnotationList)
			{
				if (string.IsNullOrEmpty(annotation.m_CompPath))
				{
					Dictionary<string, bool> view = new Dictionary<string, bool>
					{
						{ annotation.m_AnnotViewName, annotation.m_IsChecked }
					};
					// The first row for an ID wins: rows (3, "Front", true) then (3, "Back",
					// false) give {3: {"Front": true}}.
					if (!views.ContainsKey(annotation.m_AnnotID))
					{
						views.Add(annotation.m_AnnotID, view);
					}
				}
			}
			GC.KeepAlive(this);
			return views;
		}
	}

	public virtual unsafe int GetCurrentAnnotID()
	{
		int result = Module1.GetCurrentAnnotViewID(Module1.EDocument_GetScene(mDoc));
		GC.KeepAlive(this);
		return result;
	}

	public virtual Dictionary<int, Dictionary<string, bool>> CompAnnotViews(string f_AssemFullPath)
	{
		Dictionary<int, Dictionary<string, bool>> views = new Dictionary<int, Dictionary<string, bool>>();
		foreach (structInteropAnnotTreeViewData annotation in m_AnnotationList)
		{
			// Paths match ordinally, so case and every character count. Rows without a path are
			// skipped before the comparison, and a null argument throws NullReferenceException
			// once a row with a path is reached.
			if (!string.IsNullOrEmpty(annotation.m_CompPath) && f_AssemFullPath.Equals(annotation.m_CompPath, StringComparison.Ordinal))
			{
				Dictionary<string, bool> view = new Dictionary<string, bool>
				{
					{ annotation.m_AnnotViewName, annotation.m_IsChecked }
				};
				if (!views.ContainsKey(annotation.m_AnnotID))
				{
					views.Add(annotation.m_AnnotID, view);
				}
			}
		}
		GC.KeepAlive(this);
		return views;
	}

	public virtual event IEdw.IEdw_AnnotationMgr.DragEndDelegate OnDragEnd
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			// Synchronized locks the instance, so concurrent add and remove calls cannot drop each
			// other's handlers.
			mOnDragEnd = (IEdw.IEdw_AnnotationMgr.DragEndDelegate)Delegate.Combine(mOnDragEnd, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mOnDragEnd = (IEdw.IEdw_AnnotationMgr.DragEndDelegate)Delegate.Remove(mOnDragEnd, value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected virtual void raise_OnDragEnd()
	{
		IEdw.IEdw_AnnotationMgr.DragEndDelegate dragEndDelegate = mOnDragEnd;
		if (dragEndDelegate != null)
		{
			dragEndDelegate();
		}
	}

	public virtual event IEdw.IEdw_AnnotationMgr.Toggle2dModelDelegate OnToggle2DModel
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mOnToggle2DModel = (IEdw.IEdw_AnnotationMgr.Toggle2dModelDelegate)Delegate.Combine(mOnToggle2DModel, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mOnToggle2DModel = (IEdw.IEdw_AnnotationMgr.Toggle2dModelDelegate)Delegate.Remove(mOnToggle2DModel, value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected virtual void raise_OnToggle2DModel()
	{
		IEdw.IEdw_AnnotationMgr.Toggle2dModelDelegate toggle2dModelDelegate = mOnToggle2DModel;
		if (toggle2dModelDelegate != null)
		{
			toggle2dModelDelegate();
		}
	}

	/// <summary>
	/// Hands each engine event to the event it raises here.
	/// </summary>
	public virtual unsafe void Receive(Event* inEvent, int inAdministrateHandler)
	{
		if (!inEvent->IsFor(mDoc))
			return;
		// Events for another document are dropped, and other event names are ignored.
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
		// Each field is read by index from the scene, which is fetched again for every call; a
		// count of zero leaves the list empty.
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
