// Stand-in for the native viewer engine, which holds the state the wrapper reads and writes and
// draws nothing: the document's explode views, its automatic explode and the explode slider, the
// behaviors its parts can play, its multibody (model break) views and its annotation views. A name
// the model does not have is ignored, as the engine ignores it.
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>An explode view of the model, and whether it is shown exploded.</summary>
internal class ExplodeState
{
    public string Name { get; set; } = "";
    public bool Exploded { get; set; }
}

/// <summary>A behavior of the model: a motion its parts play.</summary>
internal class ExplodeBehaviorState
{
    public string Name { get; set; } = "";
    /// <summary>Whether the behavior can be played.</summary>
    public bool Valid { get; set; } = true;
    /// <summary>"stopped", "playing" or "paused".</summary>
    public string State { get; set; } = "stopped";
    /// <summary>Whether the parts it moves are at their home positions.</summary>
    public bool AtHome { get; set; } = true;
}

/// <summary>A multibody (model break) view of the model, and whether it is shown broken.</summary>
internal class ModelBreakViewState
{
    public string Name { get; set; } = "";
    public bool Broken { get; set; }
}

/// <summary>
/// An annotation view: its ID, its name, the path of the component it belongs to ("" for the
/// top-level document) and whether it is checked (shown).
/// </summary>
internal class AnnotationViewState
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public string Component { get; set; } = "";
    public bool Checked { get; set; }
}

internal partial class Model
{
    public List<ExplodeState> Explodes { get; set; } = new List<ExplodeState>();

    public List<ExplodeBehaviorState> ExplodeBehaviors { get; set; } = new List<ExplodeBehaviorState>();

    public List<ModelBreakViewState> ModelBreakViews { get; set; } = new List<ModelBreakViewState>();

    public List<AnnotationViewState> AnnotationViews { get; set; } = new List<AnnotationViewState>();

    /// <summary>The ID of the current annotation view, or -1.</summary>
    public int CurrentAnnotationView { get; set; } = -1;
}

internal partial class DocState
{
    /// <summary>Whether the automatic (default) explode is shown.</summary>
    public bool ExplodeAuto;

    /// <summary>How far the explode shown is along its path, in percent.</summary>
    public float ExplodeTick;

    /// <summary>Whether the explode is driven by the slider (ticker) rather than played at once.</summary>
    public bool ExplodeOnTicker;

    /// <summary>The explode slider's ratio, as last set.</summary>
    public float ExplodeSlideRatio;
}

internal partial class Module1
{
    // Explodes. One explode is shown at a time: an explode view or the automatic one. The engine
    // reports each change with ExplodeChanged (what changed, and the index of the explode view or
    // -1 for the automatic one) and where the explode now is with ExplodeTimer (0 to 1).

    internal static unsafe bool HasExplodes(EDocument* doc) => Doc(doc).Model.Explodes.Count > 0;

    internal static unsafe int GetExplodeCount(EDocument* doc) => Doc(doc).Model.Explodes.Count;

    internal static unsafe string GetExplodeName(EDocument* doc, int index) => Doc(doc).Model.Explodes[index].Name;

    /// <summary>Moves the explode shown to the given percentage and reports where it is.</summary>
    private static unsafe void MoveExplode(DocState state, float percent)
    {
        state.ExplodeTick = percent;
        Engine.Raise(state.Self, "ExplodeTimer", percent / 100f);
    }

    internal static unsafe void ExplodeOrCollapse(EDocument* doc, string name, bool explode)
    {
        DocState state = Doc(doc);
        int index = state.Model.Explodes.FindIndex(e => e.Name == name);
        if (index < 0)
            return;
        foreach (ExplodeState other in state.Model.Explodes)
            other.Exploded = false;
        state.Model.Explodes[index].Exploded = explode;
        state.ExplodeAuto = false;
        state.ExplodeOnTicker = false;
        MoveExplode(state, explode ? 100f : 0f);
        Engine.Raise(doc, "ExplodeChanged", (explode ? "Explode" : "Collapse", (long)index));
    }

    /// <summary>Takes the explode view back to its collapsed start.</summary>
    internal static unsafe void ResetExplode(EDocument* doc, string name)
    {
        DocState state = Doc(doc);
        int index = state.Model.Explodes.FindIndex(e => e.Name == name);
        if (index < 0)
            return;
        state.Model.Explodes[index].Exploded = false;
        state.ExplodeOnTicker = false;
        MoveExplode(state, 0f);
        Engine.Raise(doc, "ExplodeChanged", ("Reset", (long)index));
    }

    internal static unsafe void SetExplodeTick(EDocument* doc, float percent) => MoveExplode(Doc(doc), percent);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetExploded(EDocument* doc)
    {
        DocState state = Doc(doc);
        return state.ExplodeAuto || state.Model.Explodes.Exists(e => e.Exploded);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsWorkingOnTicker(EDocument* doc) => Doc(doc).ExplodeOnTicker;

    /// <summary>Only an assembly can be exploded automatically: its components move apart.</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetAutoExplodeNotPossible(EDocument* doc) => Doc(doc).Model.Kind != "assembly";

    internal static unsafe void SetHoopsSlideRatio(EDocument* doc, float ratio) => Doc(doc).ExplodeSlideRatio = ratio;

    internal static unsafe float GetHoopsSliderRatio(EDocument* doc) => Doc(doc).ExplodeSlideRatio;

    /// <summary>
    /// Explodes the model automatically: at once, or from its start to be driven by the slider.
    /// Nothing happens where the model cannot be exploded automatically.
    /// </summary>
    internal static unsafe void DoAutoExplode(EDocument* doc, bool usingTicker)
    {
        if (GetAutoExplodeNotPossible(doc))
            return;
        DocState state = Doc(doc);
        foreach (ExplodeState other in state.Model.Explodes)
            other.Exploded = false;
        state.ExplodeAuto = true;
        state.ExplodeOnTicker = usingTicker;
        MoveExplode(state, usingTicker ? 0f : 100f);
        Engine.Raise(doc, "ExplodeChanged", ("AutoExplode", -1L));
    }

    /// <summary>Takes the automatic explode back: the model is no longer exploded by it.</summary>
    internal static unsafe void ResetDefaultExplode(EDocument* doc)
    {
        DocState state = Doc(doc);
        state.ExplodeAuto = false;
        state.ExplodeOnTicker = false;
        MoveExplode(state, 0f);
        Engine.Raise(doc, "ExplodeChanged", ("ResetDefault", -1L));
    }

    // Behaviors.

    /// <summary>
    /// Whether the model has a behavior that can be played; writes whether another animation of
    /// the model is being played.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValidBehaviors(EDocument* doc, bool* anyOtherAnimationActive)
    {
        DocState state = Doc(doc);
        *anyOtherAnimationActive = state.Model.Animations.Exists(a => a.Played);
        return state.Model.ExplodeBehaviors.Exists(b => b.Valid);
    }

    internal static unsafe void StopBehaviorAnimations(EDocument* doc, bool alsoGoHome)
    {
        foreach (ExplodeBehaviorState behavior in Doc(doc).Model.ExplodeBehaviors)
        {
            behavior.State = "stopped";
            if (alsoGoHome)
                behavior.AtHome = true;
        }
    }

    internal static unsafe void PauseBehaviorAnimations(EDocument* doc)
    {
        foreach (ExplodeBehaviorState behavior in Doc(doc).Model.ExplodeBehaviors)
            if (behavior.State == "playing")
                behavior.State = "paused";
    }

    internal static unsafe void ResumeBehaviorAnimations(EDocument* doc)
    {
        foreach (ExplodeBehaviorState behavior in Doc(doc).Model.ExplodeBehaviors)
            if (behavior.State == "paused")
                behavior.State = "playing";
    }

    // Multibody views. One is shown broken at a time; the engine reports each change with
    // MBVChanged (what changed, and the index of the view or -1 for all of them).

    /// <summary>Whether the model has multibody views.</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EDocument_HasMBVs(EDocument* doc) => Doc(doc).Model.ModelBreakViews.Count > 0;

    internal static unsafe int GetMBVCount(EDocument* doc) => Doc(doc).Model.ModelBreakViews.Count;

    internal static unsafe string GetMBVName(EDocument* doc, int index) => Doc(doc).Model.ModelBreakViews[index].Name;

    internal static unsafe void ModelBreakOrUnbreak(EDocument* doc, string name, bool doBreak)
    {
        List<ModelBreakViewState> views = Doc(doc).Model.ModelBreakViews;
        int index = views.FindIndex(v => v.Name == name);
        if (index < 0)
            return;
        foreach (ModelBreakViewState other in views)
            other.Broken = false;
        views[index].Broken = doBreak;
        Engine.Raise(doc, "MBVChanged", (doBreak ? "Break" : "Unbreak", (long)index));
    }

    internal static unsafe void ResetMBV(EDocument* doc, string name)
    {
        List<ModelBreakViewState> views = Doc(doc).Model.ModelBreakViews;
        int index = views.FindIndex(v => v.Name == name);
        if (index < 0)
            return;
        views[index].Broken = false;
        Engine.Raise(doc, "MBVChanged", ("Reset", (long)index));
    }

    internal static unsafe void CollapseAllMBVViews(EDocument* doc)
    {
        foreach (ModelBreakViewState view in Doc(doc).Model.ModelBreakViews)
            view.Broken = false;
        Engine.Raise(doc, "MBVChanged", ("CollapseAll", -1L));
    }

    // Annotation views, of the document and of its components.

    internal static unsafe int GetAnnotViewCount(EDocument* doc) => Doc(doc).Model.AnnotationViews.Count;

    internal static unsafe int GetAnnotViewID(EDocument* doc, int index) => Doc(doc).Model.AnnotationViews[index].Id;

    internal static unsafe string GetAnnotViewName(EDocument* doc, int index) => Doc(doc).Model.AnnotationViews[index].Name;

    internal static unsafe string GetAnnotViewCompPath(EDocument* doc, int index) => Doc(doc).Model.AnnotationViews[index].Component;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsAnnotViewChecked(EDocument* doc, int index) => Doc(doc).Model.AnnotationViews[index].Checked;

    /// <summary>The ID of the current annotation view.</summary>
    internal static unsafe int GetCurrentAnnotViewID(EDocument* doc) => Doc(doc).Model.CurrentAnnotationView;
}
