// Stand-in for the native viewer engine, which holds the state the wrapper reads and writes and
// draws nothing: viewer windows. A view's window handle maps to its view; the messages posted or
// sent to the handle reach that view, which keeps them.
using System;
using System.Collections.Generic;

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
        return Engine.New<EView>(view);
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
    /// <summary>Applies a message whose effect the wrapper reads back.</summary>
    internal void Apply(uint Msg, ulong wParam, long lParam)
    {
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
    internal static unsafe void ikl(HoopsView* view) => Engine.Of<ViewState>(view).TabSwitches++;

    internal static unsafe bool ikn(HoopsView* view) => DocOf(Engine.Of<ViewState>(view)).Model.RotationsAllowed;

    internal static unsafe bool ikm(HoopsView* view) => DocOf(Engine.Of<ViewState>(view)).Model.DisplayStyleControlAllowed;

    /// <summary>The view's window.</summary>
    internal static unsafe HWND__* hvi(EView* view) => Engine.Of<ViewState>(view).Window;

    /// <summary>The view's graphics view.</summary>
    internal static unsafe HoopsView* huw(EView* view) => Engine.Of<ViewState>(view).Hoops;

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
