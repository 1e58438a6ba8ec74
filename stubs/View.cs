// Stand-in for the native viewer engine, which holds the state the wrapper reads and writes and
// draws nothing: viewer windows. A view's window handle maps to its view; the messages posted or
// sent to the handle reach that view, which keeps them and applies those whose effect the wrapper
// reads back (standard view, display style, saved-view playback, undo, redo, save), reporting the
// camera, scene and model changes they make. Also the document's path, its active view, its
// saving and its undo list, which the view's commands act on.
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>A view of a document, with the window it draws nothing into.</summary>
internal unsafe partial class ViewState
{
    public IntPtr Document;
    public HWND__* Window;
    public HoopsView* Hoops;
    public IntPtr Parent;
    public int Width, Height;
    public bool Destroyed;
    public int TabSwitches;
    public readonly List<(uint Msg, ulong WParam, long LParam)> Messages = new List<(uint, ulong, long)>();

    /// <summary>The view's own address: its ID in the events it raises.</summary>
    public EView* Address;
}

/// <summary>A window: the view it belongs to.</summary>
internal class WindowState
{
    public ViewState View;
}

internal static unsafe class Views
{
    /// <summary>A new view of the document, with its window and its graphics view.</summary>
    internal static EView* NewView(void* document)
    {
        ViewState view = new ViewState { Document = (IntPtr)document };
        view.Window = Engine.New<HWND__>(new WindowState { View = view });
        view.Hoops = Engine.New<HoopsView>(view);
        return view.Address = Engine.New<EView>(view);
    }

    /// <summary>The view closes its window; messages to it reach nothing after.</summary>
    internal static void DestroyView(EView* view)
    {
        ViewState state = Engine.Of<ViewState>(view);
        if (state == null)
            return;
        state.Destroyed = true;
        Engine.Free(state.Window);
        Engine.Free(state.Hoops);
        Engine.Free(view);
    }

    /// <summary>
    /// Hands a message to the view whose window it is; false when the handle is no window.
    /// </summary>
    internal static bool Deliver(HWND__* hWnd, uint Msg, ulong wParam, long lParam)
    {
        ViewState view = Engine.Of<WindowState>(hWnd)?.View;
        if (view == null || view.Destroyed)
            return false;
        view.Messages.Add((Msg, wParam, lParam));
        view.Apply(Msg, wParam, lParam);
        return true;
    }
}

internal unsafe partial class ViewState
{
    internal const uint WM_SIZE = 5u, WM_COMMAND = 273u, WM_MOUSEWHEEL = 522u;

    // The viewer's commands (WM_COMMAND ids).
    internal const uint ID_ZOOM_TO_FIT = 32774u, ID_ZOOM_WINDOW = 32775u,
        ID_ZOOM_IN_OUT = 32776u, ID_ROTATE = 32777u, ID_PAN = 32778u, ID_VIEWS_PLAY = 32782u, ID_VIEWS_STOP = 32783u,
        ID_VIEWS_NEXT = 32784u, ID_VIEWS_PREVIOUS = 32785u, ID_SHADED_EDGES = 32787u, ID_POINTER_RESET = 32790u,
        ID_HOME = 32819u, ID_FRONT = 32825u, ID_BACK = 32826u, ID_LEFT = 32827u,
        ID_RIGHT = 32828u, ID_TOP = 32829u, ID_BOTTOM = 32830u, ID_ISO = 32831u, ID_NORMAL_TO = 32832u,
        ID_SHOW_HIDE_ANNOTATIONS = 32880u, ID_MAGNIFY = 36503u, ID_HIDDEN_LINES_VISIBLE = 36504u,
        ID_HIDDEN_LINE = 36505u, ID_SHADED = 36506u, ID_FILE_SAVE = 57603u,
        ID_UNDO = 57643u, ID_REDO = 57644u, ID_HIDDEN_LINES_REMOVED = 62143u;

    /// <summary>
    /// The standard views, by their number (1 to 8: front, back, left, right, top, bottom,
    /// isometric, normal to); 0 is a view that is none of them.
    /// </summary>
    internal static readonly uint[] StandardViewCommands = { ID_FRONT, ID_BACK, ID_LEFT, ID_RIGHT, ID_TOP, ID_BOTTOM, ID_ISO, ID_NORMAL_TO };

    /// <summary>
    /// The display styles, by their number (1 to 5: shaded, shaded with edges, hidden line, hidden
    /// lines removed, hidden lines visible).
    /// </summary>
    internal static readonly uint[] RenderModeCommands = { ID_SHADED, ID_SHADED_EDGES, ID_HIDDEN_LINE, ID_HIDDEN_LINES_REMOVED, ID_HIDDEN_LINES_VISIBLE };

    /// <summary>The pointer mode a mode command chose (its command), or 0 for the default pointer.</summary>
    public uint PointerCommand;

    /// <summary>Whether the annotations are shown.</summary>
    public bool AnnotationsShown = true;

    /// <summary>Whether the saved views are being played, and the index of the one shown, or -1.</summary>
    public bool PlayingViews;
    public int SavedViewShown = -1;

    /// <summary>Applies a message whose effect the wrapper reads back.</summary>
    internal void Apply(uint Msg, ulong wParam, long lParam)
    {
        if (Msg == WM_MOUSEWHEEL)
        {
            // The wheel zooms the camera.
            CameraChanged(Msg, false);
            return;
        }
        if (Msg != WM_COMMAND)
            return;
        uint command = (uint)(wParam & 0xFFFFu);
        DocState doc = Module1.DocOf(this);
        int index = Array.IndexOf(StandardViewCommands, command);
        if (index >= 0)
        {
            doc.Model.ViewShown = index + 1;
            CameraChanged(command, true);
            return;
        }
        index = Array.IndexOf(RenderModeCommands, command);
        if (index >= 0)
        {
            doc.Model.RenderMode = index + 1;
            SceneChanged(command);
            return;
        }
        switch (command)
        {
        case ID_ZOOM_TO_FIT:
            CameraChanged(command, false);
            break;
        case ID_HOME:
            doc.Model.ViewShown = doc.Model.HomeView;
            CameraChanged(command, true);
            break;
        case ID_ZOOM_WINDOW:
        case ID_ZOOM_IN_OUT:
        case ID_ROTATE:
        case ID_PAN:
        case ID_MAGNIFY:
            PointerCommand = command;
            Engine.Raise(Address, "EDWUpdateUI");
            break;
        case ID_POINTER_RESET:
            PointerCommand = 0u;
            Engine.Raise(Address, "EDWUpdateUI");
            break;
        case ID_SHOW_HIDE_ANNOTATIONS:
            AnnotationsShown = !AnnotationsShown;
            SceneChanged(command);
            break;
        case ID_VIEWS_PLAY:
            // Playing starts from the saved view after the one shown; a model without saved views
            // plays nothing.
            if (doc.Model.NamedViews.Count == 0)
                break;
            PlayingViews = true;
            ShowSavedView(doc, SavedViewShown + 1, command);
            break;
        case ID_VIEWS_STOP:
            PlayingViews = false;
            Engine.Raise(Address, "EDWUpdateUI");
            break;
        case ID_VIEWS_NEXT:
        case ID_VIEWS_PREVIOUS:
            if (doc.Model.NamedViews.Count > 0)
                ShowSavedView(doc, command == ID_VIEWS_NEXT ? SavedViewShown + 1 : SavedViewShown - 1, command);
            break;
        case ID_UNDO:
            doc.Undo();
            break;
        case ID_REDO:
            doc.Redo();
            break;
        case ID_FILE_SAVE:
            doc.Save();
            break;
        }
    }

    /// <summary>Shows the saved view of that index (taken round the list); it is no standard view.</summary>
    private void ShowSavedView(DocState doc, int index, uint command)
    {
        int count = doc.Model.NamedViews.Count;
        SavedViewShown = (index % count + count) % count;
        doc.Model.ViewShown = 0;
        CameraChanged(command, true);
    }

    /// <summary>
    /// Reports a camera change: the view's ID and the command (or message) that made it, then its
    /// end, and, when the view was changed as a whole, that the change is complete.
    /// </summary>
    internal void CameraChanged(uint command, bool viewChange)
    {
        Engine.Raise(Address, "CameraChange", ((long)Address, (int)command));
        Engine.Raise(Address, "EDWCameraChangeFinished");
        if (viewChange)
            Engine.Raise(Address, "ViewChangeCompleted");
        Engine.Raise(Address, "EDWUpdateUI");
    }

    /// <summary>Reports a change of what the view shows: the view's ID and the command that made it.</summary>
    internal void SceneChanged(uint command)
    {
        Engine.Raise(Address, "SceneModified", ((long)Address, (int)command));
        Engine.Raise(Address, "EDWUpdateUI");
    }
}

internal partial class Model
{
    /// <summary>
    /// The standard view shown (ViewState.StandardViewCommands: 1 to 8, or 0 for none of them). The
    /// file's value is the view the model opens in, which Home goes back to; saving writes the
    /// view shown.
    /// </summary>
    public int StandardView
    {
        get => ViewShown;
        set => HomeView = ViewShown = value;
    }

    // Live only: the standard view shown, and the one Home goes back to.
    internal int ViewShown, HomeView;

    /// <summary>The display style shown (ViewState.RenderModeCommands: 1 to 5).</summary>
    public int RenderMode { get; set; } = 1;
}

/// <summary>The document's path and view, its saving, and its list of changes to undo and redo.</summary>
internal unsafe partial class DocState
{
    /// <summary>The path of the document's file, or "" (or null) when it has none.</summary>
    public string Path;

    /// <summary>The document's view, or null while it has none.</summary>
    public EView* ActiveView;

    /// <summary>The document's own address: the document its events are about.</summary>
    internal EDocument* Self => Engine.Find<EDocument>(this);

    /// <summary>
    /// The changes of the model, each the ID of what it changed and how to set it back (false) or
    /// again (true): those that can be undone, latest last, and those undone that can be redone,
    /// latest undone last.
    /// </summary>
    public readonly List<(long Id, Action<bool> Apply)> UndoChanges = new List<(long, Action<bool>)>(), RedoChanges = new List<(long, Action<bool>)>();

    /// <summary>How many changes could be undone when the document was last saved; -1 when that state can no longer be reached.</summary>
    public int SavedChanges;

    /// <summary>Whether the model differs from its file.</summary>
    public bool Dirty => UndoChanges.Count != SavedChanges;

    /// <summary>
    /// The engine's record of a change of the model (the ID of what changed, and how to set it
    /// back or again): it can be undone, and it drops the changes undone before it.
    /// </summary>
    internal void MarkModified(long id, Action<bool> apply)
    {
        if (SavedChanges > UndoChanges.Count)
            SavedChanges = -1;
        Move(null, UndoChanges, (id, apply), true);
    }

    internal void Undo() => Move(UndoChanges, RedoChanges, default, false);

    internal void Redo() => Move(RedoChanges, UndoChanges, default, true);

    /// <summary>
    /// Moves the latest change of one list (or a new change) to the other, applying it; reports the
    /// model modified, and undo or redo becoming available or unavailable.
    /// </summary>
    private void Move(List<(long Id, Action<bool> Apply)> from, List<(long Id, Action<bool> Apply)> to, (long Id, Action<bool> Apply) change, bool again)
    {
        bool couldUndo = UndoChanges.Count > 0, couldRedo = RedoChanges.Count > 0;
        if (from != null)
        {
            if (from.Count == 0)
                return;
            change = from[from.Count - 1];
            from.RemoveAt(from.Count - 1);
            change.Apply(again);
        }
        else
            RedoChanges.Clear();
        to.Add(change);
        EDocument* self = Self;
        Engine.Raise(self, "ModelModified", (change.Id, Dirty));
        if (couldUndo != UndoChanges.Count > 0)
            Engine.Raise(self, "UndoMenuChange", !couldUndo);
        if (couldRedo != RedoChanges.Count > 0)
            Engine.Raise(self, "RedoMenuChange", !couldRedo);
    }

    /// <summary>
    /// Saves the document to its file, when it has one, through EDocument_Save.
    /// </summary>
    internal void Save()
    {
        if (!string.IsNullOrEmpty(Path))
            Module1.EDocument_Save(Self, Path);
    }

    /// <summary>The document is saved as it stands: it is no longer dirty.</summary>
    internal void MarkSaved(EDocument* self)
    {
        bool wasDirty = Dirty;
        SavedChanges = UndoChanges.Count;
        if (wasDirty)
            Engine.Raise(self, "ModelModified", ((long)self, false));
    }
}

internal partial class Model
{
    /// <summary>Whether the model's views let the user rotate it and change its display style.</summary>
    public bool RotationsAllowed { get; set; } = true;
    public bool DisplayStyleControlAllowed { get; set; } = true;
}

internal partial class Module1
{
    /// <summary>The document of a view.</summary>
    internal static unsafe DocState DocOf(ViewState view) => Engine.Of<DocState>((void*)view.Document);

    /// <summary>The view is told that its tab is shown again.</summary>
    internal static unsafe void EHw_View_NotifyTabSwitch(HoopsView* view) => Engine.Of<ViewState>(view).TabSwitches++;

    internal static unsafe bool EHw_View_GetRotationsAllowed(HoopsView* view) => DocOf(Engine.Of<ViewState>(view)).Model.RotationsAllowed;

    internal static unsafe bool EHw_View_GetDisplayStyleControlAllowed(HoopsView* view) => DocOf(Engine.Of<ViewState>(view)).Model.DisplayStyleControlAllowed;

    /// <summary>The view's window.</summary>
    internal static unsafe HWND__* EHw_View_GetWindow(EView* view)
    {
        // A destroyed view has no window: messages to it reach nothing.
        ViewState state = Engine.Of<ViewState>(view);
        return state == null ? null : state.Window;
    }

    /// <summary>The view's graphics view.</summary>
    internal static unsafe HoopsView* EHw_View_GetGraphicsView(EView* view) => Engine.Of<ViewState>(view).Hoops;

    /// <summary>Queues a message to a window; false when the handle is no window.</summary>
    internal static unsafe int PostMessageW(HWND__* hWnd, uint Msg, ulong wParam, long lParam) => Views.Deliver(hWnd, Msg, wParam, lParam) ? 1 : 0;

    /// <summary>Hands a message to a window and returns once it is handled.</summary>
    internal static unsafe long SendMessageW(HWND__* hWnd, uint Msg, ulong wParam, long lParam) => Views.Deliver(hWnd, Msg, wParam, lParam) ? 1L : 0L;

    /// <summary>
    /// Attaches the view to a window of the given size under the parent window, and returns it.
    /// </summary>
    internal static unsafe HWND__* EHw_View_CreateWindowAndAttach(EView* view, IntPtr parent, int width, int height)
    {
        ViewState state = Engine.Of<ViewState>(view);
        state.Parent = parent;
        state.Width = width;
        state.Height = height;
        return state.Window;
    }
}
