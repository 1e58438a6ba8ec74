/*
 * Checks the markup and stamp managers of a document, and several E_NET event-hub classes. Each
 * markup test opens a fixture, drives the manager through selection, creation commands, drawing
 * tools, markup-file loading and saving, and options, then reads either the manager or the
 * engine-side DocState. State returns that DocState. Keys maps the opaque markup IDs to the
 * fixture keys so that expectations can be written as plain numbers. Engine events are raised
 * through the document pointer until the manager disconnects. The last test exercises the hubs on
 * their own: it raises their events and disposes each hub twice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using IEdw;
using Xunit;

public unsafe class MarkupTests
{
    private static DocState State(IEdw_Doc doc) => Module1.Doc(DocTests.Ptr(doc));

    /// <summary>
    /// Each ID is turned into a markup through WrapID, and its Key is read. The order of the input
    /// IDs is kept.
    /// </summary>
    private static List<long> Keys(IEdw_MarkupMgr mgr, IEnumerable<long> ids) => ids.Select(id => mgr.WrapID(id).Key).ToList();

    [Fact]
    public void ManagerReportsTheModelsMarkupsAndReviewers()
    {
        IEdw_MarkupMgr mgr = DocTests.Open("markup.json").GetMarkupMgr();
        Assert.True(mgr.Allowed && mgr.Has_MarkUps);
        // Only markups 10 and 12 are roots. Markup 11 is a reply under 10, as the next test shows.
        Assert.Equal(new long[] { 10, 12 }, Keys(mgr, mgr.GetRootMarkups()));
        Assert.Equal(new[] { "Ann", "Bob" }, mgr.Reviewers);
        Assert.False(DocTests.Open("markup-locked.json").GetMarkupMgr().Has_MarkUps);
    }

    [Fact]
    public void MarkupsReadTheirFieldsAndReplies()
    {
        IEdw_MarkupMgr mgr = DocTests.Open("markup.json").GetMarkupMgr();
        IEdw_Markup hole = mgr.WrapKey(10);
        Assert.Equal(mgr.GetRootMarkups()[0], hole.ID);
        // A root markup reports ParentKey 0. Markup 10 has content, so IsEmpty is false, while
        // markup 12 is expected to be empty.
        Assert.Equal((0L, 1L, "Ann", "Hole", "Too small", "2024-05-01 09:00", false), (hole.ParentKey, hole.CommentNumber, hole.Owner, hole.Title, hole.Description, hole.DateTime, hole.IsEmpty));
        // Assert.Single also returns the one child ID, which is then wrapped to reach the reply.
        IEdw_Markup reply = mgr.WrapID(Assert.Single(hole.ChildIDs));
        Assert.Equal((11L, 10L, "Bob"), (reply.Key, reply.ParentKey, reply.Owner));
        Assert.True(mgr.WrapKey(12).IsEmpty);
        reply.DateTime = "2024-07-01 12:00";
        reply.Description = "Agreed twice";
        // The setters write through, so new WrapKey(11) wrappers read the changed date and
        // description.
        Assert.Equal(("2024-07-01 12:00", "Agreed twice"), (mgr.WrapKey(11).DateTime, mgr.WrapKey(11).Description));
    }

    [Fact]
    public void SelectionIsSetAndReadBack()
    {
        IEdw_MarkupMgr mgr = DocTests.Open("markup.json").GetMarkupMgr();
        int changes = 0;
        mgr.OnSelectionChanged += () => changes++;
        long second = mgr.GetRootMarkups()[1];
        mgr.SelectedMarkupID = second;
        Assert.Equal(second, mgr.SelectedMarkupID);
        Assert.True(mgr.HasValidSelection());
        // An ID of 0 clears the selection, and HasValidSelection then turns false.
        mgr.SelectedMarkupID = 0;
        Assert.Equal(0L, mgr.SelectedMarkupID);
        Assert.False(mgr.HasValidSelection());
        // Each of the two assignments raises OnSelectionChanged once.
        Assert.Equal(2, changes);
    }

    [Fact]
    public void NewReplyRenameAndDeleteChangeTheTree()
    {
        IEdw_Doc doc = DocTests.Open("markup.json");
        IEdw_MarkupMgr mgr = doc.GetMarkupMgr();
        var added = new List<long>();
        mgr.OnAddDeleteComment += sheet => added.Add(sheet);
        // With nothing selected, OnReply has no parent to reply to and returns -1.
        Assert.Equal(-1L, mgr.OnReply());
        // OnNew adds a root markup and selects it, which is why the next line can read it through
        // SelectedMarkupID.
        mgr.OnNew();
        IEdw_Markup made = mgr.WrapID(mgr.SelectedMarkupID);
        // The new markup takes key 13, the next key after 12, and comment number 4. Its owner is
        // the current reviewer, and its ParentKey is 0 because it is a root.
        Assert.Equal((13L, 4L, "Ann", 0L), (made.Key, made.CommentNumber, made.Owner, made.ParentKey));
        Assert.Equal(3, mgr.GetRootMarkups().Count);
        // OnReply now attaches to the selected markup 13 and returns the key of the new reply.
        long replyKey = mgr.OnReply();
        Assert.Equal(13L, mgr.WrapKey(replyKey).ParentKey);
        Assert.Equal(new[] { replyKey }, Keys(mgr, made.ChildIDs));
        mgr.OnRename();
        // OnRename puts the selected key into MarkupRenaming. Setting the title then resets it to
        // 0.
        Assert.Equal(13L, State(doc).MarkupRenaming);
        made.Title = "Slot";
        Assert.Equal(("Slot", 0L), (mgr.WrapKey(13).Title, State(doc).MarkupRenaming));
        // Deleting markup 13 also removes its reply, which leaves only the fixture keys 10, 11 and
        // 12, and the selection is cleared.
        mgr.OnDelete();
        Assert.False(mgr.HasValidSelection());
        Assert.Equal(new long[] { 10, 11, 12 }, State(doc).Model.Markups.Select(m => m.Key));
        // Over the whole sequence, three OnAddDeleteComment events fire, and each of them carries
        // -1.
        Assert.Equal(new long[] { -1, -1, -1 }, added);
    }

    [Fact]
    public void NothingIsMadeWhereMarkupsAreNotAllowed()
    {
        IEdw_Doc doc = DocTests.Open("markup-locked.json");
        IEdw_MarkupMgr mgr = doc.GetMarkupMgr();
        // Markup mode is turned on here so that the refusals below come from the locked fixture,
        // not from a missing mode.
        doc.SetDocInMarkUpMode();
        Assert.False(mgr.Allowed);
        mgr.OnNew();
        mgr.OnCloud();
        doc.GetStampMgr().OnStamp(DocTests.Model("markup-stamp.png"));
        Assert.False(mgr.Has_MarkUps || mgr.HasValidSelection());
        Assert.Equal("", State(doc).MarkupActiveTool);
        Assert.Empty(State(doc).MarkupStamps);
    }

    [Fact]
    public void MyCommentIsOneOfTheCurrentReviewer()
    {
        IEdw_MarkupMgr mgr = DocTests.Open("markup.json").GetMarkupMgr();
        // Only markup 10 belongs to the current reviewer. Markup 11 has another owner, and the
        // unknown key 99 also gives false.
        Assert.True(mgr.IsThisMyComment(10));
        Assert.False(mgr.IsThisMyComment(11));
        Assert.False(mgr.IsThisMyComment(99));
    }

    [Fact]
    public void DrawingToolsStartOnlyInMarkupMode()
    {
        IEdw_Doc doc = DocTests.Open("markup.json");
        IEdw_MarkupMgr m = doc.GetMarkupMgr();
        m.OnLine();
        // A tool started before SetDocInMarkUpMode is ignored, and the active tool stays empty.
        Assert.Equal("", State(doc).MarkupActiveTool);
        doc.SetDocInMarkUpMode();
        foreach (Action start in new Action[] { m.OnDimension, m.OnImage, m.OnText, m.OnTextLeader, m.OnCloudLeader, m.OnCloudText, m.OnCloud,
            m.OnLine, m.OnRectangle, m.OnCircle, m.OnArc, m.OnSpline, m.OnDrawInk, m.OnEraseInk, m.OnSelectInk })
        {
            start();
            // The active tool is the handler's name without its two-letter "On" prefix, for
            // example OnDimension gives "Dimension". This check relies on every handler in the
            // list starting with "On".
            Assert.Equal(start.Method.Name.Substring(2), State(doc).MarkupActiveTool);
        }
    }

    [Fact]
    public void AMarkupFileJoinsTheModelsMarkups()
    {
        IEdw_MarkupMgr mgr = DocTests.Open("markup.json").GetMarkupMgr();
        int changes = 0;
        mgr.OnMarkUpChanged += () => changes++;
        // A file that is not there raises no change event and leaves the tree as it was.
        mgr.LoadMarkupFile(DocTests.Model("markup-missing.json"));
        Assert.Equal(0, changes);
        // The tree still has the two roots and the one reply under 10, so 2 + 1 = 3.
        Assert.Equal(3, mgr.GetRootMarkups().Count + mgr.WrapKey(10).ChildIDs.Count);
        // Loading the review file raises OnMarkUpChanged once. It merges into the existing tree:
        // markup 12 is retitled, a reply 20 is added under it, and a third reviewer is added.
        mgr.LoadMarkupFile(DocTests.Model("markup-review.json"));
        Assert.Equal(1, changes);
        Assert.Equal(new long[] { 10, 12 }, Keys(mgr, mgr.GetRootMarkups()));
        Assert.Equal("Edge", mgr.WrapKey(12).Title);
        Assert.Equal(new long[] { 20 }, Keys(mgr, mgr.WrapKey(12).ChildIDs));
        Assert.Equal(new[] { "Ann", "Bob", "Cy" }, mgr.Reviewers);
        // After this load, only 20 counts as the user's own comment, and 10 no longer does.
        Assert.True(mgr.IsThisMyComment(20) && !mgr.IsThisMyComment(10));
    }

    [Fact]
    public void SavedMarkupsOpenInAnotherDocument()
    {
        IEdw_Doc doc = DocTests.Open("markup.json");
        IEdw_MarkupMgr mgr = doc.GetMarkupMgr();
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        // No save path is known yet, so OnSaveMarkupFile writes nothing and MarkupFilePath stays
        // null.
        mgr.OnSaveMarkupFile();
        Assert.Null(State(doc).MarkupFilePath);
        mgr.OnSaveMarkup(file);
        mgr.WrapKey(12).Title = "Edge";
        // This save goes to the path given to OnSaveMarkup, because the other document below reads
        // the retitled "Edge" from that file.
        mgr.OnSaveMarkupFile();
        IEdw_MarkupMgr other = DocTests.Open("part.json").GetMarkupMgr();
        other.LoadMarkupFile(file);
        Assert.Equal(new long[] { 10, 12 }, Keys(other, other.GetRootMarkups()));
        Assert.Equal(("Edge", "Bob"), (other.WrapKey(12).Title, other.WrapKey(11).Owner));
        // The owner that counts as "my comment" travels with the file, so markup 10 is the user's
        // own in the other document as well.
        Assert.True(other.IsThisMyComment(10));
        File.Delete(file);
    }

    [Fact]
    public void OptionsUnitsAndFiltersReachTheEngine()
    {
        IEdw_Doc doc = DocTests.Open("markup.json");
        IEdw_MarkupMgr mgr = doc.GetMarkupMgr();
        mgr.OnOptions();
        mgr.OnSwitchMarkUpUnits(2, 1);
        // One OnOptions call gives a count of 1, and the two arguments of OnSwitchMarkUpUnits
        // become the length unit 2 and the angle unit 1.
        Assert.Equal((1, 2, 1), (State(doc).MarkupOptionsShown, State(doc).MarkupUnitType, State(doc).MarkupAngleUnitType));
        using var view = new E_NET.E_NET_Measure_View();
        // Reflection reads the view's private mData pointer so that MeasureViewFilters.Of can
        // expose its filters as a bool array.
        var field = typeof(E_NET.E_NET_Measure_View).GetField("mData", BindingFlags.NonPublic | BindingFlags.Instance);
        bool[] filters = MeasureViewFilters.Of(Pointer.Unbox(field.GetValue(view)));
        filters[1] = filters[3] = false;
        mgr.SetFilters(view);
        // The state is expected to keep the values from the time of SetFilters. Turning entries 1
        // and 3 back on after the call does not show there.
        filters[1] = filters[3] = true;
        Assert.Equal(new[] { true, false, true, false }, State(doc).MarkupFilters);
    }

    [Fact]
    public void StampPlacesOnlyAnImageThatIsThere()
    {
        IEdw_Doc doc = DocTests.Open("markup.json");
        IEdw_StampMgr stamps = doc.GetStampMgr();
        stamps.OnStamp(DocTests.Model("markup-stamp.png"));
        // An image path that does not exist places no stamp, so only the first path is recorded.
        stamps.OnStamp(DocTests.Model("markup-none.png"));
        Assert.Equal(new[] { DocTests.Model("markup-stamp.png") }, State(doc).MarkupStamps);
    }

    [Fact]
    public void EngineEventsReachTheManagerUntilItDisconnects()
    {
        IEdw_Doc doc = DocTests.Open("markup.json");
        IEdw_MarkupMgr mgr = doc.GetMarkupMgr();
        EModelViewOwn.EDocument* ptr = DocTests.Ptr(doc);
        var seen = new List<string>();
        mgr.OnSelectionChanged += () => seen.Add("selection");
        mgr.OnAddDeleteComment += sheet => seen.Add("comment " + sheet);
        mgr.OnMarkUpChanged += () => seen.Add("changed");
        Engine.Raise<Edw_MarkupMgr>(ptr, "EDWSelectionChanged");
        // Events raised without the manager type argument also reach the manager. The
        // delete-comment event reports -1 to the handler.
        Engine.Raise(ptr, "EDWDeleteComment");
        Engine.Raise(ptr, "EDWMarkUpRefreshUI");
        ((Edw_Disconnect)mgr).Disconnect();
        // After Disconnect, the engine refresh no longer reaches OnMarkUpChanged, so "changed"
        // appears only once.
        Engine.Raise(ptr, "EDWMarkUpRefreshUI");
        Assert.Equal(new[] { "selection", "comment -1", "changed" }, seen);
    }

    [Fact]
    public void EventHubsRaiseDisposeTwiceAndCountInk()
    {
        var seen = new List<string>();
        var measure = new E_NET.E_NET_Measure_View();
        measure.OnActivationChanged += () => seen.Add("a");
        measure.OnSelectorOptionsChanged += () => seen.Add("b");
        measure.OnSelectionsChanged += () => seen.Add("c");
        measure.OnResultOptionsChanged += () => seen.Add("d");
        measure.OnResultsChanged += () => seen.Add("e");
        measure.Raise_OnActivationChanged();
        measure.Raise_OnSelectorOptionsChanged();
        measure.Raise_OnSelectionsChanged();
        measure.Raise_OnResultOptionsChanged();
        measure.Raise_OnResultsChanged();
        var section = new E_NET.E_NET_XSection_View();
        section.OnActivationChanged += () => seen.Add("f");
        section.Raise_OnActivationChanged();
        var attachments = new E_NET.E_NET_Attachment_Doc();
        attachments.OnUnMarkedForDelete += i => seen.Add("g" + i);
        attachments.OnListChanged += () => seen.Add("h");
        attachments.OnExtractionStarted += i => seen.Add("i" + i);
        // The completion handler gets the index and the result code, so (2, -3) is recorded as
        // "j2-3".
        attachments.OnExtractionCompleted += (i, code) => seen.Add("j" + i + code);
        attachments.Raise_OnUnMarkedForDelete(1);
        attachments.Raise_OnListChanged();
        attachments.Raise_OnExtractionStarted(2);
        attachments.Raise_OnExtractionCompleted(2, -3);
        Assert.Equal(new[] { "a", "b", "c", "d", "e", "f", "g1", "h", "i2", "j2-3" }, seen);
        var ink = new E_NET.E_NET_InkMarkup();
        // A new ink markup starts with a count of 0.
        Assert.Equal(0u, ink.GetCount());
        foreach (IDisposable hub in new IDisposable[] { measure, section, attachments, ink, new E_NET.E_NET_Measure_Doc(), new E_NET.E_NET_XSection_Doc() })
        {
            hub.Dispose();
            // Each hub is disposed twice, and the test expects the second Dispose to pass without
            // an exception.
            hub.Dispose();
        }
    }
}
