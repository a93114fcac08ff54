/*
 * Registers a builder per scene with Engine and supplies those builders. They lay out the camera,
 * controller components and UI for the intro, menu, profile and settings screens and for every
 * level. Each builder creates objects through Build, fills the controller's fields and wires
 * buttons to its methods by persistent listeners, so the button names here are what Program's
 * click command finds. Level scenes also build the pools, enemy anchor, HUD and end-of-game panel,
 * call Player for the ship, and read the static prefabs Assets.Create saved.
 */
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes in build order, built as the editor would lay them out.
/// </summary>
public static partial class Scenes
{
    public static void Add()
    {
        // Registration order gives the indices the buttons below load by: 1 for the menu, 2 for
        // profiles and 3 for settings. Inserting a scene here shifts them.
        Engine.AddScene("intro", Intro);
        Engine.AddScene("menu", Menu);
        Engine.AddScene("profiles", Profiles);
        Engine.AddScene("settings", Settings);
        // There is one scene per GameLevel, all built by Level. The names come from the saved
        // LevelManager, so Assets.Create must run first.
        foreach (GameLevel level in Assets.LevelManager.GetComponent<LevelsManager>().Levels)
            Engine.AddScene(level.GetSceneName, Level);
    }

    static void MainCamera()
    {
        GameObject cam = Build.Object("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
    }

    static void Intro()
    {
        MainCamera();
        ADManager ads = Build.Add<ADManager>("ADManager");
        ads.GameID = "1234567";
        ads.PlacementID = "video";
        Canvas canvas = Build.Canvas();
        Intro intro = Build.Add<Intro>("Intro");
        intro.PressAnyKeyText = Build.Label("PressAnyKey", canvas.transform, "Press any key");
    }

    static void Menu()
    {
        MainCamera();
        Transform canvas = Build.Canvas().transform;
        MainMenu menu = Build.Add<MainMenu>("MainMenu");
        menu.StarEmpty = Assets.Empty;
        menu.Iron = Assets.Iron;
        menu.Copper = Assets.Copper;
        menu.Silver = Assets.Silver;
        menu.Gold = Assets.Gold;
        // Four medal images are named Medal1 to Medal4.
        menu.Medals = new GameObject[4];
        for (int i = 0; i < 4; i++)
            menu.Medals[i] = Build.Picture("Medal" + (i + 1), canvas).gameObject;
        menu.LevelImageUI = Build.Picture("LevelImage", canvas);
        menu.LevelTextUI = Build.Label("Level", canvas);
        menu.SectorTextUI = Build.Label("Sector", canvas);
        menu.DiffTextUI = Build.Label("Difficulty", canvas);
        menu.LevelM = Assets.LevelManager.GetComponent<LevelsManager>();
        // Each step scales difficulty, damage, enemy health, score and cash together, from 1 to
        // 1.5, 2 and 3. Silver and Gold also set AllFourPointsRequiredFromPreviousDiff.
        menu.DifficultyLevels = new[]
        {
            new DifficultyLevel { DifficultyLevelName = "Iron", DiffFactor = 1, DamageFactor = 1, EnemyHealthFactor = 1, ScoreFactor = 1, CashFactor = 1 },
            new DifficultyLevel { DifficultyLevelName = "Copper", DiffFactor = 1.5f, DamageFactor = 1.5f, EnemyHealthFactor = 1.5f, ScoreFactor = 1.5f, CashFactor = 1.5f },
            new DifficultyLevel { DifficultyLevelName = "Silver", AllFourPointsRequiredFromPreviousDiff = true, DiffFactor = 2, DamageFactor = 2, EnemyHealthFactor = 2, ScoreFactor = 2, CashFactor = 2 },
            new DifficultyLevel { DifficultyLevelName = "Gold", AllFourPointsRequiredFromPreviousDiff = true, DiffFactor = 3, DamageFactor = 3, EnemyHealthFactor = 3, ScoreFactor = 3, CashFactor = 3 },
        };
        Build.Button("NextLevel", canvas, menu.TrySelectNextLevel);
        Build.Button("PrevLevel", canvas, menu.TrySelectPrevLevel);
        Build.Button("NextSector", canvas, menu.TrySelectNextSector);
        Build.Button("PrevSector", canvas, menu.TrySelectPrevSector);
        Build.Button("NextDifficulty", canvas, menu.SelectNextDiff);
        Build.Button("PrevDifficulty", canvas, menu.TrySelectPrevDiff);
        Build.Button("Play", canvas, menu.Play);

        LoadScene loader = Build.Add<LoadScene>("SceneButtons");
        // Indices 2 and 3 are the profiles and settings scenes, from the registration order in
        // Add.
        Build.Button("Profiles", canvas, () => loader.Load(2));
        Build.Button("Settings", canvas, () => loader.Load(3));

        RewardedAD ad = Build.Add<RewardedAD>("RewardedAD");
        ad.PlacementID = "rewardedVideo";
        ad.AdName = "MenuAD";
        Build.Button("WatchAd", canvas, ad.ShowRewardedAd);
        TimeUITillNextAd timer = Build.Add<TimeUITillNextAd>("AdTimer");
        timer.RewardedADReference = ad;
        timer.TimeUI = Build.Label("NextAdIn", canvas);
    }

    static void Profiles()
    {
        Transform canvas = Build.Canvas().transform;
        Profiles profiles = Build.Add<Profiles>("Profiles");
        profiles.LevelManagerPrefab = Assets.LevelManager;

        // The dialog is built with its Yes and No buttons and then hidden, so the click command
        // cannot find either until the dialog is active again.
        DialogUI dialog = Build.UI("Dialog", canvas).AddComponent<DialogUI>();
        dialog.WindowName = Build.Label("DialogTitle", dialog.transform);
        dialog.Information = Build.Label("DialogInfo", dialog.transform);
        dialog.YesButton = Build.Button("Yes", dialog.transform, dialog.ClickYes);
        Build.Button("No", dialog.transform, dialog.ClickNo);
        dialog.gameObject.SetActive(false);
        profiles.Dialog = dialog;

        profiles.Avatars = new[]
        {
            new Avatar { name = "Rookie", img = Build.Sprite("Rookie") },
            new Avatar { name = "Ace", img = Build.Sprite("Ace"), cashRequired = 500 },
            new Avatar { name = "Veteran", img = Build.Sprite("Veteran"), pointsRequired = 4, cashRequired = 2000 },
        };
        // Each of the six arrays has one entry per profile slot, three in all, filled by the loop
        // below.
        profiles.DropdownFields = new Dropdown[3];
        profiles.ProfileNamesUI = new InputField[3];
        profiles.ProfileScoreUI = new Text[3];
        profiles.ProfilePointsUI = new Text[3];
        profiles.ProfileCashUI = new Text[3];
        profiles.ProfileActiveIndicator = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // slot copies i so each lambda keeps its own index; capturing i would give every
            // button the final value 3. Object names count from 1, so Select1 calls
            // SelectProfile(0).
            int slot = i;
            string n = (i + 1).ToString();
            profiles.ProfileNamesUI[i] = Build.UI("Name" + n, canvas).AddComponent<InputField>();
            profiles.ProfileScoreUI[i] = Build.Label("Score" + n, canvas);
            profiles.ProfilePointsUI[i] = Build.Label("Points" + n, canvas);
            profiles.ProfileCashUI[i] = Build.Label("Cash" + n, canvas);
            profiles.DropdownFields[i] = Build.UI("Avatar" + n, canvas).AddComponent<Dropdown>();
            profiles.ProfileActiveIndicator[i] = Build.Label("NotSelected" + n, canvas, "not selected").gameObject;
            Build.Button("Select" + n, canvas, () => profiles.SelectProfile(slot));
            Build.Button("Reset" + n, canvas, () => profiles.WarnResetProfile(slot));
        }
        // Index 1 returns to the menu.
        Build.Button("Back", canvas, () => profiles.LoadLevel(1));
    }

    static void Settings()
    {
        Transform canvas = Build.Canvas().transform;
        SettingsMenu settings = Build.Add<SettingsMenu>("SettingsMenu");
        settings.CameraFx = Build.Label("CameraFx", canvas);
        settings.GraphicSettingsUI = Build.Label("Quality", canvas);
        // Objs order is touch then drag, shadows off then on, then the markers for resolutions 1
        // to 3.
        settings.PlayerControlImagesUI.Objs.Add(Build.Label("TouchControlSelected", canvas, "selected").gameObject);
        settings.PlayerControlImagesUI.Objs.Add(Build.Label("DragControlSelected", canvas, "selected").gameObject);
        settings.ShadowEnabledImagesUI.Objs.Add(Build.Label("ShadowsOffSelected", canvas, "selected").gameObject);
        settings.ShadowEnabledImagesUI.Objs.Add(Build.Label("ShadowsOnSelected", canvas, "selected").gameObject);
        for (int i = 1; i <= 3; i++)
            settings.ScreenResolutionSelectedImagesUI.Objs.Add(Build.Label("Resolution" + i + "Selected", canvas, "selected").gameObject);

        Build.Button("TouchControl", canvas, () => settings.SetControlMethod(0));
        Build.Button("DragControl", canvas, () => settings.SetControlMethod(1));
        Build.Button("ShadowsOn", canvas, () => settings.SetShadows(true));
        Build.Button("ShadowsOff", canvas, () => settings.SetShadows(false));
        Build.Button("Resolution1", canvas, () => settings.ChangeResolution(1));
        Build.Button("Resolution2", canvas, () => settings.ChangeResolution(2));
        Build.Button("Resolution3", canvas, () => settings.ChangeResolution(3));
        Build.Button("QualityUp", canvas, settings.SelectHigherQuality);
        Build.Button("QualityDown", canvas, settings.SelectLowerQuality);
        Build.Button("CameraFxToggle", canvas, settings.SwitchCameraFX);
        Build.Button("Back", canvas, () => settings.LoadLevel(1));
    }

    static void Level()
    {
        // The camera sits 12 units up, turned 90 degrees about x to look straight down, so the x-z
        // plane is the playfield. Player also uses it as the frame for movement limits.
        GameObject cam = Build.Object("Main Camera", null, 0, 12, 0);
        cam.tag = "MainCamera";
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        cam.AddComponent<Camera>();
        cam.AddComponent<Rigidbody>();
        CameraMovement camMove = cam.AddComponent<CameraMovement>();
        camMove.CamMovementLimit.xMin = -5;
        camMove.CamMovementLimit.xMax = 5;
        camMove.CamSpeed = 100;

        // Projectiles and Explosions match the pool names set on shots and pooled effects in
        // Assets.
        Build.Add<SpawnPool>("Projectiles").poolName = "Projectiles";
        Build.Add<SpawnPool>("Explosions").poolName = "Explosions";
        Build.Add<SpawnPool>("Enemy").poolName = "Enemy";
        // The tag matches ObjectsParentTag in the timeline events. At z 12 the anchor sits 16
        // units ahead of the ship's z of -4.
        Build.Object("EnemyAnchor", null, 0, 0, 12).tag = "EnemyAnchor";

        Light light = Build.Add<Light>("Sun");
        light.type = LightType.Directional;
        light.shadows = LightShadows.Soft;
        light.gameObject.AddComponent<ShadowDisabler>();
        Build.Add<AudioSource>("Music").gameObject.AddComponent<BackgroundAudioVolume>();
        GameObject background = Build.Object("Background", null, 0, -10, 0);
        background.AddComponent<Renderer>();
        background.AddComponent<ScrollTexture>().scrollSpeed = 0.1f;
        MoveBackground moveBackground = background.AddComponent<MoveBackground>();
        moveBackground.sideSpeed = 0.05f;

        Transform hud = Build.Canvas("HUD").transform;
        Manager manager = Build.Add<Manager>("Manager");
        manager.GameScore.ScoreUI = Build.Label("Score", hud, "0");
        Player(cam.transform, hud);

        InGameMenuManager menu = Build.Add<InGameMenuManager>("GameMenu");
        // The pause panel starts hidden, and the menu's OnPaused and OnResumed events show and
        // hide it, so Resume can be clicked only while paused.
        GameObject pausePanel = Build.UI("PausePanel", hud);
        Build.Button("Pause", hud, menu.Pause);
        Build.Button("Resume", pausePanel.transform, menu.Resume);
        pausePanel.SetActive(false);
        Build.On(menu.OnPaused, () => pausePanel.SetActive(true));
        Build.On(menu.OnResumed, () => pausePanel.SetActive(false));

        GameStatistic stats = Build.UI("Statistics", hud).AddComponent<GameStatistic>();
        Transform panel = stats.transform;
        stats.PointUIPrefab = Assets.Medal;
        stats.PanelSpawnPoint = Build.UI("Medals", panel).transform;
        stats.ScoreUI = Build.Label("FinalScore", panel);
        stats.CashUI = Build.Label("CashEarned", panel);
        stats.KillRatio = Build.Label("KillRatio", panel);
        stats.EnemiesDestroyed = Build.Label("EnemiesDestroyed", panel);
        Build.Button("Continue", panel, () => manager.LoadLevel(1));
        ButtonNextLevel next = stats.gameObject.AddComponent<ButtonNextLevel>();
        // The scene name is read once while building and captured, so Restart passes the name that
        // was active at that moment.
        string scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        Build.Button("Restart", panel, () => next.NextLevelButton(scene));
        // The button is made with no click because RewardedADGame exists only once the button
        // does; ShowRewardedAd is wired two lines later. The button starts hidden inside the
        // statistics panel.
        RewardedADGame ad = Build.Button("DoubleCash", panel, null).gameObject.AddComponent<RewardedADGame>();
        ad.PlacementID = "rewardedVideo";
        ad.AdName = "GameAD";
        Build.On(ad.GetComponent<Button>().onClick, ad.ShowRewardedAd);
        ad.gameObject.SetActive(false);
        // The statistics panel stays hidden until one of the game-over events below shows it.
        stats.gameObject.SetActive(false);

        // Both game-over events show the statistics and disable the in-game menu; only finishing a
        // sector also calls Appear on the ad with 50.
        Build.On(manager.OnGameOverPlayerDied, () => stats.gameObject.SetActive(true));
        Build.On(manager.OnGameOverPlayerDied, menu.DisableScript);
        Build.On(manager.OnGameOverPlayerFinishedSectorPhase1, () => stats.gameObject.SetActive(true));
        Build.On(manager.OnGameOverPlayerFinishedSectorPhase1, menu.DisableScript);
        Build.On(manager.OnGameOverPlayerFinishedSectorPhase1, () => ad.Appear(50));
    }
}
