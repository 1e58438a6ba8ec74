/*
 * Forwards markup commands and queries from managed callers to the native markup manager of one
 * document. That manager is fetched afresh from the document pointer on every call. Engine events
 * reach Receive, which drops events for other documents and turns three named events into the
 * selection, comment and refresh events. Vector results are copied into managed lists, and the
 * native vectors are cleared before returning. Disconnect drops the engine subscriptions, and
 * SetFilters copies a measure view's four pick flags into the native manager.
 */
using E_NET;
using IEdw;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal class Edw_MarkupMgr : IEdw_MarkupMgr, Edw_Subscriber, Edw_Disconnect, IDisposable
{
	/// <summary>
	/// Starts false in the constructor. Only Disconnect changes it, and nothing here sets it back.
	/// </summary>
	private bool mIsDisconnected;

	/// <summary>
	/// Not freed here. Every call dereferences it through GetMarkupMgr, so the document must
	/// outlive this manager.
	/// </summary>
	private unsafe EDocument* mDoc;

	private IEdw_MarkupMgr.SelectionChangedDelegate mSelectionChanged;

	private IEdw_MarkupMgr.CommentAddDeleteDelegate mAddDeleteComment;

	private IEdw_MarkupMgr.MarkUpRefreshUIDelegate mMarkUpChanged;

	public Edw_EventSubscriberManager mSubscriberManager;

	/// <summary>
	/// Holds the last view passed to SetFilters. It is kept only as a reference and is never
	/// disposed by this class.
	/// </summary>
	private E_NET_Measure_View mMeasureView;

	public unsafe Edw_MarkupMgr(EDocument* doc)
	{
		mDoc = doc;
		// Passes this object, an Edw_Subscriber, to the subscriber manager. Disconnect later
		// unsubscribes through the same manager.
		mSubscriberManager = new Edw_EventSubscriberManager(this);
		Module1.InitSubscriberManager(mSubscriberManager.SubscriberManager);
		mIsDisconnected = false;
		mMeasureView = null;
	}

	/// <summary>
	/// Empty, so disposing releases nothing: neither the document nor mMeasureView.
	/// </summary>
	private void DisposeInternal()
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual bool IsDisconnected()
	{
		return mIsDisconnected;
	}

	public virtual unsafe void Disconnect()
	{
		mIsDisconnected = true;
		// The managed event delegates stay attached. Only the subscriptions held by the subscriber
		// manager are dropped.
		Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
		GC.KeepAlive(this);
	}

	public virtual unsafe IEdw_Markup WrapID(long ID)
	{
		// The ID is cast straight back to a native markup pointer with no lookup, so it is valid
		// only if the ID is such an address.
		return new Edw_Markup((EMrk_Markup*)ID);
	}

	public virtual unsafe IEdw_Markup WrapKey(long ID)
	{
		// Unlike WrapID, this builds a new native markup in a fresh 664-byte block from the
		// document and the key, rather than reusing an existing object.
		EMrk_Markup* ptr = (EMrk_Markup*)Module1.@new(664uL);
		// Stays false only if ConstructMarkup throws. The finally block then frees the raw block,
		// and the exception still propagates.
		bool constructed = false;
		EMrk_Markup* mrk_MarkupPtr;
		try
		{
			// If the allocation came back null, construction is skipped and the wrapper receives a
			// null pointer.
			mrk_MarkupPtr = (ptr != null) ? Module1.ConstructMarkup(ptr, mDoc, ID) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)ptr, 664uL);
			}
		}
		// The wrapper takes the freshly built markup, and nothing in this class frees it later.
		Edw_Markup result = new Edw_Markup(mrk_MarkupPtr);
		GC.KeepAlive(this);
		return result;
	}

	/// <summary>
	/// Hands each engine event to its handler.
	/// </summary>
	public virtual unsafe void Receive(Event* inEvent, int inAdministrateHandler)
	{
		// Events for other documents are dropped before any name is compared.
		if (!inEvent->IsFor(mDoc))
			return;
		// Unknown names match no case and have no effect.
		switch (inEvent->Name)
		{
		case "EDWSelectionChanged":
			OnEDWSelectionChanged(inEvent);
			break;
		case "EDWDeleteComment":
			ONEDWDeleteComment(inEvent);
			break;
		case "EDWMarkUpRefreshUI":
			ONEDWMarkUpRefreshUI(inEvent);
			break;
		}
	}

	/// <summary>
	/// IDs of the markups that reply to no other, in the engine's order.
	/// </summary>
	public virtual unsafe List<long> GetRootMarkups()
	{
		List<long> list = new List<long>();
		StlInternals.MarkupVector markups = default;
		Module1.MarkupMgr_GetRootMarkups(Module1.GetMarkupMgr(mDoc), &markups);
		// The count is (end - begin) / 8, reading the vector's first two words as begin and end
		// pointers of 8-byte items. For example, a span of 24 bytes gives 3 markups.
		ulong count = (ulong)((((long*)&markups)[1] - *(long*)&markups) / 8L);
		for (ulong i = 0uL; i < count; i++)
		{
			list.Add((long)(*Module1.MarkupAt(&markups, i)));
		}
		// Cleared only after every element has been copied out as a long, so the returned list
		// holds values and no references into the vector.
		Module1.ClearMarkupNodes(&markups);
		GC.KeepAlive(this);
		return list;
	}

	public virtual unsafe bool Has_MarkUps
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			bool result = Module1.MarkupMgr_HasMarkups(Module1.GetMarkupMgr(mDoc));
			GC.KeepAlive(this);
			return result;
		}
	}

	/// <summary>
	/// Names of the reviewers whose markups the document holds, in the engine's order.
	/// </summary>
	public virtual unsafe List<string> Reviewers
	{
		get
		{
			List<string> list = new List<string>();
			StlInternals.StringVector names = default;
			Module1.MarkupMgr_GetReviewers(Module1.GetMarkupMgr(mDoc), &names);
			StlInternals.StringVectorCursor cursor = default;
			StlInternals.StringVectorCursor end = default;
			// The cursor starts at the vector's first word (begin) and the end marker at its
			// second word (end), both tied to the same container.
			Module1.InitStringCursor(&cursor, (EString*)(*(long*)&names), (StlInternals._Container_base0*)&names);
			Module1.InitStringCursor(&end, (EString*)((long*)&names)[1], (StlInternals._Container_base0*)&names);
			while (Module1.StringCursorNotEqual(&cursor, &end))
			{
				// Each native string is converted to a managed string here, before
				// ClearStringNodes releases the vector.
				list.Add(Module1.ConvertNativeString(Module1.StringCursorValue(&cursor)));
				Module1.AdvanceStringCursor(&cursor);
			}
			Module1.ClearStringNodes(&names);
			GC.KeepAlive(this);
			return list;
		}
	}

	public virtual unsafe bool Allowed
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			bool result = Module1.MarkupMgr_IsAllowed(Module1.GetMarkupMgr(mDoc));
			GC.KeepAlive(this);
			return result;
		}
	}

	public virtual unsafe long SelectedMarkupID
	{
		get
		{
			long result = Module1.MarkupMgr_GetSelectedMarkup(Module1.GetMarkupMgr(mDoc));
			GC.KeepAlive(this);
			return result;
		}
		set
		{
			// The value goes to the native manager unchecked. Selection events, if any, come back
			// through Receive rather than from this setter.
			Module1.MarkupMgr_SetSelectedMarkup(Module1.GetMarkupMgr(mDoc), value);
			GC.KeepAlive(this);
		}
	}

	public virtual unsafe void OnSaveMarkupFile()
	{
		Module1.MarkupMgr_OnSaveMarkupFile(Module1.GetMarkupMgr(mDoc));
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Writes the document's markups to the markup file named reviewName, which becomes the
	/// document's markup file.
	/// </summary>
	public virtual unsafe void OnSaveMarkup(string reviewName)
	{
		Module1.MarkupMgr_OnSaveMarkup(Module1.GetMarkupMgr(mDoc), reviewName);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Reads a markup file into the document; a file that cannot be read leaves the markups as
	/// they were.
	/// </summary>
	public virtual unsafe void LoadMarkupFile(string fileNameAndPath)
	{
		Module1.MarkupMgr_LoadMarkupFile(Module1.GetMarkupMgr(mDoc), fileNameAndPath);
		GC.KeepAlive(this);
	}

	public virtual unsafe void OnDimension()
	{
		// This and each parameterless On command below fetches the native manager and forwards the
		// request. The whole effect is native; nothing here records state or raises an event.
		Module1.MarkupMgr_OnDimension(Module1.GetMarkupMgr(mDoc));
		GC.KeepAlive(this);
	}

	public virtual unsafe void OnImage()
	{
		Module1.MarkupMgr_OnImage(Module1.GetMarkupMgr(mDoc));
		GC.KeepAlive(this);
	}

	public virtual unsafe void OnText()
	{
		Module1.MarkupMgr_OnText(Module1.GetMarkupMgr(mDoc));
		GC.KeepAlive(this);
	}

	public virtual unsafe void OnTextLeader()
	{
		Module1.MarkupMgr_OnTextLeader(Module1.GetMarkupMgr(mDoc));
		GC.KeepAlive(this);
	}

	public virtual unsafe void OnCloudLeader()
	{
		Module1.MarkupMgr_OnCloudLeader(Module1.GetMarkupMgr(mDoc));
		GC.KeepAlive(this);
	}

	public virtual unsafe void OnCloudText()
	{
		Module1.MarkupMgr_OnCloudText(Module1.GetMarkupMgr(mDoc));
		GC.KeepAlive(this);
	}

	public virtual unsafe void OnCloud()
	{
		Module1.MarkupMgr_OnCloud(Module1.GetMarkupMgr(mDoc));
		GC.KeepAlive(this);
	}

	public virtual unsafe void OnLine()
	{
		Module1.MarkupMgr_OnLine(Module1.GetMarkupMgr(mDoc));
		GC.KeepAlive(this);
	}

	public virtual unsafe void OnRectangle()
	{
		Module1.MarkupMgr_OnRectangle(Module1.GetMarkupMgr(mDoc));
		GC.KeepAlive(this);
	}

	public virtual unsafe void OnCircle()
	{
		Module1.MarkupMgr_OnCircle(Module1.GetMarkupMgr(mDoc));
		GC.KeepAlive(this);
	}

	public virtual unsafe void OnArc()
	{
		Module1.MarkupMgr_OnArc(Module1.GetMarkupMgr(mDoc));
		GC.KeepAlive(this);
	}

	public virtual unsafe void OnSpline()
	{
		Module1.MarkupMgr_OnSpline(Module1.GetMarkupMgr(mDoc));
		GC.KeepAlive(this);
	}

	public virtual unsafe void OnDrawInk()
	{
		Module1.MarkupMgr_OnDrawInk(Module1.GetMarkupMgr(mDoc));
		GC.KeepAlive(this);
	}

	public virtual unsafe void OnEraseInk()
	{
		Module1.MarkupMgr_OnEraseInk(Module1.GetMarkupMgr(mDoc));
		GC.KeepAlive(this);
	}

	public virtual unsafe void OnSelectInk()
	{
		Module1.MarkupMgr_OnSelectInk(Module1.GetMarkupMgr(mDoc));
		GC.KeepAlive(this);
	}

	public virtual unsafe void OnNew()
	{
		Module1.MarkupMgr_OnNew(Module1.GetMarkupMgr(mDoc));
		GC.KeepAlive(this);
	}

	public virtual unsafe long OnReply()
	{
		// The only command here that returns a value; the native long is handed back unchanged.
		long result = Module1.MarkupMgr_OnReply(Module1.GetMarkupMgr(mDoc));
		GC.KeepAlive(this);
		return result;
	}

	public virtual unsafe void OnDelete()
	{
		Module1.MarkupMgr_OnDelete(Module1.GetMarkupMgr(mDoc));
		GC.KeepAlive(this);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual unsafe bool HasValidSelection()
	{
		bool result = Module1.MarkupMgr_HasValidSelection(Module1.GetMarkupMgr(mDoc));
		GC.KeepAlive(this);
		return result;
	}

	public virtual unsafe void OnOptions()
	{
		Module1.MarkupMgr_OnOptions(Module1.GetMarkupMgr(mDoc));
		GC.KeepAlive(this);
	}

	public virtual unsafe void OnRename()
	{
		Module1.MarkupMgr_OnRename(Module1.GetMarkupMgr(mDoc));
		GC.KeepAlive(this);
	}

	public virtual unsafe void OnSwitchMarkUpUnits(int unitType, int degType)
	{
		// Both unit codes pass through as plain ints with no range check.
		Module1.MarkupMgr_OnSwitchMarkUpUnits(Module1.GetMarkupMgr(mDoc), unitType, degType);
		GC.KeepAlive(this);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual unsafe bool IsThisMyComment(long key)
	{
		bool result = Module1.MarkupMgr_IsThisMyComment(Module1.GetMarkupMgr(mDoc), key);
		GC.KeepAlive(this);
		return result;
	}

	public virtual event IEdw_MarkupMgr.SelectionChangedDelegate OnSelectionChanged
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mSelectionChanged = (IEdw_MarkupMgr.SelectionChangedDelegate)Delegate.Combine(mSelectionChanged, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mSelectionChanged = (IEdw_MarkupMgr.SelectionChangedDelegate)Delegate.Remove(mSelectionChanged, value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected virtual void raise_OnSelectionChanged()
	{
		// Copied to a local before the null check, so a concurrent remove cannot null the delegate
		// between the check and the call.
		IEdw_MarkupMgr.SelectionChangedDelegate onSelectionChanged = mSelectionChanged;
		if (onSelectionChanged != null)
		{
			onSelectionChanged();
		}
	}

	public virtual event IEdw_MarkupMgr.CommentAddDeleteDelegate OnAddDeleteComment
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mAddDeleteComment = (IEdw_MarkupMgr.CommentAddDeleteDelegate)Delegate.Combine(mAddDeleteComment, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mAddDeleteComment = (IEdw_MarkupMgr.CommentAddDeleteDelegate)Delegate.Remove(mAddDeleteComment, value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected virtual void raise_OnAddDeleteComment(long sheetID)
	{
		// The only call in this class passes -1L, so delete events give listeners no real sheet
		// ID.
		IEdw_MarkupMgr.CommentAddDeleteDelegate onAddDeleteComment = mAddDeleteComment;
		if (onAddDeleteComment != null)
		{
			onAddDeleteComment(sheetID);
		}
	}

	public virtual event IEdw_MarkupMgr.MarkUpRefreshUIDelegate OnMarkUpChanged
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mMarkUpChanged = (IEdw_MarkupMgr.MarkUpRefreshUIDelegate)Delegate.Combine(mMarkUpChanged, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mMarkUpChanged = (IEdw_MarkupMgr.MarkUpRefreshUIDelegate)Delegate.Remove(mMarkUpChanged, value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected virtual void raise_OnMarkUpChanged()
	{
		IEdw_MarkupMgr.MarkUpRefreshUIDelegate onMarkUpChanged = mMarkUpChanged;
		if (onMarkUpChanged != null)
		{
			onMarkUpChanged();
		}
	}

	public virtual unsafe void SetFilters(E_NET_Measure_View measureView)
	{
		mMeasureView = measureView;
		// Reads the four flags in the order point, edge, face, hole, which must match the native
		// parameter order. A null view throws at the first GetFilter, after the field has already
		// been overwritten.
		Module1.MarkupMgr_SetFilters(Module1.GetMarkupMgr(mDoc), mMeasureView.GetFilter(MeasureFilterType.MeasureFilterType_Point), mMeasureView.GetFilter(MeasureFilterType.MeasureFilterType_Edge), mMeasureView.GetFilter(MeasureFilterType.MeasureFilterType_Face), mMeasureView.GetFilter(MeasureFilterType.MeasureFilterType_Hole));
		GC.KeepAlive(this);
	}

	private unsafe void OnEDWSelectionChanged(Event* inEvent)
	{
		// The event pointer is not read. All three handlers only raise their managed events.
		raise_OnSelectionChanged();
	}

	private unsafe void ONEDWDeleteComment(Event* inEvent)
	{
		raise_OnAddDeleteComment(-1L);
	}

	private unsafe void ONEDWMarkUpRefreshUI(Event* inEvent)
	{
		raise_OnMarkUpChanged();
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// DisposeInternal is empty, so disposing changes nothing; Disconnect is the call that
		// drops the engine subscriptions.
		if (disposing)
		{
			DisposeInternal();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}
