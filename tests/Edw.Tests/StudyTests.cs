/*
 * Checks the study manager, mass properties and file properties against the study fixture
 * described in the class comment, and against a part that has none of these. OpenStudy opens the
 * fixture and requires Initialize to succeed before any tree reads. Nodes are reached by ID
 * through WrapID, while clicks use each node's separate HoopsID. Mass and file properties report
 * nothing until MassProperties or GetFileProperties has run. The results are then read in the unit
 * or configuration asked for.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IEdw;
using Xunit;

public unsafe class StudyTests
{
    // study.json: study "Static 1" (images 1/2) with folders Fixtures {Fixed-1}, External Loads
    // {Force-1, Pressure-1} and Results {Stress1, Displacement1}; legend shown, title and mesh not;
    // mass 2.5 kg, volume 0.001 m^3, center of mass (0.01, 0.02, -0.03) m, moments of inertia
    // (0.004, 0.005, 0.006) kg*m^2, in mm with 3 decimals; custom properties Author, Material,
    // configuration Default {PartNo}, one reference. study-ref.json: only configuration Short {PartNo}.

    private static (IEdw_Doc, IEdw_StudyMgr) OpenStudy()
    {
        IEdw_Doc doc = DocTests.Open("study.json");
        IEdw_StudyMgr studies = doc.GetStudyMgr();
        Assert.True(studies.Initialize());
        return (doc, studies);
    }

    /// <summary>
    /// Reads the child ID at the given position and wraps it, so an index past ChildCount fails in
    /// the ChildIDs indexer.
    /// </summary>
    private static IEdw_Study Child(IEdw_StudyMgr studies, IEdw_Study node, int index) => studies.WrapID(node.ChildIDs[index]);

    [Fact]
    public void TheStudyTreeIsReadFromTheModel()
    {
        (IEdw_Doc doc, IEdw_StudyMgr studies) = OpenStudy();
        IEdw_Study root = studies.GetRootNode();
        // The root has three folders and reports ParentID 0.
        Assert.Equal(("Static 1", 1, 2, 3, 0L), (root.Name, root.ImageID, root.SelectedImageID, root.ChildCount, root.ParentID));
        Assert.Equal(new[] { "Fixtures", "External Loads", "Results" }, root.ChildIDs.Select(id => studies.WrapID(id).Name));
        IEdw_Study loads = Child(studies, root, 1);
        Assert.Equal(root.ID, loads.ParentID);
        Assert.Equal(root.ChildIDs[1], loads.ID);
        IEdw_Study pressure = Child(studies, loads, 1);
        Assert.Equal(("Pressure-1", 9, 10, 0, loads.ID), (pressure.Name, pressure.ImageID, pressure.SelectedImageID, pressure.ChildCount, pressure.ParentID));
        Assert.Empty(pressure.ChildIDs);
        List<long> hoops = new[] { root, loads, pressure }.Select(n => n.HoopsID).ToList();
        // HoopsIDs are nonzero and differ from node to node, which lets StudyNodeClicked find a
        // single node by its key.
        Assert.DoesNotContain(0L, hoops);
        Assert.Equal(3, hoops.Distinct().Count());
        // Initializing a second time succeeds and keeps the same root ID.
        Assert.True(studies.Initialize());
        Assert.Equal(root.ID, studies.GetRootNode().ID);
    }

    [Fact]
    public void TheLoadsAndFixturesAreListed()
    {
        (IEdw_Doc doc, IEdw_StudyMgr studies) = OpenStudy();
        Assert.True(studies.HasFixtures && studies.HasForces && studies.HasPressures);
        Assert.Equal(new[] { "Fixed-1" }, studies.Fixtures);
        Assert.Equal(new[] { "Force-1" }, studies.Forces);
        Assert.Equal(new[] { "Pressure-1" }, studies.Pressures);
    }

    [Fact]
    public void ClickingAResultShowsItAndSelectionChangesAreReported()
    {
        (IEdw_Doc doc, IEdw_StudyMgr studies) = OpenStudy();
        int changes = 0;
        studies.OnSelectionChanged += () => changes++;
        IEdw_Study results = Child(studies, studies.GetRootNode(), 2);
        IEdw_Study stress = Child(studies, results, 0), displacement = Child(studies, results, 1);
        DocState state = Module1.Doc(DocTests.Ptr(doc));
        // Clicking a result shows it and raises one selection change.
        Assert.True(studies.StudyNodeClicked(displacement.HoopsID));
        Assert.Equal("Displacement1", state.StudyResultShown.Name);
        Assert.Equal(1, changes);
        // Clicking the result that is already shown still returns true but raises no further
        // change.
        Assert.True(studies.StudyNodeClicked(displacement.HoopsID));
        Assert.Equal(1, changes);
        Assert.True(studies.StudyNodeClicked(stress.HoopsID));
        Assert.Equal("Stress1", state.StudyResultShown.Name);
        Assert.Equal(2, changes);
        // A folder or an unknown key shows nothing.
        Assert.False(studies.StudyNodeClicked(results.HoopsID));
        Assert.False(studies.StudyNodeClicked(12345));
        Assert.Equal("Stress1", state.StudyResultShown.Name);
        // A selection made in the model tree by the engine.
        Engine.Raise(DocTests.Ptr(doc), "EDWSelectionChanged");
        Assert.Equal(3, changes);
    }

    [Fact]
    public void LegendMeshAndTitleAreToggledAndOptionsOpened()
    {
        (IEdw_Doc doc, IEdw_StudyMgr studies) = OpenStudy();
        Assert.Equal((true, false, false), (doc.IsLegendVisible, doc.IsMeshVisible, doc.IsTitleVisible));
        // Each click toggles one flag. The second title click below turns the title back off.
        Assert.True(studies.OnLegendClicked() && studies.OnMeshClicked() && studies.OnTitleClicked());
        Assert.Equal((false, true, true), (doc.IsLegendVisible, doc.IsMeshVisible, doc.IsTitleVisible));
        Assert.True(studies.OnTitleClicked());
        Assert.Equal((false, true, false), (doc.IsLegendVisible, doc.IsMeshVisible, doc.IsTitleVisible));
        Assert.True(studies.OnOptionClicked());
        Assert.Equal(1, Module1.Doc(DocTests.Ptr(doc)).StudyOptionsShown);
    }

    [Fact]
    public void ALoadIsHiddenThenShownByName()
    {
        (IEdw_Doc doc, IEdw_StudyMgr studies) = OpenStudy();
        // The node is reached in the engine model through root child 1 (the loads folder) and its
        // child 0, so that Hidden can be checked directly.
        StudyNode force = Module1.Doc(DocTests.Ptr(doc)).Model.Studies.Root.Children[1].Children[0];
        Assert.True(studies.HideOrShowNode("Force-1", true));
        Assert.True(force.Hidden);
        Assert.True(studies.HideOrShowNode("Force-1", false));
        Assert.False(force.Hidden);
        // Only loads and fixtures are found by name.
        Assert.False(studies.HideOrShowNode("Stress1", true));
        Assert.False(studies.HideOrShowNode("Nothing", true));
    }

    [Fact]
    public void AModelWithoutAStudyHasNoTreeAndNothingToShow()
    {
        IEdw_Doc doc = DocTests.Open("part.json");
        IEdw_StudyMgr studies = doc.GetStudyMgr();
        Assert.Null(studies.GetRootNode());
        Assert.False(studies.Initialize());
        // A failed Initialize leaves the root null.
        Assert.Null(studies.GetRootNode());
        Assert.False(studies.HasFixtures || studies.HasForces || studies.HasPressures);
        // With no study, Fixtures is null rather than an empty list.
        Assert.Null(studies.Fixtures);
        // All four buttons return false and leave the three flags off.
        Assert.False(studies.OnLegendClicked() || studies.OnMeshClicked() || studies.OnTitleClicked() || studies.OnOptionClicked());
        Assert.False(doc.IsLegendVisible || doc.IsMeshVisible || doc.IsTitleVisible);
        Assert.False(studies.HideOrShowNode("Force-1", true));
    }

    [Fact]
    public void MassPropertiesAreComputedAndGivenInTheUnitAsked()
    {
        IEdw_MassProperties mass = DocTests.Open("study.json").GetMassProperties();
        Assert.True(mass.HasMassProperties);
        Assert.Equal((0, 3), (mass.GetLengthUnit, mass.GetDecimalPlaces));
        // Nothing is reported until the engine computed them.
        Assert.Equal("", mass.GetMassProperties(0, 0));
        // MassProperties is the call that fills in the values. Output uses the fixture's 3 decimal
        // places.
        mass.MassProperties();
        // 2.5 kg in unit 0 reads as 2500.000 g, and in unit 2 as 2.500 kg.
        Assert.Equal("2500.000 g", mass.GetMassProperties(0, 0));
        Assert.Equal("2.500 kg", mass.GetMassProperties(0, 2));
        // 0.001 m^3 is 0.001 × 10^9 = 1000000.000 mm^3.
        Assert.Equal("1000000.000 mm^3", mass.GetMassProperties(1, 0));
        Assert.Equal("0.001 m^3", mass.GetMassProperties(1, 2));
        // Item 5 gives 20.000 mm, the fixture's 0.02 m. In unit 3 it gives 20 / 25.4 ≈ 0.787 in.
        Assert.Equal("20.000 mm", mass.GetMassProperties(5, 0));
        Assert.Equal("0.787 in", mass.GetMassProperties(5, 3));
        // 0.004 kg*m^2 × 1000 g/kg × 10^6 mm^2/m^2 = 4000000.000 g*mm^2.
        Assert.Equal("4000000.000 g*mm^2", mass.GetMassProperties(7, 0));
        // An unsupported unit, 9, gives an empty string.
        Assert.Equal("", mass.GetMassProperties(0, 9));
        Assert.False(DocTests.Open("part.json").GetMassProperties().HasMassProperties);
    }

    [Fact]
    public void FilePropertiesAreReadForTheDocumentAndForANamedFile()
    {
        IEdw_FileProperties props = DocTests.Open("study.json").GetFileProperties();
        // Both flags stay false until GetFileProperties has read the document.
        Assert.False(props.HasFileProperties || props.HasFileReferences);
        props.GetFileProperties();
        Assert.True(props.HasFileProperties && props.HasFileReferences);
        // Custom properties come back as one flat list that alternates names and values.
        Assert.Equal(new[] { "Author", "J. Doe", "Material", "Steel" }, props.GetAllCustomProperties());
        Assert.Equal(new[] { "PartNo", "P-100" }, props.GetConfSpecificProperties("Default"));
        // A configuration that the document lacks gives an empty list.
        Assert.Empty(props.GetConfSpecificProperties("Long"));
        Assert.Empty(props.GetConfSpecificProperties("Unknown"));
        // After SetFileName, the next GetFileProperties reads the named file instead of the
        // document.
        props.SetFileName(DocTests.Model("study-ref.json"));
        props.GetFileProperties();
        // Only configuration-specific properties there, and no references.
        Assert.True(props.HasFileProperties);
        Assert.False(props.HasFileReferences);
        Assert.Empty(props.GetAllCustomProperties());
        Assert.Equal(new[] { "PartNo", "P-200" }, props.GetConfSpecificProperties("Short"));
        Assert.Empty(props.GetConfSpecificProperties("Default"));
        props.SetFileName(DocTests.Model("missing.json"));
        props.GetFileProperties();
        // A file that is missing clears the flags and the lists from the earlier read.
        Assert.False(props.HasFileProperties);
        Assert.Empty(props.GetAllCustomProperties());
        ((System.IDisposable)props).Dispose();
        ((System.IDisposable)props).Dispose();
    }
}
