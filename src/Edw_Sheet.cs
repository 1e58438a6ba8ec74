using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using IEdw;

/// <summary>
/// Lightweight wrapper over a native sheet pointer. It holds no ownership and needs no disposal.
/// </summary>
internal class Edw_Sheet : IEdw_Sheet
{
	private unsafe EScnSheet* mSheet;

	/// <summary>
	/// The ID is the pointer value itself, so it stays valid only while the native sheet lives.
	/// </summary>
	public virtual unsafe long ID => (long)mSheet;

	public unsafe Edw_Sheet(EScnSheet* sheet)
	{
		mSheet = sheet;
	}

	public virtual unsafe IEdw_View WrapID(long ID)
	{
		return new Edw_View((EScnView*)ID);
	}

	public virtual unsafe IEdw_View FindViewByID(long viewID)
	{
		// A view ID that is not on this sheet gives null rather than a wrapper of address 0.
		EScnView* view = Module1.EDrw_Sheet_FindViewByID(mSheet, viewID);
		Edw_View result = view != null ? new Edw_View(view) : null;
		GC.KeepAlive(this);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual unsafe bool IsLayout()
	{
		bool result = Module1.EDrw_Sheet_IsLayout(mSheet);
		GC.KeepAlive(this);
		return result;
	}

	public virtual unsafe string Name
	{
		get
		{
			string result = Module1.ConvertNativeString(Module1.EDrw_Sheet_GetName(mSheet));
			GC.KeepAlive(this);
			return result;
		}
	}

	/// <summary>
	/// The IDs of the sheet's views, in the sheet's order; the list is new on every read.
	/// </summary>
	public virtual unsafe List<long> ViewIDs
	{
		get
		{
			List<long> result = new List<long>();
			StlInternals.ViewVector* views = Module1.EDrw_Sheet_GetViews(mSheet);
			ulong count = (ulong)((((long*)views)[1] - ((long*)views)[0]) / 8L);
			for (ulong i = 0UL; i < count; i++)
			{
				result.Add((long)(*Module1.ViewAt(views, i)));
			}
			GC.KeepAlive(this);
			return result;
		}
	}

	public virtual unsafe bool Zoomed
	{
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			Module1.EDrw_Sheet_SetZoomed(mSheet, value);
			GC.KeepAlive(this);
		}
	}

	public virtual unsafe bool IsMirrored
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			bool result = Module1.EDrw_Sheet_IsMirrored(mSheet);
			GC.KeepAlive(this);
			return result;
		}
	}

	public virtual unsafe void SetVisibilityByViewID(long viewID, [MarshalAs(UnmanagedType.U1)] bool newVisibility)
	{
		Module1.EDrw_Sheet_SetViewVisibility(mSheet, viewID, newVisibility);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Hides every other view of the sheet; the view with this ID keeps its visibility.
	/// </summary>
	public virtual unsafe void SetVisibilityOfOthersByViewID(long viewID)
	{
		Module1.EDrw_Sheet_HideOtherViews(mSheet, viewID);
		GC.KeepAlive(this);
	}

	public virtual unsafe void ShowAll()
	{
		Module1.EDrw_Sheet_ShowAllViews(mSheet);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Deletes the sheet when it is a layout; a sheet of the drawing itself stays.
	/// </summary>
	public virtual unsafe void DeleteLayout()
	{
		Module1.EDrw_Sheet_DeleteLayout(mSheet);
		GC.KeepAlive(this);
	}
}
