/*
 * Wraps a native scene-component pointer and exposes its state as properties, each forwarding to
 * one native getter or setter. Identity is the pointer value itself: ID, ParentID and
 * RootComponentID all cast native pointers to long. As a result, wrappers around the same native
 * component report equal IDs, and a null parent or root pointer comes back as 0. The wrapper keeps
 * no state of its own besides the pointer, so every read goes to native code and reflects the
 * component's current state.
 */
using IEdw;
using System;
using System.Runtime.InteropServices;
using static NativeMethods;

internal class Edw_Component: IEdw.IEdw_Component
{
    /// <summary>
    /// Not owned: nothing here frees it, so the native component has to outlive this wrapper for
    /// the properties to stay usable.
    /// </summary>
    private unsafe EScnComponent* mComp;

    public unsafe Edw_Component(EScnComponent* comp)
    {
        mComp = comp;
    }

    public virtual unsafe long ID
    {
        get {
            return (long)mComp;
        }
    }

    /// <summary>
    /// The getter reads the suppression state and the setter writes it, so true here means shown
    /// and false suppressed.
    /// </summary>
    public virtual unsafe bool Visibility
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            bool result = !EComponent_IsSuppressed(mComp);
            GC.KeepAlive(this);
            return result;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            // Example: assigning false passes true to the native call, which suppresses the
            // component; assigning true lifts the suppression.
            EComponent_SetSuppression(mComp, !value);
            GC.KeepAlive(this);
        }
    }

    public virtual unsafe bool IsSpeedPakNode
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            bool result = EComponent_GetIsSpeedPak(mComp);
            GC.KeepAlive(this);
            return result;
        }
    }

    public virtual unsafe bool IsSingleConfig
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            bool result = EComponent_IsSingleConfig(mComp, true);
            GC.KeepAlive(this);
            return result;
        }
    }

    public virtual unsafe bool Translucency
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            bool result = EComponent_GetTranslucency(mComp);
            GC.KeepAlive(this);
            return result;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            EComponent_SetTranslucency(mComp, value);
            GC.KeepAlive(this);
        }
    }

    public virtual unsafe bool IsExpanded
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            bool result = EComponent_IsExpanded(mComp);
            GC.KeepAlive(this);
            return result;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            EComponent_SetExpand(mComp, value);
            GC.KeepAlive(this);
        }
    }

    public virtual unsafe long ParentID
    {
        get
        {
            EScnComponent* result = EComponent_GetParent(mComp);
            GC.KeepAlive(this);
            return (long)result;
        }
    }

    public virtual unsafe long RootComponentID
    {
        get
        {
            EScnComponent* result = EComponent_GetRootComponent(mComp);
            GC.KeepAlive(this);
            return (long)result;
        }
    }

    public virtual unsafe bool DefaultVisibility
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            bool result = EComponent_GetDefaultVisibility(mComp);
            GC.KeepAlive(this);
            return result;
        }
    }


}
