using System;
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
		return new Edw_View(ID);
	}

	public virtual unsafe IEdw_View FindViewByID(long viewID)
	{
		// The native lookup result is wrapped as-is. No null check is made for a view ID that is
		// not found.
		Edw_View result = new Edw_View(Module1.ijl(mSheet, viewID));
		GC.KeepAlive(this);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual unsafe bool IsLayout()
	{
		bool result = Module1.ijk(mSheet);
		GC.KeepAlive(this);
		return result;
	}
}
