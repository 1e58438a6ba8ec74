// Stand-in for the native viewer engine, which holds the state the wrapper reads and writes and
// draws nothing: the engine's native types, as the wrapper names them. Each is an opaque block
// at a stable unmanaged address (Engine.New); its state lives in the engine's registry under that
// address. The engine's calls on them are in the other files of this folder.
global using EDocument = EModelViewOwn.EDocument;
global using EScnConfig = EModelViewOwn.EScnConfig;
global using EScnDisplayState = EModelViewOwn.EScnDisplayState;
global using EScnTable = EModelViewOwn.EScnTable;
global using EScnView = EModelViewOwn.EScnView;
global using EStudyNodeData = EModelViewOwn.EStudyNodeData;
global using EView = EModelViewOwn.EView;

using System.Runtime.InteropServices;

namespace EModelViewOwn
{
    public partial struct EDocument { }
    public partial struct EScnConfig { }
    public partial struct EScnDisplayState { }
    public partial struct EScnDisplayStateUI { }
    public partial struct EScnSegment { }
    public partial struct EScnTable { }
    public partial struct EScnView { }
    public partial struct EStudyNodeData { }
    public partial struct EView { }
}

namespace ETModelViewOwn
{
    public partial struct ThirdPartyDataParser { }
    public partial struct CustomProperties { }
    public partial struct ConfigSpecificProperty { }
}

// Namespaces the wrapper imports; their types are the global ones below.
namespace EGrafixOwn { internal struct Namespace { } }
namespace EGeometryOwn { internal struct Namespace { } }
namespace ETVFacetOwn { internal struct Namespace { } }
namespace ETVAttributeDataOwn { internal struct Namespace { } }
namespace EModelCALOwn { internal struct Namespace { } }
namespace EModelTransferOWN { internal struct Namespace { } }
namespace EDrawingsSWIGProxy { internal struct Namespace { } }
namespace IEdwNS { internal struct Namespace { } }

public partial struct EI_Document { }
public partial struct EI_View { }
public partial struct Event { }
public partial struct EApplication { }
public partial struct ESegmentBrowser_Mgr { }
public partial struct EModelOptions { }
public partial struct EOptions { }
public partial struct EOptionsMgr { }
public partial struct HWND__ { }
public partial struct HoopsView { }
public partial struct EModelAnimationMgr { }
public partial struct EModelAnimation { }
public partial struct EScnComponent { }
public partial struct EScnComponentTree { }
public partial struct EScnComponentIdSorter { }
public partial struct EComp_ComponentPositionMgr { }
public partial struct ECmdDisplaySegment { }
public partial struct EScnLayer { }
public partial struct EScnSheet { }
public partial struct EScnWeldBead { }
public partial struct EMrk_Markup { }
public partial struct EDbEntity { }

/// <summary>A point as three floats.</summary>
[StructLayout(LayoutKind.Sequential)]
public partial struct EGeoPoint
{
    public float x, y, z;
}

/// <summary>
/// The engine's subscriber: 56 bytes whose first 8 hold the gcroot slot of the managed subscriber
/// (Module1.EventSubscriberManager_Construct).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 56)]
public partial struct EventSubscriberManager
{
    private long mSubscriber;
}
