/*
 * Builds the scenes that Host loads as trees of named objects, wiring each script's fields by
 * hand. Register gives EngineHost one builder per scene name, and each builder runs inside Build.
 * Build clears the two shared static lists, runs the builder, then calls Fill on every script that
 * A recorded, so only fields the builder left null receive default objects. Btn records which
 * click each button makes, and Refused reads that list when Host asks whether a click may go
 * through. GamePlay builds, in order, the menus, the selection and store screens, the player's
 * forms, eighteen levels and their cutscenes, and the GameManager last. Later steps find earlier
 * objects by name through F.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Effects;

/// <summary>
/// Builds the scenes the host loads, as the game's scenes join its scripts. Art, sounds, cameras and
/// effects are blank placeholder objects; what a player clicks, enters or reads has a unique name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Every MonoBehaviour added through A during the current build, in the order added; Build
    /// walks this list for Fill once the builder returns.
    /// </summary>
    static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
    // The buttons, by the click each makes ("OBJECT METHOD [ARG]").
    static readonly List<KeyValuePair<string, GameObject>> clicks = new List<KeyValuePair<string, GameObject>>();

    /// <summary>
    /// Only the lambdas are registered here; no scene is built until EngineHost loads it.
    /// </summary>
    public static void Register()
    {
        EngineHost.RegisterScene("Splash", () => Build(Splash));
        EngineHost.RegisterScene("GamePlay", () => Build(GamePlay));
        EngineHost.RegisterScene("Samples", () => Build(Samples));
    }

    static void Build(System.Action build)
    {
        // Both lists are cleared so that a previous scene's scripts are not filled again and its
        // buttons cannot refuse clicks in the new scene.
        scripts.Clear();
        clicks.Clear();
        build();
        // Fill runs after the whole builder, so every field the builder set is non-null and kept;
        // only fields still null get defaults.
        foreach (MonoBehaviour s in scripts) Fill(s);
    }

    /// <summary>
    /// Gives a script's still-null public fields of engine types placeholders: an inactive object named
    /// "Object.field" (with the component the field needs), a material, a texture, or an empty array.
    /// </summary>
    static void Fill(MonoBehaviour s)
    {
        // Public instance fields, including inherited public ones, are considered; private and
        // static fields are never filled.
        foreach (FieldInfo f in s.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // For an array field, e is the element type; otherwise it is the field type itself.
            System.Type t = f.FieldType, e = t.IsArray ? t.GetElementType() : t;
            // Skips fields already set, non-Object types, and types outside the UnityEngine
            // namespaces, so a field typed as one of the game's own scripts stays null. A null
            // namespace yields null from ?. and is skipped.
            if (f.GetValue(s) != null || !typeof(Object).IsAssignableFrom(e) || e.Namespace?.StartsWith("UnityEngine") != true) continue;
            // Every engine-typed array becomes empty, even GameObject[], which is why the builders
            // set arrays such as robotSprites and tutorial.steps themselves.
            if (t.IsArray) f.SetValue(s, System.Array.CreateInstance(e, 0));
            else if (e == typeof(Material)) f.SetValue(s, new Material());
            else if (e == typeof(Texture)) f.SetValue(s, new Texture2D(1, 1));
            else if (e == typeof(GameObject) || typeof(Component).IsAssignableFrom(e))
            {
                // A field "player" on a script whose object is "X" gets an inactive root object
                // named "X.player".
                GameObject g = N(s.name + "." + f.Name, null, false);
                // Transform is taken from the new object rather than added, since every GameObject
                // already has one. Types matched exactly by none of the branches stay null: a
                // Texture2D field is not a Texture field here.
                f.SetValue(s, e == typeof(GameObject) ? g : e == typeof(Transform) ? g.transform : (object)g.AddComponent(e));
            }
        }
    }

    static GameObject N(string name, GameObject parent = null, bool on = true, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        // The position is local to the parent, or world when there is none; SetActive comes last,
        // after parenting and placement.
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(on);
        return g;
    }

    static T A<T>(GameObject g) where T : Component
    {
        T c = g.AddComponent<T>();
        // Only scripts are recorded for Fill; engine components such as colliders are not.
        if (c is MonoBehaviour m) scripts.Add(m);
        return c;
    }

    static T A<T>(string name, GameObject parent = null, bool on = true) where T : Component { return A<T>(N(name, parent, on)); }

    /// <summary>
    /// F finds objects by name, so anything it looks up must have been built earlier in the same
    /// builder; this is why levels are built before CutScenes.
    /// </summary>
    static GameObject F(string name) { return EngineHost.Find(name); }

    /// <summary>
    /// Sets a public field chosen by name at run time; Level uses it for PersonSwitchingHandler's
    /// numbered person fields.
    /// </summary>
    static void Set(object o, string field, object value) { o.GetType().GetField(field).SetValue(o, value); }

    static BoxCollider Box(GameObject g, bool trigger, float w = 2, float h = 2)
    {
        var b = g.AddComponent<BoxCollider>();
        b.isTrigger = trigger;
        // The box is w wide and deep and h tall.
        b.size = new Vector3(w, h, w);
        // The center's y is h/2 - 1, so the bottom always sits at y = -1: with h = 6 the center is
        // 2 and the box spans -1 to 5; with h = 2 it spans -1 to 1.
        b.center = new Vector3(0, h / 2 - 1, 0);
        return b;
    }

    /// <summary>Why the host refuses a click: every button that makes it is hidden or not interactable.
    /// Null where one can be pressed, or where the scene makes no button for it.</summary>
    public static string Refused(string click)
    {
        // Comparison ignores case, and several buttons can share a click, such as FlyButton and
        // LandButton.
        var made = clicks.FindAll(c => string.Equals(c.Key, click, System.StringComparison.OrdinalIgnoreCase));
        // A click no button makes is not refused. Otherwise a single active, interactable button
        // is enough to allow it. Every registered object carries a Button, because Btn adds one.
        if (made.Count == 0 || made.Exists(c => c.Value.activeInHierarchy && c.Value.GetComponent<Button>().interactable)) return null;
        // The message names only the first registered button: with FlyButton and LandButton both
        // hidden it reads "FlyButton is not shown".
        return made[0].Value.name + (made[0].Value.activeInHierarchy ? " is not interactable" : " is not shown");
    }

    static GameObject Btn(string name, GameObject parent, string click, bool on = true, bool animated = false)
    {
        GameObject g = N(name, parent, on);
        g.AddComponent<Button>();
        // The click key takes the same "OBJECT METHOD [ARG]" form that Host builds from a command,
        // so "click RobotSelection ArrowClicked False" finds RightArrow.
        clicks.Add(new KeyValuePair<string, GameObject>(click, g));
        if (animated) g.AddComponent<Animation>();
        return g;
    }

    static Image Bar(string name, GameObject parent) { return N(name, parent).AddComponent<Image>(); }

    static Text Label(string name, GameObject parent) { return N(name, parent).AddComponent<Text>(); }

    static void Splash()
    {
        var splash = A<SplashVideo>("SplashVideo");
        // After the splash, the GamePlay scene is loaded by name; the DummyLoading object starts
        // inactive.
        splash.sceneToLoad = "GamePlay";
        splash.dummyloading = N("DummyLoading", null, false);
    }

    static void Samples()
    {
        GameObject cam = N("MainCamera", null, true, 0, 10, 0);
        cam.tag = "MainCamera";
        // The camera sits 10 units above the origin and looks straight down after a 90° turn about
        // x.
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        cam.AddComponent<Camera>();
        // A 40 by 1 by 40 box at the origin serves as the ground; its default center is used
        // rather than Box's offset.
        N("Ground").AddComponent<BoxCollider>().size = new Vector3(40, 1, 40);
        A<MoveSample>(N("MoveSample", null, true, -2, 2, 4));
        A<RotateSample>(N("RotateSample", null, true, 2, 2, 4));
        A<SampleInfo>("SampleInfo");
        GameObject example = N("MiniMapExample");
        // The example manager is given a minimap on a separate root object.
        A<bl_MMExampleManager>(example).miniMap = A<bl_MiniMap>("MiniMap");
        A<bl_CreateItemExample>(example);
    }

    // Rescue and dual levels, and the PersonSwitchingHandler field names (levelN...) of their persons.
    static readonly int[] rescueLevels = { 9, 1, 4, 6, 2, 7, 11, 12, 13, 14, 15, 16 };
    /// <summary>
    /// Paired by index with rescueLevels: level 4 is at index 2, so its fields start "level3".
    /// </summary>
    static readonly int[] personFields = { 1, 2, 3, 4, 5, 6, 8, 9, 13, 14, 15, 16 };
    // Per level: 0 firefighting, 1 shooting, 2 rescue, 3 dual; and the enemies it holds.
    static readonly int[] levelTypes = { 1, 2, 3, 1, 2, 0, 3, 2, 1, 2, 1, 2, 2, 3, 3, 3, 3, 1 };
    /// <summary>
    /// Indexed by level number. Level 8 holds 3 enemies, placed at z = 6, 9 and 12 by Level.
    /// </summary>
    static readonly int[] levelEnemies = { 2, 0, 2, 0, 0, 0, 2, 0, 3, 0, 2, 0, 0, 1, 1, 1, 2, 0 };
    /// <summary>
    /// Indexed by level type 0 to 3; entry 4 is used only for level 17.
    /// </summary>
    static readonly string[] objectives = {
        "Put out the fire", "Kill all the criminals", "Rescue the injured person and take them to safety",
        "Kill the criminals and rescue the hostage", "Destroy the enemy robots" };

    static void GamePlay()
    {
        A<SoundManager>("SoundManager");
        A<DailyRewardManager>("DailyRewardManager");
        var loading = A<LoadingHandler>("LoadingScreen");
        loading.alphaDecreaseAmount = 0.05f;
        loading.LoadingLayer = Bar("LoadingLayer", loading.gameObject);
        // Alpha 1 makes the loading layer fully opaque black.
        loading.LoadingLayer.color = new Color(0, 0, 0, 1);

        // Prefabs: active objects under an inactive holder, so only their clones run.
        GameObject prefabs = N("Prefabs", null, false);
        // The holder is inactive and its children active, so a clone made from a child starts
        // active.
        GameObject shell = N("EmptyShell", prefabs);
        shell.AddComponent<Rigidbody>();
        A<ShellRemover_Handler>(shell);
        GameObject missile = N("Missile", prefabs);
        missile.tag = "Rocket";
        missile.AddComponent<MeshRenderer>();
        // The missile gets a 0.5 by 0.5 trigger box, so it detects contact without pushing.
        Box(missile, true, 0.5f, 0.5f);
        A<HomingMissile_Launcher>(missile).speed = 40;
        // The battle enemy prefab sits at z 0 under the inactive holder; RobotBattleHandler takes
        // it as its enemyPrefab.
        GameObject battleEnemy = Enemy("BattleEnemy", prefabs, 0);

        // Main menu and its live background.
        var live = A<MainMenuLive>("DummyEnv");
        GameObject env = live.gameObject;
        // Of the menu background parts, only the truck and its camera start active.
        live.truck = N("MenuTruck", env);
        live.truckcam = N("MenuTruckCam", env);
        live.converter = N("MenuConverter", env, false);
        live.flyingrobo = N("MenuFlyingRobo", env, false);
        live.flyingcam = N("MenuFlyingCam", env, false);
        live.dummyrobo = N("MenuDummyRobo", env, false);
        A<SimpleRotate>(live.dummyrobo);
        // The main menu starts inactive; GameManager, built last, gets it as mainMenu.
        var menu = A<MainMenuHandler>("MainMenu", null, false);
        menu.aboutUsDialogue = A<AboutUsHandler>("AboutUs", menu.gameObject, false).gameObject;
        menu.settingsDialogue = N("Settings", menu.gameObject, false);
        menu.rateUsDialogue = A<RateUsHandler>("RateUs", menu.gameObject, false).gameObject;
        menu.dummyEnvironment = env;
        A<Testing>("TestingButton", menu.gameObject);

        // Level selection: a card per level 0..16, each with two lock children; the contract (17) apart.
        GameObject ssCam = N("LevelSelectionCam", null, false);
        var ss = A<LevelSelectionScript>("LevelSelection", null, false);
        menu.levelSelection = ss.gameObject;
        ss.simpleLevels = N("SimpleLevels", ss.gameObject);
        GameObject cards = N("LevelCards", ss.simpleLevels);
        ss.levelCards = cards.transform;
        // Seventeen cards, 0 to 16, each with its Lock as child 0 and its Chain as child 1. Card
        // 17 sits under Contracts, outside levelCards.
        for (int i = 0; i <= 16; i++)
        {
            GameObject card = N("LevelCard" + i, cards);
            N("LevelCard" + i + "Lock", card);
            N("LevelCard" + i + "Chain", card);
        }
        N("ContractCard17", N("Contracts", ss.gameObject));
        // The click key spells the method name exactly as Host will look it up on the script.
        ss.unlockAllButton = Btn("UnlockAllLevelsButton", ss.gameObject, "LevelSelection unloackAllButtonClicked");
        ss.dummyEnv = env;

        // Robot selection and the coin store.
        var rs = A<RobotSelectionHandler>("RobotSelection", null, false);
        GameObject r = rs.gameObject;
        ss.robotSelection = r;
        rs.levelSelection = ss.gameObject;
        rs.levelSelectionCam = ssCam;
        rs.stamina = Bar("StaminaBar", r);
        rs.health = Bar("HealthStatBar", r);
        rs.energy = Bar("EnergyBar", r);
        rs.power = Bar("PowerBar", r);
        rs.staminaDetails = new[] { 0.4f, 0.6f, 0.8f, 1f };
        rs.healthDetails = new[] { 0.5f, 0.6f, 0.8f, 1f };
        rs.energyDetails = new[] { 0.3f, 0.5f, 0.7f, 0.9f };
        rs.powerDetails = new[] { 0.4f, 0.6f, 0.8f, 1f };
        // Four entries per stat array, one per robot sprite below: robot 0 costs 0 coins and robot
        // 3 costs 2000.
        rs.costDetails = new[] { 0, 500, 1000, 2000 };
        rs.cost = Label("RobotCost", r);
        rs.totalCoinsText = Label("TotalCoins", r);
        rs.robotSprites = new GameObject[4];
        // Robot0 to Robot3 all start hidden.
        for (int i = 0; i < 4; i++) rs.robotSprites[i] = N("Robot" + i, r, false);
        rs.selectedImage = N("SelectedImage", r);
        rs.selectButton = Btn("SelectButton", r, "RobotSelection SelectClicked");
        rs.buyButton = Btn("BuyButton", r, "RobotSelection BuyClicked", true, true);
        rs.unloackAllButton = Btn("UnlockAllRobotsButton", r, "RobotSelection unlockAllButtonClicked");
        rs.rightArrow = Btn("RightArrow", r, "RobotSelection ArrowClicked False");
        // The right and left arrows make the same click with the text argument "False" or "True",
        // which Host converts to a bool.
        rs.leftArrow = Btn("LeftArrow", r, "RobotSelection ArrowClicked True");
        rs.backButton = Btn("RobotBackButton", r, "RobotSelection BackClicked");
        rs.watchVideoButton = Btn("WatchVideoButton", r, "RobotSelection watchVideoToGetCoins");
        rs.confirmationDialogue = N("ConfirmationDialogue", r, false);
        // Yes and No sit under the inactive confirmation dialogue, so Refused reports "YesButton
        // is not shown" until the dialogue opens.
        rs.yesButton = Btn("YesButton", rs.confirmationDialogue, "RobotSelection YesClicked", true, true);
        rs.noButton = Btn("NoButton", rs.confirmationDialogue, "RobotSelection NoClicked");
        rs.purchaseSuccessfulDialogue = N("PurchaseSuccessfulDialogue", r, false);
        rs.okButton = Btn("OkButton", rs.purchaseSuccessfulDialogue, "RobotSelection OkButtonClicked False", true, true);
        rs.notEnoughCoinsDialogue = N("NotEnoughCoinsDialogue", r, false);
        var store = A<StoreHandler>("CoinStore", r, false);
        rs.purchaseCoinsDialogue = store.gameObject;
        store.RobotSelectionhandler = rs;
        // Each store button's click carries its product name as the one argument.
        store.coins500Button = Btn("Coins500Button", store.gameObject, "CoinStore InAppClicked get500coins");
        store.coins1000Button = Btn("Coins1000Button", store.gameObject, "CoinStore InAppClicked get1000coins");
        store.coins2000Button = Btn("Coins2000Button", store.gameObject, "CoinStore InAppClicked get2000coins");
        GameObject award = A<DailyAwardHandler>("DailyAward", null, false).gameObject;

        // The city, with the burning building of the firefighting level (level 5). It is active from the
        // start, as WaterDetectionScript finds it by tag when the robot starts.
        GameObject city = N("Environment", null, false);
        // The Environment holder is at the origin, so the fire's world position is (500, 0, 8): 8
        // units ahead of level 5's start at (500, 0, 0).
        GameObject fire = N("Fire", city, true, 500, 0, 8);
        fire.tag = "Fire";
        // A solid 4 by 6 box, spanning x 498 to 502, y -1 to 5 and z 6 to 10.
        Box(fire, false, 4, 6);

        // Gameplay UI.
        var ui = A<GpUiManager>("GpUiManager", null, false);
        GameObject u = ui.gameObject;
        ui.rccControls = N("RccControls", u, false);
        ui.robotControls = N("RobotControls", u, false);
        ui.jetControls = N("JetControls", u, false);
        ui.flyButton = Btn("FlyButton", ui.robotControls, "GpUiManager FlyButtonClicked");
        // Land shares Fly's click and starts hidden, so the click is allowed while either button
        // is shown.
        ui.landButton = Btn("LandButton", ui.robotControls, "GpUiManager FlyButtonClicked", false);
        Btn("WaterButton", ui.robotControls, "GpUiManager WaterButtonPressed");
        ui.rocketButton = Btn("RocketButton", ui.robotControls, "GpUiManager RocketFireClicked", false).GetComponent<Button>();
        // Fire and Rocket buttons start hidden and are handed over together as the shooting
        // buttons.
        ui.shootingButtons = new[] { Btn("FireButton", ui.robotControls, "GpUiManager FireButtonPressed", false), ui.rocketButton.gameObject };
        ui.pickUpButton = Btn("PickUpButton", u, "GpUiManager PickUpClicked", false);
        ui.healthBar = Bar("HealthBar", u);
        Image fireBar = Bar("FireBar", u);
        GameObject enemyBar = N("EnemyCounterBar", u, false);
        ui.enemyCounter = Label("EnemyCounter", enemyBar);
        var map = A<bl_MiniMap>("MiniMap", u, false);
        ui.objectiveDialogue = A<ObjectiveDialogueHandler>("ObjectiveDialogue", u, false);
        ui.objectiveDialogue.objectiveTextField = Label("ObjectiveText", ui.objectiveDialogue.gameObject);
        ui.objectiveDialogue.commoncontrols = new[] { N("CommonControls", u, false) };
        // The pause click passes "true" as its argument, and the button sits under the inactive
        // CommonControls.
        Btn("PauseButton", ui.objectiveDialogue.commoncontrols[0], "GpUiManager SetGamePaused true");
        ui.pauseDialogue = A<PauseHandler>("PauseDialogue", u, false);
        ui.pauseDialogue.jetmap = map.gameObject;
        ui.levelCompleteDialogue = A<LevelEndHandler>("LevelCompleteDialogue", u, false).gameObject;
        ui.levelFailDialogue = A<LevelEndHandler>("LevelFailDialogue", u, false).gameObject;
        ui.failReasonText = Label("FailReason", ui.levelFailDialogue);
        ui.loadingPanel = N("LoadingPanel", u, false);
        GameObject robocarButtons = N("RobocarConversionButtons", u, false);
        GameObject flyingButtons = N("FlyingConversionButtons", u, false);
        // The jet conversion button starts hidden and goes to GameManager as convertToJetButton.
        GameObject toJetButton = Btn("ConvertToJetButton", u, "PlayerSwitching ConvertyToJet", false);

        // The player's forms under Character: 0 the group switched on for flight, 1 truck, 2 trailer
        // truck, 3 the forms that come and go (conversion, converted car, jet), 4 robot. All groups sit at the origin, so the
        // forms' local positions are world positions.
        GameObject character = N("Character");
        // Every group and form starts inactive, except Conversions.
        GameObject jetGroup = N("JetGroup", character, false);
        GameObject truckGroup = N("TruckGroup", character, false);
        GameObject truck = N("Truck", truckGroup, false);
        Box(N("TruckCar", truck), false);
        GameObject trailerGroup = N("TrailerGroup", character, false);
        GameObject trailer = N("TrailerTruck", trailerGroup, false);
        // The trailer truck's kinematic body is not moved by physics forces.
        trailer.AddComponent<Rigidbody>().isKinematic = true;
        // The trailer's car box is tagged Player, like the robot.
        Box(N("TrailerCar", trailer), false).gameObject.tag = "Player";
        GameObject conversions = N("Conversions", character);
        GameObject transferRobo = N("TransferRobo", conversions, false);
        N("TransferRoboModel", transferRobo).AddComponent<Animation>();
        GameObject convertedCar = N("ConvertedCar", conversions, false);
        convertedCar.AddComponent<Animation>();
        GameObject jet = N("Jet", conversions, false);
        A<FlightSystem>(jet);
        A<DamageManager>(jet);
        // JetPart0 to JetPart8 are active, and the tenth child, JetEndCam, starts inactive.
        for (int i = 0; i < 10; i++) N(i < 9 ? "JetPart" + i : "JetEndCam", jet, i < 9);

        GameObject player = N("Player", character, false);
        player.tag = "Player";
        // The box is re-centred after Box, so the robot's 1 by 2 box spans y 0 to 2 instead of -1
        // to 1.
        Box(player, false, 1, 2).center = new Vector3(0, 1, 0);
        A<HeroCtrl>(player);
        A<HeroCamera>(player);
        var heroExt = A<HeroControllerExtension>(player);
        var persons = A<PersonSwitchingHandler>(player);
        // The extension and the person switcher share the player object, and the extension is
        // linked to that switcher.
        heroExt.personSwitchingHandler = persons;

        // The gameplay manager starts inactive; its player and RCC cameras are its children.
        var gpm = A<GamePlayManager>("GamePlayManager", null, false);
        GameObject gp = gpm.gameObject;
        var shake = A<ShakeCamera>("PlayerCam", gp);
        var rcc = A<RCC_Camera>("RccCamera", gp);

        var guns = new MiniGun_FireScript_Handler[2];
        var sprays = new WaterDetectionScript[2];
        for (int i = 0; i < 2; i++)
        {
            // Gun 1 sits at x 0.6 and gun 2 at x -0.6, both 1.5 up and 1 ahead of the robot.
            GameObject gun = N("MiniGun" + (i + 1), player, false, i == 0 ? 0.6f : -0.6f, 1.5f, 1);
            // Each aim point is 40 units ahead along the gun's forward axis.
            N("MiniGun" + (i + 1) + "Aim", gun, true, 0, 0, 40);
            var g = guns[i] = A<MiniGun_FireScript_Handler>(gun);
            g.gunOne = i == 0;
            g.startPosition = gun.transform;
            // Both shell spawn fields point at the gun itself.
            g.emptyShellSpawn_location = g.emptyShellSpawn_locationForGun2 = gun;
            g.emptyshells = shell;
            g.cam = shake;
            g.player = player.transform;
            g.bulletTracer = N("MiniGun" + (i + 1) + "Tracer", gun);
            g.bulletTracer.AddComponent<ParticleSystem>();
            g.miniGun_FrontSideRotator = N("MiniGun" + (i + 1) + "Barrel", gun);
            N("MiniGun" + (i + 1) + "Flash", g.miniGun_FrontSideRotator).AddComponent<MeshRenderer>();

            // Sprays sit at x ±0.3, inside the guns.
            var w = sprays[i] = A<WaterDetectionScript>(N("WaterSpray" + (i + 1), player, true, i == 0 ? 0.3f : -0.3f, 1.5f, 1));
            N("WaterSpray" + (i + 1) + "Jet", w.gameObject, false);
            N("WaterSpray" + (i + 1) + "Splash", w.gameObject, false);
            // From level 5's start the spray begins at (500.3, 1.5, 1), so a ray cast along +z
            // reaches the fire's box at z 6, within its 15 units.
            w.rayLength = 15;
            w.firefiller = fireBar;
            w.GpUiManagerhandler = ui;
        }
        // The launcher starts hidden, 2 units above the robot, and launches from a point 1 unit
        // ahead of itself.
        var launcher = A<LauncherMechanics_Handler>(N("RocketLauncher", player, false, 0, 2, 0));
        launcher.missilePrefab = missile;
        launcher.launchPoint = N("RocketLaunchPoint", launcher.gameObject, true, 0, 0, 1).transform;
        launcher.reloadTime = 3;
        // Weapons in order: gun 1, gun 2, launcher.
        heroExt.weapons = new[] { guns[0].gameObject, guns[1].gameObject, launcher.gameObject };

        gpm.myPlayer = player;
        gpm.playerCam = shake.gameObject;
        gpm.miniGunFireHandler = guns[0];
        gpm.miniGunFireHandler2 = guns[1];
        gpm.WaterDetectionScripthandler = sprays[0];
        gpm.WaterDetectionScripthandler2 = sprays[1];
        gpm.rocketLauncherHandler = launcher;
        gpm.gpUiManager = ui;
        // Four body and four truck textures, named by index, like the four robots.
        gpm.robotBodyTexture = new Texture[4];
        gpm.TruckTexture = new Texture[4];
        for (int i = 0; i < 4; i++)
        {
            gpm.robotBodyTexture[i] = new Texture2D(1, 1) { name = "RobotTexture" + i };
            gpm.TruckTexture[i] = new Texture2D(1, 1) { name = "TruckTexture" + i };
        }
        gpm.truckfrontbody = truck;
        gpm.trailertruck = trailer;
        gpm.convertedcar = convertedCar;
        gpm.rccCamera = rcc.gameObject;
        gpm.jet = jet;
        gpm.jetcam = N("JetCam", conversions, false);
        gpm.transferRobo = transferRobo;
        gpm.jetControls = ui.jetControls;
        // Each pair of mode buttons starts with its first button shown and its second hidden: Car
        // and FlyingCar shown, Robot and GroundCar hidden.
        gpm.carButton = Btn("CarButton", robocarButtons, "GpUiManager TruckModeClicked");
        gpm.robotButton = Btn("RobotButton", robocarButtons, "GpUiManager RobotModeClicked", false);
        gpm.flyingcarActiveButton = Btn("FlyingCarButton", flyingButtons, "GpUiManager FlyingCarClicked");
        gpm.flyingcarDeActiveButton = Btn("GroundCarButton", flyingButtons, "GpUiManager GroundCarClicked", false);
        gpm.jetParent = jetGroup;
        gpm.groundcarParent = truckGroup;
        gpm.dummyEnv = env;
        gpm.boostButton = Btn("BoostButton", ui.jetControls, "GpUiManager BoostPressed");
        gpm.boostParticles = N("BoostParticles", jet, false);
        gpm.dustParticles = N("DustParticles", player, false);
        gpm.map = map.gameObject;
        gpm.bl_MiniMaphandler = map;
        gpm.timeToTransform = 3;
        gpm.flyingConversionButtons = flyingButtons;
        gpm.robocarConversionButtons = robocarButtons;
        gpm.enemycounterbar = enemyBar;

        // The robot's death: an explosion that throws a part about.
        GameObject death = N("RobotDeathScene", gp, false);
        // The death scene starts hidden under the gameplay manager.
        gpm.robotDeathScene = death;
        A<ExplosionPhysicsForce>(death);
        A<ParticleSystemMultiplier>(death);
        N("RobotDeathSmoke", death).AddComponent<ParticleSystem>();
        GameObject part = N("RobotDeathPart", death, true, 0, 1, 0);
        // The force script is given the Rigidbody added on the same part.
        A<RandomForceScript>(part).rb = part.AddComponent<Rigidbody>();
        part.AddComponent<BoxCollider>();

        var switching = A<PlayerPositionSwitching>("PlayerSwitching", gp);
        switching.robot = player;
        switching.jet = jet;
        switching.jetcam = gpm.jetcam;
        switching.robotcam = shake.gameObject;
        A<EnemyPlaneCounter>("EnemyPlaneCounter", gp);

        var levels = A<LevelHandler>("LevelHandler", null, false);
        gpm.levelHandler = levels;
        // All eighteen levels exist before the F("Level17") lookup and CutScenes run, since both
        // find levels by name.
        for (int i = 0; i <= 17; i++) Level(i, levels.gameObject, persons);
        levels.robotBattleLevelModel = F("Level17").GetComponent<LevelModel>();
        CutScenes(ui, map, player, shake.gameObject, rcc.gameObject, trailer, battleEnemy);

        // Last, so that what it switches on in Awake wakes once.
        var gm = A<GameManager>("GameManager");
        // Level selection and its camera are passed together as ssDetails.
        gm.ssDetails = new[] { ss.gameObject, ssCam };
        gm.mainMenu = menu.gameObject;
        gm.levelHandler = levels.gameObject;
        gm.gpManager = gp;
        gm.gpUiManager = u;
        gm.Environment = city;
        gm.character = character;
        gm.robotControls = ui.robotControls;
        gm.jetControls = ui.jetControls;
        gm.convertToJetButton = toJetButton;
        gm.dailyAwardDialogue = award;
    }

    /// <summary>
    /// Level i (a child of the level handler, off until played), 100 units apart along x; the player
    /// starts at its origin facing +z, where its enemies stand on the guns' line of fire.
    /// </summary>
    static void Level(int i, GameObject handler, PersonSwitchingHandler persons)
    {
        string n = "Level" + i;
        // Levels are 100 units apart: Level 3 is at (300, 0, 0), and each starts inactive under
        // the handler.
        GameObject lv = N(n, handler, false, i * 100, 0, 0);
        var model = A<LevelModel>(lv);
        int type = levelTypes[i];
        model.isShootingLevel = type == 1;
        model.isRescueLevel = type == 2;
        // Type 0 leaves all three flags false, which makes a firefighting level.
        model.isDualLevel = type == 3;
        // Level 5 (type 0) reads "Level5: Put out the fire"; Level 17 (type 1) reads "Level17:
        // Destroy the enemy robots".
        model.objectiveText = n + ": " + objectives[i == 17 ? 4 : type];
        model.criminalCount = levelEnemies[i];
        model.startPosition = N(n + "Start", lv).transform;
        GameObject enemies = N(n + "Enemies", lv);
        // Enemies stand at x 0, at z 6, 9, 12 and so on, in a line ahead of the start.
        for (int k = 0; k < levelEnemies[i]; k++) Enemy(n + "Enemy" + (k + 1), enemies, 6 + 3 * k);
        // Only the twelve levels in rescueLevels go on; the index also picks the person field
        // name.
        int p = System.Array.IndexOf(rescueLevels, i);
        if (p < 0) return;

        // Rescue: the pick-up spot (child 1 the person lying there), the final spot it opens, the
        // person carried once picked up.
        model.pickingPosition = N(n + "PickPoint", lv, true, 10, 0, 3).transform;
        // The spots that a cutscene reveals start hidden.
        GameObject pick = N(n + "PickUp", lv, System.Array.IndexOf(new[] { 1, 4, 7, 9, 11 }, i) < 0, 10, 0, 5);
        // The pick-up spot is a 3 by 3 trigger at local (10, 0, 5).
        Box(pick, true, 3, 3);
        var pickUp = A<PickUpHandler>(pick);
        // MapPoint is created first so that LyingPerson becomes child 1.
        pickUp.mapPoint = N(n + "MapPoint", pick);
        GameObject lying = N(n + "LyingPerson", pick);
        lying.AddComponent<SkinnedMeshRenderer>();
        // The final spot starts hidden at local (-10, 0, 5).
        pickUp.finalSpot = N(n + "FinalSpot", lv, false, -10, 0, 5);
        Box(pickUp.finalSpot, true, 3, 3);
        A<FinalSpotHandler>(pickUp.finalSpot);
        N(n + "FinalMark", pickUp.finalSpot);
        N(n + "FinalModel", pickUp.finalSpot).AddComponent<SkinnedMeshRenderer>();
        string field = "level" + personFields[p];
        // Level 14 has index 9, so personFields gives 14 and the field is "level14LyingPerson1".
        // Levels 14 to 16 also get a second person at (12, 0, 5) directly under the level.
        Set(persons, field + (i >= 14 ? "LyingPerson1" : "LyingPerson"), lying);
        if (i >= 14) Set(persons, field + "LyingPerson2", N(n + "LyingPerson2", lv, true, 12, 0, 5));
        // The carried person starts hidden.
        Set(persons, field + "PersonInHand", N(n + "PersonInHand", lv, false));
    }

    static GameObject Enemy(string name, GameObject parent, float z)
    {
        GameObject e = N(name, parent, true, 0, 0, z);
        e.tag = "Enemy";
        // A 2 by 6 trigger, spanning y -1 to 5; the head point sits at y 3.
        Box(e, true, 2, 6);
        A<CharacterDamage>(e);
        var attack = A<NPCAttack>(e);
        attack.damage = 2;
        A<RocketDamage_AreaHandler>(e).isEnemy = true;
        N(name + "Head", e, true, 0, 3, 0);
        return e;
    }

    /// <summary>
    /// The cutscene camera is created under the level it serves.
    /// </summary>
    static GameObject Cam(int i) { return N("Level" + i + "CutSceneCam", F("Level" + i)); }

    /// <summary>
    /// Every object made this way is named "LevelNCutScene", so at most one per level is expected.
    /// </summary>
    static T Cut<T>(int i) where T : Component { return A<T>("Level" + i + "CutScene", F("Level" + i)); }

    static SWS.splineMove Mover(string name, int i, bool onStart = false)
    {
        var m = A<SWS.splineMove>(name, F("Level" + i));
        // onStart is false unless a caller passes true, as the fast car and the ambulance do.
        m.onStart = onStart;
        return m;
    }

    /// <summary>Each level's cutscene, and the level's other triggers.</summary>
    static void CutScenes(GpUiManager ui, bl_MiniMap map, GameObject player, GameObject playerCam, GameObject rcc, GameObject trailer, GameObject battleEnemy)
    {
        var tutorial = A<TutorialHandler>("Tutorial", F("Level0"));
        tutorial.steps = new GameObject[3];
        // Three tutorial steps, all hidden at first.
        for (int k = 0; k < 3; k++) tutorial.steps[k] = N("TutorialStep" + k, tutorial.gameObject, false);

        var accident = A<AccidentHandler>(N("Level1Accident", F("Level1")));
        accident.timeDelay = 2;
        accident.timeOfHit = 3;
        accident.cutSceneCam = Cam(1);
        accident.slowCar = Mover("Level1SlowCar", 1).gameObject;
        accident.fastCar = Mover("Level1FastCar", 1, true).gameObject;
        accident.dummySpot = F("Level1PickUp");
        // The accident takes level 1's pick-up spot and lying person, both built earlier by Level.
        accident.dyingPerson = F("Level1LyingPerson");

        foreach (int i in new[] { 2, 6 })
        {
            // Levels 2 and 6 each get a trigger 30 units ahead of the start, 6 wide and 4 tall.
            var t = A<enemytrigerScript>(N("Level" + i + "EnemyTrigger", F("Level" + i), true, 0, 0, 30));
            Box(t.gameObject, true, 6, 4);
            t.trailertruck = trailer;
            t.rcccamera = rcc;
            t.rcccontrols = ui.rccControls;
            t.robotcontrols = ui.robotControls;
            t.realrobo = player;
            t.robocam = playerCam;
            t.enemies = F("Level" + i + "Enemies");
            // The level's enemies are switched off, and the trigger is given them back.
            t.enemies.SetActive(false);
            t.bl_MiniMaphandler = map;
        }

        var car = Cut<CutScene5Script>(3);
        car.car_dummy = N("Level3DummyCar", car.gameObject);
        car.car_animated = N("Level3AnimatedCar", car.gameObject, false);
        // Of the three level 3 cars, only the dummy starts shown.
        car.car_flying = N("Level3FlyingCar", car.gameObject, false);

        var ambulance = Cut<AmbulanceHandler>(4);
        ambulance.cutSceneCam = Cam(4);
        ambulance.ambulance = Mover("Level4Ambulance", 4, true);
        ambulance.pickingSpot = F("Level4PickUp");
        ambulance.patient = F("Level4LyingPerson");

        var school = Cut<schoolBuildingOnFire>(5);
        // The school fire's delay is set to 3; its other fields are left to Fill.
        school.delay = 3;

        var hit = Cut<PersonHitHandler>(7);
        hit.cutSceneCam = Cam(7);
        hit.walkingDelay = 1;
        hit.hitDelay = 2;
        hit.walkingPerson = Mover("Level7WalkingPerson", 7).gameObject;
        // The walking person gets an Animator as well as its mover.
        hit.walkingPerson.AddComponent<Animator>();
        hit.pickingSpot = F("Level7PickUp");
        hit.realInjuredPerson = F("Level7LyingPerson");

        var heist = Cut<HiestHandler>(8);
        heist.cutSceneCam = Cam(8);
        heist.robbersCar = Mover("Level8RobbersCar", 8);
        heist.getawayDelay = 1;
        heist.getawayTime = 4;
        heist.levelObjects = new[] { F("Level8Enemies") };
        // The heist takes level 8's enemies and switches them off; robbersCar gets the mover
        // itself, not its object.
        heist.levelObjects[0].SetActive(false);

        var roof = Cut<RoofTopFireHandler>(9);
        roof.cutSceneCam = Cam(9);
        roof.pickingPoint = F("Level9PickUp");
        roof.delay = 5;

        // The petrol pump's blast throws a barrel and a burning piece about.
        var pump = Cut<petrolPumpBlastHandler>(10);
        pump.cutSceneCam = Cam(10);
        pump.blastDelay = 2;
        pump.cutSceneLength = 3;
        pump.levelObjects = new[] { F("Level10Enemies") };
        // The same is done for level 10's enemies.
        pump.levelObjects[0].SetActive(false);
        // The blast starts hidden, 6 units along x from level 10's origin; the barrel stands 2
        // units further on.
        pump.fire = N("Level10Blast", F("Level10"), false, 6, 0, 0);
        A<ExplosionPhysicsForce>(pump.fire);
        A<ParticleSystemMultiplier>(pump.fire).multiplier = 1.5f;
        N("Level10Flames", pump.fire).AddComponent<ParticleSystem>();
        GameObject debris = N("Level10Debris", pump.fire, true, 0, 1, 0);
        A<RandomForceScript>(debris).rb = debris.AddComponent<Rigidbody>();
        GameObject barrel = N("Level10Barrel", F("Level10"), true, 8, 0, 0);
        barrel.AddComponent<Rigidbody>();
        barrel.AddComponent<BoxCollider>();

        var trio = Cut<TriosLevelHandler>(11);
        trio.cutSceneCam = Cam(11);
        trio.cutSceneLength = 4;
        trio.pickUpSpot = F("Level11PickUp");
        // The trio scene takes level 11's pick-up spot and pick point, both built earlier by
        // Level.
        trio.pickUpPoint = F("Level11PickPoint").transform;

        var jetScene = Cut<CutSceneHandler>(12);
        jetScene.jet = N("Level12CutJet", jetScene.gameObject);
        // The cutscene's jet starts shown and its robot hidden.
        jetScene.robotransform = N("Level12CutRobot", jetScene.gameObject, false);

        // A 20-wide trigger 20 units behind level 13's start.
        var fail = A<levelFailtriger>(N("Level13FailTrigger", F("Level13"), true, 0, 0, -20));
        Box(fail.gameObject, true, 20, 4);
        fail.gpUiManager = ui;

        var crash = Cut<CutSceneAccident>(14);
        crash.delay = 2;

        foreach (int i in new[] { 14, 15 })
        {
            // Levels 14 and 15 get a drop-off trigger at local (-10, 0, 15), each with a map point
            // and a model.
            GameObject drop = N("Level" + i + "Drop", F("Level" + i), true, -10, 0, 15);
            Box(drop, true, 3, 3);
            A<DropPerson>(drop).mapPoint = N("Level" + i + "DropMapPoint", drop);
            N("Level" + i + "DropModel", drop).AddComponent<SkinnedMeshRenderer>();
        }

        // Robot battle: enemies spawn along the guns' line of fire.
        var battle = A<RobotBattleHandler>("Level17Battle", F("Level17"));
        battle.enemyPrefab = battleEnemy;
        battle.spawnPositions = new GameObject[6];
        // Six spawn points at z 6, 9, 12, 15, 18 and 21, in the same line as the level enemies.
        for (int k = 0; k < 6; k++) battle.spawnPositions[k] = N("Level17Spawn" + k, F("Level17"), true, 0, 0, 6 + 3 * k);
        battle.minimumEnemiesToSpawn = 2;
        battle.maximumEnemiesToSpawn = 5;
        // Both index arrays hold five entries, the same as maximumEnemiesToSpawn.
        battle.lastSpawnPosition = new int[5];
        battle.newPositions = new int[5];
        battle.group2ActiveTime = 3;
        battle.cutSceneLength = 5;
        // The battle cutscene is a separate object under level 17, handed over by its GameObject.
        battle.cutScene = A<RobotBattleCutSceneHandler>("Level17CutScene", F("Level17")).gameObject;
    }
}
