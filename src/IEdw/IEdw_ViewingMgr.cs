/*
 * Declares how callers drive a document's view: camera moves, standard views, render modes,
 * stepping through saved views, explode, undo and redo. It also declares the events the viewer
 * raises when the camera, selection, scene or model changes. Commands take no arguments and return
 * nothing, so callers learn the outcome from these events or by reading CurrentView and
 * CurrentRenderMode again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IEdw
{
    /// <summary>
    /// Contract for navigating and displaying the document's view: camera, standard views, render
    /// modes, undo and redo, and viewer events.
    /// </summary>
    public interface IEdw_ViewingMgr
    {
        /********** Properties ***********/
        int CurrentView { get; }
        /// <summary>
        /// Both this and CurrentView are plain ints with no enum, and neither can be set directly;
        /// only the view and render-mode commands change them.
        /// </summary>
        int CurrentRenderMode { get; }
        bool Perspective { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool AmbientOcclusion { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        /// <summary>
        /// Has no setter. Read it before setting AmbientOcclusion.
        /// </summary>
        bool AmbientOcclusionAllowed { [return: MarshalAs(UnmanagedType.U1)] get; }

        /// <summary>
        /// The commands below are posted to the view's window, so their effect is not yet visible
        /// when the call returns; ExplodeModel and IsDirty run at once.
        /// </summary>
        void MouseWheel(ulong wParam, long lParam);
        void ZoomToFit();
        void ZoomWindow();
        void ZoomInOut();
        void Magnify();
        void Home();
        void PointerReset();
        void Rotate();
        void Pan();
        void ShowHideAllAnnotations();
        void Shaded();
        void ShadedEdges();
        void HiddenLine();
        void HiddenLinesRemoved();
        void HiddenLinesVisible();
        void FrontView();
        void LeftView();
        void RightView();
        void TopView();
        void BottomView();
        void BackView();
        void IsoView();
        void NormalToView();
        /// <summary>
        /// These four step through the views in order, with no index argument.
        /// </summary>
        void ViewsPlay();
        void ViewsStop();
        void ViewsNext();
        void ViewsPrevious();
        void Properties();
        void ExplodeModel([MarshalAs(UnmanagedType.U1)] bool iIsUsingTicker);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsDirty();
        /// <summary>
        /// Undo and Redo take no argument and return no result.
        /// </summary>
        void Undo();
        void Redo();

        event CameraChangeDelegate OnCameraChange;
        event CameraChangeFinishedDelegate OnCameraChangeFinished;
        event ViewChangeCompleteDelegate OnViewChangeCompleted;
        event ClickEmptySpaceDelegate OnClickEmptySpace;
        event FaceSelectionChangedDelegate OnFaceSelectionChanged;
        event ComponentSelectionChangedDelegate OnComponentSelectionChanged;
        event UpdateUIDelegate OnUpdateUI;
        event ModelModifiedDelegate OnModelModified;
        event SceneModifiedDelegate OnSceneModified;


        /// <summary>
        /// Passes an Int64 id and an int type; SceneModifiedDelegate has the same shape.
        /// </summary>
        public delegate void CameraChangeDelegate(Int64 id, int type);
        public delegate void CameraChangeFinishedDelegate();
        public delegate void ViewChangeCompleteDelegate();
        public delegate void ClickEmptySpaceDelegate();
        public delegate void FaceSelectionChangedDelegate();
        public delegate void ComponentSelectionChangedDelegate();
        public delegate void UpdateUIDelegate();
        /// <summary>
        /// The modified flag is marshalled as a one-byte bool, the same as the bool properties.
        /// </summary>
        public delegate void ModelModifiedDelegate(Int64 id, [MarshalAs(UnmanagedType.U1)] bool modified);
        public delegate void SceneModifiedDelegate(Int64 id, int type);
    }
}
