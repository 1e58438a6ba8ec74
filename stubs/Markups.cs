// Stand-in for the native viewer engine, which holds the state the wrapper reads and writes and
// draws nothing: the document's markups and comments (their tree, owners, texts and dates), the
// current reviewer, the markup tools, markup files, stamps, and the measure selector's filters.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json;

/// <summary>
/// A markup or comment. A reply names the markup it answers by ParentKey; a markup that answers
/// none has ParentKey 0.
/// </summary>
internal class MarkupState
{
    public long Key { get; set; }
    public long ParentKey { get; set; }
    public long CommentNumber { get; set; }
    public string Owner { get; set; } = "";
    public string Title { get; set; } = "";
    public string Description { get; set; } = "";
    public string DateTime { get; set; } = "";

    /// <summary>The document that holds the markup (not part of the file).</summary>
    internal DocState Doc;
}

internal partial class Model
{
    /// <summary>The markups and comments, replies included.</summary>
    public List<MarkupState> Markups { get; set; } = new List<MarkupState>();

    /// <summary>The reviewer now making markups: the owner of the markups made from here.</summary>
    public string MarkupReviewer { get; set; } = "";

    /// <summary>Whether the model lets markups be made.</summary>
    public bool MarkupsAllowed { get; set; } = true;
}

/// <summary>A markup file: the markups and comments, and the reviewer, as the model file holds them.</summary>
internal class MarkupFile
{
    public List<MarkupState> Markups { get; set; } = new List<MarkupState>();
    public string MarkupReviewer { get; set; }
}

internal partial class DocState
{
    /// <summary>Whether the document is in markup mode (the drawing tools work only then).</summary>
    public bool MarkupMode;

    /// <summary>The ID of the selected markup, or 0.</summary>
    public long MarkupSelected;

    /// <summary>The markup drawing tool started last ("Cloud", "Line", ...), or "".</summary>
    public string MarkupActiveTool = "";

    /// <summary>The key of the markup whose title is being edited, or 0.</summary>
    public long MarkupRenaming;

    public int MarkupOptionsShown;

    /// <summary>The units of the dimension markups (length, then angle).</summary>
    public int MarkupUnitType, MarkupAngleUnitType;

    /// <summary>What the dimension markups may pick: point, edge, face, hole.</summary>
    public bool[] MarkupFilters = { true, true, true, true };

    /// <summary>The markup file the markups were last read from or written to, or null.</summary>
    public string MarkupFilePath;

    /// <summary>The stamp images placed, in order.</summary>
    public readonly List<string> MarkupStamps = new List<string>();
}

internal static unsafe class Markups
{
    /// <summary>The one address of a markup of the document.</summary>
    internal static EMrk_Markup* Address(DocState doc, MarkupState markup)
    {
        markup.Doc = doc;
        return Engine.Get<EMrk_Markup>(markup);
    }

    internal static MarkupState Of(EMrk_Markup* markup) => Engine.Of<MarkupState>(markup);

    internal static MarkupState Find(DocState doc, long key) => key == 0L ? null : doc.Model.Markups.Find(m => m.Key == key);

    /// <summary>The selected markup, if it is one of the document's.</summary>
    internal static MarkupState Selected(DocState doc)
    {
        MarkupState markup = Engine.Of<MarkupState>((void*)doc.MarkupSelected);
        return markup != null && doc.Model.Markups.Contains(markup) ? markup : null;
    }

    internal static void Select(DocState doc, long id)
    {
        if (doc.MarkupSelected == id)
            return;
        doc.MarkupSelected = id;
        Engine.Raise<Edw_MarkupMgr>(doc.Self, "EDWSelectionChanged");
    }

    /// <summary>A new markup of the current reviewer, answering parentKey (0 for none).</summary>
    internal static MarkupState Add(DocState doc, long parentKey)
    {
        List<MarkupState> markups = doc.Model.Markups;
        MarkupState markup = new MarkupState
        {
            Key = markups.Count == 0 ? 1L : markups.Max(m => m.Key) + 1L,
            ParentKey = parentKey,
            CommentNumber = markups.Count == 0 ? 1L : markups.Max(m => m.CommentNumber) + 1L,
            Owner = doc.Model.MarkupReviewer ?? "",
            DateTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
            Doc = doc
        };
        markups.Add(markup);
        Engine.Raise(doc.Self, "EDWDeleteComment");
        return markup;
    }

    /// <summary>Removes the markup and every reply under it.</summary>
    internal static void Remove(DocState doc, MarkupState markup)
    {
        foreach (MarkupState reply in doc.Model.Markups.FindAll(m => m.ParentKey == markup.Key))
            Remove(doc, reply);
        doc.Model.Markups.Remove(markup);
    }

    /// <summary>Fills an STL vector with the addresses of the markups.</summary>
    internal static void Fill(void* vector, DocState doc, IEnumerable<MarkupState> markups) => Engine.FillVector(vector, markups.Select(m => (IntPtr)Address(doc, m)).ToList());

    /// <summary>Starts a markup drawing tool; it starts only in markup mode, where markups are allowed.</summary>
    internal static void StartTool(EDocument* mgr, string tool)
    {
        DocState doc = Module1.Doc(mgr);
        if (doc.Model.MarkupsAllowed && doc.MarkupMode)
            doc.MarkupActiveTool = tool;
    }

    /// <summary>Writes the document's markups and reviewer to a markup file.</summary>
    internal static void Save(DocState doc, string path)
    {
        MarkupFile file = new MarkupFile { Markups = doc.Model.Markups, MarkupReviewer = doc.Model.MarkupReviewer };
        File.WriteAllText(path, JsonSerializer.Serialize(file, Model.Json));
        doc.MarkupFilePath = path;
    }

    /// <summary>
    /// Reads a markup file: its markups replace those of the same key and join the others, and its
    /// reviewer, if it names one, becomes the current one. A file that is missing or is no markup
    /// file changes nothing and returns false.
    /// </summary>
    internal static bool Load(DocState doc, string path)
    {
        MarkupFile file;
        try
        {
            file = JsonSerializer.Deserialize<MarkupFile>(File.ReadAllText(path), Model.Json);
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException || e is ArgumentException || e is NotSupportedException)
        {
            return false;
        }
        if (file == null)
            return false;
        foreach (MarkupState read in file.Markups ?? new List<MarkupState>())
        {
            MarkupState markup = Find(doc, read.Key);
            if (markup == null)
            {
                read.Doc = doc;
                doc.Model.Markups.Add(read);
                continue;
            }
            markup.ParentKey = read.ParentKey;
            markup.CommentNumber = read.CommentNumber;
            markup.Owner = read.Owner;
            markup.Title = read.Title;
            markup.Description = read.Description;
            markup.DateTime = read.DateTime;
        }
        if (!string.IsNullOrEmpty(file.MarkupReviewer))
            doc.Model.MarkupReviewer = file.MarkupReviewer;
        doc.MarkupFilePath = path;
        return true;
    }
}

internal partial class Module1
{
    // The markup and stamp managers are parts of the document that the wrapper names no type for;
    // the engine answers for them through the document itself.
    internal static unsafe EDocument* GetMarkupMgr(EDocument* doc) => doc;

    internal static unsafe EDocument* GetStampMgr(EDocument* doc) => doc;

    /// <summary>
    /// The markup of the document with that key, at its one address; a key that names none gives
    /// an empty markup of that key, outside the document. The block given is not used.
    /// </summary>
    internal static unsafe EMrk_Markup* ConstructMarkup(EMrk_Markup* ptr, EDocument* doc, long key)
    {
        DocState state = Doc(doc);
        MarkupState markup = Markups.Find(state, key);
        if (markup != null)
            return Markups.Address(state, markup);
        return Engine.New<EMrk_Markup>(new MarkupState { Key = key, Doc = state });
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MarkupMgr_IsAllowed(EDocument* mgr) => Doc(mgr).Model.MarkupsAllowed;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MarkupMgr_HasMarkups(EDocument* mgr) => Doc(mgr).Model.Markups.Count > 0;

    internal static unsafe void MarkupMgr_GetRootMarkups(EDocument* mgr, StlInternals.MarkupVector* markups)
    {
        DocState doc = Doc(mgr);
        Markups.Fill(markups, doc, doc.Model.Markups.Where(m => Markups.Find(doc, m.ParentKey) == null));
    }

    /// <summary>Fills a vector of EStrings with the owners of the markups, each once, in order.</summary>
    internal static unsafe void MarkupMgr_GetReviewers(EDocument* mgr, StlInternals.StringVector* names)
    {
        List<string> reviewers = Doc(mgr).Model.Markups.Select(m => m.Owner ?? "").Where(o => o.Length > 0).Distinct().ToList();
        long* v = (long*)names;
        byte* data = reviewers.Count == 0 ? null : (byte*)NativeMemory.AllocZeroed((nuint)(reviewers.Count * 88));
        for (int i = 0; i < reviewers.Count; i++)
            Engine.SetString((EString*)(data + i * 88), reviewers[i]);
        v[0] = (long)data;
        v[1] = v[2] = (long)(data + reviewers.Count * 88);
    }

    /// <summary>Destroys a vector of EStrings: each string's text, then the buffer.</summary>
    internal static unsafe void ClearStringNodes(StlInternals.StringVector* names)
    {
        long* v = (long*)names;
        for (long p = v[0]; p != v[1]; p += 88L)
            Engine.ReleaseString((EString*)p);
        FreeVector(v);
    }

    internal static unsafe long MarkupMgr_GetSelectedMarkup(EDocument* mgr) => Doc(mgr).MarkupSelected;

    internal static unsafe void MarkupMgr_SetSelectedMarkup(EDocument* mgr, long id) => Markups.Select(Doc(mgr), id);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MarkupMgr_HasValidSelection(EDocument* mgr) => Markups.Selected(Doc(mgr)) != null;

    /// <summary>Writes the markups to the document's markup file; with none yet, nothing is written.</summary>
    internal static unsafe void MarkupMgr_OnSaveMarkupFile(EDocument* mgr)
    {
        DocState doc = Doc(mgr);
        if (doc.MarkupFilePath != null)
            Markups.Save(doc, doc.MarkupFilePath);
    }

    internal static unsafe void MarkupMgr_OnSaveMarkup(EDocument* mgr, string reviewName) => Markups.Save(Doc(mgr), reviewName);

    /// <summary>
    /// Reads a markup file; once read, the document reports its markup file open and the markups
    /// changed. A file that cannot be read changes nothing and reports nothing.
    /// </summary>
    internal static unsafe void MarkupMgr_LoadMarkupFile(EDocument* mgr, string fileNameAndPath)
    {
        if (!Markups.Load(Doc(mgr), fileNameAndPath))
            return;
        Engine.Raise(mgr, "DocMarkupFileOpenDone");
        Engine.Raise(mgr, "EDWMarkUpRefreshUI");
    }

    internal static unsafe void MarkupMgr_OnDimension(EDocument* mgr) => Markups.StartTool(mgr, "Dimension");

    internal static unsafe void MarkupMgr_OnImage(EDocument* mgr) => Markups.StartTool(mgr, "Image");

    internal static unsafe void MarkupMgr_OnText(EDocument* mgr) => Markups.StartTool(mgr, "Text");

    internal static unsafe void MarkupMgr_OnTextLeader(EDocument* mgr) => Markups.StartTool(mgr, "TextLeader");

    internal static unsafe void MarkupMgr_OnCloudLeader(EDocument* mgr) => Markups.StartTool(mgr, "CloudLeader");

    internal static unsafe void MarkupMgr_OnCloudText(EDocument* mgr) => Markups.StartTool(mgr, "CloudText");

    internal static unsafe void MarkupMgr_OnCloud(EDocument* mgr) => Markups.StartTool(mgr, "Cloud");

    internal static unsafe void MarkupMgr_OnLine(EDocument* mgr) => Markups.StartTool(mgr, "Line");

    internal static unsafe void MarkupMgr_OnRectangle(EDocument* mgr) => Markups.StartTool(mgr, "Rectangle");

    internal static unsafe void MarkupMgr_OnCircle(EDocument* mgr) => Markups.StartTool(mgr, "Circle");

    internal static unsafe void MarkupMgr_OnArc(EDocument* mgr) => Markups.StartTool(mgr, "Arc");

    internal static unsafe void MarkupMgr_OnSpline(EDocument* mgr) => Markups.StartTool(mgr, "Spline");

    internal static unsafe void MarkupMgr_OnDrawInk(EDocument* mgr) => Markups.StartTool(mgr, "DrawInk");

    internal static unsafe void MarkupMgr_OnEraseInk(EDocument* mgr) => Markups.StartTool(mgr, "EraseInk");

    internal static unsafe void MarkupMgr_OnSelectInk(EDocument* mgr) => Markups.StartTool(mgr, "SelectInk");

    /// <summary>A new markup of the current reviewer, which becomes the selected one.</summary>
    internal static unsafe void MarkupMgr_OnNew(EDocument* mgr)
    {
        DocState doc = Doc(mgr);
        if (!doc.Model.MarkupsAllowed)
            return;
        MarkupState markup = Markups.Add(doc, 0L);
        Markups.Select(doc, (long)Markups.Address(doc, markup));
    }

    /// <summary>A reply of the current reviewer to the selected markup: its key, or -1 if none was made.</summary>
    internal static unsafe long MarkupMgr_OnReply(EDocument* mgr)
    {
        DocState doc = Doc(mgr);
        MarkupState selected = Markups.Selected(doc);
        if (!doc.Model.MarkupsAllowed || selected == null)
            return -1L;
        return Markups.Add(doc, selected.Key).Key;
    }

    /// <summary>Deletes the selected markup with its replies; nothing is selected after.</summary>
    internal static unsafe void MarkupMgr_OnDelete(EDocument* mgr)
    {
        DocState doc = Doc(mgr);
        MarkupState selected = Markups.Selected(doc);
        if (!doc.Model.MarkupsAllowed || selected == null)
            return;
        Markups.Remove(doc, selected);
        Engine.Raise(mgr, "EDWDeleteComment");
        Markups.Select(doc, 0L);
    }

    /// <summary>Starts editing the title of the selected markup.</summary>
    internal static unsafe void MarkupMgr_OnRename(EDocument* mgr)
    {
        DocState doc = Doc(mgr);
        MarkupState selected = Markups.Selected(doc);
        if (doc.Model.MarkupsAllowed && selected != null)
            doc.MarkupRenaming = selected.Key;
    }

    /// <summary>Opens the markup options dialog; the stand-in draws it nowhere and counts it.</summary>
    internal static unsafe void MarkupMgr_OnOptions(EDocument* mgr) => Doc(mgr).MarkupOptionsShown++;

    internal static unsafe void MarkupMgr_OnSwitchMarkUpUnits(EDocument* mgr, int unitType, int degType)
    {
        DocState doc = Doc(mgr);
        doc.MarkupUnitType = unitType;
        doc.MarkupAngleUnitType = degType;
        Engine.Raise(mgr, "EDWMarkUpRefreshUI");
    }

    /// <summary>Whether the markup of that key belongs to the current reviewer.</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MarkupMgr_IsThisMyComment(EDocument* mgr, long key)
    {
        DocState doc = Doc(mgr);
        MarkupState markup = Markups.Find(doc, key);
        return markup != null && markup.Owner == (doc.Model.MarkupReviewer ?? "");
    }

    internal static unsafe void MarkupMgr_SetFilters(EDocument* mgr, bool point, bool edge, bool face, bool hole) => Doc(mgr).MarkupFilters = new[] { point, edge, face, hole };

    // A markup.
    internal static unsafe long EMrk_Markup_GetKey(EMrk_Markup* markup) => Markups.Of(markup).Key;

    internal static unsafe long EMrk_Markup_GetParentKey(EMrk_Markup* markup) => Markups.Of(markup).ParentKey;

    internal static unsafe long EMrk_Markup_GetCommentNumber(EMrk_Markup* markup) => Markups.Of(markup).CommentNumber;

    /// <summary>A markup is empty when it holds neither a title nor a description.</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EMrk_Markup_IsEmpty(EMrk_Markup* markup) => string.IsNullOrEmpty(Markups.Of(markup).Title) && string.IsNullOrEmpty(Markups.Of(markup).Description);

    internal static unsafe string EMrk_Markup_GetOwner(EMrk_Markup* markup) => Markups.Of(markup).Owner;

    internal static unsafe string EMrk_Markup_GetTitle(EMrk_Markup* markup) => Markups.Of(markup).Title;

    internal static unsafe string EMrk_Markup_GetDescription(EMrk_Markup* markup) => Markups.Of(markup).Description;

    internal static unsafe string EMrk_Markup_GetDateTime(EMrk_Markup* markup) => Markups.Of(markup).DateTime;

    internal static unsafe void EMrk_Markup_SetTitle(EMrk_Markup* markup, string title)
    {
        MarkupState state = Markups.Of(markup);
        state.Title = title ?? "";
        if (state.Doc != null && state.Doc.MarkupRenaming == state.Key)
            state.Doc.MarkupRenaming = 0L;
        Engine.Raise(state.Doc.Self, "EDWMarkUpRefreshUI");
    }

    internal static unsafe void EMrk_Markup_SetDescription(EMrk_Markup* markup, string description)
    {
        Markups.Of(markup).Description = description ?? "";
        Engine.Raise(Markups.Of(markup).Doc.Self, "EDWMarkUpRefreshUI");
    }

    internal static unsafe void EMrk_Markup_SetDateTime(EMrk_Markup* markup, string dateTime)
    {
        Markups.Of(markup).DateTime = dateTime ?? "";
        Engine.Raise(Markups.Of(markup).Doc.Self, "EDWMarkUpRefreshUI");
    }

    /// <summary>Fills a vector with the replies to the markup, in the document's order.</summary>
    internal static unsafe void EMrk_Markup_GetChildren(EMrk_Markup* markup, StlInternals.MarkupVector* children)
    {
        MarkupState state = Markups.Of(markup);
        DocState doc = state.Doc;
        Markups.Fill(children, doc, doc == null ? new List<MarkupState>() : doc.Model.Markups.Where(m => m.ParentKey == state.Key && m != state));
    }

    /// <summary>
    /// Places the stamp image read from the file; a file that is not there places nothing.
    /// Stamps are markups, so they are placed only where markups are allowed.
    /// </summary>
    internal static unsafe void StampMgr_OnStamp(EDocument* mgr, string filename)
    {
        DocState doc = Doc(mgr);
        if (!doc.Model.MarkupsAllowed || !File.Exists(filename))
            return;
        doc.MarkupStamps.Add(Path.GetFullPath(filename));
        Engine.Raise(mgr, "EDWMarkUpRefreshUI");
    }

    /// <summary>Whether the measure view's selector picks entities of the given kind.</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MeasureViewData_GetFilter(E_NET.E_NET_Measure_View_Data* data, E_NET.MeasureFilterType filterType) => MeasureViewFilters.Of(data)[(int)filterType];
}

/// <summary>
/// The measure selector's filters of each measure view (by its native data), point, edge, face,
/// hole; all on until changed.
/// </summary>
internal static unsafe class MeasureViewFilters
{
    private static readonly Dictionary<IntPtr, bool[]> sFilters = new Dictionary<IntPtr, bool[]>();

    internal static bool[] Of(void* data)
    {
        lock (sFilters)
        {
            if (!sFilters.TryGetValue((IntPtr)data, out bool[] filters))
                sFilters[(IntPtr)data] = filters = new[] { true, true, true, true };
            return filters;
        }
    }
}
