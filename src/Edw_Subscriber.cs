using System;
using System.Runtime.InteropServices;

/// <summary>
/// A managed object that takes the engine's events; its native subscriber manager holds it in a
/// gcroot slot and hands each event on.
/// </summary>
internal interface Edw_Subscriber
{
    unsafe void Receive(Event* inEvent, int inAdministrateHandler);
}

/// <summary>
/// A manager whose engine subscriptions can be ended; the document ends them all together.
/// </summary>
internal interface Edw_Disconnect
{
    [return: MarshalAs(UnmanagedType.U1)]
    bool IsDisconnected();
    void Disconnect();
}

internal partial class Module1
{
    /// <summary>
    /// Builds the native subscriber manager in the given 56-byte block: its first 8 bytes hold the
    /// gcroot slot of the managed subscriber that Receive is called on.
    /// </summary>
    internal static unsafe EventSubscriberManager* EventSubscriberManager_Construct(EventSubscriberManager* block, Edw_Subscriber edwSubscriber)
    {
        new Span<byte>(block, 56).Clear();
        Module1.WriteSubscriberHandle((SubscriberHandle*)block, edwSubscriber);
        return block;
    }

    /// <summary>
    /// Tears the manager down: it leaves every subscription and releases the gcroot slot; bit 0 of
    /// flags frees the 56-byte block as well.
    /// </summary>
    internal static unsafe void* EventSubscriberManager_Destroy(EventSubscriberManager* manager, uint flags)
    {
        Module1.UnsubscribeAll(manager);
        if (*(long*)manager != 0L)
            Module1.FreeSubscriberHandle((SubscriberHandle*)manager);
        if ((flags & 1u) != 0u)
            Module1.delete(manager, 56ul);
        return manager;
    }
}
