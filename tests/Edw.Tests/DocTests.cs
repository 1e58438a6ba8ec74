/*
 * Tests a document's lifetime. This covers loading each model kind, load and save events and their
 * result codes, and error text. It also covers routing engine events to the right document, paths
 * and flags, views, disconnection and markup mode. Model, Open and Ptr are shared helpers that the
 * other test classes also call. Open builds a document from a fresh Edw_App and asserts a zero
 * load result, so a caller either gets a loaded document or the test fails. Ptr turns a document's
 * ID into an engine pointer for Module1.Doc and Engine.Raise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IEdw;
using Xunit;

public unsafe class DocTests
{
    /// <summary>
    /// Fixtures are looked up in a models folder under the test binaries' base directory.
    /// </summary>
    internal static string Model(string name) => Path.Combine(AppContext.BaseDirectory, "models", name);

    internal static IEdw_Doc Open(string name)
    {
        IEdw_Doc doc = new Edw_App().CreateNewDoc();
        // A zero result means success. The tests below expect 1 for a missing file or an empty or
        // null path, and 2 for a file that cannot be read.
        Assert.Equal(0, doc.LoadFromFile(Model(name), ""));
        return doc;
    }

    [Theory]
    [InlineData("part.json", true, false, false)]
    [InlineData("assembly.json", false, true, false)]
    [InlineData("drawing.json", false, false, true)]
    public void OpensAModelOfEachKind(string file, bool part, bool assembly, bool drawing)
    {
        IEdw_Doc doc = Open(file);
        Assert.Equal(part, doc.isPart);
        Assert.Equal(assembly, doc.isAssembly);
        Assert.Equal(drawing, doc.isDrawing);
        // STL export is expected for parts and assemblies but not for drawings.
        Assert.Equal(!drawing, doc.IsExportSTLOkay());
        Assert.Equal(assembly, doc.isMoveComponentAvailable);
    }

    [Fact]
    public void LoadEventsComeInOrder()
    {
        IEdw_Doc doc = new Edw_App().CreateNewDoc();
        var events = new List<string>();
        doc.OnDocFileLoadStarted += () => events.Add("started");
        doc.OnDocFileLoading += percent => events.Add("loading " + percent);
        doc.OnDocFileLoadFinished += () => events.Add("finished");
        doc.LoadFromFile(Model("part.json"), "");
        // A successful load reports exactly one progress step, 100, between the started and
        // finished events.
        Assert.Equal(new[] { "started", "loading 100", "finished" }, events);
    }

    [Fact]
    public void AFailedOpenSaysWhy()
    {
        IEdw_Doc doc = new Edw_App().CreateNewDoc();
        bool finished = false;
        doc.OnDocFileLoadFinished += () => finished = true;
        // A missing file returns 1, and the error text names the file.
        Assert.Equal(1, doc.LoadFromFile(Model("missing.json"), ""));
        Assert.Contains("missing.json", doc.GetLastError());
        Assert.Equal(2, doc.LoadFromFile(Model("broken.json"), ""));
        Assert.NotEqual("", doc.GetLastError());
        // The finished event never fires for either failed load.
        Assert.False(finished);
        Assert.Equal(0, doc.LoadFromFile(Model("part.json"), ""));
        // A later successful load clears the previous error text.
        Assert.Equal("", doc.GetLastError());
        // An empty path and a null path both return 1 and leave error text behind.
        foreach (string path in new[] { "", null })
        {
            Assert.Equal(1, doc.LoadFromFile(path, ""));
            Assert.NotEqual("", doc.GetLastError());
        }
    }

    [Fact]
    public void StatusLinesAndTheMarkupFileReachTheirDocument()
    {
        // other is loaded before any handler is attached, so its own opening status is never
        // recorded; its handler is there to catch status lines that go to the wrong document.
        IEdw_Doc doc = new Edw_App().CreateNewDoc(), other = Open("part.json");
        string copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        var events = new List<string>();
        doc.OnDocStatus += status => events.Add(status);
        doc.OnDocMarkupFileOpenDone += () => events.Add("markups");
        other.OnDocStatus += status => events.Add("other " + status);
        doc.LoadFromFile(Model("markup.json"), "");
        doc.GetMarkupMgr().LoadMarkupFile(Model("markup-review.json"));
        Assert.True(doc.SaveAs(copy));
        // The expected order is the load status, then the markup-file event, then the save status,
        // and no entry carries the "other " prefix.
        Assert.Equal(new[] { "Opening " + Model("markup.json"), "markups", "Saving " + copy }, events);
        // Removes the temporary copy so repeated runs do not leave files behind.
        File.Delete(copy);
    }

    [Fact]
    public void EngineEventsReachOnlyTheDocumentTheyAreAbout()
    {
        // Two documents of each fixture; even indexes are labelled A and odd indexes B, so a
        // misrouted event would show up with a B prefix.
        IEdw_Doc[] docs = { Open("explode.json"), Open("explode.json"), Open("config.json"), Open("config.json") };
        var heard = new List<string>();
        for (int i = 0; i < docs.Length; i++)
        {
            string name = i % 2 == 0 ? "A " : "B ";
            // The first pair listens to explode, camera and magnifier events; the config pair
            // listens to the first configuration's display-state changes.
            if (i < 2)
            {
                docs[i].GetExplodeMgr().OnExplodeChanged += (operation, index) => heard.Add(name + operation);
                docs[i].GetViewingMgr().OnCameraChange += (id, type) => heard.Add(name + "camera");
                docs[i].GetMagnifierMgr().OnHoopsMagnifierPosChanged += (x, y) => heard.Add(name + "magnifier");
            }
            else
                docs[i].GetConfigMgr().Configs[0].GetDisplayStateMgr().OnActiveDisplayStateChanged += () => heard.Add(name + "display state");
        }
        // Only the A documents (index 0 and 2) are acted on. An expected list with no B entries
        // therefore shows that each event reached only the document it concerns.
        docs[0].GetExplodeMgr().ExplodeOrCollapse("Exp1", true);
        docs[0].GetViewingMgr().FrontView();
        docs[0].GetMagnifierMgr().MagnifierWindowChanged(5, 6);
        // Index 1 is Wireframe in config.json, so this is a real change from the active Shaded
        // state and does raise an event.
        Configs.ActivateDisplayState((EModelViewOwn.EScnDisplayState*)docs[2].GetConfigMgr().Configs[0].GetDisplayStateMgr().DisplayStates[1].ID);
        Assert.Equal(new[] { "A Explode", "A camera", "A magnifier", "A display state" }, heard);
    }

    [Fact]
    public void SaveAsWritesAFileThatOpensAgain()
    {
        IEdw_Doc doc = Open("assembly.json");
        string copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        var events = new List<string>();
        doc.OnDocFileSaveStarted += () => events.Add("save started");
        doc.OnDocFileSaveFinished += () => events.Add("save finished");
        doc.OnDocFileNameChanged += name => events.Add(name);
        Assert.True(doc.SaveAs(copy));
        // The save events come first, and the name-changed event follows with the new path.
        Assert.Equal(new[] { "save started", "save finished", copy }, events);
        Assert.Equal(copy, doc.FilenameAndPath());
        IEdw_Doc second = new Edw_App().CreateNewDoc();
        // A fresh document opens the saved copy with result 0 and still sees an assembly.
        Assert.Equal(0, second.LoadFromFile(copy, ""));
        Assert.True(second.isAssembly);
        // The target folder sits under a file, so the save fails; it returns false and leaves the
        // document's path at the copy.
        Assert.False(doc.SaveAs(Path.Combine(copy, "no", "such", "folder.json")));
        Assert.Equal(copy, doc.FilenameAndPath());
        File.Delete(copy);
    }

    [Fact]
    public void PathsAndFlagsAreWhatTheEngineHolds()
    {
        IEdw_Doc doc = Open("part.json");
        // The path, the file being opened and the disc path all come from the loaded fixture; the
        // disc path is its directory.
        Assert.Equal(Model("part.json"), doc.FilenameAndPath());
        Assert.Equal(Model("part.json"), doc.GetFileBeingOpened());
        Assert.Equal(Path.GetDirectoryName(Model("part.json")), doc.GetFileDiscPath());
        Assert.False(doc.GetOpenedReadOnly());
        // Both setters take effect and read back true.
        doc.SetOpenedReadOnly(true);
        doc.SetTempFile(true);
        Assert.True(doc.GetOpenedReadOnly() && doc.IsTempFile());
        Assert.False(doc.IsLocked());
        // The fixture's attachment ID is 7, and the property can be written.
        Assert.Equal(7, doc.AttachmentId);
        doc.AttachmentId = 9;
        Assert.Equal(9, doc.AttachmentId);
        Assert.True(doc.IsThirdPartyDataPresent);
        Assert.Equal(2, doc.ThirdPartyDataType);
        Assert.Equal(25.4f, doc.GetUnitConversionFactorForHEFiles());
        Assert.True(doc.Has3dViews && doc.HasNamedViews);
        Assert.False(doc.HasAnnotations || doc.HasMBVs);
        Assert.False(doc.HasShowAll3dViews);
        // HasShowAll3dViews starts false in the fixture and can be set.
        doc.HasShowAll3dViews = true;
        Assert.True(doc.HasShowAll3dViews);
    }

    [Fact]
    public unsafe void ViewsAreMadeAndDestroyed()
    {
        IEdw_Doc doc = Open("part.json");
        // The view is cast to the concrete E_NET_View to reach window creation and its engine
        // handle.
        var view = (E_NET.E_NET_View)doc.CreateNewView();
        // The engine view state records the 640 width passed here.
        IntPtr window = view.CreateWindowAndAttach((IntPtr)5, 640, 480);
        Assert.Equal(640, Engine.Of<ViewState>(view.View()).Width);
        Module1.PostMessageW((HWND__*)window, 5U, 0UL, 0L);
        view.OnSize();
        // After one posted message and one OnSize, the engine view state is expected to hold two
        // messages.
        Assert.Equal(2, Engine.Of<ViewState>(view.View()).Messages.Count);
        // Once the view is destroyed, Engine.Of finds no state for it. The test then calls OnSize
        // again and passes only if that call does not throw.
        doc.DestroyView(view);
        Assert.Null(Engine.Of<ViewState>(view.View()));
        view.OnSize();
    }

    [Fact]
    public void DisconnectAllMgrsEndsEachManagerAndTheParentLink()
    {
        IEdw_Doc parent = Open("assembly.json");
        IEdw_Doc child = Open("part.json");
        // The link is made from both sides: the child names its parent and the parent records the
        // child.
        child.SetParentDoc(parent);
        parent.AddChildReferrence(child);
        var layers = (Edw_Disconnect)parent.GetLayerMgr();
        var views = (Edw_Disconnect)parent.GetViewingMgr();
        var tables = (Edw_Disconnect)parent.GetTableMgr();
        // Disconnecting the parent ends each listed manager and the parent itself, and clears the
        // child's parent link, but leaves the child connected.
        parent.DisconnectAllMgrs();
        Assert.Null(child.GetParentDoc());
        Assert.True(layers.IsDisconnected() && views.IsDisconnected() && tables.IsDisconnected() && ((Edw_Disconnect)parent).IsDisconnected());
        Assert.False(((Edw_Disconnect)child).IsDisconnected());
        // Disconnecting the child afterwards, when its parent link is already cleared, leaves the
        // parent disconnected.
        child.DisconnectAllMgrs();
        Assert.True(((Edw_Disconnect)parent).IsDisconnected());
    }

    [Fact]
    public void MarkupModeIsSwitched()
    {
        IEdw_Doc doc = Open("part.json");
        doc.SetDocInMarkUpMode();
        // Markup mode is read from the engine document record, not from the wrapper.
        Assert.True(Module1.Doc(Ptr(doc)).MarkupMode);
        doc.SetDocInNormalMode();
        Assert.False(Module1.Doc(Ptr(doc)).MarkupMode);
    }

    /// <summary>
    /// A document's ID is the address of its engine EDocument.
    /// </summary>
    internal static unsafe EModelViewOwn.EDocument* Ptr(IEdw_Doc doc) => (EModelViewOwn.EDocument*)doc.ID;
}
