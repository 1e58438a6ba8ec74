/*
 * Wraps a native document's table container for managed callers: it lists, looks up, selects,
 * shows and hides tables, and turns engine events into three managed events. The constructor
 * registers the subscriber manager through Module1.SubscribeAll, and Disconnect undoes that
 * registration. In between, Receive keeps only events for this document and forwards them to the
 * raise_ methods. Every table access walks from the document to its model to the table container,
 * and FindTableByID also needs the model's database. Tables returns the list built by the most
 * recent HasTables read.
 */
using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;

internal partial class Edw_TableMgr : IEdw.IEdw_TableMgr, Edw_Subscriber, Edw_Disconnect
{
	/// <summary>
	/// Holds the handle passed to SubscribeAll in the constructor and to UnsubscribeAll in
	/// Disconnect, so the same instance must stay here between those two calls.
	/// </summary>
	public Edw_EventSubscriberManager mSubscriberManager;

	private bool mIsDisconnected;

	private IEdw.IEdw_TableMgr.SelectionAddedDelegate mSelectionAdded;
	private IEdw.IEdw_TableMgr.SelectionRemovedDelegate mSelectionRemoved;
	private IEdw.IEdw_TableMgr.TableMgrCallBackTriggeredDelegate mTableMgrCallBackTriggered;

	/// <summary>
	/// Native document that every lookup starts from; this class never frees it, so it must outlive
	/// the manager.
	/// </summary>
	private unsafe EDocument* mDoc;

	/// <summary>
	/// Null until HasTables is first read; each read replaces it with a freshly built list.
	/// </summary>
	private List<IEdw.IEdw_Table> mTableList;

	private bool mOnceSelectionAdded;

	private bool mOnceSelectionRemoved;

	private bool mRePopulate;

	public unsafe Edw_TableMgr(EDocument* doc)
	{
		mDoc = doc;
		mRePopulate = false;
		mSubscriberManager = new Edw_EventSubscriberManager(this);
		Module1.SubscribeAll(mSubscriberManager.SubscriberManager);
		mIsDisconnected = false;
	}

	public virtual bool IsDisconnected()
	{
		return mIsDisconnected;
	}

	public unsafe virtual void Disconnect()
	{
		mIsDisconnected = true;
		// The flag is set before unregistering, so IsDisconnected already reports true while
		// UnsubscribeAll runs.
		Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
		// GC.KeepAlive keeps this object reachable until the native calls above have finished with
		// its fields; most methods here end with the same call.
		GC.KeepAlive(this);
	}

	public virtual event IEdw.IEdw_TableMgr.SelectionAddedDelegate OnSelectionAdded
	{
		// Synchronized locks on this instance, so concurrent add and remove calls cannot lose a
		// handler while the delegate chain is rebuilt.
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mSelectionAdded = (IEdw.IEdw_TableMgr.SelectionAddedDelegate)Delegate.Combine(mSelectionAdded, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mSelectionAdded = (IEdw.IEdw_TableMgr.SelectionAddedDelegate)Delegate.Remove(mSelectionAdded, value);
			GC.KeepAlive(this);
		}
	}

	protected virtual void raise_OnSelectionAdded(List<long> newIDs)
	{
		// Copying the field to a local means a handler removed on another thread after the null
		// check cannot turn the call into a null call.
		IEdw.IEdw_TableMgr.SelectionAddedDelegate selectionAddedDelegate = mSelectionAdded;
		if (selectionAddedDelegate != null)
		{
			selectionAddedDelegate(newIDs);
		}
	}

	public virtual event IEdw.IEdw_TableMgr.SelectionRemovedDelegate OnSelectionRemoved
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mSelectionRemoved = (IEdw.IEdw_TableMgr.SelectionRemovedDelegate)Delegate.Combine(mSelectionRemoved, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mSelectionRemoved = (IEdw.IEdw_TableMgr.SelectionRemovedDelegate)Delegate.Remove(mSelectionRemoved, value);
			GC.KeepAlive(this);
		}
	}

	protected virtual void raise_OnSelectionRemoved(List<long> removedIDs)
	{
		IEdw.IEdw_TableMgr.SelectionRemovedDelegate selectionRemovedDelegate = mSelectionRemoved;
		if (selectionRemovedDelegate != null)
		{
			selectionRemovedDelegate(removedIDs);
		}
	}

	public virtual event IEdw.IEdw_TableMgr.TableMgrCallBackTriggeredDelegate OnTableMgrCallBackTriggred
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mTableMgrCallBackTriggered = (IEdw.IEdw_TableMgr.TableMgrCallBackTriggeredDelegate)Delegate.Combine(mTableMgrCallBackTriggered, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mTableMgrCallBackTriggered = (IEdw.IEdw_TableMgr.TableMgrCallBackTriggeredDelegate)Delegate.Remove(mTableMgrCallBackTriggered, value);
			GC.KeepAlive(this);
		}
	}

	protected virtual void raise_OnTableMgrCallBackTriggred(int tableOperation)
	{
		IEdw.IEdw_TableMgr.TableMgrCallBackTriggeredDelegate tableMgrCallBackTriggeredDelegate = mTableMgrCallBackTriggered;
		if (tableMgrCallBackTriggeredDelegate != null)
		{
			tableMgrCallBackTriggeredDelegate(tableOperation);
		}
	}

	public virtual bool HasTables
	{
		get
		{
			// Each read rebuilds the whole list first, which costs one native call per table and
			// replaces the list that Tables returns.
			PopulateTablesList();
			bool result = mTableList.Count > 0;
			GC.KeepAlive(this);
			return result;
		}
		set
		{
			mRePopulate = value;
		}
	}

	/// <summary>
	/// Returns the list from the last HasTables read without refreshing it, or null if HasTables
	/// was never read.
	/// </summary>
	public virtual List<IEdw.IEdw_Table> Tables => mTableList;

	/// <summary>
	/// This flag and OnceSelectionRemoved are only stored and returned; raising an event neither
	/// reads nor resets them.
	/// </summary>
	public virtual bool OnceSelectionAdded
	{
		get
		{
			return mOnceSelectionAdded;
		}
		set
		{
			mOnceSelectionAdded = value;
		}
	}

	public virtual bool OnceSelectionRemoved
	{
		get
		{
			return mOnceSelectionRemoved;
		}
		set
		{
			mOnceSelectionRemoved = value;
		}
	}

	public unsafe virtual IEdw.IEdw_Table WrapTableID(long ID)
	{
		// ID 0 returns null without asking the engine; a nonzero ID that is not found in this
		// document's container also gives null.
		if (ID != 0)
		{
			EScnTable* ptr = Module1.FindTableByID(Module1.EDocument_GetTableContainer(Module1.EDocument_GetModel(mDoc)), ID, Module1.GetDatabase(Module1.hxp(Module1.EDocument_GetModel(mDoc))));
			if (ptr != null)
			{
				GC.KeepAlive(this);
				// Each call makes a new wrapper, so two wraps of one ID are distinct objects over
				// the same native table.
				return new Edw_Table(ptr);
			}
			return null;
		}
		return null;
	}

	/// <summary>
	/// Hands each engine event to the event it raises here.
	/// </summary>
	public virtual unsafe void Receive(Event* inEvent, int inAdministrateHandler)
	{
		// Events that carry another document are ignored before any handler runs.
		if (!inEvent->IsFor(mDoc))
			return;
		// Names not listed are ignored; Arg must hold the type each case casts to, or the cast
		// throws InvalidCastException.
		switch (inEvent->Name)
		{
		case "SelectionAdded":
			raise_OnSelectionAdded((List<long>)inEvent->Arg);
			break;
		case "SelectionRemoved":
			raise_OnSelectionRemoved((List<long>)inEvent->Arg);
			break;
		case "TableMgrCallBackTriggred":
			raise_OnTableMgrCallBackTriggred((int)inEvent->Arg);
			break;
		}
	}

	/// <summary>
	/// Rebuilds the table list from the document's tables, in the engine's order.
	/// </summary>
	private unsafe void PopulateTablesList()
	{
		// A new list is built rather than the old one cleared, so a list a caller got earlier from
		// Tables keeps its contents.
		mTableList = new List<IEdw.IEdw_Table>();
		int count = Module1.GetTableCount(Module1.EDocument_GetTableContainer(Module1.EDocument_GetModel(mDoc)));
		for (int i = 0; i < count; i++)
		{
			mTableList.Add(new Edw_Table(Module1.GetTableAt(Module1.EDocument_GetTableContainer(Module1.EDocument_GetModel(mDoc)), i)));
		}
		GC.KeepAlive(this);
	}

	/// <summary>
	/// IDs that resolve to no table of this document are skipped, as WrapTableID gives null for
	/// them.
	/// </summary>
	public unsafe virtual void SetVisibilityByTableIDs(List<long> compIDs, bool newVisibility)
	{
		foreach (long ID in compIDs)
		{
			EScnTable* ptr = Module1.FindTableByID(Module1.EDocument_GetTableContainer(Module1.EDocument_GetModel(mDoc)), ID, Module1.GetDatabase(Module1.hxp(Module1.EDocument_GetModel(mDoc))));
			if (ptr != null)
			{
				ptr->SetVisibility(newVisibility);
			}
		}
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Hides every table of the document whose ID is not in the list; the listed tables keep
	/// their visibility.
	/// </summary>
	public unsafe virtual void SetVisibilityOfOtherByTableIDs(List<long> TableIDs)
	{
		int count = Module1.GetTableCount(Module1.EDocument_GetTableContainer(Module1.EDocument_GetModel(mDoc)));
		for (int i = 0; i < count; i++)
		{
			EScnTable* ptr = Module1.GetTableAt(Module1.EDocument_GetTableContainer(Module1.EDocument_GetModel(mDoc)), i);
			// A table is matched by the primary key of its database entity, which is reached by
			// viewing the table as a segment. With tables keyed 3, 7 and 9 and the list {7},
			// tables 3 and 9 are hidden and 7 is untouched; an empty list hides every table.
			if (!TableIDs.Contains(((EModelViewOwn.EScnSegment*)ptr)->GetDbEntity()->GetPK()))
			{
				ptr->SetVisibility(false);
			}
		}
		GC.KeepAlive(this);
	}

	/// <summary>
	/// The IDs of the tables selected in the document. Setting it replaces the selection in one
	/// call; IDs that resolve to no table are dropped.
	/// </summary>
	public unsafe virtual List<long> SelectedTableIDs
	{
		get
		{
			List<long> list = new List<long>();
			int count = Module1.GetSelectedTableCount(Module1.EDocument_GetTableContainer(Module1.EDocument_GetModel(mDoc)));
			for (int i = 0; i < count; i++)
			{
				EScnTable* ptr = Module1.GetSelectedTableAt(Module1.EDocument_GetTableContainer(Module1.EDocument_GetModel(mDoc)), i);
				// Each ID is the primary key of the selected table's database entity, the same key
				// SetVisibilityOfOtherByTableIDs compares.
				list.Add(((EModelViewOwn.EScnSegment*)ptr)->GetDbEntity()->GetPK());
			}
			GC.KeepAlive(this);
			return list;
		}
		set
		{
			// The buffer has one 8-byte pointer slot per requested ID, enough even if every ID
			// resolves; found tables are packed from slot 0.
			EScnTable** tables = (EScnTable**)Module1.@new((ulong)(value.Count * 8));
			int count = 0;
			foreach (long ID in value)
			{
				EScnTable* ptr = Module1.FindTableByID(Module1.EDocument_GetTableContainer(Module1.EDocument_GetModel(mDoc)), ID, Module1.GetDatabase(Module1.hxp(Module1.EDocument_GetModel(mDoc))));
				if (ptr != null)
				{
					tables[count++] = ptr;
				}
			}
			// Only the first count slots are passed. For IDs {5, 9, 12} with 9 not found, the
			// buffer is 24 bytes, slots 0 and 1 are filled and count is 2; an empty list passes
			// count 0.
			Module1.SetSelectedTables(Module1.EDocument_GetTableContainer(Module1.EDocument_GetModel(mDoc)), tables, count);
			// Freed with the same byte size it was allocated with, after SetSelectedTables has
			// used it.
			Module1.delete(tables, (ulong)(value.Count * 8));
			GC.KeepAlive(this);
		}
	}
}
