/*
 * Plays whole levels as the player would. LevelTest gives every level test its start routine and
 * readers: named objects are looked up through EngineHost, and the UI text, fills, sound state,
 * positions and clones are read from them. Each test starts a level, advances it with host
 * commands, and asserts on timing, visibility and the LevelsUnlocked preference. Tests may reload
 * GamePlay in the middle, by calling Level again or through dialogue buttons. Preferences written
 * earlier in the test carry over to those reloads.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Starts levels as robot selection's Select does, and reads what the player sees.</summary>
public abstract class LevelTest : GameTest
{
    /// <summary>
    /// Closes the objective dialogue. Levels open with it, and some reopen it later, so tests click
    /// it once or twice.
    /// </summary>
    protected const string Ok = "click ObjectiveDialogue OkButtonClicked";

    /// <summary>
    /// Sets the globals that robot selection's Select would set, then loads GamePlay. A second call
    /// in the same test reloads the scene for the new level.
    /// </summary>
    protected static void Level(int level, params string[] commands)
    {
        GameConstants.currentLevel = level;
        GameConstants.currentRobot = 1;
        GameConstants.PlayLevel = true;
        Play("GamePlay", commands);
    }

    /// <summary>
    /// Find gives null for an object that does not exist (tests assert this), so this reader and
    /// the ones below throw on a missing name instead of returning a value.
    /// </summary>
    protected static string Text(string name) { return Find(name).GetComponent<Text>().text; }

    protected static float Fill(string name) { return Find(name).GetComponent<Image>().fillAmount; }

    protected static bool Playing(string name) { return Find("SoundManager." + name).GetComponent<AudioSource>().isPlaying; }

    protected static Vector3 At(string name) { return Find(name).transform.position; }

    /// <summary>
    /// Copies are recognised only by the "(Clone)" suffix on the name, so a copy that was renamed
    /// is not counted.
    /// </summary>
    protected static GameObject[] Clones(string name) { return EngineHost.Objects.Where(o => o.name == name + "(Clone)").ToArray(); }

    /// <summary>
    /// Takes at most 1200 steps of 0.1 s, 120 s of game time, checking the condition before each
    /// step. The final Assert makes a condition never met fail instead of passing silently.
    /// </summary>
    protected static void WaitUntil(Func<bool> done)
    {
        for (int i = 0; i < 1200 && !done(); i++) Run("wait 0.1");
        Assert.True(done());
    }
}

/// <summary>A level, from its start to its end, as a player plays it.</summary>
public class LevelTests : LevelTest
{
    [Fact]
    public void LevelStartsWithItsTypeObjectiveStartPickUpAndEnemyCount()
    {
        // Level 16 begins with the robot at Level16Start. Robot controls and fire appear only 9.5
        // s after OK, with the counter at 0 of 2. Entering the pick-up trigger moves the Player
        // onto Level16PickPoint.
        Level(16, "wait 1.1");
        Assert.True(Active("Level16"));
        Assert.False(Active("Level15"));
        Assert.Equal("Level16: Kill the criminals and rescue the hostage", Text("ObjectiveText"));
        Assert.True(Active("Player"));
        Assert.False(Active("TruckGroup") || Active("TrailerGroup") || Active("RobotControls"));
        Assert.Equal(At("Level16Start"), At("Player"));
        Run(Ok, "wait 9.5");
        Assert.True(Active("RobotControls") && Active("FireButton") && Active("RobocarConversionButtons"));
        Assert.Equal("0/2", Text("EnemyCounter"));
        Run("enter Level16PickUp Player");
        Assert.Equal(At("Level16PickPoint"), At("Player"));
    }

    [Fact]
    public void ObjectiveOpensPausedAndOkResumesWithTheControls()
    {
        // The objective pauses time at a timeScale of 0, and OK restores 1. Level 8 reopens the
        // objective 4.5 s after the first OK and hides the robot controls until the second OK.
        // This is why the other level 8 tests wait 4.1 s and click Ok twice.
        Level(8, "wait 1.1");
        Assert.True(Active("ObjectiveDialogue"));
        Assert.Equal("Level8: Kill all the criminals", Text("ObjectiveText"));
        Assert.Equal(0f, Time.timeScale);
        Run(Ok, "wait 3.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Active("CommonControls") && Active("RobotControls"));
        Run("wait 1");
        Assert.True(Active("ObjectiveDialogue"));
        Assert.False(Active("RobotControls"));
        Run(Ok);
        Assert.True(Active("RobotControls"));
        Assert.False(Active("ObjectiveDialogue"));
    }

    [Fact]
    public void HoldingFireKillsTheEnemiesOnTheLineAndTheLastKillCompletes()
    {
        // Holding fire for 0.4 s kills Level8Enemy1 and at most one more enemy, while Level8Enemy3
        // survives. One more second of fire kills it and the counter reaches 3/3. The complete
        // dialogue opens 1.5 s later, not at once, and Unlocked becomes 9, one past the level.
        Level(8, "wait 1.1", Ok, "wait 4.1", Ok, "click GpUiManager FireButtonPressed true", "wait 0.4", "click GpUiManager FireButtonPressed false");
        int killed = new[] { "Level8Enemy1", "Level8Enemy2", "Level8Enemy3" }.Count(e => Find(e) == null);
        Assert.InRange(killed, 1, 2);
        Assert.Null(Find("Level8Enemy1"));
        Run("wait 1");
        Assert.Equal(killed + "/3", Text("EnemyCounter"));
        Assert.NotNull(Find("Level8Enemy3"));
        Run("click GpUiManager FireButtonPressed true", "wait 1");
        Assert.Null(Find("Level8Enemy3"));
        Assert.Equal("3/3", Text("EnemyCounter"));
        Assert.False(Active("LevelCompleteDialogue"));
        Run("wait 1.5");
        Assert.True(Active("LevelCompleteDialogue"));
        Assert.Equal(9, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked));
    }

    [Fact]
    public void RocketKillsAnEnemyThenTheButtonWaitsForTheReload()
    {
        // A rocket spawns a missile, disables the button and plays its sound. Within 0.5 s it has
        // killed Level8Enemy1 and is gone.
        Level(8, "wait 1.1", Ok, "wait 4.1", Ok, "click GpUiManager RocketFireClicked");
        Button button = Find("RocketButton").GetComponent<Button>();
        Assert.NotNull(Find("Missile(Clone)"));
        Assert.False(button.interactable);
        Assert.True(Playing("rocketFireSound"));
        Run("wait 0.5");
        Assert.Null(Find("Level8Enemy1"));
        Assert.Null(Find("Missile(Clone)"));
        Assert.Equal("1/3", Text("EnemyCounter"));
        // A click while the button is disabled only returns the host's refusal text. 3.5 s after
        // the launch, the button works again.
        Assert.Contains("RocketButton is not interactable", Run("click GpUiManager RocketFireClicked"));
        Run("wait 3");
        Assert.True(button.interactable);
        // A missile entering Level8Enemy3 kills it and hides its own mesh at once. The missile
        // object itself is removed within a second.
        Run("click GpUiManager RocketFireClicked", "enter Level8Enemy3 Missile(Clone)");
        Assert.Null(Find("Level8Enemy3"));
        Assert.False(Find("Missile(Clone)").GetComponent<MeshRenderer>().enabled);
        Run("wait 1");
        Assert.Null(Find("Missile(Clone)"));
    }

    [Fact]
    public void RescuePicksUpThePersonAndTheFinalSpotCompletes()
    {
        // The pick-up button and final spot stay hidden until the pick-up trigger is entered, and
        // clicking the hidden button gets the host's refusal.
        Level(16, "wait 1.1", Ok, "wait 1.5");
        Assert.False(Active("PickUpButton") || Active("Level16FinalSpot"));
        Assert.Contains("PickUpButton is not shown", Run("click GpUiManager PickUpClicked"));
        Run("enter Level16PickUp Player");
        Assert.True(Active("PickUpButton") && Active("Level16FinalSpot"));
        Assert.False(Find("Level16LyingPerson").GetComponent<SkinnedMeshRenderer>().enabled);
        // 1.1 s after the click, the carried person replaces both lying persons. The final spot
        // completes 2.1 s later, and Unlocked becomes 17.
        Run("click GpUiManager PickUpClicked", "wait 1.1");
        Assert.True(Active("Level16PersonInHand"));
        Assert.False(Active("Level16LyingPerson") || Active("Level16LyingPerson2") || Active("PickUpButton"));
        Run("enter Level16FinalSpot Player", "wait 2.1");
        Assert.True(Active("LevelCompleteDialogue"));
        Assert.Equal(17, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked));
    }

    [Fact]
    public void SprayingTheFireEmptiesItsBarThenItGoesOut()
    {
        // 5 s of spray halves FireBar, so emptying it takes about 10 s. The further 5.2 s puts the
        // fire out, completes level 5 and sets Unlocked to 6.
        Level(5, "wait 1.1", Ok, "wait 3.1", "click GpUiManager WaterButtonPressed true", "wait 5");
        Assert.True(Active("WaterSpray1Jet"));
        Assert.InRange(Fill("FireBar"), 0.45f, 0.55f);
        Assert.True(Active("Fire"));
        Run("wait 5.2");
        Assert.False(Active("Fire"));
        Assert.True(Active("LevelCompleteDialogue"));
        Assert.Equal(6, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked));
    }

    [Fact]
    public void RobotTurnsIntoTheTruckAndBack()
    {
        // The robot and its controls vanish at once while TransferRobo plays. The truck and its
        // controls appear 3.1 s later, and the robot button appears after 2 s more.
        Level(16, "wait 1.1", Ok, "wait 9.5", "click GpUiManager TruckModeClicked");
        Assert.False(Active("Player") || Active("CarButton") || Active("RobotControls"));
        Assert.True(Active("TransferRobo"));
        Run("wait 3.1");
        Assert.True(Active("Truck") && Active("RccControls"));
        Assert.Equal(1600f, At("Truck").x);
        Run("wait 2");
        Assert.True(Active("RobotButton"));
        // Going back reverses this: the robot returns after 3.1 s, and the car button returns 2 s
        // after that.
        Run("click GpUiManager RobotModeClicked", "wait 3.1");
        Assert.True(Active("Player") && Active("RobotControls"));
        Assert.False(Active("TruckGroup") || Active("TransferRobo"));
        Run("wait 2");
        Assert.True(Active("CarButton"));
    }

    [Fact]
    public void RobotFliesAndLandingShakesTheCameraAndRaisesDust()
    {
        // The same FlyButtonClicked handler toggles flying and landing. Landing moves PlayerCam
        // off zero and shows the dust, and both are back to rest after 0.6 s.
        Level(16, "wait 1.1", Ok, "wait 3.5", "click GpUiManager FlyButtonClicked");
        Assert.True(Active("LandButton"));
        Assert.False(Active("FlyButton") || Active("DustParticles"));
        Run("click GpUiManager FlyButtonClicked");
        Assert.True(Active("FlyButton") && Active("DustParticles"));
        Assert.NotEqual(Vector3.zero, Find("PlayerCam").transform.localPosition);
        Run("wait 0.6");
        Assert.False(Active("DustParticles"));
        Assert.Equal(Vector3.zero, Find("PlayerCam").transform.localPosition);
    }

    [Fact]
    public void AttacksLowerHealthThenTheRobotDiesOnceAndTheLevelFails()
    {
        // After 3 s, attacks have already taken health to between 0.9 and 0.99.
        Level(16, "wait 1.1", Ok, "wait 3");
        Assert.InRange(Fill("HealthBar"), 0.9f, 0.99f);
        // Below 0.3, the warning beep plays. On death, the death scene shows first, and the fail
        // dialogue opens only 4.1 s later.
        WaitUntil(() => Fill("HealthBar") < 0.3f);
        Assert.True(Playing("warningBeep"));
        WaitUntil(() => !Active("Player"));
        Assert.True(Active("RobotDeathScene"));
        Assert.False(Active("LevelFailDialogue"));
        Run("wait 4.1");
        Assert.True(Active("LevelFailDialogue"));
        Assert.Equal("Robot destroyed", Text("FailReason"));
        // For 4 s after the fail (40 steps of 0.1 s), the spark sound never plays.
        for (int i = 0; i < 40; i++, Run("wait 0.1"))
            Assert.False(Playing("spark"));
    }

    [Fact]
    public void PlayerInTheFailTriggerFailsTheMission()
    {
        // Only the Player entering the trigger fails the level. It shows "Mission failed" and
        // plays the fail sound.
        Level(13, "wait 1.1", Ok, "enter Level13FailTrigger Level13Enemy1");
        Assert.False(Active("LevelFailDialogue"));
        Run("enter Level13FailTrigger Player");
        Assert.True(Active("LevelFailDialogue"));
        Assert.Equal("Mission failed", Text("FailReason"));
        Assert.True(Playing("levelFail"));
    }

    [Fact]
    public void NextPlaysTheNextLevel()
    {
        // Next loads level 14 with its own objective. Unlocked goes from 0 to 14 because the
        // completion of 13 wrote it.
        Level(13, "wait 1.1", Ok, "wait 1.5", "enter Level13PickUp Player", "enter Level13FinalSpot Player", "wait 2.1",
            "click LevelCompleteDialogue NextClicked", "wait 1.1");
        Assert.True(Active("Level14"));
        Assert.False(Active("Level13") || Active("LevelCompleteDialogue"));
        Assert.Equal("Level14: Kill the criminals and rescue the hostage", Text("ObjectiveText"));
        Assert.Equal(14, PlayerPrefs.GetInt(MyPlayerPrefs.LevelsUnlocked));
    }

    [Fact]
    public void PauseStopsTimeUntilResumeAndRestartsOrGoesHome()
    {
        // While paused, the controls and minimap are hidden, and health does not change over 5 s.
        Level(16, "wait 1.1", Ok, "wait 3.5", "click GpUiManager SetGamePaused true");
        Assert.True(Active("PauseDialogue"));
        Assert.False(Active("RobotControls") || Active("MiniMap"));
        float health = Fill("HealthBar");
        Run("wait 5");
        Assert.Equal(health, Fill("HealthBar"));
        // After resume, health drops over the same 5 s. Restart reloads level 16 at full health,
        // and Home goes to the main menu.
        Run("click PauseDialogue ResumeClicked");
        Assert.True(Active("RobotControls") && Active("MiniMap"));
        Assert.False(Active("PauseDialogue"));
        Run("wait 5");
        Assert.True(Fill("HealthBar") < health);
        Run("click GpUiManager SetGamePaused true", "click PauseDialogue RestartClicked", "wait 1.1");
        Assert.True(Active("Level16"));
        Assert.Equal(1f, Fill("HealthBar"));
        Assert.False(Active("PauseDialogue"));
        Run(Ok, "click GpUiManager SetGamePaused true", "click PauseDialogue HomeClicked", "wait 0.1");
        Assert.True(Active("MainMenu"));
        Assert.False(Active("Level16"));
    }

    /// <summary>
    /// Each case gives the level, its commands joined by semicolons, an object that appears once
    /// the cut scene ends, an object that goes away with it, and whether the objective is then
    /// open. Levels 1 and 3 need no OK, because their cut scene runs before any objective.
    /// </summary>
    [Theory]
    [InlineData(1, "wait 6", "Level1LyingPerson", "Level1SlowCar", true)]
    [InlineData(2, "wait 1;" + Ok + ";enter Level2EnemyTrigger TrailerCar;wait 13.1", "Level2Enemies", "Level2EnemyTrigger", false)]
    [InlineData(3, "wait 4.5", "Level3FlyingCar", "Level3DummyCar", false)]
    [InlineData(4, "wait 1;" + Ok + ";wait 8", "Level4LyingPerson", "Level4Ambulance", true)]
    [InlineData(5, "wait 1;" + Ok + ";wait 4.1", "Level5CutScene.realobjects", "Level5CutScene", false)]
    [InlineData(7, "wait 1;" + Ok + ";wait 8.1", "Level7LyingPerson", "Level7WalkingPerson", true)]
    [InlineData(8, "wait 1;" + Ok + ";wait 4.1", "Level8Enemies", "Level8RobbersCar", true)]
    [InlineData(9, "wait 1;" + Ok + ";wait 4.1", "Level9PickUp", "Level9CutSceneCam", true)]
    [InlineData(10, "wait 1;" + Ok + ";wait 4.1", "Level10Enemies", "Level10CutSceneCam", true)]
    [InlineData(11, "wait 1;" + Ok + ";wait 3.1", "Level11PickUp", "Level11CutSceneCam", true)]
    [InlineData(12, "wait 1;" + Ok + ";wait 4.1", "Level12CutRobot", "Level12CutJet", false)]
    [InlineData(14, "wait 1;" + Ok + ";wait 3.1", "Level14CutScene.realobjects", "Level14CutScene", false)]
    public void CutScenePlaysThenRevealsTheLevelAndItsObjective(int level, string commands, string shown, string hidden, bool objective)
    {
        // 0.1 s in, the cut scene is still running: the shown object is inactive and the hidden
        // one active.
        Level(level, "wait 0.1");
        Assert.False(Active(shown));
        Assert.True(Active(hidden));
        Run(commands.Split(';'));
        Assert.True(Active(shown));
        Assert.False(Active(hidden));
        Assert.Equal(objective, Active("ObjectiveDialogue"));
    }

    [Fact]
    public void RobotBattleSpawnsItsEnemiesAndEachRoundRestoresHealthAndBringsTheNextWave()
    {
        // The battle clones 2 to 4 enemies, each exactly at one of Level17Spawn0 to Level17Spawn5,
        // and the counter starts at 0 of their number.
        Level(17, "wait 1.1", Ok, "wait 8");
        GameObject[] enemies = Clones("BattleEnemy");
        Assert.InRange(enemies.Length, 2, 4);
        foreach (GameObject e in enemies)
            Assert.Contains(Enumerable.Range(0, 6), k => At("Level17Spawn" + k) == e.transform.position);
        Assert.True(Active("ObjectiveDialogue"));
        Run(Ok, "wait 2.1");
        Assert.Equal("0/" + enemies.Length, Text("EnemyCounter"));
        for (int round = 0; round < 2; round++)
        {
            float health = Fill("HealthBar");
            Assert.True(health < 1f);
            Run("click GpUiManager FireButtonPressed true");
            // Fire is held for up to 500 steps of 0.02 s (10 s) until the wave is dead. Health is
            // read before each step, so it holds the value just before the last kill.
            for (int i = 0; i < 500 && enemies.Any(e => e != null); i++, Run("wait 0.02"))
                health = Fill("HealthBar");
            Run("click GpUiManager FireButtonPressed false");
            // Clearing a wave raises health above that value and brings a new wave of 2 to 4.
            // After two rounds the level is still not complete.
            Assert.True(Fill("HealthBar") > health);
            enemies = Clones("BattleEnemy");
            Assert.InRange(enemies.Length, 2, 4);
            Run("wait 2.1");
            Assert.Equal("0/" + enemies.Length, Text("EnemyCounter"));
        }
        Assert.False(Active("LevelCompleteDialogue"));
    }

    [Fact]
    public void TutorialStepsStopThePlayerUntilFinishedOnce()
    {
        Level(0, "wait 0.1");
        Assert.True(Active("TutorialStep0"));
        Assert.False(Active("TutorialStep1"));
        // v is set to 1 before Next, and the player's position is still unchanged 0.5 s later, so
        // a tutorial step holds the player.
        Find("Player").GetComponent<HeroCtrl>().v = 1;
        Run("click Tutorial NextClicked");
        Vector3 stopped = At("Player");
        Run("wait 0.5");
        Assert.Equal(stopped, At("Player"));
        Assert.True(Active("TutorialStep1"));
        Assert.False(Active("TutorialStep0"));
        // Three Next clicks finish the tutorial. Replaying level 0 in the same test shows none,
        // because the finished state outlives the reload.
        Run("click Tutorial NextClicked", "click Tutorial NextClicked");
        Assert.False(Active("Tutorial"));
        Level(0, "wait 0.1");
        Assert.False(Active("Tutorial"));
    }

    [Fact]
    public void RobotSwitchesToTheJetAndBackWithItsWeaponsShown()
    {
        // After 11 s the robot shows both miniguns, the rocket launcher and the jet button.
        Level(16, "wait 1.1", Ok, "wait 11");
        Assert.True(Active("MiniGun1") && Active("MiniGun2") && Active("RocketLauncher") && Active("ConvertToJetButton"));
        // The robot and its camera vanish at once. The jet and its camera appear after 4.1 s at
        // the robot's position, and the way back takes the same time.
        Run("click PlayerSwitching ConvertyToJet");
        Assert.False(Active("Player") || Active("PlayerCam"));
        Run("wait 4.1");
        Assert.True(Active("Jet") && Active("JetCam"));
        Assert.Equal(At("Player"), At("Jet"));
        Run("click PlayerSwitching ConvertyToRobot");
        Assert.False(Active("Jet"));
        Run("wait 4.1");
        Assert.True(Active("Player") && Active("PlayerCam"));
    }

    [Fact]
    public void BlastThrowsThingsAndFiredShellsFlyOffAndGo()
    {
        Level(10, "wait 1.1", Ok);
        // 1.5 s after OK, the blast has thrown the barrel up and along x, and the debris along z.
        Vector3 barrel = At("Level10Barrel"), debris = At("Level10Debris");
        Run("wait 1.5");
        Assert.True(Active("Level10Blast"));
        Assert.True(At("Level10Barrel").x > barrel.x && At("Level10Barrel").y > barrel.y);
        Assert.True(At("Level10Debris").z > debris.z);
        WaitUntil(() => Active("ObjectiveDialogue"));
        Run(Ok, "click GpUiManager FireButtonPressed true", "wait 0.1");
        GameObject shell = Clones("EmptyShell")[0];
        // In 0.2 s the shell moves 0.16 to 0.28 units along z, a speed of 0.8 to 1.4 units per
        // second. All shells are gone 0.6 s after fire is released.
        float z = shell.transform.position.z;
        Run("wait 0.2");
        Assert.InRange(shell.transform.position.z - z, 0.8f * 0.2f, 1.4f * 0.2f);
        Run("click GpUiManager FireButtonPressed false", "wait 0.6");
        Assert.Empty(Clones("EmptyShell"));
        // levelComplete is expected to print "level coplete", spelled as the game prints it.
        Run("click EnemyPlaneCounter levelComplete");
        Assert.Contains("level coplete", Printed);
    }

    [Fact]
    public void MenuRobotTurnsAndTestingButtonClicks()
    {
        // After 18.1 s on the menu, the robot turns 50 degrees per second, compared to one decimal
        // place.
        Play("GamePlay", "wait 18.1");
        float y = Find("MenuDummyRobo").transform.eulerAngles.y;
        Run("wait 1");
        Assert.Equal(y + 50f, Find("MenuDummyRobo").transform.eulerAngles.y, 1);
        Run("click TestingButton ButtonClicked");
        Assert.True(Playing("buttonClickSound"));
    }
}
