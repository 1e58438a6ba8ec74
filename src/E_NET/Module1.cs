/*
 * Wraps a native view pointer in disposable managed view classes, and gathers in Module1 the
 * static helpers that the rest of the module calls. The helpers size and free 56-byte tree nodes
 * and 4-byte int blocks, rejecting counts whose byte size would overflow and sending requests of
 * 4096 bytes or more to AllocateLargeBlock. Several helpers store a GCHandle's pointer in the
 * first slot of a native struct, so doc, view and load-error objects can be reached from native
 * memory until the slot is freed. The rest runs module load and unload: a shared moduleLoadCount,
 * a one-shot exitFlag, a reference-counted thread-local lock object, and exit lists.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using StlInternals;

namespace E_NET
{
    /// <summary>
    /// Base for managed views over a native EI_View; subclasses supply window creation and saving
    /// and set mIsRenderSystem.
    /// </summary>
    public abstract class E_NET_View_Base : IDisposable
    {
        /// <summary>
        /// Raw native view pointer handed in at construction; nothing in this class frees it.
        /// </summary>
        protected unsafe EI_View* mView;
        protected bool mIsRenderSystem;

        /// <summary>
        /// Stores the pointer without checking it, so a null view is kept as null.
        /// </summary>
        public unsafe E_NET_View_Base(EI_View* view)
        {
            this.mView = view;
        }

        public abstract IntPtr CreateWindowAndAttach(ValueType hwnd, int width, int height);
        public abstract void FileSaveSynchronous();

        /// <summary>
        /// Returns false unless a subclass constructor set mIsRenderSystem.
        /// </summary>
        public bool IsRenderSystem() { return mIsRenderSystem; }
        public unsafe EI_View* View() { return this.mView; }

        /// <summary>
        /// Empty hook; subclasses override it and call the base.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            // Dispose(true) runs the subclass override before finalization is suppressed.
            Dispose(true);
            GC.SuppressFinalize(this);
            // Keeps this object reachable until Dispose has finished.
            GC.KeepAlive(this);
        }
    }

    public partial class E_NET_View_RS : E_NET_View_Base
    {
        public unsafe E_NET_View_RS(EI_View* view) : base(view)
        {
            // Marks every instance of this class as a render-system view, so IsRenderSystem
            // returns true.
            mIsRenderSystem = true;
        }

        public override unsafe IntPtr CreateWindowAndAttach(ValueType hwnd, int width, int height)
        {
            // hwnd is unboxed as IntPtr, so a boxed value of any other type throws
            // InvalidCastException; the stored EI_View pointer is reinterpreted as EView* for the
            // native call.
            return (IntPtr)Module1.EHw_View_CreateWindowAndAttach((EView*)mView, (IntPtr)hwnd, width, height);
        }

        /// <summary>
        /// Does nothing for this view type.
        /// </summary>
        public override void FileSaveSynchronous() { }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}

namespace msclr
{
    internal struct _detail_class
    {
        /// <summary>
        /// _safe_true holds a non-null string reference and _safe_false holds null, so the two
        /// differ only by whether they are null.
        /// </summary>
        public static string _safe_true = _detail_class.dummy_struct.dummy_string;
        public static string _safe_false = null;

        public struct dummy_struct
        {
            public static readonly string dummy_string = "";
        }
    }
}

internal partial class Module1
{
    /// <summary>
    /// Set to 1 by the first OnUnloadEvent that gets past its Interlocked.Exchange; a later event
    /// sees 1 and does nothing until ResetExitFlag sets it back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int exitFlag;
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress progressBeforeExit;
    /// <summary>
    /// FixedAddressValueType keeps each of these static fields at one address for the life of the
    /// domain, so native code can hold a pointer to it.
    /// </summary>
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress progressAfterExit;
    /// <summary>
    /// OnUnloadEvent acts only while this is nonzero; ResetUnloadRegistration sets it to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int unloadRegistrationState;
    [FixedAddressValueType]
    internal static bool exitHandlerArmed;
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress progressOnLoad;
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress progressOnUnload;
    /// <summary>
    /// End of the domain exit list, held as an EncodePointer value; right after
    /// _initatexit_app_domain it equals the begin pointer, so the list starts empty.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// When non-null, GetTlsValueObject turns this into a GCHandle; SetTlsValueObject sets it to
    /// null.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* tlsValueHandle;
    /// <summary>
    /// Counts IncrementTlsRefCount calls not yet matched by DecrementTlsRefCount.
    /// </summary>
    [FixedAddressValueType]
    internal static int tlsRefCount;
    /// <summary>
    /// Capacity of the domain exit list in entries; 32 eight-byte entries fill the 256-byte block.
    /// </summary>
    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Kernel32 EncodePointer; a value it returns is not a usable address until DecodePointer
    /// reverses it.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* EncodePointer(void* _Ptr);

    /// <summary>
    /// Sized operator delete: frees a block that @new or AllocateLargeBlock gave.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static unsafe void delete(void* ptr, ulong size) => NativeMemory.Free(ptr);

    /// <summary>
    /// Exit-time cleanup of the C runtime without ending the process: flushes standard output.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static void _cexit() => Console.Out.Flush();

    internal static unsafe NodeHandle* AllocateNodes(NodeAllocator* allocator, ulong _Count)
    {
        // The limit is the largest count whose size at 56 bytes per node still fits in a 64-bit
        // size; above it ThrowArrayTooLong is called before the multiply can overflow.
        if (_Count > 329406144173384850ul)
        {
            ThrowArrayTooLong();
        }

        ulong byteCount = _Count * 56ul;
        if (byteCount == 0ul)
        {
            return null;
        }

        // Requests of 4096 bytes or more go through AllocateLargeBlock, smaller ones through @new; the
        // deallocation path has to match this split.
        return (NodeHandle*)(byteCount >= 4096ul ? AllocateLargeBlock(byteCount) : @new(byteCount));
    }

    /// <summary>
    /// Reinterprets the holder as a NodeBlock and passes it to DestroyOptionsTree.
    /// </summary>
    internal static unsafe void FreeNodeBlock(NodeAllocatorHolder* holder)
    {
        DestroyOptionsTree((NodeBlock*)holder);
    }

    /// <summary>
    /// Returns the same limit AllocateNodes checks, whatever view is given.
    /// </summary>
    internal static unsafe ulong MaxNodeCount(NodeAllocatorView* view)
    {
        return 329406144173384850ul;
    }

    internal static unsafe NodeAllocator* AsNodeAllocator(NodeAllocatorView* view)
    {
        return (NodeAllocator*)view;
    }

    internal static unsafe ulong MaxAllocatorCount(NodeAllocator* allocator)
    {
        return 329406144173384850ul;
    }

    internal static unsafe NodeAllocator* AsAllocatorBase(NodeAllocatorBase* allocatorBase)
    {
        return (NodeAllocator*)allocatorBase;
    }

    internal static unsafe int* ForwardIntPointer(int* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Frees one node through delete; the 56-byte size is passed but delete ignores it and calls
    /// NativeMemory.Free.
    /// </summary>
    internal static unsafe void DeallocateNode(NodeAllocator* _Al, NodeHandle* _Ptr)
    {
        delete(_Ptr, 56ul);
    }

    internal static unsafe void AssignNodePointer(NodeHandle** _Obj, NodeHandle** source)
    {
        *_Obj = *source;
    }

    internal static unsafe void DestroyNodePointer(NodeHandle** _Obj)
    {
    }

    internal static unsafe OptionsMapEntry* ForwardValuePointer(OptionsMapEntry* _Val)
    {
        return _Val;
    }

    internal static unsafe void DestroyValuePointer(NodeAllocator* allocator, OptionsMapEntry* _Ptr)
    {
    }

    /// <summary>
    /// Stores the new pointer and returns the old one through a plain read and write, with no
    /// atomic step.
    /// </summary>
    internal static unsafe NodeHandle* ExchangeNodePointer(NodeHandle** _Val, void** _New_val)
    {
        NodeHandle* previous = *_Val;
        *_Val = (NodeHandle*)*_New_val;
        return previous;
    }

    internal static unsafe NodeIterator* ForwardIterator(NodeIterator* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Does nothing; no ints are copied from first to last here.
    /// </summary>
    internal static unsafe void ConstructRange(IntVector* storage, int* first, int* last)
    {
    }

    /// <summary>
    /// 4611686018427387903 is the largest count whose size at 4 bytes per int still fits in 64
    /// bits, the same limit AllocateIntBlock and IntBlockByteSize check.
    /// </summary>
    internal static unsafe ulong MaxVectorCount(IntVector* storage)
    {
        return 4611686018427387903ul;
    }

    internal static unsafe StorageBase* AsUninitializedStorage(NodeAllocatorView* view)
    {
        return (StorageBase*)view;
    }

    internal static unsafe NodeAllocator* ForwardAllocator(NodeAllocator* allocator)
    {
        return allocator;
    }

    internal static unsafe IntVectorStorage* AsIntegerStorage(IntVector* storage)
    {
        return (IntVectorStorage*)storage;
    }

    internal static unsafe ulong MaxIntegerCount(IntVectorStorage* storage)
    {
        return 4611686018427387903ul;
    }

    internal static unsafe StorageBase* AsStorageBase(StorageView* view)
    {
        return (StorageBase*)view;
    }

    internal static unsafe IntVectorStorage* AsIntegerHandle(IntStorageHandle* handle)
    {
        return (IntVectorStorage*)handle;
    }

    internal static unsafe void AssignInt(int* _Obj, int* source)
    {
        *_Obj = *source;
    }

    /// <summary>
    /// Reads the count through its pointer and passes it to AllocateIntBlock, which also does the
    /// overflow check.
    /// </summary>
    internal static unsafe int* AllocateIntsFromCount(IntVectorStorage* _Al, ulong* _Count)
    {
        return AllocateIntBlock(_Al, *_Count);
    }

    internal static unsafe int* PassThroughIntPointer(int* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void AssignIntAt(IntVectorStorage* storage, int* _Ptr, int* source)
    {
        *_Ptr = *source;
    }

    internal static unsafe int* DereferenceIntPointer(int** _It)
    {
        return *_It;
    }

    internal static unsafe MapKey* AsTypeStorage(OptionsMapEntry* _Val)
    {
        return (MapKey*)_Val;
    }

    internal static unsafe NodeHandle** ForwardNodePointer(NodeHandle** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void CopyNodePointer(NodeHandle** _Obj, NodeHandle** source)
    {
        *_Obj = *source;
    }

    internal static unsafe NodeHandle** ForwardNodePointerRef(NodeHandle** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same exchange as ExchangeNodePointer, except the new value is read from a typed node
    /// pointer.
    /// </summary>
    internal static unsafe NodeHandle* SwapNodePointer(NodeHandle** _Val, NodeHandle** _New_val)
    {
        NodeHandle* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }

    internal static unsafe void ReleaseNodeBlock(NodeAllocator* _Al, NodeHandle* _Ptr)
    {
        delete(_Ptr, 56ul);
    }

    internal static unsafe NodeHandle** ForwardNodePointerSlot(NodeHandle** _Val)
    {
        return _Val;
    }

    internal static unsafe void DestroyStorage(StorageRef* storage)
    {
    }

    internal static unsafe int* AllocateIntBlock(IntVectorStorage* storage, ulong _Count)
    {
        if (_Count > 4611686018427387903ul)
        {
            ThrowArrayTooLong();
        }

        ulong byteCount = _Count * 4ul;
        if (byteCount == 0ul)
        {
            return null;
        }

        // 4096 bytes, that is 1024 ints, is the first size routed to AllocateLargeBlock.
        return (int*)(byteCount >= 4096ul ? AllocateLargeBlock(byteCount) : @new(byteCount));
    }

    internal static unsafe int* ForwardIntAddress(int* _Val)
    {
        return _Val;
    }

    internal static unsafe int* DereferenceIntAddress(int** _Val)
    {
        return *_Val;
    }

    internal static unsafe NodeHandle** ForwardNodeSlot(NodeHandle** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Runs the same limit check as AllocateIntBlock but only returns the size; for example, 10
    /// gives 40.
    /// </summary>
    internal static ulong IntBlockByteSize(ulong _Count)
    {
        if (_Count > 4611686018427387903ul)
        {
            ThrowArrayTooLong();
        }
        return _Count * 4ul;
    }

    /// <summary>
    /// Placement form: returns _Where unchanged and ignores size and tag, so the caller builds the
    /// object in memory it already owns.
    /// </summary>
    internal static unsafe void* PlacementNew(ulong size, void* _Where, l.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal static unsafe int* ForwardIntSlot(int* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Pins the document object with a normal GCHandle and writes the handle into the first
    /// pointer-sized slot of data; that handle stays live until FreeDocHandleSlot frees it.
    /// </summary>
    internal static unsafe E_NET.E_NET_XSection_Doc_Data* AllocateDocHandle(E_NET.E_NET_XSection_Doc_Data* data, IEdw.IEdw_Doc* inDoc)
    {
        *(void**)data = GCHandle.ToIntPtr(GCHandle.Alloc((object)*inDoc)).ToPointer();
        return data;
    }

    /// <summary>
    /// Frees the GCHandle in the slot first; only when bit 1 of flags is set is the 8-byte block
    /// holding that slot also freed.
    /// </summary>
    internal static unsafe void* ReleaseDocData(E_NET.E_NET_XSection_Doc_Data* data, uint flags)
    {
        FreeDocHandleSlot((msclr.DocHandleSlot*)data);
        if ((flags & 1u) != 0u)
        {
            delete(data, 8ul);
        }
        return data;
    }

    /// <summary>
    /// Frees the handle in the slot but leaves the block itself in place.
    /// </summary>
    internal static unsafe void FinalizeDocData(E_NET.E_NET_XSection_Doc_Data* data)
    {
        FreeDocHandleSlot((msclr.DocHandleSlot*)data);
    }

    internal static unsafe void ReleaseMessageSubscriber(E_NET.E_NET_XSection_View_Data.ESubscriber_mMsgSubscriber* subscriber)
    {
        UnsubscribeXSectionViewSubscriber((XSectionViewSubscriber*)subscriber);
    }

    internal static unsafe E_NET.E_NET_XSection_View GetViewFromHandle(msclr.ViewHandleRef* handleRef)
    {
        return ResolveViewHandle((ViewHandle*)handleRef);
    }

    /// <summary>
    /// Allocates a normal GCHandle for the view and writes it into the slot; that handle stays live
    /// until FreeViewHandle frees it.
    /// </summary>
    internal static unsafe msclr.ViewHandleRef* StoreViewHandle(msclr.ViewHandleRef* handleRef, E_NET.E_NET_XSection_View _ptr)
    {
        *(void**)handleRef = GCHandle.ToIntPtr(GCHandle.Alloc(_ptr)).ToPointer();
        return handleRef;
    }

    internal static unsafe void ReleaseTreeHeadBlock(TreeHead* head)
    {
        ReleaseTreeHead((TreeHeadBase*)head);
    }

    /// <summary>
    /// The iterator's first 8 bytes are a node pointer, and the entry starts 32 bytes into that
    /// node.
    /// </summary>
    internal static unsafe TreeMapEntry* GetIteratorValueAddress(TreeIterator* iterator)
    {
        return (TreeMapEntry*)(*(byte**)iterator + 32);
    }

    /// <summary>
    /// Two iterators are equal exactly when their stored node pointers are equal.
    /// </summary>
    internal static unsafe bool IteratorNotEqual(TreeIteratorBase* left, TreeIteratorBase* _Right)
    {
        return *(long*)left != *(long*)_Right;
    }

    /// <summary>
    /// Writes into result whatever node FindTreeMapNode returns for the key; nothing in this method
    /// adds a node.
    /// </summary>
    internal static unsafe TreeIterator* InsertNodeByKey(TreeHeadBase* head, TreeIterator* result, MapKey* _Keyval)
    {
        *(TreeNode**)result = FindTreeMapNode(head, _Keyval);
        return result;
    }

    /// <summary>
    /// Copies the head's first 8 bytes, its node pointer, into the iterator.
    /// </summary>
    internal static unsafe TreeIterator* AssignIteratorFromBase(TreeHeadBase* head, TreeIterator* result)
    {
        *(long*)result = *(long*)head;
        return result;
    }

    /// <summary>
    /// Passes the same head address to EraseTreeMap as both the node list and the allocator.
    /// </summary>
    internal static unsafe void ReleaseTreeHead(TreeHeadBase* head)
    {
        EraseTreeMap((TreeNodeList*)head, (TreeAllocator*)head);
    }

    [SecuritySafeCritical]
    internal static unsafe E_NET.E_NET_XSection_View ResolveViewHandle(ViewHandle* handle)
    {
        // Reads the handle pointer from the slot and returns its target cast to the view type.
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(void**)handle));
        return (E_NET.E_NET_XSection_View)gcHandle.Target;
    }

    [SecurityCritical]
    internal static unsafe void FreeViewHandle(ViewHandle* handle)
    {
        // Frees the handle and then zeroes the slot, so the freed pointer is not left stored.
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(void**)handle));
        gcHandle.Free();
        *(long*)handle = 0L;
    }

    internal static unsafe ViewHandle* AllocateViewHandle(ViewHandle* handle, E_NET.E_NET_XSection_View view)
    {
        *(void**)handle = GCHandle.ToIntPtr(GCHandle.Alloc(view)).ToPointer();
        return handle;
    }

    /// <summary>
    /// Resolves the handle each time, so the slot must still hold a live handle when this is
    /// called.
    /// </summary>
    internal static unsafe bool HasViewHandle(msclr.ViewHandleRef* handleRef)
    {
        return ResolveViewHandle((ViewHandle*)handleRef) != null;
    }

    /// <summary>
    /// Only the node pointer is stored; the list argument is not used.
    /// </summary>
    internal static unsafe TreeIterator* InitializeIteratorNode(TreeIterator* iterator, TreeNode* node, TreeNodeList* list)
    {
        *(TreeNode**)iterator = node;
        return iterator;
    }

    internal static unsafe TreeIteratorBase* InitializeIteratorBase(TreeIteratorBase* iterator, TreeNode* node, TreeNodeList* list)
    {
        *(TreeNode**)iterator = node;
        return iterator;
    }

    internal static unsafe bool IteratorEquals(TreeIteratorBase* left, TreeIteratorBase* _Right)
    {
        return *(long*)left == *(long*)_Right;
    }

    internal static unsafe TreeMapEntry* GetIteratorHeadAddress(TreeIteratorBase* iterator)
    {
        return (TreeMapEntry*)(*(byte**)iterator + 32);
    }

    internal static unsafe TreeNodeIterator* InitializeNodeIterator(TreeNodeIterator* iterator, TreeNode* _Pnode, TreeNodeList* _Plist)
    {
        *(TreeNode**)iterator = _Pnode;
        return iterator;
    }

    internal static unsafe TreeNodeList* AsTreeList(TreeHeadBase* head)
    {
        return (TreeNodeList*)head;
    }

    internal static unsafe TreeAllocator* AsTreeMap(TreeHeadBase* head)
    {
        return (TreeAllocator*)head;
    }

    internal static unsafe TreeAllocator* AsTreeNodeMap(TreeNodeMap* map)
    {
        return (TreeAllocator*)map;
    }

    /// <summary>
    /// Stores the node BuyTreeMapHead returns into the first slot of the head.
    /// </summary>
    internal static unsafe void AssignTreeHeadNode(TreeHeadBase* head)
    {
        *(TreeNode**)head = BuyTreeMapHead((TreeAllocator*)head);
    }

    internal static unsafe TreeNodeList* ForwardTreeList(TreeNodeList* _Val)
    {
        return _Val;
    }

    internal static unsafe void ReleaseTreeLinks(TreeLinks* links)
    {
        DestroyTreeMap((TreeLinkBlock*)links);
    }

    internal static unsafe TreeNodeList* AsTreeListRef(TreeHeadBase* head)
    {
        return (TreeNodeList*)head;
    }

    /// <summary>
    /// Same node sizing and 4096-byte split as AllocateNodes, returning a TreeNode pointer.
    /// </summary>
    internal static unsafe TreeNode* AllocateTreeNodes(TreeAllocator* allocator, ulong _Count)
    {
        if (_Count > 329406144173384850ul)
        {
            ThrowArrayTooLong();
        }

        ulong byteCount = _Count * 56ul;
        if (byteCount == 0ul)
        {
            return null;
        }

        return (TreeNode*)(byteCount >= 4096ul ? AllocateLargeBlock(byteCount) : @new(byteCount));
    }

    internal static unsafe void ReleaseTreeNodeBlock(TreeNodeBlock* block)
    {
        DestroyTreeMap((TreeLinkBlock*)block);
    }

    internal static unsafe ulong MaxTreeNodeCount(TreeHeadBase* head)
    {
        return 329406144173384850ul;
    }

    internal static unsafe TreeAllocator* AsTreeMapRef(TreeHeadBase* head)
    {
        return (TreeAllocator*)head;
    }

    internal static unsafe ulong MaxTreeMapCount(TreeAllocator* allocator)
    {
        return 329406144173384850ul;
    }

    internal static unsafe TreeAllocator* AsTreeMapNodeRef(TreeNodeMap* map)
    {
        return (TreeAllocator*)map;
    }

    /// <summary>
    /// Frees through delete like DeallocateNode; the size argument has no effect.
    /// </summary>
    internal static unsafe void DeallocateTreeNode(TreeAllocator* _Al, TreeNode* _Ptr)
    {
        delete(_Ptr, 56ul);
    }

    internal static unsafe void AssignTreeNodePointer(TreeNode** _Obj, TreeNode** source)
    {
        *_Obj = *source;
    }

    internal static unsafe void DestroyTreeNodePointer(TreeNode** _Obj)
    {
    }

    internal static unsafe TreeMapEntry* ForwardTreeValue(TreeMapEntry* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Does nothing; the entry is left in place.
    /// </summary>
    internal static unsafe void DestroyTreeValue(TreeAllocator* allocator, TreeMapEntry* _Ptr)
    {
    }

    internal static unsafe TreeNode* ExchangeTreeNodePointer(TreeNode** _Val, void** _New_val)
    {
        TreeNode* previous = *_Val;
        *_Val = (TreeNode*)*_New_val;
        return previous;
    }

    internal static unsafe TreeNodeList* ForwardTreeListSlot(TreeNodeList* _Val)
    {
        return _Val;
    }

    internal static unsafe StorageBase* AsTreeStorage(TreeHeadBase* head)
    {
        return (StorageBase*)head;
    }

    internal static unsafe TreeAllocator* ForwardTreeAllocator(TreeAllocator* allocator)
    {
        return allocator;
    }

    internal static unsafe StorageBase* AsTreeStorageAlt(TreeStorage* storage)
    {
        return (StorageBase*)storage;
    }

    internal static unsafe MapKey* AsTreeTypeStorage(TreeMapEntry* _Val)
    {
        return (MapKey*)_Val;
    }

    internal static unsafe TreeNode** ForwardTreeNodePointer(TreeNode** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void CopyTreeNodePointer(TreeNode** _Obj, TreeNode** source)
    {
        *_Obj = *source;
    }

    internal static unsafe TreeNode** ForwardTreeNodePointerRef(TreeNode** _Arg)
    {
        return _Arg;
    }

    internal static unsafe TreeNode* SwapTreeNodePointer(TreeNode** _Val, TreeNode** _New_val)
    {
        TreeNode* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }

    internal static unsafe void ReleaseTreeNode(TreeAllocator* _Al, TreeNode* _Ptr)
    {
        delete(_Ptr, 56ul);
    }

    internal static unsafe TreeNode** ForwardTreeNodeSlot(TreeNode** _Val)
    {
        return _Val;
    }

    internal static unsafe TreeNode** ForwardTreeNodeArg(TreeNode** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns _Where unchanged, like the other PlacementNew overload.
    /// </summary>
    internal static unsafe void* PlacementNew(ulong size, void* _Where, bg.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Wraps both the first load failure and the one raised while cleaning it up, so neither is
    /// lost.
    /// </summary>
    internal static void ThrowNestedLoadFailure(Exception innerException, Exception nestedException)
    {
        throw new CrtImplementationDetails.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadError(string errorMessage)
    {
        throw new CrtImplementationDetails.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadErrorWithInner(string errorMessage, Exception innerException)
    {
        throw new CrtImplementationDetails.ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Adds the handler to ModuleUninitializer, which calls it when the module is unloaded.
    /// </summary>
    internal static void RegisterUnloadHandler(EventHandler handler)
    {
        CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Returns true only when the recorded reason is above 1, so 0 and 1 both give false.
    /// </summary>
    internal static bool __scrt_is_safe_for_managed_code()
    {
        uint common_reason = __scrt_native_dllmain_reason;

        return (common_reason > 1u);
    }

    /// <summary>
    /// Ignores the cookie and always returns 0.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe int KeepAliveCookie(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [SecuritySafeCritical]
    internal static bool ShouldRunExitCleanup()
    {
        // True when hqp() holds and evz is false, or when hqq() holds, ewf is false and native
        // startup is still uninitialized.
        return (hqp() && !evz) || (hqq() && !ewf && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized);
    }

    internal static bool IsNativeExitPending()
    {
        return nativeExitPending;
    }

    internal static void ResetUnloadRegistration()
    {
        unloadRegistrationState = 0;
    }

    internal static void ResetExitFlag()
    {
        exitFlag = 0;
    }

    internal static void ResetArmedFlag()
    {
        exitHandlerArmed = false;
    }

    internal static void ResetProgressOnLoad()
    {
        progressOnLoad = CrtImplementationDetails.Progress.NotStarted;
    }

    internal static void ResetProgressBeforeExit()
    {
        progressBeforeExit = CrtImplementationDetails.Progress.NotStarted;
    }

    internal static void ResetProgressOnUnload()
    {
        progressOnUnload = CrtImplementationDetails.Progress.NotStarted;
    }

    internal static void ResetProgressAfterExit()
    {
        progressAfterExit = CrtImplementationDetails.Progress.NotStarted;
    }

    [SecuritySafeCritical]
    internal static unsafe void InitializeDefaultAppDomain(CrtImplementationDetails.LanguageSupport* languageSupport)
    {
        // The message is set before SetNativeStartupInitialized, so a failure in that call is
        // reported as a default-appdomain failure.
        SetLoadErrorMessage((LoadStateHandle*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        SetNativeStartupInitialized();
    }

    [SecurityCritical]
    internal static unsafe void RegisterUnloadEvents(CrtImplementationDetails.LanguageSupport* languageSupport)
    {
        // The message is replaced before registering, so a failure here names the unload-event
        // step.
        SetLoadErrorMessage((LoadStateHandle*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
        RegisterUnloadHandler(new EventHandler(OnUnloadEvent));
    }

    [SecurityCritical]
    internal static void InvokeAppExitCallback()
    {
        _app_exit_callback();
    }

    [SecurityCritical]
    internal static unsafe int RunExitCleanup(void* cookie)
    {
        // _exit_callback runs first; the flags are cleared only after it returns.
        _exit_callback();
        evz = false;

        // Only when ewc is set are standard output flushed and the native startup state set back
        // to uninitialized; ewc is then cleared so this branch runs at most once until it is set
        // again.
        if (ewc)
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            ewc = false;
        }

        ewf = false;
        return 0;
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    [SecurityCritical]
    internal static void OnUnloadEvent(object sender, EventArgs e)
    {
        // Interlocked.Exchange returns the old value, so when unload events arrive together only
        // the first to find 0 runs the cleanup.
        if (unloadRegistrationState != 0 && Interlocked.Exchange(ref exitFlag, 1) == 0)
        {
            // Only the last module instance, when moduleLoadCount reaches zero, runs ResetNativeStartupState.
            bool l_finalCleanup = Interlocked.Decrement(ref moduleLoadCount) == 0;

            // The app exit callback runs for every instance that gets past the guard, before any
            // shared reset.
            InvokeAppExitCallback();

            if (l_finalCleanup)
            {
                ResetNativeStartupState();
            }
        }
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static unsafe void ReleaseFailedLoad(CrtImplementationDetails.LanguageSupport* languageSupport, Exception innerException)
    {
        try
        {
            // Undoes the count that LoadModuleSafely raised, and resets native startup state if
            // this was the last loaded instance.
            bool l_finalCleanup = Interlocked.Decrement(ref moduleLoadCount) == 0;

            InvokeAppExitCallback();

            if (l_finalCleanup)
            {
                ResetNativeStartupState();
            }
        }
        catch (Exception __exception)
        {
            // A failure during this cleanup is combined with the original load error instead of
            // replacing it.
            ThrowNestedLoadFailure(innerException, __exception);
        }
    }

    [SecurityCritical]
    internal static unsafe CrtImplementationDetails.LanguageSupport* CreateLoadStateHandle(CrtImplementationDetails.LanguageSupport* languageSupport)
    {
        // The slot first holds a handle whose target is null; SetLoadErrorMessage fills it later.
        CreateEmptyLoadStateHandle((LoadStateHandle*)languageSupport);
        return languageSupport;
    }

    [SecurityCritical]
    internal static unsafe void ReleaseLoadState(CrtImplementationDetails.LanguageSupport* languageSupport)
    {
        FreeLoadStateHandle((LoadStateHandle*)languageSupport);
    }

    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void LoadModuleSafely(CrtImplementationDetails.LanguageSupport* languageSupport)
    {
        // Records whether moduleLoadCount was raised, so the catch undoes only a count this call
        // added.
        bool l_incremented = false;

        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // Sets the default message before anything else can fail, so GetLoadErrorMessage has
            // text in the catch unless a later call replaced it.
            SetLoadErrorMessage((LoadStateHandle*)languageSupport, "The C++ module failed to load.\n");

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                // The increment and the flag are set inside a finally of an empty try, so a thread
                // abort cannot land between them and leave the count and the flag out of step.
                Interlocked.Increment(ref moduleLoadCount);

                l_incremented = true;
            }

            InitializeLanguageSupport(languageSupport);
        }
        catch (Exception __exception)
        {
            // The count is undone only if it was raised, which keeps moduleLoadCount balanced.
            if (l_incremented)
            {
                ReleaseFailedLoad(languageSupport, __exception);
            }

            // Always rethrows as ModuleLoadException with the latest stored message, even after
            // ReleaseFailedLoad ran.
            ThrowModuleLoadErrorWithInner(GetLoadErrorMessage((LoadStateHandle*)languageSupport), __exception);
        }
    }

    [SecuritySafeCritical]
    internal static unsafe string GetLoadErrorMessage(LoadStateHandle* handle)
    {
        // The slot holds a GCHandle pointer whose target is the current error message string.
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(void**)handle));
        return (string)gcHandle.Target;
    }

    [SecurityCritical]
    internal static unsafe LoadStateHandle* SetLoadErrorMessage(LoadStateHandle* handle, string value)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(void**)handle));
        // Changes the handle's target in place, so the slot's pointer stays the same.
        gcHandle.Target = value;
        return handle;
    }

    [SecurityCritical]
    internal static unsafe void FreeLoadStateHandle(LoadStateHandle* handle)
    {
        GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(void**)handle));
        // The slot is zeroed after the free, so the freed pointer is not left stored.
        gcHandle.Free();
        *(long*)handle = 0L;
    }

    [SecuritySafeCritical]
    internal static unsafe LoadStateHandle* CreateEmptyLoadStateHandle(LoadStateHandle* handle)
    {
        *(void**)handle = GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToPointer();
        return handle;
    }

    [SecurityCritical]
    internal static unsafe ValueType GetTlsValueObject()
    {
        // A null field means no handle is cached, and null is returned.
        if (tlsValueHandle != null)
        {
            return GCHandle.FromIntPtr(new IntPtr(tlsValueHandle));
        }

        return null;
    }

    [SecurityCritical]
    internal static unsafe void SetTlsValueObject(object value)
    {
        // Clears the cached handle before StoreTlsValue stores the new value.
        tlsValueHandle = null;
        // StoreTlsValue is called only after the cached handle has been cleared.
        StoreTlsValue(value);
    }

    [SecurityCritical]
    internal static bool HasTlsValue()
    {
        return ReadTlsValue() != null;
    }

    [SecurityCritical]
    internal static void IncrementTlsRefCount()
    {
        // When no value exists, a new object is stored and the count starts over from 0, so the
        // first call leaves it at 1.
        if (!HasTlsValue())
        {
            SetTlsValueObject(new object());
            tlsRefCount = 0;
        }

        tlsRefCount = tlsRefCount + 1;
    }

    [SecurityCritical]
    internal static void DecrementTlsRefCount()
    {
        // Decrements without a floor, so an extra call takes the count below 0.
        tlsRefCount = tlsRefCount - 1;

        // When the count returns to zero ClearTlsValue is called; calls have to come in pairs with
        // IncrementTlsRefCount.
        if (tlsRefCount == 0)
        {
            ClearTlsValue();
        }
    }

    [SecurityCritical]
    internal static void EnterTlsLock()
    {
        // The thread-local object itself is the Monitor lock, so enter and exit have to read the
        // same object.
        Monitor.Enter(ReadTlsValue());
    }

    [SecurityCritical]
    internal static void ExitTlsLock()
    {
        Monitor.Exit(ReadTlsValue());
    }

    [SecurityCritical]
    internal static bool TryEnterTlsLock()
    {
        // Returns whether the lock was taken; a caller should exit only when this returned true.
        bool l_locked = false;

        if (HasTlsValue())
        {
            EnterTlsLock();

            l_locked = true;
        }

        return l_locked;
    }

    [SecurityCritical]
    internal static bool TryExitTlsLock()
    {
        bool l_locked = false;

        if (HasTlsValue())
        {
            ExitTlsLock();

            l_locked = true;
        }

        return l_locked;
    }

    [SecurityCritical]
    internal static bool EnsureTlsValue()
    {
        // Raises the reference count first, which creates the value when it is missing, then
        // reports whether a value is present.
        IncrementTlsRefCount();
        return HasTlsValue();
    }

    [SecurityCritical]
    internal static void ReleaseTlsRef()
    {
        DecrementTlsRefCount();
    }

    /// <summary>
    /// Returns 1 and sets up an empty list only when EnsureTlsValue succeeds, otherwise 0.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int _initatexit_m()
    {
        int result = 0;

        if (EnsureTlsValue())
        {
            // 256 bytes hold 32 eight-byte function pointers, matching the list size of 32 set
            // below.
            IntPtr block = Marshal.AllocHGlobal(256);
            __onexitbegin_m = (delegate*<void>*)EncodePointer(block.ToPointer());
            // Begin and end are both set to the same encoded pointer, which marks the list as
            // empty.
            __onexitend_m = __onexitbegin_m;
            __exit_list_size_m = 32ul;
            result = 1;
        }

        return result;
    }

    [SecurityCritical]
    internal static unsafe int _initatexit_app_domain()
    {
        // Unlike _initatexit_m, this returns 1 even when EnsureTlsValue fails and no list is
        // built.
        if (EnsureTlsValue())
        {
            IntPtr block = Marshal.AllocHGlobal(256);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(block.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32ul;
        }

        return 1;
    }

    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void __ehvec_dtor(void* ptr, ulong size, int count, delegate*<void*, void> destructor)
    {
        // Widens count to ulong and calls the overload that takes a ulong count.
        __ehvec_dtor(ptr, size, (ulong)count, destructor);
    }

    internal static ModuleHandle GetThisModuleHandle()
    {
        // Takes the module from a type defined in this assembly, so tokens are resolved against
        // this module.
        return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
    }

    [SecurityCritical]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        ModuleHandle module = GetThisModuleHandle();
        // The function pointer's bits are treated as a metadata token and cut to 32 bits before
        // being resolved in this module.
        RuntimeMethodHandle method = module.ResolveMethodHandle((int)(long)(void*)methodToken);
        // Returns the runtime entry point for the resolved method.
        return (delegate*<void*>)method.GetFunctionPointer().ToPointer();
    }
}
