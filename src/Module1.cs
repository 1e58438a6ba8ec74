using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
  internal static unsafe void ReleaseBufferPointer(sbyte** _Obj)
  {
  }

  internal static unsafe sbyte** PassBufferPointer(sbyte** _Arg) => _Arg;

  /// <summary>
  /// Sets the played state of the animation for the view's current selection. Any null along the
  /// chain ends the call quietly, so a view with no animation manager or no animation is not an
  /// error.
  /// </summary>
  internal static unsafe void SetAnimationPlayed(HoopsView* inHoopsView, [MarshalAs(UnmanagedType.U1)] bool inPlayed)
  {
    if ((ushort*) inHoopsView == null)
      return;
    EModelAnimationMgr* modelAnimationMgr = Module1.huf(inHoopsView);
    if ((ushort*) modelAnimationMgr == null)
      return;
    // huz is called with index 0 to pick the entry from the view. hva maps that entry to an
    // animation through the manager, and iag extracts the animation pointer.
    EModelAnimation* emodelAnimationPtr = Module1.iag(Module1.hva(modelAnimationMgr, Module1.huz(inHoopsView, 0)));
    if ((ushort*) emodelAnimationPtr == null)
      return;
    // This is reached only when the view, the manager and the animation are all non-null.
    Module1.iaf(emodelAnimationPtr, inPlayed);
  }

  internal static unsafe void delete(void* ptr, void* place, an.__clr_placement_new_t tag)
  {
  }

  internal static unsafe void* PlacementNew(ulong size, void* _Where, an.__clr_placement_new_t tag) => _Where;

  /// <summary>
  /// Strict less-than on ick. Two components with equal ids compare as not less in either
  /// direction.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsComponentIdLess(EScnComponentIdSorter* sorter, EScnComponent* left, EScnComponent* right) => Module1.ick(left) < Module1.ick(right);

  /// <summary>
  /// Returns the address of element _Pos, which is the data start read from the first field plus
  /// _Pos * 8. For example, _Pos 3 lies 24 bytes past the start. No bounds check is made, so _Pos
  /// must be below the element count.
  /// </summary>
  internal static unsafe EScnComponent** ComponentSlotAt(StlInternals.SizedBlock24O* self, ulong _Pos) => (EScnComponent**) (_Pos * 8UL + (ulong) *(long*) self);

  internal static unsafe StlInternals.aku* CopyVectorIterator(StlInternals.SizedBlock24O* self, StlInternals.aku* result)
  {
    *(long*) result = *(long*) self;
    return result;
  }

  internal static unsafe StlInternals.aku* InitComponentIterator(StlInternals.aku* self, EScnComponent** ptr, StlInternals._Container_base0* container)
  {
    *(long*) self = (long) ptr;
    return self;
  }

  internal static unsafe StlInternals.akx* InitComponentCursor(StlInternals.akx* self, EScnComponent** _Parg, StlInternals._Container_base0* _Pvector)
  {
    *(long*) self = (long) _Parg;
    return self;
  }

  internal static unsafe EScnComponent** ComponentIteratorDeref(StlInternals.aku* _It) => (EScnComponent**) *(long*) _It;

  internal static unsafe StlInternals.aky* PassThroughSentinel(StlInternals.aky* _Val) => _Val;

  internal static unsafe EScnComponent** ComponentIteratorPtr(StlInternals.aku* self) => (EScnComponent**) *(long*) self;

  /// <summary>
  /// Component elements are raw pointers with no destructor, so there is nothing to run across the
  /// range.
  /// </summary>
  internal static unsafe void ClearComponentRange(StlInternals.aku* _First, StlInternals.aku* _Last)
  {
  }

  internal static unsafe EScnComponent** PassComponentPointer(EScnComponent** _Ptr) => _Ptr;

  internal static unsafe EScnComponent** PassComponentArg(EScnComponent** _Arg) => _Arg;

  internal static unsafe EScnComponent** CopyComponentRange(
    EScnComponent** _First,
    EScnComponent** _Last,
    EScnComponent** _Dest)
  {
    return Module1.gxm(_First, _Last, _Dest);
  }

  /// <summary>
  /// Swaps only the pointers. The components themselves are neither moved nor copied.
  /// </summary>
  internal static unsafe void SwapComponents(EScnComponent** _Left, EScnComponent** _Right)
  {
    EScnComponent* scnComponent = *_Left;
    *_Left = *_Right;
    *_Right = scnComponent;
  }

  internal static unsafe EScnComponent** ComponentCursorPtr(EScnComponent*** _Val) => (EScnComponent**) *(long*) _Val;

  internal static unsafe EScnComponent** PassComponentPointerAgain(EScnComponent** _Arg) => _Arg;

  /// <summary>
  /// Orders the three slots by ick so that *_First &lt;= *_Mid &lt;= *_Last afterwards. It is the
  /// pivot step of a sort by component id. The _Pred argument is never consulted, because the
  /// comparison is always ick.
  /// </summary>
  internal static unsafe void MedianOfThreeComponents(
    EScnComponent** _First,
    EScnComponent** _Mid,
    EScnComponent** _Last,
    EScnComponentIdSorter _Pred)
  {
    EScnComponent* scnComponent1 = *_First;
    // First pass: the smaller of First and Mid goes into First.
    if (Module1.ick(*_Mid) < Module1.ick(scnComponent1))
    {
      EScnComponent* scnComponent2 = *_Mid;
      *_Mid = *_First;
      *_First = scnComponent2;
    }
    EScnComponent* scnComponent3 = *_Mid;
    // If Last is not below Mid, the three are already in order and the method stops.
    if (!(Module1.ick(*_Last) < Module1.ick(scnComponent3)))
      return;
    // Last is swapped with Mid. The new Mid may now be below First, which the next check handles.
    EScnComponent* scnComponent4 = *_Last;
    *_Last = *_Mid;
    *_Mid = scnComponent4;
    EScnComponent* scnComponent5 = *_First;
    // Equal ids cause no swap, so equal elements keep their relative slots in this step.
    if (!(Module1.ick(scnComponent4) < Module1.ick(scnComponent5)))
      return;
    EScnComponent* scnComponent6 = *_Mid;
    *_Mid = *_First;
    *_First = scnComponent6;
  }

  internal static unsafe EScnComponent*** PassComponentCursorPointer(EScnComponent*** _Arg) => _Arg;

  internal static unsafe void ClearNodeList(StlInternals.SizedBlock16H* self) => Module1.ClearTreeNodes((StlInternals.fu*) self);

  /// <summary>
  /// A zero pointer marks an iterator that refers to no node.
  /// </summary>
  internal static unsafe StlInternals.ald* ResetListHead(StlInternals.ald* self)
  {
    *(long*) self = 0L;
    return self;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ComponentCursorNotEqual(StlInternals.akx* self, StlInternals.akx* _Right) => *(long*) self != *(long*) _Right;

  /// <summary>
  /// Pointer elements are 8 bytes apart. For example, two advances move the cursor 16 bytes.
  /// </summary>
  internal static unsafe StlInternals.akx* AdvanceComponentCursor(StlInternals.akx* self)
  {
    *(long*) self += 8L;
    return self;
  }

  internal static unsafe EScnComponent** ComponentCursorValue(StlInternals.akx* self) => (EScnComponent**) *(long*) self;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ListIteratorNotEqual(StlInternals.ald* self, StlInternals.ald* _Right) => *(long*) self != *(long*) _Right;

  /// <summary>
  /// The element stored in a node sits 32 bytes past the node address.
  /// </summary>
  internal static unsafe EScnComponent** ListSentinelPtr(StlInternals.ald* self) => (EScnComponent**) (*(long*) self + 32L);

  internal static unsafe StlInternals.alk* ResetTreeHead(StlInternals.alk* self)
  {
    *(long*) self = 0L;
    return self;
  }

  internal static unsafe StlInternals.ald* CopyNodeLink(StlInternals.fu* self, StlInternals.ald* result)
  {
    *(long*) result = *(long*) self;
    return result;
  }

  internal static unsafe void ClearTreeNodes(StlInternals.fu* self) => Module1.gze((StlInternals.gv*) self, (StlInternals.gw*) self);

  internal static unsafe void ReleaseComponentVector(StlInternals.SizedBlock24O* self) => Module1.gyw(self);

  internal static unsafe StlInternals.ald* InitListHead(StlInternals.ald* self, StlInternals.hv* node, StlInternals.gv* list)
  {
    *(long*) self = (long) (node);
    return self;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ComponentCursorEquals(StlInternals.akx* self, StlInternals.akx* _Right) => *(long*) self == *(long*) _Right;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ListIteratorEquals(StlInternals.ald* self, StlInternals.ald* _Right) => *(long*) self == *(long*) _Right;

  internal static unsafe StlInternals.ald* ClearListNodes(StlInternals.ald* self)
  {
    Module1.gyy((StlInternals.alk*) self);
    return self;
  }

  internal static unsafe StlInternals.alk* InitTreeHead(StlInternals.alk* self, StlInternals.hv* _Pnode, StlInternals.gv* _Plist)
  {
    *(long*) self = (long) (_Pnode);
    return self;
  }

  internal static unsafe StlInternals.gv* NodeAsListHead(StlInternals.fu* self) => (StlInternals.gv*) self;

  internal static unsafe StlInternals.gv* NodeAsListHeadAlt(StlInternals.fu* self) => (StlInternals.gv*) self;

  internal static unsafe StlInternals.gw* NodeAsTreeNode(StlInternals.fu* self) => (StlInternals.gw*) self;

  internal static unsafe void AssignComponentCursor(StlInternals.akx* self, StlInternals.akx* _Right)
  {
  }

  internal static unsafe StlInternals.gw* NodeAsTreeNodeAlt(StlInternals.he* self) => (StlInternals.gw*) self;

  internal static unsafe StlInternals.all* ComponentVectorAllocator(StlInternals.SizedBlock24O* self) => (StlInternals.all*) self;

  internal static unsafe StlInternals.all* ListNodeAllocator(StlInternals.alm* self) => (StlInternals.all*) self;

  internal static unsafe StlInternals.gv* PassListAllocator(StlInternals.gv* _Val) => _Val;

  internal static unsafe StlInternals.gv* PassListAllocatorAlt(StlInternals.gv* _Val) => _Val;

  internal static unsafe void DestroyComponentRange(EScnComponent** _First, EScnComponent** _Last, StlInternals.all* _Al)
  {
  }

  internal static unsafe StlInternals.all* PassRangeAllocator(StlInternals.all* self) => self;

  /// <summary>
  /// Tree nodes are freed with a size of 40 bytes, which must equal the size they were allocated
  /// with.
  /// </summary>
  internal static unsafe void FreeTreeNode(StlInternals.gw* _Al, StlInternals.hv* _Ptr) => Module1.delete((void*) _Ptr, 40UL);

  /// <summary>
  /// Stores the new pointer and returns the old one. The caller then owns the returned node and
  /// must free it.
  /// </summary>
  internal static unsafe StlInternals.hv* ExchangeTreeNodePtr(StlInternals.hv** _Val, StlInternals.hv** _New_val)
  {
    long num = *(long*) _Val;
    *(long*) _Val = *(long*) _New_val;
    return (StlInternals.hv*) num;
  }

  internal static unsafe void FreeTreeNodeAlt(StlInternals.gw* _Al, StlInternals.hv* _Ptr) => Module1.delete((void*) _Ptr, 40UL);

  internal static unsafe void DestroyTreeNodePtr(StlInternals.hv** _Obj)
  {
  }

  internal static unsafe EScnComponent** PassComponentSlot(EScnComponent** _Val) => _Val;

  internal static unsafe void DestroyComponentSlot(StlInternals.gw* allocator, EScnComponent** _Ptr)
  {
  }

  internal static unsafe void InitializeStaticTables() => Module1.fad();

  /// <summary>
  /// Same layout as ComponentSlotAt: the first field is the data start and the stride is 8 bytes.
  /// There is no bounds check.
  /// </summary>
  internal static unsafe EScnConfig** ConfigAt(StlInternals.SizedBlock24P* self, ulong _Pos) => (EScnConfig**) (_Pos * 8UL + (ulong) *(long*) self);

  internal static unsafe EScnDisplayState** DisplayStateAt(StlInternals.SizedBlock24Q* self, ulong _Pos) => (EScnDisplayState**) (_Pos * 8UL + (ulong) *(long*) self);

  internal static unsafe void ClearDisplayStates(StlInternals.SizedBlock24Q* self) => Module1.haj(self);

  internal static unsafe StlInternals.aly* DisplayStateAllocator(StlInternals.SizedBlock24Q* self) => (StlInternals.aly*) self;

  internal static unsafe StlInternals.aly* DisplayStateAllocatorAlt(StlInternals.alz* self) => (StlInternals.aly*) self;

  internal static unsafe void DestroyDisplayStateRange(
    EScnDisplayState** _First,
    EScnDisplayState** _Last,
    StlInternals.aly* _Al)
  {
  }

  internal static unsafe void delete(void* ptr, void* place, ah.__clr_placement_new_t tag)
  {
  }

  internal static unsafe void* PlacementNew(ulong size, void* _Where, ah.__clr_placement_new_t tag) => _Where;

  internal static unsafe void ClearViewList(StlInternals.SizedBlock16J* self) => Module1.ClearViewTree((StlInternals.amk*) self);

  /// <summary>
  /// View nodes keep their element at the same 32-byte offset as the component list nodes.
  /// </summary>
  internal static unsafe EScnView** ViewListSentinel(StlInternals.amj* self) => (EScnView**) (*(long*) self + 32L);

  internal static unsafe void ClearViewTree(StlInternals.amk* self) => Module1.hbn((StlInternals.ams*) self, (StlInternals.amu*) self);

  internal static unsafe EScnView** ViewAt(StlInternals.SizedBlock24V* self, ulong _Pos) => (EScnView**) (_Pos * 8UL + (ulong) *(long*) self);

  internal static unsafe EScnSheet** SheetAt(StlInternals.SizedBlock24S* self, ulong _Pos) => (EScnSheet**) (_Pos * 8UL + (ulong) *(long*) self);

  internal static unsafe StlInternals.amj* InitViewList(StlInternals.amj* self, StlInternals.amr* node, StlInternals.ams* list)
  {
    *(long*) self = (long) node;
    return self;
  }

  internal static unsafe StlInternals.amt* InitViewTree(StlInternals.amt* self, StlInternals.amr* _Pnode, StlInternals.ams* _Plist)
  {
    *(long*) self = (long) _Pnode;
    return self;
  }

  internal static unsafe StlInternals.ams* ViewTreeHead(StlInternals.amk* self) => (StlInternals.ams*) self;

  internal static unsafe StlInternals.ams* ViewTreeHeadAlt(StlInternals.amk* self) => (StlInternals.ams*) self;

  internal static unsafe StlInternals.amu* ViewTreeNode(StlInternals.amk* self) => (StlInternals.amu*) self;

  internal static unsafe StlInternals.amu* ViewTreeNodeAlt(StlInternals.amv* self) => (StlInternals.amu*) self;

  internal static unsafe StlInternals.ams* PassViewTreeHead(StlInternals.ams* _Val) => _Val;

  internal static unsafe StlInternals.ams* PassViewTreeHeadAlt(StlInternals.ams* _Val) => _Val;

  /// <summary>
  /// View nodes are 40 bytes, the same as tree nodes.
  /// </summary>
  internal static unsafe void FreeViewNode(StlInternals.amu* _Al, StlInternals.amr* _Ptr) => Module1.delete((void*) _Ptr, 40UL);

  internal static unsafe StlInternals.amr* ExchangeViewNodePtr(StlInternals.amr** _Val, StlInternals.amr** _New_val)
  {
    long num = *(long*) _Val;
    *(long*) _Val = *(long*) _New_val;
    return (StlInternals.amr*) num;
  }

  internal static unsafe void FreeViewNodeAlt(StlInternals.amu* _Al, StlInternals.amr* _Ptr) => Module1.delete((void*) _Ptr, 40UL);

  internal static unsafe void DestroyViewNodePtr(StlInternals.amr** _Obj)
  {
  }

  internal static unsafe EScnView** PassViewSlot(EScnView** _Val) => _Val;

  internal static unsafe void DestroyViewSlot(StlInternals.amu* allocator, EScnView** _Ptr)
  {
  }

  internal static unsafe StlInternals.anb* ResetLayerList(StlInternals.anb* self)
  {
    *(long*) self = 0L;
    return self;
  }

  internal static unsafe EScnLayer** LayerListSentinel(StlInternals.anb* self) => (EScnLayer**) *(long*) self;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool LayerCursorNotEqual(StlInternals.anc* self, StlInternals.anc* _Right) => *(long*) self != *(long*) _Right;

  internal static unsafe StlInternals.anc* ResetLayerCursor(StlInternals.anc* self)
  {
    *(long*) self = 0L;
    return self;
  }

  internal static unsafe StlInternals.anb* CopyLayerList(StlInternals.SizedBlock24R* self, StlInternals.anb* result)
  {
    *(long*) result = *(long*) self;
    return result;
  }

  internal static unsafe void ClearLayerNodes(StlInternals.SizedBlock24R* self) => Module1.hcm(self);

  internal static unsafe StlInternals.anb* InitLayerList(StlInternals.anb* self, EScnLayer** ptr, StlInternals._Container_base0* container)
  {
    *(long*) self = (long) ptr;
    return self;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool LayerCursorEquals(StlInternals.anc* self, StlInternals.anc* _Right) => *(long*) self == *(long*) _Right;

  internal static unsafe StlInternals.anc* AdvanceLayerCursor(StlInternals.anc* self)
  {
    *(long*) self += 8L;
    return self;
  }

  internal static unsafe EScnLayer** LayerCursorValue(StlInternals.anc* self) => (EScnLayer**) *(long*) self;

  internal static unsafe StlInternals.anc* InitLayerCursor(StlInternals.anc* self, EScnLayer** _Parg, StlInternals._Container_base0* _Pvector)
  {
    *(long*) self = (long) _Parg;
    return self;
  }

  internal static unsafe StlInternals.anf* LayerAllocator(StlInternals.SizedBlock24R* self) => (StlInternals.anf*) self;

  internal static unsafe StlInternals.anf* LayerAllocatorAlt(StlInternals.SizedBlock24R* self) => (StlInternals.anf*) self;

  internal static unsafe void AssignLayerCursor(StlInternals.anc* self, StlInternals.anc* _Right)
  {
  }

  internal static unsafe StlInternals.anf* LayerNodeAllocator(StlInternals.ang* self) => (StlInternals.anf*) self;

  internal static unsafe StlInternals.anf* LayerNodeAllocatorAlt(StlInternals.ang* self) => (StlInternals.anf*) self;

  internal static unsafe StlInternals.anh* PassLayerAllocator(StlInternals.anh* _Val) => _Val;

  internal static unsafe StlInternals.SizedBlock24R* PassLayerListAllocator(StlInternals.SizedBlock24R* _Val) => _Val;

  internal static unsafe void SwapLayerAllocators(StlInternals.anf* _Left, StlInternals.anf* _Right)
  {
  }

  internal static unsafe void DestroyLayerRange(EScnLayer** _First, EScnLayer** _Last, StlInternals.anf* _Al)
  {
  }

  internal static unsafe StlInternals.anf* PassLayerAllocatorAgain(StlInternals.anf* self) => self;

  /// <summary>
  /// This is the same 2^61 - 1 limit that AllocateLayerBuffer enforces, so the two values must stay
  /// equal.
  /// </summary>
  internal static unsafe ulong LayerMaxSize(StlInternals.SizedBlock24R* self) => 2305843009213693951UL;

  /// <summary>
  /// This must match LayerMaxSize and the check in AllocateLayerBuffer.
  /// </summary>
  internal static unsafe ulong LayerMaxSizeAlt(StlInternals.anf* allocator) => 2305843009213693951UL;

  internal static unsafe EScnLayer*** PassLayerCursorPointer(EScnLayer*** _Arg) => _Arg;

  internal static unsafe EScnLayer** LayerIteratorDeref(EScnLayer*** _It) => (EScnLayer**) *(long*) _It;

  /// <summary>
  /// The count is read through the pointer at call time. The buffer gets its size from that value,
  /// not from any later change to it.
  /// </summary>
  internal static unsafe EScnLayer** AllocateLayersFromCount(StlInternals.anf* _Al, ulong* _Count) => Module1.AllocateLayerBuffer(_Al, (ulong) *(long*) _Count);

  internal static unsafe void ClearLayerBuffer(StlInternals.anj* self)
  {
  }

  /// <summary>
  /// Allocates room for _Count layer pointers of 8 bytes each. A count of zero yields a null buffer
  /// with no allocation, so callers must not dereference the result when the count is zero.
  /// </summary>
  internal static unsafe EScnLayer** AllocateLayerBuffer(StlInternals.anf* self, ulong _Count)
  {
    // 2305843009213693951 is 2^61 - 1, the largest count whose byte size (count * 8) still fits in
    // 64 bits. Anything larger goes to ffr before the multiplication can wrap.
    if (_Count > 2305843009213693951UL)
      Module1.ffr();
    // For example, 3 layers take 24 bytes and 512 layers take 4096 bytes.
    ulong size = _Count * 8UL;
    void* buffer;
    // Requests of 4096 bytes or more go through ffs and smaller ones through new, so a buffer must
    // later be released by the path that matches its size.
    if (size == 0UL)
      buffer = null;
    else if (size >= 4096UL)
      buffer = Module1.ffs(size);
    else
      buffer = Module1.@new(size);
    return (EScnLayer**) buffer;
  }

  internal static unsafe EScnLayer** PassLayerSlot(EScnLayer** _Ptr) => _Ptr;

  internal static unsafe EScnLayer** LayerCursorTarget(EScnLayer*** _Val) => (EScnLayer**) *(long*) _Val;

  internal static unsafe EScnLayer** PassLayerSlotAlt(EScnLayer** _Arg) => _Arg;

  /// <summary>
  /// Copies only the 8-byte pointer value into the slot. The layer object is shared, not
  /// duplicated.
  /// </summary>
  internal static unsafe void ConstructLayerSlot(StlInternals.anf* allocator, EScnLayer** _Ptr, EScnLayer** value) => *(long*) _Ptr = *(long*) value;

  /// <summary>
  /// Markup pointers use an 8-byte stride from the data start held in the first field, with no
  /// bounds check.
  /// </summary>
  internal static unsafe EMrk_Markup** MarkupAt(StlInternals.SizedBlock24M* self, ulong _Pos) => (EMrk_Markup**) (_Pos * 8UL + (ulong) *(long*) self);

  internal static unsafe void delete(void* ptr, void* place, u.__clr_placement_new_t tag)
  {
  }

  internal static unsafe void* PlacementNew(ulong size, void* _Where, u.__clr_placement_new_t tag) => _Where;

  internal static unsafe StlInternals.anm* ResetStringList(StlInternals.anm* self)
  {
    *(long*) self = 0L;
    return self;
  }

  internal static unsafe StlInternals.ann* ResetMarkupList(StlInternals.ann* self)
  {
    *(long*) self = 0L;
    return self;
  }

  internal static unsafe EMrk_Markup** MarkupListSentinel(StlInternals.ann* self) => (EMrk_Markup**) *(long*) self;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool MarkupCursorNotEqual(StlInternals.ano* self, StlInternals.ano* _Right) => *(long*) self != *(long*) _Right;

  internal static unsafe StlInternals.ano* ResetMarkupCursor(StlInternals.ano* self)
  {
    *(long*) self = 0L;
    return self;
  }

  /// <summary>
  /// String elements are 88 bytes apart, so stepping one element adds 88 to the address, not 8.
  /// </summary>
  internal static unsafe StlInternals.anm* AdvanceStringNode(StlInternals.anm* self)
  {
    *(long*) self += 88L;
    return self;
  }

  internal static unsafe EString* StringListSentinel(StlInternals.anm* self) => (EString*) *(long*) self;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool StringCursorNotEqual(StlInternals.anp* self, StlInternals.anp* _Right) => *(long*) self != *(long*) _Right;

  internal static unsafe StlInternals.anp* ResetStringCursor(StlInternals.anp* self)
  {
    *(long*) self = 0L;
    return self;
  }

  internal static unsafe StlInternals.anm* CopyStringList(StlInternals.SizedBlock24X* self, StlInternals.anm* result)
  {
    *(long*) result = *(long*) self;
    return result;
  }

  internal static unsafe StlInternals.ann* CopyMarkupList(StlInternals.SizedBlock24M* self, StlInternals.ann* result)
  {
    *(long*) result = *(long*) self;
    return result;
  }

  internal static unsafe void ClearMarkupNodes(StlInternals.SizedBlock24M* self) => Module1.heu(self);

  internal static unsafe StlInternals.anm* InitStringList(StlInternals.anm* self, EString* ptr, StlInternals._Container_base0* container)
  {
    *(long*) self = (long) ptr;
    return self;
  }

  internal static unsafe StlInternals.ann* InitMarkupList(StlInternals.ann* self, EMrk_Markup** ptr, StlInternals._Container_base0* container)
  {
    *(long*) self = (long) ptr;
    return self;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool MarkupCursorEquals(StlInternals.ano* self, StlInternals.ano* _Right) => *(long*) self == *(long*) _Right;

  internal static unsafe StlInternals.ano* AdvanceMarkupCursor(StlInternals.ano* self)
  {
    *(long*) self += 8L;
    return self;
  }

  internal static unsafe EMrk_Markup** MarkupCursorValue(StlInternals.ano* self) => (EMrk_Markup**) *(long*) self;

  internal static unsafe StlInternals.ano* InitMarkupCursor(StlInternals.ano* self, EMrk_Markup** _Parg, StlInternals._Container_base0* _Pvector)
  {
    *(long*) self = (long) _Parg;
    return self;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool StringCursorEquals(StlInternals.anp* self, StlInternals.anp* _Right) => *(long*) self == *(long*) _Right;

  /// <summary>
  /// The stride is 88 bytes per EString, matching AdvanceStringNode, so both must change together
  /// if the element size changes.
  /// </summary>
  internal static unsafe StlInternals.anp* AdvanceStringCursor(StlInternals.anp* self)
  {
    *(long*) self += 88L;
    return self;
  }

  internal static unsafe EString* StringCursorValue(StlInternals.anp* self) => (EString*) *(long*) self;

  internal static unsafe StlInternals.anp* InitStringCursor(StlInternals.anp* self, EString* _Parg, StlInternals._Container_base0* _Pvector)
  {
    *(long*) self = (long) _Parg;
    return self;
  }

  internal static unsafe void AssignMarkupCursor(StlInternals.ano* self, StlInternals.ano* _Right)
  {
  }

  internal static unsafe void AssignStringCursor(StlInternals.anp* self, StlInternals.anp* _Right)
  {
  }

  internal static unsafe StlInternals.anq* MarkupListAllocator(StlInternals.SizedBlock24M* self) => (StlInternals.anq*) self;

  internal static unsafe StlInternals.anq* MarkupListAllocatorAlt(StlInternals.anr* self) => (StlInternals.anq*) self;

  internal static unsafe StlInternals.kl* PassKlAllocator(StlInternals.kl* _Val) => _Val;

  internal static unsafe StlInternals.anl* PassAnlAllocator(StlInternals.anl* _Val) => _Val;

  internal static unsafe void DestroyMarkupRange(
    EMrk_Markup** _First,
    EMrk_Markup** _Last,
    StlInternals.anq* _Al)
  {
  }

  internal static unsafe StlInternals.anq* PassMarkupAllocator(StlInternals.anq* self) => self;

  /// <summary>
  /// iim selects how the native text is read. When it is true, the text is taken as a
  /// null-terminated 8-bit string from hzv. When it is false, it is taken as a null-terminated
  /// UTF-16 string from iil. Either pointer must stay valid until the managed copy is made.
  /// </summary>
  internal static unsafe string ConvertNativeString(EString* str) => Module1.iim(str) ? new string((sbyte*) Module1.hzv(str)) : new string((char*) Module1.iil(str));

  internal static unsafe void delete(void* ptr, void* place, w.__clr_placement_new_t tag)
  {
  }

  internal static unsafe void* PlacementNew(ulong size, void* _Where, w.__clr_placement_new_t tag) => _Where;

  internal static unsafe EString* StringAt(StlInternals.ant* self, ulong _Pos) => Module1.hfm(self, _Pos);

  /// <summary>
  /// The order matters here. hfq runs first, and only then is the 16-byte proxy taken out of the
  /// first field and freed. The field is set to zero before the delete, so the container never
  /// points at freed memory.
  /// </summary>
  internal static unsafe void DisposeStringContainer(StlInternals.ant* self)
  {
    Module1.hfq(self);
    // The first 8 bytes of the container hold the proxy pointer.
    StlInternals._Container_proxy* containerProxyPtr = (StlInternals._Container_proxy*) *(long*) self;
    *(long*) self = 0L;
    Module1.delete((void*) containerProxyPtr, 16UL);
  }

  internal static unsafe StlInternals.anu* StringContainerAllocator(StlInternals.ant* self) => (StlInternals.anu*) self;

  internal static unsafe StlInternals.hh* StringContainerBase(StlInternals.ant* self) => (StlInternals.hh*) self;

  internal static unsafe StlInternals.hh* StringContainerBase(StlInternals.anv* self) => (StlInternals.hh*) self;

  internal static unsafe StlInternals.anu* StringContainerAllocatorAlt(StlInternals.ant* self) => (StlInternals.anu*) self;

  internal static unsafe void ClearStringContainer(StlInternals.ant* self)
  {
  }

  internal static unsafe StlInternals.ht* PassStringAllocator(StlInternals.ht* self, StlInternals.hh* other) => self;

  /// <summary>
  /// Exchanges the proxy pointer and hands the old proxy back to the caller to free with its
  /// 16-byte size.
  /// </summary>
  internal static unsafe StlInternals._Container_proxy* ExchangeContainerProxy(StlInternals._Container_proxy** _Val, void** _New_val)
  {
    long num = *(long*) _Val;
    *(long*) _Val = *(long*) _New_val;
    return (StlInternals._Container_proxy*) num;
  }

  internal static unsafe void FreeContainerProxy(StlInternals.ht* _Al, StlInternals._Container_proxy* _Ptr) => Module1.delete((void*) _Ptr, 16UL);

  internal static unsafe void DestroyStringPointer(EString** _Obj)
  {
  }

  internal static unsafe StlInternals.anw* PassStringAllocatorAlt(StlInternals.anw* self, StlInternals.hh* other) => self;

  /// <summary>
  /// Allocates room for _Count container proxies of 16 bytes each. It follows the same zero, small
  /// and large rules as the layer buffer.
  /// </summary>
  internal static unsafe StlInternals._Container_proxy* AllocateContainerProxies(StlInternals.ht* self, ulong _Count)
  {
    // 1152921504606846975 is 2^60 - 1, the largest count whose byte size (count * 16) fits in 64
    // bits.
    if (_Count > 1152921504606846975UL)
      Module1.ffr();
    // For example, 256 proxies take 4096 bytes and so take the ffs path.
    ulong size = _Count * 16UL;
    void* buffer;
    if (size == 0UL)
      buffer = null;
    else if (size >= 4096UL)
      buffer = Module1.ffs(size);
    else
      buffer = Module1.@new(size);
    return (StlInternals._Container_proxy*) buffer;
  }

  internal static unsafe StlInternals._Container_base12* ResetContainerBase(StlInternals._Container_base12* self)
  {
    *(long*) self = 0L;
    return self;
  }

  internal static unsafe void FreeContainerProxyAlt(StlInternals.ht* _Al, StlInternals._Container_proxy* _Ptr) => Module1.delete((void*) _Ptr, 16UL);

  internal static unsafe StlInternals._Container_proxy* PassContainerProxy(StlInternals._Container_proxy* _Ptr) => _Ptr;

  /// <summary>
  /// This is the same size rule as AllocateContainerProxies without the allocation, so the two must
  /// keep the same limit and stride.
  /// </summary>
  internal static ulong ContainerProxyBytes(ulong _Count)
  {
    if (_Count > 1152921504606846975UL)
      Module1.ffr();
    // For example, 10 proxies come to 160 bytes.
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

  internal static unsafe Edw_Subscriber GetSubscriberFromHandle(msclr.anx* self) => Module1.ReadSubscriberHandle((any*) self);

  /// <summary>
  /// Allocates a new GCHandle each time it is called. If the slot already holds a handle, that
  /// handle is overwritten without being freed.
  /// </summary>
  internal static unsafe msclr.anx* SetSubscriberHandle(msclr.anx* self, Edw_Subscriber _ptr)
  {
    *(long*) self = (long) (IntPtr) GCHandle.Alloc((object) _ptr);
    return self;
  }

  /// <summary>
  /// The slot must hold a handle that is still allocated. A zero or freed slot fails on the Target
  /// read instead of returning null.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe Edw_Subscriber ReadSubscriberHandle(any* self) => (Edw_Subscriber) ((GCHandle) new IntPtr(*(long*) self)).Target;

  /// <summary>
  /// Frees the handle and then zeroes the slot, so the slot no longer holds the freed handle value.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe void FreeSubscriberHandle(any* self)
  {
    ((GCHandle) new IntPtr(*(long*) self)).Free();
    *(long*) self = 0L;
  }

  internal static unsafe any* WriteSubscriberHandle(any* self, Edw_Subscriber t)
  {
    *(long*) self = (long) (IntPtr) GCHandle.Alloc((object) t);
    return self;
  }

  /// <summary>
  /// True only when the handle's target is non-null. The slot itself must still hold a live handle.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool HasSubscriber(msclr.anx* self) => Module1.ReadSubscriberHandle((any*) self) != null;

  internal static unsafe void delete(void* ptr, void* place, bu.__clr_placement_new_t tag)
  {
  }

  internal static unsafe void* PlacementNew(ulong size, void* _Where, bu.__clr_placement_new_t tag) => _Where;

  /// <summary>
  /// The document behind inDoc is wrapped in a new GCHandle stored in the first 8 bytes, which
  /// keeps it alive until gna releases it.
  /// </summary>
  internal static unsafe E_NET.E_NET_Measure_Doc_Data* SetMeasureDocHandle(
    E_NET.E_NET_Measure_Doc_Data* self,
    IEdw.IEdw_Doc* inDoc)
  {
    *(long*) self = (long) (IntPtr) GCHandle.Alloc((object) *inDoc);
    return self;
  }

  /// <summary>
  /// gna always releases the handle. The 8-byte block itself is deleted only when bit 0 of flags is
  /// set, which lets the same path serve both in-place destruction and heap deletion.
  /// </summary>
  internal static unsafe void* DisposeMeasureDocData(E_NET.E_NET_Measure_Doc_Data* self, uint flags)
  {
    Module1.gna((msclr.DocHandleSlot*) self);
    if (((int) flags & 1) != 0)
      Module1.delete((void*) self, 8UL);
    return (void*) self;
  }

  internal static unsafe void ReleaseMeasureDocData(E_NET.E_NET_Measure_Doc_Data* self) => Module1.gna((msclr.DocHandleSlot*) self);

  internal static unsafe void DisposeMeasureViewSubscriber(E_NET.E_NET_Measure_View_Data.ESubscriber_mMsgSubscriber* self) => Module1.hii((LayoutRecordB*) self);

  internal static unsafe void SetIntValue(StlInternals.SizedBlock24AC* self, int* _Val) => Module1.hjo(self, _Val);

  internal static unsafe E_NET.E_NET_Measure_View GetMeasureViewFromHandle(msclr.aoc* self) => Module1.ReadMeasureViewHandle((aoi*) self);

  internal static unsafe msclr.aoc* SetMeasureViewHandle(
    msclr.aoc* self,
    E_NET.E_NET_Measure_View _ptr)
  {
    *(long*) self = (long) (IntPtr) GCHandle.Alloc((object) _ptr);
    return self;
  }

  internal static unsafe E_NET.E_NET_View GetViewFromHandle(msclr.ts* self) => Module1.GetViewFromHandle((ub*) self);

  internal static unsafe IEdw.IEdw_Doc GetDocFromHandle(msclr.DocHandleSlot* self) => Module1.GetEdwDocFromHandle((uc*) self);

  internal static unsafe void ClearOptionsMap(StlInternals.aod* self) => Module1.ClearOptionsTree((StlInternals.NodeAllocatorView*) self);

  /// <summary>
  /// Options nodes also hold their value at offset 32.
  /// </summary>
  internal static unsafe StlInternals.SizedBlock24B* OptionsMapHead(StlInternals.aoe* self) => (StlInternals.SizedBlock24B*) (*(long*) self + 32L);

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool OptionsCursorNotEqual(StlInternals.aog* self, StlInternals.aog* _Right) => *(long*) self != *(long*) _Right;

  /// <summary>
  /// hjr returns the node for the key, and the result holds only that node pointer.
  /// </summary>
  internal static unsafe StlInternals.aoe* FindOptionsKey(StlInternals.NodeAllocatorView* self, StlInternals.aoe* result, StlInternals.SizedBlock16G* _Keyval)
  {
    *(long*) result = Module1.hjr(self, _Keyval);
    return result;
  }

  internal static unsafe StlInternals.aoe* CopyOptionsMap(StlInternals.NodeAllocatorView* self, StlInternals.aoe* result)
  {
    *(long*) result = *(long*) self;
    return result;
  }

  internal static unsafe void ClearOptionsTree(StlInternals.NodeAllocatorView* self) => Module1.hjs((StlInternals.NodeIterator*) self, (StlInternals.NodeAllocator*) self);

  /// <summary>
  /// Like ReadSubscriberHandle, this needs a live handle in the slot. The cast fails if the target
  /// is another type.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe E_NET.E_NET_Measure_View ReadMeasureViewHandle(aoi* self) => (E_NET.E_NET_Measure_View) ((GCHandle) new IntPtr(*(long*) self)).Target;

  /// <summary>
  /// Clears the slot after Free, so reading it again finds zero.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void FreeMeasureViewHandle(aoi* self)
  {
    ((GCHandle) new IntPtr(*(long*) self)).Free();
    *(long*) self = 0L;
  }

  /// <summary>
  /// Each call allocates a new handle, and any earlier handle in the slot is not freed here.
  /// </summary>
  internal static unsafe aoi* WriteMeasureViewHandle(aoi* self, E_NET.E_NET_Measure_View t)
  {
    *(long*) self = (long) (IntPtr) GCHandle.Alloc((object) t);
    return self;
  }

  /// <summary>
  /// Reports whether the view target is non-null. It does not report whether the handle was ever
  /// set.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool HasMeasureView(msclr.aoc* self) => Module1.ReadMeasureViewHandle((aoi*) self) != null;

  internal static unsafe StlInternals.aoe* InitOptionsMap(StlInternals.aoe* self, StlInternals.NodeHandle* node, StlInternals.NodeIterator* list)
  {
    *(long*) self = (long) node;
    return self;
  }

  internal static unsafe StlInternals.aog* InitOptionsCursor(StlInternals.aog* self, StlInternals.NodeHandle* node, StlInternals.NodeIterator* list)
  {
    *(long*) self = (long) node;
    return self;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool OptionsCursorEquals(StlInternals.aog* self, StlInternals.aog* _Right) => *(long*) self == *(long*) _Right;

  internal static unsafe StlInternals.SizedBlock24B* OptionsCursorHead(StlInternals.aog* self) => (StlInternals.SizedBlock24B*) (*(long*) self + 32L);

  internal static unsafe StlInternals.aol* InitOptionsNode(StlInternals.aol* self, StlInternals.NodeHandle* _Pnode, StlInternals.NodeIterator* _Plist)
  {
    *(long*) self = (long) _Pnode;
    return self;
  }

  internal static unsafe StlInternals.NodeIterator* OptionsTreeHead(StlInternals.NodeAllocatorView* self) => (StlInternals.NodeIterator*) self;

  internal static unsafe StlInternals.NodeAllocator* OptionsTreeNode(StlInternals.NodeAllocatorView* self) => (StlInternals.NodeAllocator*) self;

  internal static unsafe StlInternals.NodeAllocator* OptionsTreeNodeAlt(StlInternals.NodeAllocatorBase* self) => (StlInternals.NodeAllocator*) self;

  /// <summary>
  /// hjv supplies the new head node, which replaces the first field.
  /// </summary>
  internal static unsafe void ResetOptionsTree(StlInternals.NodeAllocatorView* self) => *(long*) self = Module1.hjv((StlInternals.NodeAllocator*) self);

  internal static unsafe StlInternals.NodeIterator* PassOptionsHead(StlInternals.NodeIterator* _Val) => _Val;

  internal static unsafe void ClearOptionsAllocator(StlInternals.aoq* self) => Module1.hke((StlInternals.NodeBlock*) self);

  internal static unsafe StlInternals.IntVectorStorage* PassHfAllocator(StlInternals.IntVectorStorage* self) => self;

  internal static unsafe StlInternals.NodeIterator* OptionsTreeHeadAlt(StlInternals.NodeAllocatorView* self) => (StlInternals.NodeIterator*) self;
}
