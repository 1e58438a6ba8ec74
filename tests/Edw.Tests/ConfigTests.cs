/*
 * Tests that a loaded document's configuration and display-state managers report what the
 * engine-side Configs records hold. Each test opens its own document with DocTests.Open and takes
 * the managers from it. It then either reads wrapper properties or drives the engine directly
 * through Configs.Activate and Configs.ActivateDisplayState, and checks which manager events fire.
 * Wrapper IDs are raw engine pointers that are cast back with (void*), which is why the class is
 * unsafe.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using EModelViewOwn;
using IEdw;
using Xunit;

public unsafe class ConfigTests
{
    // config.json: configurations Default (3D views, preview config-preview.png 2x1, active,
    // display states linked: Shaded (linked, active), Wireframe (not linked)) and Short (nothing).
    // config-locked.json: a part whose configurations may not be changed.

    private static string Name(IEdw_DisplayState displayState) => Configs.DisplayState((void*)displayState.ID).Name;

    [Fact]
    public void ConfigurationsAreListedInTheModelsOrder()
    {
        IEdw_ConfigMgr configs = DocTests.Open("config.json").GetConfigMgr();
        List<IEdw_Config> list = configs.Configs;
        // Names come through Configs.Config on each ID, so this checks both the order and that
        // each ID resolves to its own configuration record.
        Assert.Equal(new[] { "Default", "Short" }, list.Select(c => Configs.Config((void*)c.ID).Name));
        Assert.Equal(new[] { true, false }, list.Select(c => c.Has3dViews));
        Assert.Equal(new[] { true, false }, list.Select(c => c.HasDisplayStates()));
        long first = list[0].ID;
        // The manager returns the same list instance on every read, so the assertions below
        // compare the very wrapper objects held in list.
        Assert.Same(list, configs.Configs);
        Assert.Equal(new[] { first, list[1].ID }, configs.Configs.Select(c => c.ID));
        Assert.NotEqual(first, list[1].ID);
        // The test expects this setter to leave the reported value unchanged: the next read of the
        // same wrapper still gives true.
        list[0].Has3dViews = false;
        Assert.True(configs.Configs[0].Has3dViews);
    }

    [Fact]
    public void AnIDIsWrappedBackIntoItsConfiguration()
    {
        IEdw_ConfigMgr configs = DocTests.Open("config.json").GetConfigMgr();
        long id = configs.Configs[1].ID;
        // WrapID takes an ID read from the list (Short here) and gives back a wrapper that reports
        // the same ID and Short's flags, which are both false.
        IEdw_Config config = configs.WrapID(id);
        Assert.Equal(id, config.ID);
        Assert.False(config.Has3dViews || config.HasDisplayStates());
        Assert.True(configs.WrapID(configs.Configs[0].ID).HasDisplayStates());
    }

    [Fact]
    public void ImagesComeOnlyForConfigurationsWithAPreview()
    {
        IEdw_ConfigMgr configs = DocTests.Open("config.json").GetConfigMgr();
        // Only Default has a preview, so exactly one image is expected, and its 2x1 size matches
        // the fixture.
        Image image = Assert.Single(configs.ConfigImages);
        Assert.Equal(new Size(2, 1), image.Size);
        // A second read still yields one image, so reading ConfigImages again does not add to the
        // collection.
        Assert.Single(configs.ConfigImages);
    }

    [Fact]
    public void ConfigurationsAreAllowedAsTheModelSays()
    {
        Assert.True(DocTests.Open("config.json").GetConfigMgr().IsConfigAllowed());
        Assert.False(DocTests.Open("config-locked.json").GetConfigMgr().IsConfigAllowed());
    }

    [Fact]
    public void AnnotationConditionsAreUnsetForTheDocument()
    {
        IEdw_Doc doc = DocTests.Open("config.json");
        IEdw_Doc other = DocTests.Open("config.json");
        // The unset flag belongs to a single document: a second document opened from the same file
        // keeps it false.
        doc.GetConfigMgr().UnsetConditionsForAllAnnotations();
        Assert.True(Module1.Doc(DocTests.Ptr(doc)).ConfigAnnotationConditionsUnset);
        Assert.False(Module1.Doc(DocTests.Ptr(other)).ConfigAnnotationConditionsUnset);
    }

    [Fact]
    public void AnActiveConfigurationChangeIsReportedUntilDisconnected()
    {
        IEdw_ConfigMgr configs = DocTests.Open("config.json").GetConfigMgr();
        int changes = 0;
        configs.OnActiveConfigChanged += () => changes++;
        List<IEdw_Config> list = configs.Configs;
        // Activating Default, which is already active, raises no event; only a real change of the
        // active configuration is counted.
        Configs.Activate((EScnConfig*)list[0].ID);
        Assert.Equal(0, changes);
        Configs.Activate((EScnConfig*)list[1].ID);
        Assert.Equal(1, changes);
        // Active flags are read from the engine records, so the switch shows up there and not only
        // in the event count.
        Assert.Equal(new[] { false, true }, list.Select(c => Configs.Config((void*)c.ID).Active));
        ((Edw_Disconnect)configs).Disconnect();
        // Once the manager is disconnected, switching back to Default leaves the counter at one.
        Configs.Activate((EScnConfig*)list[0].ID);
        Assert.Equal(1, changes);
    }

    [Fact]
    public void EachConfigurationHasItsOwnDisplayStates()
    {
        List<IEdw_Config> list = DocTests.Open("config.json").GetConfigMgr().Configs;
        IEdw_DisplayStateMgr states = list[0].GetDisplayStateMgr();
        // A configuration hands out the same display-state manager instance on each call.
        Assert.Same(states, list[0].GetDisplayStateMgr());
        List<IEdw_DisplayState> shown = states.DisplayStates;
        Assert.Equal(new[] { "Shaded", "Wireframe" }, shown.Select(Name));
        Assert.Equal(new[] { 0, 1 }, shown.Select(d => d.DisplayStateIndex));
        Assert.Equal(new[] { true, false }, shown.Select(d => d.LinkedToConfig));
        // LinkToConfigs is true for Default, which has a linked state, and false for Short, which
        // has no display states.
        Assert.True(states.LinkToConfigs);
        IEdw_DisplayStateMgr none = list[1].GetDisplayStateMgr();
        Assert.Empty(none.DisplayStates);
        Assert.False(none.LinkToConfigs);
    }

    [Fact]
    public void ADisplayStateIDIsWrappedBack()
    {
        IEdw_DisplayStateMgr states = DocTests.Open("config.json").GetConfigMgr().Configs[0].GetDisplayStateMgr();
        long id = states.DisplayStates[1].ID;
        // WrapID on the second state's ID rebuilds a wrapper with index 1 and the unlinked flag of
        // Wireframe.
        IEdw_DisplayState state = states.WrapID(id);
        Assert.Equal(id, state.ID);
        Assert.Equal(1, state.DisplayStateIndex);
        Assert.False(state.LinkedToConfig);
    }

    [Fact]
    public void AnActiveDisplayStateChangeIsReported()
    {
        IEdw_DisplayStateMgr states = DocTests.Open("config.json").GetConfigMgr().Configs[0].GetDisplayStateMgr();
        int changes = 0;
        states.OnActiveDisplayStateChanged += () => changes++;
        List<IEdw_DisplayState> list = states.DisplayStates;
        // Shaded is already active, so activating it raises nothing; moving to Wireframe raises
        // exactly one event.
        Configs.ActivateDisplayState((EScnDisplayState*)list[0].ID);
        Assert.Equal(0, changes);
        Configs.ActivateDisplayState((EScnDisplayState*)list[1].ID);
        Assert.Equal(1, changes);
        Assert.Equal(new[] { false, true }, list.Select(d => Configs.DisplayState((void*)d.ID).Active));
    }
}
