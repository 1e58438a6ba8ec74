/*
 * Exposes a document's 3D views to managed code and turns the engine's DragEnd, ExplodeSelection,
 * MBVSelection and SectionSelection notifications into events. The constructor subscribes a
 * subscriber manager through Module1, Receive filters by document before dispatching, and
 * Disconnect sets the flag and removes the subscriptions. Views re-reads the names from the
 * document's scene on each access, and Set3dView and UnSet3dView change the active view there.
 * EString and NativeBlock are fixed-size native layouts whose only managed operations forward to
 * Module1.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Edw_3DViewsMgr : IEdw.IEdw_3DViewsMgr, Edw_Subscriber, Edw_Disconnect
{
	public Edw_EventSubscriberManager mSubscriberManager;

	private bool mIsDisconnected;

	private IEdw.IEdw_3DViewsMgr.DragEndDelegate mOnDragEnd;

	private IEdw.IEdw_3DViewsMgr.ExplodeSelectionDelegate mExplodeSelection;

	private IEdw.IEdw_3DViewsMgr.MBVSelectionDelegate mMBVSelection;

	private IEdw.IEdw_3DViewsMgr.SectionSelectionDelegate mSectionSelection;

	private unsafe EDocument* mDoc;

	/// <summary>
	/// Reused by every Views read: a list a caller got earlier is cleared and refilled by the next
	/// read.
	/// </summary>
	private List<string> m_3dViewsList;

	public unsafe Edw_3DViewsMgr(EDocument* doc)
	{
		mDoc = doc;
		mSubscriberManager = new Edw_EventSubscriberManager(this);
		Module1.SubscribeAll(mSubscriberManager.SubscriberManager);
		GC.KeepAlive(this);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual bool IsDisconnected()
	{
		return mIsDisconnected;
	}

	public virtual unsafe void Disconnect()
	{
		mIsDisconnected = true;
		Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
		GC.KeepAlive(this);
	}

	public virtual List<string> Views
	{
		get
		{
			Populate3DViewsList();
			return m_3dViewsList;
		}
	}

	public virtual unsafe void Set3dView(int index)
	{
		// The index is a position in the order Views returns; UnSet3dView passes -1 through the
		// same call.
		Module1.Set3DView(Module1.EDocument_GetScene(mDoc), index);
		GC.KeepAlive(this);
	}

	public virtual unsafe void UnSet3dView()
	{
		Module1.Set3DView(Module1.EDocument_GetScene(mDoc), -1);
		GC.KeepAlive(this);
	}

	public virtual event IEdw.IEdw_3DViewsMgr.DragEndDelegate OnDragEnd
	{
		// Each add and remove is Synchronized on the instance, so concurrent subscriptions cannot
		// overwrite each other's combined delegate.
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mOnDragEnd = (IEdw.IEdw_3DViewsMgr.DragEndDelegate)Delegate.Combine(mOnDragEnd, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mOnDragEnd = (IEdw.IEdw_3DViewsMgr.DragEndDelegate)Delegate.Remove(mOnDragEnd, value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected virtual void raise_OnDragEnd()
	{
		// The field is copied to a local before the null check, so a handler removed on another
		// thread in between cannot cause a null invocation.
		IEdw.IEdw_3DViewsMgr.DragEndDelegate dragEndDelegate = mOnDragEnd;
		if (dragEndDelegate != null)
		{
			dragEndDelegate();
		}
	}

	public virtual event IEdw.IEdw_3DViewsMgr.ExplodeSelectionDelegate ExplodeSelection
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mExplodeSelection = (IEdw.IEdw_3DViewsMgr.ExplodeSelectionDelegate)Delegate.Combine(mExplodeSelection, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mExplodeSelection = (IEdw.IEdw_3DViewsMgr.ExplodeSelectionDelegate)Delegate.Remove(mExplodeSelection, value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected virtual void raise_ExplodeSelection(string explodeName)
	{
		IEdw.IEdw_3DViewsMgr.ExplodeSelectionDelegate explodeSelectionDelegate = mExplodeSelection;
		if (explodeSelectionDelegate != null)
		{
			explodeSelectionDelegate(explodeName);
		}
	}

	public virtual event IEdw.IEdw_3DViewsMgr.MBVSelectionDelegate MBVSelection
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mMBVSelection = (IEdw.IEdw_3DViewsMgr.MBVSelectionDelegate)Delegate.Combine(mMBVSelection, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mMBVSelection = (IEdw.IEdw_3DViewsMgr.MBVSelectionDelegate)Delegate.Remove(mMBVSelection, value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected virtual void raise_MBVSelection(string mbvName)
	{
		IEdw.IEdw_3DViewsMgr.MBVSelectionDelegate mBVSelectionDelegate = mMBVSelection;
		if (mBVSelectionDelegate != null)
		{
			mBVSelectionDelegate(mbvName);
		}
	}

	public virtual event IEdw.IEdw_3DViewsMgr.SectionSelectionDelegate SectionSelection
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			mSectionSelection = (IEdw.IEdw_3DViewsMgr.SectionSelectionDelegate)Delegate.Combine(mSectionSelection, value);
			GC.KeepAlive(this);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			mSectionSelection = (IEdw.IEdw_3DViewsMgr.SectionSelectionDelegate)Delegate.Remove(mSectionSelection, value);
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	protected virtual void raise_SectionSelection([MarshalAs(UnmanagedType.U1)] bool value0)
	{
		IEdw.IEdw_3DViewsMgr.SectionSelectionDelegate sectionSelectionDelegate = mSectionSelection;
		if (sectionSelectionDelegate != null)
		{
			sectionSelectionDelegate(value0);
		}
	}

	/// <summary>
	/// Hands each engine event to the event it raises here.
	/// </summary>
	public virtual unsafe void Receive(Event* inEvent, int inAdministrateHandler)
	{
		// Events for another document are dropped, and names not listed below are ignored.
		if (!inEvent->IsFor(mDoc))
			return;
		switch (inEvent->Name)
		{
		case "DragEnd":
			raise_OnDragEnd();
			break;
		case "ExplodeSelection":
			// Arg is cast to the type each event carries: a string name for ExplodeSelection and
			// MBVSelection, and a bool for SectionSelection. An Arg of another type throws
			// InvalidCastException.
			raise_ExplodeSelection((string)inEvent->Arg);
			break;
		case "MBVSelection":
			raise_MBVSelection((string)inEvent->Arg);
			break;
		case "SectionSelection":
			raise_SectionSelection((bool)inEvent->Arg);
			break;
		}
	}

	/// <summary>
	/// Refills the list with the names of the document's 3D views, in the engine's order.
	/// </summary>
	private unsafe void Populate3DViewsList()
	{
		if (m_3dViewsList == null)
			m_3dViewsList = new List<string>();
		m_3dViewsList.Clear();
		// The scene is fetched again for each name. The count read here bounds the indices at 0 to
		// count - 1, so a count of zero leaves the list empty.
		int count = Module1.Get3DViewCount(Module1.EDocument_GetScene(mDoc));
		for (int i = 0; i < count; i++)
		{
			m_3dViewsList.Add(Module1.Get3DViewName(Module1.EDocument_GetScene(mDoc), i));
		}
		GC.KeepAlive(this);
	}
}

/// <summary>
/// An 88-byte native string block of which only the first word is declared; ReleaseNative hands its
/// address to Module1.EString_Release.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 88)]
[UnsafeValueType]
[NativeCppClass]
internal struct EString
{
	private long mData;

	[SpecialName]
	public static unsafe void ReleaseNative(EString* str)
	{
		Module1.EString_Release(str);
	}
}

namespace StlInternals
{
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	[UnsafeValueType]
	internal struct NativeBlock
	{
		private long mData;

		[SpecialName]
		public static unsafe void CopyFrom(NativeBlock* target, NativeBlock* source)
		{
			// A null target is skipped; otherwise Module1 copies source into target.
			if (target != null)
			{
				Module1.AssignNativeBlock(target, source);
			}
		}
	}
}
