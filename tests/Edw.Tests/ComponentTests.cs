/*
 * Tests open JSON models through DocTests.Open and check the component manager, its components,
 * the 3D pointer and the animation manager. Each check reads back through the wrappers and through
 * the engine's DocState and ViewState. components-drawing.json has views and a component tree but
 * no position manager; components.json has a position manager. The tests also check which engine
 * events reach the wrapper's handlers, and in what order, before and after disconnecting, and how
 * undo, redo and saving report component changes.
 */
using System;
using System.Collections.Generic;
using IEdw;
using Xunit;

public unsafe class ComponentTests
{
    /// <summary>
    /// Opens the model and returns its component manager, handing the document out so that the test
    /// can also reach its views and engine state.
    /// </summary>
    private static IEdw_ComponentMgr Mgr(string model, out IEdw_Doc doc)
    {
        doc = DocTests.Open(model);
        return doc.GetComponentMgr();
    }

    // The root components of a view of the drawing (0: Front, 1: Detail), as a caller reads them.
    private static List<long> Roots(IEdw_Doc doc, IEdw_ComponentMgr mgr, int view = 0) => mgr.GetRootComponentIDsFromView(doc.GetDrawingMgr().Views[view]);

    /// <summary>
    /// Reaches the engine-side DocState behind the document wrapper, where the manager's calls
    /// leave their effects.
    /// </summary>
    private static DocState State(IEdw_Doc doc) => Module1.Doc(DocTests.Ptr(doc));

    /// <summary>A view with no native view behind it.</summary>
    private class NoView : IEdw_View
    {
        /// <summary>
        /// ID 0 names no native view, and the manager gives such a view no root components.
        /// </summary>
        public long ID => 0;
        public string Name => "";
        public bool Visibility => false;
        public bool Selected { get; set; }
        public bool Zoomed { set { } }
        public void ExplodeModel() { }
        public void DeleteLayout() { }
    }

    [Fact]
    public void WrapIDGivesTheComponentAndZeroGivesNull()
    {
        IEdw_ComponentMgr mgr = Mgr("components-drawing.json", out IEdw_Doc doc);
        long id = Roots(doc, mgr)[0];
        // Each WrapID call makes a new wrapper, so two wraps of one ID are distinct objects with
        // the same ID; an ID of 0 wraps to null.
        IEdw_Component first = mgr.WrapID(id), second = mgr.WrapID(id);
        Assert.Equal(id, first.ID);
        Assert.NotSame(first, second);
        Assert.True(first.Visibility && second.IsSingleConfig);
        Assert.Null(mgr.WrapID(0));
    }

    [Fact]
    public void RootComponentsOfAViewComeFromItsTreeInOrder()
    {
        IEdw_ComponentMgr mgr = Mgr("components-drawing.json", out IEdw_Doc doc);
        List<long> front = Roots(doc, mgr);
        // Front lists 2, 1, 111 and 99, which is no component of the model.
        Assert.Equal(3, front.Count);
        Assert.True(mgr.WrapID(front[0]).Visibility && mgr.WrapID(front[1]).IsExpanded && mgr.WrapID(front[2]).IsSpeedPakNode);
        // A second read returns the same IDs in the same order, and the Detail view has no roots.
        Assert.Equal(front, Roots(doc, mgr));
        Assert.Empty(Roots(doc, mgr, 1));
        Assert.Empty(mgr.GetRootComponentIDsFromView(new NoView()));
    }

    [Fact]
    public void ComponentsAnswerFromTheModelAndTheirTree()
    {
        IEdw_ComponentMgr mgr = Mgr("components-drawing.json", out IEdw_Doc doc);
        List<long> roots = Roots(doc, mgr);
        // Following the view's order, two, one and leaf are components 2, 1 and 111.
        IEdw_Component two = mgr.WrapID(roots[0]), one = mgr.WrapID(roots[1]), leaf = mgr.WrapID(roots[2]);
        Assert.True(two.Visibility && two.IsSingleConfig && !two.IsSpeedPakNode && two.DefaultVisibility && !two.Translucency);
        Assert.True(leaf.IsSpeedPakNode && !leaf.DefaultVisibility && !leaf.Visibility && !leaf.IsSingleConfig && !leaf.Translucency);
        // Leaf is listed as a root of the view but is not a root of the tree: its parent's parent
        // is one, which is therefore its RootComponentID. One has ParentID 0 and is its own root.
        IEdw_Component mid = mgr.WrapID(leaf.ParentID);
        Assert.True(mid.Translucency && !mid.IsExpanded && one.IsExpanded);
        Assert.Equal(one.ID, mid.ParentID);
        Assert.Equal(one.ID, leaf.RootComponentID);
        Assert.Equal(0, one.ParentID);
        Assert.Equal(one.ID, one.RootComponentID);
    }

    [Fact]
    public void ComponentStateIsSetAndReadBack()
    {
        IEdw_ComponentMgr mgr = Mgr("components-drawing.json", out IEdw_Doc doc);
        IEdw_Component leaf = mgr.WrapID(Roots(doc, mgr)[2]);
        leaf.Visibility = true;
        leaf.Translucency = true;
        leaf.IsExpanded = true;
        // A new wrapper reads the values the first one wrote, and writes made through it show in
        // the first: the state is held in the model, not in the wrapper.
        IEdw_Component again = mgr.WrapID(leaf.ID);
        Assert.True(again.Visibility && again.Translucency && again.IsExpanded);
        again.Visibility = again.Translucency = again.IsExpanded = false;
        Assert.False(leaf.Visibility || leaf.Translucency || leaf.IsExpanded);
    }

    [Fact]
    public void MoveComponentGoesThroughThePositionManager()
    {
        IEdw_ComponentMgr mgr = Mgr("components.json", out IEdw_Doc doc);
        ComponentPositionState pos = State(doc).Model.ComponentPositionMgr;
        Assert.False(mgr.MoveComponent);
        // Setting false while already off changes nothing. Setting true starts a move in the
        // position manager, a repeated true keeps it running, and false ends it.
        mgr.MoveComponent = false;
        Assert.False(mgr.MoveComponent);
        mgr.MoveComponent = true;
        Assert.True(mgr.MoveComponent && pos.Moving);
        mgr.MoveComponent = true;
        Assert.True(mgr.MoveComponent && pos.Moving);
        mgr.MoveComponent = true;
        mgr.MoveComponent = false;
        Assert.False(mgr.MoveComponent);
        // The mode is passed to the position manager unchanged.
        mgr.SetMoveMode(2);
        Assert.Equal(2, pos.MoveMode);
    }

    [Fact]
    public void ADocumentWithoutAPositionManagerReadsFalseAndIgnoresWrites()
    {
        IEdw_ComponentMgr mgr = Mgr("components-drawing.json", out IEdw_Doc doc);
        // Without a position manager, writes are dropped, the read is false and no manager is
        // created.
        mgr.MoveComponent = true;
        mgr.SetMoveMode(2);
        Assert.False(mgr.MoveComponent);
        Assert.Null(State(doc).Model.ComponentPositionMgr);
    }

    [Fact]
    public void ShowTransitionModeAndUpdateReachTheEngine()
    {
        IEdw_ComponentMgr mgr = Mgr("components.json", out IEdw_Doc doc);
        DocState state = State(doc);
        // The transition mode lands on the active view's state.
        mgr.SetComponentShowTransitionMode(true);
        Assert.True(Engine.Of<ViewState>(state.ActiveView).ComponentShowTransition);
        mgr.SetComponentShowTransitionMode(false);
        Assert.False(Engine.Of<ViewState>(state.ActiveView).ComponentShowTransition);
        mgr.Update();
        // Each Update counts one display update on the document.
        mgr.Update();
        Assert.Equal(2, state.ComponentDisplayUpdates);
    }

    [Fact]
    public void UnitsAreTheModels()
    {
        Assert.Equal(3, Mgr("components.json", out _).Units);
    }

    [Fact]
    public void TriadAndFlagsAreWhatTheManagerHolds()
    {
        IEdw_ComponentMgr mgr = Mgr("components.json", out _);
        Assert.Equal(0f, mgr.TriadCenterX);
        Assert.False(mgr.TriadIsShown || mgr.UINeedsUpdate);
        // Each Once flag is set on its own and the others stay false. Disposing twice must not
        // throw.
        mgr.OnceSelectionChanged = mgr.OnceSelectionRemoved = mgr.OnceSelectionHoverAdded = true;
        Assert.True(mgr.OnceSelectionChanged && mgr.OnceSelectionRemoved && mgr.OnceSelectionHoverAdded);
        Assert.False(mgr.OnceSelectionAdded || mgr.OnceSelectionHoverChanged || mgr.OnceSelectionHoverRemoved);
        mgr.OnceSelectionChanged = false;
        Assert.False(mgr.OnceSelectionChanged);
        ((IDisposable)mgr).Dispose();
        ((IDisposable)mgr).Dispose();
    }

    [Fact]
    public void EngineEventsReachTheHandlersUntilDisconnected()
    {
        IEdw_ComponentMgr mgr = Mgr("components.json", out IEdw_Doc doc);
        EModelViewOwn.EDocument* ptr = DocTests.Ptr(doc);
        var events = new List<string>();
        mgr.OnSelectionAdded += ids => events.Add("added " + string.Join(",", ids));
        mgr.OnComponentStateUndoVisibility += (id, ids) => events.Add("undo " + id + ":" + string.Join(",", ids));
        mgr.OnUpdateComponentTree += () => events.Add("tree");
        mgr.OnComponentNameChanged += () => events.Add("names");
        mgr.OnDocFileLoadFinished += () => events.Add("loaded");
        // Engine names differ from handler names: "SelectionAdded" arrives as the ID list, and
        // "ComponentNamesChanged" reaches OnComponentNameChanged.
        Engine.Raise<Edw_ComponentMgr>(ptr, "SelectionAdded", new List<long> { 5, 6 });
        Engine.Raise<Edw_ComponentMgr>(ptr, "ComponentStateUndoVisibility", (7L, new List<long> { 8 }));
        Engine.Raise<Edw_ComponentMgr>(ptr, "EDWUpdateComponentTree");
        Engine.Raise<Edw_ComponentMgr>(ptr, "ComponentNamesChanged");
        // Reloading the file reaches OnDocFileLoadFinished, the fifth expected event.
        doc.LoadFromFile(DocTests.Model("components.json"), "");
        Assert.Equal(new[] { "added 5,6", "undo 7:8", "tree", "names", "loaded" }, events);
        ((Edw_Disconnect)mgr).Disconnect();
        // After Disconnect the raise reaches no handler, so the count stays 5.
        Engine.Raise<Edw_ComponentMgr>(ptr, "EDWUpdateComponentTree");
        Assert.Equal(5, events.Count);
    }

    [Fact]
    public void ComponentChangesAreReportedUndoneAndRedone()
    {
        IEdw_ComponentMgr mgr = Mgr("components-drawing.json", out IEdw_Doc doc);
        IEdw_ViewingMgr viewing = doc.GetViewingMgr();
        List<long> roots = Roots(doc, mgr);
        IEdw_Component two = mgr.WrapID(roots[0]), one = mgr.WrapID(roots[1]);
        var events = new List<string>();
        mgr.OnComponentsVisibilityChanged += () => events.Add("visibility");
        mgr.OnComponentsTranslucencyChanged += () => events.Add("translucency");
        viewing.OnModelModified += (id, modified) => events.Add($"modified {(id == two.ID ? "two" : id == one.ID ? "one" : "doc")} {modified}");
        doc.OnUndoMenuChange += on => events.Add("undo " + on);
        doc.OnRedoMenuChange += on => events.Add("redo " + on);
        // Hiding two raises the visibility change, marks the model modified for two, and turns the
        // undo menu on.
        two.Visibility = false;
        one.Translucency = true;
        // Setting translucency that is already on raises nothing and adds no undo step, which is
        // why only one translucency change comes before the first Undo.
        one.Translucency = true;
        Assert.True(viewing.IsDirty());
        // Undo raises the change again and turns redo on. Modified stays True while two's hide
        // remains and turns False only once the second Undo returns the model to its file, which
        // also turns undo off.
        viewing.Undo();
        Assert.False(one.Translucency);
        viewing.Undo();
        Assert.True(two.Visibility);
        Assert.False(viewing.IsDirty());
        // Redo reapplies the hide with the same three events as the first time.
        viewing.Redo();
        Assert.False(two.Visibility);
        Assert.Equal(new[] { "visibility", "modified two True", "undo True", "translucency", "modified one True",
            "translucency", "modified one True", "redo True", "visibility", "modified two False", "undo False",
            "visibility", "modified two True", "undo True" }, events);
        string copy = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".json");
        // Saving under a new name clears the dirty flag and reports modified False with an ID
        // matching neither component.
        Assert.True(doc.SaveAs(copy));
        Assert.False(viewing.IsDirty());
        Assert.Equal("modified doc False", events[^1]);
        System.IO.File.Delete(copy);
    }

    [Fact]
    public void PointerIsActivatedAndReportsIt()
    {
        IEdw_Doc doc = DocTests.Open("components.json");
        IEdw_3DPointerMgr pointer = doc.Get3DPointerMgr();
        int activated = 0;
        pointer.OnActivated += () => activated++;
        Assert.False(pointer.Active);
        pointer.Active = true;
        // Setting Active twice raises OnActivated once, and turning it off raises nothing.
        pointer.Active = true;
        Assert.True(pointer.Active);
        Assert.Equal(1, activated);
        pointer.Active = false;
        Assert.False(pointer.Active);
        // An "Activated" raised on the view reaches the handler directly, giving 2.
        Engine.Raise(State(doc).ActiveView, "Activated");
        Assert.Equal(2, activated);
        // Activating another document's pointer does not reach this handler or change this
        // pointer.
        DocTests.Open("components.json").Get3DPointerMgr().Active = true;
        Assert.Equal(2, activated);
        Assert.False(pointer.Active);
    }

    [Fact]
    public void PointerIsAllowedWhenTheModelsViewsAllowItAndNotOnceTheViewIsDestroyed()
    {
        // The plain model's pointer is not allowed. The drawing's pointer is allowed after a view
        // is created and stops being allowed once that view is destroyed.
        Assert.False(DocTests.Open("components.json").Get3DPointerMgr().Allowed);
        IEdw_Doc doc = DocTests.Open("components-drawing.json");
        var view = doc.CreateNewView();
        IEdw_3DPointerMgr pointer = doc.Get3DPointerMgr();
        Assert.True(pointer.Allowed);
        doc.DestroyView(view);
        Assert.False(pointer.Allowed);
    }

    [Fact]
    public void AnimationNameIsSetAndAnEmptyNameLeavesIt()
    {
        IEdw_AnimationMgr animations = DocTests.Open("components.json").GetAnimationMgr();
        Assert.Null(animations.ActiveAnimationName);
        animations.ActiveAnimationName = "Explode";
        animations.ActiveAnimationName = "";
        // An empty or null name leaves "Explode" in place, and a real name replaces it.
        animations.ActiveAnimationName = null;
        Assert.Equal("Explode", animations.ActiveAnimationName);
        animations.ActiveAnimationName = "Walk";
        Assert.Equal("Walk", animations.ActiveAnimationName);
        // The loop type starts at 0 and the speed at 1.
        Assert.Equal(0, animations.LoopType);
        Assert.Equal(1f, animations.Speed);
    }
}
