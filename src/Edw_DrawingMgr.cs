using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

partial class Edw_DrawingMgr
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
		case "ActiveSheetChanged":
			raise_OnActiveSheetChanged((bool)inEvent->Arg);
			break;
		case "SelectionChanged":
			raise_OnSelectionChanged();
			break;
		case "SheetCreated":
			raise_OnSheetCreated();
			break;
		case "SheetRenamed":
			raise_OnSheetRenamed();
			break;
		case "SheetDeleted":
			raise_OnSheetDeleted();
			break;
		case "ViewCreated":
			raise_OnViewCreated();
			break;
		case "ViewRenamed":
			raise_OnViewRenamed();
			break;
		case "ViewDeleted":
			raise_OnViewDeleted();
			break;
		case "DrawingViewCallBackMethod":
			raise_DrawingViewCallBackMethod((long)inEvent->Arg);
			break;
		}
	}

	/// <summary>
	/// The IDs of the drawing's sheets, in the sheet manager's order; the list is new on every
	/// read.
	/// </summary>
	public virtual unsafe System.Collections.Generic.List<long> SheetIDs
	{
		get
		{
			System.Collections.Generic.List<long> sheetIDs = new System.Collections.Generic.List<long>();
			StlInternals.SheetVector* sheets = Module1.EDrw_Doc_GetSheets(Module1.EDrw_Doc_GetSheetMgr(Module1.GetDrawingDocument(mDoc)));
			ulong count = (ulong)((((long*)sheets)[1] - ((long*)sheets)[0]) / 8L);
			for (ulong i = 0UL; i < count; i++)
			{
				sheetIDs.Add((long)(*Module1.SheetAt(sheets, i)));
			}
			System.GC.KeepAlive(this);
			return sheetIDs;
		}
	}

	public virtual unsafe int GetDispModeinActiveView()
	{
		int ReturnValue = Module1.EDrw_Doc_GetDispModeInActiveView(Module1.GetDrawingDocument(mDoc));
		System.GC.KeepAlive(this);
		return ReturnValue;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual unsafe bool IsAnyViewSelected()
	{
		System.Boolean ReturnValue = Module1.EDrw_Doc_IsAnyViewSelected(Module1.GetDrawingDocument(mDoc));
		System.GC.KeepAlive(this);
		return ReturnValue;
	}

	/// <summary>
	/// Refills the list with the views of the active sheet, in the sheet's order; with no active
	/// sheet the list is left empty.
	/// </summary>
	private unsafe void PopulateViewsList()
	{
		if (mViewList == null)
			mViewList = new System.Collections.Generic.List<IEdw.IEdw_View>();
		mViewList.Clear();
		EScnSheet* activeSheetRef = Module1.EDrw_Doc_GetActiveSheetRef(Module1.EDrw_Doc_GetSheetMgr(Module1.GetDrawingDocument(mDoc)));
		if (activeSheetRef != null)
		{
			StlInternals.ViewVector* views = Module1.EDrw_Sheet_GetViews(activeSheetRef);
			ulong count = (ulong)((((long*)views)[1] - ((long*)views)[0]) / 8L);
			for (ulong i = 0UL; i < count; i++)
			{
				mViewList.Add(new Edw_View(*Module1.ViewAt(views, i)));
			}
		}
		System.GC.KeepAlive(this);
	}
}
