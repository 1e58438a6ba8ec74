/*
 * Tests exploded views, model break views, 3D views and annotation views on the explode.json
 * fixture. It also tests explode_none.json, which has none of these. Record subscribes to both
 * explode events and returns one shared list, so the order of timer positions ("at N") and of
 * operation-and-index entries can be checked as a single sequence. State reads the engine document
 * record, which tests use to check flags such as Broken, Current3DView and behavior states. Events
 * for the 3D-view and annotation managers are fired straight from the engine with Engine.Raise.
 */
using System.Collections.Generic;
using IEdw;
using Xunit;

public unsafe class ExplodeTests
{
    /// <summary>
    /// Only events raised after this call are recorded. Tests call it after their setup steps so
    /// that those steps' events stay out of the list.
    /// </summary>
    private static List<string> Record(IEdw_ExplodeMgr explode)
    {
        var events = new List<string>();
        explode.OnExplodeChanged += (opt, id) => events.Add(opt + " " + id);
        explode.OnExplodeTimer += at => events.Add("at " + at);
        return events;
    }

    private static DocState State(IEdw_Doc doc) => Module1.Doc(DocTests.Ptr(doc));

    [Fact]
    public void ExplodeOrCollapseShowsOneExplodeAndReportsIt()
    {
        IEdw_ExplodeMgr explode = DocTests.Open("explode.json").GetExplodeMgr();
        List<string> events = Record(explode);
        Assert.True(explode.HasExplodes);
        // Explode indexes in events follow this order: Exp1 is 0 and Exp2 is 1.
        Assert.Equal(new[] { "Exp1", "Exp2" }, explode.Explodes);
        Assert.False(explode.GetExploded());
        explode.ExplodeOrCollapse("Exp2", true);
        Assert.True(explode.GetExploded());
        explode.ExplodeOrCollapse("Exp1", true);
        explode.ExplodeOrCollapse("Exp1", false);
        Assert.False(explode.GetExploded());
        // Trace of the calls: showing Exp2 gives "at 1", "Explode 1". Showing Exp1 gives "at 1",
        // "Explode 0". Collapsing Exp1 gives "at 0", "Collapse 0". Because nothing is exploded
        // after that, showing Exp1 did not leave Exp2 exploded.
        Assert.Equal(new[] { "at 1", "Explode 1", "at 1", "Explode 0", "at 0", "Collapse 0" }, events);
    }

    [Fact]
    public void ResetExplodeTakesTheExplodeBack()
    {
        IEdw_ExplodeMgr explode = DocTests.Open("explode.json").GetExplodeMgr();
        explode.ExplodeOrCollapse("Exp2", true);
        // Recording starts after Exp2 is shown, so only the reset's events appear: "at 0" and then
        // "Reset 1".
        List<string> events = Record(explode);
        explode.ResetExplode("Exp2");
        Assert.False(explode.GetExploded());
        Assert.Equal(new[] { "at 0", "Reset 1" }, events);
    }

    [Fact]
    public void AutoExplodeFollowsTheTickerAndIsReset()
    {
        IEdw_ExplodeMgr explode = DocTests.Open("explode.json").GetExplodeMgr();
        List<string> events = Record(explode);
        Assert.False(explode.GetAutoExplodeNotPossible());
        // The automatic explode runs on the ticker and reports index -1, as it is not one of the
        // named explodes.
        explode.DoAutoExplode(true);
        Assert.True(explode.GetExploded() && explode.IsWorkingOnTicker());
        // The expected "at 0.4" shows a tick of 40 reported as position 0.4.
        explode.SetExplodeTick(40f);
        // Resetting to default stops the ticker, collapses the model and reports "at 0" and
        // "ResetDefault -1".
        explode.ResetDefaultExplode();
        Assert.False(explode.GetExploded() || explode.IsWorkingOnTicker());
        // With false, the automatic explode jumps straight to position 1 without the ticker.
        explode.DoAutoExplode(false);
        Assert.True(explode.GetExploded());
        Assert.False(explode.IsWorkingOnTicker());
        Assert.Equal(new[] { "at 0", "AutoExplode -1", "at 0.4", "at 0", "ResetDefault -1", "at 1", "AutoExplode -1" }, events);
        // An explode view shown takes the place of the automatic one.
        explode.ExplodeOrCollapse("Exp1", false);
        Assert.False(explode.GetExploded());
    }

    [Fact]
    public void SliderRatioIsWhatWasSet()
    {
        IEdw_ExplodeMgr explode = DocTests.Open("explode.json").GetExplodeMgr();
        explode.SetHoopsSlideRatio(0.25f);
        // The slider ratio reads back exactly as it was set.
        Assert.Equal(0.25f, explode.GetHoopsSliderRatio());
    }

    [Fact]
    public void BehaviorsArePausedResumedAndStopped()
    {
        IEdw_Doc doc = DocTests.Open("explode.json");
        IEdw_ExplodeMgr explode = doc.GetExplodeMgr();
        bool otherActive = false;
        // The ref flag is output: it comes back true for this fixture, which has behaviors.
        Assert.True(explode.HasValidBehaviors(ref otherActive));
        Assert.True(otherActive);
        List<ExplodeBehaviorState> behaviors = State(doc).Model.ExplodeBehaviors;
        explode.PauseBehaviorAnimations();
        // The first two behaviors pause, and the third, already stopped, stays stopped. Resuming
        // sets the paused ones playing again.
        Assert.Equal(new[] { "paused", "paused", "stopped" }, behaviors.ConvertAll(b => b.State));
        explode.ResumeBehaviorAnimations();
        Assert.Equal(new[] { "playing", "playing", "stopped" }, behaviors.ConvertAll(b => b.State));
        explode.StopBehaviorAnimations(false);
        Assert.Equal(new[] { "stopped", "stopped", "stopped" }, behaviors.ConvertAll(b => b.State));
        // Stopping with false leaves the behaviors away from home; stopping with true returns all
        // of them home.
        Assert.False(behaviors[0].AtHome);
        explode.StopBehaviorAnimations(true);
        Assert.True(behaviors.TrueForAll(b => b.AtHome));
    }

    [Fact]
    public void UnknownNamesChangeNothing()
    {
        IEdw_Doc doc = DocTests.Open("explode.json");
        IEdw_ExplodeMgr explode = doc.GetExplodeMgr();
        IEdw_MBVMgr mbv = doc.GetMBVMgr();
        // State is set before recording so the unknown-name calls below must neither raise events
        // nor undo what is already shown or broken.
        explode.ExplodeOrCollapse("Exp1", true);
        mbv.ModelBreakOrUnbreak("Mbv1", true);
        List<string> events = Record(explode);
        mbv.OnMBVChanged += (opt, id) => events.Add(opt + " " + id);
        explode.ExplodeOrCollapse("Nope", false);
        explode.ResetExplode("Nope");
        mbv.ModelBreakOrUnbreak("Nope", false);
        mbv.ResetMBV("Nope");
        Assert.Empty(events);
        Assert.True(explode.GetExploded());
        Assert.True(State(doc).Model.ModelBreakViews[0].Broken);
    }

    [Fact]
    public void AModelWithoutAnyHasNothingToShow()
    {
        IEdw_Doc doc = DocTests.Open("explode_none.json");
        IEdw_ExplodeMgr explode = doc.GetExplodeMgr();
        List<string> events = Record(explode);
        Assert.False(explode.HasExplodes);
        Assert.Empty(explode.Explodes);
        Assert.True(explode.GetAutoExplodeNotPossible());
        explode.DoAutoExplode(false);
        Assert.False(explode.GetExploded());
        Assert.Empty(events);
        // otherActive starts true so the test can show that HasValidBehaviors writes false to it
        // when there are no behaviors.
        bool otherActive = true;
        Assert.False(explode.HasValidBehaviors(ref otherActive));
        Assert.False(otherActive);
        Assert.False(doc.GetMBVMgr().HasMBVs || doc.HasMBVs || doc.Has3dViews || doc.HasAnnotations);
        Assert.Empty(doc.GetMBVMgr().MBVs);
        Assert.Empty(doc.Get3DViewsMgr().Views);
        Assert.Empty(doc.GetAnnotationMgr().Views);
        // With no annotations the current annotation ID is -1.
        Assert.Equal(-1, doc.GetAnnotationMgr().GetCurrentAnnotID());
    }

    [Fact]
    public void ModelBreakViewsAreBrokenOneAtATime()
    {
        IEdw_Doc doc = DocTests.Open("explode.json");
        IEdw_MBVMgr mbv = doc.GetMBVMgr();
        var events = new List<string>();
        mbv.OnMBVChanged += (opt, id) => events.Add(opt + " " + id);
        Assert.True(mbv.HasMBVs && doc.HasMBVs);
        Assert.Equal(new[] { "Mbv1", "Mbv2" }, mbv.MBVs);
        List<ModelBreakViewState> views = State(doc).Model.ModelBreakViews;
        mbv.ModelBreakOrUnbreak("Mbv1", true);
        mbv.ModelBreakOrUnbreak("Mbv2", true);
        // Breaking Mbv2 unbreaks Mbv1, so at most one model break view is broken at a time.
        Assert.Equal(new[] { false, true }, views.ConvertAll(v => v.Broken));
        mbv.ModelBreakOrUnbreak("Mbv2", false);
        Assert.False(views[1].Broken);
        // Event indexes follow the MBVs order, Mbv1 at 0 and Mbv2 at 1.
        Assert.Equal(new[] { "Break 0", "Break 1", "Unbreak 1" }, events);
    }

    [Fact]
    public void ResetAndCollapseAllUnbreak()
    {
        IEdw_Doc doc = DocTests.Open("explode.json");
        IEdw_MBVMgr mbv = doc.GetMBVMgr();
        List<ModelBreakViewState> views = State(doc).Model.ModelBreakViews;
        mbv.ModelBreakOrUnbreak("Mbv2", true);
        var events = new List<string>();
        mbv.OnMBVChanged += (opt, id) => events.Add(opt + " " + id);
        mbv.ResetMBV("Mbv2");
        Assert.False(views[1].Broken);
        mbv.ModelBreakOrUnbreak("Mbv1", true);
        mbv.CollapseAllMBVViews();
        Assert.False(views[0].Broken);
        // A reset reports the view's index. Collapsing all reports -1 and unbreaks whichever view
        // was broken.
        Assert.Equal(new[] { "Reset 1", "Break 0", "CollapseAll -1" }, events);
    }

    [Fact]
    public void ThreeDViewsAreListedSetAndUnset()
    {
        IEdw_Doc doc = DocTests.Open("explode.json");
        IEdw_3DViewsMgr views = doc.Get3DViewsMgr();
        Assert.True(doc.Has3dViews);
        Assert.Equal(new[] { "Top detail", "Side detail" }, views.Views);
        // -1 means no 3D view is set.
        Assert.Equal(-1, State(doc).Current3DView);
        views.Set3dView(1);
        Assert.Equal(1, State(doc).Current3DView);
        views.UnSet3dView();
        Assert.Equal(-1, State(doc).Current3DView);
        // The fixture has two 3D views, so index 2 is out of range and leaves the current view at
        // -1.
        views.Set3dView(2);
        Assert.Equal(-1, State(doc).Current3DView);
    }

    [Fact]
    public void ThreeDViewEventsReachTheirHandlers()
    {
        IEdw_Doc doc = DocTests.Open("explode.json");
        IEdw_3DViewsMgr views = doc.Get3DViewsMgr();
        var events = new List<string>();
        views.OnDragEnd += () => events.Add("drag end");
        views.ExplodeSelection += name => events.Add("explode " + name);
        views.MBVSelection += name => events.Add("mbv " + name);
        views.SectionSelection += on => events.Add("section " + on);
        Engine.Raise(DocTests.Ptr(doc), "DragEnd");
        Engine.Raise(DocTests.Ptr(doc), "ExplodeSelection", "Exp1");
        Engine.Raise(DocTests.Ptr(doc), "MBVSelection", "Mbv2");
        Engine.Raise(DocTests.Ptr(doc), "SectionSelection", true);
        Assert.Equal(new[] { "drag end", "explode Exp1", "mbv Mbv2", "section True" }, events);
    }

    [Fact]
    public void AnnotationViewsAreSplitByComponent()
    {
        IEdw_AnnotationMgr annotations = DocTests.Open("explode.json").GetAnnotationMgr();
        Dictionary<int, Dictionary<string, bool>> top = annotations.Views;
        // The fixture's top-level annotation views sit under keys 1 and 2, each mapping view names
        // to a flag.
        Assert.Equal(new[] { 1, 2 }, top.Keys);
        Assert.True(top[1]["Front annotations"]);
        Assert.False(top[2]["Notes"]);
        // Component views are looked up by the component's full path. The parent Sub-1 returns an
        // empty result even though its child Bolt-1 has views.
        Dictionary<int, Dictionary<string, bool>> bolt = annotations.CompAnnotViews("Sub-1/Bolt-1");
        Assert.Equal(new[] { 1 }, bolt.Keys);
        Assert.True(bolt[1]["Bolt notes"]);
        Assert.Empty(annotations.CompAnnotViews("Sub-1"));
        // The fixture's current annotation ID is 2.
        Assert.Equal(2, annotations.GetCurrentAnnotID());
    }

    [Fact]
    public void AnnotationEventsReachTheirHandlers()
    {
        IEdw_Doc doc = DocTests.Open("explode.json");
        IEdw_AnnotationMgr annotations = doc.GetAnnotationMgr();
        var events = new List<string>();
        annotations.OnDragEnd += () => events.Add("drag end");
        annotations.OnToggle2DModel += () => events.Add("toggle 2D");
        // DragEnd also exists on the 3D-views manager; here it reaches the annotation manager's
        // handler.
        Engine.Raise(DocTests.Ptr(doc), "DragEnd");
        Engine.Raise(DocTests.Ptr(doc), "Toggle2DModel");
        Assert.Equal(new[] { "drag end", "toggle 2D" }, events);
    }
}
