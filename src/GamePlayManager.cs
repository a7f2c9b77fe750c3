/*
 * Runs one gameplay scene by subscribing to static events raised by level, UI, weapon, pickup and
 * enemy scripts and forwarding each one to the player controller, the UI manager, the weapons or
 * the sound manager. It counts kills against a target that level events supply and keeps a
 * "killed/total" counter on screen. Up to TotalLevels, reaching the target completes the level.
 * Beyond it, the count restarts in rounds and RoundCleared is raised. Vehicle changes between
 * robot, ground truck and jet all follow one pattern: a shared transforming model is placed at the
 * current vehicle, its animation plays, and after timeToTransform the target vehicle, its camera,
 * its minimap target and its controls are switched on. Awake caches the player components that
 * most handlers need, and the opening sequence picks the starting vehicle from
 * GameConstants.currentLevel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;




/// <summary>
/// Game play manager.
/// </summary>
public class GamePlayManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake only while it is still null, so the first manager to wake keeps it. The static
    /// EnemyDied method depends on it.
    /// </summary>
    public static GamePlayManager instance;
    public delegate void BattleRound();
    /// <summary>
    /// Raised only from EnemyKilled on levels past TotalLevels, each time a round's kill target is
    /// met. It is null-checked because nothing may be subscribed.
    /// </summary>
    public static event BattleRound RoundCleared;
    /// <summary>
    /// These three are read from myPlayer in Awake. Handlers that use them will throw if myPlayer
    /// lacks the component.
    /// </summary>
    private HeroCamera playerCamera;
    private HeroCtrl playerController;
    private HeroControllerExtension playerControllerExtension;

    public GameObject myPlayer;
    public GameObject playerCam;
    /// <summary>
    /// The ShakeCamera on playerCam, used only by the landing effect.
    /// </summary>
    private ShakeCamera camObj;
    public GameObject dustParticles;
    /// <summary>
    /// Both miniguns always receive the same fire-button state from OnFirePressed.
    /// </summary>
    public MiniGun_FireScript_Handler miniGunFireHandler;
    public MiniGun_FireScript_Handler miniGunFireHandler2;

    /// <summary>
    /// The first handler is driven through OnWaterPressed and ThrowWater/StopThrowWater. The second
    /// is driven only through ThrowWater2/StopThrowWater2.
    /// </summary>
    public WaterDetectionScript WaterDetectionScripthandler;
    public WaterDetectionScript WaterDetectionScripthandler2;

    public LauncherMechanics_Handler rocketLauncherHandler;
    public GpUiManager gpUiManager;
    public LevelHandler levelHandler;


    /// <summary>
    /// Filled by SetPickUpPosition and read by OnPickingPosition, so a pickup position event must
    /// arrive before the picking event.
    /// </summary>
    private Transform pickingUpPosition;

    /// <summary>
    /// The total comes from SetEnemiesToKill and the kill count from EnemyKilled. The enemy bar
    /// shows them as "killed/total".
    /// </summary>
    int totalEnemiesToKill;
    int enemiesKilledSoFar;
    /// <summary>
    /// Level type 3 stops a reached kill target from completing the level.
    /// </summary>
    int currentLevelType;



    /// <summary>
    /// Both arrays are indexed by GameConstants.currentRobot in SetTexture, so each needs an entry
    /// at every robot index in use.
    /// </summary>
    public Texture[] robotBodyTexture;
    public Texture[] TruckTexture;
    public Material truckmat;
    public Material robotBody;
    public GameObject truckfrontbody;
    public GameObject trailertruck;
    public GameObject convertedcar;
    /// <summary>
    /// These are public but are overwritten in Start with the Animation found on convertedcar and
    /// on transferRobo's first child.
    /// </summary>
    public Animation convertedFlyingcarAnim;
    public Animation convertedRobocarAnim;

    public GameObject rccCamera;
    public GameObject jet;
    public GameObject jetcam;
    /// <summary>
    /// The single transforming model used by every conversion. It is raised 10 units above the
    /// starting vehicle, animated, and hidden again once the target vehicle appears.
    /// </summary>
    public GameObject transferRobo;
    public GameObject jetControls;
    public GameObject enemySpawner;

    // Button
    public GameObject flyingcarActiveButton;
    public GameObject flyingcarDeActiveButton;
    public GameObject carButton;
    public GameObject robotButton;

    public GameObject jetParent;
    public GameObject groundcarParent;

    public  GameObject dummyEnv;
     public AudioSource robotConversionSound;

    Animation jetToRobotAnim;
    Animation robotToJetAnim;




    public GameObject boostButton;
    public AudioSource boostSound;
    public GameObject boostParticles;
    public Image healthBarFiller;
	public Animation Gun;
    public Animation Gun1;

    public GameObject map;
    /// <summary>
    /// The delay in seconds between starting a conversion animation and activating the vehicle
    /// being converted to. Every conversion coroutine uses it.
    /// </summary>
    public float timeToTransform;

    public GameObject robotDeathScene;
    public GameObject flareParticles;

    public bl_MiniMap bl_MiniMaphandler;

    public GameObject flyingConversionButtons;
    public GameObject robocarConversionButtons;

    public GameObject enemycounterbar;

    private Coroutine fireCo;
   
    /// <summary>
    /// The events are static, so the subscriptions outlive this component. OnDisable removes the
    /// same handlers so that a disabled or destroyed manager is not called again.
    /// </summary>
    void OnEnable()
    {
        LevelHandler.SetPickUpPosition += SetPickUpPosition;
        LevelHandler.SetLevelType += SetLevelType;
        LevelHandler.SetLevelObjectiveText += SetLevelObjectiveText;
        LevelHandler.ShowWeaponary += ShowWeaponary;
        LevelHandler.SetStartPosition += SetStartPosition;
        LevelHandler.SetEnemiesToKill += SetEnemiesToKill;
        RobotBattleHandler.SetEnemiesToKill += SetEnemiesToKill;
        RobotBattleHandler.ShowLevelObjective += ShowLevelObjective;

        GpUiManager.OnFlyPressed += OnFlyPressed;
        GpUiManager.OnFirePressed += OnFirePressed;
        GpUiManager.OnEquipWeaponPressed += OnEquipWeaponPressed;
        GpUiManager.OnRocketFirePressed += OnRocketFirePressed;
        GpUiManager.OnPickUpPressed += OnPickUpPressed;
        GpUiManager.DisableJoyStick += DisableJoyStick;
        GpUiManager.StopRobotFlying += StopRobotFlying;
        GpUiManager.ShowWarning += ShowWarning;
        GpUiManager.CancelWarning += CancelWarning;
        GpUiManager.OnRobotDied += OnRobotDied;

        LauncherMechanics_Handler.SetRocketButton += SetRocketButton;

        HeroControllerExtension.NormalizedHealthLeft += NormalizedHealthLeft;
        HeroControllerExtension.HasPickedUpPerson += HasPickedUpPerson;
        HeroControllerExtension.OnLandingEffect += OnLandingEffect;
        NPCAttack.ConsumePlayerHealth += ConsumePlayerHealth;
        MiniGun_FireScript_Handler.GunBulletsFired += GunBulletsFired;
        MiniGun_FireScript_Handler.SetYAxis += SetYAxis;
        HomingMissile_Launcher.RocketFired += RocketFired;
        ObjectiveDialogueHandler.ShowControls += ShowControls;
        PickUpHandler.OnPickingPosition += OnPickingPosition;
        AccidentHandler.ShowLevelObjective += ShowLevelObjective;
        HiestHandler.ShowLevelObjective += ShowLevelObjective;
        petrolPumpBlastHandler.ShowLevelObjective += ShowLevelObjective;
        PersonHitHandler.ShowLevelObjective += ShowLevelObjective;
        AmbulanceHandler.ShowLevelObjective += ShowLevelObjective;

        RoofTopFireHandler.ShowLevelObjective += ShowLevelObjective;
        FinalSpotHandler.LevelCompleteHandler += LevelCompleteHandler;
        TriosLevelHandler.ShowLevelObjective += ShowLevelObjective;
        CharacterDamage.EnemyKilled += EnemyKilled;
        LevelEndHandler.OnNextPressed += OnNextPressed;
        LevelEndHandler.OnRestartPressed += OnRestartPressed;
        HeroCtrl.RobotFlyingStopped += RobotFlyingStopped;
        PauseHandler.ShowGameControls += ShowControls;
        PauseHandler.OnRestartPressed += OnRestartPressed;
        TutorialHandler.LevelCompleteHandler += TutuorialEnd;
        TutorialHandler.DisableJoyStick += DisableJoyStick;
        TriosLevelHandler.SetPickUpPosition += SetPickUpPosition;
        DropPerson.OnDropingPosition += OnDropingPosition;
        
        //////Car//////////
        GpUiManager.OnSwitchToRobotMode += ConverToRobot;
        // The UI's jet-mode event is routed to the robot-to-ground-truck conversion. Flying is
        // reached through OnFlyingCarMode instead.
        GpUiManager.OnSwitchTojetMode += ConvertToGroundcar;
        GpUiManager.OnFlyingCarMode += FlyingCarActive;
        GpUiManager.OnGroundCarMode += GroundCarActive;
        GpUiManager.OnBoost += BoostActive;
        GpUiManager.OnBoostDeactive += BoostDeActive;
        GpUiManager.OnWaterPressed += OnWaterPressed;

    }
    /// <summary>
    /// Mirrors OnEnable handler for handler. A subscription added there without a removal here
    /// would keep firing after the scene reloads.
    /// </summary>
    void OnDisable()
    {
        GpUiManager.OnFlyPressed -= OnFlyPressed;
        GpUiManager.OnFirePressed -= OnFirePressed;
        GpUiManager.OnEquipWeaponPressed -= OnEquipWeaponPressed;
        GpUiManager.OnRocketFirePressed -= OnRocketFirePressed;
        GpUiManager.OnPickUpPressed -= OnPickUpPressed;
        GpUiManager.DisableJoyStick -= DisableJoyStick;
        GpUiManager.StopRobotFlying -= StopRobotFlying;
        GpUiManager.CancelWarning -= CancelWarning;
        GpUiManager.ShowWarning -= ShowWarning;
        GpUiManager.OnRobotDied -= OnRobotDied;

        LauncherMechanics_Handler.SetRocketButton -= SetRocketButton;

        HeroControllerExtension.NormalizedHealthLeft -= NormalizedHealthLeft;
        HeroControllerExtension.HasPickedUpPerson -= HasPickedUpPerson;
        HeroControllerExtension.OnLandingEffect -= OnLandingEffect;
        NPCAttack.ConsumePlayerHealth -= ConsumePlayerHealth;
        MiniGun_FireScript_Handler.GunBulletsFired -= GunBulletsFired;
        MiniGun_FireScript_Handler.SetYAxis -= SetYAxis;
        HomingMissile_Launcher.RocketFired -= RocketFired;

   
        LevelHandler.SetLevelType -= SetLevelType;
        LevelHandler.SetLevelObjectiveText -= SetLevelObjectiveText;
        LevelHandler.ShowWeaponary -= ShowWeaponary;
        LevelHandler.SetStartPosition -= SetStartPosition;
        LevelHandler.SetPickUpPosition -= SetPickUpPosition;
        LevelHandler.SetEnemiesToKill -= SetEnemiesToKill;
        ObjectiveDialogueHandler.ShowControls -= ShowControls;
        PickUpHandler.OnPickingPosition -= OnPickingPosition;
        AccidentHandler.ShowLevelObjective -= ShowLevelObjective;
        HiestHandler.ShowLevelObjective -= ShowLevelObjective;
        petrolPumpBlastHandler.ShowLevelObjective -= ShowLevelObjective;
        PersonHitHandler.ShowLevelObjective-= ShowLevelObjective;
        AmbulanceHandler.ShowLevelObjective -= ShowLevelObjective;
        RoofTopFireHandler.ShowLevelObjective -= ShowLevelObjective;
        FinalSpotHandler.LevelCompleteHandler -= LevelCompleteHandler;
        TriosLevelHandler.ShowLevelObjective -= ShowLevelObjective;
        CharacterDamage.EnemyKilled -= EnemyKilled;
        LevelEndHandler.OnNextPressed -= OnNextPressed;
        LevelEndHandler.OnRestartPressed -= OnRestartPressed;
        HeroCtrl.RobotFlyingStopped -= RobotFlyingStopped;
        PauseHandler.ShowGameControls -= ShowControls;
        PauseHandler.OnRestartPressed -= OnRestartPressed;
        TutorialHandler.LevelCompleteHandler -= TutuorialEnd;
        TutorialHandler.DisableJoyStick -= DisableJoyStick;
        TriosLevelHandler.SetPickUpPosition -= SetPickUpPosition;
        DropPerson.OnDropingPosition -= OnDropingPosition;
        RobotBattleHandler.SetEnemiesToKill -= SetEnemiesToKill;
        RobotBattleHandler.ShowLevelObjective -= ShowLevelObjective;
        //////Car//////////
        GpUiManager.OnSwitchToRobotMode -= ConverToRobot;
        GpUiManager.OnSwitchTojetMode -= ConvertToGroundcar;
        GpUiManager.OnFlyingCarMode -= FlyingCarActive;
        GpUiManager.OnGroundCarMode -= GroundCarActive;
        GpUiManager.OnBoost -= BoostActive;
        GpUiManager.OnBoostDeactive -= BoostDeActive;
        GpUiManager.OnWaterPressed -= OnWaterPressed;

    }

    // Awake is called first

    void Awake()
    {

        ConsoliGSSUtills.hideBanner();
        dummyEnv.SetActive(false);
        // Only the first manager claims the static slot. A later one still caches its own
        // components but is not reached through EnemyDied.
        if (instance == null)
        {
            instance = this;
        }
        // Assign player components
        playerController = myPlayer.GetComponent<HeroCtrl>();
        playerControllerExtension = myPlayer.GetComponent<HeroControllerExtension>();
        playerCamera = myPlayer.GetComponent<HeroCamera>();
        camObj = playerCam.GetComponent<ShakeCamera>();
        // Applies the truck and robot textures for the selected robot before the first frame.
        SetTexture();

    }

    void Start()
    {
        // The counter is first shown after 10 seconds. SetEnemiesToKill refreshes it as soon as a
        // level sets its target.
        StartCoroutine(UpdateEnemyBar(10));
        convertedFlyingcarAnim = convertedcar.GetComponent<Animation>();
        // Both look-ups must succeed before any conversion plays an animation.
        convertedRobocarAnim = transferRobo.transform.GetChild(0).GetComponent<Animation>();
        map.SetActive(true);
        StartCoroutine(ConversionButtonsHandler());
    }

  /// <summary>
  /// The opening sequence depends on the level. On levels 1 and 3 the truck starts, with cutscene
  /// sound; driving controls come at 11 s after Start and the flying buttons at 17 s. On levels 2
  /// and 6 the trailer truck starts at once with no conversion buttons. Level 0 and all other
  /// levels start as the robot. Level 0 gives robot controls at 16 s and buttons at 22 s; the
  /// others give controls at 4 s and buttons at 10 s.
  /// </summary>
  IEnumerator ConversionButtonsHandler()
    {
        yield return new WaitForSeconds(1f);
        if (GameConstants.currentLevel == 1 || GameConstants.currentLevel == 3)
        {
            SoundManager.instance.SetCutScene1(true);
            enemycounterbar.SetActive(false);
            // The driving camera follows the truck's first child, not the truck root.
            rccCamera.GetComponent<RCC_Camera>().SetPlayerCar(truckfrontbody.transform.GetChild(0).gameObject);
            // The robot camera is switched off while a ground vehicle is driven.
            playerCam.SetActive(false);
            yield return new WaitForSeconds(10f);
            gpUiManager.RccControlsActive();
            SoundManager.instance.SetCutScene1(false);
            SoundManager.instance.SetGp(true);
            yield return new WaitForSeconds(6);

            flyingConversionButtons.SetActive(true);
        }
        else if(GameConstants.currentLevel == 2 || GameConstants.currentLevel==6)
        {
            // The parent is switched on as well, because the trailer truck cannot be active in the
            // hierarchy under an inactive parent.
            trailertruck.transform.parent.gameObject.SetActive(true);
            trailertruck.SetActive(true);
            trailertruck.transform.GetChild(0).gameObject.SetActive(true);
            SoundManager.instance.SetGp(true);
            rccCamera.GetComponent<RCC_Camera>().SetPlayerCar(trailertruck.transform.GetChild(0).gameObject);
            playerCam.SetActive(false);
              gpUiManager.RccControlsActive();
            enemycounterbar.SetActive(true);
            flyingConversionButtons.SetActive(false);
            robocarConversionButtons.SetActive(false);
        }
        else if(GameConstants.currentLevel == 0)
        {
            SoundManager.instance.SetGp(true);
            playerCam.SetActive(true);
            yield return new WaitForSeconds(15f);
            gpUiManager.RobotControlsActive();
            enemycounterbar.SetActive(true);
            yield return new WaitForSeconds(6f);
            robocarConversionButtons.SetActive(true);
        }
        else
        {
            SoundManager.instance.SetGp(true);
            playerCam.SetActive(true);
            yield return new WaitForSeconds(3f);
            gpUiManager.RobotControlsActive();
            enemycounterbar.SetActive(true);
            yield return new WaitForSeconds(6f);
            robocarConversionButtons.SetActive(true);
        }
    }

    /// <summary>
    /// Puts the death scene at the robot's exact position and rotation, then swaps it in for the
    /// hidden robot before the death sequence starts.
    /// </summary>
    void OnRobotDied()
    {
        robotDeathScene.transform.position = myPlayer.transform.position;
        robotDeathScene.transform.rotation = myPlayer.transform.rotation;
        myPlayer.SetActive(false);
        robotDeathScene.SetActive(true);
        StartCoroutine(ManageDeathScene());
    }

    /// <summary>
    /// The level-fail dialogue appears about four seconds after death. The robot-off sound plays
    /// for the last second.
    /// </summary>
    IEnumerator ManageDeathScene()
    {
        SoundManager.instance.PlaySparkSound(true);
        yield return new WaitForSeconds(3f);
        SoundManager.instance.PlaySparkSound(false);
        SoundManager.instance.PlayRobotOffSound(true);
        // The flare particles stop at the moment the spark sound gives way to the robot-off sound.
        flareParticles.SetActive(false);

        yield return new WaitForSeconds(1f);
        SoundManager.instance.PlayRobotOffSound(false);
        gpUiManager.ShowLevelFailDialogue();
    }

    /// <summary>
    /// The isShowingWarning flag keeps repeated warnings from stacking beeps and display
    /// coroutines. OffBeepSound silences the beep after 10 seconds even if CancelWarning is never
    /// called.
    /// </summary>
    void ShowWarning()
    {
        if (!GameConstants.isShowingWarning)
        {

            GameConstants.isShowingWarning = true;
            SoundManager.instance.PlayWarningBeepSound(true);
            StartCoroutine(DisplayWarning());
            StartCoroutine(OffBeepSound());
        }
    }

    /// <summary>
    /// Clears the flag and the beep, then reapplies the robot's textures through SetTexture.
    /// </summary>
    void CancelWarning()
    {
        GameConstants.isShowingWarning = false;
        SoundManager.instance.PlayWarningBeepSound(false);
        StopCoroutine(DisplayWarning());
        SetTexture();

    }

    /// <summary>
    /// Loops by starting a new copy of itself every 1.5 seconds while the flag is set. Once the
    /// flag is cleared, the next copy sees it and ends without waiting.
    /// </summary>
    IEnumerator DisplayWarning()
    {
        if (GameConstants.isShowingWarning)
        {
            yield return new WaitForSeconds(0.75f);
            yield return new WaitForSeconds(0.75f);
            StartCoroutine(DisplayWarning());
        }
    }

    IEnumerator OffBeepSound()
    {
        yield return new WaitForSeconds(10f);
        SoundManager.instance.PlayWarningBeepSound(false);
    }

    /// <summary>
    /// Shares one index between both arrays. A currentRobot past either array's length throws here,
    /// both in Awake and in CancelWarning.
    /// </summary>
    void SetTexture()
    {
        truckmat.mainTexture = TruckTexture[GameConstants.currentRobot];
        robotBody.mainTexture = robotBodyTexture[GameConstants.currentRobot];
    }

    /// <summary>
    /// Toggles flight from the controller's PlayerState: StartFlying when it returns false,
    /// otherwise StopFlying. The UI is then given the state read back from the controller, not an
    /// assumed one.
    /// </summary>
    void OnFlyPressed()
    {
        if(!playerController.PlayerState())
        {
            playerController.StartFlying();
            SetFlying(playerController.PlayerState());
        }
        else
        {
            playerController.StopFlying();
            SetFlying(playerController.PlayerState());
        }

    }
    /// <summary>
    /// Flips doFly after 0.1 seconds and then pushes the controller's resulting state to the UI.
    /// </summary>
    IEnumerator flyHandler()
    {
        yield return new WaitForSeconds(.1f);
        playerController.doFly = !playerController.doFly;
        SetFlying(playerController.PlayerState());
    }

    /// <summary>
    /// Lets the minigun narrow or widen the vertical angle range of the player camera.
    /// </summary>
    void SetYAxis(int minY, int maxY)
    {
        playerCamera.minAngleY = minY;
        playerCamera.maxAngleY = maxY;
    }

    void OnFirePressed(bool check)
    {
        miniGunFireHandler.fireButton_State(check);
        miniGunFireHandler2.fireButton_State(check);

    }
    void OnWaterPressed(bool check)
    {
         WaterDetectionScripthandler.WaterButton_State(check);
        

    }
    void OnWaterPressed2(bool check)
    {
        WaterDetectionScripthandler2.WaterButton_State(check);


    }
    /// <summary>
    /// Parameterless public wrappers around the bool handlers give separate press and release entry
    /// points for the water and fire actions.
    /// </summary>
    public void ThrowWater()
    {
        OnWaterPressed(true);

    }
    public void StopThrowWater()
    {
        OnWaterPressed(false);

    }
    public void ThrowWater2()
    {
        OnWaterPressed2(true);

    }
    public void StopThrowWater2()
    {
        OnWaterPressed2(false);

    }
    public void OnFireDown()
    {
        OnFirePressed(true);
     
    }
    public void OnFireUp()
    {
        OnFirePressed(false);
      
    }
    void OnPickUpPressed()
    {
        playerController.PickUpPerson();
    }

    /// <summary>
    /// Inverts doCombat now and inverts it back after 0.1 seconds. The value ends where it started,
    /// with only a brief inverted window. The coroutine is started by its name string, so renaming
    /// it breaks the call silently.
    /// </summary>
    void OnEquipWeaponPressed()
    {
        playerController.doCombat = !playerController.doCombat;
        StartCoroutine("equipWeaponHandler");
    }
    IEnumerator equipWeaponHandler()
    {
        yield return new WaitForSeconds(.1f);
        playerController.doCombat = !playerController.doCombat;
    }

    void OnRocketFirePressed()
    {
        rocketLauncherHandler.rocketLauncher_Clicked();
    }

    void SetRocketButton(bool check)
    {
        gpUiManager.setRocketLauncherButton(check);
    }

    void ConsumePlayerHealth(float damage)
    {
        playerControllerExtension.ApplyDamage(damage);
    }

    void NormalizedHealthLeft(float healthLeft)
    {
        gpUiManager.UpdateHealthBar(healthLeft);
    }

    /// <summary>
    /// The hit enemy must carry CharacterDamage. The int Random.Range excludes its upper bound, so
    /// each hit deals 3 to 7 damage.
    /// </summary>
    void GunBulletsFired(GameObject enemy)
    {

        enemy.GetComponent<CharacterDamage>().ApplyDamage(Random.Range(3, 8), Vector3.zero, Vector3.zero, myPlayer.transform, true,false,null,0f);

    }


    /// <summary>
    /// The missile object is destroyed before damage is applied. The 2000 damage is applied through
    /// the same CharacterDamage call the minigun uses.
    /// </summary>
    void RocketFired(GameObject enemy, HomingMissile_Launcher referenceObject)
    {
        referenceObject.DestroyGameobject();

        enemy.GetComponent<CharacterDamage>().ApplyDamage(2000, Vector3.zero, Vector3.zero,myPlayer.transform,true,false,null,0f);

    }

    /// <summary>
    /// Keeps the type for EnemyKilled, which does not complete levels of type 3, and forwards it to
    /// the UI.
    /// </summary>
    void SetLevelType(int type)
    {
        currentLevelType = type;
        gpUiManager.SetLevelType(type);
    }

    void SetLevelObjectiveText(string objectiveText)
    {
        gpUiManager.ShowObjectiveDialogue(objectiveText);
    }

    void ShowControls(GameObject dialogueReference)
    {
        gpUiManager.ShowControls(dialogueReference);
    }

    void ShowWeaponary()
    {
        
        playerControllerExtension.ShowWeaponary();
    }

    /// <summary>
    /// Uses the same level grouping as the opening sequence. Levels 2 and 6 move the trailer truck,
    /// levels 1 and 3 move the truck, and every other level moves the robot.
    /// </summary>
    void SetStartPosition(Transform startPosition)
    {
        if(GameConstants.currentLevel==2 || GameConstants.currentLevel== 6)
        {
            trailertruck.transform.position = startPosition.position;
            trailertruck.transform.rotation = startPosition.rotation;
        }
        else if(GameConstants.currentLevel == 1 || GameConstants.currentLevel == 3)
        {
            truckfrontbody.transform.position = startPosition.position;
            truckfrontbody.transform.rotation = startPosition.rotation;
        }
        else
        {
            myPlayer.transform.position = startPosition.position;
            myPlayer.transform.rotation = startPosition.rotation;

        }
    }


    void SetPickUpPosition(Transform pickingPosition)
    {
        pickingUpPosition = pickingPosition;
    }

    /// <summary>
    /// Snaps the robot to the stored pickup pose, then resyncs the UI flying state, since the move
    /// can change what PlayerState reports.
    /// </summary>
    void OnPickingPosition()
    {
        gpUiManager.ManagePickUp();
        myPlayer.transform.position = pickingUpPosition.position;
        myPlayer.transform.rotation = pickingUpPosition.rotation;
        SetFlying(playerController.PlayerState());
    }
    void OnDropingPosition()
    {
        playerControllerExtension.DropPersonInHand();
    }

    void HasPickedUpPerson()
    {
        gpUiManager.HasPickedUp();
    }

    /// <summary>
    /// Zeroing both axis values stops any movement input the controller was holding.
    /// </summary>
    void DisableJoyStick()
    {
        playerController.h = 0f;
        playerController.v = 0f;
    }

    void ShowLevelObjective()
    {
        levelHandler.SetObjectiveText();
    }

    void LevelCompleteHandler()
    {
        gpUiManager.ShowLevelCompleteDialogue();
    }

    void TutuorialEnd()
    {

    }

    void SetEnemiesToKill(int enemyCount)
    {
        totalEnemiesToKill = enemyCount;
        StartCoroutine(UpdateEnemyBar(0));
    }
    /// <summary>
    /// Each kill arrives either through the CharacterDamage.EnemyKilled event or through the static
    /// EnemyDied.
    /// </summary>
    public void EnemyKilled()
    {
        enemiesKilledSoFar++;
        // Normal levels complete after the kill target is reached. Beyond TotalLevels the count
        // cycles instead: each full round resets the counter, restores health, 10 on level 17
        // and 20 on other levels, and brings the next wave.
        if (GameConstants.currentLevel <= GameConstants.TotalLevels)
        {
            StartCoroutine(UpdateEnemyBar(0));
            // The check is equality, so completion fires once, on the exact kill that meets the
            // target. For a target of 5, the fifth kill schedules LevelCompleteHandler 1.5 seconds
            // later. Invoke finds the method by name string.
            if (enemiesKilledSoFar == totalEnemiesToKill)
            {
                if (currentLevelType != 3)
                {
                    Invoke("LevelCompleteHandler", 1.5f);
                }
            }
        }
        else
        {
            // This branch does not refresh the enemy bar. For example, past TotalLevels with a
            // target of 8, the eighth kill resets the count to 0 and adds 10 health on level 17 or
            // 20 on any other level, before raising RoundCleared.
            if (enemiesKilledSoFar == totalEnemiesToKill)
            {
                enemiesKilledSoFar = 0;
                playerControllerExtension.AddHealth(10);
                if(GameConstants.currentLevel != 17)
                {
                    playerControllerExtension.AddHealth(10);
                }
                if (RoundCleared != null)
                    RoundCleared();

            }
        }
    }

    /// <summary>
    /// Formats the counter as killed/total, for example "3/10". The wait delays only the update,
    /// not the values read, which are taken when it runs.
    /// </summary>
    IEnumerator UpdateEnemyBar(float wait)
    {
        yield return new WaitForSeconds(wait);
        gpUiManager.UpdateEnemyBar(enemiesKilledSoFar.ToString() + "/" + totalEnemiesToKill.ToString());
    }

    /// <summary>
    /// Next and Restart both show the loading screen and reload the same "GamePlay" scene.
    /// </summary>
    void OnNextPressed()
    {
        gpUiManager.ShowLoading();
        Application.LoadLevel("GamePlay");
    }

    void OnRestartPressed()
    {
        gpUiManager.ShowLoading();
        Application.LoadLevel("GamePlay");
    }

    void StopRobotFlying()
    {
        playerController.StopFlying();
    }

    void SetFlying(bool value)
    {
        gpUiManager.SetFlying(value);
    }

    void SetGamePaused(bool value)
    {
        gpUiManager.SetGamePaused(value);
    }

    void RobotFlyingStopped()
    {
        SetFlying(playerController.PlayerState());
    }

    /// <summary>
    /// Shows dust for 0.5 seconds and shakes the robot camera at intensity 0.2.
    /// </summary>
    void OnLandingEffect()
    {
        Debug.Log("ShakingCam");
        dustParticles.SetActive(true);
        camObj.shakeIntensity = 0.2f;
        camObj.DoShake();
        StartCoroutine(HideParticles());
    }

    IEnumerator HideParticles()
    {
        yield return new WaitForSeconds(0.5f);
        dustParticles.SetActive(false);
    }




    /// <summary>
    /// A static route into EnemyKilled for callers that have no reference. It throws if no manager
    /// has set instance.
    /// </summary>
    public static void EnemyDied()
    {
        instance.EnemyKilled();
    }



    /// <summary>
    /// Each call removes 0.2 of the bar while the jet's HP is above zero, so five calls empty a
    /// full bar, going from 1.0 to 0.
    /// </summary>
    public void JethealthBar()
    {
        if (jet.GetComponent<DamageManager>().HP > 0)
        {
            healthBarFiller.fillAmount -= 0.2f;
        }
    }
    /// <summary>
    /// Copies the truck's local pose to the transforming model and raises it 10 units. The
    /// positions line up only if both objects share a parent space. Driving controls and the
    /// ground-car group are hidden while the convertToRobot clip plays.
    /// </summary>
    public void ConverToRobot()
    {
        robotButton.SetActive(false);
        gpUiManager.RccControlsHide();
        transferRobo.transform.localPosition = truckfrontbody.transform.localPosition;
        transferRobo.transform.localRotation = truckfrontbody.transform.localRotation;

        transferRobo.transform.localPosition = new Vector3(transferRobo.transform.localPosition.x, transferRobo.transform.localPosition.y + 10, transferRobo.transform.localPosition.z);
        transferRobo.SetActive(true);
        convertedRobocarAnim.Play("convertToRobot");
        robotConversionSound.Play();
        groundcarParent.SetActive(false);
        StartCoroutine(ActivateRobot());
    }

    /// <summary>
    /// Places the robot 8 units below the transforming model, which leaves it 2 units above the
    /// truck's spot: a truck at y 0 puts the model at 10 and the robot at 2. It then swaps to the
    /// robot camera, minimap target and controls, and shows the car button 2 seconds later.
    /// </summary>
    IEnumerator ActivateRobot()
    {
        yield return new WaitForSeconds(timeToTransform);
        myPlayer.transform.localPosition = transferRobo.transform.localPosition;
        myPlayer.transform.localRotation = transferRobo.transform.localRotation;

        myPlayer.transform.localPosition = new Vector3(myPlayer.transform.localPosition.x, myPlayer.transform.localPosition.y - 8, myPlayer.transform.localPosition.z);
        transferRobo.SetActive(false);
        playerCam.SetActive(true);
        myPlayer.SetActive(true);
        rccCamera.SetActive(false);
        bl_MiniMaphandler.m_Target = myPlayer;
        gpUiManager.RobotControlsActive();

        yield return new WaitForSeconds(2);
        carButton.SetActive(true);
    }

    /// <summary>
    /// Takes the robot's world pose, then raises the model by 10 in local space. It zeroes the
    /// jet's speed and hides the robot and its camera at once, so nothing is controllable until the
    /// truck appears.
    /// </summary>
    public void ConvertToGroundcar()
    {
        carButton.SetActive(false);
        transferRobo.transform.position = myPlayer.transform.position;
        transferRobo.transform.rotation = myPlayer.transform.rotation;
        transferRobo.transform.localPosition = new Vector3(transferRobo.transform.localPosition.x, transferRobo.transform.localPosition.y + 10, transferRobo.transform.localPosition.z);

        gpUiManager.RobotControlsHide();
        jet.GetComponent<FlightSystem>().Speed = 0f;

        transferRobo.SetActive(true);
        convertedRobocarAnim.Play("convertToTruck");
        robotConversionSound.Play();
        playerCam.SetActive(false);

        myPlayer.SetActive(false);
        StartCoroutine(Activategroundedcar());
    }

    /// <summary>
    /// Drops the truck 8 below the model, re-enables the ground-car group and the driving camera on
    /// the truck's first child, and shows the robot button 2 seconds after the controls return.
    /// </summary>
    IEnumerator Activategroundedcar()
    {
        yield return new WaitForSeconds(timeToTransform);
        truckfrontbody.transform.localPosition = transferRobo.transform.localPosition;
        truckfrontbody.transform.localRotation = transferRobo.transform.localRotation;

        truckfrontbody.transform.localPosition = new Vector3(truckfrontbody.transform.localPosition.x, truckfrontbody.transform.localPosition.y - 8, truckfrontbody.transform.localPosition.z);
        groundcarParent.SetActive(true);
        transferRobo.SetActive(false);
        truckfrontbody.SetActive(true);
     
        rccCamera.SetActive(true);
        rccCamera.GetComponent<RCC_Camera>().SetPlayerCar(truckfrontbody.transform.GetChild(0).gameObject);
        bl_MiniMaphandler.m_Target = truckfrontbody.transform.GetChild(0).gameObject;
        
        gpUiManager.RccControlsActive();

        yield return new WaitForSeconds(2);
        robotButton.SetActive(true);
    }


    /// <summary>
    /// Aligns both the transforming model and the converted car with the truck, and reuses the
    /// convertToRobot clip for the first stage. The truck is hidden at once, so it is not visible
    /// during the animation.
    /// </summary>
    public void FlyingCarActive()
    {
        flyingcarActiveButton.SetActive(false);
        transferRobo.transform.localPosition = truckfrontbody.transform.localPosition;
        transferRobo.transform.localRotation = truckfrontbody.transform.localRotation;
        convertedcar.transform.localPosition = truckfrontbody.transform.localPosition;
        convertedcar.transform.localRotation = truckfrontbody.transform.localRotation;

        transferRobo.transform.localPosition = new Vector3(transferRobo.transform.localPosition.x, transferRobo.transform.localPosition.y + 10, transferRobo.transform.localPosition.z);

        gpUiManager.RccControlsHide();
        jet.GetComponent<FlightSystem>().Speed = 0f;
        boostSound.Play();
        transferRobo.SetActive(true);

        convertedRobocarAnim.Play("convertToRobot");

        truckfrontbody.SetActive(false);
        StartCoroutine(ActivateFlyingcar());
    }

    /// <summary>
    /// Once timeToTransform has passed, the jet takes the converted car's local position and Euler
    /// angles. Camera, minimap and controls then switch to the jet, and the ground-car button
    /// appears 2 seconds later.
    /// </summary>
    IEnumerator ActivateFlyingcar()
    {
        yield return new WaitForSeconds(timeToTransform);
        transferRobo.SetActive(false);
        convertedcar.SetActive(true);
        convertedFlyingcarAnim.Play("startfly");



        jet.transform.localPosition = convertedcar.transform.localPosition;
        jet.transform.localEulerAngles = convertedcar.transform.localEulerAngles;
        jetParent.SetActive(true);
        jetcam.SetActive(true);
        rccCamera.SetActive(false);
        jet.SetActive(true);
        bl_MiniMaphandler.m_Target = jet;
        convertedcar.SetActive(false);
        gpUiManager.JetControlsActive();

        yield return new WaitForSeconds(2);
        flyingcarDeActiveButton.SetActive(true);


    }

    /// <summary>
    /// Hides the jet controls and stops the jet before handing its pose to the converted car for
    /// the landing animation.
    /// </summary>
    public void GroundCarActive()
    {
        flyingcarDeActiveButton.SetActive(false);
        gpUiManager.JetControlsHide();

        jet.GetComponent<FlightSystem>().Speed = 0f;
        flyingcarDeActiveButton.SetActive(false);

        robotConversionSound.Play();

        convertedcar.transform.localPosition = jet.transform.localPosition;
        convertedcar.transform.localRotation = jet.transform.localRotation;

        StartCoroutine(groundcarpos());
    }

    /// <summary>
    /// The truck takes the car's pose before anything waits. With timeToTransform T, the truck and
    /// driving camera return at T, the controls at T + 1 and the flying button at T + 2 seconds.
    /// </summary>
    IEnumerator groundcarpos()
    {
        truckfrontbody.transform.localPosition = convertedcar.transform.localPosition;
        truckfrontbody.transform.localRotation = convertedcar.transform.localRotation;
        jet.SetActive(false);
        convertedcar.SetActive(true);
        convertedFlyingcarAnim.Play("endfly");
        jetcam.SetActive(false);

        yield return new WaitForSeconds(timeToTransform);
        convertedcar.SetActive(false);

        rccCamera.SetActive(true);
        truckfrontbody.SetActive(true);

        yield return new WaitForSeconds(1);

        gpUiManager.RccControlsActive();

        yield return new WaitForSeconds(1);
        flyingcarActiveButton.SetActive(true);

    }

    /// <summary>
    /// Boost sets the jet's speed to 20, and releasing it sets the speed to 2, not back to a stored
    /// value.
    /// </summary>
    public void BoostActive()
    {
        boostParticles.SetActive(true);
        boostSound.Play();
        jet.GetComponent<FlightSystem>().Speed = 20f;
    }

    public void BoostDeActive()
    {
        boostParticles.SetActive(false);
        jet.GetComponent<FlightSystem>().Speed = 2f;
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so at a time scale of 0.6 the two-second wait lasts about
    /// 3.3 real seconds before normal speed returns.
    /// </summary>
    IEnumerator JetEndCamActive()
    {
        jet.transform.GetChild(9).gameObject.SetActive(true);
        jetcam.SetActive(false);
        gpUiManager.JetControlsHide();
        yield return new WaitForSeconds(0.2f);
        Time.timeScale = 0.6f;
        yield return new WaitForSeconds(2);
        Time.timeScale = 1;
    }
}
