// Stand-in for the native viewer engine, which holds the state the wrapper reads and writes and
// draws nothing: the components of an assembly (their tree, suppression, translucency and
// expansion; a caller's change of them goes on the document's undo list), the document's
// component position manager and units, and the display refreshes asked of the document. The
// component trees of drawing views are in ComponentTrees.cs.
using System;
using System.Collections.Generic;

/// <summary>A component of the model, with the components under it.</summary>
internal partial class ComponentState
{
    public long Id { get; set; }
    /// <summary>Whether the component is suppressed (the wrapper's Visibility).</summary>
    public bool Suppressed { get; set; }
    public bool Translucent { get; set; }
    /// <summary>Whether the component's node is expanded in the tree.</summary>
    public bool Expanded { get; set; }
    /// <summary>Whether the component is a SpeedPak node.</summary>
    public bool SpeedPak { get; set; }
    /// <summary>Whether the component's model has a single configuration.</summary>
    public bool SingleConfig { get; set; }
    /// <summary>Whether the component is shown when the model is opened.</summary>
    public bool DefaultVisibility { get; set; } = true;
    public List<ComponentState> Children { get; set; } = new List<ComponentState>();

    // Live only: the component above this one in the tree, or null for a root, and its document.
    internal ComponentState Parent;
    internal DocState Doc;
}

/// <summary>The document's component position manager: whether components are being moved, and how.</summary>
internal class ComponentPositionState
{
    public bool Moving { get; set; }
    /// <summary>The engine's number for the way components are moved.</summary>
    public int MoveMode { get; set; }
}

internal partial class Model
{
    /// <summary>The root components of the model, each with its children.</summary>
    public List<ComponentState> Components { get; set; } = new List<ComponentState>();

    /// <summary>The document's component position manager; absent when the document has none.</summary>
    public ComponentPositionState ComponentPositionMgr { get; set; }

    /// <summary>The document's unit code (the engine's number for it).</summary>
    public int ModelUnits { get; set; }
}

internal partial class DocState
{
    /// <summary>How many times the document's display was refreshed (Update).</summary>
    public int ComponentDisplayUpdates;
}

internal unsafe partial class ViewState
{
    /// <summary>Whether the view is in the component show-transition mode.</summary>
    public bool ComponentShowTransition;
}

internal static unsafe class Components
{
    internal static ComponentState Of(EScnComponent* component) => Engine.Of<ComponentState>(component);

    internal static EScnComponent* Address(ComponentState component) => component == null ? null : Engine.Get<EScnComponent>(component);

    /// <summary>
    /// The component of that ID in the document's tree, or null; every component passed on the way
    /// is tied to its parent and its document.
    /// </summary>
    internal static ComponentState Find(DocState doc, long id)
    {
        ComponentState found = null;
        foreach (ComponentState root in doc.Model.Components)
        {
            root.Parent = null;
            found = Find(doc, root, id) ?? found;
        }
        return found;
    }

    private static ComponentState Find(DocState doc, ComponentState component, long id)
    {
        component.Doc = doc;
        ComponentState found = component.Id == id ? component : null;
        foreach (ComponentState child in component.Children)
        {
            child.Parent = component;
            found = Find(doc, child, id) ?? found;
        }
        return found;
    }

    /// <summary>
    /// Makes a caller's change of the component (set(true)) and puts it on its document's undo
    /// list; each time it is made, undone (set(false)) or redone, the named event reports it with
    /// the component's ID.
    /// </summary>
    internal static void Change(EScnComponent* component, Action<bool> set, string name)
    {
        DocState doc = Of(component).Doc;
        Action<bool> apply = again =>
        {
            set(again);
            Engine.Raise(doc.Self, name, (long)component);
        };
        apply(true);
        doc.MarkModified((long)component, apply);
    }
}

internal static unsafe partial class NativeMethods
{
    internal static bool EComponent_IsSuppressed(EScnComponent* component) => Components.Of(component).Suppressed;

    /// <summary>Suppresses the component or brings it back; a change is reported as the components' visibility changing.</summary>
    internal static void EComponent_SetSuppression(EScnComponent* component, bool suppressed)
    {
        ComponentState state = Components.Of(component);
        if (state.Suppressed != suppressed)
            Components.Change(component, again => state.Suppressed = again == suppressed, "EDWComponentsVisibilityChanged");
    }

    internal static bool EComponent_GetIsSpeedPak(EScnComponent* component) => Components.Of(component).SpeedPak;

    /// <summary>
    /// Whether the component's model has a single configuration. The second argument (the wrapper
    /// always passes true) changes nothing in the answer here.
    /// </summary>
    internal static bool EComponent_IsSingleConfig(EScnComponent* component, bool inFlag) => Components.Of(component).SingleConfig;

    internal static bool EComponent_GetTranslucency(EScnComponent* component) => Components.Of(component).Translucent;

    /// <summary>Makes the component translucent or opaque; a change is reported as the components' translucency changing.</summary>
    internal static void EComponent_SetTranslucency(EScnComponent* component, bool translucent)
    {
        ComponentState state = Components.Of(component);
        if (state.Translucent != translucent)
            Components.Change(component, again => state.Translucent = again == translucent, "EDWComponentsTranslucencyChanged");
    }

    internal static bool EComponent_IsExpanded(EScnComponent* component) => Components.Of(component).Expanded;

    internal static void EComponent_SetExpand(EScnComponent* component, bool expanded) => Components.Of(component).Expanded = expanded;

    /// <summary>The component above this one, or null for a root component.</summary>
    internal static EScnComponent* EComponent_GetParent(EScnComponent* component) => Components.Address(Components.Of(component).Parent);

    /// <summary>The root component above this one: the component itself when it is a root.</summary>
    internal static EScnComponent* EComponent_GetRootComponent(EScnComponent* component)
    {
        ComponentState state = Components.Of(component);
        while (state.Parent != null)
            state = state.Parent;
        return Components.Address(state);
    }

    internal static bool EComponent_GetDefaultVisibility(EScnComponent* component) => Components.Of(component).DefaultVisibility;
}

internal partial class Module1
{
    /// <summary>The component's ID in the model.</summary>
    internal static unsafe long EComponent_GetId(EScnComponent* component) => Engine.Of<ComponentState>(component).Id;

    /// <summary>Constructs a point at the origin in the given block.</summary>
    internal static unsafe EGeoPoint* EGeoPoint_Construct(EGeoPoint* point)
    {
        point->x = point->y = point->z = 0f;
        return point;
    }

    /// <summary>The document's component position manager, or null when it has none.</summary>
    internal static unsafe EComp_ComponentPositionMgr* EDocument_GetComponentPositionMgr(EDocument* doc)
    {
        ComponentPositionState posMgr = Doc(doc).Model.ComponentPositionMgr;
        return posMgr == null ? null : Engine.Get<EComp_ComponentPositionMgr>(posMgr);
    }

    /// <summary>Whether components are being moved.</summary>
    internal static unsafe bool EComp_ComponentPositionMgr_IsMoving(EComp_ComponentPositionMgr* posMgr) => Engine.Of<ComponentPositionState>(posMgr).Moving;

    internal static unsafe void EComp_ComponentPositionMgr_SetMoving(EComp_ComponentPositionMgr* posMgr, bool moving) => Engine.Of<ComponentPositionState>(posMgr).Moving = moving;

    internal static unsafe void EComp_ComponentPositionMgr_SetMoveMode(EComp_ComponentPositionMgr* posMgr, int mode) => Engine.Of<ComponentPositionState>(posMgr).MoveMode = mode;

    // The document's units are a part of the document that the wrapper names no type for; the
    // engine answers for them through the document itself.
    internal static unsafe EDocument* EDocument_GetUnits(EDocument* doc) => doc;

    /// <summary>The document's unit code.</summary>
    internal static unsafe int GetUnitCode(EDocument* units) => Doc(units).Model.ModelUnits;

    internal static unsafe void EHw_View_SetComponentShowTransition(HoopsView* view, bool showTransition) => Engine.Of<ViewState>(view).ComponentShowTransition = showTransition;

    /// <summary>Refreshes the document's display; the engine draws nothing, so it only counts it.</summary>
    internal static unsafe void EDocument_RefreshDisplay(EDocument* doc, bool inRedraw) => Doc(doc).ComponentDisplayUpdates++;
}
