/*
 * Checks the level rules that other behaviour depends on. Each test starts a level through
 * LevelTest.Level and drives it with host command strings: waits, clicks on named handlers, and
 * one named object entering another's trigger. It then asserts which named objects are active,
 * where they stand, the UI text and fills, and the LevelsUnlocked preference. GameTest resets the
 * shared statics and preferences for every test, so a value set here, such as LevelsUnlocked,
 * lasts only for that test, including any level reloads within it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and branches that the level jobs rest on.</summary>
public class LevelRuleTests : LevelTest
{
    /// <summary>
    /// The Player entering level 13's fail trigger. LevelTests shows that an enemy entering the
    /// same trigger fails nothing.
    /// </summary>
    const string Fail = "enter Level13FailTrigger Player";

    /// <summary>
    /// GetInt's default of 0 applies, so a level that never wrote the preference reads as 0.
    /// </summary>
    static int Unlocked { get { return PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked); } }

    [Fact]
    public void TruckLevelsHoldTheObjectiveTrailerLevelsDriveAtOnceRescueLevelsCarryNoWeapons()
    {
        // Level 3 starts in the truck at Level3Start, with no robot and no objective. RccControls
        // appear by 11.2 s and the objective by 12.2 s. With 60 s more after OK, the level still
        // has not failed.
        Level(3, "wait 2");
        Assert.True(Active("Truck"));
        Assert.False(Active("Player") || Active("ObjectiveDialogue"));
        Assert.Equal(At("Level3Start"), At("Truck"));
        Run("wait 9.2");
        Assert.True(Active("RccControls"));
        Run("wait 1");
        Assert.True(Active("ObjectiveDialogue"));
        Run(Ok, "wait 60");
        Assert.False(Active("LevelFailDialogue"));

        // Level 2 is a trailer level, driven at once from Level2Start with the enemy counter. The
        // plain truck and both sets of conversion buttons are not shown.
        Level(2, "wait 1.1", Ok, "wait 0.1");
        Assert.True(Active("TrailerTruck") && Active("RccControls") && Active("EnemyCounterBar"));
        Assert.False(Active("Truck") || Active("RobocarConversionButtons") || Active("FlyingConversionButtons"));
        Assert.Equal(At("Level2Start"), At("TrailerTruck"));

        // Level 9 shows the robot without its miniguns, rocket launcher or fire button.
        Level(9, "wait 2.1");
        Assert.True(Active("Player"));
        Assert.False(Active("MiniGun1") || Active("RocketLauncher") || Active("FireButton"));
    }

    [Fact]
    public void TruckTurnsIntoTheFlyingCarWhereItStandsBoostsAndLandsAgain()
    {
        Level(3, "wait 12.1", Ok, "wait 5");
        Assert.True(Active("FlyingCarButton"));
        Vector3 truck = At("Truck");
        // The truck and its controls vanish at once. The jet appears 3.1 s later, within 12 units
        // of where the truck stood.
        Run("click GpUiManager FlyingCarClicked");
        Assert.False(Active("Truck") || Active("RccControls") || Active("FlyingCarButton"));
        Run("wait 3.1");
        Assert.True(Active("Jet") && Active("JetControls"));
        Assert.True(Vector3.Distance(truck, At("Jet")) < 12f);
        Run("wait 2");
        Assert.True(Active("GroundCarButton"));
        Vector3 jet = At("Jet");
        // With boost the jet covers 19 to 21 units in one second, and without it 1.9 to 2.1, so
        // boost is held to about ten times the plain speed.
        Run("click GpUiManager BoostPressed true", "wait 1");
        Assert.True(Active("BoostParticles"));
        Assert.InRange(Vector3.Distance(jet, At("Jet")), 19f, 21f);
        jet = At("Jet");
        Run("click GpUiManager BoostPressed false", "wait 1");
        Assert.False(Active("BoostParticles"));
        Assert.InRange(Vector3.Distance(jet, At("Jet")), 1.9f, 2.1f);
        jet = At("Jet");
        // The truck lands exactly at the jet's last position. RccControls and the flying-car
        // button come back 2 s later.
        Run("click GpUiManager GroundCarClicked", "wait 3.1");
        Assert.False(Active("Jet"));
        Assert.True(Active("Truck"));
        Assert.Equal(jet, At("Truck"));
        Run("wait 2");
        Assert.True(Active("RccControls") && Active("FlyingCarButton"));
    }

    [Fact]
    public void KillsDoNotCompleteADualLevel()
    {
        // Level 16 kills both enemies in one second of fire, so the counter reads 2/2. Yet 2 s
        // later no complete dialogue has opened, because kills alone do not finish this level.
        Level(16, "wait 1.1", Ok, "wait 3", "click GpUiManager FireButtonPressed true", "wait 1");
        Assert.Null(Find("Level16Enemy2"));
        Assert.Equal("2/2", Text("EnemyCounter"));
        Run("wait 2");
        Assert.False(Active("LevelCompleteDialogue"));
    }

    [Fact]
    public void LevelEndsOnceAndNeverLowersTheUnlockedLevels()
    {
        // 15 is above 14, the value a level 13 completion writes (see NextPlaysTheNextLevel). A
        // completion that lowered the preference would show here.
        PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, 15);
        // The fail comes before the final spot, so reaching the spot afterwards must not complete
        // the level.
        Level(13, "wait 1.1", Ok, "wait 1.5", "enter Level13PickUp Player", Fail, "enter Level13FinalSpot Player", "wait 2.1");
        Assert.True(Active("LevelFailDialogue"));
        Assert.False(Active("LevelCompleteDialogue"));
        // After a restart, the same steps without the fail complete the level. Unlocked stays 15,
        // and a later fail opens no dialogue because the level has already ended.
        Run("click LevelFailDialogue RestartClicked", "wait 1.1", Ok, "wait 1.5", "enter Level13PickUp Player", "enter Level13FinalSpot Player", "wait 2.1");
        Assert.True(Active("LevelCompleteDialogue"));
        Assert.Equal(15, Unlocked);
        Run(Fail);
        Assert.False(Active("LevelFailDialogue"));
    }

    [Fact]
    public void ALevelPlayedThroughAVideoOpensNoCard()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.LevelsUnlocked, 2);
        PlayerPrefs.SetInt(MyPlayerPrefs.RobotSelectionFirstTime, 1);
        // With only 2 levels unlocked, level 13 is reached through the video path. Completing it
        // leaves Unlocked at 2, so the cards for both level 3 and level 13 stay locked.
        Play("GamePlay", "click MainMenu PlayButtonClicked", "click LevelSelection watchVideoToPlay 13", "click RobotSelection SelectClicked",
            "wait 1.1", Ok, "wait 1.5", "enter Level13PickUp Player", "enter Level13FinalSpot Player", "wait 2.1");
        Assert.True(Active("LevelCompleteDialogue"));
        Assert.Equal(2, Unlocked);
        Run("click LevelCompleteDialogue LevelsClicked", "wait 0.1");
        Assert.True(Active("LevelCard3Lock") && Active("LevelCard13Lock"));
    }

    [Fact]
    public void LevelsAndHomeReloadIntoLevelSelectionAndTheMainMenu()
    {
        // After level 13 completes with fresh preferences, Levels shows the selection with card 14
        // open and card 15 still locked.
        Level(13, "wait 1.1", Ok, "wait 1.5", "enter Level13PickUp Player", "enter Level13FinalSpot Player", "wait 2.1",
            "click LevelCompleteDialogue LevelsClicked", "wait 0.1");
        Assert.True(Active("LevelSelection"));
        Assert.False(Active("Level13") || Active("MainMenu") || Active("LevelCard14Lock"));
        Assert.True(Active("LevelCard15Lock"));
        Level(13, "wait 1.1", Ok, Fail, "click LevelFailDialogue HomeClicked", "wait 0.1");
        Assert.True(Active("MainMenu"));
        Assert.False(Active("Level13") || Active("LevelSelection"));
    }

    [Fact]
    public void RestartedLevelFailsForItsOwnReason()
    {
        // The first attempt fails by the trigger ("Mission failed"). After the restart, only the
        // robot wearing down ends the level, and the reason shown must be that one, not the reason
        // left from the first attempt.
        Level(13, "wait 1.1", Ok, Fail, "click LevelFailDialogue RestartClicked", "wait 1.1", Ok);
        WaitUntil(() => Active("LevelFailDialogue"));
        Assert.Equal("Robot destroyed", Text("FailReason"));
    }

    [Fact]
    public void FireBeyondTheSprayKeepsBurningAndWithinReachGoesOut()
    {
        Level(5, "wait 1.1", Ok);
        HeroCtrl robot = Find("Player").GetComponent<HeroCtrl>();
        // With v at -1 for 4 s, the player ends more than 16 units short of the fire. Spraying for
        // 11 s there leaves FireBar full, so the fire keeps burning.
        robot.v = -1;
        Run("wait 4");
        robot.v = 0;
        Assert.True(At("Fire").z - At("Player").z > 16f);
        Run("click GpUiManager WaterButtonPressed true", "wait 11");
        Assert.Equal(1f, Fill("FireBar"));
        Assert.True(Active("Fire"));
        // With v at 1 for 4 s, the player comes back within reach. Another 10.5 s of spray covers
        // the roughly 10 s that SprayingTheFireEmptiesItsBarThenItGoesOut needs to empty the bar.
        robot.v = 1;
        Run("wait 4");
        robot.v = 0;
        Run("wait 10.5");
        Assert.False(Active("Fire"));
    }

    [Fact]
    public void PickUpHappensOnceAndTheDropSpotHidesTheCarriedPerson()
    {
        // Entering the pick-up trigger again after the pick-up does not bring back the button.
        Level(15, "wait 1.1", Ok, "wait 1.5", "enter Level15PickUp Player", "click GpUiManager PickUpClicked", "wait 1.1", "enter Level15PickUp Player");
        Assert.True(Active("Level15PersonInHand"));
        Assert.False(Active("PickUpButton"));
        // An enemy reaching the drop spot leaves the person carried. Only the Player drops them,
        // which hides the carried person, the map point and the drop model's renderer.
        Run("enter Level15Drop Level15Enemy1");
        Assert.True(Active("Level15PersonInHand"));
        Run("enter Level15Drop Player");
        Assert.False(Active("Level15PersonInHand") || Active("Level15DropMapPoint"));
        Assert.False(Find("Level15DropModel").GetComponent<SkinnedMeshRenderer>().enabled);
    }

    [Fact]
    public void RocketWithNoEnemyLeftLaunchesNothing()
    {
        Level(15, "wait 1.1", Ok, "wait 3", "click GpUiManager RocketFireClicked", "wait 3.1");
        Assert.Null(Find("Level15Enemy1"));
        // Once Level15Enemy1 is gone, a second click spawns no missile and does not start the
        // reload, so the button stays interactable.
        Run("click GpUiManager RocketFireClicked");
        Assert.Null(Find("Missile(Clone)"));
        Assert.True(Find("RocketButton").GetComponent<Button>().interactable);
    }

    [Fact]
    public void ABattleWithOneSpawnPointSpawnsThereRatherThanHanging()
    {
        Level(17, "wait 0.1");
        // The spawn points are replaced by a single one before the battle spawns. Running the
        // steps in a task with a 5000 ms limit turns a spawner that never returns into a failed
        // assertion instead of a hung test run.
        Find("Level17Battle").GetComponent<RobotBattleHandler>().spawnPositions = new[] { Find("Level17Spawn0") };
        Assert.True(System.Threading.Tasks.Task.Run(() => Run("wait 1", Ok, "wait 8")).Wait(5000));
        Assert.NotEmpty(Clones("BattleEnemy"));
        Assert.All(Clones("BattleEnemy"), e => Assert.Equal(At("Level17Spawn0"), e.transform.position));
    }
}
