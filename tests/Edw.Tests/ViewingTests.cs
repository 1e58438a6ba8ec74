/*
 * Tests the viewing, magnifier, segment browser, overview and command managers of a document
 * opened from viewing.json. Each manager is driven through its interface, and the results are
 * checked in the engine-side ViewState or DocState. Most tests start from OpenView, so a view
 * exists before any command can reach view state. Posted commands are compared as the WM_COMMAND
 * wParam values in ViewState.Messages, in send order. Engine-raised changes are triggered through
 * ViewState helpers and checked as event order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using E_NET;
using IEdw;
using Xunit;

public unsafe class ViewingTests
{
    /// <summary>
    /// Returns the document, its new view, and the state the engine keeps for that view's handle;
    /// tests that need only the manager discard the last two.
    /// </summary>
    private static (IEdw_Doc doc, E_NET_View view, ViewState state) OpenView()
    {
        IEdw_Doc doc = DocTests.Open("viewing.json");
        var view = (E_NET_View)doc.CreateNewView();
        return (doc, view, Engine.Of<ViewState>(view.View()));
    }

    /// <summary>
    /// Keeps only WM_COMMAND messages and narrows each wParam to a command id in send order, so a
    /// test can compare the whole sequence at once.
    /// </summary>
    private static uint[] Commands(ViewState state) => state.Messages.Where(m => m.Msg == ViewState.WM_COMMAND).Select(m => (uint)m.WParam).ToArray();

    [Fact]
    public void StandardViewsAreShownAndHomeGoesBackToTheFilesView()
    {
        var (doc, _, _) = OpenView();
        IEdw_ViewingMgr viewing = doc.GetViewingMgr();
        // A freshly opened viewing.json reports CurrentView 7, the same value Home restores below.
        Assert.Equal(7, viewing.CurrentView);
        var views = new Action[] { viewing.FrontView, viewing.BackView, viewing.LeftView, viewing.RightView,
            viewing.TopView, viewing.BottomView, viewing.IsoView, viewing.NormalToView };
        // Each call sets CurrentView to its array index plus one, so FrontView gives 1 and
        // NormalToView gives 8.
        for (int i = 0; i < views.Length; i++)
        {
            views[i]();
            Assert.Equal(i + 1, viewing.CurrentView);
        }
        viewing.Home();
        Assert.Equal(7, viewing.CurrentView);
    }

    [Fact]
    public void DisplayStylesAreShownAndAmbientOcclusionOnlyWhereAllowed()
    {
        var (doc, _, _) = OpenView();
        IEdw_ViewingMgr viewing = doc.GetViewingMgr();
        var styles = new Action[] { viewing.Shaded, viewing.ShadedEdges, viewing.HiddenLine, viewing.HiddenLinesRemoved, viewing.HiddenLinesVisible };
        // Render modes follow the same rule, Shaded giving 1 through HiddenLinesVisible giving 5.
        for (int i = 0; i < styles.Length; i++)
        {
            styles[i]();
            Assert.Equal(i + 1, viewing.CurrentRenderMode);
        }
        Assert.True(viewing.Perspective);
        viewing.Perspective = false;
        Assert.False(viewing.Perspective);
        // With HiddenLinesVisible active, ambient occlusion is not allowed and setting it is
        // ignored; after ShadedEdges the same setter takes effect.
        Assert.False(viewing.AmbientOcclusionAllowed);
        viewing.AmbientOcclusion = true;
        Assert.False(viewing.AmbientOcclusion);
        viewing.ShadedEdges();
        Assert.True(viewing.AmbientOcclusionAllowed);
        viewing.AmbientOcclusion = true;
        Assert.True(viewing.AmbientOcclusion);
    }

    [Fact]
    public void PointerAndAnnotationCommandsReachTheViewAndZoomToFitResetsThePointer()
    {
        var (doc, _, state) = OpenView();
        IEdw_ViewingMgr viewing = doc.GetViewingMgr();
        // Rotate runs last, so ID_ROTATE is the pointer command left active.
        foreach (Action command in new Action[] { viewing.ZoomWindow, viewing.ZoomInOut, viewing.Pan, viewing.Magnify, viewing.Properties, viewing.Rotate })
            command();
        Assert.Equal(ViewState.ID_ROTATE, state.PointerCommand);
        // ZoomToFit, like PointerReset below, clears the pointer command to 0.
        viewing.ZoomToFit();
        Assert.Equal(0u, state.PointerCommand);
        viewing.Rotate();
        viewing.PointerReset();
        Assert.Equal(0u, state.PointerCommand);
        viewing.ShowHideAllAnnotations();
        Assert.False(state.AnnotationsShown);
        // The wheel message is passed on with the same wParam and lParam, so it is the last entry
        // after the eleven commands.
        viewing.MouseWheel(120ul << 16, 7L);
        // The first six ids come from the loop in order; ZoomToFit then contributes 32774 and
        // 32790, Rotate repeats 32777, PointerReset sends 32790 alone, and ShowHideAllAnnotations
        // ends with 32880.
        Assert.Equal(new uint[] { 32775, 32776, 32778, 36503, 32770, 32777, 32774, 32790, 32777, 32790, 32880 }, Commands(state));
        Assert.Equal((ViewState.WM_MOUSEWHEEL, 120ul << 16, 7L), state.Messages.Last());
    }

    [Fact]
    public void SavedViewsArePlayedInTurn()
    {
        var (doc, _, state) = OpenView();
        IEdw_ViewingMgr viewing = doc.GetViewingMgr();
        viewing.ViewsPlay();
        Assert.True(state.PlayingViews);
        // Starting playback shows saved view 0, and CurrentView reads 0 while playing.
        Assert.Equal((0, 0), (state.SavedViewShown, viewing.CurrentView));
        // Next and Previous step through saved views and wrap, going from 1 back to 0 and from 0
        // to 1.
        viewing.ViewsNext();
        Assert.Equal(1, state.SavedViewShown);
        viewing.ViewsNext();
        Assert.Equal(0, state.SavedViewShown);
        viewing.ViewsPrevious();
        Assert.Equal(1, state.SavedViewShown);
        viewing.ViewsStop();
        Assert.False(state.PlayingViews);
    }

    [Fact]
    public void TheEngineReportsReachTheirEvents()
    {
        var (doc, view, state) = OpenView();
        IEdw_ViewingMgr viewing = doc.GetViewingMgr();
        var events = new List<string>();
        // The id is compared with this view's handle, so the entry records whether the event came
        // from this view.
        viewing.OnCameraChange += (id, type) => events.Add($"camera {id == (long)view.View()} {type}");
        viewing.OnCameraChangeFinished += () => events.Add("finished");
        viewing.OnViewChangeCompleted += () => events.Add("completed");
        viewing.OnSceneModified += (id, type) => events.Add($"scene {id == (long)view.View()} {type}");
        viewing.OnClickEmptySpace += () => events.Add("empty");
        viewing.OnFaceSelectionChanged += () => events.Add("faces");
        viewing.OnComponentSelectionChanged += () => events.Add("components");
        viewing.OnUpdateUI += () => events.Add("ui");
        viewing.TopView();
        viewing.HiddenLine();
        state.SelectFace(5);
        state.SelectComponent(11);
        state.SelectComponent(12);
        state.ClickEmptySpace();
        // TopView yields the camera, finished, completed and ui group, and HiddenLine a scene
        // event plus ui; the later entries come from the selection and click calls in order.
        Assert.Equal(new[] { "camera True 32829", "finished", "completed", "ui", "scene True 36505", "ui", "faces", "ui",
            "components", "ui", "faces", "components", "empty", "ui" }, events);
        ((Edw_Disconnect)viewing).Disconnect();
        // After Disconnect the handlers no longer fire, so this FrontView adds no second camera
        // entry.
        viewing.FrontView();
        Assert.Single(events, e => e.StartsWith("camera"));
    }

    [Fact]
    public void ExplodeModelExplodesTheDocument()
    {
        var (doc, _, _) = OpenView();
        // ExplodeModel(true) leaves the explode manager both exploded and working on its ticker.
        doc.GetViewingMgr().ExplodeModel(true);
        Assert.True(doc.GetExplodeMgr().GetExploded() && doc.GetExplodeMgr().IsWorkingOnTicker());
    }

    [Fact]
    public void CommandsToADestroyedViewReachNothing()
    {
        var (doc, view, state) = OpenView();
        IEdw_ViewingMgr viewing = doc.GetViewingMgr();
        // After DestroyView, no command or save reaches the view state, and the model keeps its
        // standard view of 7.
        doc.DestroyView(view);
        viewing.FrontView();
        viewing.ZoomToFit();
        view.FileSave();
        Assert.Empty(state.Messages);
        Assert.Equal(7, Module1.Doc(DocTests.Ptr(doc)).Model.StandardView);
    }

    [Fact]
    public void TheViewsFileCommandsArePostedAndTheSynchronousSaveSaves()
    {
        var (doc, view, state) = OpenView();
        // Five calls post WM_COMMAND; OnSize sends WM_SIZE instead, which is why it is the last
        // message.
        foreach (Action command in new Action[] { view.SendAs, view.PrintFile, view.ShowPageSetup, view.FileSaveAs, view.FilePassword, view.OnSize })
            command();
        Assert.Equal(new uint[] { 32771, 57607, 57606, 57604, 32803 }, Commands(state));
        Assert.Equal(ViewState.WM_SIZE, state.Messages.Last().Msg);
        Assert.False(view.RotationsAllowed());
        Assert.True(view.DisplayStyleControlAllowed());
        // Each notification adds one to TabSwitches.
        view.NotifyTabSwitchToHoopsView();
        Assert.Equal(1, state.TabSwitches);

        // A new GUID file name keeps each run's copy apart in the shared temp folder.
        string copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        // SaveAs makes the copy the document's file, so the later saves below write there.
        Assert.True(doc.SaveAs(copy));
        IEdw_ViewingMgr viewing = doc.GetViewingMgr();
        var events = new List<string>();
        doc.OnDocFileSaveStarted += () => events.Add("started");
        doc.OnDocFileSaveFinished += () => events.Add("finished");
        viewing.LeftView();
        // FileSaveSynchronous raises both save events before it returns, and the copy then holds
        // LeftView's standard view 3.
        view.FileSaveSynchronous();
        Assert.Equal(new[] { "started", "finished" }, events);
        Assert.Contains("\"standardView\": 3", File.ReadAllText(copy));
        viewing.RightView();
        // FileSave has also written by the time it returns, with RightView's standard view 4.
        view.FileSave();
        Assert.Contains("\"standardView\": 4", File.ReadAllText(copy));
        File.Delete(copy);
    }

    [Fact]
    public void TheMagnifierOfTheViewIsSetAndReportsItsMoves()
    {
        var (doc, _, state) = OpenView();
        IEdw_MagnifierMgr magnifier = doc.GetMagnifierMgr();
        var moves = new List<(long, long)>();
        magnifier.OnHoopsMagnifierPosChanged += (x, y) => moves.Add((x, y));
        // The repeated identical move reports only once, and the position is rounded, 10.4 to 10
        // and 20.6 to 21.
        magnifier.MagnifierWindowChanged(10.4, 20.6);
        magnifier.MagnifierWindowChanged(10.4, 20.6);
        Assert.True(state.Magnifier.Moving);
        // Finishing the move clears Moving while keeping the last X and Y.
        magnifier.MagnifierWindowChangeDone();
        magnifier.SetRenderModeForMagnifier(3);
        magnifier.SetMagnifierValue(2.5);
        magnifier.StartSectionInMagnifyingWindow(true);
        magnifier.SetMagnifierBackgroundMode(4);
        // Inserted lights accumulate in call order.
        magnifier.InsertLight(1);
        magnifier.InsertLight(2);
        MagnifierState m = state.Magnifier;
        Assert.Equal((10.4, 20.6, false, 3, 2.5, true, 4), (m.X, m.Y, m.Moving, m.RenderMode, m.Value, m.Section, m.BackgroundMode));
        Assert.Equal(new[] { 1, 2 }, m.Lights);
        Assert.Equal(new[] { (10L, 21L) }, moves);
    }

    [Fact]
    public void OverviewSegmentBrowserAndCommandManagerWorkOnTheDocument()
    {
        IEdw_Doc doc = DocTests.Open("viewing.json");
        IEdw_SegmentBrowserMgr browser = doc.GetSegmentBrowserMgr();
        // Without a view the browser is not allowed; OnLaunch still sets IsLaunched but does not
        // launch the document's segment browser.
        Assert.False(browser.IsAllowed());
        browser.OnLaunch();
        Assert.True(browser.IsLaunched());
        DocState state = Module1.Doc(DocTests.Ptr(doc));
        Assert.False(state.SegmentBrowser.Launched);
        // Once a view exists the browser is allowed, and launching reaches the document state.
        var view = (E_NET_View)doc.CreateNewView();
        Assert.True(browser.IsAllowed());
        browser.OnLaunch();
        Assert.True(state.SegmentBrowser.Launched);
        ((Edw_Disconnect)browser).Disconnect();
        Assert.True(((Edw_Disconnect)browser).IsDisconnected());

        // The overview request reaches the state of the view created above.
        doc.GetOverviewMgr().ShowOverView();
        Assert.True(Engine.Of<ViewState>(view.View()).OverviewShown);

        var commands = (Edw_CommandMgr)doc.GetCommandMgr();
        // The command manager is subscribed once created, and Disconnect removes that
        // subscription.
        Assert.True(Engine.IsSubscribed(commands.mSubscriberManager.SubscriberManager));
        commands.Disconnect();
        Assert.True(commands.IsDisconnected());
        Assert.False(Engine.IsSubscribed(commands.mSubscriberManager.SubscriberManager));
    }
}
