/*
 * Provides raw-memory helpers for a layer that bridges native scene, markup and view data with
 * managed objects. Most helpers treat a container, iterator or cursor as plain 8-byte fields and
 * read, write or compare the first field as a pointer. Vector slots are reached as the base
 * pointer plus the position times the element size. Set and options-map elements sit 32 bytes into
 * their nodes. AllocateLayerBuffer and AllocateContainerProxies cap the count, return null for
 * zero and split requests at 4096 bytes between AllocateLargeBlock and new. Managed objects
 * referenced from native memory are kept as GCHandle values: Set or Write helpers store them, Read
 * helpers resolve them, and Free helpers release them and zero the slot.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
  internal static unsafe void ReleaseBufferPointer(sbyte** _Obj)
  {
  }

  /// <summary>
  /// Returns its argument unchanged, so callers can pass a buffer pointer through without any copy
  /// or ownership change.
  /// </summary>
  internal static unsafe sbyte** PassBufferPointer(sbyte** _Arg) => _Arg;

  /// <summary>
  /// Walks from the view to its animation manager, then to the animation for entry 0, and sets its
  /// played flag. Any null link along the way ends the call silently, so the caller cannot tell
  /// whether the flag was applied.
  /// </summary>
  internal static unsafe void SetAnimationPlayed(HoopsView* inHoopsView, [MarshalAs(UnmanagedType.U1)] bool inPlayed)
  {
    // A null view returns before any native call is made.
    if (inHoopsView == null)
      return;
    // A view without an animation manager yields null here, and the method stops with no state
    // changed.
    EModelAnimationMgr* modelAnimationMgr = Module1.EHw_View_GetAnimationMgr(inHoopsView);
    if (modelAnimationMgr == null)
      return;
    // EHw_View_GetAnimationEntry is called with index 0 to pick the entry from the view. EModelAnimationMgr_GetAnimation maps that entry to an
    // animation through the manager, and EModelAnimation_GetPointer extracts the animation pointer.
    EModelAnimation* emodelAnimationPtr = Module1.EModelAnimation_GetPointer(Module1.EModelAnimationMgr_GetAnimation(modelAnimationMgr, Module1.EHw_View_GetAnimationEntry(inHoopsView, 0)));
    // The manager may map entry 0 to no animation. In that case the played flag is not set
    // anywhere.
    if (emodelAnimationPtr == null)
      return;
    Module1.EModelAnimation_SetPlayed(emodelAnimationPtr, inPlayed);
  }

  internal static unsafe void delete(void* ptr, void* place, an.__clr_placement_new_t tag)
  {
  }

  /// <summary>
  /// Returns _Where unchanged, so construction happens in memory the caller already owns. The size
  /// and the tag only choose this overload and are not used.
  /// </summary>
  internal static unsafe void* PlacementNew(ulong size, void* _Where, an.__clr_placement_new_t tag) => _Where;

  /// <summary>
  /// Strict less-than on EComponent_GetId. Two components with equal ids compare as not less in either
  /// direction.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsComponentIdLess(EScnComponentIdSorter* sorter, EScnComponent* left, EScnComponent* right) => Module1.EComponent_GetId(left) < Module1.EComponent_GetId(right);

  /// <summary>
  /// The first 8 bytes of the vector hold the pointer to slot 0, and each slot is 8 bytes wide. For
  /// example, _Pos 3 gives base + 24. No bounds check is made, so _Pos must be below the element
  /// count.
  /// </summary>
  internal static unsafe EScnComponent** ComponentSlotAt(StlInternals.ComponentVector* self, ulong _Pos) => (EScnComponent**) (_Pos * 8UL + (ulong) *(long*) self);

  /// <summary>
  /// Copies the vector's first field, the address of slot 0, into result. The iterator then starts
  /// at the first element. result is returned so the call can be chained.
  /// </summary>
  internal static unsafe StlInternals.ComponentVectorIterator* CopyVectorIterator(StlInternals.ComponentVector* self, StlInternals.ComponentVectorIterator* result)
  {
    *(long*) result = *(long*) self;
    return result;
  }

  /// <summary>
  /// Only ptr is stored in the iterator. The container argument is ignored, so the iterator carries
  /// no link back to its vector.
  /// </summary>
  internal static unsafe StlInternals.ComponentVectorIterator* InitComponentIterator(StlInternals.ComponentVectorIterator* self, EScnComponent** ptr, StlInternals._Container_base0* container)
  {
    *(long*) self = (long) ptr;
    return self;
  }

  /// <summary>
  /// Stores _Parg as the cursor position. _Pvector is ignored, so comparing cursors from different
  /// vectors only compares addresses.
  /// </summary>
  internal static unsafe StlInternals.ComponentVectorCursor* InitComponentCursor(StlInternals.ComponentVectorCursor* self, EScnComponent** _Parg, StlInternals._Container_base0* _Pvector)
  {
    *(long*) self = (long) _Parg;
    return self;
  }

  /// <summary>
  /// Reads the slot address held in the iterator. The element pointer itself is not dereferenced.
  /// </summary>
  internal static unsafe EScnComponent** ComponentIteratorDeref(StlInternals.ComponentVectorIterator* _It) => (EScnComponent**) *(long*) _It;

  internal static unsafe StlInternals.aky* PassThroughSentinel(StlInternals.aky* _Val) => _Val;

  /// <summary>
  /// Same read as ComponentIteratorDeref: the iterator's single field is the slot address.
  /// </summary>
  internal static unsafe EScnComponent** ComponentIteratorPtr(StlInternals.ComponentVectorIterator* self) => (EScnComponent**) *(long*) self;

  internal static unsafe void ClearComponentRange(StlInternals.ComponentVectorIterator* _First, StlInternals.ComponentVectorIterator* _Last)
  {
  }

  internal static unsafe EScnComponent** PassComponentPointer(EScnComponent** _Ptr) => _Ptr;

  internal static unsafe EScnComponent** PassComponentArg(EScnComponent** _Arg) => _Arg;

  /// <summary>
  /// Forwards to CopyComponentPointers and returns whatever it returns. The argument order (_First,
  /// _Last, _Dest) is kept unchanged.
  /// </summary>
  internal static unsafe EScnComponent** CopyComponentRange(
    EScnComponent** _First,
    EScnComponent** _Last,
    EScnComponent** _Dest)
  {
    return Module1.CopyComponentPointers(_First, _Last, _Dest);
  }

  /// <summary>
  /// Swaps the two slot contents, meaning the component pointers, not the components. Passing the
  /// same slot twice leaves it as it was.
  /// </summary>
  internal static unsafe void SwapComponents(EScnComponent** _Left, EScnComponent** _Right)
  {
    EScnComponent* scnComponent = *_Left;
    *_Left = *_Right;
    *_Right = scnComponent;
  }

  /// <summary>
  /// _Val points at a stored slot address. This reads that address back as the current slot.
  /// </summary>
  internal static unsafe EScnComponent** ComponentCursorPtr(EScnComponent*** _Val) => (EScnComponent**) *(long*) _Val;

  internal static unsafe EScnComponent** PassComponentPointerAgain(EScnComponent** _Arg) => _Arg;

  /// <summary>
  /// Orders the three slots by EComponent_GetId so that *_First &lt;= *_Mid &lt;= *_Last afterwards. It is the
  /// pivot step of a sort by component id. The _Pred argument is never consulted, because the
  /// comparison is always EComponent_GetId.
  /// </summary>
  internal static unsafe void MedianOfThreeComponents(
    EScnComponent** _First,
    EScnComponent** _Mid,
    EScnComponent** _Last,
    EScnComponentIdSorter _Pred)
  {
    EScnComponent* scnComponent1 = *_First;
    // Step 1 puts the smaller id of first and mid into first. With ids 5, 3, 1 the slots become 3,
    // 5, 1. Equal ids fail the strict less-than and stay where they are.
    if (Module1.EComponent_GetId(*_Mid) < Module1.EComponent_GetId(scnComponent1))
    {
      EScnComponent* scnComponent2 = *_Mid;
      *_Mid = *_First;
      *_First = scnComponent2;
    }
    EScnComponent* scnComponent3 = *_Mid;
    // Step 2 returns early when last is already not below mid. Otherwise the two slots swap: 3, 5,
    // 1 becomes 3, 1, 5.
    if (!(Module1.EComponent_GetId(*_Last) < Module1.EComponent_GetId(scnComponent3)))
      return;
    EScnComponent* scnComponent4 = *_Last;
    *_Last = *_Mid;
    *_Mid = scnComponent4;
    EScnComponent* scnComponent5 = *_First;
    // Step 3 compares the value just moved into mid with first. In the example, 1 is below 3, so
    // the slots swap and the final order is 1, 3, 5.
    if (!(Module1.EComponent_GetId(scnComponent4) < Module1.EComponent_GetId(scnComponent5)))
      return;
    EScnComponent* scnComponent6 = *_Mid;
    *_Mid = *_First;
    *_First = scnComponent6;
  }

  internal static unsafe EScnComponent*** PassComponentCursorPointer(EScnComponent*** _Arg) => _Arg;

  /// <summary>
  /// The set and its tree share one address, so the cast only changes the view. The actual erasing
  /// is done by ClearTreeNodes.
  /// </summary>
  internal static unsafe void ClearNodeList(StlInternals.ComponentSet* self) => Module1.ClearTreeNodes((StlInternals.ComponentSetTree*) self);

  /// <summary>
  /// Zeroing the node pointer leaves an iterator that refers to no node.
  /// </summary>
  internal static unsafe StlInternals.ComponentSetIterator* ResetListHead(StlInternals.ComponentSetIterator* self)
  {
    *(long*) self = 0L;
    return self;
  }

  /// <summary>
  /// Compares the stored addresses only. Two cursors are unequal exactly when they point at
  /// different slots.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ComponentCursorNotEqual(StlInternals.ComponentVectorCursor* self, StlInternals.ComponentVectorCursor* _Right) => *(long*) self != *(long*) _Right;

  /// <summary>
  /// Moves the cursor forward by one 8-byte pointer slot. The end of the vector is not checked;
  /// callers stop by comparing against an end cursor.
  /// </summary>
  internal static unsafe StlInternals.ComponentVectorCursor* AdvanceComponentCursor(StlInternals.ComponentVectorCursor* self)
  {
    *(long*) self += 8L;
    return self;
  }

  internal static unsafe EScnComponent** ComponentCursorValue(StlInternals.ComponentVectorCursor* self) => (EScnComponent**) *(long*) self;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ListIteratorNotEqual(StlInternals.ComponentSetIterator* self, StlInternals.ComponentSetIterator* _Right) => *(long*) self != *(long*) _Right;

  /// <summary>
  /// The node's first field is read, and the element slot is taken 32 bytes past it. That slot
  /// falls inside the 40-byte node that FreeTreeNode releases.
  /// </summary>
  internal static unsafe EScnComponent** ListSentinelPtr(StlInternals.ComponentSetIterator* self) => (EScnComponent**) (*(long*) self + 32L);

  internal static unsafe StlInternals.ComponentSetIteratorBase* ResetTreeHead(StlInternals.ComponentSetIteratorBase* self)
  {
    *(long*) self = 0L;
    return self;
  }

  /// <summary>
  /// Copies the tree's first field, its head node pointer, into result, and returns result.
  /// </summary>
  internal static unsafe StlInternals.ComponentSetIterator* CopyNodeLink(StlInternals.ComponentSetTree* self, StlInternals.ComponentSetIterator* result)
  {
    *(long*) result = *(long*) self;
    return result;
  }

  /// <summary>
  /// The same address serves as both the list head and the node allocator. EraseComponentSetNodes
  /// therefore receives one pointer under two types.
  /// </summary>
  internal static unsafe void ClearTreeNodes(StlInternals.ComponentSetTree* self) => Module1.EraseComponentSetNodes((StlInternals.ComponentSetHead*) self, (StlInternals.ComponentSetNodeAllocator*) self);

  /// <summary>
  /// Delegates the release of the vector's storage to FreeComponentVector.
  /// </summary>
  internal static unsafe void ReleaseComponentVector(StlInternals.ComponentVector* self) => Module1.FreeComponentVector(self);

  /// <summary>
  /// Stores only the node pointer. The list argument is not kept in the iterator.
  /// </summary>
  internal static unsafe StlInternals.ComponentSetIterator* InitListHead(StlInternals.ComponentSetIterator* self, StlInternals.ComponentSetNode* node, StlInternals.ComponentSetHead* list)
  {
    *(long*) self = (long) (node);
    return self;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ComponentCursorEquals(StlInternals.ComponentVectorCursor* self, StlInternals.ComponentVectorCursor* _Right) => *(long*) self == *(long*) _Right;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ListIteratorEquals(StlInternals.ComponentSetIterator* self, StlInternals.ComponentSetIterator* _Right) => *(long*) self == *(long*) _Right;

  /// <summary>
  /// Reinterprets the iterator as its base type at the same address, passes it to
  /// ReleaseComponentSetIterator, and returns the iterator.
  /// </summary>
  internal static unsafe StlInternals.ComponentSetIterator* ClearListNodes(StlInternals.ComponentSetIterator* self)
  {
    Module1.ReleaseComponentSetIterator((StlInternals.ComponentSetIteratorBase*) self);
    return self;
  }

  /// <summary>
  /// Same layout as InitListHead: the base holds just the node pointer, and _Plist is discarded.
  /// </summary>
  internal static unsafe StlInternals.ComponentSetIteratorBase* InitTreeHead(StlInternals.ComponentSetIteratorBase* self, StlInternals.ComponentSetNode* _Pnode, StlInternals.ComponentSetHead* _Plist)
  {
    *(long*) self = (long) (_Pnode);
    return self;
  }

  /// <summary>
  /// The tree and its list head share one address, so this and NodeAsListHeadAlt return self
  /// unchanged.
  /// </summary>
  internal static unsafe StlInternals.ComponentSetHead* NodeAsListHead(StlInternals.ComponentSetTree* self) => (StlInternals.ComponentSetHead*) self;

  internal static unsafe StlInternals.ComponentSetHead* NodeAsListHeadAlt(StlInternals.ComponentSetTree* self) => (StlInternals.ComponentSetHead*) self;

  /// <summary>
  /// The allocator view starts at the same address as the tree, so the cast is all that is needed.
  /// </summary>
  internal static unsafe StlInternals.ComponentSetNodeAllocator* NodeAsTreeNode(StlInternals.ComponentSetTree* self) => (StlInternals.ComponentSetNodeAllocator*) self;

  internal static unsafe void AssignComponentCursor(StlInternals.ComponentVectorCursor* self, StlInternals.ComponentVectorCursor* _Right)
  {
  }

  internal static unsafe StlInternals.ComponentSetNodeAllocator* NodeAsTreeNodeAlt(StlInternals.ComponentSetAllocatorHolder* self) => (StlInternals.ComponentSetNodeAllocator*) self;

  internal static unsafe StlInternals.ComponentPointerAllocator* ComponentVectorAllocator(StlInternals.ComponentVector* self) => (StlInternals.ComponentPointerAllocator*) self;

  internal static unsafe StlInternals.ComponentPointerAllocator* ListNodeAllocator(StlInternals.ComponentAllocatorHolder* self) => (StlInternals.ComponentPointerAllocator*) self;

  internal static unsafe StlInternals.ComponentSetHead* PassListAllocator(StlInternals.ComponentSetHead* _Val) => _Val;

  internal static unsafe StlInternals.ComponentSetHead* PassListAllocatorAlt(StlInternals.ComponentSetHead* _Val) => _Val;

  internal static unsafe void DestroyComponentRange(EScnComponent** _First, EScnComponent** _Last, StlInternals.ComponentPointerAllocator* _Al)
  {
  }

  internal static unsafe StlInternals.ComponentPointerAllocator* PassRangeAllocator(StlInternals.ComponentPointerAllocator* self) => self;

  /// <summary>
  /// Releases a set node with the 40-byte size, which must match the size the node was allocated
  /// with. _Al is not used.
  /// </summary>
  internal static unsafe void FreeTreeNode(StlInternals.ComponentSetNodeAllocator* _Al, StlInternals.ComponentSetNode* _Ptr) => Module1.delete((void*) _Ptr, 40UL);

  /// <summary>
  /// Writes the new node pointer into *_Val and returns the previous one. The swap is a plain read
  /// and write, not an atomic operation.
  /// </summary>
  internal static unsafe StlInternals.ComponentSetNode* ExchangeTreeNodePtr(StlInternals.ComponentSetNode** _Val, StlInternals.ComponentSetNode** _New_val)
  {
    long oldValue = *(long*) _Val;
    *(long*) _Val = *(long*) _New_val;
    return (StlInternals.ComponentSetNode*) oldValue;
  }

  /// <summary>
  /// Same as FreeTreeNode: 40 bytes are released and the allocator argument plays no part.
  /// </summary>
  internal static unsafe void FreeTreeNodeAlt(StlInternals.ComponentSetNodeAllocator* _Al, StlInternals.ComponentSetNode* _Ptr) => Module1.delete((void*) _Ptr, 40UL);

  internal static unsafe void DestroyTreeNodePtr(StlInternals.ComponentSetNode** _Obj)
  {
  }

  internal static unsafe EScnComponent** PassComponentSlot(EScnComponent** _Val) => _Val;

  internal static unsafe void DestroyComponentSlot(StlInternals.ComponentSetNodeAllocator* allocator, EScnComponent** _Ptr)
  {
  }

  /// <summary>
  /// Forwards to FillStaticTables, which does the actual table setup.
  /// </summary>
  internal static unsafe void InitializeStaticTables() => Module1.FillStaticTables();

  /// <summary>
  /// Same indexing as ComponentSlotAt: base pointer plus _Pos * 8, with no bounds check. _Pos 2
  /// gives base + 16.
  /// </summary>
  internal static unsafe EScnConfig** ConfigAt(StlInternals.ConfigVector* self, ulong _Pos) => (EScnConfig**) (_Pos * 8UL + (ulong) *(long*) self);

  /// <summary>
  /// Reads the display-state base pointer from the first field and adds 8 bytes per position.
  /// </summary>
  internal static unsafe EScnDisplayState** DisplayStateAt(StlInternals.DisplayStateVector* self, ulong _Pos) => (EScnDisplayState**) (_Pos * 8UL + (ulong) *(long*) self);

  /// <summary>
  /// Delegates the release of the display-state storage to FreeDisplayStateVector.
  /// </summary>
  internal static unsafe void ClearDisplayStates(StlInternals.DisplayStateVector* self) => Module1.FreeDisplayStateVector(self);

  internal static unsafe StlInternals.DisplayStatePointerAllocator* DisplayStateAllocator(StlInternals.DisplayStateVector* self) => (StlInternals.DisplayStatePointerAllocator*) self;

  internal static unsafe StlInternals.DisplayStatePointerAllocator* DisplayStateAllocatorAlt(StlInternals.DisplayStateAllocatorHolder* self) => (StlInternals.DisplayStatePointerAllocator*) self;

  internal static unsafe void DestroyDisplayStateRange(
    EScnDisplayState** _First,
    EScnDisplayState** _Last,
    StlInternals.DisplayStatePointerAllocator* _Al)
  {
  }

  internal static unsafe void delete(void* ptr, void* place, ah.__clr_placement_new_t tag)
  {
  }

  /// <summary>
  /// As with the other placement overloads, _Where is returned as is, and this tag type only picks
  /// the overload.
  /// </summary>
  internal static unsafe void* PlacementNew(ulong size, void* _Where, ah.__clr_placement_new_t tag) => _Where;

  /// <summary>
  /// Casts the view set to its tree, which has the same address, and clears it through
  /// ClearViewTree.
  /// </summary>
  internal static unsafe void ClearViewList(StlInternals.ViewSet* self) => Module1.ClearViewTree((StlInternals.ViewSetTree*) self);

  /// <summary>
  /// Mirrors ListSentinelPtr for view nodes: the slot is read 32 bytes past the node address held
  /// in the iterator.
  /// </summary>
  internal static unsafe EScnView** ViewListSentinel(StlInternals.ViewSetIterator* self) => (EScnView**) (*(long*) self + 32L);

  /// <summary>
  /// Passes the tree address as both the head and the node allocator to EraseViewSetNodes.
  /// </summary>
  internal static unsafe void ClearViewTree(StlInternals.ViewSetTree* self) => Module1.EraseViewSetNodes((StlInternals.ViewSetHead*) self, (StlInternals.ViewSetNodeAllocator*) self);

  /// <summary>
  /// Indexes view pointers as base + _Pos * 8, with no bounds check.
  /// </summary>
  internal static unsafe EScnView** ViewAt(StlInternals.ViewVector* self, ulong _Pos) => (EScnView**) (_Pos * 8UL + (ulong) *(long*) self);

  /// <summary>
  /// Indexes sheet pointers the same way: the first field is the base and each slot is 8 bytes.
  /// </summary>
  internal static unsafe EScnSheet** SheetAt(StlInternals.SheetVector* self, ulong _Pos) => (EScnSheet**) (_Pos * 8UL + (ulong) *(long*) self);

  /// <summary>
  /// Keeps only the node pointer; list is dropped.
  /// </summary>
  internal static unsafe StlInternals.ViewSetIterator* InitViewList(StlInternals.ViewSetIterator* self, StlInternals.ViewSetNode* node, StlInternals.ViewSetHead* list)
  {
    *(long*) self = (long) node;
    return self;
  }

  /// <summary>
  /// The base iterator also holds just _Pnode. _Plist is not stored.
  /// </summary>
  internal static unsafe StlInternals.ViewSetIteratorBase* InitViewTree(StlInternals.ViewSetIteratorBase* self, StlInternals.ViewSetNode* _Pnode, StlInternals.ViewSetHead* _Plist)
  {
    *(long*) self = (long) _Pnode;
    return self;
  }

  /// <summary>
  /// The tree and its head share one address, so this and ViewTreeHeadAlt are plain casts.
  /// </summary>
  internal static unsafe StlInternals.ViewSetHead* ViewTreeHead(StlInternals.ViewSetTree* self) => (StlInternals.ViewSetHead*) self;

  internal static unsafe StlInternals.ViewSetHead* ViewTreeHeadAlt(StlInternals.ViewSetTree* self) => (StlInternals.ViewSetHead*) self;

  internal static unsafe StlInternals.ViewSetNodeAllocator* ViewTreeNode(StlInternals.ViewSetTree* self) => (StlInternals.ViewSetNodeAllocator*) self;

  internal static unsafe StlInternals.ViewSetNodeAllocator* ViewTreeNodeAlt(StlInternals.ViewSetAllocatorHolder* self) => (StlInternals.ViewSetNodeAllocator*) self;

  internal static unsafe StlInternals.ViewSetHead* PassViewTreeHead(StlInternals.ViewSetHead* _Val) => _Val;

  internal static unsafe StlInternals.ViewSetHead* PassViewTreeHeadAlt(StlInternals.ViewSetHead* _Val) => _Val;

  /// <summary>
  /// View-set nodes are released with the same 40-byte size as component-set nodes. The allocator
  /// is unused.
  /// </summary>
  internal static unsafe void FreeViewNode(StlInternals.ViewSetNodeAllocator* _Al, StlInternals.ViewSetNode* _Ptr) => Module1.delete((void*) _Ptr, 40UL);

  /// <summary>
  /// Replaces *_Val with *_New_val and hands back the old node pointer, so the caller can free it.
  /// </summary>
  internal static unsafe StlInternals.ViewSetNode* ExchangeViewNodePtr(StlInternals.ViewSetNode** _Val, StlInternals.ViewSetNode** _New_val)
  {
    long oldValue = *(long*) _Val;
    *(long*) _Val = *(long*) _New_val;
    return (StlInternals.ViewSetNode*) oldValue;
  }

  /// <summary>
  /// Same release as FreeViewNode, again 40 bytes.
  /// </summary>
  internal static unsafe void FreeViewNodeAlt(StlInternals.ViewSetNodeAllocator* _Al, StlInternals.ViewSetNode* _Ptr) => Module1.delete((void*) _Ptr, 40UL);

  internal static unsafe void DestroyViewNodePtr(StlInternals.ViewSetNode** _Obj)
  {
  }

  internal static unsafe EScnView** PassViewSlot(EScnView** _Val) => _Val;

  internal static unsafe void DestroyViewSlot(StlInternals.ViewSetNodeAllocator* allocator, EScnView** _Ptr)
  {
  }

  /// <summary>
  /// A zero first field marks an iterator that points at no layer slot.
  /// </summary>
  internal static unsafe StlInternals.LayerVectorIterator* ResetLayerList(StlInternals.LayerVectorIterator* self)
  {
    *(long*) self = 0L;
    return self;
  }

  /// <summary>
  /// Returns the slot address held in the iterator, without dereferencing it.
  /// </summary>
  internal static unsafe EScnLayer** LayerListSentinel(StlInternals.LayerVectorIterator* self) => (EScnLayer**) *(long*) self;

  /// <summary>
  /// The cursors are unequal when their stored slot addresses differ.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool LayerCursorNotEqual(StlInternals.LayerVectorCursor* self, StlInternals.LayerVectorCursor* _Right) => *(long*) self != *(long*) _Right;

  internal static unsafe StlInternals.LayerVectorCursor* ResetLayerCursor(StlInternals.LayerVectorCursor* self)
  {
    *(long*) self = 0L;
    return self;
  }

  /// <summary>
  /// Starts result at the vector's first slot by copying the base pointer from the first field.
  /// </summary>
  internal static unsafe StlInternals.LayerVectorIterator* CopyLayerList(StlInternals.LayerVector* self, StlInternals.LayerVectorIterator* result)
  {
    *(long*) result = *(long*) self;
    return result;
  }

  /// <summary>
  /// Delegates the release of the layer storage to FreeLayerVector.
  /// </summary>
  internal static unsafe void ClearLayerNodes(StlInternals.LayerVector* self) => Module1.FreeLayerVector(self);

  /// <summary>
  /// Only ptr is kept. The container pointer is not stored.
  /// </summary>
  internal static unsafe StlInternals.LayerVectorIterator* InitLayerList(StlInternals.LayerVectorIterator* self, EScnLayer** ptr, StlInternals._Container_base0* container)
  {
    *(long*) self = (long) ptr;
    return self;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool LayerCursorEquals(StlInternals.LayerVectorCursor* self, StlInternals.LayerVectorCursor* _Right) => *(long*) self == *(long*) _Right;

  /// <summary>
  /// Advances by one 8-byte layer pointer.
  /// </summary>
  internal static unsafe StlInternals.LayerVectorCursor* AdvanceLayerCursor(StlInternals.LayerVectorCursor* self)
  {
    *(long*) self += 8L;
    return self;
  }

  internal static unsafe EScnLayer** LayerCursorValue(StlInternals.LayerVectorCursor* self) => (EScnLayer**) *(long*) self;

  /// <summary>
  /// Stores _Parg as the cursor position, and the vector pointer is ignored.
  /// </summary>
  internal static unsafe StlInternals.LayerVectorCursor* InitLayerCursor(StlInternals.LayerVectorCursor* self, EScnLayer** _Parg, StlInternals._Container_base0* _Pvector)
  {
    *(long*) self = (long) _Parg;
    return self;
  }

  /// <summary>
  /// The allocator lives at the start of the vector, so the cast returns self's address.
  /// </summary>
  internal static unsafe StlInternals.LayerPointerAllocator* LayerAllocator(StlInternals.LayerVector* self) => (StlInternals.LayerPointerAllocator*) self;

  internal static unsafe StlInternals.LayerPointerAllocator* LayerAllocatorAlt(StlInternals.LayerVector* self) => (StlInternals.LayerPointerAllocator*) self;

  internal static unsafe void AssignLayerCursor(StlInternals.LayerVectorCursor* self, StlInternals.LayerVectorCursor* _Right)
  {
  }

  internal static unsafe StlInternals.LayerPointerAllocator* LayerNodeAllocator(StlInternals.LayerAllocatorHolder* self) => (StlInternals.LayerPointerAllocator*) self;

  internal static unsafe StlInternals.LayerPointerAllocator* LayerNodeAllocatorAlt(StlInternals.LayerAllocatorHolder* self) => (StlInternals.LayerPointerAllocator*) self;

  internal static unsafe StlInternals.anh* PassLayerAllocator(StlInternals.anh* _Val) => _Val;

  internal static unsafe StlInternals.LayerVector* PassLayerListAllocator(StlInternals.LayerVector* _Val) => _Val;

  internal static unsafe void SwapLayerAllocators(StlInternals.LayerPointerAllocator* _Left, StlInternals.LayerPointerAllocator* _Right)
  {
  }

  internal static unsafe void DestroyLayerRange(EScnLayer** _First, EScnLayer** _Last, StlInternals.LayerPointerAllocator* _Al)
  {
  }

  internal static unsafe StlInternals.LayerPointerAllocator* PassLayerAllocatorAgain(StlInternals.LayerPointerAllocator* self) => self;

  /// <summary>
  /// Returns the same limit that AllocateLayerBuffer enforces. The result does not depend on what
  /// the vector holds.
  /// </summary>
  internal static unsafe ulong LayerMaxSize(StlInternals.LayerVector* self) => 2305843009213693951UL;

  /// <summary>
  /// Same constant, taken from the allocator side, so both max-size queries agree.
  /// </summary>
  internal static unsafe ulong LayerMaxSizeAlt(StlInternals.LayerPointerAllocator* allocator) => 2305843009213693951UL;

  internal static unsafe EScnLayer*** PassLayerCursorPointer(EScnLayer*** _Arg) => _Arg;

  /// <summary>
  /// Reads the slot address held at _It.
  /// </summary>
  internal static unsafe EScnLayer** LayerIteratorDeref(EScnLayer*** _It) => (EScnLayer**) *(long*) _It;

  /// <summary>
  /// Reads the count through the pointer, then allocates with the size rules of
  /// AllocateLayerBuffer.
  /// </summary>
  internal static unsafe EScnLayer** AllocateLayersFromCount(StlInternals.LayerPointerAllocator* _Al, ulong* _Count) => Module1.AllocateLayerBuffer(_Al, (ulong) *(long*) _Count);

  internal static unsafe void ClearLayerBuffer(StlInternals.anj* self)
  {
  }

  /// <summary>
  /// Returns uninitialized storage for _Count layer pointers. A zero count gives null rather than a
  /// buffer.
  /// </summary>
  internal static unsafe EScnLayer** AllocateLayerBuffer(StlInternals.LayerPointerAllocator* self, ulong _Count)
  {
    // 2305843009213693951 is 2^61 - 1, the largest count whose byte size (count * 8) still fits in
    // 64 bits. Anything larger goes to ThrowArrayTooLong before the multiplication can wrap.
    if (_Count > 2305843009213693951UL)
      Module1.ThrowArrayTooLong();
    // For example, 512 layers need 4096 bytes and take the large-block path, while 511 layers need
    // 4088 bytes and use new.
    ulong size = _Count * 8UL;
    void* buffer;
    // Requests of 4096 bytes or more go through AllocateLargeBlock and smaller ones through new, so a buffer must
    // later be released by the path that matches its size.
    if (size == 0UL)
      buffer = null;
    else if (size >= 4096UL)
      buffer = Module1.AllocateLargeBlock(size);
    else
      buffer = Module1.@new(size);
    // The slots are not cleared. Callers must fill them, for example with ConstructLayerSlot,
    // before reading them.
    return (EScnLayer**) buffer;
  }

  internal static unsafe EScnLayer** PassLayerSlot(EScnLayer** _Ptr) => _Ptr;

  /// <summary>
  /// Reads the slot address stored at _Val.
  /// </summary>
  internal static unsafe EScnLayer** LayerCursorTarget(EScnLayer*** _Val) => (EScnLayer**) *(long*) _Val;

  internal static unsafe EScnLayer** PassLayerSlotAlt(EScnLayer** _Arg) => _Arg;

  /// <summary>
  /// Copies the pointer value from value into the slot. No allocator work is done.
  /// </summary>
  internal static unsafe void ConstructLayerSlot(StlInternals.LayerPointerAllocator* allocator, EScnLayer** _Ptr, EScnLayer** value) => *(long*) _Ptr = *(long*) value;

  /// <summary>
  /// Indexes markup pointers as base + _Pos * 8, with no bounds check.
  /// </summary>
  internal static unsafe EMrk_Markup** MarkupAt(StlInternals.MarkupVector* self, ulong _Pos) => (EMrk_Markup**) (_Pos * 8UL + (ulong) *(long*) self);

  internal static unsafe void delete(void* ptr, void* place, u.__clr_placement_new_t tag)
  {
  }

  internal static unsafe void* PlacementNew(ulong size, void* _Where, u.__clr_placement_new_t tag) => _Where;

  /// <summary>
  /// Clears the iterator's single field so it refers to no string.
  /// </summary>
  internal static unsafe StlInternals.StringVectorIterator* ResetStringList(StlInternals.StringVectorIterator* self)
  {
    *(long*) self = 0L;
    return self;
  }

  /// <summary>
  /// Gives the markup iterator a zero position.
  /// </summary>
  internal static unsafe StlInternals.MarkupVectorIterator* ResetMarkupList(StlInternals.MarkupVectorIterator* self)
  {
    *(long*) self = 0L;
    return self;
  }

  /// <summary>
  /// Returns the markup slot address held in the iterator.
  /// </summary>
  internal static unsafe EMrk_Markup** MarkupListSentinel(StlInternals.MarkupVectorIterator* self) => (EMrk_Markup**) *(long*) self;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool MarkupCursorNotEqual(StlInternals.MarkupVectorCursor* self, StlInternals.MarkupVectorCursor* _Right) => *(long*) self != *(long*) _Right;

  internal static unsafe StlInternals.MarkupVectorCursor* ResetMarkupCursor(StlInternals.MarkupVectorCursor* self)
  {
    *(long*) self = 0L;
    return self;
  }

  /// <summary>
  /// Steps one EString element, 88 bytes, because this vector stores string objects inline rather
  /// than pointers to them. An 8-byte step would land inside an element.
  /// </summary>
  internal static unsafe StlInternals.StringVectorIterator* AdvanceStringNode(StlInternals.StringVectorIterator* self)
  {
    *(long*) self += 88L;
    return self;
  }

  /// <summary>
  /// The iterator's field is the address of the current EString itself, not of a pointer slot.
  /// </summary>
  internal static unsafe EString* StringListSentinel(StlInternals.StringVectorIterator* self) => (EString*) *(long*) self;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool StringCursorNotEqual(StlInternals.StringVectorCursor* self, StlInternals.StringVectorCursor* _Right) => *(long*) self != *(long*) _Right;

  internal static unsafe StlInternals.StringVectorCursor* ResetStringCursor(StlInternals.StringVectorCursor* self)
  {
    *(long*) self = 0L;
    return self;
  }

  /// <summary>
  /// Starts result at the first inline EString by copying the base pointer.
  /// </summary>
  internal static unsafe StlInternals.StringVectorIterator* CopyStringList(StlInternals.StringVector* self, StlInternals.StringVectorIterator* result)
  {
    *(long*) result = *(long*) self;
    return result;
  }

  /// <summary>
  /// Starts result at markup slot 0.
  /// </summary>
  internal static unsafe StlInternals.MarkupVectorIterator* CopyMarkupList(StlInternals.MarkupVector* self, StlInternals.MarkupVectorIterator* result)
  {
    *(long*) result = *(long*) self;
    return result;
  }

  /// <summary>
  /// Delegates the release of the markup storage to FreeMarkupVector.
  /// </summary>
  internal static unsafe void ClearMarkupNodes(StlInternals.MarkupVector* self) => Module1.FreeMarkupVector(self);

  /// <summary>
  /// Stores the EString address. The container argument is not kept.
  /// </summary>
  internal static unsafe StlInternals.StringVectorIterator* InitStringList(StlInternals.StringVectorIterator* self, EString* ptr, StlInternals._Container_base0* container)
  {
    *(long*) self = (long) ptr;
    return self;
  }

  /// <summary>
  /// Stores only the slot pointer.
  /// </summary>
  internal static unsafe StlInternals.MarkupVectorIterator* InitMarkupList(StlInternals.MarkupVectorIterator* self, EMrk_Markup** ptr, StlInternals._Container_base0* container)
  {
    *(long*) self = (long) ptr;
    return self;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool MarkupCursorEquals(StlInternals.MarkupVectorCursor* self, StlInternals.MarkupVectorCursor* _Right) => *(long*) self == *(long*) _Right;

  /// <summary>
  /// Markup elements are pointers, so the stride here is 8 bytes, unlike the 88-byte string stride.
  /// </summary>
  internal static unsafe StlInternals.MarkupVectorCursor* AdvanceMarkupCursor(StlInternals.MarkupVectorCursor* self)
  {
    *(long*) self += 8L;
    return self;
  }

  internal static unsafe EMrk_Markup** MarkupCursorValue(StlInternals.MarkupVectorCursor* self) => (EMrk_Markup**) *(long*) self;

  /// <summary>
  /// Stores _Parg and drops _Pvector.
  /// </summary>
  internal static unsafe StlInternals.MarkupVectorCursor* InitMarkupCursor(StlInternals.MarkupVectorCursor* self, EMrk_Markup** _Parg, StlInternals._Container_base0* _Pvector)
  {
    *(long*) self = (long) _Parg;
    return self;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool StringCursorEquals(StlInternals.StringVectorCursor* self, StlInternals.StringVectorCursor* _Right) => *(long*) self == *(long*) _Right;

  /// <summary>
  /// Uses the same 88-byte stride as AdvanceStringNode, keeping cursors and iterators in step.
  /// </summary>
  internal static unsafe StlInternals.StringVectorCursor* AdvanceStringCursor(StlInternals.StringVectorCursor* self)
  {
    *(long*) self += 88L;
    return self;
  }

  /// <summary>
  /// Returns the address of the EString the cursor is on.
  /// </summary>
  internal static unsafe EString* StringCursorValue(StlInternals.StringVectorCursor* self) => (EString*) *(long*) self;

  /// <summary>
  /// Only _Parg becomes the cursor position.
  /// </summary>
  internal static unsafe StlInternals.StringVectorCursor* InitStringCursor(StlInternals.StringVectorCursor* self, EString* _Parg, StlInternals._Container_base0* _Pvector)
  {
    *(long*) self = (long) _Parg;
    return self;
  }

  internal static unsafe void AssignMarkupCursor(StlInternals.MarkupVectorCursor* self, StlInternals.MarkupVectorCursor* _Right)
  {
  }

  internal static unsafe void AssignStringCursor(StlInternals.StringVectorCursor* self, StlInternals.StringVectorCursor* _Right)
  {
  }

  /// <summary>
  /// The allocator is at offset 0 of the vector, so the cast keeps the address.
  /// </summary>
  internal static unsafe StlInternals.MarkupPointerAllocator* MarkupListAllocator(StlInternals.MarkupVector* self) => (StlInternals.MarkupPointerAllocator*) self;

  internal static unsafe StlInternals.MarkupPointerAllocator* MarkupListAllocatorAlt(StlInternals.MarkupAllocatorHolder* self) => (StlInternals.MarkupPointerAllocator*) self;

  internal static unsafe StlInternals.kl* PassKlAllocator(StlInternals.kl* _Val) => _Val;

  internal static unsafe StlInternals.anl* PassAnlAllocator(StlInternals.anl* _Val) => _Val;

  internal static unsafe void DestroyMarkupRange(
    EMrk_Markup** _First,
    EMrk_Markup** _Last,
    StlInternals.MarkupPointerAllocator* _Al)
  {
  }

  internal static unsafe StlInternals.MarkupPointerAllocator* PassMarkupAllocator(StlInternals.MarkupPointerAllocator* self) => self;

  /// <summary>
  /// EString_IsNarrow selects how the native text is read. When it is true, the text is taken as a
  /// null-terminated 8-bit string from EString_GetNarrowChars. When it is false, it is taken as a null-terminated
  /// UTF-16 string from EString_GetWideChars. Either pointer must stay valid until the managed copy is made.
  /// </summary>
  internal static unsafe string ConvertNativeString(EString* str) => Module1.EString_IsNarrow(str) ? new string(Module1.EString_GetNarrowChars(str)) : new string(Module1.EString_GetWideChars(str));

  internal static unsafe void delete(void* ptr, void* place, w.__clr_placement_new_t tag)
  {
  }

  internal static unsafe void* PlacementNew(ulong size, void* _Where, w.__clr_placement_new_t tag) => _Where;

  /// <summary>
  /// Unlike the other At helpers, which compute the address inline, this one leaves indexing to
  /// ProxiedStringAt, because the string vector has its own layout.
  /// </summary>
  internal static unsafe EString* StringAt(StlInternals.ProxiedStringVector* self, ulong _Pos) => Module1.ProxiedStringAt(self, _Pos);

  /// <summary>
  /// The order matters here. FreeProxiedStringVector runs first, and only then is the 16-byte proxy taken out of the
  /// first field and freed. The field is set to zero before the delete, so the container never
  /// points at freed memory.
  /// </summary>
  internal static unsafe void DisposeStringContainer(StlInternals.ProxiedStringVector* self)
  {
    Module1.FreeProxiedStringVector(self);
    StlInternals._Container_proxy* containerProxyPtr = (StlInternals._Container_proxy*) *(long*) self;
    *(long*) self = 0L;
    Module1.delete((void*) containerProxyPtr, 16UL);
  }

  /// <summary>
  /// The data part starts at the same address as the vector, so this and
  /// StringContainerAllocatorAlt are plain casts.
  /// </summary>
  internal static unsafe StlInternals.ProxiedStringVectorData* StringContainerAllocator(StlInternals.ProxiedStringVector* self) => (StlInternals.ProxiedStringVectorData*) self;

  /// <summary>
  /// Both overloads return the address they receive, only viewed as the string allocator.
  /// </summary>
  internal static unsafe StlInternals.StringAllocator* StringContainerBase(StlInternals.ProxiedStringVector* self) => (StlInternals.StringAllocator*) self;

  internal static unsafe StlInternals.StringAllocator* StringContainerBase(StlInternals.StringAllocatorHolder* self) => (StlInternals.StringAllocator*) self;

  internal static unsafe StlInternals.ProxiedStringVectorData* StringContainerAllocatorAlt(StlInternals.ProxiedStringVector* self) => (StlInternals.ProxiedStringVectorData*) self;

  internal static unsafe void ClearStringContainer(StlInternals.ProxiedStringVector* self)
  {
  }

  /// <summary>
  /// Returns self and ignores other, so converting one allocator to another carries no state
  /// across.
  /// </summary>
  internal static unsafe StlInternals.ContainerProxyAllocator* PassStringAllocator(StlInternals.ContainerProxyAllocator* self, StlInternals.StringAllocator* other) => self;

  /// <summary>
  /// Swaps in the value at _New_val and returns the previous proxy pointer. The caller must free
  /// that proxy if it owned it.
  /// </summary>
  internal static unsafe StlInternals._Container_proxy* ExchangeContainerProxy(StlInternals._Container_proxy** _Val, void** _New_val)
  {
    long oldValue = *(long*) _Val;
    *(long*) _Val = *(long*) _New_val;
    return (StlInternals._Container_proxy*) oldValue;
  }

  /// <summary>
  /// Proxies are 16 bytes, the same size that DisposeStringContainer and AllocateContainerProxies
  /// use.
  /// </summary>
  internal static unsafe void FreeContainerProxy(StlInternals.ContainerProxyAllocator* _Al, StlInternals._Container_proxy* _Ptr) => Module1.delete((void*) _Ptr, 16UL);

  internal static unsafe void DestroyStringPointer(EString** _Obj)
  {
  }

  internal static unsafe StlInternals.ReboundStringAllocator* PassStringAllocatorAlt(StlInternals.ReboundStringAllocator* self, StlInternals.StringAllocator* other) => self;

  /// <summary>
  /// Allocates storage for _Count 16-byte container proxies and returns null when _Count is 0.
  /// </summary>
  internal static unsafe StlInternals._Container_proxy* AllocateContainerProxies(StlInternals.ContainerProxyAllocator* self, ulong _Count)
  {
    // 1152921504606846975 is 2^60 - 1, the largest count whose size at 16 bytes each still fits in
    // 64 bits. Larger counts throw before the multiplication.
    if (_Count > 1152921504606846975UL)
      Module1.ThrowArrayTooLong();
    // For example, 256 proxies take 4096 bytes and so take the AllocateLargeBlock path.
    ulong size = _Count * 16UL;
    void* buffer;
    if (size == 0UL)
      buffer = null;
    else if (size >= 4096UL)
      buffer = Module1.AllocateLargeBlock(size);
    else
      buffer = Module1.@new(size);
    return (StlInternals._Container_proxy*) buffer;
  }

  /// <summary>
  /// A zero first field means the container has no proxy attached.
  /// </summary>
  internal static unsafe StlInternals._Container_base12* ResetContainerBase(StlInternals._Container_base12* self)
  {
    *(long*) self = 0L;
    return self;
  }

  /// <summary>
  /// Matches FreeContainerProxy: 16 bytes are released, and _Al is unused.
  /// </summary>
  internal static unsafe void FreeContainerProxyAlt(StlInternals.ContainerProxyAllocator* _Al, StlInternals._Container_proxy* _Ptr) => Module1.delete((void*) _Ptr, 16UL);

  internal static unsafe StlInternals._Container_proxy* PassContainerProxy(StlInternals._Container_proxy* _Ptr) => _Ptr;

  /// <summary>
  /// Applies the same limit check as AllocateContainerProxies but only returns the byte size. For
  /// example, 3 proxies give 48 bytes.
  /// </summary>
  internal static ulong ContainerProxyBytes(ulong _Count)
  {
    if (_Count > 1152921504606846975UL)
      Module1.ThrowArrayTooLong();
    return _Count * 16UL;
  }

  internal static unsafe StlInternals._Container_proxy* PassContainerProxyAlt(StlInternals._Container_proxy* _Val) => _Val;

  internal static unsafe StlInternals._Container_base12** PassContainerBasePointer(StlInternals._Container_base12** _Arg) => _Arg;

  internal static unsafe void ClearContainerBase(StlInternals._Container_base12* self)
  {
  }

  internal static unsafe void delete(void* ptr, void* place, aa.__clr_placement_new_t tag)
  {
  }

  internal static unsafe void* PlacementNew(ulong size, void* _Where, aa.__clr_placement_new_t tag) => _Where;

  /// <summary>
  /// The slot and SubscriberHandle share one 8-byte layout, so the read goes through
  /// ReadSubscriberHandle.
  /// </summary>
  internal static unsafe Edw_Subscriber GetSubscriberFromHandle(msclr.SubscriberHandleSlot* self) => Module1.ReadSubscriberHandle((SubscriberHandle*) self);

  /// <summary>
  /// Stores a newly allocated handle, which keeps _ptr reachable. A handle already in the slot is
  /// overwritten without being freed, so FreeSubscriberHandle must run first.
  /// </summary>
  internal static unsafe msclr.SubscriberHandleSlot* SetSubscriberHandle(msclr.SubscriberHandleSlot* self, Edw_Subscriber _ptr)
  {
    *(long*) self = (long) (IntPtr) GCHandle.Alloc((object) _ptr);
    return self;
  }

  [SecuritySafeCritical]
  internal static unsafe Edw_Subscriber ReadSubscriberHandle(SubscriberHandle* self) => (Edw_Subscriber) ((GCHandle) new IntPtr(*(long*) self)).Target;

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe void FreeSubscriberHandle(SubscriberHandle* self)
  {
    ((GCHandle) new IntPtr(*(long*) self)).Free();
    *(long*) self = 0L;
  }

  /// <summary>
  /// Same store as SetSubscriberHandle, made through the SubscriberHandle view of the slot.
  /// </summary>
  internal static unsafe SubscriberHandle* WriteSubscriberHandle(SubscriberHandle* self, Edw_Subscriber t)
  {
    *(long*) self = (long) (IntPtr) GCHandle.Alloc((object) t);
    return self;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool HasSubscriber(msclr.SubscriberHandleSlot* self) => Module1.ReadSubscriberHandle((SubscriberHandle*) self) != null;

  internal static unsafe void delete(void* ptr, void* place, bu.__clr_placement_new_t tag)
  {
  }

  internal static unsafe void* PlacementNew(ulong size, void* _Where, bu.__clr_placement_new_t tag) => _Where;

  /// <summary>
  /// The document behind inDoc is wrapped in a new GCHandle stored in the first 8 bytes, which
  /// keeps it alive until FreeDocHandleSlot releases it.
  /// </summary>
  internal static unsafe E_NET.E_NET_Measure_Doc_Data* SetMeasureDocHandle(
    E_NET.E_NET_Measure_Doc_Data* self,
    IEdw.IEdw_Doc* inDoc)
  {
    *(long*) self = (long) (IntPtr) GCHandle.Alloc((object) *inDoc);
    // Returns self so the call can be chained.
    return self;
  }

  /// <summary>
  /// FreeDocHandleSlot always releases the handle. The 8-byte block itself is deleted only when bit 0 of flags is
  /// set, which lets the same path serve both in-place destruction and heap deletion.
  /// </summary>
  internal static unsafe void* DisposeMeasureDocData(E_NET.E_NET_Measure_Doc_Data* self, uint flags)
  {
    Module1.FreeDocHandleSlot((msclr.DocHandleSlot*) self);
    // Only bit 0 is tested. Flags 1 or 3 delete the block, while flags 0 or 2 only release the
    // handle.
    if (((int) flags & 1) != 0)
      Module1.delete((void*) self, 8UL);
    // When the block was deleted, the returned address points at freed memory and must not be
    // read.
    return (void*) self;
  }

  /// <summary>
  /// Releases the document handle without deleting the 8-byte block, for data that lives inside
  /// another object.
  /// </summary>
  internal static unsafe void ReleaseMeasureDocData(E_NET.E_NET_Measure_Doc_Data* self) => Module1.FreeDocHandleSlot((msclr.DocHandleSlot*) self);

  /// <summary>
  /// The subscriber wrapper has the MeasureViewSubscriber layout, so the cast lets
  /// UnsubscribeMeasureViewSubscriber detach it.
  /// </summary>
  internal static unsafe void DisposeMeasureViewSubscriber(E_NET.E_NET_Measure_View_Data.ESubscriber_mMsgSubscriber* self) => Module1.UnsubscribeMeasureViewSubscriber((MeasureViewSubscriber*) self);

  /// <summary>
  /// Forwards the pointer to the value as is, and IntVectorPushBack does the append.
  /// </summary>
  internal static unsafe void PushBackInt(StlInternals.IntVector* self, int* _Val) => Module1.IntVectorPushBack(self, _Val);

  /// <summary>
  /// Reinterprets the slot as a MeasureViewHandle and resolves it.
  /// </summary>
  internal static unsafe E_NET.E_NET_Measure_View GetMeasureViewFromHandle(msclr.MeasureViewHandleSlot* self) => Module1.ReadMeasureViewHandle((MeasureViewHandle*) self);

  /// <summary>
  /// Allocates a handle for _ptr and stores it, overwriting any earlier value without freeing it.
  /// </summary>
  internal static unsafe msclr.MeasureViewHandleSlot* SetMeasureViewHandle(
    msclr.MeasureViewHandleSlot* self,
    E_NET.E_NET_Measure_View _ptr)
  {
    *(long*) self = (long) (IntPtr) GCHandle.Alloc((object) _ptr);
    return self;
  }

  /// <summary>
  /// Calls the overload that takes a NetViewHandle pointer. The argument type differs, so this is
  /// not a call to itself.
  /// </summary>
  internal static unsafe E_NET.E_NET_View GetViewFromHandle(msclr.NetViewHandleSlot* self) => Module1.GetViewFromHandle((NetViewHandle*) self);

  /// <summary>
  /// Reads the slot as a DocHandle and returns its document through GetEdwDocFromHandle.
  /// </summary>
  internal static unsafe IEdw.IEdw_Doc GetDocFromHandle(msclr.DocHandleSlot* self) => Module1.GetEdwDocFromHandle((DocHandle*) self);

  /// <summary>
  /// Clears the map by handing its address, viewed as the node allocator, to ClearOptionsTree.
  /// </summary>
  internal static unsafe void ClearOptionsMap(StlInternals.OptionsMap* self) => Module1.ClearOptionsTree((StlInternals.NodeAllocatorView*) self);

  /// <summary>
  /// The map entry begins 32 bytes past the node address held in the iterator, the same offset the
  /// set nodes use.
  /// </summary>
  internal static unsafe StlInternals.OptionsMapEntry* OptionsMapHead(StlInternals.OptionsMapIterator* self) => (StlInternals.OptionsMapEntry*) (*(long*) self + 32L);

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool OptionsCursorNotEqual(StlInternals.OptionsMapCursor* self, StlInternals.OptionsMapCursor* _Right) => *(long*) self != *(long*) _Right;

  /// <summary>
  /// FindOptionsNode returns the node for the key, and the result holds only that node pointer.
  /// </summary>
  internal static unsafe StlInternals.OptionsMapIterator* FindOptionsKey(StlInternals.NodeAllocatorView* self, StlInternals.OptionsMapIterator* result, StlInternals.MapKey* _Keyval)
  {
    *(long*) result = Module1.FindOptionsNode(self, _Keyval);
    return result;
  }

  /// <summary>
  /// Copies the map's first field, the head node, into result.
  /// </summary>
  internal static unsafe StlInternals.OptionsMapIterator* CopyOptionsMap(StlInternals.NodeAllocatorView* self, StlInternals.OptionsMapIterator* result)
  {
    *(long*) result = *(long*) self;
    return result;
  }

  /// <summary>
  /// Hands the same address to EraseOptionsTree as both the node iterator and the node allocator.
  /// </summary>
  internal static unsafe void ClearOptionsTree(StlInternals.NodeAllocatorView* self) => Module1.EraseOptionsTree((StlInternals.NodeIterator*) self, (StlInternals.NodeAllocator*) self);

  [SecuritySafeCritical]
  internal static unsafe E_NET.E_NET_Measure_View ReadMeasureViewHandle(MeasureViewHandle* self) => (E_NET.E_NET_Measure_View) ((GCHandle) new IntPtr(*(long*) self)).Target;

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void FreeMeasureViewHandle(MeasureViewHandle* self)
  {
    ((GCHandle) new IntPtr(*(long*) self)).Free();
    *(long*) self = 0L;
  }

  /// <summary>
  /// Same store as SetMeasureViewHandle, made through the MeasureViewHandle view of the slot.
  /// </summary>
  internal static unsafe MeasureViewHandle* WriteMeasureViewHandle(MeasureViewHandle* self, E_NET.E_NET_Measure_View t)
  {
    *(long*) self = (long) (IntPtr) GCHandle.Alloc((object) t);
    return self;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool HasMeasureView(msclr.MeasureViewHandleSlot* self) => Module1.ReadMeasureViewHandle((MeasureViewHandle*) self) != null;

  /// <summary>
  /// Stores the node pointer, and list is ignored.
  /// </summary>
  internal static unsafe StlInternals.OptionsMapIterator* InitOptionsMap(StlInternals.OptionsMapIterator* self, StlInternals.NodeHandle* node, StlInternals.NodeIterator* list)
  {
    *(long*) self = (long) node;
    return self;
  }

  /// <summary>
  /// A cursor holds just the node address, so list is dropped.
  /// </summary>
  internal static unsafe StlInternals.OptionsMapCursor* InitOptionsCursor(StlInternals.OptionsMapCursor* self, StlInternals.NodeHandle* node, StlInternals.NodeIterator* list)
  {
    *(long*) self = (long) node;
    return self;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool OptionsCursorEquals(StlInternals.OptionsMapCursor* self, StlInternals.OptionsMapCursor* _Right) => *(long*) self == *(long*) _Right;

  /// <summary>
  /// Same 32-byte entry offset as OptionsMapHead, read through a cursor.
  /// </summary>
  internal static unsafe StlInternals.OptionsMapEntry* OptionsCursorHead(StlInternals.OptionsMapCursor* self) => (StlInternals.OptionsMapEntry*) (*(long*) self + 32L);

  /// <summary>
  /// Stores _Pnode only.
  /// </summary>
  internal static unsafe StlInternals.OptionsMapIteratorBase* InitOptionsNode(StlInternals.OptionsMapIteratorBase* self, StlInternals.NodeHandle* _Pnode, StlInternals.NodeIterator* _Plist)
  {
    *(long*) self = (long) _Pnode;
    return self;
  }

  /// <summary>
  /// The tree head shares the map view's address, so this and OptionsTreeHeadAlt are plain casts.
  /// </summary>
  internal static unsafe StlInternals.NodeIterator* OptionsTreeHead(StlInternals.NodeAllocatorView* self) => (StlInternals.NodeIterator*) self;

  internal static unsafe StlInternals.NodeAllocator* OptionsTreeNode(StlInternals.NodeAllocatorView* self) => (StlInternals.NodeAllocator*) self;

  internal static unsafe StlInternals.NodeAllocator* OptionsTreeNodeAlt(StlInternals.NodeAllocatorBase* self) => (StlInternals.NodeAllocator*) self;

  /// <summary>
  /// BuyOptionsTreeHead supplies the new head node, which replaces the first field.
  /// </summary>
  internal static unsafe void ResetOptionsTree(StlInternals.NodeAllocatorView* self) => *(long*) self = Module1.BuyOptionsTreeHead((StlInternals.NodeAllocator*) self);

  internal static unsafe StlInternals.NodeIterator* PassOptionsHead(StlInternals.NodeIterator* _Val) => _Val;

  /// <summary>
  /// Destroys the whole tree by passing the owner, viewed as a node block, to DestroyOptionsTree.
  /// </summary>
  internal static unsafe void ClearOptionsAllocator(StlInternals.OptionsTreeOwner* self) => Module1.DestroyOptionsTree((StlInternals.NodeBlock*) self);

  internal static unsafe StlInternals.IntVectorStorage* PassHfAllocator(StlInternals.IntVectorStorage* self) => self;

  internal static unsafe StlInternals.NodeIterator* OptionsTreeHeadAlt(StlInternals.NodeAllocatorView* self) => (StlInternals.NodeIterator*) self;
}
