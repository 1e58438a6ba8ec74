// Stand-in for the native viewer engine, which holds the state the wrapper reads and writes and
// draws nothing: the application (editions, read-only flag, news feed, segment browser) and the
// options store with its defaults and its registry.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

/// <summary>The application's state. No edition is licensed here, and nothing sets one.</summary>
internal class ApplicationState
{
    public readonly bool Professional, Education, Sdk, StudentEdition;
    public bool ReadOnly;
    public bool FeedInitialized;
    public List<string> FeedLinks = new List<string>();
    public int NewsOpened;
    public readonly List<string> LinksOpened = new List<string>();
}

internal class SegmentBrowserState
{
    public IntPtr Parent;
    public bool Launched;
    public int Refreshes, Fits;
}

internal static unsafe partial class NativeMethods
{
    private static EApplication* sApplication;

    /// <summary>The one application of the process, made on first use.</summary>
    internal static EApplication* EmodelApplication_GetInstance()
    {
        if (sApplication == null)
            sApplication = Engine.New<EApplication>(new ApplicationState());
        return sApplication;
    }

    private static ApplicationState App(EApplication* app) => Engine.Of<ApplicationState>(app);

    /// <summary>Ends the application; the next GetInstance makes a new one.</summary>
    internal static void EmodelApplication_Shutdown(EApplication* app)
    {
        if (app == sApplication)
            sApplication = null;
        Engine.Free(app);
    }

    internal static bool EmodelApplication_IsProfessionalVersion(EApplication* app) => App(app).Professional;

    internal static bool EmodelApplication_IsSolidworksEDU(EApplication* app) => App(app).Education;

    internal static bool EmodelApplication_IsSolidworksSDK(EApplication* app) => App(app).Sdk;

    internal static bool EmodelApplication_IsSolidworksSE(EApplication* app) => App(app).StudentEdition;

    internal static void* EmodelApplication_GetCOMHandleToApp(EApplication* app) => app;

    internal static long EmodelApplication_GetRssFeedTotalLines(EApplication* app) => App(app).FeedInitialized ? App(app).FeedLinks.Count : 0;

    internal static void EmodelApplication_OnRssNewsButtonClick(EApplication* app) => App(app).NewsOpened++;

    /// <summary>Opens the link of one feed item; an index outside the feed opens nothing.</summary>
    internal static void EmodelApplication_OnRssLinkClick(EApplication* app, int iWhichOne)
    {
        if (iWhichOne >= 0 && iWhichOne < EmodelApplication_GetRssFeedTotalLines(app))
            App(app).LinksOpened.Add(App(app).FeedLinks[iWhichOne]);
    }

    internal static bool EmodelApplication_IsRssFeedInitialized(EApplication* app) => App(app).FeedInitialized;

    /// <summary>
    /// Starts the feed. No news server is reached from here: the feed's lines are the items of the
    /// local RSS file that EDW_RSS_FEED names (none when it names none).
    /// </summary>
    internal static bool EmodelApplication_InitializeRssFeed(EApplication* app)
    {
        string feed = Environment.GetEnvironmentVariable("EDW_RSS_FEED");
        if (!string.IsNullOrEmpty(feed))
            App(app).FeedLinks = XDocument.Load(feed).Descendants("item").Select(item => (string)item.Element("link")).ToList();
        return App(app).FeedInitialized = true;
    }

    internal static void EmodelApplication_SetReadOnly(EApplication* app, bool bVal) => App(app).ReadOnly = bVal;

    internal static bool EmodelApplication_GetReadOnly(EApplication* app) => App(app).ReadOnly;

    internal static ESegmentBrowser_Mgr* EmodelApplication_CreateSegmentBrowserMgr(long reserved) => Engine.New<ESegmentBrowser_Mgr>(new SegmentBrowserState());

    internal static void EmodelApplication_LaunchSegmentBrowser(ESegmentBrowser_Mgr* sb, HWND__* hWnd)
    {
        SegmentBrowserState state = Engine.Of<SegmentBrowserState>(sb);
        state.Parent = (IntPtr)hWnd;
        state.Launched = true;
    }

    internal static void EmodelApplication_SegmentBrowserMgr_Refresh(ESegmentBrowser_Mgr* sb) => Engine.Of<SegmentBrowserState>(sb).Refreshes++;

    internal static void EmodelApplication_SegmentBrowserMgr_FitWindow(ESegmentBrowser_Mgr* sb, HWND__* hWnd)
    {
        SegmentBrowserState state = Engine.Of<SegmentBrowserState>(sb);
        state.Parent = (IntPtr)hWnd;
        state.Fits++;
    }
}

/// <summary>The rendering options of the process.</summary>
public unsafe partial struct EModelOptions
{
    internal enum eGFXRenderingMode
    {
        GFXRENDERING_DEFAULT,
        GFXRENDERING_VIDEO_GL,
        GFXRENDERING_VIDEO_GL_MTHREADED,
        GFXRENDERING_VIDEO_GL_NDC,
        GFXRENDERING_WEBGL
    }

    private eGFXRenderingMode mMode;
    private int mAlwaysShowWarningWatermark;
    private static EModelOptions* sInstance;

    internal static EModelOptions* GetInstance()
    {
        if (sInstance == null)
            sInstance = (EModelOptions*)NativeMemory.AllocZeroed((nuint)sizeof(EModelOptions));
        return sInstance;
    }

    internal eGFXRenderingMode GetGFXRenderingMode() => mMode;

    internal void SetGFXRenderingMode(eGFXRenderingMode mode) => mMode = mode;

    internal int AlwaysShowWarningWatermark => mAlwaysShowWarningWatermark;

    internal void SetAlwaysShowWarningWatermark(int show) => mAlwaysShowWarningWatermark = show;
}

/// <summary>The per-document options of the process.</summary>
public unsafe partial struct EOptions
{
    private bool mNdcRendering;
    private static EOptions* sInstance;

    internal static EOptions* GetInstance()
    {
        if (sInstance == null)
            sInstance = (EOptions*)NativeMemory.AllocZeroed((nuint)sizeof(EOptions));
        return sInstance;
    }

    internal EOptions* GetDocumentOptions() => (EOptions*)Engine.Self(ref this);

    internal bool NdcRendering => mNdcRendering;

    internal void SetNdcRendering(bool on) => mNdcRendering = on;
}

/// <summary>
/// The options store: each option's default, the values set since the last reset, and the values
/// last written to the registry. An option is known once it has a default or a value.
/// </summary>
internal class OptionsStore
{
    public readonly Dictionary<string, object> Defaults = new Dictionary<string, object>
    {
        ["LengthUnit"] = "mm",
        ["DecimalPlaces"] = 2,
        ["ZoomSpeed"] = 1.0f
    };
    public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
    public readonly Dictionary<string, object> Registry = new Dictionary<string, object>();
    public int DialogsShown;

    public object Get(string name) => Values.TryGetValue(name, out object value) || Registry.TryGetValue(name, out value) ? value : GetDefault(name);

    public object GetDefault(string name) => Defaults.TryGetValue(name, out object value) ? value : throw new ArgumentException("Unknown option: " + name, nameof(name));
}

public unsafe partial struct EOptionsMgr
{
    private static EOptionsMgr* sInstance;

    internal static EOptionsMgr* GetInstance()
    {
        if (sInstance == null)
            sInstance = Engine.New<EOptionsMgr>(new OptionsStore());
        return sInstance;
    }

    internal OptionsStore Store => Engine.Of<OptionsStore>(Engine.Self(ref this));

    internal string GetString(string name) => Convert.ToString(Store.Get(name));

    internal int GetInt(string name) => Convert.ToInt32(Store.Get(name));

    internal float GetFloat(string name) => Convert.ToSingle(Store.Get(name));

    internal string GetDefaultString(string name) => Convert.ToString(Store.GetDefault(name));

    internal int GetDefaultInt(string name) => Convert.ToInt32(Store.GetDefault(name));

    internal float GetDefaultFloat(string name) => Convert.ToSingle(Store.GetDefault(name));

    internal void Set(string name, object value) => Store.Values[name] = value;

    internal int DialogsShown => Store.DialogsShown;

    /// <summary>Opens the options dialog; the stand-in draws it nowhere and counts it.</summary>
    internal void ShowOptionsDialog() => Store.DialogsShown++;

    /// <summary>Writes the current values to the registry.</summary>
    internal void WriteToRegistry()
    {
        foreach (KeyValuePair<string, object> option in Store.Values)
            Store.Registry[option.Key] = option.Value;
    }

    /// <summary>Reads the values last written to the registry back: the values set since are dropped, so
    /// each option reads its registry value or default.</summary>
    internal void ReadFromRegistry() => Store.Values.Clear();
}
