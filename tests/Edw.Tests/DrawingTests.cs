/*
 * Tests the drawing manager on the sheets.json fixture. Sheet1 holds Front, Top and Right and
 * starts active; Sheet2 holds Section A-A and starts unloaded. The tests cover sheet IDs and
 * wrapping, switching the active sheet and its event, loading on demand, display mode and
 * selection, and engine-raised drawing events. They also cover per-sheet view lookup, visibility,
 * and layout sheets that receive dropped views. Mgr opens a fresh document for every test so that
 * state cannot carry over. Sheet and View read the engine records behind a wrapper ID, so tests
 * can confirm that the engine changed and not only the wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IEdw;
using Xunit;

public unsafe class DrawingTests
{
    /// <summary>
    /// Returns the document as well, for tests that need its engine pointer or its layout manager.
    /// </summary>
    private static IEdw_DrawingMgr Mgr(out IEdw_Doc doc)
    {
        doc = DocTests.Open("sheets.json");
        return doc.GetDrawingMgr();
    }

    private static DrawingSheetState Sheet(IEdw_Sheet sheet) => Engine.Of<DrawingSheetState>((void*)sheet.ID);

    private static DrawingViewState View(long id) => Engine.Of<DrawingViewState>((void*)id);

    /// <summary>
    /// mgr.Views always lists the active sheet's views, so the names change when the active sheet
    /// changes.
    /// </summary>
    private static string[] Names(IEdw_DrawingMgr mgr) => mgr.Views.Select(v => v.Name).ToArray();

    [Fact]
    public void SheetIDsWrapToTheSheetsInOrder()
    {
        IEdw_DrawingMgr mgr = Mgr(out _);
        List<long> ids = mgr.SheetIDs;
        Assert.Equal(new[] { "Sheet1", "Sheet2" }, ids.Select(id => mgr.WrapID(id).Name));
        Assert.Equal(ids[0], mgr.ActiveSheet.ID);
        // SheetIDs gives equal contents on a second read.
        Assert.Equal(ids, mgr.SheetIDs);
    }

    [Fact]
    public void SettingTheActiveSheetShowsItsViewsAndTellsSo()
    {
        IEdw_DrawingMgr mgr = Mgr(out _);
        var events = new List<bool>();
        mgr.OnActiveSheetChanged += populate => events.Add(populate);
        Assert.Equal(new[] { "Front", "Top", "Right" }, Names(mgr));
        IEdw_Sheet second = mgr.WrapID(mgr.SheetIDs[1]);
        mgr.ActiveSheet = second;
        Assert.Equal("Sheet2", mgr.ActiveSheet.Name);
        // Making a sheet active also loads it.
        Assert.True(Sheet(second).Loaded);
        Assert.Equal(new[] { "Section A-A" }, Names(mgr));
        // One event is raised for the switch, and its populate argument is false.
        Assert.Equal(new[] { false }, events);
        // Assigning null is ignored: Sheet2 stays active and no second event is raised.
        mgr.ActiveSheet = null;
        Assert.Equal(second.ID, mgr.ActiveSheet.ID);
        Assert.Single(events);
    }

    [Fact]
    public void EnsureLoadedLoadsTheSheet()
    {
        IEdw_DrawingMgr mgr = Mgr(out _);
        IEdw_Sheet second = mgr.WrapID(mgr.SheetIDs[1]);
        Assert.False(Sheet(second).Loaded);
        // EnsureLoaded loads Sheet2 without making it active; Sheet1 stays the active sheet.
        mgr.EnsureLoaded(second);
        Assert.True(Sheet(second).Loaded);
        Assert.Equal("Sheet1", mgr.ActiveSheet.Name);
    }

    [Fact]
    public void DisplayModeAndSelectionFollowTheActiveSheet()
    {
        IEdw_DrawingMgr mgr = Mgr(out _);
        // On Sheet1, where Front is selected, the mode is 2. On Sheet2, with nothing selected, it
        // is -1, and once its only view is selected it becomes 3.
        Assert.Equal(2, mgr.GetDispModeinActiveView());
        Assert.True(mgr.IsAnyViewSelected());
        mgr.ActiveSheet = mgr.WrapID(mgr.SheetIDs[1]);
        Assert.Equal(-1, mgr.GetDispModeinActiveView());
        Assert.False(mgr.IsAnyViewSelected());
        mgr.Views[0].Selected = true;
        Assert.Equal(3, mgr.GetDispModeinActiveView());
        Assert.True(mgr.IsAnyViewSelected());
    }

    [Fact]
    public void EngineEventsReachTheirHandlers()
    {
        IEdw_DrawingMgr mgr = Mgr(out IEdw_Doc doc);
        EModelViewOwn.EDocument* ptr = DocTests.Ptr(doc);
        var events = new List<string>();
        mgr.OnActiveSheetChanged += populate => events.Add("active " + populate);
        mgr.OnSelectionChanged += () => events.Add("selection");
        mgr.OnSheetCreated += () => events.Add("sheet created");
        mgr.OnSheetRenamed += () => events.Add("sheet renamed");
        mgr.OnSheetDeleted += () => events.Add("sheet deleted");
        mgr.OnViewCreated += () => events.Add("view created");
        mgr.OnViewRenamed += () => events.Add("view renamed");
        mgr.OnViewDeleted += () => events.Add("view deleted");
        mgr.DrawingViewCallBackMethod += op => events.Add("callback " + op);
        // Engine.Raise fires a named engine event for the document behind ptr, passing any extra
        // value as the event argument (true here, 4L below).
        Engine.Raise(ptr, "ActiveSheetChanged", true);
        Engine.Raise<Edw_DrawingMgr>(ptr, "SelectionChanged");
        foreach (string name in new[] { "SheetCreated", "SheetRenamed", "SheetDeleted", "ViewCreated", "ViewRenamed", "ViewDeleted" })
            Engine.Raise(ptr, name);
        Engine.Raise(ptr, "DrawingViewCallBackMethod", 4L);
        // The handlers fire in the order the events were raised, with their arguments passed
        // through.
        Assert.Equal(new[] { "active True", "selection", "sheet created", "sheet renamed", "sheet deleted", "view created", "view renamed", "view deleted", "callback 4" }, events);
        ((Edw_Disconnect)mgr).Disconnect();
        // After Disconnect, SheetCreated no longer reaches the handler, so the count stays at
        // nine.
        Engine.Raise(ptr, "SheetCreated");
        Assert.Equal(9, events.Count);
    }

    [Fact]
    public void ASheetReportsItsViewsAndFlags()
    {
        IEdw_DrawingMgr mgr = Mgr(out _);
        IEdw_Sheet first = mgr.ActiveSheet, second = mgr.WrapID(mgr.SheetIDs[1]);
        Assert.Equal(mgr.SheetIDs[0], first.ID);
        // A sheet's ViewIDs match, in order, the IDs of the views the manager lists for the active
        // sheet.
        Assert.Equal(mgr.Views.Select(v => v.ID), first.ViewIDs);
        Assert.False(first.IsMirrored || first.IsLayout());
        Assert.True(second.IsMirrored);
        second.Zoomed = true;
        // The zoom flag is kept per sheet: setting it on Sheet2 leaves Sheet1's engine record
        // unzoomed.
        Assert.True(Sheet(second).Zoomed && !Sheet(first).Zoomed);
    }

    [Fact]
    public void FindViewByIDFindsOnlyViewsOfTheSheet()
    {
        IEdw_DrawingMgr mgr = Mgr(out _);
        IEdw_Sheet first = mgr.ActiveSheet, second = mgr.WrapID(mgr.SheetIDs[1]);
        long top = first.ViewIDs[1];
        Assert.Equal("Top", first.FindViewByID(top).Name);
        // Lookup is limited to the sheet's own views: Sheet2 cannot find Top, and ID 0 finds
        // nothing.
        Assert.Null(second.FindViewByID(top));
        Assert.Null(first.FindViewByID(0));
    }

    [Fact]
    public void ViewsAreHiddenAndShown()
    {
        IEdw_DrawingMgr mgr = Mgr(out _);
        IEdw_Sheet first = mgr.ActiveSheet;
        List<IEdw_View> views = mgr.Views;
        Assert.Equal(new[] { true, false, true }, views.Select(v => v.Visibility));
        first.SetVisibilityByViewID(views[1].ID, true);
        first.SetVisibilityByViewID(views[0].ID, false);
        // Each call sets one view; before this, Top was the hidden one.
        Assert.Equal(new[] { false, true, true }, views.Select(v => v.Visibility));
        // The "others" call hides every view except the one named and leaves that view as it was.
        // Front was hidden, so all three end up false.
        first.SetVisibilityOfOthersByViewID(views[0].ID);
        Assert.Equal(new[] { false, false, false }, views.Select(v => v.Visibility));
        first.ShowAll();
        Assert.Equal(new[] { true, true, true }, views.Select(v => v.Visibility));
        IEdw_Sheet second = mgr.WrapID(mgr.SheetIDs[1]);
        // On the inactive Sheet2 the only view stays visible, and Sheet1's views, already all
        // shown, are untouched.
        second.SetVisibilityOfOthersByViewID(second.ViewIDs[0]);
        Assert.True(View(second.ViewIDs[0]).Visible);
        Assert.True(views.All(v => v.Visibility));
    }

    [Fact]
    public void SelectionIsSetAndReadBack()
    {
        IEdw_DrawingMgr mgr = Mgr(out _);
        int changes = 0;
        mgr.OnSelectionChanged += () => changes++;
        List<IEdw_View> views = mgr.Views;
        Assert.Equal(new[] { true, false, false }, views.Select(v => v.Selected));
        views[1].Selected = true;
        // Deselecting Front a second time changes nothing and raises nothing, so only two changes
        // are counted: Top selected and Front deselected.
        views[0].Selected = false;
        views[0].Selected = false;
        Assert.Equal(new[] { false, true, false }, views.Select(v => v.Selected));
        // Selecting Top does not make it visible.
        Assert.False(views[1].Visibility);
        Assert.Equal(2, changes);
    }

    [Fact]
    public void AViewIsNamedZoomedAndExploded()
    {
        IEdw_DrawingMgr mgr = Mgr(out _);
        // The section view is found through Sheet2's wrapper without making Sheet2 active.
        IEdw_View section = mgr.WrapID(mgr.SheetIDs[1]).FindViewByID(mgr.WrapID(mgr.SheetIDs[1]).ViewIDs[0]);
        Assert.Equal("Section A-A", section.Name);
        section.Zoomed = true;
        Assert.True(View(section.ID).Zoomed);
        Assert.False(View(section.ID).Exploded);
        // ExplodeModel sets the exploded flag on the view's engine record.
        section.ExplodeModel();
        Assert.True(View(section.ID).Exploded);
    }

    [Fact]
    public void ALayoutGetsDroppedViewsAndOnlyLayoutsAreDeleted()
    {
        IEdw_DrawingMgr mgr = Mgr(out IEdw_Doc doc);
        IEdw_LayoutMgr layouts = doc.GetLayoutMgr();
        var events = new List<string>();
        mgr.OnSheetCreated += () => events.Add("sheet created");
        mgr.OnSheetDeleted += () => events.Add("sheet deleted");
        mgr.OnViewDeleted += () => events.Add("view deleted");
        layouts.OnViewSelected += id => events.Add("selected " + id);
        long front = mgr.ActiveSheet.ViewIDs[0];
        // With no layout sheet yet, dropping a view does nothing and raises no event.
        layouts.DropView(front, 1, 2);
        Assert.Empty(events);
        // CreateLayoutView adds a third sheet named Layout1 and raises a sheet-created event.
        layouts.CreateLayoutView();
        IEdw_Sheet layout = mgr.WrapID(mgr.SheetIDs[2]);
        Assert.True(layout.IsLayout());
        Assert.Equal("Layout1", layout.Name);
        // Sheet1 is still active, yet the drop goes to the layout. It places a new view with its
        // own ID, named Front, selected and at the given position, and raises the selected event
        // with that ID.
        layouts.DropView(front, 10.5, 20);
        long placed = Assert.Single(layout.ViewIDs);
        Assert.Equal(new[] { "sheet created", "selected " + placed }, events);
        IEdw_View view = layout.FindViewByID(placed);
        Assert.Equal("Front", view.Name);
        Assert.True(view.Selected);
        Assert.Equal((10.5, 20.0), (View(placed).X, View(placed).Y));
        // DeleteLayout on an ordinary view and on an ordinary sheet removes nothing: three views
        // and three sheets remain.
        mgr.ActiveSheet.FindViewByID(front).DeleteLayout();
        mgr.ActiveSheet.DeleteLayout();
        Assert.Equal(3, mgr.ActiveSheet.ViewIDs.Count);
        Assert.Equal(3, mgr.SheetIDs.Count);
        mgr.ActiveSheet = layout;
        // Deleting the layout's view, with the layout active, raises view deleted and leaves the
        // layout empty.
        view.DeleteLayout();
        Assert.Empty(layout.ViewIDs);
        // Deleting the active layout sheet leaves no active sheet, so the view list is empty and
        // the display mode is -1.
        layout.DeleteLayout();
        Assert.Equal(2, mgr.SheetIDs.Count);
        Assert.Null(mgr.ActiveSheet);
        Assert.Empty(mgr.Views);
        Assert.Equal(-1, mgr.GetDispModeinActiveView());
        Assert.Equal(new[] { "sheet created", "selected " + placed, "view deleted", "sheet deleted" }, events);
    }
}
