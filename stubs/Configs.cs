// Stand-in for the native viewer engine, which holds the state the wrapper reads and writes and
// draws nothing: the configurations of a model (which one is active, their 3D views and preview
// images) and the display states of each configuration with their links to it.
using System;
using System.Collections.Generic;
using StlInternals;

/// <summary>A configuration of the model.</summary>
internal class ConfigurationState
{
    public string Name { get; set; } = "";
    /// <summary>Whether the configuration has 3D views in the view filter menu.</summary>
    public bool Has3dViews { get; set; }
    /// <summary>The file of the configuration's preview image, as the model gives it, or null.</summary>
    public string PreviewImage { get; set; }
    public bool Active { get; set; }
    /// <summary>Whether the configuration's display states follow it (the manager's LinkToConfigs).</summary>
    public bool DisplayStatesLinked { get; set; }
    public List<ConfigDisplayState> DisplayStates { get; set; } = new List<ConfigDisplayState>();

    // Live only: the document, the display-state UI of the configuration and the preview's path
    // as handed to the wrapper.
    internal DocState Doc;
    internal readonly ConfigDisplayStateUI Ui = new ConfigDisplayStateUI();
    internal IntPtr PreviewString;
}

/// <summary>A display state of a configuration.</summary>
internal class ConfigDisplayState
{
    public string Name { get; set; } = "";
    public bool LinkedToConfig { get; set; }
    /// <summary>The display state shown for its configuration.</summary>
    public bool Active { get; set; }

    // Live only: the configuration it belongs to.
    internal ConfigurationState Config;
}

/// <summary>The display-state UI of a configuration: what its display-state manager reads.</summary>
internal class ConfigDisplayStateUI
{
    internal ConfigurationState Config;
}

internal partial class Model
{
    /// <summary>The model's configurations, in order, with their display states.</summary>
    public List<ConfigurationState> Configurations { get; set; } = new List<ConfigurationState>();
    /// <summary>Whether the document lets the user change configurations.</summary>
    public bool ConfigurationsAllowed { get; set; } = true;
}

internal partial class DocState
{
    /// <summary>The vector of the model's configurations, as last handed to the wrapper.</summary>
    public IntPtr ConfigVector;
    /// <summary>Whether the annotations' configuration conditions have been unset.</summary>
    public bool ConfigAnnotationConditionsUnset;
}

internal static unsafe class Configs
{
    /// <summary>
    /// The preview images are read with System.Drawing, whose GDI+ is a Windows library; elsewhere
    /// it reads them through libgdiplus only with this switch on. The library's
    /// RuntimeHostConfigurationOption reaches its own runtimeconfig only, not a caller's.
    /// </summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void EnableGdiPlus() => AppContext.SetSwitch("System.Drawing.EnableUnixSupport", true);

    /// <summary>
    /// The document's configurations, each tied to its document, its display-state UI and its
    /// display states.
    /// </summary>
    internal static List<ConfigurationState> All(DocState doc)
    {
        foreach (ConfigurationState config in doc.Model.Configurations)
            Link(doc, config);
        return doc.Model.Configurations;
    }

    private static void Link(DocState doc, ConfigurationState config)
    {
        config.Doc = doc;
        config.Ui.Config = config;
        foreach (ConfigDisplayState displayState in config.DisplayStates)
            displayState.Config = config;
    }

    internal static ConfigurationState Config(void* config) => Engine.Of<ConfigurationState>(config);

    internal static ConfigDisplayState DisplayState(void* displayState) => Engine.Of<ConfigDisplayState>(displayState);

    /// <summary>The configuration whose display-state UI this is, or null.</summary>
    internal static ConfigurationState OfUi(void* ui) => Engine.Of<ConfigDisplayStateUI>(ui)?.Config;

    /// <summary>
    /// The preview's file: a path the model gives relative is taken from the directory of the
    /// document's own file; with no such file (a new document) it is used as given.
    /// </summary>
    internal static string PreviewPath(DocState doc, string path) => System.IO.Path.IsPathRooted(path) || string.IsNullOrEmpty(doc.Path) ? path : System.IO.Path.Combine(System.IO.Path.GetDirectoryName(doc.Path), path);

    /// <summary>
    /// Makes the configuration the active one of its document and reports the change; activating
    /// the active one changes nothing.
    /// </summary>
    internal static void Activate(EScnConfig* config)
    {
        ConfigurationState target = Config(config);
        if (target == null || target.Active || target.Doc == null)
            return;
        foreach (ConfigurationState other in All(target.Doc))
            other.Active = other == target;
        Engine.Raise(target.Doc.Self, "ActiveConfigChanged");
    }

    /// <summary>
    /// Shows the display state for its configuration and reports the change; showing the one
    /// shown changes nothing.
    /// </summary>
    internal static void ActivateDisplayState(EScnDisplayState* displayState)
    {
        ConfigDisplayState target = DisplayState(displayState);
        if (target == null || target.Config == null || ActiveDisplayState(target.Config) == target)
            return;
        foreach (ConfigDisplayState other in target.Config.DisplayStates)
            other.Active = other == target;
        Engine.Raise(target.Config.Doc.Self, "ActiveDisplayStateChanged");
    }

    /// <summary>The display state shown: the one marked active, else the first; null if none.</summary>
    internal static ConfigDisplayState ActiveDisplayState(ConfigurationState config) => config.DisplayStates.Find(d => d.Active) ?? (config.DisplayStates.Count > 0 ? config.DisplayStates[0] : null);
}

internal partial class Module1
{
    // The document as the drawing and model parts of the engine see it: parts the wrapper names no
    // type for, answered through the document itself.
    internal static unsafe EDocument* GetEDocument(EDocument* doc) => doc;

    internal static unsafe EDocument* GetEDrwDocument(EDocument* doc) => doc;

    internal static unsafe void EDrw_Doc_UnsetConditionsForAllAnnotations(EDocument* doc) => Doc(doc).ConfigAnnotationConditionsUnset = true;

    internal static unsafe bool EDrw_Doc_IsConfigAllowed(EDocument* doc) => Doc(doc).Model.ConfigurationsAllowed;

    /// <summary>The model's configurations, in order: a vector the engine keeps.</summary>
    internal static unsafe ConfigVector* EDrw_Doc_GetConfigs(EDocument* doc)
    {
        DocState state = Doc(doc);
        List<IntPtr> configs = Configs.All(state).ConvertAll(c => (IntPtr)Engine.Get<EScnConfig>(c));
        return (ConfigVector*)Drawings.Vector(ref state.ConfigVector, configs);
    }

    /// <summary>The file of the configuration's preview image, or null when it has none.</summary>
    internal static unsafe EString* EDrw_Doc_GetConfigPreviewFile(EDocument* doc, EScnConfig* config)
    {
        ConfigurationState state = Configs.Config(config);
        if (string.IsNullOrEmpty(state.PreviewImage))
            return null;
        return Drawings.Text(ref state.PreviewString, Configs.PreviewPath(Doc(doc), state.PreviewImage));
    }

    // The display-state UI's scene manager and its link are parts the wrapper names no type for.
    internal static unsafe EModelViewOwn.EScnDisplayStateUI* GetScnManager(EModelViewOwn.EScnDisplayStateUI* ui) => ui;

    internal static unsafe EModelViewOwn.EScnDisplayStateUI* GetScnManagerLink(EModelViewOwn.EScnDisplayStateUI* ui) => ui;

    /// <summary>Whether the display states of the UI's configuration follow it.</summary>
    internal static unsafe bool IsLinkedToConfiguration(EModelViewOwn.EScnDisplayStateUI* link) => Configs.OfUi(link)?.DisplayStatesLinked ?? false;

    /// <summary>Copies the display states of the UI's configuration, in order, into the vector.</summary>
    internal static unsafe void GetDisplayStates(EModelViewOwn.EScnDisplayStateUI* ui, DisplayStateVector* displayStates)
    {
        ConfigurationState config = Configs.OfUi(ui);
        List<IntPtr> items = new List<IntPtr>();
        if (config != null)
            foreach (ConfigDisplayState displayState in config.DisplayStates)
                items.Add((IntPtr)Engine.Get<EScnDisplayState>(displayState));
        Engine.FillVector(displayStates, items);
    }

    // A display state's data and its link are parts the wrapper names no type for.
    internal static unsafe EScnDisplayState* GetScnDisplayStateData(EScnDisplayState* displayState) => displayState;

    internal static unsafe EScnDisplayState* GetScnDisplayStateLink(EScnDisplayState* data) => data;

    internal static unsafe bool IsLinkedToConfiguration(EScnDisplayState* link) => Configs.DisplayState(link).LinkedToConfig;

    /// <summary>The display state's place among its configuration's display states.</summary>
    internal static unsafe int GetDisplayStateIndex(EScnDisplayState* displayState)
    {
        ConfigDisplayState state = Configs.DisplayState(displayState);
        return state.Config == null ? -1 : state.Config.DisplayStates.IndexOf(state);
    }
}

namespace EModelViewOwn
{
    public unsafe partial struct EScnConfig
    {
        private ConfigurationState State => Configs.Config(Engine.Self(ref this));

        internal bool HasViews() => State.Has3dViews;

        internal bool HasDisplayStates() => State.DisplayStates.Count > 0;

        /// <summary>The configuration's segment, a part the wrapper names no type for.</summary>
        internal EScnConfig* GetSegment() => (EScnConfig*)Engine.Self(ref this);
    }

    public unsafe partial struct EScnSegment
    {
        /// <summary>
        /// The display state shown for the configuration whose segment this is, or null when it
        /// has none.
        /// </summary>
        internal EScnDisplayState* GetDisplayState()
        {
            ConfigDisplayState shown = Configs.ActiveDisplayState(Configs.Config(Engine.Self(ref this)));
            return shown == null ? null : Engine.Get<EScnDisplayState>(shown);
        }
    }

    public unsafe partial struct EScnDisplayState
    {
        /// <summary>The display-state UI of the display state's configuration.</summary>
        internal EScnDisplayStateUI* GetDisplayStateUI()
        {
            ConfigDisplayState state = Configs.DisplayState(Engine.Self(ref this));
            if (state?.Config == null)
                return null;
            return Engine.Get<EScnDisplayStateUI>(state.Config.Ui);
        }
    }
}
