// Stand-in for the native viewer engine, which holds the state the wrapper reads and writes and
// draws nothing: documents. Opening a model file reads a plain JSON description of what the engine
// would hold after opening a real model (Model); saving writes the same format back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

/// <summary>
/// A model file: what the engine holds for an opened model. Each part of the engine adds the
/// fields it reads.
/// </summary>
internal partial class Model
{
    /// <summary>"part", "assembly" or "drawing".</summary>
    public string Kind { get; set; } = "";

    internal static readonly JsonSerializerOptions Json = new JsonSerializerOptions
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        PropertyNameCaseInsensitive = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        WriteIndented = true
    };

    /// <summary>Reads a model file; throws when it is missing or not a model.</summary>
    internal static Model Load(string path) => JsonSerializer.Deserialize<Model>(File.ReadAllText(path), Json) ?? throw new InvalidDataException("Not a model file: " + path);

    internal void Save(string path) => File.WriteAllText(path, JsonSerializer.Serialize(this, Json));
}

internal partial class Model
{
    /// <summary>An attachment number of the model (0 when none).</summary>
    public int AttachmentId { get; set; }

    /// <summary>The kind of third-party data the model holds (0 when none).</summary>
    public int ThirdPartyDataType { get; set; }

    /// <summary>The factor from the model's units to those of HE files.</summary>
    public float UnitConversionFactor { get; set; } = 1.0f;

    /// <summary>Whether the 2D model of the annotations is shown.</summary>
    public bool Model2DVisible { get; set; }

    /// <summary>The model's named views.</summary>
    public List<string> NamedViews { get; set; } = new List<string>();
}

/// <summary>A document: its model and what the engine keeps about it.</summary>
internal unsafe partial class DocState
{
    public Model Model = new Model();
    public string FileBeingOpened = "", DiscPath = "", LastError = "";
    public bool OpenedReadOnly, Locked, Temp, ShowAll3dViews, NewUILoaded;
}

internal static unsafe partial class NativeMethods
{
    /// <summary>A new, empty document of the application.</summary>
    internal static EDocument* EmodelApplication_CreateNewDocument(EApplication* app) => Engine.New<EDocument>(new DocState { Path = "" });
}

internal partial class Module1
{
    internal static unsafe DocState Doc(EDocument* doc) => Engine.Of<DocState>(doc);

    // The document's model and its scene are parts of the document that the wrapper names no type
    // for; the engine answers for them through the document itself.
    internal static unsafe EDocument* EDocument_GetModel(EDocument* doc) => doc;

    internal static unsafe EDocument* EDocument_GetScene(EDocument* doc) => doc;

    /// <summary>
    /// Opens a model file: 0 on success, 1 when the file is missing, 2 when it is no model file;
    /// the reason is kept for EDocument_GetLastError. A status line names the file while it opens,
    /// and the document reports when it has loaded.
    /// </summary>
    internal static unsafe int EDocument_LoadFromFile(EDocument* doc, string path, string swmatpath)
    {
        DocState state = Doc(doc);
        state.FileBeingOpened = path;
        Engine.Raise(doc, "DocStatus", "Opening " + path);
        try
        {
            state.Model = Model.Load(path);
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException || e is InvalidDataException || e is ArgumentException)
        {
            state.LastError = e.Message;
            return e is FileNotFoundException || e is DirectoryNotFoundException || e is ArgumentException ? 1 : 2;
        }
        state.Path = path;
        state.DiscPath = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path));
        state.Locked = (File.GetAttributes(path) & FileAttributes.ReadOnly) != 0;
        state.LastError = "";
        Engine.Raise(doc, "DocFileLoadFinished");
        return 0;
    }

    internal static unsafe string EDocument_GetLastError(EDocument* doc) => Doc(doc).LastError;

    internal static unsafe void EDocument_CreateNewEmptyModel(EDocument* doc, string path)
    {
        Doc(doc).Model = new Model();
        Doc(doc).Path = path;
    }

    /// <summary>Writes the model to the path, raising the save events and a status line; false when it cannot.</summary>
    internal static unsafe bool EDocument_Save(EDocument* doc, string path)
    {
        Engine.Raise(doc, "EDWDocFileSaveStarted");
        Engine.Raise(doc, "DocStatus", "Saving " + path);
        bool saved = EDocument_WriteFile(doc, path);
        Engine.Raise(doc, "EDWDocFileSaveFinished");
        if (saved)
            Doc(doc).MarkSaved(doc);
        return saved;
    }

    /// <summary>Writes the model to the path; false, with the reason kept, when it cannot.</summary>
    internal static unsafe bool EDocument_WriteFile(EDocument* doc, string path)
    {
        try
        {
            Doc(doc).Model.Save(path);
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
        {
            Doc(doc).LastError = e.Message;
            return false;
        }
        return true;
    }

    internal static unsafe string EDocument_GetFilenameAndPath(EDocument* doc) => Doc(doc).Path;

    internal static unsafe void EDocument_SetFilenameAndPath(EDocument* doc, string path) => Doc(doc).Path = path;

    internal static unsafe string EDocument_GetFileBeingOpened(EDocument* doc) => Doc(doc).FileBeingOpened;

    internal static unsafe void EDocument_SetFileBeingOpened(EDocument* doc, string path) => Doc(doc).FileBeingOpened = path;

    internal static unsafe string EDocument_GetFileDiscPath(EDocument* doc) => Doc(doc).DiscPath;

    internal static unsafe void EDocument_SetFileDiscPath(EDocument* doc, string path) => Doc(doc).DiscPath = path;

    internal static unsafe bool EDocument_IsLocked(EDocument* doc) => Doc(doc).Locked;

    internal static unsafe bool EDocument_GetOpenedReadOnly(EDocument* doc) => Doc(doc).OpenedReadOnly;

    internal static unsafe void EDocument_SetOpenedReadOnly(EDocument* doc, bool readOnly) => Doc(doc).OpenedReadOnly = readOnly;

    internal static unsafe bool EDocument_IsTempFile(EDocument* doc) => Doc(doc).Temp;

    internal static unsafe void EDocument_SetTempFile(EDocument* doc, bool temp) => Doc(doc).Temp = temp;

    internal static unsafe void EDocument_SetMarkupMode(EDocument* doc, bool markup) => Doc(doc).MarkupMode = markup;

    /// <summary>A part or an assembly can be exported as STL; a drawing cannot.</summary>
    internal static unsafe bool EDocument_IsExportSTLOkay(EDocument* doc) => EDocument_IsPart(doc) || EDocument_IsAssembly(doc);

    internal static unsafe int EDocument_GetThirdPartyDataType(EDocument* doc) => Doc(doc).Model.ThirdPartyDataType;

    /// <summary>The document's view, made with the document's first view if none was made.</summary>
    internal static unsafe EView* EDocument_GetActiveView(EDocument* doc) => Doc(doc).ActiveView != null ? Doc(doc).ActiveView : EDocument_CreateView(doc);

    /// <summary>A new view of the document, which becomes its active view.</summary>
    internal static unsafe EView* EDocument_CreateView(EDocument* doc) => Doc(doc).ActiveView = Views.NewView(doc);

    internal static unsafe void EDocument_DestroyView(EDocument* doc, EView* view)
    {
        if (Doc(doc).ActiveView == view)
            Doc(doc).ActiveView = null;
        Views.DestroyView(view);
    }

    internal static unsafe void EDocument_Destroy(EDocument* doc)
    {
        if (Doc(doc).ActiveView != null)
            EDocument_DestroyView(doc, Doc(doc).ActiveView);
        Engine.Free(doc);
    }

    // The kind of the model.
    internal static unsafe bool EDocument_IsAssembly(EDocument* doc) => Doc(doc).Model.Kind == "assembly";

    internal static unsafe bool EDocument_IsPart(EDocument* doc) => Doc(doc).Model.Kind == "part";

    internal static unsafe bool EDocument_IsDrawing(EDocument* doc) => Doc(doc).Model.Kind == "drawing";

    internal static unsafe int EDocument_AttachmentId(EDocument* doc) => Doc(doc).Model.AttachmentId;

    internal static unsafe void EDocument_AttachmentId(EDocument* doc, int value) => Doc(doc).Model.AttachmentId = value;

    internal static unsafe float EDocument_GetUnitConversionFactor(EDocument* doc) => Doc(doc).Model.UnitConversionFactor;

    // The scene.
    internal static unsafe bool EDocument_Has3dViews(EDocument* doc) => Doc(doc).Model.Views3D.Count > 0;

    internal static unsafe bool EDocument_HasNamedViews(EDocument* doc) => Doc(doc).Model.NamedViews.Count > 0;

    internal static unsafe bool EDocument_GetShowAll3dViews(EDocument* doc) => Doc(doc).ShowAll3dViews;

    internal static unsafe void EDocument_SetShowAll3dViews(EDocument* doc, bool value) => Doc(doc).ShowAll3dViews = value;

    internal static unsafe void EDocument_SetOnceNewUILoaded(EDocument* doc, bool value) => Doc(doc).NewUILoaded = value;

    internal static unsafe bool EDocument_HasAnnotations(EDocument* doc) => Doc(doc).Model.AnnotationViews.Count > 0;

    /// <summary>Shaded, with or without edges (display styles 1 and 2).</summary>
    internal static unsafe bool EDocument_IsShading(EDocument* doc) => Doc(doc).Model.RenderMode <= 2;

    internal static unsafe bool EDocument_Is2DModelVisible(EDocument* doc) => Doc(doc).Model.Model2DVisible;

    /// <summary>A face is selected in the document's view, so its normal is known.</summary>
    internal static unsafe bool EDocument_HasSelectedNormal(EDocument* doc) => Doc(doc).ActiveView != null && Engine.Of<ViewState>(Doc(doc).ActiveView).SelectedFaces.Count > 0;

    /// <summary>Components can be moved in an assembly that has a position manager.</summary>
    internal static unsafe bool EDocument_IsMoveComponentAvailable(EDocument* doc) => EDocument_IsAssembly(doc) && EDocument_GetComponentPositionMgr(doc) != null;
}
