/*
 * Wraps a native scene layer pointer and forwards its name and visibility to the engine; the
 * pointer's address doubles as the layer ID.
 */
using System;
using System.Runtime.InteropServices;

using IEdw;

internal class Edw_Layer : IEdw_Layer
{
	private unsafe EScnLayer* mLayer;

	public virtual unsafe long ID => (long)mLayer;

	public virtual unsafe string Name
	{
		get
		{
			string result = Module1.ConvertNativeString(Module1.EScnLayer_GetName(mLayer));
			GC.KeepAlive(this);
			return result;
		}
		set
		{
			// Pinning gives the engine a fixed pointer to the string's characters for the duration
			// of the call; a null value gives a null pointer.
			fixed (char* name = value)
			{
				Module1.EScnLayer_SetName(mLayer, name);
			}
			GC.KeepAlive(this);
		}
	}

	public virtual unsafe bool Visibility
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			bool result = Module1.EScnLayer_GetVisibility(mLayer);
			GC.KeepAlive(this);
			return result;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			Module1.EScnLayer_SetVisibility(mLayer, value);
			GC.KeepAlive(this);
		}
	}

	public unsafe Edw_Layer(EScnLayer* layer)
	{
		mLayer = layer;
	}
}
