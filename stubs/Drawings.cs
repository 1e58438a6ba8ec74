// Stand-in for the native viewer engine, which holds the state the wrapper reads and writes and
// draws nothing: the sheets of a drawing and the views on them (which sheet is active, which views
// are shown and selected), and the layout sheets made from views dropped on them.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using StlInternals;

/// <summary>A sheet of the drawing, or a layout sheet made from dropped views.</summary>
internal class DrawingSheetState
{
    public string Name { get; set; } = "";
    /// <summary>A layout sheet (made by CreateLayoutView) rather than a sheet of the drawing.</summary>
    public bool Layout { get; set; }
    public bool Mirrored { get; set; }
    /// <summary>The sheet shown; one sheet of a drawing at most.</summary>
    public bool Active { get; set; }
    public bool Zoomed { get; set; }
    public List<DrawingViewState> Views { get; set; } = new List<DrawingViewState>();

    // Live only: the document, whether the sheet is loaded, the vector of its views and its name
    // as handed to the wrapper.
    internal DocState Doc;
    internal bool Loaded;
    internal IntPtr ViewVector;
    internal IntPtr NameString;
}

/// <summary>A view on a sheet.</summary>
internal class DrawingViewState
{
    public string Name { get; set; } = "";
    public bool Visible { get; set; } = true;
    public bool Selected { get; set; }
    /// <summary>The display mode the view is drawn in (the engine's number for it).</summary>
    public int DisplayMode { get; set; }
    /// <summary>Where the view lies on its sheet (set when it is dropped on a layout).</summary>
    public double X { get; set; }
    public double Y { get; set; }
    public bool Zoomed { get; set; }
    public bool Exploded { get; set; }

    // Live only: the sheet the view is on and its name as handed to the wrapper.
    internal DrawingSheetState Sheet;
    internal IntPtr NameString;
}

internal partial class Model
{
    /// <summary>The drawing's sheets, in order, with their views.</summary>
    public List<DrawingSheetState> Sheets { get; set; } = new List<DrawingSheetState>();
}

internal partial class DocState
{
    /// <summary>The vector of the drawing's sheets, as last handed to the wrapper.</summary>
    public IntPtr DrawingSheetVector;
}

internal static unsafe class Drawings
{
    /// <summary>The document's sheets, each tied to its document and each view to its sheet.</summary>
    internal static List<DrawingSheetState> Sheets(DocState doc)
    {
        foreach (DrawingSheetState sheet in doc.Model.Sheets)
        {
            sheet.Doc = doc;
            foreach (DrawingViewState view in sheet.Views)
                view.Sheet = sheet;
        }
        return doc.Model.Sheets;
    }

    internal static DrawingSheetState Sheet(void* sheet) => Engine.Of<DrawingSheetState>(sheet);

    internal static DrawingViewState View(void* view) => Engine.Of<DrawingViewState>(view);

    /// <summary>The sheet shown, or null.</summary>
    internal static DrawingSheetState ActiveSheet(DocState doc) => Sheets(doc).Find(s => s.Active);

    /// <summary>The view of that ID on one of the document's sheets, or null.</summary>
    internal static DrawingViewState FindView(DocState doc, long viewID)
    {
        DrawingViewState view = View((void*)viewID);
        return view != null && Sheets(doc).Exists(s => s.Views.Contains(view)) ? view : null;
    }

    /// <summary>The view of that ID if it is on the sheet, or null.</summary>
    internal static DrawingViewState FindView(DrawingSheetState sheet, long viewID)
    {
        DrawingViewState view = View((void*)viewID);
        return view != null && sheet.Views.Contains(view) ? view : null;
    }

    /// <summary>Fills the vector kept in the slot (made on first use) with the given objects.</summary>
    internal static void* Vector(ref IntPtr slot, List<IntPtr> items)
    {
        if (slot == IntPtr.Zero)
            slot = (IntPtr)NativeMemory.AllocZeroed(24);
        Engine.FillVector((void*)slot, items);
        return (void*)slot;
    }

    /// <summary>Writes the text into the string kept in the slot (made on first use).</summary>
    internal static EString* Text(ref IntPtr slot, string text)
    {
        if (slot == IntPtr.Zero)
            slot = (IntPtr)Engine.NewString(text);
        else
            Engine.SetString((EString*)slot, text);
        return (EString*)slot;
    }

    /// <summary>Sets a view's selection; a change is reported as the selection changing.</summary>
    internal static void Select(DrawingViewState view, bool selected)
    {
        if (view.Selected == selected)
            return;
        view.Selected = selected;
        Engine.Raise<Edw_DrawingMgr>(view.Sheet.Doc.Self, "SelectionChanged");
    }
}

internal partial class Module1
{
    // The drawing document and its sheet manager are parts of the document that the wrapper names
    // no type for; the engine answers for them through the document itself.
    internal static unsafe EDocument* GetDrawingDocument(EDocument* doc) => doc;

    internal static unsafe EDocument* EDrw_Doc_GetSheetMgr(EDocument* drawingDoc) => drawingDoc;

    /// <summary>The sheet shown, or null when none is (or the document is no drawing).</summary>
    internal static unsafe EScnSheet* EDrw_Doc_GetActiveSheetRef(EDocument* sheetMgr)
    {
        DrawingSheetState sheet = Drawings.ActiveSheet(Doc(sheetMgr));
        return sheet == null ? null : Engine.Get<EScnSheet>(sheet);
    }

    /// <summary>
    /// Shows the sheet of that ID (one of the document's sheets; any other ID changes nothing) and
    /// loads it. The engine draws nothing, so the redraw flag changes nothing here.
    /// </summary>
    internal static unsafe void EDrw_Doc_ActivateSheetR(EDocument* sheetMgr, long sheetID, bool inRedraw)
    {
        DrawingSheetState target = Drawings.Sheet((void*)sheetID);
        List<DrawingSheetState> sheets = Drawings.Sheets(Doc(sheetMgr));
        if (target == null || !sheets.Contains(target))
            return;
        foreach (DrawingSheetState sheet in sheets)
            sheet.Active = sheet == target;
        target.Loaded = true;
    }

    /// <summary>Builds the views of the sheet shown, which loads it.</summary>
    internal static unsafe void EDrw_Doc_BuildAllViews(EDocument* drawingDoc, bool inRedraw)
    {
        DrawingSheetState sheet = Drawings.ActiveSheet(Doc(drawingDoc));
        if (sheet != null)
            sheet.Loaded = true;
    }

    /// <summary>Loads the sheet of that ID, if it is one.</summary>
    internal static unsafe void EDrw_Doc_EnsureSheetLoaded(long sheetID)
    {
        DrawingSheetState sheet = Drawings.Sheet((void*)sheetID);
        if (sheet != null)
            sheet.Loaded = true;
    }

    /// <summary>The drawing's sheets, in order: a vector the engine keeps.</summary>
    internal static unsafe SheetVector* EDrw_Doc_GetSheets(EDocument* sheetMgr)
    {
        DocState doc = Doc(sheetMgr);
        List<IntPtr> sheets = Drawings.Sheets(doc).ConvertAll(s => (IntPtr)Engine.Get<EScnSheet>(s));
        return (SheetVector*)Drawings.Vector(ref doc.DrawingSheetVector, sheets);
    }

    /// <summary>
    /// The display mode of the active view: the first selected view of the sheet shown; -1 when no
    /// view there is selected.
    /// </summary>
    internal static unsafe int EDrw_Doc_GetDispModeInActiveView(EDocument* drawingDoc)
    {
        DrawingViewState view = Drawings.ActiveSheet(Doc(drawingDoc))?.Views.Find(v => v.Selected);
        return view == null ? -1 : view.DisplayMode;
    }

    /// <summary>Whether a view of the sheet shown is selected.</summary>
    internal static unsafe bool EDrw_Doc_IsAnyViewSelected(EDocument* drawingDoc)
    {
        DrawingSheetState sheet = Drawings.ActiveSheet(Doc(drawingDoc));
        return sheet != null && sheet.Views.Exists(v => v.Selected);
    }

    /// <summary>Makes a new, empty layout sheet after the others ("Layout1", "Layout2", ...).</summary>
    internal static unsafe void EDrw_Doc_CreateLayoutView(EDocument* drawingDoc)
    {
        DocState doc = Doc(drawingDoc);
        List<DrawingSheetState> sheets = Drawings.Sheets(doc);
        int number = 1;
        while (sheets.Exists(s => s.Name == "Layout" + number))
            number++;
        sheets.Add(new DrawingSheetState { Name = "Layout" + number, Layout = true, Doc = doc, Loaded = true });
        Engine.Raise(drawingDoc, "SheetCreated");
    }

    /// <summary>
    /// Places a copy of the view of that ID (a view of one of the document's sheets) at the point
    /// on the last layout sheet, and selects it. Nothing is placed without a layout sheet or with
    /// an ID that is no view of the document.
    /// </summary>
    internal static unsafe void EDrw_Doc_DropView(EDocument* drawingDoc, long viewID, double x, double y)
    {
        DocState doc = Doc(drawingDoc);
        DrawingSheetState layout = Drawings.Sheets(doc).FindLast(s => s.Layout);
        DrawingViewState source = Drawings.FindView(doc, viewID);
        if (layout == null || source == null)
            return;
        DrawingViewState placed = new DrawingViewState
        {
            Name = source.Name,
            Visible = true,
            DisplayMode = source.DisplayMode,
            X = x,
            Y = y,
            Sheet = layout
        };
        layout.Views.Add(placed);
        Engine.Raise(drawingDoc, "ViewCreated");
        Drawings.Select(placed, true);
        Engine.Raise(drawingDoc, "ViewSelected", (long)Engine.Get<EScnView>(placed));
    }

    internal static unsafe EString* EDrw_Sheet_GetName(EScnSheet* sheet)
    {
        DrawingSheetState state = Drawings.Sheet(sheet);
        return Drawings.Text(ref state.NameString, state.Name);
    }

    /// <summary>The sheet's views, in order: a vector the engine keeps.</summary>
    internal static unsafe ViewVector* EDrw_Sheet_GetViews(EScnSheet* sheet)
    {
        DrawingSheetState state = Drawings.Sheet(sheet);
        return (ViewVector*)Drawings.Vector(ref state.ViewVector, state.Views.ConvertAll(v => (IntPtr)Engine.Get<EScnView>(v)));
    }

    internal static unsafe bool EDrw_Sheet_IsMirrored(EScnSheet* sheet) => Drawings.Sheet(sheet).Mirrored;

    internal static unsafe void EDrw_Sheet_SetZoomed(EScnSheet* sheet, bool zoomed) => Drawings.Sheet(sheet).Zoomed = zoomed;

    /// <summary>Shows or hides the view of that ID, if it is on the sheet.</summary>
    internal static unsafe void EDrw_Sheet_SetViewVisibility(EScnSheet* sheet, long viewID, bool visible)
    {
        DrawingViewState view = Drawings.FindView(Drawings.Sheet(sheet), viewID);
        if (view != null)
            view.Visible = visible;
    }

    /// <summary>Hides every view of the sheet but the one of that ID.</summary>
    internal static unsafe void EDrw_Sheet_HideOtherViews(EScnSheet* sheet, long viewID)
    {
        DrawingViewState keep = Drawings.View((void*)viewID);
        foreach (DrawingViewState view in Drawings.Sheet(sheet).Views)
            if (view != keep)
                view.Visible = false;
    }

    internal static unsafe void EDrw_Sheet_ShowAllViews(EScnSheet* sheet)
    {
        foreach (DrawingViewState view in Drawings.Sheet(sheet).Views)
            view.Visible = true;
    }

    /// <summary>
    /// Takes a layout sheet out of its document; a sheet of the drawing stays. A deleted sheet
    /// that was shown leaves no sheet shown.
    /// </summary>
    internal static unsafe void EDrw_Sheet_DeleteLayout(EScnSheet* sheet)
    {
        DrawingSheetState state = Drawings.Sheet(sheet);
        if (!state.Layout || state.Doc == null || !state.Doc.Model.Sheets.Remove(state))
            return;
        state.Active = false;
        Engine.Raise(state.Doc.Self, "SheetDeleted");
    }

    /// <summary>The view of that ID if it is on the sheet, else null.</summary>
    internal static unsafe EScnView* EDrw_Sheet_FindViewByID(EScnSheet* sheet, long viewID) => Drawings.FindView(Drawings.Sheet(sheet), viewID) == null ? null : (EScnView*)viewID;

    /// <summary>Whether the sheet is a layout sheet.</summary>
    internal static unsafe bool EDrw_Sheet_IsLayout(EScnSheet* sheet) => Drawings.Sheet(sheet).Layout;
}

namespace EModelViewOwn
{
    public unsafe partial struct EScnView
    {
        private DrawingViewState State => Drawings.View(Engine.Self(ref this));

        internal bool IsVisible() => State.Visible;

        internal bool IsSelected() => State.Selected;

        internal void SetSelected(bool selected) => Drawings.Select(State, selected);

        internal EString* GetName()
        {
            DrawingViewState state = State;
            return Drawings.Text(ref state.NameString, state.Name);
        }

        internal void SetZoomed(bool zoomed) => State.Zoomed = zoomed;

        /// <summary>Takes the view off its sheet when that sheet is a layout.</summary>
        internal void DeleteLayout()
        {
            DrawingViewState state = State;
            if (state.Sheet == null || !state.Sheet.Layout || !state.Sheet.Views.Remove(state))
                return;
            Engine.Raise(state.Sheet.Doc.Self, "ViewDeleted");
        }
    }

    public unsafe partial struct EView
    {
        /// <summary>
        /// Sets whether the model is shown exploded. Kept on the drawing view whose address this
        /// is, when it is one.
        /// </summary>
        internal void SetExploded(bool exploded)
        {
            DrawingViewState view = Drawings.View(Engine.Self(ref this));
            if (view != null)
                view.Exploded = exploded;
        }
    }
}
