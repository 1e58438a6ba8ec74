// Stand-in for the native viewer engine, which holds the state the wrapper reads and writes and
// draws nothing: the layers of a document (names, visibility, reading and showing them) and its
// tables (names, visibility, primary keys and the table selection).
using System;
using System.Collections.Generic;
using System.Linq;
using StlInternals;

/// <summary>A layer of the model: its name and whether it is shown.</summary>
internal class LayerState
{
    public string Name { get; set; } = "";
    public bool Visible { get; set; } = true;

    /// <summary>The native copy of the name that the engine hands out (not in the file).</summary>
    internal IntPtr NativeName;
}

/// <summary>A table of the model: its name, whether it is shown, and its database key.</summary>
internal class TableState
{
    public string Name { get; set; } = "";
    public bool Visible { get; set; } = true;
    public long PrimaryKey { get; set; }

    /// <summary>The native copy of the name that the engine hands out (not in the file).</summary>
    internal IntPtr NativeName;
}

internal partial class Model
{
    /// <summary>The model's layers, in the engine's order.</summary>
    public List<LayerState> Layers { get; set; } = new List<LayerState>();

    /// <summary>The model's tables, in the engine's order.</summary>
    public List<TableState> Tables { get; set; } = new List<TableState>();
}

internal partial class DocState
{
    /// <summary>How often the layers were read, and the arguments the last showing of them had.</summary>
    public int LayerReads;
    public List<(int, int)> LayerDisplays = new List<(int, int)>();

    /// <summary>The selected tables, in the order they were selected.</summary>
    public List<TableState> TableSelection = new List<TableState>();
}

namespace EModelViewOwn
{
    public partial struct EScnTable
    {
        private unsafe TableState State => Engine.Of<TableState>(Engine.Self(ref this));

        public bool IsVisible() => State.Visible;

        public void SetVisibility(bool visible) => State.Visible = visible;

        /// <summary>The table's name, as a native string the table keeps.</summary>
        internal unsafe EString* GetName() => Drawings.Text(ref State.NativeName, State.Name);
    }

    public partial struct EScnSegment
    {
        /// <summary>The database entity of the segment: the segment's own object.</summary>
        public unsafe EDbEntity* GetDbEntity() => (EDbEntity*)Engine.Self(ref this);
    }
}

public partial struct EDbEntity
{
    /// <summary>The entity's primary key in the model's database.</summary>
    public unsafe long GetPK() => Engine.Of<TableState>(Engine.Self(ref this)).PrimaryKey;
}

internal partial class Module1
{
    // Layers. The layer container is a part of the document the wrapper names no type for.
    internal static unsafe EDocument* EDocument_GetLayerContainer(EDocument* doc) => doc;

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasLayers(EDocument* layers) => Doc(layers).Model.Layers.Count > 0;

    /// <summary>Reads the model's layers.</summary>
    internal static unsafe void ReadLayers(EDocument* layers) => Doc(layers).LayerReads++;

    /// <summary>Shows the layers read; the engine keeps the two arguments it was given.</summary>
    internal static unsafe void DisplayLayers(EDocument* layers, int first, int second) => Doc(layers).LayerDisplays.Add((first, second));

    /// <summary>Fills the vector with the layers of the document, in the model's order.</summary>
    internal static unsafe LayerVector* GetLayers(EDocument* layers, LayerVector* result)
    {
        Engine.FillVector(result, Doc(layers).Model.Layers.Select(layer => (IntPtr)Engine.Get<EScnLayer>(layer)).ToList());
        return result;
    }

    internal static unsafe bool EScnLayer_GetVisibility(EScnLayer* layer) => Engine.Of<LayerState>(layer).Visible;

    internal static unsafe void EScnLayer_SetVisibility(EScnLayer* layer, bool visible) => Engine.Of<LayerState>(layer).Visible = visible;

    /// <summary>The layer's name, as a native string the layer keeps.</summary>
    internal static unsafe EString* EScnLayer_GetName(EScnLayer* layer)
    {
        LayerState state = Engine.Of<LayerState>(layer);
        return Drawings.Text(ref state.NativeName, state.Name);
    }

    /// <summary>Renames the layer; a null name is an empty one.</summary>
    internal static unsafe void EScnLayer_SetName(EScnLayer* layer, char* name) => Engine.Of<LayerState>(layer).Name = name == null ? "" : new string(name);

    // Tables. The table container and the database the lookup uses are parts of the document the
    // wrapper names no type for.
    internal static unsafe EDocument* EDocument_GetTableContainer(EDocument* doc) => doc;

    internal static unsafe EDocument* hxp(EDocument* doc) => doc;

    internal static unsafe EDocument* GetDatabase(EDocument* doc) => doc;

    /// <summary>The table whose primary key is the ID, or null when the document has none.</summary>
    internal static unsafe EScnTable* FindTableByID(EDocument* tables, long ID, EDocument* database)
    {
        TableState table = Doc(tables).Model.Tables.FirstOrDefault(t => t.PrimaryKey == ID);
        return table == null ? null : Engine.Get<EScnTable>(table);
    }

    internal static unsafe int GetTableCount(EDocument* tables) => Doc(tables).Model.Tables.Count;

    internal static unsafe EScnTable* GetTableAt(EDocument* tables, int index) => Engine.Get<EScnTable>(Doc(tables).Model.Tables[index]);

    internal static unsafe int GetSelectedTableCount(EDocument* tables) => Doc(tables).TableSelection.Count;

    internal static unsafe EScnTable* GetSelectedTableAt(EDocument* tables, int index) => Engine.Get<EScnTable>(Doc(tables).TableSelection[index]);

    /// <summary>
    /// Makes the given tables the selection. The tables that left it are reported with the
    /// SelectionRemoved event, those that joined it with SelectionAdded, each by their IDs.
    /// </summary>
    internal static unsafe void SetSelectedTables(EDocument* tables, EScnTable** selection, int count)
    {
        DocState doc = Doc(tables);
        List<TableState> selected = new List<TableState>();
        for (int i = 0; i < count; i++)
        {
            TableState table = Engine.Of<TableState>(selection[i]);
            if (table != null && !selected.Contains(table))
                selected.Add(table);
        }
        List<long> removed = doc.TableSelection.Where(t => !selected.Contains(t)).Select(t => t.PrimaryKey).ToList();
        List<long> added = selected.Where(t => !doc.TableSelection.Contains(t)).Select(t => t.PrimaryKey).ToList();
        doc.TableSelection = selected;
        if (removed.Count > 0)
            Engine.Raise<Edw_TableMgr>(tables, "SelectionRemoved", removed);
        if (added.Count > 0)
            Engine.Raise<Edw_TableMgr>(tables, "SelectionAdded", added);
    }
}
