// Stand-in for the native viewer engine, which holds the state the wrapper reads and writes and
// draws nothing: documents. Opening a model file reads a plain JSON description of what the engine
// would hold after opening a real model (Model); saving writes the same format back.
using System;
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

/// <summary>A document: its model and what the engine keeps about it.</summary>
internal unsafe partial class DocState
{
    public Model Model = new Model();
}

internal static unsafe partial class NativeMethods
{
    /// <summary>A new, empty document of the application.</summary>
    internal static EDocument* EmodelApplication_CreateNewDocument(EApplication* app) => Engine.New<EDocument>(new DocState());
}

internal partial class Module1
{
    internal static unsafe DocState Doc(EDocument* doc) => Engine.Of<DocState>(doc);

    // The document's model and its scene are parts of the document that the wrapper names no type
    // for; the engine answers for them through the document itself.
    internal static unsafe EDocument* hxr(EDocument* doc) => doc;

    internal static unsafe EDocument* hss(EDocument* doc) => doc;
}
