using System;
using System.Runtime.InteropServices;

using IEdw;

/// <summary>
/// Non-owning markup wrapper. Its ID is the native pointer value.
/// </summary>
internal class Edw_Markup : IEdw_Markup
{
	private unsafe EMrk_Markup* mMarkup;

	public virtual unsafe long ID => (long)mMarkup;

	public virtual unsafe long Key
	{
		get
		{
			long result = Module1.ihc(mMarkup);
			GC.KeepAlive(this);
			return result;
		}
	}

	/// <summary>
	/// Owner and DateTime accept values and discard them; nothing reaches the native markup.
	/// </summary>
	public virtual string Owner
	{
		set
		{
		}
	}

	public virtual string DateTime
	{
		set
		{
		}
	}

	public virtual unsafe long ParentKey
	{
		get
		{
			long result = Module1.igt(mMarkup);
			GC.KeepAlive(this);
			return result;
		}
	}

	public virtual unsafe long CommentNumber
	{
		get
		{
			long result = Module1.iha(mMarkup);
			GC.KeepAlive(this);
			return result;
		}
	}

	public virtual unsafe bool IsEmpty
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			bool result = Module1.igr(mMarkup);
			GC.KeepAlive(this);
			return result;
		}
	}

	public unsafe Edw_Markup(EMrk_Markup* markup)
	{
		mMarkup = markup;
	}
}
