// Stand-in for the native viewer engine, which holds the state the wrapper reads and writes and
// draws nothing: the document's animations, and which one each view plays.
using System.Collections.Generic;

/// <summary>An animation of the model.</summary>
internal class AnimationState
{
    public string Name { get; set; } = "";
    public bool Played { get; set; }
}

internal partial class Model
{
    public List<AnimationState> Animations { get; set; } = new List<AnimationState>();
}

internal partial class DocState
{
    /// <summary>The name of the animation the document's views play, or "".</summary>
    public string ActiveAnimation = "";
}

internal partial class Module1
{
    /// <summary>The animation manager of the view's document.</summary>
    internal static unsafe EModelAnimationMgr* EHw_View_GetAnimationMgr(HoopsView* view) => Engine.Get<EModelAnimationMgr>(DocOf(Engine.Of<ViewState>(view)));

    /// <summary>The animation the view plays (entry 0 of its list), or null.</summary>
    internal static unsafe EModelAnimation* EHw_View_GetAnimationEntry(HoopsView* view, int index)
    {
        DocState doc = DocOf(Engine.Of<ViewState>(view));
        AnimationState animation = index == 0 ? doc.Model.Animations.Find(a => a.Name == doc.ActiveAnimation) : null;
        return animation == null ? null : Engine.Get<EModelAnimation>(animation);
    }

    /// <summary>The manager's animation for the entry: the entry, when the manager holds it.</summary>
    internal static unsafe EModelAnimation* EModelAnimationMgr_GetAnimation(EModelAnimationMgr* mgr, EModelAnimation* entry) => entry != null && Engine.Of<DocState>(mgr).Model.Animations.Contains(Engine.Of<AnimationState>(entry)) ? entry : null;

    internal static unsafe EModelAnimation* EModelAnimation_GetPointer(EModelAnimation* animation) => animation;

    internal static unsafe void EModelAnimation_SetPlayed(EModelAnimation* animation, bool played) => Engine.Of<AnimationState>(animation).Played = played;
}
