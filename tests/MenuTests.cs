/*
 * Drives the Splash and GamePlay scenes through the GameTest helpers and checks the menus, shops
 * and daily award. Play starts a scene by name with a list of commands. Run sends more commands
 * such as click, key, wait, show and quit. Assertions read which objects are active, the Printed
 * log, PlayerPrefs and GameConstants. Several tests seed PlayerPrefs or GameConstants before Play
 * so the scene opens in a chosen state, such as a coin balance, an unlocked level count or a
 * routing flag.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The splash, the menus, the shops and the daily award.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Product-id prefix joined to pack names like unlock_all_levels or get500coins whenever a test
    /// completes a store purchase, while InAppClicked commands take the bare pack name.
    /// </summary>
    const string Prefix = "com.ixvorio.flying.robot.firefighter.trucktransform.";

    /// <summary>
    /// Fill fraction of the named object's Image, from 0 to 1; for the second robot the stamina bar
    /// reads 0.6.
    /// </summary>
    static float Fill(string name) { return Find(name).GetComponent<Image>().fillAmount; }

    static bool Playing(string name) { return Find(name).GetComponent<AudioSource>().isPlaying; }

    /// <summary>Level selection, past the main menu, with the robot shop's tutorial already seen.</summary>
    static void OpenLevelSelection()
    {
        // Setting the robot shop's first-visit flag to 1 skips its tutorial, in which Buy
        // animates, Back is locked and Select is hidden. Tests that need the tutorial call Play
        // directly instead.
        PlayerPrefs.SetInt(MyPlayerPrefs.RobotSelectionFirstTime, 1);
        Play("GamePlay", "click MainMenu PlayButtonClicked");
    }

    [Fact]
    public void SplashPlaysItsMovieThenLoadsGamePlayWhoseLoadingLayerFades()
    {
        // A 0.2 second wait is enough for the splash to log its movie and switch to GamePlay. The
        // loading layer is still opaque then (no alpha 0.00 in its show output) and has faded
        // fully after two more seconds.
        Play("Splash", "wait 0.2");
        Assert.Contains("PlayFullScreenMovie TGF.mp4", Printed);
        Assert.Equal("GamePlay", EngineHost.CurrentScene);
        Assert.DoesNotContain("alpha 0.00", Run("show LoadingLayer"));
        Run("wait 2");
        Assert.True(Find("LoadingLayer").GetComponent<Image>().color.a <= 0f);
    }

    [Fact]
    public void SceneRoutingOpensMenuWithoutAdFirstThenAdThenLevelSelectionThenLevel()
    {
        // The first visit to the menu shows no interstitial. Only the reload after returning from
        // About Us shows one, at place 1.
        Play("GamePlay");
        Assert.True(Active("MainMenu"));
        Assert.DoesNotContain("interstitial", Printed);
        Run("click MainMenu AboutUsClicked", "click AboutUs BackButtonClicked");
        Assert.True(Active("MainMenu"));
        Assert.Contains("interstitial shown at place 1", Printed);

        // TakeToSs together with PlayLevel sends the next load to level selection instead of the
        // menu or a level.
        GameConstants.TakeToSs = true;
        GameConstants.PlayLevel = true;
        Play("GamePlay");
        Assert.True(Active("LevelSelection"));
        Assert.False(Active("MainMenu") || Active("Level0"));

        // With PlayLevel and currentLevel 4, the load goes straight into Level4, hiding the menu,
        // the selection screen and Level0.
        GameConstants.PlayLevel = true;
        GameConstants.currentLevel = 4;
        Play("GamePlay", "wait 0.1");
        Assert.True(Active("Level4"));
        Assert.False(Active("MainMenu") || Active("LevelSelection") || Active("Level0"));
    }

    [Fact]
    public void MainMenuPlaysMusicOpensDialoguesAsksExitAdAndRunsIntro()
    {
        Play("GamePlay", "wait 0.1");
        Assert.True(Playing("SoundManager.mm"));
        Assert.Contains("Ad: banner shown", Printed);
        Run("click MainMenu AboutUsClicked", "click MainMenu SettingsClicked");
        Assert.True(Active("AboutUs") && Active("Settings"));

        // Two quick Escapes add only one exit-ad line, so Split gives 2 pieces. A third press
        // after a 1 second pause adds another line, giving 3.
        Run("key Escape", "key Escape");
        Assert.Equal(2, Printed.Split("exit ad shown").Length);
        Run("wait 1", "key Escape");
        Assert.Equal(3, Printed.Split("exit ad shown").Length);

        // The menu intro runs on timers: 7 seconds later the truck has become the converter, 2
        // seconds after that the flying robot replaces it, and after 8 more the dummy robot takes
        // over.
        Run("wait 7");
        Assert.False(Active("MenuTruck"));
        Assert.True(Active("MenuConverter"));
        Run("wait 2");
        Assert.True(Active("MenuFlyingRobo") && !Active("MenuConverter"));
        Run("wait 8");
        Assert.True(Active("MenuDummyRobo") && !Active("MenuFlyingRobo"));

        // Pressing Play swaps the menu music for the selection track and hides both the menu and
        // its DummyEnv backdrop.
        Run("click MainMenu PlayButtonClicked");
        Assert.True(Active("LevelSelection") && Playing("SoundManager.ss"));
        Assert.False(Active("MainMenu") || Active("DummyEnv") || Playing("SoundManager.mm"));
    }

    [Fact]
    public void RateUsPromptComesEveryThirdVisitUntilRatedOrNever()
    {
        // Index 0 is unused, so shown[visit] lines up with the 1-based visit count. The expected
        // array has the prompt on visits 3 and 6 only.
        bool[] shown = new bool[7];
        for (int visit = 1; visit <= 6; visit++)
        {
            Play("GamePlay", "wait 0.1");
            shown[visit] = Active("RateUs");
            // Not Now on visit 3 only closes the prompt, so it comes back three visits later.
            if (visit == 3) Run("click RateUs NotNowClicked");
        }
        Assert.Equal(new[] { false, false, false, true, false, false, true }, shown);

        // The prompt is still open from visit 6. Rating opens the ConsoliAds store address and
        // stops the prompt, which is checked over visits 7 to 9.
        Run("click RateUs RateUsClicked");
        Assert.Contains("OpenURL " + ConsoliAds.Instance.RateUsURL(), Printed);
        Assert.False(Active("RateUs"));
        for (int visit = 7; visit <= 9; visit++)
            Assert.False(Active("RateUs"), Play("GamePlay", "wait 0.1") + visit);
    }

    [Fact]
    public void NeverAskedAgainAfterNever()
    {
        // RateIt values 3 and then 6 put each load where the prompt would otherwise appear, as in
        // the test above, so its absence after Never is meaningful.
        PlayerPrefs.SetInt("RateIt", 3);
        Play("GamePlay", "wait 0.1", "click RateUs NeverClicked");
        Assert.False(Active("RateUs"));
        PlayerPrefs.SetInt("RateIt", 6);
        Play("GamePlay", "wait 0.1");
        Assert.False(Active("RateUs"));
    }

    [Fact]
    public void AboutUsOpensAddressesAndBackReloadsGamePlay()
    {
        // Each social, more-apps and privacy button logs an OpenURL line, and the loop checks all
        // six addresses regardless of order.
        Play("GamePlay", "click MainMenu AboutUsClicked", "click AboutUs Fb", "click AboutUs Yt", "click AboutUs Gplus",
            "click AboutUs Tw", "click AboutUs MoreAppsButton", "click AboutUs PrivacyPolicy");
        foreach (string url in new[] { "https://www.facebook.com/ExampleStudio", "https://www.youtube.com/user/examplestudio",
            "https://plus.google.com/+ExampleStudioChannel", "https://twitter.com/ExampleStudio/", ConsoliAds.Instance.MoreFunURL(),
            "http://examplestudio.example/privacy/" })
            Assert.Contains("OpenURL " + url, Printed);
        Run("click AboutUs BackButtonClicked");
        Assert.False(Active("AboutUs"));
        Assert.True(Active("MainMenu"));
    }

    [Fact]
    public void SettingsVolumesAreSavedAndUsed()
    {
        // Slider callbacks are sent as clicks carrying a value: music sets the menu track and
        // sound sets the button effect. Opening About Us then reloads the scene, so the values
        // must outlive that reload.
        Play("GamePlay", "click MainMenu SettingsClicked", "click SoundManager musicValueChanged 0.3",
            "click SoundManager soundValueChanged 0.5", "click MainMenu AboutUsClicked");
        Assert.Equal(0.3f, Find("SoundManager.mm").GetComponent<AudioSource>().volume);
        Assert.Equal(0.5f, Find("SoundManager.buttonClickSound").GetComponent<AudioSource>().volume);
        // After a fresh load, the selection track also takes the stored music volume, and the
        // effect volume is kept under fxValue.
        Play("GamePlay", "wait 0.1", "click MainMenu PlayButtonClicked");
        Assert.Equal(0.3f, Find("SoundManager.ss").GetComponent<AudioSource>().volume);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat(MyPlayerPrefs.fxValue));
    }

    [Fact]
    public void LevelSelectionOpensUnlockedCardsOnly()
    {
        // With LevelsUnlocked at 2, card 2 is the last open one: it has no lock or chain, while
        // card 3 shows both.
        PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, 2);
        OpenLevelSelection();
        Assert.False(Active("LevelCard2Lock") || Active("LevelCard2Chain"));
        Assert.True(Active("LevelCard3Lock") && Active("LevelCard3Chain"));

        // Clicking a locked card does nothing: selection stays on screen and the robot shop does
        // not open.
        Run("click LevelSelection LevelCardClicked 3");
        Assert.True(Active("LevelSelection"));
        Assert.False(Active("RobotSelection"));

        // A purchase reported through the click command unlocks nothing and leaves the count at 2;
        // only a direct PurchaseSuccessful call, as in the next test, opens levels.
        Run("click LevelSelection unloackAllButtonClicked", "click LevelSelection PurchaseSuccessful " + Prefix + "unlock_all_levels");
        Assert.True(Active("LevelCard3Lock") && Active("UnlockAllLevelsButton"));
        Assert.Equal(2, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked));

        Run("click LevelSelection ContractsButtonUp");
        Assert.False(Active("SimpleLevels"));
        Run("click LevelSelection BackToSimpleLevelsPressed");
        Assert.True(Active("SimpleLevels"));

        // An open card stores its index as currentLevel and swaps selection for the robot shop.
        Run("click LevelSelection LevelCardClicked 2");
        Assert.True(Active("RobotSelection") && !Active("LevelSelection"));
        Assert.Equal(2, GameConstants.currentLevel);

        // watchVideoToPlay opens the shop for level 9 even though it is locked, and flags it as a
        // video level.
        Run("click RobotSelection BackClicked", "click LevelSelection watchVideoToPlay 9");
        Assert.True(Active("RobotSelection"));
        Assert.Equal(9, GameConstants.currentLevel);
        Assert.True(GameConstants.isWatchVideoLevel);

        Run("click RobotSelection BackClicked", "click LevelSelection backButtonPressed", "wait 0.1");
        Assert.True(Active("MainMenu"));
    }

    [Fact]
    public void LevelsPastTheLastAreAlwaysPlayableAndAPaidUnlockOpensAll()
    {
        // Card 17 opens with no unlock at all, since levels past the last lockable card are always
        // playable.
        OpenLevelSelection();
        Run("click LevelSelection LevelCardClicked 17");
        Assert.True(Active("RobotSelection"));
        Assert.Equal(17, GameConstants.currentLevel);

        Run("click RobotSelection BackClicked");
        // A direct paid unlock-all removes card 16's lock and the unlock button, and stores 16 as
        // the unlocked count.
        Find("LevelSelection").GetComponent<LevelSelectionScript>().PurchaseSuccessful(Prefix + "unlock_all_levels");
        Assert.False(Active("LevelCard16Lock") || Active("UnlockAllLevelsButton"));
        Assert.Equal(16, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked));
    }

    [Fact]
    public void RobotSelectionBrowsesBuysAndSelects()
    {
        // 600 coins buys robot 1 at 500 and leaves 100, which is too few for robot 2.
        PlayerPrefs.SetInt(MyPlayerPrefs.coins, 600);
        OpenLevelSelection();
        Run("click LevelSelection LevelCardClicked 0");
        Assert.True(Active("Robot0") && Active("SelectButton") && !Active("LeftArrow"));

        // ArrowClicked False steps right to robot 1, which is not owned, so Buy replaces Select
        // and the cost shows 500.
        Run("click RobotSelection ArrowClicked False");
        Assert.True(Active("Robot1") && !Active("Robot0") && Active("BuyButton") && !Active("SelectButton"));
        Assert.Equal(0.6f, Fill("StaminaBar"));
        Assert.Contains("\"500\"", Run("show RobotCost"));

        // Buy then Yes takes 600 down to 100, stores robot1 as 1 and shows Select for the new
        // robot.
        Run("click RobotSelection BuyClicked", "click RobotSelection YesClicked");
        Assert.True(Active("PurchaseSuccessfulDialogue") && Active("SelectButton"));
        Assert.Equal(100, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt(MyPlayerPrefs.robot1));
        Assert.Contains("\"100\"", Run("click RobotSelection OkButtonClicked False", "show TotalCoins"));

        // Robot 2 costs more than the 100 left, so the not-enough-coins dialogue appears and
        // neither coins nor ownership change.
        Run("click RobotSelection ArrowClicked False", "click RobotSelection BuyClicked", "click RobotSelection YesClicked");
        Assert.True(Active("NotEnoughCoinsDialogue") && Active("BuyButton"));
        Assert.Equal(100, Coins);
        Assert.Equal(0, PlayerPrefs.GetInt(MyPlayerPrefs.robot2));

        // ArrowClicked True steps back to robot 1. Selecting it makes it the current robot, puts
        // texture 1 on the robot and truck materials, and starts Level0 from card 0.
        Run("click RobotSelection OkButtonClicked True", "click RobotSelection ArrowClicked True", "click RobotSelection SelectClicked", "wait 0.1");
        Assert.Equal(1, GameConstants.currentRobot);
        var manager = Find("GamePlayManager").GetComponent<GamePlayManager>();
        Assert.Equal("RobotTexture1", manager.robotBody.mainTexture.name);
        Assert.Equal("TruckTexture1", manager.truckmat.mainTexture.name);
        Assert.True(Active("Level0"));
    }

    [Fact]
    public void RobotSelectionTutorialWalksThroughAFreePurchaseOnce()
    {
        // Without the first-visit flag, the shop opens in tutorial mode, and the refused commands
        // report why they were ignored.
        PlayerPrefs.SetInt(MyPlayerPrefs.coins, 50);
        Play("GamePlay", "click MainMenu PlayButtonClicked", "click LevelSelection LevelCardClicked 0");
        Assert.True(Active("BuyButton") && Find("BuyButton").GetComponent<Animation>().isPlaying);
        Assert.False(Find("RobotBackButton").GetComponent<Button>().interactable);
        Assert.Contains("SelectButton is not shown", Run("click RobotSelection SelectClicked"));
        Assert.Contains("RobotBackButton is not interactable", Run("click RobotSelection BackClicked"));
        Assert.True(Active("RobotSelection"));
        // The tutorial purchase is free, so the 50 coins stay at 50.
        Run("click RobotSelection BuyClicked", "click RobotSelection YesClicked");
        Assert.True(Active("PurchaseSuccessfulDialogue"));
        Assert.Equal(50, Coins);
        Run("click RobotSelection OkButtonClicked False");
        Assert.True(Find("RobotBackButton").GetComponent<Button>().interactable);
        Assert.True(Active("SelectButton") && !Active("BuyButton"));

        // A second visit does not repeat the tutorial, and Back stays interactive.
        Run("click RobotSelection BackClicked", "click LevelSelection LevelCardClicked 0");
        Assert.True(Find("RobotBackButton").GetComponent<Button>().interactable);
        Run("click RobotSelection SelectClicked", "wait 0.1");
        Assert.True(Active("Level0"));
    }

    [Fact]
    public void RobotShopVideoAddsCoinsAndUnpaidUnlockAllOpensNothing()
    {
        OpenLevelSelection();
        // The coin video adds 100 to an empty balance, updates the coin label and leaves addCoins
        // false.
        Run("click LevelSelection LevelCardClicked 0", "click RobotSelection watchVideoToGetCoins");
        Assert.Equal(100, Coins);
        Assert.Contains("\"100\"", Run("show TotalCoins"));
        Assert.False(GameConstants.addCoins);

        // An unpaid unlock-all leaves robot1 at 0, so robot 1 still shows Buy.
        Run("click RobotSelection unlockAllButtonClicked", "click RobotSelection ArrowClicked False");
        Assert.Equal(0, PlayerPrefs.GetInt(MyPlayerPrefs.robot1));
        Assert.True(Active("BuyButton") && Active("UnlockAllRobotsButton"));

        // A direct call with the robots product unlocks every robot and logs only the robots
        // message, not the levels one.
        Find("RobotSelection").GetComponent<RobotSelectionHandler>().PurchaseSuccessful(Prefix + "unlock_all_robots");
        Assert.True(Active("SelectButton") && !Active("UnlockAllRobotsButton"));
        Assert.Contains("Unlock All Robots Purchased", Printed);
        Assert.DoesNotContain("Unlock All Levels Purchased", Printed);
    }

    [Fact]
    public void CoinStorePacksAreUnpaidUntilATestPaysThem()
    {
        OpenLevelSelection();
        // InAppClicked and a PurchaseSuccessful sent as a command credit nothing, so coins stay at
        // 0 and both pack buttons remain.
        Run("click LevelSelection LevelCardClicked 0", "click RobotSelection PurchaseCoinsDialogue");
        Run("click CoinStore InAppClicked get500coins", "click CoinStore InAppClicked get2000coins", "click CoinStore PurchaseSuccessful " + Prefix + "get500coins");
        Assert.Equal(0, Coins);
        Assert.True(Active("Coins500Button") && Active("Coins2000Button"));

        var store = Find("CoinStore").GetComponent<StoreHandler>();
        // Direct calls credit 500 and then 1000 for 1500 in all, hiding each bought pack's button
        // while the 2000 pack stays.
        store.PurchaseSuccessful(Prefix + "get500coins");
        store.PurchaseSuccessful(Prefix + "get1000coins");
        Assert.Equal(1500, Coins);
        Assert.False(Active("Coins500Button") || Active("Coins1000Button"));
        Assert.True(Active("Coins2000Button"));

        Run("click CoinStore BackButtonClicked");
        Assert.False(Active("CoinStore"));
        Assert.Contains("\"1500\"", Run("show TotalCoins"));
    }

    [Fact]
    public void DailyAwardOpensAfterTwentyFourHoursOfPlayAndAwayTime()
    {
        // differnce holds accumulated hours and sysString a saved moment in DateTime.ToBinary
        // form. 23.9 hours plus 0.2 away makes 24.1, past the 24 hour mark, so the award opens
        // within about a second.
        PlayerPrefs.SetString("differnce", System.TimeSpan.FromHours(23.9).ToString());
        PlayerPrefs.SetString("sysString", System.DateTime.Now.AddHours(-0.2).ToBinary().ToString());
        Play("GamePlay", "wait 1.1");
        Assert.True(Active("DailyAward"));
        Run("click DailyAward ClaimAwardClicked");
        Assert.Equal(50, Coins);
        Assert.False(Active("DailyAward"));
        Assert.True(Playing("SoundManager.claimReward"));
        // The award was given, and this session began, five hours ago: the reloads count those
        // hours once, at quit.
        long fiveHours = System.TimeSpan.FromHours(5).Ticks;
        GameConstants.gameStartTime -= fiveHours;
        PlayerPrefs.SetString("sysString", (long.Parse(PlayerPrefs.GetString("sysString")) - fiveHours).ToString());
        // Two reloads within the same session must neither reopen the award nor add coins beyond
        // the 50.
        for (int reload = 0; reload < 2; reload++)
            Run("click MainMenu AboutUsClicked", "click AboutUs BackButtonClicked", "wait 1.1");
        Assert.False(Active("DailyAward"));
        Assert.Equal(50, Coins);

        // Quitting stores the five elapsed hours, and the 5 to 5.1 range allows for the seconds
        // spent in waits.
        Run("quit");
        Assert.InRange(System.TimeSpan.Parse(PlayerPrefs.GetString("differnce")).TotalHours, 5, 5.1);
        GameConstants.adjustTimer = false;
        // Five hours is well short of 24, so a fresh load with adjustTimer cleared shows no award.
        Play("GamePlay", "wait 1.1");
        Assert.False(Active("DailyAward"));
    }
}
