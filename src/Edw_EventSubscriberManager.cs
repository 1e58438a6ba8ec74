using System;

/// <summary>
/// Owns a native subscriber manager of 56 bytes, built from a managed subscriber and torn down on
/// Dispose.
/// </summary>
internal class Edw_EventSubscriberManager : IDisposable
{
    public unsafe EventSubscriberManager* SubscriberManager;

    public unsafe Edw_EventSubscriberManager(Edw_Subscriber edwSubscriber)
    {
        EventSubscriberManager* block = (EventSubscriberManager*)Module1.@new(56ul);
        bool constructed = false;
        EventSubscriberManager* manager;

        try
        {
            manager = block != null ? Module1.EventSubscriberManager_Construct(block, edwSubscriber) : null;
            constructed = true;
        }
        finally
        {
            // If EventSubscriberManager_Construct throws, the raw block is freed here so it does not leak; after a successful
            // build the manager owns the block.
            if (!constructed)
            {
                Module1.delete(block, 56ul);
            }
        }

        this.SubscriberManager = manager;
        GC.KeepAlive(this);
    }

    private unsafe void ReleaseSubscriberManager()
    {
        EventSubscriberManager* manager = this.SubscriberManager;
        if (manager != null)
        {
            // Flag 1 asks EventSubscriberManager_Destroy to free the block as well; the pointer is nulled so a second Dispose
            // does nothing.
            Module1.EventSubscriberManager_Destroy(manager, 1u);
            this.SubscriberManager = null;
        }
        GC.KeepAlive(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        // Released only on explicit Dispose; no finalizer is shown, so a wrapper that is never
        // disposed keeps its native manager.
        if (disposing)
        {
            ReleaseSubscriberManager();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}
