// Stand-in for the native viewer engine, which holds the state the wrapper reads and writes and
// draws nothing: its object registry, its subscriber list and event delivery, and the native
// strings and vectors it hands back in the layouts the wrapper reads.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

internal static unsafe class Engine
{
    private static readonly Dictionary<IntPtr, object> sObjects = new Dictionary<IntPtr, object>();
    private static readonly List<IntPtr> sSubscribers = new List<IntPtr>();

    /// <summary>
    /// A new native object of type T at a stable, zeroed unmanaged address, whose state is the
    /// given object until Free.
    /// </summary>
    internal static T* New<T>(object state, int size = 64) where T : unmanaged
    {
        void* block = NativeMemory.AllocZeroed((nuint)Math.Max(size, sizeof(T)));
        lock (sObjects)
            sObjects[(IntPtr)block] = state;
        return (T*)block;
    }

    /// <summary>The state of the native object at p, or null if p is not one of the engine's.</summary>
    internal static S Of<S>(void* p) where S : class
    {
        lock (sObjects)
            return p != null && sObjects.TryGetValue((IntPtr)p, out object state) ? state as S : null;
    }

    /// <summary>The address of a native object's state, found from the state.</summary>
    internal static T* Find<T>(object state) where T : unmanaged
    {
        lock (sObjects)
            foreach (KeyValuePair<IntPtr, object> entry in sObjects)
                if (ReferenceEquals(entry.Value, state))
                    return (T*)entry.Key;
        return null;
    }

    /// <summary>The address of a native object's state, made on first use.</summary>
    internal static T* Get<T>(object state) where T : unmanaged
    {
        T* found = Find<T>(state);
        return found != null ? found : New<T>(state);
    }

    internal static void Free(void* p)
    {
        if (p == null)
            return;
        lock (sObjects)
            if (!sObjects.Remove((IntPtr)p))
                return;
        NativeMemory.Free(p);
    }

    /// <summary>The address of a native struct whose member is running.</summary>
    internal static void* Self<T>(ref T self) where T : unmanaged => Unsafe.AsPointer(ref self);

    internal static void Subscribe(EventSubscriberManager* subscriber)
    {
        lock (sSubscribers)
            if (!sSubscribers.Contains((IntPtr)subscriber))
                sSubscribers.Add((IntPtr)subscriber);
    }

    internal static void Unsubscribe(EventSubscriberManager* subscriber)
    {
        lock (sSubscribers)
            sSubscribers.Remove((IntPtr)subscriber);
    }

    internal static bool IsSubscribed(EventSubscriberManager* subscriber)
    {
        lock (sSubscribers)
            return sSubscribers.Contains((IntPtr)subscriber);
    }

    /// <summary>
    /// Delivers the named event (the name of the handler without its "On") about a document, or
    /// about a view of it, to every subscriber, through Receive.
    /// </summary>
    internal static void Raise(void* about, string name, object arg = null) => Raise<Edw_Subscriber>(about, name, arg);

    /// <summary>Delivers an event that only subscribers of type T take.</summary>
    internal static void Raise<T>(void* about, string name, object arg = null) where T : Edw_Subscriber
    {
        IntPtr[] subscribers;
        lock (sSubscribers)
            subscribers = sSubscribers.ToArray();
        ViewState view = Of<ViewState>(about);
        Event* inEvent = New<Event>(new EventData { Name = name, Arg = arg, Doc = view != null ? view.Document : (IntPtr)about, View = view != null ? (IntPtr)about : IntPtr.Zero });
        try
        {
            foreach (IntPtr subscriber in subscribers)
                if (*(long*)subscriber != 0L && Module1.ReadSubscriberHandle((SubscriberHandle*)subscriber) is T taker)
                    taker.Receive(inEvent, 0);
        }
        finally
        {
            Free(inEvent);
        }
    }

    /// <summary>
    /// Fills an STL vector {first, last, end} of pointers; the old buffer, if any, is freed.
    /// </summary>
    internal static void FillVector(void* vector, IList<IntPtr> items)
    {
        long* v = (long*)vector;
        if (v[0] != 0L)
            NativeMemory.Free((void*)v[0]);
        if (items.Count == 0)
        {
            v[0] = v[1] = v[2] = 0L;
            return;
        }
        long* data = (long*)NativeMemory.Alloc((nuint)(items.Count * 8));
        for (int i = 0; i < items.Count; i++)
            data[i] = (long)items[i];
        v[0] = (long)data;
        v[1] = v[2] = (long)(data + items.Count);
    }

    /// <summary>
    /// Writes text into a native EString (88 bytes): its UTF-16 text at offset 0, its UTF-8 text at
    /// offset 8, both null-terminated.
    /// </summary>
    internal static EString* SetString(EString* str, string text)
    {
        ReleaseString(str);
        text ??= "";
        char* wide = (char*)NativeMemory.AllocZeroed((nuint)((text.Length + 1) * 2));
        text.AsSpan().CopyTo(new Span<char>(wide, text.Length));
        byte[] utf8 = Encoding.UTF8.GetBytes(text);
        byte* narrow = (byte*)NativeMemory.AllocZeroed((nuint)(utf8.Length + 1));
        utf8.CopyTo(new Span<byte>(narrow, utf8.Length));
        ((long*)str)[0] = (long)wide;
        ((long*)str)[1] = (long)narrow;
        return str;
    }

    internal static EString* NewString(string text) => SetString((EString*)NativeMemory.AllocZeroed(88), text);

    internal static void ReleaseString(EString* str)
    {
        NativeMemory.Free((void*)((long*)str)[0]);
        NativeMemory.Free((void*)((long*)str)[1]);
        ((long*)str)[0] = ((long*)str)[1] = 0L;
    }
}

/// <summary>An event as it is delivered: its name, its value, and the document and view it is about.</summary>
internal class EventData
{
    public string Name;
    public object Arg;
    public IntPtr Doc, View;
}

public partial struct Event
{
    /// <summary>The event's name: the handler that takes it, without its "On".</summary>
    internal unsafe string Name => Engine.Of<EventData>(Engine.Self(ref this)).Name;

    /// <summary>The event's value (an ID, a value), or null.</summary>
    internal unsafe object Arg => Engine.Of<EventData>(Engine.Self(ref this)).Arg;

    /// <summary>
    /// Whether the event is about the document, view or display-state UI at p: a view's event is
    /// about that view and its document, a document's event about the document and all of its parts.
    /// </summary>
    internal unsafe bool IsFor(void* p)
    {
        EventData data = Engine.Of<EventData>(Engine.Self(ref this));
        if (p == null || (IntPtr)p == data.Doc || (IntPtr)p == data.View)
            return p != null;
        ViewState view = Engine.Of<ViewState>(p);
        if (view != null)
            return data.View == IntPtr.Zero && view.Document == data.Doc;
        ConfigurationState config = Configs.OfUi(p);
        return config?.Doc != null && (IntPtr)config.Doc.Self == data.Doc;
    }
}

public partial struct EventSubscriberManager
{
    /// <summary>Registers this subscriber with the engine.</summary>
    public unsafe void Connect() => Engine.Subscribe((EventSubscriberManager*)Engine.Self(ref this));
}

internal partial class Module1
{
    internal static unsafe void SubscribeAll(EventSubscriberManager* subscriber) => Engine.Subscribe(subscriber);

    internal static unsafe void UnsubscribeAll(EventSubscriberManager* subscriber) => Engine.Unsubscribe(subscriber);

    internal static unsafe void Subscribe(EventSubscriberManager* subscriber) => Engine.Subscribe(subscriber);

    internal static unsafe void InitSubscriberManager(EventSubscriberManager* subscriber) => Engine.Subscribe(subscriber);

    internal static unsafe void RegisterSubscriber(EventSubscriberManager* subscriber) => Engine.Subscribe(subscriber);

    /// <summary>Reads an EString: narrow (UTF-8) when EString_IsNarrow says so, else wide.</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EString_IsNarrow(EString* str) => false;

    internal static unsafe sbyte* EString_GetNarrowChars(EString* str) => (sbyte*)((long*)str)[1];

    internal static unsafe char* EString_GetWideChars(EString* str) => (char*)((long*)str)[0];

    /// <summary>Releases an EString's text.</summary>
    internal static unsafe void EString_Release(EString* str) => Engine.ReleaseString(str);
}
