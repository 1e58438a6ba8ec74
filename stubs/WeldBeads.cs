// Stand-in for the native viewer engine, which holds the state the wrapper reads and writes and
// draws nothing: the weld beads of a document (names and visibility).
using System.Collections.Generic;

/// <summary>A weld bead of the model: its name and whether it is shown.</summary>
internal class WeldBeadState
{
    public string Name { get; set; } = "";
    public bool Visible { get; set; } = true;

    // Live only: the document of the weld bead.
    internal DocState Doc;
}

internal partial class Model
{
    /// <summary>The model's weld beads, in the engine's order.</summary>
    public List<WeldBeadState> WeldBeads { get; set; } = new List<WeldBeadState>();
}

internal partial class Module1
{
    internal static unsafe int GetWeldBeadCount(EDocument* doc) => Doc(doc).Model.WeldBeads.Count;

    internal static unsafe EScnWeldBead* GetWeldBeadAt(EDocument* doc, int index)
    {
        WeldBeadState weldBead = Doc(doc).Model.WeldBeads[index];
        weldBead.Doc = Doc(doc);
        return Engine.Get<EScnWeldBead>(weldBead);
    }

    internal static unsafe bool EScnWeldBead_GetVisibility(EScnWeldBead* weldBead) => Engine.Of<WeldBeadState>(weldBead).Visible;

    /// <summary>
    /// Shows or hides the weld bead; a change is reported with the EDWWeldBeadsVisibilityChanged
    /// event, whose argument is the weld bead's ID.
    /// </summary>
    internal static unsafe void EScnWeldBead_SetVisibility(EScnWeldBead* weldBead, bool visible)
    {
        WeldBeadState state = Engine.Of<WeldBeadState>(weldBead);
        if (state.Visible == visible)
            return;
        state.Visible = visible;
        Engine.Raise(state.Doc.Self, "EDWWeldBeadsVisibilityChanged", (long)weldBead);
    }
}
