// Stand-in for the native viewer engine's C++ runtime, which the wrapper links against: operator
// new, the allocation guards, the standard-library container code the wrapper calls, and the
// module start-up and exit state of the C runtime. It draws nothing.
using System;
using System.Runtime.InteropServices;
using System.Threading;
using StlInternals;

internal enum __scrt_native_startup_state
{
    uninitialized,
    initializing,
    initialized
}

internal partial class Module1
{
    internal static uint __scrt_native_dllmain_reason = uint.MaxValue;
    internal static __scrt_native_startup_state __scrt_current_native_startup_state;
    internal static bool nativeExitPending, evz, ewc, ewf;
    internal static int moduleLoadCount;
    internal static unsafe delegate*<void>* __onexitbegin_m;
    internal static unsafe delegate*<void>* __onexitend_m;
    internal static ulong __exit_list_size_m;
    private static object sTlsValue;

    /// <summary>operator new: a block of the given size.</summary>
    internal static unsafe void* @new(ulong size) => NativeMemory.Alloc((nuint)Math.Max(size, 1UL));

    /// <summary>Thrown when a container would grow past its largest size.</summary>
    internal static void ThrowArrayTooLong() => throw new OutOfMemoryException("array too long");

    /// <summary>A large block (4096 bytes or more); delete frees it like any other.</summary>
    internal static unsafe void* AllocateLargeBlock(ulong size) => NativeMemory.Alloc((nuint)size);

    /// <summary>Copies the pointers of [first, last) to dest and returns the end of the copy.</summary>
    internal static unsafe EScnComponent** CopyComponentPointers(EScnComponent** first, EScnComponent** last, EScnComponent** dest)
    {
        long count = last - first;
        Buffer.MemoryCopy(first, dest, count * 8, count * 8);
        return dest + count;
    }

    // Vectors {first, last, end}: destroying one frees its buffer.
    private static unsafe void FreeVector(void* vector)
    {
        long* v = (long*)vector;
        NativeMemory.Free((void*)v[0]);
        v[0] = v[1] = v[2] = 0L;
    }

    internal static unsafe void FreeComponentVector(ComponentVector* self) => FreeVector(self);

    internal static unsafe void FreeDisplayStateVector(DisplayStateVector* self) => FreeVector(self);

    internal static unsafe void FreeLayerVector(LayerVector* self) => FreeVector(self);

    internal static unsafe void FreeMarkupVector(MarkupVector* self) => FreeVector(self);

    /// <summary>vector&lt;int&gt;::push_back.</summary>
    internal static unsafe void IntVectorPushBack(IntVector* self, int* value)
    {
        long* v = (long*)self;
        long count = (v[1] - v[0]) / 4;
        if (v[1] == v[2])
        {
            long capacity = Math.Max(4, count * 2);
            int* data = (int*)NativeMemory.Alloc((nuint)(capacity * 4));
            if (v[0] != 0L)
            {
                Buffer.MemoryCopy((void*)v[0], data, count * 4, count * 4);
                NativeMemory.Free((void*)v[0]);
            }
            v[0] = (long)data;
            v[2] = (long)(data + capacity);
        }
        ((int*)v[0])[count] = *value;
        v[1] = (long)((int*)v[0] + count + 1);
    }

    // A vector of EStrings (88 bytes each) keeps its container proxy first, then {first, last, end}.
    internal static unsafe EString* ProxiedStringAt(ProxiedStringVector* self, ulong pos) => (EString*)(((long*)self)[1] + (long)pos * 88L);

    internal static unsafe void FreeProxiedStringVector(ProxiedStringVector* self)
    {
        long* v = (long*)self + 1;
        for (long p = v[0]; p != v[1]; p += 88L)
            Engine.ReleaseString((EString*)p);
        FreeVector(v);
    }

    /// <summary>An iterator owns nothing, so releasing one frees nothing.</summary>
    internal static unsafe void ReleaseComponentSetIterator(ComponentSetIteratorBase* self)
    {
    }

    // Trees: the head node's parent is the root; a node is {left, parent, right, color, isnil}
    // with its value 32 bytes in.
    private static unsafe void EraseSubtree(long* node, ulong nodeSize)
    {
        while (node != null && ((byte*)node)[25] == 0)
        {
            EraseSubtree((long*)node[2], nodeSize);
            long* left = (long*)node[0];
            delete(node, nodeSize);
            node = left;
        }
    }

    private static unsafe void EraseTree(void* tree, ulong nodeSize)
    {
        long* head = *(long**)tree;
        if (head == null)
            return;
        EraseSubtree((long*)head[1], nodeSize);
        head[0] = head[1] = head[2] = (long)head;
        ((long*)tree)[1] = 0L;
    }

    private static unsafe long* BuyHeadNode(ulong nodeSize)
    {
        long* head = (long*)@new(nodeSize);
        head[0] = head[1] = head[2] = (long)head;
        ((byte*)head)[24] = 1;
        ((byte*)head)[25] = 1;
        return head;
    }

    private static unsafe void FreeTree(void* tree, ulong nodeSize)
    {
        EraseTree(tree, nodeSize);
        delete(*(void**)tree, nodeSize);
        *(long*)tree = 0L;
    }

    /// <summary>Finds the node whose 16-byte key equals the given one, or the head if none.</summary>
    private static unsafe long* FindNode(void* tree, MapKey* key)
    {
        long* head = *(long**)tree;
        long* node = (long*)head[1];
        long* k = (long*)key;
        while (((byte*)node)[25] == 0)
        {
            long* nodeKey = node + 4;
            int order = nodeKey[0] != k[0] ? nodeKey[0].CompareTo(k[0]) : nodeKey[1].CompareTo(k[1]);
            if (order == 0)
                return node;
            node = (long*)(order < 0 ? node[2] : node[0]);
        }
        return head;
    }

    internal static unsafe void EraseComponentSetNodes(ComponentSetHead* list, ComponentSetNodeAllocator* allocator) => EraseTree(list, 40UL);

    internal static unsafe void EraseViewSetNodes(ViewSetHead* list, ViewSetNodeAllocator* allocator) => EraseTree(list, 40UL);

    internal static unsafe long FindOptionsNode(NodeAllocatorView* self, MapKey* key) => (long)FindNode(self, key);

    internal static unsafe void EraseOptionsTree(NodeIterator* list, NodeAllocator* allocator) => EraseTree(list, 56UL);

    internal static unsafe long BuyOptionsTreeHead(NodeAllocator* allocator) => (long)BuyHeadNode(56UL);

    internal static unsafe void DestroyOptionsTree(NodeBlock* self) => FreeTree(self, 56UL);

    internal static unsafe TreeNode* FindTreeMapNode(TreeHeadBase* head, MapKey* key) => (TreeNode*)FindNode(head, key);

    internal static unsafe void EraseTreeMap(TreeNodeList* list, TreeAllocator* allocator) => EraseTree(list, 56UL);

    internal static unsafe TreeNode* BuyTreeMapHead(TreeAllocator* allocator) => (TreeNode*)BuyHeadNode(56UL);

    internal static unsafe void DestroyTreeMap(TreeLinkBlock* self) => FreeTree(self, 56UL);

    // Opaque blocks: assigning copies the whole block, destroying clears it.
    internal static unsafe void AssignNativeBlock(NativeBlock* target, NativeBlock* source) => Buffer.MemoryCopy(source, target, 32, 32);

    internal static unsafe void AssignNativeBlock24(NativeBlock24* target, NativeBlock24* source) => Buffer.MemoryCopy(source, target, 24, 24);

    internal static unsafe void AssignNativeBlock32(NativeBlock32* target, NativeBlock32* source) => Buffer.MemoryCopy(source, target, 32, 32);

    internal static unsafe void DestroyNativeBlock24(NativeBlock24* target) => new Span<byte>(target, 24).Clear();

    /// <summary>Frees the string's text.</summary>
    internal static unsafe void DestroyCString(WTL.CString* target)
    {
        NativeMemory.Free(*(void**)target);
        *(long*)target = 0L;
    }

    /// <summary>Releases the exception held, a GCHandle in the first word.</summary>
    internal static unsafe void __ExceptionPtrDestroy(exception_ptr* ptr)
    {
        if (*(long*)ptr != 0L)
            GCHandle.FromIntPtr((IntPtr)(*(long*)ptr)).Free();
        new Span<byte>(ptr, 16).Clear();
    }

    /// <summary>Runs the destructor on each of count elements, last first.</summary>
    internal static unsafe void __ehvec_dtor(void* ptr, ulong size, ulong count, delegate*<void*, void> destructor)
    {
        for (ulong i = count; i > 0; i--)
            destructor((byte*)ptr + (i - 1) * size);
    }

    /// <summary>Initialises the module's static tables; this runtime has none to fill.</summary>
    internal static void FillStaticTables()
    {
    }

    // Module start-up and exit.
    internal static bool hqp() => ewc;

    internal static bool hqq() => evz;

    internal static void SetNativeStartupInitialized() => __scrt_current_native_startup_state = __scrt_native_startup_state.initialized;

    internal static unsafe void InitializeLanguageSupport(CrtImplementationDetails.LanguageSupport* languageSupport)
    {
        InitializeDefaultAppDomain(languageSupport);
        RegisterUnloadEvents(languageSupport);
        Interlocked.Exchange(ref unloadRegistrationState, 1);
    }

    internal static void ResetNativeStartupState() => __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;

    internal static void StoreTlsValue(object value) => sTlsValue = value;

    internal static object ReadTlsValue() => sTlsValue;

    internal static void ClearTlsValue() => sTlsValue = null;

    // No native exit callbacks are registered on this runtime, so running them does nothing.
    internal static void _app_exit_callback()
    {
    }

    internal static void _exit_callback()
    {
    }
}
