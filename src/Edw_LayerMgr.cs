/*
 * Exposes the document's layer container. It lists layers as address IDs, wraps an ID back into an
 * Edw_Layer, and asks the engine to read, test and display layers. On construction it subscribes
 * to engine events through its own subscriber manager and stays subscribed until Disconnect is
 * called. It ignores the events it receives.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using StlInternals;

using IEdw;

internal class Edw_LayerMgr : IEdw_LayerMgr, Edw_Subscriber, Edw_Disconnect, IDisposable
{
	public Edw_EventSubscriberManager mSubscriberManager;

	private unsafe EDocument* mDoc;

	private bool mIsDisconnected;

	public unsafe Edw_LayerMgr(EDocument* doc)
	{
		mDoc = doc;
		mSubscriberManager = new Edw_EventSubscriberManager(this);
		Module1.SubscribeAll(mSubscriberManager.SubscriberManager);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Every event is accepted and nothing is done with it.
	/// </summary>
	public virtual unsafe void Receive(Event* inEvent, int inAdministrateHandler)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual bool IsDisconnected()
	{
		return mIsDisconnected;
	}

	public virtual unsafe void Disconnect()
	{
		// The flag is set before unsubscribing, so IsDisconnected reports true even if
		// UnsubscribeAll throws.
		mIsDisconnected = true;
		Module1.UnsubscribeAll(mSubscriberManager.SubscriberManager);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// No check is made, so the ID must be an address that GetLayers returned for a layer still
	/// alive in the engine.
	/// </summary>
	public virtual unsafe IEdw_Layer WrapID(long ID)
	{
		return new Edw_Layer((EScnLayer*)ID);
	}

	/// <summary>
	/// Copies the layer container's vector of layers and returns their addresses, the IDs WrapID
	/// takes back.
	/// </summary>
	public virtual unsafe List<long> GetLayers()
	{
		List<long> list = new List<long>();
		LayerVector layers = default(LayerVector);
		Module1.GetLayers(Module1.EDocument_GetLayerContainer(Module1.EDocument_GetModel(mDoc)), &layers);
		try
		{
			LayerVectorCursor cursor;
			// The vector's begin pointer is at its first word and its end pointer eight bytes
			// further on; the two cursors walk that range.
			Module1.InitLayerCursor(&cursor, *(EScnLayer***)(&layers), (_Container_base0*)(&layers));
			LayerVectorCursor end;
			Module1.InitLayerCursor(&end, *(EScnLayer***)((byte*)(&layers) + 8), (_Container_base0*)(&layers));
			while (Module1.LayerCursorNotEqual(&cursor, &end))
			{
				list.Add((long)(*Module1.LayerCursorValue(&cursor)));
				Module1.AdvanceLayerCursor(&cursor);
			}
		}
		finally
		{
			// The finally block clears the copied vector even if walking it throws.
			Module1.ClearLayerNodes(&layers);
		}
		GC.KeepAlive(this);
		return list;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual unsafe bool HasLayers()
	{
		bool result = Module1.HasLayers(Module1.EDocument_GetLayerContainer(Module1.EDocument_GetModel(mDoc)));
		GC.KeepAlive(this);
		return result;
	}

	public virtual unsafe void ReadLayers()
	{
		Module1.ReadLayers(Module1.EDocument_GetLayerContainer(Module1.EDocument_GetModel(mDoc)));
		GC.KeepAlive(this);
	}

	public virtual unsafe void DisplayLayers()
	{
		Module1.DisplayLayers(Module1.EDocument_GetLayerContainer(Module1.EDocument_GetModel(mDoc)), 0, 1);
		GC.KeepAlive(this);
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseResources();
		}
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	private void ReleaseResources()
	{
	}
}
