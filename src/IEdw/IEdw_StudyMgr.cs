/*
 * Declares study navigation. Initialize returns success, GetRootNode and WrapID give IEdw_Study
 * nodes, and StudyNodeClicked takes a node's HoopsID rather than its ID. Legend, mesh, title and
 * option clicks each return a one-byte bool. Fixtures, forces and pressures are exposed as name
 * lists with Has flags, and HideOrShowNode acts on a node by name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IEdw
{
    public interface IEdw_StudyMgr
    {
        [return: MarshalAs(UnmanagedType.U1)]
        bool Initialize();
        IEdw_Study WrapID(Int64 ID);
        IEdw_Study GetRootNode();
        [return: MarshalAs(UnmanagedType.U1)]
        bool StudyNodeClicked(Int64 iHoopsID);
        [return: MarshalAs(UnmanagedType.U1)]
        bool OnLegendClicked();
        [return: MarshalAs(UnmanagedType.U1)]
        bool OnMeshClicked();
        [return: MarshalAs(UnmanagedType.U1)]
        bool OnTitleClicked();
        [return: MarshalAs(UnmanagedType.U1)]
        bool OnOptionClicked();

        bool HasFixtures { [return: MarshalAs(UnmanagedType.U1)] get; }
        List<string> Fixtures { get; }

        bool HasForces { [return: MarshalAs(UnmanagedType.U1)] get; }
        List<string> Forces { get; }

        bool HasPressures { [return: MarshalAs(UnmanagedType.U1)] get; }
        List<string> Pressures { get; }
        [return: MarshalAs(UnmanagedType.U1)]
        bool HideOrShowNode(string nodeName, [MarshalAs(UnmanagedType.U1)] bool hide);
        event SelectionChangedDelegate OnSelectionChanged;

        public delegate void SelectionChangedDelegate();
    }
}
