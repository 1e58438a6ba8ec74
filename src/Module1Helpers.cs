using System;
using System.Runtime.InteropServices;

/// <summary>
/// Teardown of the E_NET wrappers' native data and the gcroot reads they share.
/// </summary>
internal partial class Module1
{
    /// <summary>
    /// Releases the document handle in the slot, if any, and clears the slot.
    /// </summary>
    internal static unsafe void FreeDocHandleSlot(msclr.DocHandleSlot* slot)
    {
        if (*(long*)slot != 0L)
            GCHandle.FromIntPtr(new IntPtr(*(long*)slot)).Free();
        *(long*)slot = 0L;
    }

    internal static unsafe void QuickCleanUp(msclr.DocHandleSlot* slot) => Module1.FreeDocHandleSlot(slot);

    internal static unsafe void ReleaseAttachmentDocData(E_NET.E_NET_Attachment_Doc_Data* data) => Module1.FreeDocHandleSlot((msclr.DocHandleSlot*)data);

    /// <summary>
    /// A view's message subscriber leaves the engine's list.
    /// </summary>
    internal static unsafe void UnsubscribeMeasureViewSubscriber(MeasureViewSubscriber* subscriber) => Module1.UnsubscribeAll((EventSubscriberManager*)subscriber);

    internal static unsafe void UnsubscribeXSectionViewSubscriber(XSectionViewSubscriber* subscriber) => Module1.UnsubscribeAll((EventSubscriberManager*)subscriber);

    /// <summary>
    /// Ends the measure view's subscription and releases its view slot (after the 56-byte
    /// subscriber); bit 0 of flags frees the block as well.
    /// </summary>
    internal static unsafe void DestroyMeasureViewData(E_NET.E_NET_Measure_View_Data* data, uint flags)
    {
        Module1.DisposeMeasureViewSubscriber((E_NET.E_NET_Measure_View_Data.ESubscriber_mMsgSubscriber*)data);
        MeasureViewHandle* view = (MeasureViewHandle*)((byte*)data + 56);
        if (*(long*)view != 0L)
            Module1.FreeMeasureViewHandle(view);
        if ((flags & 1u) != 0u)
            Module1.delete(data, 88UL);
    }

    /// <summary>
    /// The same for a cross-section view.
    /// </summary>
    internal static unsafe void DestroyXSectionViewData(E_NET.E_NET_XSection_View_Data* data, uint flags)
    {
        Module1.ReleaseMessageSubscriber((E_NET.E_NET_XSection_View_Data.ESubscriber_mMsgSubscriber*)data);
        ViewHandle* view = (ViewHandle*)((byte*)data + 56);
        if (*(long*)view != 0L)
            Module1.FreeViewHandle(view);
        if ((flags & 1u) != 0u)
            Module1.delete(data, 72UL);
    }

    internal static unsafe E_NET.E_NET_View GetViewFromHandle(NetViewHandle* self) => (E_NET.E_NET_View)GCHandle.FromIntPtr(new IntPtr(*(long*)self)).Target;

    internal static unsafe IEdw.IEdw_Doc GetEdwDocFromHandle(DocHandle* self) => (IEdw.IEdw_Doc)GCHandle.FromIntPtr(new IntPtr(*(long*)self)).Target;
}
