// Stand-in for the native viewer engine, which holds the state the wrapper reads and writes and
// draws nothing: the 3D pointer of a view (whether it is active), and whether the model's views
// allow it.
using System;

internal partial class Model
{
    /// <summary>Whether the model's views allow the 3D pointer, and interaction with it.</summary>
    public bool Pointer3DAllowed { get; set; } = true;
    public bool Pointer3DInteractionAllowed { get; set; } = true;
}

internal unsafe partial class ViewState
{
    /// <summary>Whether the view's 3D pointer is active.</summary>
    public bool Pointer3DActive;
}

internal partial class Module1
{
    // The 3D pointer manager is a part of the view that the wrapper names no type for; the engine
    // answers for it through the view itself.
    internal static unsafe EView* EHw_View_Get3DPointerMgr(EView* view) => view;

    internal static unsafe bool EHw_3DPointerMgr_IsActive(EView* pointerMgr) => Engine.Of<ViewState>(pointerMgr).Pointer3DActive;

    /// <summary>Activates or deactivates the view's 3D pointer; activating it is reported, with the view.</summary>
    internal static unsafe void EHw_3DPointerMgr_SetActive(EView* pointerMgr, bool active)
    {
        ViewState state = Engine.Of<ViewState>(pointerMgr);
        if (state.Pointer3DActive == active)
            return;
        state.Pointer3DActive = active;
        if (active)
            Engine.Raise(pointerMgr, "Activated");
    }

    /// <summary>The view's graphics view; null once the view is destroyed.</summary>
    internal static unsafe HoopsView* EHw_View_GetHoopsView(EView* view) => Engine.Of<ViewState>(view) is ViewState state ? state.Hoops : null;

    internal static unsafe bool EHw_View_GetIs3DPointerAllowed(HoopsView* view) => DocOf(Engine.Of<ViewState>(view)).Model.Pointer3DAllowed;

    internal static unsafe bool EHw_3DPointerMgr_IsInteractionAllowed(HoopsView* view) => DocOf(Engine.Of<ViewState>(view)).Model.Pointer3DInteractionAllowed;
}
