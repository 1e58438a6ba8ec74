// Stand-in for the native viewer engine, which holds the state the wrapper reads and writes and
// draws nothing: the model's simulation study results (the study tree, its loads and fixtures, the
// result shown, the legend, title and mesh of the result plot), its mass properties, and the
// custom and configuration-specific properties and file references of its file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json;
using ETModelViewOwn;

// ---------------------------------------------------------------------------------------------
// Studies
// ---------------------------------------------------------------------------------------------

/// <summary>The study results of a model: the study tree and how its result plot is shown.</summary>
internal class StudyModel
{
    public bool LegendVisible { get; set; } = true;
    public bool TitleVisible { get; set; } = true;
    public bool MeshVisible { get; set; }

    /// <summary>The root of the study tree.</summary>
    public StudyNode Root { get; set; }
}

/// <summary>
/// A node of the study tree. Kind is "fixture", "force" or "pressure" for a load or fixture,
/// "result" for a result plot that can be shown, anything else ("study", "folder", "mesh", ...)
/// for the other nodes.
/// </summary>
internal class StudyNode
{
    public string Name { get; set; } = "";
    public string Kind { get; set; } = "";
    public int ImageId { get; set; }
    public int SelectedImageId { get; set; }

    /// <summary>Whether the node's graphics are hidden.</summary>
    public bool Hidden { get; set; }

    public List<StudyNode> Children { get; set; } = new List<StudyNode>();

    /// <summary>The node's graphics item, whose address is the node's HOOPS key.</summary>
    internal readonly StudySegment Segment;

    public StudyNode() => Segment = new StudySegment { Node = this };
}

/// <summary>The graphics item of a study node.</summary>
internal class StudySegment
{
    public StudyNode Node;
}

internal partial class Model
{
    /// <summary>The model's study results, or null when it has none.</summary>
    public StudyModel Studies { get; set; }
}

internal partial class DocState
{
    /// <summary>The result node shown, or null.</summary>
    public StudyNode StudyResultShown;

    /// <summary>How many times the study options dialog was opened.</summary>
    public int StudyOptionsShown;
}

/// <summary>The parser's state: the document it read and what it found there.</summary>
internal class StudyParserState
{
    public DocState Doc;
    public StudyNode Root;
    public readonly Dictionary<EStudyLoadType, List<StudyNode>> Loads = new Dictionary<EStudyLoadType, List<StudyNode>>();
}

/// <summary>A vector of study nodes, {first, last, end}.</summary>
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct EStudyNodeDataVector
{
    public EModelViewOwn.EStudyNodeData** _Myfirst;
    public EModelViewOwn.EStudyNodeData** _Mylast;
    public EModelViewOwn.EStudyNodeData** _Myend;
}

namespace EModelViewOwn
{
    /// <summary>
    /// A node of the study tree, as the wrapper reads it. The nodes of a document's tree stay at
    /// their addresses for the document's life (the tree holds them).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct EStudyNodeData
    {
        internal EStudyNodeData* mParentID;
        internal long mHoopsID;
        internal int mImageID;
        internal int mSelectedImageID;
        internal EString mName;
        internal EStudyNodeDataVector mChildren;

        /// <summary>
        /// A wrapper lets go of the node. The node stays in the study tree that holds it, so its ID
        /// can be wrapped again.
        /// </summary>
        internal void Release(int inFlags)
        {
        }

        /// <summary>The node of the tree node, made on first use and filled from it.</summary>
        internal static EStudyNodeData* Of(StudyNode node, EStudyNodeData* parent)
        {
            EStudyNodeData* data = Engine.Find<EStudyNodeData>(node);
            if (data == null)
                data = Engine.New<EStudyNodeData>(node, sizeof(EStudyNodeData));
            data->mParentID = parent;
            data->mHoopsID = (long)Engine.Get<EScnSegment>(node.Segment);
            data->mImageID = node.ImageId;
            data->mSelectedImageID = node.SelectedImageId;
            Engine.SetString(&data->mName, node.Name);
            List<IntPtr> children = new List<IntPtr>();
            foreach (StudyNode child in node.Children)
                children.Add((IntPtr)Of(child, data));
            Engine.FillVector(&data->mChildren, children);
            return data;
        }
    }
}

namespace ETModelViewOwn
{
    /// <summary>What reading a document's study results gave.</summary>
    internal enum EStudyStatus
    {
        eStudyStatus_OK,
        eStudyStatus_NoData
    }

    /// <summary>The kinds of loads and fixtures applied in a study.</summary>
    internal enum EStudyLoadType
    {
        eStudyLoad_Fixture,
        eStudyLoad_Force,
        eStudyLoad_Pressure
    }

    /// <summary>
    /// Reads a document's study results (its third-party data). A 48-byte block whose first 8
    /// bytes hold a handle to its state.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 48)]
    public unsafe partial struct ThirdPartyDataParser
    {
        private IntPtr mState;

        private StudyParserState State => (StudyParserState)GCHandle.FromIntPtr(mState).Target;

        internal void Construct()
        {
            new Span<byte>(Engine.Self(ref this), 48).Clear();
            mState = GCHandle.ToIntPtr(GCHandle.Alloc(new StudyParserState()));
        }

        /// <summary>
        /// Reads the study results of the document's model: its study tree and the loads and
        /// fixtures applied in it.
        /// </summary>
        internal EStudyStatus Parse(EDocument* model)
        {
            StudyParserState state = State;
            state.Doc = Module1.Doc(model);
            state.Root = null;
            state.Loads.Clear();
            StudyNode root = state.Doc.Model.Studies?.Root;
            if (root == null)
                return EStudyStatus.eStudyStatus_NoData;
            EStudyNodeData.Of(root, null);
            state.Root = root;
            foreach (EStudyLoadType type in Enum.GetValues<EStudyLoadType>())
                state.Loads[type] = new List<StudyNode>();
            Collect(state, root);
            return EStudyStatus.eStudyStatus_OK;
        }

        private static void Collect(StudyParserState state, StudyNode node)
        {
            switch (node.Kind)
            {
            case "fixture":
                state.Loads[EStudyLoadType.eStudyLoad_Fixture].Add(node);
                break;
            case "force":
                state.Loads[EStudyLoadType.eStudyLoad_Force].Add(node);
                break;
            case "pressure":
                state.Loads[EStudyLoadType.eStudyLoad_Pressure].Add(node);
                break;
            }
            foreach (StudyNode child in node.Children)
                Collect(state, child);
        }

        /// <summary>The root of the study tree read, or null.</summary>
        internal EStudyNodeData* GetRootNode() => State.Root == null ? null : Engine.Find<EStudyNodeData>(State.Root);

        internal int GetLoadCount(EStudyLoadType type) => State.Loads.TryGetValue(type, out List<StudyNode> loads) ? loads.Count : 0;

        internal EStudyNodeData* GetLoad(EStudyLoadType type, int index) => Engine.Find<EStudyNodeData>(State.Loads[type][index]);

        /// <summary>
        /// Shows in the view the result plot whose graphics item has that key; false when the key
        /// is no result of the tree read. Showing another result selects it in the tree.
        /// </summary>
        internal bool ShowResult(EView* view, long hoopsID)
        {
            StudyParserState state = State;
            StudyNode node = Engine.Of<StudySegment>((void*)hoopsID)?.Node;
            if (state.Root == null || node == null || node.Kind != "result" || !Module1.ContainsStudyNode(state.Root, node))
                return false;
            if (state.Doc.StudyResultShown != node)
            {
                state.Doc.StudyResultShown = node;
                Engine.Raise<Edw_StudyMgr>(state.Doc.Self, "EDWSelectionChanged");
            }
            return true;
        }

        /// <summary>Drops what was read and the handle to the state; the block stays.</summary>
        internal void Reset()
        {
            if (mState != IntPtr.Zero)
                GCHandle.FromIntPtr(mState).Free();
            mState = IntPtr.Zero;
        }
    }
}

internal partial class Module1
{
    /// <summary>Builds an empty parser in the given 48-byte block.</summary>
    internal static unsafe ThirdPartyDataParser* ThirdPartyDataParser_Construct(ThirdPartyDataParser* block)
    {
        block->Construct();
        return block;
    }

    /// <summary>The result plot's display flags of the document (8 mesh, 16 legend, 32 title).</summary>
    private static uint StudyFlags(DocState doc)
    {
        StudyModel studies = doc.Model.Studies;
        return studies == null ? 0u : (studies.MeshVisible ? 8u : 0u) | (studies.LegendVisible ? 16u : 0u) | (studies.TitleVisible ? 32u : 0u);
    }

    /// <summary>Whether the part of the result plot that the flag names is shown.</summary>
    internal static unsafe bool EStudy_Doc_IsDisplayed(EDocument* doc, uint flag) => (StudyFlags(Doc(doc)) & flag) != 0u;

    /// <summary>
    /// Shows or hides the part of the result plot that the flag names (8 mesh, 16 legend, 32
    /// title); false, with nothing changed, when the document has no study results.
    /// </summary>
    internal static unsafe bool EStudy_Doc_ToggleDisplay(EDocument* doc, uint flag)
    {
        DocState state = Doc(doc);
        StudyModel studies = state.Model.Studies;
        if (studies?.Root == null)
            return false;
        uint flags = StudyFlags(state) ^ flag;
        studies.MeshVisible = (flags & 8u) != 0u;
        studies.LegendVisible = (flags & 16u) != 0u;
        studies.TitleVisible = (flags & 32u) != 0u;
        return true;
    }

    /// <summary>
    /// Opens the study options dialog over the view; false when the document has no study results.
    /// The stand-in draws it nowhere and counts it.
    /// </summary>
    internal static unsafe bool EStudy_Doc_ShowOptions(EDocument* doc, EView* view)
    {
        DocState state = Doc(doc);
        if (state.Model.Studies?.Root == null)
            return false;
        state.StudyOptionsShown++;
        return true;
    }

    /// <summary>
    /// Shows or hides the graphics item that has that key; false when the key is no item of the
    /// document's study tree.
    /// </summary>
    internal static unsafe bool EStudy_Doc_SetSegmentVisibility(EDocument* doc, long hoopsKey, bool visible)
    {
        StudyNode node = Engine.Of<StudySegment>((void*)hoopsKey)?.Node;
        StudyNode root = Doc(doc).Model.Studies?.Root;
        if (node == null || root == null || !ContainsStudyNode(root, node))
            return false;
        node.Hidden = !visible;
        return true;
    }

    internal static bool ContainsStudyNode(StudyNode tree, StudyNode node) => tree == node || tree.Children.Exists(child => ContainsStudyNode(child, node));
}

// ---------------------------------------------------------------------------------------------
// Mass properties
// ---------------------------------------------------------------------------------------------

/// <summary>
/// The mass properties of a model, in base units: kilograms and metres (mass kg, volume m^3,
/// surface area m^2, density kg/m^3, center of mass m, moments of inertia at the center of mass
/// kg*m^2). LengthUnit ("mm", "cm", "m", "in", "ft") and DecimalPlaces are how the document
/// reports them.
/// </summary>
internal class MassPropertiesModel
{
    public double Mass { get; set; }
    public double Volume { get; set; }
    public double SurfaceArea { get; set; }
    public double Density { get; set; }
    public double[] CenterOfMass { get; set; } = new double[3];
    public double[] MomentsOfInertia { get; set; } = new double[3];
    public string LengthUnit { get; set; } = "mm";
    public int DecimalPlaces { get; set; } = 2;
}

internal partial class Model
{
    /// <summary>The model's mass properties, or null when it has none.</summary>
    public MassPropertiesModel MassProperties { get; set; }
}

internal partial class DocState
{
    /// <summary>The mass properties the engine computed last, or null before it computed any.</summary>
    public MassPropertiesModel MassPropertiesComputed;
}

/// <summary>The mass properties the engine reports, by the number the wrapper passes.</summary>
internal enum EMassProperty
{
    Mass,
    Volume,
    SurfaceArea,
    Density,
    CenterOfMassX,
    CenterOfMassY,
    CenterOfMassZ,
    MomentOfInertiaX,
    MomentOfInertiaY,
    MomentOfInertiaZ
}

/// <summary>
/// The units the engine reports in, by the number the wrapper passes: a length unit, with the mass
/// unit that goes with it (g with mm and cm, kg with m, lb with in and ft).
/// </summary>
internal enum EMassUnit
{
    Millimeter,
    Centimeter,
    Meter,
    Inch,
    Foot
}

internal partial class Module1
{
    private static readonly string[] sMassLengthUnits = { "mm", "cm", "m", "in", "ft" };
    private static readonly double[] sMassLengthFactors = { 1000.0, 100.0, 1.0, 1.0 / 0.0254, 1.0 / 0.3048 };
    private static readonly string[] sMassMassUnits = { "g", "g", "kg", "lb", "lb" };
    private static readonly double[] sMassMassFactors = { 1000.0, 1000.0, 1.0, 1.0 / 0.45359237, 1.0 / 0.45359237 };

    internal static unsafe bool EMass_Doc_HasMassProperties(EDocument* doc) => Doc(doc).Model.MassProperties != null;

    /// <summary>The engine computes the model's mass properties.</summary>
    internal static unsafe void EMass_Doc_Compute(EDocument* doc)
    {
        MassPropertiesModel model = Doc(doc).Model.MassProperties;
        Doc(doc).MassPropertiesComputed = model == null ? null : new MassPropertiesModel
        {
            Mass = model.Mass,
            Volume = model.Volume,
            SurfaceArea = model.SurfaceArea,
            Density = model.Density,
            CenterOfMass = (double[])model.CenterOfMass.Clone(),
            MomentsOfInertia = (double[])model.MomentsOfInertia.Clone(),
            LengthUnit = model.LengthUnit,
            DecimalPlaces = model.DecimalPlaces
        };
    }

    /// <summary>The document's length unit (an EMassUnit), or -1 when it names none.</summary>
    internal static unsafe int EMass_Doc_GetLengthUnit(EDocument* doc) => Array.IndexOf(sMassLengthUnits, (Doc(doc).Model.MassProperties ?? new MassPropertiesModel()).LengthUnit);

    internal static unsafe int EMass_Doc_GetDecimalPlaces(EDocument* doc) => (Doc(doc).Model.MassProperties ?? new MassPropertiesModel()).DecimalPlaces;

    /// <summary>
    /// Writes into result the computed mass property (an EMassProperty) in the unit (an EMassUnit),
    /// as "value unit" with the document's decimal places; empty before the engine computed the
    /// mass properties, or when the property or the unit is none.
    /// </summary>
    internal static unsafe void EMass_Doc_GetMassProperty(EDocument* doc, EString* result, int massprop, int unit)
    {
        MassPropertiesModel values = Doc(doc).MassPropertiesComputed;
        if (values == null || unit < 0 || unit >= sMassLengthUnits.Length || massprop < 0 || massprop > (int)EMassProperty.MomentOfInertiaZ)
        {
            Engine.SetString(result, "");
            return;
        }
        double l = sMassLengthFactors[unit], m = sMassMassFactors[unit];
        string lu = sMassLengthUnits[unit], mu = sMassMassUnits[unit];
        (double value, string name) = (EMassProperty)massprop switch
        {
            EMassProperty.Mass => (values.Mass * m, mu),
            EMassProperty.Volume => (values.Volume * l * l * l, lu + "^3"),
            EMassProperty.SurfaceArea => (values.SurfaceArea * l * l, lu + "^2"),
            EMassProperty.Density => (values.Density * m / (l * l * l), mu + "/" + lu + "^3"),
            EMassProperty.CenterOfMassX => (values.CenterOfMass[0] * l, lu),
            EMassProperty.CenterOfMassY => (values.CenterOfMass[1] * l, lu),
            EMassProperty.CenterOfMassZ => (values.CenterOfMass[2] * l, lu),
            EMassProperty.MomentOfInertiaX => (values.MomentsOfInertia[0] * m * l * l, mu + "*" + lu + "^2"),
            EMassProperty.MomentOfInertiaY => (values.MomentsOfInertia[1] * m * l * l, mu + "*" + lu + "^2"),
            _ => (values.MomentsOfInertia[2] * m * l * l, mu + "*" + lu + "^2")
        };
        Engine.SetString(result, value.ToString("F" + Math.Max(0, values.DecimalPlaces), CultureInfo.InvariantCulture) + " " + name);
    }
}

// ---------------------------------------------------------------------------------------------
// File properties
// ---------------------------------------------------------------------------------------------

/// <summary>A property of a file: its name and its value.</summary>
internal class FilePropertyEntry
{
    public string Name { get; set; } = "";
    public string Value { get; set; } = "";
}

/// <summary>
/// The properties of a model's file: its custom properties, the properties specific to each of
/// its configurations (by configuration name), and the files it references.
/// </summary>
internal class FilePropertiesModel
{
    public List<FilePropertyEntry> Custom { get; set; } = new List<FilePropertyEntry>();
    public Dictionary<string, List<FilePropertyEntry>> Configurations { get; set; } = new Dictionary<string, List<FilePropertyEntry>>();
    public List<string> References { get; set; } = new List<string>();
}

internal partial class Model
{
    /// <summary>The properties of the model's file, or null when it has none.</summary>
    public FilePropertiesModel FileProperties { get; set; }
}

/// <summary>Properties read from a file, with the native strings handed out for them.</summary>
internal unsafe class FilePropertiesState
{
    public FilePropertiesModel Read;
    public readonly List<IntPtr> Strings = new List<IntPtr>();

    /// <summary>
    /// Reads the properties of the named model file, or of the document's own model when no name
    /// is given; a file that cannot be read has none.
    /// </summary>
    public void ReadFrom(EDocument* doc, EString* fileName)
    {
        Clear();
        string path = Module1.ConvertNativeString(fileName);
        if (path.Length == 0)
        {
            Read = Module1.Doc(doc).Model.FileProperties;
            return;
        }
        try
        {
            Read = Model.Load(path).FileProperties;
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException || e is ArgumentException || e is NotSupportedException)
        {
            Read = null;
        }
    }

    /// <summary>A native string that lives until the properties are read again or reset.</summary>
    public EString* String(string text)
    {
        EString* str = Engine.NewString(text);
        Strings.Add((IntPtr)str);
        return str;
    }

    public void Clear()
    {
        Read = null;
        foreach (IntPtr str in Strings)
        {
            Engine.ReleaseString((EString*)str);
            NativeMemory.Free((void*)str);
        }
        Strings.Clear();
    }

    public static FilePropertiesState Of(IntPtr handle) => (FilePropertiesState)GCHandle.FromIntPtr(handle).Target;

    public static IntPtr Make() => GCHandle.ToIntPtr(GCHandle.Alloc(new FilePropertiesState()));

    public static void Free(IntPtr handle)
    {
        if (handle == IntPtr.Zero)
            return;
        Of(handle).Clear();
        GCHandle.FromIntPtr(handle).Free();
    }
}

namespace ETModelViewOwn
{
    /// <summary>
    /// The custom properties and file references of a file. A 120-byte block whose first 8 bytes
    /// hold a handle to its state.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 120)]
    public unsafe partial struct CustomProperties
    {
        private IntPtr mState;

        private FilePropertiesState State => FilePropertiesState.Of(mState);

        internal void Construct()
        {
            new Span<byte>(Engine.Self(ref this), 120).Clear();
            mState = FilePropertiesState.Make();
        }

        internal void ReadProperties(EDocument* doc, EString* fileName) => State.ReadFrom(doc, fileName);

        internal bool HasPropertyElements() => State.Read != null && State.Read.Custom.Count > 0;

        internal bool HasFileReferences() => State.Read != null && State.Read.References.Count > 0;

        internal int GetPropertyCount() => State.Read == null ? 0 : State.Read.Custom.Count;

        internal EString* GetPropertyName(int index) => State.String(State.Read.Custom[index].Name);

        internal EString* GetPropertyValue(int index) => State.String(State.Read.Custom[index].Value);

        internal void Reset()
        {
            FilePropertiesState.Free(mState);
            mState = IntPtr.Zero;
        }
    }

    /// <summary>
    /// The properties of a file specific to each of its configurations. A 40-byte block whose
    /// first 8 bytes hold a handle to its state.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    public unsafe partial struct ConfigSpecificProperty
    {
        private IntPtr mState;

        private FilePropertiesState State => FilePropertiesState.Of(mState);

        internal void Construct()
        {
            new Span<byte>(Engine.Self(ref this), 40).Clear();
            mState = FilePropertiesState.Make();
        }

        internal void ReadProperties(EDocument* doc, EString* fileName) => State.ReadFrom(doc, fileName);

        internal bool HasPropertyElements()
        {
            if (State.Read == null)
                return false;
            foreach (List<FilePropertyEntry> properties in State.Read.Configurations.Values)
                if (properties != null && properties.Count > 0)
                    return true;
            return false;
        }

        private List<FilePropertyEntry> Of(string configuration) => State.Read != null && configuration != null && State.Read.Configurations.TryGetValue(configuration, out List<FilePropertyEntry> properties) && properties != null ? properties : new List<FilePropertyEntry>();

        /// <summary>The number of properties of the configuration; 0 for a configuration it has not.</summary>
        internal int GetPropertyCount(string configuration) => Of(configuration).Count;

        internal EString* GetPropertyName(string configuration, int index) => State.String(Of(configuration)[index].Name);

        internal EString* GetPropertyValue(string configuration, int index) => State.String(Of(configuration)[index].Value);

        internal void Reset()
        {
            FilePropertiesState.Free(mState);
            mState = IntPtr.Zero;
        }
    }
}

internal partial class Module1
{
    /// <summary>Builds an empty native string in the given 88-byte block.</summary>
    internal static unsafe EString* EString_Construct(EString* block)
    {
        new Span<byte>(block, 88).Clear();
        return block;
    }

    /// <summary>Sets the text of a native string.</summary>
    internal static unsafe void EString_Assign(EString* str, string text) => Engine.SetString(str, text);

    internal static unsafe CustomProperties* CustomProperties_Construct(CustomProperties* block)
    {
        block->Construct();
        return block;
    }

    internal static unsafe ConfigSpecificProperty* ConfigSpecificProperty_Construct(ConfigSpecificProperty* block)
    {
        block->Construct();
        return block;
    }
}
