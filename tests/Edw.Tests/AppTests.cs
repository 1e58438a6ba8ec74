/*
 * Tests drive the Edw_App wrapper and its managers against the in-process engine, then read the
 * engine's state back to see what each call reached. That state goes through Engine.Of or the
 * native singletons. Much of it is shared across the process: the application instance, the option
 * singletons, environment variables and the engine's subscriber list. Tests therefore pass only
 * when they run one at a time. Several tests also rely on a new Edw_App seeing what an earlier one
 * left, and on Shutdown clearing it.
 */
using System;
using IEdw;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class AppTests
{
    /// <summary>
    /// Reaches the engine-side state behind the application's native instance, where calls made
    /// through the wrapper are recorded (links opened, news windows opened).
    /// </summary>
    private static ApplicationState Engine_App() => Engine.Of<ApplicationState>(NativeMethods.EmodelApplication_GetInstance());

    [Fact]
    public void NoEditionIsLicensed()
    {
        // A fresh application has no edition licensed, so each of the four edition checks reads
        // false.
        var app = new Edw_App();
        Assert.False(app.IsProfessionalVersion());
        Assert.False(app.IsSolidworksEDU());
        Assert.False(app.IsSolidworksSDK());
        Assert.False(app.IsSolidworksSE());
    }

    [Fact]
    public void ReadOnlyIsReadBack()
    {
        var app = new Edw_App();
        app.SetReadOnly(true);
        // A second wrapper reads the flag the first one set: the flag lives in the shared
        // application, not in the wrapper.
        Assert.True(new Edw_App().GetReadOnly());
        app.SetReadOnly(false);
        Assert.False(app.GetReadOnly());
    }

    [Fact]
    public void ShutdownEndsTheApplicationAndTheNextOneStartsAfresh()
    {
        var app = new Edw_App();
        app.SetReadOnly(true);
        app.InitializeRssFeed();
        // Shutdown has to clear both the read-only flag and the feed, because the next Edw_App is
        // expected to start with both off.
        app.Shutdown();
        var next = new Edw_App();
        Assert.False(next.GetReadOnly());
        Assert.False(next.IsRssFeedInitialized());
    }

    [Fact]
    public void NewsFeedCountsTheItemsOfItsFileAndOpensOnlyTheirLinks()
    {
        string feed = System.IO.Path.GetTempFileName();
        // A feed of two items whose links are "a:1" and "a:2".
        System.IO.File.WriteAllText(feed, "<rss><channel><item><title>first</title><link>a:1</link></item><item><title>second</title><link>a:2</link></item></channel></rss>");
        Environment.SetEnvironmentVariable("EDW_RSS_FEED", feed);
        // Shutting down first ends any application another test left, so the application made next
        // initializes its feed from this file.
        new Edw_App().Shutdown();
        var app = new Edw_App();
        Assert.True(app.InitializeRssFeed());
        // The variable and the file are removed right after initialization, so the count and the
        // links checked below come from what was read at that point.
        Environment.SetEnvironmentVariable("EDW_RSS_FEED", null);
        System.IO.File.Delete(feed);
        Assert.True(app.IsRssFeedInitialized());
        Assert.Equal(2, (long)app.GetRssFeedTotalLines());
        // LinksOpened is compared whole: of clicks 1 and 2, only "a:2", the second item's link, is
        // recorded.
        app.OnRssLinkClick(1);
        app.OnRssLinkClick(2);
        Assert.Equal(new[] { "a:2" }, Engine_App().LinksOpened);
        // NewsOpened counts across every test, so the check compares against the count read just
        // before the click rather than against 1.
        int opened = Engine_App().NewsOpened;
        app.OnRssNewsButtonClick();
        Assert.Equal(opened + 1, Engine_App().NewsOpened);
    }

    [Fact]
    public void SegmentBrowserLaunchesRefreshesAndFits()
    {
        var app = new Edw_App();
        // The handles are arbitrary values. The one given to FitWindow becomes the browser's
        // Parent, and the single Refresh call shows up as a count of 1.
        app.LaunchSegmentBrowser((IntPtr)42);
        app.Refresh();
        app.FitWindow((IntPtr)43);
        // The browser manager is a private pointer field of the wrapper; GetField unboxes it so
        // the engine state behind it can be read.
        var browser = Engine.Of<SegmentBrowserState>(GetField<IntPtr>(app, "sbMgr").ToPointer());
        Assert.True(browser.Launched);
        Assert.Equal(1, browser.Refreshes);
        Assert.Equal((IntPtr)43, browser.Parent);
    }

    [Fact]
    public void VersionIsReported()
    {
        var app = new Edw_App();
        Assert.Equal("2026", app.GetVersion());
        Assert.Equal((IntPtr)34, app.GetVersionNumber());
    }

    [Fact]
    public void VideoModeIsReadBackAndNdcFollowsIt()
    {
        var options = new Edw_App().GetOptions();
        // Each enum mode is written and read back; NdcRendering must be on only for
        // MULTITHREADEDOPENGLSTDSEMC and off for every other mode.
        foreach (eVideoMode mode in Enum.GetValues<eVideoMode>())
        {
            options.VideoMode = mode;
            Assert.Equal(mode, options.VideoMode);
            Assert.Equal(mode == eVideoMode.MULTITHREADEDOPENGLSTDSEMC, EOptions.GetInstance()->NdcRendering);
        }
        // A value outside the enum reads back as SOFTWARERENDERER.
        options.VideoMode = (eVideoMode)99;
        Assert.Equal(eVideoMode.SOFTWARERENDERER, options.VideoMode);
        options.SetAlwaysShowWarningWatermark(1);
        Assert.Equal(1, EModelOptions.GetInstance()->AlwaysShowWarningWatermark);
    }

    [Fact]
    public void OptionsComeFromTheStoreAndTheRegistry()
    {
        var options = new Edw_App().GetOptions();
        // The default stays 2 after the setting becomes 4: defaults are held apart from set
        // values.
        Assert.Equal(2, options.GetDefaultOptionInt("DecimalPlaces"));
        options.SetOption("DecimalPlaces", 4);
        options.SetOption("ZoomSpeed", 1.5f);
        options.SetOption("LengthUnit", "in");
        Assert.Equal(4, options.GetOptionInt("DecimalPlaces"));
        Assert.Equal(1.5f, options.GetOptionFloat("ZoomSpeed"));
        Assert.Equal("in", options.GetOptionStr("LengthUnit"));
        Assert.Equal("mm", options.GetDefaultOptionStr("LengthUnit"));
        Assert.Equal(1.0f, options.GetDefaultOptionFloat("ZoomSpeed"));
        options.SaveToRegistry();
        options.SetOption("LengthUnit", "m");
        // Loading brings back "in", which was saved, over the "m" set after saving.
        options.LoadFromRegistry();
        Assert.Equal("in", options.GetOptionStr("LengthUnit"));
        // An unknown name throws ArgumentException both for a value and for a default.
        Assert.Throws<ArgumentException>(() => options.GetOptionInt("NoSuchOption"));
        Assert.Throws<ArgumentException>(() => options.GetDefaultOptionStr("NoSuchOption"));
    }

    [Fact]
    public void RecentDocumentsKeepTheLatestFirst()
    {
        var app = new Edw_App();
        var recent = app.GetRecentDocs();
        recent.AddFileToTheList("a.json");
        recent.AddFileToTheList("b.json");
        // Adding "a.json" again moves it to the front instead of listing it twice, and removing an
        // unlisted file changes nothing. The list is read from a new GetRecentDocs call, so the
        // state is shared.
        recent.AddFileToTheList("a.json");
        recent.RemoveFileFromList("missing.json");
        Assert.Equal(new[] { "a.json", "b.json" }, app.GetRecentDocs().RecentDocuments);
        recent.RemoveFileFromList("a.json");
        Assert.Equal(new[] { "b.json" }, recent.RecentDocuments);
    }

    [Fact]
    public void OptionsDialogIsShown()
    {
        // DialogsShown counts across tests, so the check compares against the count read before
        // the call.
        int shown = EOptionsMgr.GetInstance()->DialogsShown;
        new Edw_App().GetOptionsMgr().ShowOptions();
        Assert.Equal(shown + 1, EOptionsMgr.GetInstance()->DialogsShown);
    }

    [Fact]
    public void DialogManagerStartsWithItsFlagsOffAndLeavesTheEngine()
    {
        // The cast reaches the manager's subscriber: making the manager subscribes it with the
        // engine, and Disconnect takes it off.
        var dialogs = (Edw_DialogMgr)new Edw_App().GetDialogMgr();
        Assert.False(dialogs.IsOpenFileReadOnly);
        Assert.False(dialogs.IsEnableRealView);
        Assert.True(Engine.IsSubscribed(dialogs.mSubscriberManager.SubscriberManager));
        dialogs.Disconnect();
        Assert.True(dialogs.IsDisconnected());
        Assert.False(Engine.IsSubscribed(dialogs.mSubscriberManager.SubscriberManager));
    }

    [Fact]
    public void FileInfoFormsAPropertyTree()
    {
        var root = new _3DExp.SWFileInfoWrapper();
        var child = new _3DExp.SWFileInfoWrapper();
        // SetParent also adds the child to the root's children. A property set twice keeps its
        // last value, a missing property reads "", and a child index the node lacks reads null.
        child.SetParent(root);
        child.SetProperty("Name", "bracket");
        child.SetProperty("Name", "plate");
        Assert.True(root.HasChildren());
        Assert.Same(child, root.GetChildAt(0));
        Assert.Same(root, child.GetParent());
        Assert.Equal("plate", root.GetChildAt(0).GetProperty("Name"));
        Assert.Equal("", child.GetProperty("Missing"));
        Assert.Null(child.GetChildAt(0));
    }

    [Fact]
    public void EventHubsReachTheirSubscribers()
    {
        var attachments = new E_NET.E_NET_Attachment_Doc();
        uint marked = 0;
        attachments.OnMarkedForDelete += index => marked = index;
        // Each Raise_ method calls the hub's handlers directly with its arguments, with no engine
        // involved.
        attachments.Raise_OnMarkedForDelete(3);
        Assert.Equal(3u, marked);
        int moves = 0;
        var section = new E_NET.E_NET_XSection_View();
        section.OnPositionChanged += () => moves++;
        section.Raise_OnPositionChanged();
        Assert.Equal(1, moves);
        section.Dispose();
        attachments.Dispose();
    }

    [Fact]
    public void EngineEventsReachSubscribersUntilTheyLeave()
    {
        var subscriber = new Recorder();
        using var manager = new Edw_EventSubscriberManager(subscriber);
        Module1.SubscribeAll(manager.SubscriberManager);
        // Only the event raised between SubscribeAll and UnsubscribeAll is recorded, so Args holds
        // 7 and not 8.
        Engine.Raise(null, "EDWSomething", 7);
        Module1.UnsubscribeAll(manager.SubscriberManager);
        Engine.Raise(null, "EDWSomething", 8);
        Assert.Equal(new object[] { 7 }, subscriber.Args);
    }

    private class Recorder : Edw_Subscriber
    {
        public readonly System.Collections.Generic.List<object> Args = new System.Collections.Generic.List<object>();

        public void Receive(Event* inEvent, int inAdministrateHandler)
        {
            // Filters by name so that other events the engine raises to every subscriber do not
            // enter Args.
            if (inEvent->Name == "EDWSomething")
                Args.Add(inEvent->Arg);
        }
    }

    /// <summary>
    /// Reads a private instance field holding a pointer; Pointer.Unbox gives its address, which is
    /// wrapped as an IntPtr and cast through object, so the cast succeeds only when T is IntPtr.
    /// </summary>
    private static T GetField<T>(object o, string name) where T : unmanaged
    {
        object value = o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);
        return (T)(object)new IntPtr(System.Reflection.Pointer.Unbox(value));
    }
}
