// Stand-in for the native viewer engine, which holds the state the wrapper reads and writes and
// draws nothing: the component tree of each drawing view, whose roots the model file lists per
// view name.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using StlInternals;

/// <summary>The component tree of a drawing view.</summary>
internal class ComponentTreeState
{
    public DrawingViewState View;
}

internal partial class Model
{
    /// <summary>
    /// The root components of each drawing view: per view name, the IDs of the components (at any
    /// depth of the model's tree) that are the roots of that view's component tree.
    /// </summary>
    public Dictionary<string, List<long>> DrawingViewComponents { get; set; } = new Dictionary<string, List<long>>();
}

internal static class ComponentTrees
{
    private static readonly ConditionalWeakTable<DrawingViewState, ComponentTreeState> sTrees = new ConditionalWeakTable<DrawingViewState, ComponentTreeState>();

    /// <summary>The component tree of the drawing view, the same one on every call.</summary>
    internal static ComponentTreeState Of(DrawingViewState view) => sTrees.GetValue(view, v => new ComponentTreeState { View = v });
}

internal partial class Module1
{
    /// <summary>The component tree of the drawing view, or null when the view is no drawing view.</summary>
    internal static unsafe EScnComponentTree* EScnView_GetComponentTree(EScnView* view)
    {
        DrawingViewState state = Drawings.View(view);
        return state == null ? null : Engine.Get<EScnComponentTree>(ComponentTrees.Of(state));
    }

    /// <summary>
    /// Copies the tree's root components into the vector, in the order the model lists them for the
    /// view; IDs that are no component of the view's document are left out.
    /// </summary>
    internal static unsafe void EComponentTree_GetRootComponents(EScnComponentTree* tree, ComponentVector* roots)
    {
        List<IntPtr> found = new List<IntPtr>();
        DrawingViewState view = Engine.Of<ComponentTreeState>(tree).View;
        DocState doc = view.Sheet?.Doc;
        if (doc != null && doc.Model.DrawingViewComponents.TryGetValue(view.Name, out List<long> ids))
        {
            foreach (long id in ids)
            {
                ComponentState component = Components.Find(doc, id);
                if (component != null)
                    found.Add((IntPtr)Components.Address(component));
            }
        }
        Engine.FillVector(roots, found);
    }
}
