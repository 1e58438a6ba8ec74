/*
 * Wraps a pointer to one native display state, which nothing here frees, and reads its properties
 * on demand. The pointer's address doubles as the ID, and the display-state manager's WrapID casts
 * that ID back into a new wrapper.
 */
using IEdw;
using System;
using System.Runtime.InteropServices;

internal class Edw_DisplayState : IEdw_DisplayState
{
	private unsafe EScnDisplayState* mDisplayState;

	public virtual unsafe long ID
	{
		get
		{
			return (long)mDisplayState;
		}
	}

	public virtual unsafe bool LinkedToConfig
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			// Goes from the display state to its data, then to that data's link, and asks whether
			// the link is tied to a configuration.
			bool result = Module1.IsLinkedToConfiguration(Module1.GetScnDisplayStateLink(Module1.GetScnDisplayStateData(mDisplayState)));
			GC.KeepAlive(this);
			return result;
		}
	}

	public virtual unsafe int DisplayStateIndex
	{
		get
		{
			int displayStateIndex = Module1.GetDisplayStateIndex(mDisplayState);
			GC.KeepAlive(this);
			return displayStateIndex;
		}
	}

	public unsafe Edw_DisplayState(EScnDisplayState* displaystate)
	{
		mDisplayState = displaystate;
	}

	public unsafe EScnDisplayState* GetDisplayState()
	{
		return mDisplayState;
	}
}
