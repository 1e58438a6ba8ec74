// Stand-in for the native viewer engine, which holds the state the wrapper reads and writes and
// draws nothing: the document's 3D views and which of them is shown.
using System.Collections.Generic;

internal partial class Model
{
    /// <summary>The names of the model's 3D views.</summary>
    public List<string> Views3D { get; set; } = new List<string>();
}

internal partial class DocState
{
    /// <summary>The index of the 3D view shown, or -1.</summary>
    public int Current3DView = -1;
}

internal partial class Module1
{
    internal static unsafe int Get3DViewCount(EDocument* doc) => Doc(doc).Model.Views3D.Count;

    internal static unsafe string Get3DViewName(EDocument* doc, int index) => Doc(doc).Model.Views3D[index];

    /// <summary>Shows the 3D view of that index; -1 (or any index that is no view) shows none.</summary>
    internal static unsafe void Set3DView(EDocument* doc, int index) => Doc(doc).Current3DView = index >= 0 && index < Get3DViewCount(doc) ? index : -1;
}
