/*
 * Declares the contract for one open document as seen from managed code: loading and saving,
 * file-path state, view creation, document-wide flags, scene settings, lifecycle events, and
 * accessors that return per-feature manager interfaces. Several of those managers, such as
 * drawing, explode, markup, study and table, are declared alongside and are reached only through
 * the Get…Mgr calls here. Every bool that crosses this contract is annotated to marshal as a
 * single byte, so both sides agree on its size when it is bound across interop. Documents can be
 * linked to a parent and to child documents.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace IEdw
{
    public interface IEdw_Doc
    {
        /// <summary>
        /// Returns a raw pointer to the native document structure. The unsafe modifier means both
        /// implementers and callers need an unsafe context, and nothing in the signature ties the
        /// pointer to a lifetime.
        /// </summary>
        unsafe EI_Document* Document();
        /// <summary>
        /// The view returned here has the same E_NET.E_NET_View_Base type that DestroyView takes,
        /// so the two calls form a pair.
        /// </summary>
        E_NET.E_NET_View_Base CreateNewView();
        void DestroyView(E_NET.E_NET_View_Base view);

        void Destroy();
        /// <summary>
        /// Returns an int where Save and SaveAs return a bool. The separate second path travels
        /// with the file path, and start, progress and finish events for loading are declared
        /// below.
        /// </summary>
        int LoadFromFile(string fileNameAndPath, string swmatpath);
        void CreateNewEmptyModel(string path);
        /// <summary>
        /// U1 marshals the bool as one byte. The same annotation is on each bool return, parameter
        /// and property accessor in this interface, including the delegate parameters.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsInsideVM();
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsLocked();
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetOpenedReadOnly();
        /// <summary>
        /// Read-only, RealView and RS best-appearance state are plain get/set method pairs rather
        /// than properties, each with its own one-byte bool.
        /// </summary>
        void SetOpenedReadOnly([MarshalAs(UnmanagedType.U1)] bool read_only);
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetEnableRealView();
        void SetEnableRealView([MarshalAs(UnmanagedType.U1)] bool enable_RealView);
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetUseRSForBestAppearance();
        void SetUseRSForBestAppearance([MarshalAs(UnmanagedType.U1)] bool isRSBestAppearanceMode);
        void DestroyTheFile();
        void DumpAsHMF(string fileNameAndPath);
        [return: MarshalAs(UnmanagedType.U1)]
        bool Save();
        [return: MarshalAs(UnmanagedType.U1)]
        bool SaveAs(string fileNameAndPath);
        [return: MarshalAs(UnmanagedType.U1)]
        bool SaveAsHWF(string HWF);
        /// <summary>
        /// Three independent path strings are held: the document's file name and path, the file
        /// being opened, and a disc path. Each has its own getter and setter, and nothing in this
        /// contract keeps them in step.
        /// </summary>
        string FilenameAndPath();
        void SetFilenameAndPath(string fileName);
        string GetFileBeingOpened();
        void SetFileBeingOpened(string fileName);
        string GetFileDiscPath();
        void SetFileDiscPath(string fileDiscPath);
        /// <summary>
        /// Parent and child links are set by separate calls. Nothing here makes SetParentDoc imply
        /// AddChildReferrence or the reverse, so linking code should make both calls to keep
        /// GetParentDoc and ChildDocs consistent.
        /// </summary>
        IEdw_Doc GetParentDoc();
        void SetParentDoc(IEdw_Doc parentDoc);
        void AddChildReferrence(IEdw_Doc childDoc);
        void RemoveChildReferrence(IEdw_Doc childDoc);
        /// <summary>
        /// Markup and normal modes are entered by two separate calls, and no getter for the current
        /// mode is declared here.
        /// </summary>
        void SetDocInMarkUpMode();
        void SetDocInNormalMode();
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsExportSTLOkay();
        void SetTempFile([MarshalAs(UnmanagedType.U1)] bool isTemp);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsTempFile();
        float GetUnitConversionFactorForHEFiles();

        /// <summary>
        /// A 64-bit identifier for the document.
        /// </summary>
        long ID { get; }
        bool isAssembly { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool Has3dViews { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool HasAnnotations { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool IsLegendVisible { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool IsTitleVisible { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool IsMeshVisible { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool HasNamedViews { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool HasMBVs { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool isPart { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool isDrawing { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool isRenderSystem { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool isVRPlaying { [return: MarshalAs(UnmanagedType.U1)] get; }

        bool isShading { [return: MarshalAs(UnmanagedType.U1)] get; }

        bool isMoveComponentAvailable { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool is2DModelVisible { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool hasSelectedNormal { [return: MarshalAs(UnmanagedType.U1)] get; }
        bool IsThirdPartyDataPresent { [return: MarshalAs(UnmanagedType.U1)] get; }
        int ThirdPartyDataType { get; }

        /// <summary>
        /// Unlike the read-only flags above, callers can write these flags, and the param
        /// annotation keeps each setter's bool at one byte as well.
        /// </summary>
        bool OnceFileLoaded { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool OnceNewUILoaded { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool IsUndoEnabled { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool IsRedoEnabled { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool HasNoSection { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }
        bool HasShowAll3dViews { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }

        int AttachmentId { get; set; }
        List<IEdw_Doc> ChildDocs { get; }

        string SelectedSky { get; set; }
        string SelectedFloor { get; set; }
        int SelectedLightIntensity { get; set; }
        int SelectedFloorSize { get; set; }

        bool HorizonFadeEnabled { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }               // Enable/Disable the horizon fade effect
        bool ShadowEnabled { [return: MarshalAs(UnmanagedType.U1)] get; [param: MarshalAs(UnmanagedType.U1)] set; }                    // Enable/Disable display of Shadow

        /// <summary>
        /// Applies a whole settings object at once and returns an int. The individual sky, floor,
        /// light and shadow values above are instead set through properties.
        /// </summary>
        int SetSceneSettings(IEdw_SceneSettings ss);

        /// <summary>
        /// Each event uses a delegate type nested in this interface, so outside code names it with
        /// the interface prefix, for example IEdw_Doc.DocStatusDelegate.
        /// </summary>
        event DocFileLoadStartedDelegate OnDocFileLoadStarted;
        event DocFileLoadingDelegate OnDocFileLoading;
        event DocFileLoadFinishedDelegate OnDocFileLoadFinished;
        event DocFileSaveStartedDelegate OnDocFileSaveStarted;
        event DocFileSaveFinishedDelegate OnDocFileSaveFinished;
        event DocFileNameChangedDelegate OnDocFileNameChanged;
        event DocStatusDelegate OnDocStatus;
        event DocMarkupFileOpenDone OnDocMarkupFileOpenDone;
        event DropFileDone OnDropFileDone;
        event UndoMenuChange OnUndoMenuChange;
        event RedoMenuChange OnRedoMenuChange;
        event Win32ModalDialog OnWin32ModalDialog;

        void DisconnectAllMgrs();
        /// <summary>
        /// Each accessor returns the document's manager for one feature area, and the caller does
        /// not construct these objects.
        /// </summary>
        IEdw_CommandMgr GetCommandMgr();
        IEdw_ConfigMgr GetConfigMgr();

        IEdw_ComponentMgr GetComponentMgr();

        IEdw_DrawingMgr GetDrawingMgr();
        IEdw_AnimationMgr GetAnimationMgr();
        IEdw_ExplodeMgr GetExplodeMgr();
        IEdw_MBVMgr GetMBVMgr();
        IEdw_3DPointerMgr Get3DPointerMgr();
        IEdw_3DViewsMgr Get3DViewsMgr();
        IEdw_AnnotationMgr GetAnnotationMgr();
        IEdw_ViewingMgr GetViewingMgr();
        IEdw_LayerMgr GetLayerMgr();
        IEdw_Info GetInfo();
        IEdw_MassProperties GetMassProperties();
        IEdw_FileProperties GetFileProperties();
        IEdw_OverviewMgr GetOverviewMgr();
        IEdw_LayoutMgr GetLayoutMgr();
        IEdw_TableMgr GetTableMgr();
        IEdw_WeldBeadMgr GetWeldBeadMgr();
        IEdw_MarkupMgr GetMarkupMgr();
        IEdw_StampMgr GetStampMgr();
        IEdw_SegmentBrowserMgr GetSegmentBrowserMgr();
        IEdw_StudyMgr GetStudyMgr();
        IEdw_MagnifierMgr GetMagnifierMgr();

        /// <summary>
        /// GetNSnode takes the node object as an argument and returns only an int. SelectNSnode
        /// instead identifies a node by a uint id together with an int type code.
        /// </summary>
        int GetNSnode(IEdw_NSnode node);
        int SelectNSnode(uint nodeid, int type);
        /// <summary>
        /// Returns error text as a string, alongside the calls above that report only an int or a
        /// bool.
        /// </summary>
        string GetLastError();


        /*******  delegates starting *************************************************/
        public delegate void DocFileLoadStartedDelegate();
        /// <summary>
        /// Load progress arrives as a float, and this signature does not fix its scale.
        /// </summary>
        public delegate void DocFileLoadingDelegate(float percentDone);
        public delegate void DocFileLoadFinishedDelegate();
        public delegate void DocFileSaveStartedDelegate();
        public delegate void DocFileSaveFinishedDelegate();
        public delegate void DocFileNameChangedDelegate(string filenameAndPath);
        public delegate void DocStatusDelegate(string statusMessage);
        public delegate void DocMarkupFileOpenDone();
        public delegate void DropFileDone(string filename);
        /// <summary>
        /// These callbacks carry the same one-byte bool marshaling as the methods, so callbacks
        /// raised from native code match their layout.
        /// </summary>
        public delegate void UndoMenuChange([MarshalAs(UnmanagedType.U1)] bool enable);
        public delegate void RedoMenuChange([MarshalAs(UnmanagedType.U1)] bool enable);
        public delegate void Win32ModalDialog([MarshalAs(UnmanagedType.U1)] bool val);
        /****** delegates ending **************/
    }
}
