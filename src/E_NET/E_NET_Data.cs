using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace E_NET
{
    // Native data blocks of the E_NET wrappers, laid out as the wrappers and Module1 read them.

    /// <summary>The document's gcroot slot (msclr.DocHandleSlot).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct E_NET_Measure_Doc_Data { private long mDoc; }

    /// <summary>The document's gcroot slot (msclr.DocHandleSlot).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct E_NET_XSection_Doc_Data { private long mDoc; }

    /// <summary>The message subscriber, then the view's gcroot slot (msclr.MeasureViewHandleSlot) and the filters.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 88)] [NativeCppClass]
    internal struct E_NET_Measure_View_Data
    {
        /// <summary>Native subscriber that forwards the engine's measure messages to the view.</summary>
        [StructLayout(LayoutKind.Sequential, Size = 56)] [NativeCppClass] internal struct ESubscriber_mMsgSubscriber { private long mFirstWord; }

        private ESubscriber_mMsgSubscriber mMsgSubscriber;
    }

    /// <summary>The message subscriber, then the view's gcroot slot (msclr.ViewHandleRef).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 72)] [NativeCppClass]
    internal struct E_NET_XSection_View_Data
    {
        /// <summary>Native subscriber that forwards the engine's cross-section messages to the view.</summary>
        [StructLayout(LayoutKind.Sequential, Size = 56)] [NativeCppClass] internal struct ESubscriber_mMsgSubscriber { private long mFirstWord; }

        private ESubscriber_mMsgSubscriber mMsgSubscriber;
    }

    /// <summary>The document's gcroot slot, then the attachment list.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 88)] [NativeCppClass] internal struct E_NET_Attachment_Doc_Data { private long mDoc; }

    /// <summary>The document's gcroot slot, then the ink strokes.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)] [NativeCppClass] internal struct E_NET_InkMarkup_Data { private long mDoc; }
}

/// <summary>A measure view's message subscriber, as its teardown reads it.</summary>
[StructLayout(LayoutKind.Sequential, Size = 56)] [NativeCppClass] internal struct MeasureViewSubscriber { private long mFirstWord; }

/// <summary>A cross-section view's message subscriber, as its teardown reads it.</summary>
[StructLayout(LayoutKind.Sequential, Size = 56)] [NativeCppClass] internal struct XSectionViewSubscriber { private long mFirstWord; }
