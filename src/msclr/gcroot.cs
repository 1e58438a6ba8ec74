using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// gcroot slots: each holds one GCHandle (as its address) to the managed object named.

namespace msclr
{
    /// <summary>Slot of a subscriber (Edw_Subscriber).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct SubscriberHandleSlot { private long mHandle; }

    /// <summary>Slot of a measure view (E_NET_Measure_View).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct MeasureViewHandleSlot { private long mHandle; }

    /// <summary>Slot of a view (E_NET_View).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct NetViewHandleSlot { private long mHandle; }

    /// <summary>Slot of a document (IEdw_Doc).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct DocHandleSlot { private long mHandle; }

    /// <summary>Slot of a cross-section view (E_NET_XSection_View).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct ViewHandleRef { private long mHandle; }
}

/// <summary>Slot of a subscriber (Edw_Subscriber).</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct SubscriberHandle { private long mHandle; }

/// <summary>Slot of a measure view (E_NET_Measure_View).</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct MeasureViewHandle { private long mHandle; }

/// <summary>Slot of a view (E_NET_View).</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct NetViewHandle { private long mHandle; }

/// <summary>Slot of a document (IEdw_Doc).</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct DocHandle { private long mHandle; }

/// <summary>Slot of a cross-section view (E_NET_XSection_View).</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct ViewHandle { private long mHandle; }

/// <summary>Slot of the module's current load-stage message (string).</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] [NativeCppClass] internal struct LoadStateHandle { private long mHandle; }
