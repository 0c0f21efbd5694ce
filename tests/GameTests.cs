/*
 * Drives the whole game through the text commands a player would type, with one xUnit test per
 * behaviour. Each test builds a Game over a fresh temporary prefs file, then feeds it commands
 * through Play. Play points Engine.output at a StringWriter and returns what was printed, so
 * assertions can search for ad, URL and sound lines. Shared state lives in statics such as Engine,
 * GUIManager.instance and DataManager.instance, which is why the tests run one at a time. Helper
 * methods reach the object-selection screen, relaunch from saved data, or preload coins and
 * unlocks before the game is built.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the example's scene on a first launch, with its own saved-data file, and plays it
// with the commands a player types.
public class GameTests : IDisposable
{
    /// <summary>
    /// A new file name for each test instance keeps saved coins, unlocks and acceptance from
    /// leaking between tests, and Dispose deletes the file.
    /// </summary>
    readonly string prefs = Path.Combine(Path.GetTempPath(), "squishy-" + Guid.NewGuid() + ".txt");
    /// <summary>
    /// Reassigned whenever a test rebuilds the game from the same prefs file, so tests always act
    /// on the current game.
    /// </summary>
    Game game;

    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts from a first launch on a
    /// file that no earlier test has written.
    /// </summary>
    public GameTests()
    {
        game = new Game(prefs);
    }

    public void Dispose()
    {
        // Engine.output is static, so it is pointed back at the console before the next test's
        // game prints anything.
        Engine.output = Console.Out;
        File.Delete(prefs);
    }

    /// <summary>
    /// Runs the commands in order and returns only the text printed during this call, because
    /// output goes to a new writer each time.
    /// </summary>
    string Play(params string[] commands)
    {
        StringWriter output = new StringWriter();
        Engine.output = output;
        Array.ForEach(commands, game.Run);
        return output.ToString();
    }

    /// <summary>
    /// Quitting first lets the game write its saved data. A new Game over the same file then
    /// reloads that data, as a real relaunch would.
    /// </summary>
    void Restart()
    {
        Play("quit");
        game = new Game(prefs);
    }

    void ToSelection()
    {
        // Going offline for the Start click skips the interstitial and the three-second loading
        // screen. Going back online lets later ad steps run.
        Play("click Toggle_IAccept", "click Button_IAccept", "internet off", "click Button_Start_HomeScreen", "internet on");
    }

    void AllUnlocked()
    {
        // These values are written before the Game is built, so its startup load picks up 100
        // coins and all three objects unlocked.
        PlayerPrefs.SetInt("TotalCoins", 100);
        PlayerPrefsX.SetIntArray("UnlockObject", new[] { 1, 1, 1 });
        PlayerPrefs.Save();
        game = new Game(prefs);
        ToSelection();
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so this reports whether something is currently
    /// visible in the hierarchy.
    /// </summary>
    static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    static Transform Card(int n)
    {
        // Tests number the cards from 1, so n - 1 indexes the zero-based array.
        return GUIManager.instance.arr_Objects_ObjectSelection[n - 1].transform;
    }

    [Fact]
    public void Launch_FillsLinkBarCoinPanelsAndCards()
    {
        RectTransform content = GameObject.Find("Content").GetComponent<RectTransform>();
        // Two links fill 220 units, so each slot is 110 wide, and the anchors sit at the slot
        // centres: 110 × 0.5 = 55 and 110 × 1.5 = 165.
        Assert.Equal(220f, content.sizeDelta.x);
        Assert.Equal(new[] { 55f, 165f }, content.Cast<RectTransform>().Select(t => t.anchoredPosition.x));
        Assert.Equal("Coin", GUIManager.instance.UI_CoinPanel[1].GetComponentInChildren<Image>().sprite.name);
        Assert.Equal("CoinFont", GUIManager.instance.text_TotalCoins_ObjectSelection.font.name);
        Assert.Equal("100", GUIManager.instance.text_TotalCoins_Gameplay.text);
        // A first launch unlocks only the first object.
        Assert.Equal(new[] { 1, 0, 0 }, DataManager.instance.ObjectStatusX);
        Assert.Equal("Toy_Hold", Card(3).Find("Button_SelectObject").GetComponent<Image>().sprite.name);
        // The list is flattened as coin lock then ad lock for each card: card 1 has neither, card
        // 2 has a coin lock and card 3 has an ad lock.
        Assert.Equal(new[] { false, false, true, false, false, true }, new[] { 1, 2, 3 }.SelectMany(n => new[] { Card(n).Find("Button_LockCoins").gameObject.activeSelf, Card(n).Find("Button_LockAds").gameObject.activeSelf }));
    }

    [Fact]
    public void Launch_WithCoinsOff_HidesBothCoinPanels()
    {
        Engine.Reset();
        Scene.Build();
        // The flag is changed after the scene is built but before its first step, so startup
        // already sees coins turned off.
        GameObject.Find("CoinManager").GetComponent<CoinManager>().isCoin = false;
        Engine.Step();
        Assert.All(GUIManager.instance.UI_CoinPanel, panel => Assert.False(panel.activeSelf));
    }

    [Fact]
    public void PrivacyPolicy_AcceptedOnce_NextLaunchOpensHome()
    {
        // Clicking I Accept before the toggle is on only reports the button as disabled. The
        // policy statement opens regardless.
        Assert.Contains("Button_IAccept is disabled", Play("click Button_IAccept", "click Button_PolicyStatement"));
        Assert.True(Shown("UI_PolicyStatementScreen"));
        // Toggling twice returns the toggle to off, which must disable the button again.
        Play("click Toggle_IAccept", "click Toggle_IAccept");
        Assert.False(GUIManager.instance.button_IAccept.interactable);
        Play("click Toggle_IAccept", "click Button_IAccept");
        Assert.True(Shown("UI_HomeScreen") && !Shown("UI_PrivacyPolicyScreen"));
        // No quit happens here, so the acceptance must already have been saved when it was
        // clicked.
        game = new Game(prefs);
        Assert.True(Shown("UI_HomeScreen") && !Shown("UI_PrivacyPolicyScreen"));
    }

    [Fact]
    public void HomeScreen_StartShowsAnAdAndLoadingForThreeSeconds()
    {
        Play("click Toggle_IAccept", "click Button_IAccept");
        Assert.Contains("Ad: interstitial shown", Play("click Button_Start_HomeScreen"));
        Assert.True(Shown("UI_LoadingScreen") && Shown("UI_ObjectSelectionScreen"));
        // The loading screen covers the selection screen for three seconds and is then hidden.
        Play("wait 3");
        Assert.False(Shown("UI_LoadingScreen"));
    }

    [Fact]
    public void HomeScreen_Offline_StartsWithoutAdOrLoading()
    {
        Play("click Toggle_IAccept", "click Button_IAccept", "internet off");
        Assert.DoesNotContain("Ad:", Play("click Button_Start_HomeScreen"));
        Assert.True(!Shown("UI_LoadingScreen") && Shown("UI_ObjectSelectionScreen"));
    }

    [Fact]
    public void HomeScreen_LinksOpenUrlsAndExitQuitsAndSaves()
    {
        Play("click Toggle_IAccept", "click Button_IAccept");
        string output = Play("click Button_MoreApps_HomeScreen", "click Button_LinkSite", "click Button_RateUs_HomeScreen", "click Button_Exit");
        Assert.Equal(3, output.Split('\n').Count(l => l.StartsWith("Open URL: ")));
        Assert.Contains("Open URL: market://details?id=", output);
        Assert.True(Engine.quitting);
        // Exit writes the saved data, where each key and its value are separated by a tab.
        Assert.Contains("TotalCoins\t100", File.ReadAllText(prefs));
    }

    [Fact]
    public void LinkBar_ClickOpensThatLinksUrl()
    {
        // Clicking a cloned link opens the URL stored for that link.
        Assert.Contains("Open URL: https://example.com/slime", Play("click Link(Clone) 2"));
    }

    [Fact]
    public void Browse_NextAndPreviousStopAtBothEnds()
    {
        ToSelection();
        // Two Next clicks from the first card reach the third card, where Next becomes disabled.
        Play("click Button_Next", "click Button_Next");
        Assert.True(Shown("Object3") && !Shown("Object2"));
        Assert.Contains("Button_Next is disabled", Play("click Button_Next"));
        Play("click Button_Previous", "click Button_Previous");
        Assert.True(Shown("Object1") && !Shown("Object2"));
        // At the first card Previous is disabled, and the menu button still returns home.
        Assert.Contains("Button_Previous is disabled", Play("click Button_Previous", "click Button_Menu_ObjectSelection"));
        Assert.True(Shown("UI_HomeScreen"));
    }

    [Fact]
    public void Play_ShowsTheObjectEarnsCoinsAndGoesBack()
    {
        ToSelection();
        Play("click Button_SelectObject");
        // Object 1 shows the Squishy model with its first control set. The other objects' models
        // and controls stay hidden.
        Assert.True(Shown("Squishy") && Shown("Controls1") && !Shown("Tappy") && !Shown("Controls2"));
        Play("wait 5", "touch 3 3", "touch 3 3", "touch 3 3");
        // Five seconds of waiting and three touches raise the selection screen's counter from 100
        // to 102.
        Assert.Equal("102", GUIManager.instance.text_TotalCoins_ObjectSelection.text);
        // The first trip back to the menu shows no interstitial, even after ten seconds, while the
        // next trip does.
        Assert.DoesNotContain("Ad:", Play("click Button_Menu_Gameplay", "wait 10"));
        Assert.True(Shown("UI_ObjectSelectionScreen") && !Shown("obj_Gameplay"));
        // The earned coins are held in DataManager, not only in the label.
        Assert.Equal(102, DataManager.instance.totalCoins);
        Assert.Contains("Ad: interstitial shown", Play("click Button_SelectObject", "click Button_Menu_Gameplay"));
    }

    [Fact]
    public void UnlockWithCoins_NoClosesYesTakesTheCoinsAndSaves()
    {
        ToSelection();
        Play("click Button_Next", "click Button_LockCoins");
        // The confirmation shows the second object's price, 50, as a negative amount.
        Assert.Equal("-50", GameObject.Find("UI_ConfirmationScreen_Coins").transform.Find("Text").GetComponent<Text>().text);
        Play("click No");
        Assert.False(Shown("UI_ConfirmationScreen_Coins"));
        Play("click Button_LockCoins", "click Yes", "click Button_SelectObject");
        // Yes takes 100 - 50 = 50 coins and unlocks object 2, whose Tappy model then shows.
        Assert.Equal("50", GUIManager.instance.text_TotalCoins_Gameplay.text);
        Assert.True(Shown("Tappy"));
        // Unlocks are saved at once, as one comma-separated flag for each object.
        Assert.Contains("UnlockObject\t1,1,0", File.ReadAllText(prefs));
    }

    [Fact]
    public void UnlockWithCoins_TooFewCoinsDoesNothing()
    {
        ToSelection();
        // 49 is one coin short of the 50 price, so the lock must neither open a confirmation nor
        // let selection through.
        DataManager.instance.totalCoins = 49;
        Play("click Button_Next", "click Button_LockCoins");
        Assert.False(Shown("UI_ConfirmationScreen_Coins"));
        Assert.Contains("Button_SelectObject is under Button_LockCoins", Play("click Button_SelectObject"));
    }

    [Fact]
    public void UnlockByVideo_TheRewardGoesToTheLock()
    {
        ToSelection();
        // No on the video confirmation closes it without playing anything.
        Play("click Button_Next", "click Button_Next", "click Button_LockAds", "click No");
        Assert.False(Shown("UI_ConfirmationScreen_VideoAd"));
        Assert.Contains("Ad: rewarded video shown", Play("click Button_LockAds", "click Yes"));
        // The rewarded video clears card 3's ad lock without touching coins, and the unlock is
        // saved as 1,0,1.
        Assert.False(Card(3).Find("Button_LockAds").gameObject.activeSelf);
        Assert.Equal(100, DataManager.instance.totalCoins);
        Assert.Contains("UnlockObject\t1,0,1", File.ReadAllText(prefs));
    }

    [Fact]
    public void Chest_TheRewardGoesToTheChestAndItsCountdownSurvivesARestart()
    {
        ToSelection();
        Text timer = GUIManager.instance.button_Chest.GetComponentInChildren<Text>();
        // With no saved chest time, the chest starts ready.
        Assert.Equal("Ready!", timer.text);
        Play("click Button_Chest");
        // The chest asks for confirmation first, and its contents stay hidden until Yes.
        Assert.True(Shown("UI_ConfirmationScreen_Chest") && !Shown("AllObjects"));
        Play("click No", "click Button_Chest", "click Yes", "click Button_Next", "click Button_Next");
        Assert.True(Shown("AllObjects"));
        // Opening the chest adds 20 coins, from 100 to 120, and shows AllObjects. The video reward
        // must not also clear card 3's ad lock.
        Assert.Equal("120", GUIManager.instance.text_TotalCoins_Gameplay.text);
        Assert.True(Card(3).Find("Button_LockAds").gameObject.activeSelf);
        // The countdown shows hours, minutes and seconds separated by ": ". Just after opening it
        // reads less than two minutes.
        Assert.Matches(@"^0: 0[01]: \d\d$", timer.text);
        Assert.Contains("Button_Chest is disabled", Play("click Button_Chest"));
        Restart();
        // After a restart, the saved open time keeps the countdown running instead of resetting it
        // to Ready!
        Play("internet off", "click Button_Start_HomeScreen");
        Assert.Matches(@"^0: 0[01]: \d\d$", GUIManager.instance.button_Chest.GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void Chest_SaysReadyOnceItsTimePasses()
    {
        // Back-dating the last open by 59 seconds must leave a single-digit countdown.
        PlayerPrefs.SetString("LastChestOpen", (DateTime.Now.Ticks - 59 * TimeSpan.TicksPerSecond).ToString());
        ToSelection();
        Text timer = GUIManager.instance.button_Chest.GetComponentInChildren<Text>();
        Assert.Matches(@"^0: 00: 0\d$", timer.text);
        // The saved time is in wall-clock ticks, so the test sleeps for real. A zero-length wait
        // then lets the game refresh the label.
        Thread.Sleep(1100);
        Play("wait 0");
        Assert.Equal("Ready!", timer.text);
        Assert.True(GUIManager.instance.button_Chest.GetComponent<Button>().interactable);
    }

    static string Frame(string holder)
    {
        // Single throws unless exactly one child frame is active, so this also asserts that only
        // one frame is shown.
        return GameObject.Find(holder).transform.Cast<Transform>().Single(t => t.gameObject.activeSelf).gameObject.name;
    }

    [Fact]
    public void Animations_FromTheControls_LoopPlayOnceAndReset()
    {
        AllUnlocked();
        Play("click Button_SelectObject");
        DataManager.instance.totalCoins = 555;
        // The label showed 555 when Stop_TimerX was clicked and must not follow the later change
        // to 556.
        Play("click Start_TimerX", "click Stop_TimerX");
        DataManager.instance.totalCoins = 556;
        Play("wait 1");
        Assert.Equal("555", GUIManager.instance.text_TotalCoins_Gameplay.text);
        // Animation 3 loops, so after two seconds it is still running on its third frame. Stopping
        // it returns it to frame 1.
        Play("click Start_AnimationX_3", "wait 2");
        Assert.Equal("Squishy_Frame3", Frame("FrameAnimationImage3"));
        Play("click Stop_AnimationX_3", "wait 2");
        Assert.Equal("Squishy_Frame1", Frame("FrameAnimationImage3"));

        Play("click Button_Menu_Gameplay", "click Button_Next", "click Button_SelectObject", "click Start_AnimationX_1", "wait 0.7");
        // Animation 1 plays once: at 0.7 s it is on frame 2, and by 1.7 s it has finished and
        // rests on frame 1.
        Assert.Equal("Tappy_Frame2", Frame("FrameAnimationImage1"));
        Play("wait 1");
        Assert.Equal("Tappy_Frame1", Frame("FrameAnimationImage1"));
        Play("wait 0.5", "click Button_Menu_Gameplay");
        // Leaving gameplay resets the first animation to show only its first frame.
        Assert.Equal(new[] { true, false, false }, FrameAnimationImage1.instance.list_FrameAnimations[0].arr_Frames.Select(f => f.activeSelf));
        // Animation 2, on the third object, is also reset to frame 1 when it is stopped mid-play.
        Play("wait 3", "click Button_Next", "click Button_SelectObject", "click Start_AnimationX_2", "wait 0.7");
        Assert.Equal("Holdy_Frame2", Frame("FrameAnimationImage2"));
        Play("click Stop_AnimationX_2");
        Assert.Equal("Holdy_Frame1", Frame("FrameAnimationImage2"));
    }

    [Fact]
    public void TapAndHold_RunTheirObjectsAnimations()
    {
        AllUnlocked();
        // A tap on the second object starts Tappy's animation, which plays once and returns to
        // frame 1.
        Play("click Button_Next", "click Button_SelectObject", "touch 0 0", "wait 0.7");
        Assert.Equal("Tappy_Frame2", Frame("FrameAnimationImage1"));
        Play("touch 0 0", "wait 1");
        Assert.Equal("Tappy_Frame1", Frame("FrameAnimationImage1"));
        Play("click Button_Menu_Gameplay", "click Button_Next", "click Button_SelectObject");
        // Holding the touch keeps Holdy animating, and releasing it drops the animation back to
        // frame 1 within 0.1 s.
        Input.held = true;
        Play("wait 0.7");
        Assert.Equal("Holdy_Frame2", Frame("FrameAnimationImage2"));
        Input.held = false;
        Play("wait 0.1");
        Assert.Equal("Holdy_Frame1", Frame("FrameAnimationImage2"));
    }

    [Fact]
    public void Squish_PressPushesTheMeshInAndItSpringsBack()
    {
        ToSelection();
        string output = Play("click Button_SelectObject", "touch 0 0 0.5", "look");
        // One press plays exactly one squish sound. Look then reports the mesh pushed in by a
        // depth of at least 0.1 and below 1.
        Assert.Single(output.Split('\n'), l => l.StartsWith("Sound: Squish_"));
        Assert.Matches(@"Squishy pressed in 0\.[1-9]", output);
        // Three seconds later the mesh has sprung back, and look no longer reports a press.
        Assert.DoesNotContain("pressed in", Play("wait 3", "look"));
    }

    [Fact]
    public void Tilt_TurnsTheObjectWithinItsLimits()
    {
        ToSelection();
        // Euler angles are printed in the range 0 to 360, so a full tilt one way gives 45 and the
        // other way gives 315, which is -45. Even after holding the tilt, the object turns no
        // further than 45 degrees either way.
        Assert.Contains("Squishy rotation (45, 315, 0)", Play("click Button_SelectObject", "tilt 1 1", "wait 3", "look"));
        Assert.Contains("Squishy rotation (315, 45, 0)", Play("tilt -1 -1", "wait 6", "look"));
    }

    [Fact]
    public void SavedData_CoinsAcceptanceAndUnlocksSurviveAQuit()
    {
        ToSelection();
        // The coin unlock leaves 50, and the three touches add one more, so 51 must be reloaded
        // after the restart.
        Play("click Button_Next", "click Button_LockCoins", "click Yes", "click Button_SelectObject", "touch 3 3", "touch 3 3", "touch 3 3");
        Restart();
        // Acceptance was saved too, so the relaunch skips the policy screen.
        Assert.True(Shown("UI_HomeScreen"));
        Assert.Equal(51, DataManager.instance.totalCoins);
        Assert.Equal(new[] { 1, 1, 0 }, DataManager.instance.ObjectStatusX);
        Assert.False(Card(2).Find("Button_LockCoins").gameObject.activeSelf);
    }

    [Fact]
    public void LoadScene_AsksTheEngineForTheScene()
    {
        ToSelection();
        // Load_Scene asks the engine to load scene 1, which shows up as a printed line.
        Assert.Contains("Load scene: 1", Play("click Button_SelectObject", "click Load_Scene"));
    }
}
