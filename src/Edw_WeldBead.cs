/*
 * Wraps one native weld bead pointer; its ID is the pointer's address, and visibility reads and
 * writes go straight to the engine.
 */
using System;

internal class Edw_WeldBead : IEdw.IEdw_WeldBead
{
	private unsafe EScnWeldBead* mWeldBead;

	public unsafe Edw_WeldBead(EScnWeldBead* comp)
	{
		mWeldBead = comp;
	}

	/// <summary>
	/// The checked conversion throws OverflowException for an address above long.MaxValue.
	/// </summary>
	public unsafe virtual long ID => checked((long)(ulong)mWeldBead);

	public unsafe virtual bool Visibility
	{
		get
		{
			bool result = Module1.EScnWeldBead_GetVisibility(mWeldBead);
			GC.KeepAlive(this);
			return result;
		}
		set
		{
			Module1.EScnWeldBead_SetVisibility(mWeldBead, value);
			GC.KeepAlive(this);
		}
	}
}
