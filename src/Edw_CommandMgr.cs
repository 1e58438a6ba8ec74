/*
 * Connects a native document to the engine's event system. The constructor builds a subscriber
 * manager around this object and constructs the native subscriber it exposes. Receive ignores
 * every event, and Disconnect sets the flag and unsubscribes from all events. Dispose(bool) is
 * empty, so Dispose only suppresses finalization.
 */
using IEdw;
using System;
using System.Runtime.InteropServices;
using static NativeMethods;

internal class Edw_CommandMgr: IEdw.IEdw_CommandMgr, Edw_Subscriber, Edw_Disconnect, IDisposable
{
    public Edw_EventSubscriberManager mSubscriberManager;
    private bool mIsDisconnected;
    private unsafe EDocument* mDoc;

    public unsafe Edw_CommandMgr(EDocument* doc)
    {
        mDoc = doc;
        mSubscriberManager = new Edw_EventSubscriberManager(this);
        emodelsubscriber_construct(mSubscriberManager.SubscriberManager);
        GC.KeepAlive(this);
    }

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
        mIsDisconnected = true;
        UnsubscribeAll(mSubscriberManager.SubscriberManager);
        GC.KeepAlive(this);
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }

}
