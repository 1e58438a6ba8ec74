/*
 * Checks the layer, table and weld-bead managers of a document opened from fixture models: what
 * they list, how visibility is read and written, how table selection is reported, and which engine
 * events reach the manager events. Each test opens its own document through DocTests.Open, takes
 * one manager from it, and compares what that manager reports with the fixture described in the
 * class comment. Some tests also read the engine-side DocState through Module1.Doc to see which
 * calls reached it. Engine.Raise drives the events with the document pointer, so the expected
 * event lists follow the order of those raises.
 */
using System.Collections.Generic;
using System.Linq;
using IEdw;
using Xunit;

/// <summary>
/// The class is unsafe because the event test holds the document as an EModelViewOwn.EDocument*
/// pointer.
/// </summary>
public unsafe class LayerTests
{
    // layers.json: layers Dimensions (shown), Hidden lines (hidden); tables BOM 101 (shown),
    // Revisions 102 (hidden), Holes 103 (shown); weld beads Fillet1 (shown), Groove1 (hidden).

    [Fact]
    public void LayersAreReadShownAndListed()
    {
        IEdw_Doc doc = DocTests.Open("layers.json");
        IEdw_LayerMgr layers = doc.GetLayerMgr();
        Assert.True(layers.HasLayers());
        // ReadLayers comes before DisplayLayers here, and the state below shows that each call
        // reached the engine: one read and one display.
        layers.ReadLayers();
        layers.DisplayLayers();
        DocState state = Module1.Doc(DocTests.Ptr(doc));
        Assert.Equal(1, state.LayerReads);
        // The test expects exactly one display entry, the pair (0, 1).
        Assert.Equal(new[] { (0, 1) }, state.LayerDisplays);
        // GetLayers returns IDs rather than layers, so each ID is turned into a layer through
        // WrapID before its name or visibility is read.
        List<long> ids = layers.GetLayers();
        Assert.Equal(new[] { "Dimensions", "Hidden lines" }, ids.Select(id => layers.WrapID(id).Name));
        Assert.Equal(new[] { true, false }, ids.Select(id => layers.WrapID(id).Visibility));
        // A second GetLayers call must give the same IDs in the same order, so IDs from one call
        // stay valid for later calls.
        Assert.Equal(ids, layers.GetLayers());
        Assert.Equal(ids[1], layers.WrapID(ids[1]).ID);
    }

    [Fact]
    public void AModelWithoutLayersHasNone()
    {
        IEdw_LayerMgr layers = DocTests.Open("layers-none.json").GetLayerMgr();
        Assert.False(layers.HasLayers());
        Assert.Empty(layers.GetLayers());
    }

    [Fact]
    public void ALayersNameAndVisibilityAreSetAndRead()
    {
        IEdw_LayerMgr layers = DocTests.Open("layers.json").GetLayerMgr();
        long id = layers.GetLayers()[0];
        IEdw_Layer layer = layers.WrapID(id);
        // Setters on the wrapper write through to the model, which is why a new wrapper for the
        // same ID reads the changed values.
        layer.Name = "Notes";
        layer.Visibility = false;
        IEdw_Layer again = layers.WrapID(layers.GetLayers()[0]);
        Assert.Equal("Notes", again.Name);
        Assert.False(again.Visibility);
        // Only the first layer changed: the second one keeps its fixture name.
        Assert.Equal("Hidden lines", layers.WrapID(layers.GetLayers()[1]).Name);
    }

    [Fact]
    public void TablesAreListedWithTheirNamesKeysAndVisibility()
    {
        IEdw_TableMgr tables = DocTests.Open("layers.json").GetTableMgr();
        Assert.True(tables.HasTables);
        Assert.Equal(new[] { "BOM", "Revisions", "Holes" }, tables.Tables.Select(t => t.Name));
        // Table IDs are the fixture keys themselves, so WrapTableID(101) below reaches the first
        // table.
        Assert.Equal(new long[] { 101, 102, 103 }, tables.Tables.Select(t => t.ID));
        Assert.Equal(new[] { true, false, true }, tables.Tables.Select(t => t.Visibility));
        // Setting visibility on an entry of Tables changes the model, which a separate WrapTableID
        // lookup then reads as false.
        tables.Tables[0].Visibility = false;
        Assert.False(tables.WrapTableID(101).Visibility);
        IEdw_TableMgr none = DocTests.Open("layers-none.json").GetTableMgr();
        Assert.False(none.HasTables);
        Assert.Empty(none.Tables);
    }

    [Fact]
    public void WrapTableIDFindsOnlyTheDocumentsTables()
    {
        IEdw_TableMgr tables = DocTests.Open("layers.json").GetTableMgr();
        Assert.Equal("Revisions", tables.WrapTableID(102).Name);
        // A key that no table has, and 0, both give null rather than a wrapper.
        Assert.Null(tables.WrapTableID(999));
        Assert.Null(tables.WrapTableID(0));
        // Key 102 exists only in the other fixture, so this lookup is bounded by the document the
        // manager came from.
        Assert.Null(DocTests.Open("layers-none.json").GetTableMgr().WrapTableID(102));
    }

    [Fact]
    public void TablesAreShownAndHiddenByID()
    {
        IEdw_TableMgr tables = DocTests.Open("layers.json").GetTableMgr();
        // The unknown key 999 is passed over with no effect, while 102 becomes shown. Table 101 is
        // not listed in either call and keeps its fixture value, true.
        tables.SetVisibilityByTableIDs(new List<long> { 102, 999 }, true);
        tables.SetVisibilityByTableIDs(new List<long> { 103 }, false);
        Assert.Equal(new[] { true, true, false }, new long[] { 101, 102, 103 }.Select(id => tables.WrapTableID(id).Visibility));
    }

    [Fact]
    public void HidingTheOtherTablesKeepsTheListedOnesAsTheyWere()
    {
        IEdw_TableMgr tables = DocTests.Open("layers.json").GetTableMgr();
        // Tables that are not listed are hidden, so 101 goes from shown to hidden. Listed tables
        // keep their own state: 102 stays hidden and 103 stays shown, which gives false, false,
        // true.
        tables.SetVisibilityOfOtherByTableIDs(new List<long> { 102, 103 });
        Assert.Equal(new[] { false, false, true }, new long[] { 101, 102, 103 }.Select(id => tables.WrapTableID(id).Visibility));
    }

    [Fact]
    public void TheTableSelectionIsSetReadAndReported()
    {
        IEdw_TableMgr tables = DocTests.Open("layers.json").GetTableMgr();
        var events = new List<string>();
        tables.OnSelectionAdded += ids => events.Add("added " + string.Join(",", ids));
        tables.OnSelectionRemoved += ids => events.Add("removed " + string.Join(",", ids));
        // Going from an empty selection to {101, 102} raises a single added event that carries
        // both keys.
        tables.SelectedTableIDs = new List<long> { 101, 102 };
        Assert.Equal(new long[] { 101, 102 }, tables.SelectedTableIDs);
        // The unknown key 999 is dropped. Against the earlier {101, 102}, only 101 is removed and
        // only 103 is added, while 102 raises nothing. The removed event comes before the added
        // one.
        tables.SelectedTableIDs = new List<long> { 102, 999, 103 };
        Assert.Equal(new long[] { 102, 103 }, tables.SelectedTableIDs);
        Assert.Equal(new[] { "added 101,102", "removed 101", "added 103" }, events);
    }

    [Fact]
    public void TheTableCallBackReachesItsHandler()
    {
        IEdw_Doc doc = DocTests.Open("layers.json");
        IEdw_TableMgr tables = doc.GetTableMgr();
        var operations = new List<int>();
        tables.OnTableMgrCallBackTriggred += operation => operations.Add(operation);
        // The engine-side event name and the manager's OnTableMgrCallBackTriggred event are
        // spelled as they stand. The operation value 4 reaches the handler unchanged.
        Engine.Raise<Edw_TableMgr>(DocTests.Ptr(doc), "TableMgrCallBackTriggred", 4);
        Assert.Equal(new[] { 4 }, operations);
    }

    [Fact]
    public void WeldBeadsAreListedAndWrappedByID()
    {
        IEdw_WeldBeadMgr welds = DocTests.Open("layers.json").GetWeldBeadMgr();
        Assert.True(welds.HasWelds);
        List<IEdw_WeldBead> list = welds.Welds;
        Assert.Equal(new[] { true, false }, list.Select(w => w.Visibility));
        // WrapWeldBeadID takes the ID of a listed weld bead and returns a wrapper with that ID. An
        // ID of 0 gives null.
        IEdw_WeldBead second = welds.WrapWeldBeadID(list[1].ID);
        Assert.Equal(list[1].ID, second.ID);
        Assert.False(second.Visibility);
        Assert.Null(welds.WrapWeldBeadID(0));
        Assert.False(DocTests.Open("layers-none.json").GetWeldBeadMgr().HasWelds);
    }

    [Fact]
    public void AWeldBeadsVisibilityIsSetAndRead()
    {
        IEdw_WeldBeadMgr welds = DocTests.Open("layers.json").GetWeldBeadMgr();
        // Each read of Welds gives wrappers over the same model beads, so the setters on these
        // entries show up in the Welds list read afterwards.
        welds.Welds[0].Visibility = false;
        welds.Welds[1].Visibility = true;
        Assert.Equal(new[] { false, true }, welds.Welds.Select(w => w.Visibility));
    }

    [Fact]
    public void WeldBeadEventsReachTheirHandlers()
    {
        IEdw_Doc doc = DocTests.Open("layers.json");
        IEdw_WeldBeadMgr welds = doc.GetWeldBeadMgr();
        EModelViewOwn.EDocument* ptr = DocTests.Ptr(doc);
        long id = welds.Welds[0].ID;
        var ids = new List<long> { id };
        var events = new List<string>();
        welds.OnSelectionChanged += () => events.Add("selection");
        welds.OnSelectionAdded += l => events.Add("added " + l[0]);
        welds.OnSelectionRemoved += l => events.Add("removed " + l[0]);
        welds.OnSelectionHoverChanged += () => events.Add("hover");
        welds.OnSelectionHoverAdded += l => events.Add("hover added " + l[0]);
        welds.OnSelectionHoverRemoved += l => events.Add("hover removed " + l[0]);
        welds.OnWeldBeadsVisibilityChanged += () => events.Add("visibility");
        welds.WeldBeadCallBackTriggered += operation => events.Add("callback " + operation);
        welds.OnWeldBeadStateUndoVisibility += (w, l) => events.Add("undo " + w + " " + l.Count);
        welds.OnWeldBeadStateRedoVisibility += (w, l) => events.Add("redo " + w + " " + l.Count);
        welds.OnWeldBeadIsolateStateChange += (w, l) => events.Add("isolate " + w + " " + l.Count);
        welds.OnWeldBeadNameChanged += () => events.Add("name");
        Engine.Raise<Edw_WeldBeadMgr>(ptr, "SelectionChanged");
        Engine.Raise<Edw_WeldBeadMgr>(ptr, "SelectionAdded", ids);
        Engine.Raise<Edw_WeldBeadMgr>(ptr, "SelectionRemoved", ids);
        Engine.Raise<Edw_WeldBeadMgr>(ptr, "SelectionHoverChanged");
        Engine.Raise<Edw_WeldBeadMgr>(ptr, "SelectionHoverAdded", ids);
        Engine.Raise<Edw_WeldBeadMgr>(ptr, "SelectionHoverRemoved", ids);
        // No Engine.Raise here: setting a bead's visibility through the wrapper is what raises
        // OnWeldBeadsVisibilityChanged, which puts "visibility" between the hover events and the
        // callback.
        welds.Welds[0].Visibility = false;
        // The operation is passed as a long, 2L, and reaches the handler as 2.
        Engine.Raise<Edw_WeldBeadMgr>(ptr, "WeldBeadCallBackTriggered", 2L);
        // The tuple arrives as the handler's two arguments: the weld ID and the one-element list,
        // so its Count is 1.
        Engine.Raise<Edw_WeldBeadMgr>(ptr, "WeldBeadStateUndoVisibility", (id, ids));
        Engine.Raise<Edw_WeldBeadMgr>(ptr, "WeldBeadStateRedoVisibility", (id, ids));
        Engine.Raise<Edw_WeldBeadMgr>(ptr, "WeldBeadIsolateStateChange", (id, ids));
        Engine.Raise<Edw_WeldBeadMgr>(ptr, "WeldBeadNameChanged");
        Assert.Equal(new[] { "selection", "added " + id, "removed " + id, "hover", "hover added " + id, "hover removed " + id,
            "visibility", "callback 2", "undo " + id + " 1", "redo " + id + " 1", "isolate " + id + " 1", "name" }, events);
    }
}
