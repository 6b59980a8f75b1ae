/*
 * Builds the UI half of the Runner scene after the world: a UI camera and UI root far from the
 * track, the controllers, then every menu, the HUD, the store, the windows and the tutorial, each
 * wired into the fields of UIController, LanguageControllerScript, ObjectivesController,
 * CoinBarController and AudioControllerScript. An animator on the root holds clips made in code,
 * which show or hide windows by scale, or toggle them active, through their paths under the root.
 * The Build methods must keep the names those paths use. Labels the language controller fills are
 * gathered in lists while the menus are built and handed over as arrays at the end. As a last step
 * every window but the main menu is closed. Helpers make named nodes, labels, sprites, sliced
 * sprites, textures and clips.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// The Runner scene's UI half, built in code: the UI camera and the player preview camera, the
/// controllers (UIController with the UI animator, LanguageControllerScript, ObjectivesController,
/// CoinBarController, NotificationSender, AudioControllerScript) and the menus, windows and HUD
/// their code reads. Art is blank; labels are named after what they show.
/// </summary>
public static class RunnerUi
{
    /// <summary>
    /// Reassigned by each Build, so after a rebuild they refer to the newest scene's objects.
    /// </summary>
    public static Camera uiCamera;
    public static Camera playerCamera;
    public static UIController ui;
    public static LanguageControllerScript language;
    public static ObjectivesController objectives;
    public static CoinBarController coinBar;
    public static AudioControllerScript audio;

    // Labels the language controller fills, gathered while the menus are built.
    static List<TextMeshPro> _store, _upgrade, _buy, _score, _distance, _coins, _multiplier, _objective, _menu, _retry, _skip;

    public static void Build()
    {
        // Fresh lists on each Build keep labels from an earlier scene out of the language
        // controller's arrays.
        _store = new List<TextMeshPro>();
        _upgrade = new List<TextMeshPro>();
        _buy = new List<TextMeshPro>();
        _score = new List<TextMeshPro>();
        _distance = new List<TextMeshPro>();
        _coins = new List<TextMeshPro>();
        _multiplier = new List<TextMeshPro>();
        _objective = new List<TextMeshPro>();
        _menu = new List<TextMeshPro>();
        _retry = new List<TextMeshPro>();
        _skip = new List<TextMeshPro>();

        // RunnerWorld.Build has to run first; the player, the game camera, the characters and the
        // materials all come from it.
        PlayerController player = RunnerWorld.playerController;

        // The UI lives far from the track, so its colliders never meet the world's triggers.
        GameObject cameraObject = new GameObject("UI Camera");
        // The UI camera sits 10 in front of the root along z, at the same x and y, so the root is
        // straight ahead of it.
        cameraObject.transform.position = new Vector3(5000f, 5000f, -10f);
        uiCamera = cameraObject.AddComponent<Camera>();
        GameObject root = Obj("UI", null);
        root.transform.position = new Vector3(5000f, 5000f, 0f);

        // The controllers first: their Awake sets the singletons the others' OnEnable and Start read.
        // UIController and its animator are on the root, whose windows the animator's clips show.
        ui = root.AddComponent<UIController>();
        // The animator sits on the root, so clip paths such as "HUD" or "Menus" are read from
        // there.
        ui._uiAnimator = root.AddComponent<Animator>();
        // The clips name their windows by path, so the names given below ("HUD", "Main menu",
        // "Menus", "Store", "Are you sure window" and the rest) must not change.
        BuildUiClips(ui._uiAnimator);

        language = Obj("LanguageController", root.transform).AddComponent<LanguageControllerScript>();
        objectives = Obj("ObjectivesController", root.transform).AddComponent<ObjectivesController>();
        ui.notificationSender = Obj("NotificationSender", root.transform).AddComponent<NotificationSender>();
        // Audio is built before the options menu, which places its sliders on it.
        audio = BuildAudio(root.transform);

        ui.playerController = player;
        // BuildWeather later parents the rain to this camera script's object.
        ui.cameraMovementScript = RunnerWorld.cameraMovement;
        player.uiCamera = uiCamera;

        // The "Menus" group holds the options, results, pause, stats, achievements, informations
        // and about menus, so one clip path shows or hides them all.
        Transform groupOfAll = Obj("Menus", root.transform).transform;
        ui.groupOfAll = groupOfAll;

        // Order matters: BuildScoreMenu and the later menus fill the objectives and language
        // controllers made above, and BuildWeather needs the camera script set above.
        BuildMainMenu(root.transform);
        BuildHud(root.transform, player);
        BuildOptions(groupOfAll);
        BuildScoreMenu(groupOfAll);
        BuildPauseMenu(groupOfAll);
        BuildStats(groupOfAll);
        BuildSmallMenus(groupOfAll);
        BuildStore(root.transform);
        BuildWindows(root.transform);
        BuildObjectivesWindow(root.transform);
        BuildTutorial(root.transform);
        BuildCharacters(player);
        BuildWeather(root.transform);
        BuildPlayerCamera(player);

        // Handed over only after every menu is built, so each array holds all the labels of its
        // kind, e.g. _score with the results, pause and stats titles.
        language.storeReference = _store.ToArray();
        language.upgradeReferences = _upgrade.ToArray();
        language.buyReference = _buy.ToArray();
        language.scoreReference = _score.ToArray();
        language.distanceReference = _distance.ToArray();
        language.coinsReference = _coins.ToArray();
        language.multiplierReference = _multiplier.ToArray();
        language.objectiveReference = _objective.ToArray();
        language.menuResult = _menu.ToArray();
        language.retryResult = _retry.ToArray();
        language.skipButtonTexts = _skip.ToArray();
        // The tutorial label exists only once BuildTutorial has run.
        language.Tutorial = ui.tutorialText;

        // Every window but the main menu is closed (scale 0) until a clip shows it. Set last: a
        // child made under a closed window would keep the scale 0.
        foreach (Component window in new Component[] { ui.coinsInGameBar.transform.parent, groupOfAll, ui.storeInside.transform,
            ui.txtAreYouShure.transform.parent, language.quit.transform.parent, ui.dailyRewardText.transform.parent,
            ui.achievementName.transform.parent, objectives.objectivesAnimator, ui.tutorialText, ui.tutorialText2, ui.tutorialSwipeDirection })
            window.transform.localScale = Vector3.zero;
    }

    /* THE UI'S CLIPS. The game's are art; here each trigger shows (scale 1) or hides (scale 0) the
       windows that its handlers imply, by their paths under the UI root. Windows stay active, as
       their scripts keep running off screen. Layers: 0 main menu and HUD, 1 menus and store, 2 are
       you sure, 3 quit, 4 daily bonus, 5 and 6 the banners. */
    static void BuildUiClips(Animator animator)
    {
        // Play's clip hands over to the run at its end.
        AnimationClip toGame = Window(0, "HUD", "-Main menu");
        // One second long, with an event at its end that calls TriggerPlayerRunning on the root's
        // scripts, so the run starts one simulated second after Play.
        toGame.length = 1f;
        toGame.events.Add(new AnimationEvent { time = 1f, functionName = "TriggerPlayerRunning" });
        animator.AddClip("MainMenuOutToGame", toGame);
        // A "-" in front of a path hides that window; without one the window is shown.
        animator.AddClip("MainMenuIn", Window(0, "Main menu", "-HUD"));
        animator.AddClip("MainMenuOutForMenuItems", Window(0, "Menus", "-Main menu"));
        animator.AddClip("MainMenuOutForStore", Window(0, "Store", "-Main menu"));
        // The pause menu and the results cover the HUD.
        animator.AddClip("MenuIn", Window(1, "Menus", "-HUD"));
        // Out of a menu, back to the main menu, or to the run while one is on (PlayGame clears the bool).
        animator.SetBool("MenuOutInMainMenu", true);
        // Two clips share the name MenuOut. The first is tied to the MenuOutInMainMenu bool, set
        // true here because the game opens at the main menu, and goes back to it. The second
        // returns to the HUD.
        animator.AddClip("MenuOut", Window(1, "-Menus", "-Store", "-Are you sure window", "-HUD", "Main menu"), "MenuOutInMainMenu");
        animator.AddClip("MenuOut", Window(1, "-Menus", "-Store", "-Are you sure window", "HUD"));
        // The results and the store swap on layer 1, with no return to the main menu.
        animator.AddClip("ScoreToStore", Window(1, "Store", "-Menus"));
        animator.AddClip("StoreToScore", Window(1, "Menus", "-Store"));
        // Each window has a layer of its own, so opening one does not disturb the layers under it.
        animator.AddClip("AreYouSureIn", Window(2, "Are you sure window"));
        animator.AddClip("AreYouSureOut", Window(2, "-Are you sure window"));
        animator.AddClip("QuitIn", Window(3, "Quit window"));
        animator.AddClip("QuitOut", Window(3, "-Quit window"));
        animator.AddClip("DailyIn", Window(4, "Daily window"));
        animator.AddClip("DailyOut", Window(4, "-Daily window"));
        // The record check waits while the distance banner's label is active.
        animator.AddClip("DistanceIn", Banner(5, 2f, "HUD/Distance banner/Distance banner", true));
        // The achievement banner scales in for 3 s on a layer apart from the distance banner, so
        // both can show at once.
        animator.AddClip("AchievementIn", Banner(6, 3f, "HUD/Achievement banner", false));
    }

    /// <summary>A clip that shows the windows at these paths and hides those written "-path".</summary>
    static AnimationClip Window(int layer, params string[] paths)
    {
        // Length 0: a window clip is a single keyframe at time 0.
        AnimationClip clip = RunnerWorld.Clip("window", 0f, null);
        clip.layer = layer;
        foreach (string path in paths)
            clip.SetObjectCurve(path.TrimStart('-'), false, new Keyframe(0f, path.StartsWith("-") ? 0f : 1f));
        return clip;
    }

    /// <summary>A banner at the path: it comes in and goes at the clip's end (by its scale, or its active state).</summary>
    static AnimationClip Banner(int layer, float length, string path, bool active)
    {
        AnimationClip clip = RunnerWorld.Clip("banner", length, null);
        clip.layer = layer;
        // Two keys, 1 at the start and 0 at the clip's length. The active flag chooses between the
        // active state and the scale.
        clip.SetObjectCurve(path, active, new Keyframe(0f, 1f), new Keyframe(length, 0f));
        return clip;
    }

    /* MAIN MENU */
    static void BuildMainMenu(Transform root)
    {
        GameObject menu = Obj("Main menu", root);
        // The pivot carries the rotation script, and the Play button and its spinning ring hang
        // under it.
        GameObject rotation = Obj("Play button pivot", menu.transform);
        rotation.AddComponent<MovingOfTrannsformForRotationScript>();
        GameObject play = Sprite("Play button", rotation.transform).gameObject;
        Sprite("Play button ring", play.transform).gameObject.AddComponent<PlayButtonRotate>();
        GameObject storeButton = Sprite("Store button", menu.transform).gameObject;
        // The store button's label is filled with the others in _store.
        _store.Add(Label("Store button", storeButton.transform));
        Sprite("Options button", menu.transform);
        Sprite("Stats button", menu.transform);
        Sprite("Achievements button", menu.transform);
        Sprite("Informations button", menu.transform);
        Sprite("About button", menu.transform);
        Sprite("Cross promo", menu.transform).gameObject.AddComponent<RotateIdleCrossPromo>();
    }

    /* HUD: score, coins, the ability bar and its icons, the countdown */
    static void BuildHud(Transform root, PlayerController player)
    {
        GameObject hud = Obj("HUD", root);
        // Sliced sizes are in sprite units, e.g. the coins bar is 160 wide and 210 high. Its label
        // starts at "0" until the run updates it.
        ui.coinsInGameBar = Sliced("Coins bar", hud.transform, 160f, 210f);
        ui.coinsInGame = Label("Coins", ui.coinsInGameBar.transform, "0");
        ui.scoreInGameBar = Sliced("Score bar", hud.transform, 250f, 120f);
        ui.scoreInGame = Label("Score", ui.scoreInGameBar.transform, "0");
        ui.countDownAfterResuming = Label("Countdown", hud.transform);
        ui.ressurectionIconInGame = Sprite("Resurrection icon", hud.transform).gameObject;

        // Shown by the run's animation (art); the code only hides them.
        ui.ingameUI = new GameObject[] {
            Sprite("Pause button", hud.transform).gameObject,
            Sprite("Ability bar frame", hud.transform).gameObject
        };

        // The ability bar: coins fly to it and fill its mask; the icon of the outfit's ability spins when full.
        GameObject bar = Obj("Ability bar", hud.transform);
        coinBar = bar.AddComponent<CoinBarController>();
        // The mask's transform is handed over rather than the sprite.
        coinBar.uiMask = Sliced("Ability bar mask", bar.transform, 60f, 400f).transform;
        // The flying coins head for a point 2 above the bar's origin; the bar's top marker sits at
        // 0.5.
        coinBar.positionForCoinsToMove = Obj("Ability bar coin target", bar.transform, 0f, 2f).transform;
        coinBar.semenoVrch = Obj("Ability bar top", bar.transform, 0f, 0.5f).transform;
        // About fifty bronze coins fill it: a coin adds this times its value, halved.
        coinBar.increaseValue = 0.2f;
        coinBar.mainCamera = RunnerWorld.gameCamera;
        coinBar.uiCamera = uiCamera;
        // Bronze, silver and gold as byte colours, fully opaque.
        coinBar.bronzeColor = new Color32(205, 127, 50, 255);
        coinBar.silverColor = new Color32(192, 192, 192, 255);
        coinBar.goldColor = new Color32(255, 215, 0, 255);
        // The glows and the material are the player's own, so RunnerWorld must have made them.
        coinBar.invulnerabilityGlow = player.invulnerabilityParticleGlow;
        coinBar.magnetGlow = player.magnetParticle;
        coinBar.invulnerabiltiyMaterial = player.invulnerabilityMaterial;
        // One object carries the particles, an opaque alpha controller and a sprite, all set into
        // fullBarEffektParticle.
        GameObject full = Obj("Ability bar full effect", bar.transform);
        full.AddComponent<ParticleSystem>();
        full.AddComponent<AlphaSpriteController>().alpha = 1f;
        full.AddComponent<tk2dSprite>();
        coinBar.fullBarEffektParticle = full;

        // The flying coin is made inactive before it becomes a prefab, and it is held only as
        // coinToMovePrefab.
        GameObject coin = new GameObject("Flying coin");
        coin.AddComponent<tk2dSprite>();
        coin.AddComponent<CoinMoveToBarScript>();
        coin.SetActive(false);
        coinBar.coinToMovePrefab = Host.Prefab(coin);

        // The idol the idol ability sends from the bar to the player (in the world).
        GameObject idol = new GameObject("Idol to player");
        // The idol's target is the player's transform, set before the object is made inactive.
        idol.AddComponent<IdolMovingScript>().playerTransform = player.transform;
        idol.SetActive(false);
        coinBar.idolForMovingFromBarToPlayer = idol;

        GameObject icons = Obj("Ability icons", bar.transform);
        // Five icons, one for each ability the UI shows. Each spins through PowerUpsRotation.
        ui.idolInUI = AbilityIcon("Idol ability", icons.transform);
        ui.magnetInUI = AbilityIcon("Magnet ability", icons.transform);
        ui.invulnerabilityInUI = AbilityIcon("Invulnerability ability", icons.transform);
        ui.coinUpgradeInUI = AbilityIcon("Coin upgrade ability", icons.transform);
        ui.immortalityInUI = AbilityIcon("Immortality ability", icons.transform);

        GameObject idolParticle = Obj("Idol particles", hud.transform);
        // A one-element array around a single particle system.
        ui.idolParticles = new ParticleSystem[] { idolParticle.AddComponent<ParticleSystem>() };

        // The milestone and record banner and the achievement banner slide in by animation (art).
        GameObject distanceBar = Obj("Distance banner", hud.transform);
        // The banner's background is an opaque sliced sprite behind the label.
        Sliced("Distance banner background", distanceBar.transform, 400f, 80f).gameObject.AddComponent<AlphaSlicedSpriteController>().alpha = 1f;
        // Inactive between banners: the record check waits while it shows.
        ui.distanceInDistanceBar = Label("Distance banner", distanceBar.transform);
        ui.distanceInDistanceBar.gameObject.SetActive(false);
        GameObject achievementBar = Obj("Achievement banner", hud.transform);
        ui.achievementName = Label("Achievement", achievementBar.transform);
        ui.achievementTextInside = Label("Achievement text", achievementBar.transform);
    }

    static GameObject AbilityIcon(string name, Transform parent)
    {
        // Every ability icon is a sprite with a PowerUpsRotation on it.
        tk2dSprite icon = Sprite(name, parent);
        icon.gameObject.AddComponent<PowerUpsRotation>();
        return icon.gameObject;
    }

    /* OPTIONS: tutorial on/off, music and sound sliders, language */
    static void BuildOptions(Transform group)
    {
        GameObject menu = Obj("Options menu", group);
        ui.optionsMenu = menu;
        language.optionsReference = Label("Options title", menu.transform);
        language.tutorialReference = Label("Tutorial title", menu.transform);
        // The radio script's two buttons are its own children, each carrying its on or off label.
        RadioButtonScript radio = Obj("Tutorial buttons", menu.transform).AddComponent<RadioButtonScript>();
        radio.tutorialButtonOn = Sliced("Tutorial on button", radio.transform, 150f, 80f);
        language.onReference = Label("Tutorial on", radio.tutorialButtonOn.transform);
        radio.tutorialButtonOff = Sliced("Tutorial off button", radio.transform, 150f, 80f);
        language.offReference = Label("Tutorial off", radio.tutorialButtonOff.transform);
        language.musicReference = Label("Music title", menu.transform);
        // Set on audio, which must already exist.
        audio.musicSlider = Slider("Music slider", menu.transform);
        language.soundReference = Label("Sound title", menu.transform);
        audio.soundSlider = Slider("Sound slider", menu.transform);
        Sprite("Previous language button", menu.transform);
        // The flag sprite sits between the previous and next buttons; only the flag is wired to
        // the language controller.
        language.languageIcon = Sprite("Language flag", menu.transform);
        Sprite("Next language button", menu.transform);
    }

    static SliderScript Slider(string name, Transform parent)
    {
        // The track is 300 by 20, and the knob is made as its first child before the script is
        // added.
        GameObject track = Sliced(name, parent, 300f, 20f).gameObject;
        // SliderScript moves its first child.
        Sprite(name + " knob", track.transform);
        SliderScript slider = track.AddComponent<SliderScript>();
        // Commands.Drag looks a slider up by its name's prefix, e.g. "music" for "Music slider",
        // and maps positions on its track through uiCamera.
        slider.range = 1f;
        slider.uiCamera = uiCamera;
        return slider;
    }

    /* RESULTS */
    static void BuildScoreMenu(Transform group)
    {
        GameObject menu = Obj("Results menu", group);
        ui.scoreMenu = menu;
        // The score items sit at (2.5, 6.23) in the results menu, and scoreItemsPosition refers to
        // that node.
        Transform items = Obj("Results items", menu.transform, 2.5f, 6.23f).transform;
        ui.scoreItemsPosition = items;
        _score.Add(Label("Results score title", items));
        ui.scoreInScore = Label("Results score", items, "0");
        _distance.Add(Label("Results distance title", items));
        ui.distanceInScore = Label("Results distance", items, "0 m");
        _coins.Add(Label("Results coins title", items));
        ui.coinsInScore = Label("Results coins", items, "0");
        ui.newBestScoreSprite = Sprite("New best score", menu.transform);
        ui.newBestScoreText = Label("New best score", ui.newBestScoreSprite.transform);
        language.bestScoreInScoreReference = Label("Results best score title", menu.transform);
        ui.bestScoreInScore = Label("Results best score", menu.transform);
        language.bestDistanceInScoreReference = Label("Results best distance title", menu.transform);
        ui.bestDistanceInScore = Label("Results best distance", menu.transform);
        _multiplier.Add(Label("Results multiplier title", menu.transform));
        ui.multiplierInScore = Label("Results multiplier", menu.transform);
        ui.multiplierNextInScore = Label("Results next multiplier", menu.transform);

        // The three goals of the stage, with the bar that fills a third for each done.
        _objective.Add(Label("Results objectives title", menu.transform));
        // Three slots are filled only by the skippable objectives built just below.
        ui.skipCostTexts = new TextMeshPro[3];
        objectives.currentObjectives = new ObjectiveData[3];
        for (int i = 0; i < 3; i++)
            objectives.currentObjectives[i] = Objective("Results objective " + (i + 1), menu.transform, i, true);
        // The multiplier bar is 428 by 30, the width of each goal's progress bar.
        objectives.objectivesBar = Sliced("Multiplier bar", menu.transform, 428f, 30f);
        objectives.newMultiplierParticle = Obj("New multiplier particles", menu.transform);
        objectives.newMultiplierParticle.AddComponent<ParticleSystem>();

        GameObject retry = Sprite("Retry button", menu.transform).gameObject;
        _retry.Add(Label("Results retry", retry.transform));
        GameObject toMenu = Sprite("Menu button", menu.transform).gameObject;
        _menu.Add(Label("Results menu", toMenu.transform));
        Sprite("Store button (results)", menu.transform);
    }

    /// <summary>A goal: its label, trophy, done and not-done marks, progress bar and skip button.</summary>
    static ObjectiveData Objective(string name, Transform parent, int slot, bool skippable)
    {
        GameObject slotObject = Obj(name, parent);
        // The ObjectiveData sits on the slot's own node, and its parts are that node's children.
        ObjectiveData objective = slotObject.AddComponent<ObjectiveData>();
        objective.text = Label(name, slotObject.transform);
        objective.trophy = Sprite(name + " trophy", slotObject.transform);
        objective.completedSprite = Sprite(name + " done", slotObject.transform);
        objective.notCompletedSprite = Sprite(name + " not done", slotObject.transform);
        objective.progressBar = Sliced(name + " progress", slotObject.transform, 428f, 15f);
        GameObject skip = Obj(name + " skip button", slotObject.transform);
        objective.skipButton = skip;
        objective.skipCoins = Sprite(name + " skip for coins", skip.transform).gameObject;
        objective.skipAd = Sprite(name + " skip for ad", skip.transform).gameObject;
        // The ad skip stays hidden, so only the coin skip can show.
        objective.skipAd.SetActive(false);
        // Only skippable slots get a skip label and a price. Slot picks the index in
        // skipCostTexts, 0 to 2.
        if (skippable)
        {
            _skip.Add(Label(name + " skip", objective.skipCoins.transform));
            // The price starts at "5000" and blinks through InsufficientScript when the coins are
            // too few.
            TextMeshPro cost = Label(name + " skip cost", objective.skipCoins.transform, "5000");
            cost.gameObject.AddComponent<InsufficientScript>();
            ui.skipCostTexts[slot] = cost;
        }
        // The skip button starts hidden, whatever kind of slot it is.
        skip.SetActive(false);
        return objective;
    }

    /* PAUSE */
    static void BuildPauseMenu(Transform group)
    {
        GameObject menu = Obj("Pause menu", group);
        ui.pauseMenu = menu;
        language.pausedReference = Label("Pause title", menu.transform);
        _score.Add(Label("Pause score title", menu.transform));
        ui.scoreInPause = Label("Pause score", menu.transform);
        _distance.Add(Label("Pause distance title", menu.transform));
        ui.distanceInPause = Label("Pause distance", menu.transform);
        _coins.Add(Label("Pause coins title", menu.transform));
        ui.coinsInPause = Label("Pause coins", menu.transform);
        _multiplier.Add(Label("Pause multiplier title", menu.transform));
        ui.multiplierInPause = Label("Pause multiplier", menu.transform);
        _objective.Add(Label("Pause objectives title", menu.transform));
        objectives.objectivesInPause = new ObjectiveData[3];
        for (int i = 0; i < 3; i++)
            objectives.objectivesInPause[i] = Objective("Pause objective " + (i + 1), menu.transform, i, false);
        GameObject resume = Sprite("Resume button", menu.transform).gameObject;
        // The resume label goes to its own field instead of a shared list.
        language.resumePause = Label("Pause resume", resume.transform);
        GameObject retry = Sprite("Restart button", menu.transform).gameObject;
        _retry.Add(Label("Pause retry", retry.transform));
        GameObject toMenu = Sprite("Menu button (pause)", menu.transform).gameObject;
        _menu.Add(Label("Pause menu", toMenu.transform));
    }

    /* STATS */
    static void BuildStats(Transform group)
    {
        GameObject menu = Obj("Stats menu", group);
        ui.statsMenu = menu;
        // Headings go to the language controller. The value labels beside them go to UIController.
        language.statisticsReference = Label("Stats title", menu.transform);
        language.inGameReference = Label("Stats in a game title", menu.transform);
        _score.Add(Label("Stats best score title", menu.transform));
        ui.scoreSingleGameInStats = Label("Stats best score", menu.transform);
        _distance.Add(Label("Stats best distance title", menu.transform));
        ui.distanceSingleGameInStats = Label("Stats best distance", menu.transform);
        _coins.Add(Label("Stats most coins title", menu.transform));
        ui.coinsSingleGameInStats = Label("Stats most coins", menu.transform);
        language.lifetimeReference = Label("Stats lifetime title", menu.transform);
        language.totalGames = Label("Stats games title", menu.transform);
        ui.totalGamesInStats = Label("Stats games", menu.transform);
        _distance.Add(Label("Stats lifetime distance title", menu.transform));
        ui.distanceLifetimeInStats = Label("Stats lifetime distance", menu.transform);
        _coins.Add(Label("Stats lifetime coins title", menu.transform));
        ui.coinsLifetimeInStats = Label("Stats lifetime coins", menu.transform);
        // The multiplier in stats has a value label only; no title is added for it.
        ui.multiplierInStats = Label("Stats multiplier", menu.transform);
        language.abilitiesUsed = Label("Stats abilities used title", menu.transform);
        ui.abilitiesUsedInStats = Label("Stats abilities used", menu.transform);
        language.headstartsUsed = Label("Stats head starts used title", menu.transform);
        ui.headstartsUsedInStats = Label("Stats head starts used", menu.transform);
        language.ressurectionUsed = Label("Stats resurrections used title", menu.transform);
        ui.ressurectionsUsedInStats = Label("Stats resurrections used", menu.transform);
    }

    /* ACHIEVEMENTS, INFORMATIONS, ABOUT */
    static void BuildSmallMenus(Transform group)
    {
        GameObject achievements = Obj("Achievements menu", group);
        ui.achievementsMenu = achievements;
        // The achievements title is filled with the objective titles.
        _objective.Add(Label("Achievements title", achievements.transform));

        GameObject informations = Obj("Informations menu", group);
        ui.informationsMenu = informations;
        language.instructionsReference = Label("Instructions title", informations.transform);
        language.instructionsTextReference = Label("Instructions", informations.transform);

        // UIController.Start leaves it as it is; AboutOn opens it.
        GameObject about = Obj("About menu", group);
        // Inactive from the start, so the stats and informations menus under the same group show
        // without it.
        about.SetActive(false);
        ui.aboutMenu = about;
        language.aboutReference = Label("About title", about.transform);
        language.aboutTextReference = Label("About", about.transform);
    }

    /* STORE: upgrades, outfits, weather pages on one scroll */
    static void BuildStore(Transform root)
    {
        // Never shown by the code (the store's page is storeInside).
        ui.storeMenu = Obj("Store frame", root);

        // Active at the start: UIController.Start reads the outfit scrolls' icons in it.
        GameObject inside = Obj("Store", root);
        // This node is the page that the store's clips show by the path "Store".
        ui.storeInside = inside;
        _store.Add(Label("Store title", inside.transform));
        ui.totalCoinsInStore = Label("Store total coins", inside.transform);
        // Each tab carries a "selected" child, which UIController receives as a GameObject.
        GameObject upgradesTab = Sprite("Upgrades tab", inside.transform).gameObject;
        _upgrade.Add(Label("Upgrades tab", upgradesTab.transform));
        ui.upgradesSelectedIcon = Sprite("Upgrades tab selected", upgradesTab.transform).gameObject;
        GameObject skinsTab = Sprite("Outfits tab", inside.transform).gameObject;
        ui.skinsSelectedIcon = Sprite("Outfits tab selected", skinsTab.transform).gameObject;
        GameObject weatherTab = Sprite("Weather tab", inside.transform).gameObject;
        ui.weathersSelectedIcon = Sprite("Weather tab selected", weatherTab.transform).gameObject;
        ui.watchAdInStorebutton = Sprite("Watch ad button", inside.transform).gameObject;
        Sprite("Back button (store)", inside.transform);

        GameObject scroll = Obj("Store scroll", inside.transform);
        // The scroll is pulled 0.7 toward the UI camera, which sits at z -10.
        scroll.transform.localPosition = new Vector3(0f, 0f, -0.7f);
        ui.storeScroll = scroll;

        // Upgrades page: four abilities of five levels, head start, resurrection.
        GameObject upgrades = Obj("Upgrades page", scroll.transform);
        ui.upgradesMenu = upgrades;
        TextMeshPro cost, text;
        // Each row returns its five level sprites and hands back its cost and text through out.
        // The two variables are reused for every row.
        ui.IdolUpgradeBar = UpgradeRow("Idol", upgrades.transform, out cost, out text);
        ui.idolUpgradeCost = cost;
        ui.idolUpgradeText = text;
        ui.MagnetUpgradeBar = UpgradeRow("Magnet", upgrades.transform, out cost, out text);
        ui.magnetUpgradeCost = cost;
        ui.magnetUpgradeText = text;
        ui.InvulnerabilityUpgradeBar = UpgradeRow("Invulnerability", upgrades.transform, out cost, out text);
        ui.invulnerabilityUpgradeCost = cost;
        ui.invulnerabilityUpgradeText = text;
        ui.CoinsUpgradeBar = UpgradeRow("Coins", upgrades.transform, out cost, out text);
        ui.coinUpgradesUpgradeCost = cost;
        ui.coinUpgradesUpgradeText = text;

        // The two buy buttons stay active: a run's start and a death look up their sprites
        // (UseHeadStart, UseRessurection) while the store is closed. Their texts sit on the page.
        Transform buttons = Obj("Store buy buttons", root).transform;
        GameObject icon;
        language.headstartReference = Label("Head start title", upgrades.transform);
        // The head start starts at "5000" and the resurrection at "1500". The bought icon is each
        // button's child.
        ui.headstartButton = BuyButton("Head start", buttons, upgrades.transform, "5000", out cost, out icon);
        ui.headStartCost = cost;
        ui.headstartBoughtIcon = icon;
        language.resurectionReference = Label("Resurrection title", upgrades.transform);
        ui.ressurectionButton = BuyButton("Resurrection", buttons, upgrades.transform, "1500", out cost, out icon);
        ui.resurrectionCost = cost;
        ui.ressurecionBoughtIcon = icon;

        // Outfits page: five skins and six assets (and none) on two scrolls, the woman or the man.
        GameObject skins = Obj("Outfits page", scroll.transform, 13f, 0f);
        ui.skinsMenu = skins;
        // The scrolls sit beside the page, which UIController.Start hides before it reads their icons.
        Transform scrolls = Obj("Outfit scrolls", scroll.transform, 13f, 0f).transform;
        // The skins scroll is at y 1 with five icons. The assets scroll is at y -1 with seven: six
        // assets plus none.
        ui.skinsScroll = IconScroll("Skins scroll", scrolls, 1f, 5);
        Sprite("Previous skin button", skins.transform);
        Sprite("Next skin button", skins.transform);
        ui.skinBonus = Label("Skin bonus", skins.transform);
        ui.skinsBar = Obj("Skin price", skins.transform);
        // Prices start blank and are written by the store's code.
        ui.skinCost = CostLabel("Skin cost", ui.skinsBar.transform, "");
        GameObject buySkin = Sprite("Buy skin button", ui.skinsBar.transform).gameObject;
        _buy.Add(Label("Buy skin", buySkin.transform));
        ui.assetsScroll = IconScroll("Assets scroll", scrolls, -1f, 7);
        Sprite("Previous asset button", skins.transform);
        Sprite("Next asset button", skins.transform);
        ui.assetBonus = Label("Asset bonus", skins.transform);
        ui.assetsBar = Obj("Asset price", skins.transform);
        ui.assetCost = CostLabel("Asset cost", ui.assetsBar.transform, "");
        GameObject buyAsset = Sprite("Buy asset button", ui.assetsBar.transform).gameObject;
        _buy.Add(Label("Buy asset", buyAsset.transform));
        GameObject woman = Sprite("Woman button", skins.transform).gameObject;
        ui.womanSelected = Sprite("Woman selected", woman.transform).gameObject;
        GameObject man = Sprite("Man button", skins.transform).gameObject;
        ui.manSelected = Sprite("Man selected", man.transform).gameObject;

        // Weather page: day, night and rain, the last two for 10000 coins.
        // Shown by WeatherMenu (the pages the store does not show are hidden).
        GameObject weather = Obj("Weather page", scroll.transform, 26f, 0f);
        // Inactive at the start; the weather page is shown by the code rather than by a clip.
        weather.SetActive(false);
        ui.weatherMenu = weather;
        GameObject day = Sprite("Day button", weather.transform).gameObject;
        ui.normalWeatherText = Label("Day", day.transform);
        ui.normalWeaterActivated = Sprite("Day selected", day.transform).gameObject;
        GameObject night = Sprite("Night button", weather.transform).gameObject;
        ui.nightWeatherText = Label("Night", night.transform);
        ui.nightWeaterActivated = Sprite("Night selected", night.transform).gameObject;
        ui.nightCost = Obj("Night price", night.transform);
        // Night and rain each show a price of "10000" under their own price node, which
        // UIController hides or shows.
        CostLabel("Night cost", ui.nightCost.transform, "10000");
        GameObject rain = Sprite("Rain button", weather.transform).gameObject;
        ui.rainyWeatherText = Label("Rain", rain.transform);
        ui.rainyWeaterActivated = Sprite("Rain selected", rain.transform).gameObject;
        ui.rainyCost = Obj("Rain price", rain.transform);
        CostLabel("Rain cost", ui.rainyCost.transform, "10000");
    }

    static tk2dSprite[] UpgradeRow(string name, Transform parent, out TextMeshPro cost, out TextMeshPro text)
    {
        GameObject row = Obj(name + " upgrade", parent);
        // Five level sprites in order, level 1 at index 0.
        tk2dSprite[] bar = new tk2dSprite[5];
        for (int i = 0; i < 5; i++)
            bar[i] = Sprite(name + " level " + (i + 1), row.transform);
        text = Label(name + " upgrade", row.transform);
        GameObject button = Sprite(name + " upgrade button", row.transform).gameObject;
        _upgrade.Add(Label(name + " upgrade button", button.transform));
        // The price sits on the upgrade button and blinks when the coins are too few.
        cost = CostLabel(name + " upgrade cost", button.transform, "");
        return bar;
    }

    /// <summary>A buy button: its sliced background first, a BoxCollider, the bought mark; its buy text and price on the page.</summary>
    static GameObject BuyButton(string name, Transform parent, Transform page, string price, out TextMeshPro cost, out GameObject boughtIcon)
    {
        GameObject button = Obj(name + " button", parent);
        // The sliced background is made first, so it is the button's child 0.
        Sliced(name + " button background", button.transform, 200f, 90f);
        button.AddComponent<BoxCollider>();
        boughtIcon = Sprite(name + " bought", button.transform).gameObject;
        // The buy text goes to _buy with the skin and asset buy labels. It sits on the page, not
        // on the button.
        _buy.Add(Label(name + " buy", page));
        cost = CostLabel(name + " cost", page, price);
        return button;
    }

    /// <summary>A price that blinks when the coins are too few.</summary>
    static TextMeshPro CostLabel(string name, Transform parent, string text)
    {
        TextMeshPro cost = Label(name, parent, text);
        cost.gameObject.AddComponent<InsufficientScript>();
        return cost;
    }

    static ScrollInStoreForSkinsScript IconScroll(string name, Transform parent, float y, int icons)
    {
        GameObject scroll = Obj(name, parent, 0f, y);
        for (int i = 0; i < icons; i++)
            Sprite(name + " icon " + i, scroll.transform).transform.localPosition = new Vector3(1.3f * i, 0f, 0f);
        // The scroll script is added only after its icons exist as children.
        return scroll.AddComponent<ScrollInStoreForSkinsScript>();
    }

    /* WINDOWS: revive, skip, are you sure, quit, daily bonus */
    static void BuildWindows(Transform root)
    {
        GameObject revive = Obj("Revive window", root);
        ui.reviveScreen = revive;
        ui.reviveText = Label("Revive", revive.transform);
        ui.reviveCostText = Label("Revive cost", revive.transform);
        // The revive window's total coins blink like a price when too few.
        ui.totalCoinsInRevive = CostLabel("Revive total coins", revive.transform, "");
        Sprite("Revive button", revive.transform);
        Sprite("Decline revive button", revive.transform);

        GameObject skip = Obj("Skip window", root);
        ui.skipWindow = skip;
        language.skipTextHeadline = Label("Skip title", skip.transform);
        language.skipTextInside = Label("Skip", skip.transform);
        ui.coinCountInSkip = Label("Skip total coins", skip.transform);
        ui.skipForAd = Sprite("Skip for ad button", skip.transform).gameObject;
        ui.skipForCoin = Sprite("Skip for coins button", skip.transform).gameObject;
        Sprite("Close skip button", skip.transform);
        // The skip window starts inactive and is not among the windows closed by scale.
        skip.SetActive(false);

        // The code shows one set of its lines or the other.
        GameObject sure = Obj("Are you sure window", root);
        ui.txtAreYouShure = Label("Are you sure", sure.transform);
        language.areYouSure = ui.txtAreYouShure;
        ui.txtGoToMenu = Label("Quit to menu", sure.transform);
        ui.txtLostProgress = Label("Lost progress", sure.transform);
        // All three lines start inactive; the code turns on the set that fits.
        ui.txtAreYouShure.gameObject.SetActive(false);
        ui.txtGoToMenu.gameObject.SetActive(false);
        ui.txtLostProgress.gameObject.SetActive(false);
        Sprite("Yes button", sure.transform);
        Sprite("No button", sure.transform);

        GameObject quit = Obj("Quit window", root);
        language.quit = Label("Quit", quit.transform);
        Sprite("Quit yes button", quit.transform);
        Sprite("Quit no button", quit.transform);

        GameObject daily = Obj("Daily window", root);
        // The daily window has an opaque sliced background, 600 by 400, behind its texts.
        Sliced("Daily background", daily.transform, 600f, 400f).gameObject.AddComponent<AlphaSlicedSpriteController>().alpha = 1f;
        ui.dailyRewardText = Label("Daily bonus", daily.transform);
        // The bonus count starts at "1000".
        ui.dailyRewardCountText = Label("Daily bonus count", daily.transform, "1000");
        ui.showCoinsInDaily = Label("Daily coins", daily.transform);
        GameObject claim = Sprite("Claim button", daily.transform).gameObject;
        ui.claimText = Label("Claim", claim.transform);
        Sprite("Close daily button", daily.transform);
        ui.dailyParticles = Obj("Daily particles", daily.transform).AddComponent<ParticleSystem>();
    }

    /* THE OBJECTIVES WINDOW SHOWN DURING A RUN */
    static void BuildObjectivesWindow(Transform root)
    {
        // It comes in for a while at a run's start, a goal done and a death.
        GameObject window = Obj("Objectives window", root);
        // The window has an animator of its own, apart from the root's.
        objectives.objectivesAnimator = window.AddComponent<Animator>();
        // The empty path means the window itself: it scales in and is gone after 3 s.
        objectives.objectivesAnimator.AddClip("In", Banner(0, 3f, "", false));
        _objective.Add(Label("Objectives window title", window.transform));
        // The in-run window's goals are not skippable either.
        objectives.objectivesInObjectivesInGameWindow = new ObjectiveData[3];
        for (int i = 0; i < 3; i++)
            objectives.objectivesInObjectivesInGameWindow[i] = Objective("Objective " + (i + 1), window.transform, i, false);
    }

    /* TUTORIAL */
    static void BuildTutorial(Transform root)
    {
        GameObject tutorial = Obj("Tutorial", root);
        ui.tutorialObject = tutorial;
        // The tutorial has its own animator, so its clips' paths are read from the "Tutorial"
        // node.
        ui.tutorialAnimator = tutorial.AddComponent<Animator>();
        ui.tutorialText = Label("Tutorial", tutorial.transform);
        ui.tutorialText2 = Label("Tutorial last", tutorial.transform);
        // The swipe arrow is a sliced sprite, 100 by 300, with an opaque alpha controller.
        ui.tutorialSwipeDirection = Sliced("Tutorial swipe arrow", tutorial.transform, 100f, 300f);
        ui.tutorialSwipeDirection.gameObject.AddComponent<AlphaSlicedSpriteController>().alpha = 1f;
        // Each prompt comes in for a while: the texts, and the swipe arrow on a layer of its own.
        ui.tutorialAnimator.AddClip("AnimIn", Banner(0, 3f, "Tutorial", false));
        ui.tutorialAnimator.AddClip("LastIn", Banner(0, 5f, "Tutorial last", false));
        // The three swipe prompts and the tilt prompt share one clip shape: the arrow for 2 s on
        // layer 1.
        foreach (string swipe in new[] { "SwipeIn", "SwipeUp", "SwipeDown", "TiltIn" })
            ui.tutorialAnimator.AddClip(swipe, Banner(1, 2f, "Tutorial swipe arrow", false));
    }

    /* THE TWO CHARACTERS: five skin textures and six assets each */
    static void BuildCharacters(PlayerController player)
    {
        ui.laraCharacter = RunnerWorld.laraCharacter;
        ui.andyCharacter = RunnerWorld.andyCharacter;
        // The two characters' materials come from the world, and UIController puts the skin
        // textures on them.
        ui.laraMaterial = RunnerWorld.laraMaterial;
        ui.andyMaterial = RunnerWorld.andyMaterial;
        // Five blank, named textures per character, one for each skin.
        ui.laraTextures = new Texture[5];
        ui.andyTextures = new Texture[5];
        for (int i = 0; i < 5; i++)
        {
            ui.laraTextures[i] = NewTexture("woman skin " + i);
            ui.andyTextures[i] = NewTexture("man skin " + i);
        }
        // Each character's assets hang under a bundle on that character.
        ui.laraAssetsBundle = Obj("Woman assets", ui.laraCharacter.transform);
        ui.andyAssetsBundle = Obj("Man assets", ui.andyCharacter.transform);
        ui.laraAssets = new GameObject[6];
        ui.andyAssets = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            ui.laraAssets[i] = Obj("Woman asset " + (i + 1), ui.laraAssetsBundle.transform);
            ui.andyAssets[i] = Obj("Man asset " + (i + 1), ui.andyAssetsBundle.transform);
            // All six assets start inactive, which leaves a character with no asset until one is
            // chosen.
            ui.laraAssets[i].SetActive(false);
            ui.andyAssets[i].SetActive(false);
        }
    }

    /* WEATHER: the light, rain, skyboxes, the water's material */
    static void BuildWeather(Transform root)
    {
        ui.directionalLight = RunnerWorld.directionalLight;
        ui.waterMaterial = RunnerWorld.waterMaterial;
        ui.gameMaterials = RunnerWorld.sceneMaterials;
        // The rain is a child of the camera script's object, so it moves with the view. It starts
        // inactive.
        ui.rainParticles = Obj("Rain", ui.cameraMovementScript.transform);
        ui.rainParticles.AddComponent<ParticleSystem>();
        ui.rainParticles.SetActive(false);
        // The three sky materials are new blank materials from RunnerWorld.NewMaterial, named
        // after their weather.
        ui.normalWeatherMaterial = RunnerWorld.NewMaterial("day sky");
        ui.nightWeatherMaterial = RunnerWorld.NewMaterial("night sky");
        ui.rainyWeatherMaterial = RunnerWorld.NewMaterial("rain sky");
    }

    /* THE STORE'S PREVIEW OF THE PLAYER */
    static void BuildPlayerCamera(PlayerController player)
    {
        GameObject preview = new GameObject("Player preview camera");
        // The preview camera is 1.5 up and 4 along z from the player. It is turned 180° to face
        // back at the player and pitched 10° down.
        preview.transform.position = player.transform.position + new Vector3(0f, 1.5f, 4f);
        preview.transform.rotation = Quaternion.Euler(10f, 180f, 0f);
        playerCamera = preview.AddComponent<Camera>();
        ui.playerCamera = playerCamera;
    }

    /* SOUND: four sources, a blank clip for each sound */
    static AudioControllerScript BuildAudio(Transform root)
    {
        GameObject audioObject = Obj("AudioController", root);
        AudioControllerScript sound = audioObject.AddComponent<AudioControllerScript>();
        // Each source is on its own child node: music, effects, and the two ability loops.
        sound.musicSource = Obj("Music", audioObject.transform).AddComponent<AudioSource>();
        sound.effectsSource = Obj("Effects", audioObject.transform).AddComponent<AudioSource>();
        sound.magnetSource = Obj("Magnet loop", audioObject.transform).AddComponent<AudioSource>();
        sound.invulnerabilitySource = Obj("Invulnerability loop", audioObject.transform).AddComponent<AudioSource>();
        sound.menuMusic = NewClip("menu music");
        sound.gameMusic = NewClip("game music");
        sound.magnetActive = NewClip("magnet active");
        sound.invulnerabilityActive = NewClip("invulnerability active");
        sound.clickButton = NewClip("click");
        sound.coinSound = NewClip("coin");
        sound.collectPowerUp = NewClip("power-up");
        sound.explosion = NewClip("explosion");
        sound.ostne = NewClip("spikes");
        sound.burn = NewClip("burn");
        sound.damage = NewClip("damage");
        sound.waterSplash = NewClip("water splash");
        sound.jump = NewClip("jump");
        sound.slide = NewClip("slide");
        sound.abilityReady = NewClip("ability ready");
        sound.stamp = NewClip("stamp");
        sound.newRecord = NewClip("new record");
        sound.changeOutfit = NewClip("change outfit");
        sound.multiplier = NewClip("multiplier");
        sound.achievement = NewClip("achievement");
        sound.x = NewClip("objective not done");
        // Three objective-done clips, each a blank clip of its own.
        sound.fajka = new AudioClip[3];
        for (int i = 0; i < 3; i++)
            sound.fajka[i] = NewClip("objective done " + (i + 1));
        return sound;
    }

    /* HELPERS */
    static GameObject Obj(string name, Transform parent, float x = 0f, float y = 0f)
    {
        // Every node is made by RunnerWorld.Node at local (x, y, 0) under its parent.
        return RunnerWorld.Node(name, parent, new Vector3(x, y, 0f));
    }

    static TextMeshPro Label(string name, Transform parent, string text = "")
    {
        // Text defaults to empty; the language controller or UIController writes it later.
        TextMeshPro label = Obj(name, parent).AddComponent<TextMeshPro>();
        label.text = text;
        return label;
    }

    static tk2dSprite Sprite(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<tk2dSprite>();
    }

    static tk2dSlicedSprite Sliced(string name, Transform parent, float width, float height)
    {
        tk2dSlicedSprite sprite = Obj(name, parent).AddComponent<tk2dSlicedSprite>();
        // The dimensions are the only size a sliced sprite gets here.
        sprite.dimensions = new Vector2(width, height);
        return sprite;
    }

    static Texture NewTexture(string name)
    {
        // A blank texture whose only content is its name.
        Texture texture = new Texture();
        texture.name = name;
        return texture;
    }

    static AudioClip NewClip(string name)
    {
        // A blank clip whose only content is its name.
        AudioClip clip = new AudioClip();
        clip.name = name;
        return clip;
    }
}
