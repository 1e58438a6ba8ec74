// Stand-in for the native viewer engine, which holds the state the wrapper reads and writes and
// draws nothing: the viewing of a document's view (its standard view, display style, perspective,
// ambient occlusion, explode and selection), its magnifier and overview windows, the document's
// segment browser, and the registration of the command manager's subscriber. The view's commands
// themselves are applied in View.cs.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal partial class Model
{
    /// <summary>Whether the view shows the model in perspective.</summary>
    public bool Perspective { get; set; }

    /// <summary>Whether the view shades the model with ambient occlusion.</summary>
    public bool AmbientOcclusion { get; set; }
}

/// <summary>
/// The magnifier window of a view: where it is, whether it is being moved, how it renders and what
/// it shows. Zero until set.
/// </summary>
internal class MagnifierState
{
    public double X, Y;
    public bool Moving;
    /// <summary>The display style of the magnifier (ViewState.RenderModeCommands).</summary>
    public int RenderMode;
    public double Value;
    /// <summary>Whether the magnifier shows a section of the model.</summary>
    public bool Section;
    public int BackgroundMode;
    /// <summary>The lights put in the magnifier, by their mode, in order.</summary>
    public readonly List<int> Lights = new List<int>();
}

/// <summary>A document's segment browser: the application's browser state, and its document.</summary>
internal class DocSegmentBrowserState : SegmentBrowserState
{
    public DocState Document;
}

internal unsafe partial class ViewState
{
    /// <summary>The faces and the components selected in the view, by their IDs.</summary>
    public readonly List<long> SelectedFaces = new List<long>(), SelectedComponents = new List<long>();

    public readonly MagnifierState Magnifier = new MagnifierState();

    /// <summary>Whether the view's overview window is shown.</summary>
    public bool OverviewShown;

    // What the user does in the view's window. The stand-in draws nothing and so picks nothing under
    // the pointer: the face or component clicked is named.

    /// <summary>The user selects a face; a face newly selected changes the face selection.</summary>
    internal void SelectFace(long faceId)
    {
        if (SelectedFaces.Contains(faceId))
            return;
        SelectedFaces.Add(faceId);
        Engine.Raise(Address, "EDWFaceSelectionChanged");
        Engine.Raise(Address, "EDWUpdateUI");
    }

    /// <summary>
    /// The user selects a component of the model; one the model does not have, or one already
    /// selected, changes nothing.
    /// </summary>
    internal void SelectComponent(long componentId)
    {
        if (SelectedComponents.Contains(componentId) || Components.Find(Module1.DocOf(this), componentId) == null)
            return;
        SelectedComponents.Add(componentId);
        Engine.Raise(Address, "EDWComponentSelectionChanged");
        Engine.Raise(Address, "EDWUpdateUI");
    }

    /// <summary>The user clicks where there is no model: the selection is emptied.</summary>
    internal void ClickEmptySpace()
    {
        if (SelectedFaces.Count > 0)
        {
            SelectedFaces.Clear();
            Engine.Raise(Address, "EDWFaceSelectionChanged");
        }
        if (SelectedComponents.Count > 0)
        {
            SelectedComponents.Clear();
            Engine.Raise(Address, "EDWComponentSelectionChanged");
        }
        Engine.Raise(Address, "EDWClickEmptySpace");
        Engine.Raise(Address, "EDWUpdateUI");
    }
}

internal unsafe partial class DocState
{
    /// <summary>The document's segment browser, made on first use.</summary>
    public DocSegmentBrowserState SegmentBrowser;
}

internal partial class Module1
{
    private static unsafe ViewState ViewOf(EView* view) => Engine.Of<ViewState>(view);

    /// <summary>The standard view the view shows (1 to 8), or 0 for none of them.</summary>
    internal static unsafe int EHw_View_GetCurrentView(EView* view) => DocOf(ViewOf(view)).Model.StandardView;

    /// <summary>The display style the view shows (1 to 5).</summary>
    internal static unsafe int EHw_View_GetRenderMode(EView* view) => DocOf(ViewOf(view)).Model.RenderMode;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EHw_View_GetPerspective(EView* view) => DocOf(ViewOf(view)).Model.Perspective;

    internal static unsafe void EHw_View_SetPerspective(EView* view, bool perspective) => DocOf(ViewOf(view)).Model.Perspective = perspective;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EHw_View_GetAmbientOcclusion(EView* view) => DocOf(ViewOf(view)).Model.AmbientOcclusion;

    /// <summary>Turns ambient occlusion on where it is allowed, or off.</summary>
    internal static unsafe void EHw_View_SetAmbientOcclusion(EView* view, bool on) => DocOf(ViewOf(view)).Model.AmbientOcclusion = on && EHw_View_IsAmbientOcclusionAllowed(view);

    /// <summary>
    /// Ambient occlusion shades a model in 3D: it is allowed for a part or an assembly shown shaded
    /// (with or without edges).
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EHw_View_IsAmbientOcclusionAllowed(EView* view)
    {
        Model model = DocOf(ViewOf(view)).Model;
        return model.Kind != "drawing" && (model.RenderMode == 1 || model.RenderMode == 2);
    }

    /// <summary>
    /// Explodes the model in the view: the document's automatic explode (Explodes.cs), at once or
    /// from its start to be driven by the slider.
    /// </summary>
    internal static unsafe void EHw_View_ExplodeModel(EView* view, bool usingTicker) => DoAutoExplode((EDocument*)ViewOf(view).Document, usingTicker);

    /// <summary>Whether the model of the view's document differs from its file.</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EHw_View_IsDirty(EView* view) => DocOf(ViewOf(view)).Dirty;

    // The magnifier is the document's view's: these reach it through the document's view.

    private static unsafe MagnifierState MagnifierOf(EDocument* doc) => ViewOf(EDocument_GetActiveView(doc)).Magnifier;

    /// <summary>Moves the magnifier window; a move is reported with its new position.</summary>
    internal static unsafe void EDocument_MagnifierWindowChanged(EDocument* doc, double x, double y)
    {
        MagnifierState magnifier = MagnifierOf(doc);
        magnifier.Moving = true;
        if (magnifier.X == x && magnifier.Y == y)
            return;
        magnifier.X = x;
        magnifier.Y = y;
        Engine.Raise(doc, "HoopsMagnifierPosChanged", ((long)Math.Round(x), (long)Math.Round(y)));
    }

    internal static unsafe void EDocument_MagnifierWindowChangeDone(EDocument* doc) => MagnifierOf(doc).Moving = false;

    internal static unsafe void EDocument_SetRenderModeForMagnifier(EDocument* doc, int mode) => MagnifierOf(doc).RenderMode = mode;

    internal static unsafe void EDocument_SetMagnifierValue(EDocument* doc, double value) => MagnifierOf(doc).Value = value;

    internal static unsafe void EDocument_StartSectionInMagnifyingWindow(EDocument* doc, bool start) => MagnifierOf(doc).Section = start;

    internal static unsafe void EDocument_SetMagnifierBackgroundMode(EDocument* doc, int mode) => MagnifierOf(doc).BackgroundMode = mode;

    internal static unsafe void EDocument_InsertLight(EDocument* doc, int mode) => MagnifierOf(doc).Lights.Add(mode);

    /// <summary>Shows the overview window of the document's view.</summary>
    internal static unsafe void EDocument_ShowOverView(EDocument* doc) => ViewOf(EDocument_GetActiveView(doc)).OverviewShown = true;

    /// <summary>The document's segment browser, made on first use.</summary>
    internal static unsafe ESegmentBrowser_Mgr* GetSegmentBrowserMgr(EDocument* doc)
    {
        DocState state = Doc(doc);
        state.SegmentBrowser ??= new DocSegmentBrowserState { Document = state };
        return Engine.Get<ESegmentBrowser_Mgr>(state.SegmentBrowser);
    }

    /// <summary>The segment browser shows the segments of the document's view: it needs one.</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SegmentBrowserMgr_IsAllowed(ESegmentBrowser_Mgr* sb) => Engine.Of<DocSegmentBrowserState>(sb).Document.ActiveView != null;

    /// <summary>Opens the browser under the parent window (0: its own window); where it is not allowed, it does not open.</summary>
    internal static unsafe void SegmentBrowserMgr_OnLaunch(ESegmentBrowser_Mgr* sb, long parent)
    {
        if (SegmentBrowserMgr_IsAllowed(sb))
            NativeMethods.EmodelApplication_LaunchSegmentBrowser(sb, (HWND__*)parent);
    }
}

internal static unsafe partial class NativeMethods
{
    /// <summary>Registers the subscriber with the engine.</summary>
    internal static void emodelsubscriber_construct(EventSubscriberManager* subscriber) => Engine.Subscribe(subscriber);

    internal static void UnsubscribeAll(EventSubscriberManager* subscriber) => Engine.Unsubscribe(subscriber);
}
