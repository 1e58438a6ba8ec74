/*
 * Wraps a native markup pointer and exposes its key, text fields, parent and reply links as
 * properties. Reads and writes go straight to the engine. The pointer's address serves as the ID.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using IEdw;

internal class Edw_Markup : IEdw_Markup
{
	private unsafe EMrk_Markup* mMarkup;

	/// <summary>
	/// The address, not Key, is this wrapper's ID.
	/// </summary>
	public virtual unsafe long ID => (long)mMarkup;

	public virtual unsafe long Key
	{
		get
		{
			// KeepAlive keeps this wrapper reachable until the native call has returned.
			long result = Module1.EMrk_Markup_GetKey(mMarkup);
			GC.KeepAlive(this);
			return result;
		}
	}

	/// <summary>
	/// Owner accepts values and discards them; nothing reaches the native markup.
	/// </summary>
	public virtual unsafe string Owner
	{
		get
		{
			string result = Module1.EMrk_Markup_GetOwner(mMarkup);
			GC.KeepAlive(this);
			return result;
		}
		set
		{
		}
	}

	public virtual unsafe string Title
	{
		get
		{
			string result = Module1.EMrk_Markup_GetTitle(mMarkup);
			GC.KeepAlive(this);
			return result;
		}
		set
		{
			Module1.EMrk_Markup_SetTitle(mMarkup, value);
			GC.KeepAlive(this);
		}
	}

	public virtual unsafe string Description
	{
		get
		{
			string result = Module1.EMrk_Markup_GetDescription(mMarkup);
			GC.KeepAlive(this);
			return result;
		}
		set
		{
			Module1.EMrk_Markup_SetDescription(mMarkup, value);
			GC.KeepAlive(this);
		}
	}

	public virtual unsafe string DateTime
	{
		get
		{
			string result = Module1.EMrk_Markup_GetDateTime(mMarkup);
			GC.KeepAlive(this);
			return result;
		}
		set
		{
			Module1.EMrk_Markup_SetDateTime(mMarkup, value);
			GC.KeepAlive(this);
		}
	}

	public virtual unsafe long ParentKey
	{
		get
		{
			long result = Module1.EMrk_Markup_GetParentKey(mMarkup);
			GC.KeepAlive(this);
			return result;
		}
	}

	public virtual unsafe long CommentNumber
	{
		get
		{
			long result = Module1.EMrk_Markup_GetCommentNumber(mMarkup);
			GC.KeepAlive(this);
			return result;
		}
	}

	public virtual unsafe bool IsEmpty
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			bool result = Module1.EMrk_Markup_IsEmpty(mMarkup);
			GC.KeepAlive(this);
			return result;
		}
	}

	/// <summary>
	/// IDs of the markups that reply to this one, in the engine's order.
	/// </summary>
	public virtual unsafe List<long> ChildIDs
	{
		get
		{
			List<long> list = new List<long>();
			StlInternals.MarkupVector children = default;
			Module1.EMrk_Markup_GetChildren(mMarkup, &children);
			// The element count is the byte span between the vector's end and begin pointers
			// divided by eight, the pointer size. For example, begin 0x1000 and end 0x1018 give 24
			// / 8 = 3 children.
			ulong count = (ulong)((((long*)&children)[1] - *(long*)&children) / 8L);
			for (ulong i = 0uL; i < count; i++)
			{
				// Each element is a native markup address, the same kind of value as ID.
				list.Add((long)(*Module1.MarkupAt(&children, i)));
			}
			// The vector copy is cleared only after every address has been copied into the list.
			Module1.ClearMarkupNodes(&children);
			GC.KeepAlive(this);
			return list;
		}
	}

	public unsafe Edw_Markup(EMrk_Markup* markup)
	{
		mMarkup = markup;
	}
}
