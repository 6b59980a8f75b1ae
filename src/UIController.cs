/*
 * Runs the runner game's menus, in-run HUD, store and saved progress from one scene object
 * reachable through the static Instance. Update watches per-run records, distance milestones, the
 * Escape key and the live score, and FixedUpdate slides the store pages. Most screen changes set
 * _iIndexOfScreen and fire a trigger on one shared Animator; that index then decides what Escape
 * and an application pause do. Pickups, purchases and upgrades change totalCoins and the upgrade
 * levels. SaveProgress writes these to PlayerPrefs, and LoadSavedProgress, called from Start,
 * reads them back and pushes derived values into GameController statics, the spawner and the store
 * display.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;
using UnityEngine.UI;

/// <summary>
/// Awake overwrites the static Instance, so if several enabled copies exist, the last one to wake
/// is the one other code reaches.
/// </summary>
public class UIController : MonoBehaviour {

    /* CHARACTERS */
    [Header("Characters")]
    public GameObject laraCharacter;
    public GameObject andyCharacter;
    public GameObject andyAssetsBundle; //prepare assets which need to be enabled if player uses second character
    public GameObject laraAssetsBundle; //prepare assets which need to be enabled if player uses second character

    /* MENU ITEMS, ANIMATOR*/
    [Header("References to options, score, pause, store, achievements")]
    public GameObject optionsMenu;
    /// <summary>
    /// Start deactivates most of these screen roots. Each *On method activates its own root and
    /// deactivates the others before firing an animator trigger, so only one content panel stays
    /// live during a transition.
    /// </summary>
    public GameObject scoreMenu;
    public GameObject pauseMenu;
    public GameObject storeMenu;
    public GameObject achievementsMenu;
    public GameObject statsMenu;
    public GameObject informationsMenu;
    public GameObject aboutMenu;

    // items in store
    [Header("Items in store")]
    public GameObject storeInside;

    /// <summary>
    /// The three store pages sit side by side under storeScroll. FixedUpdate slides storeScroll's
    /// local x to 0 for upgrades, -13 for skins or -26 for weather, and deactivates the other two
    /// pages only once the slide has finished.
    /// </summary>
    public GameObject upgradesMenu;
    public GameObject skinsMenu;
    public GameObject weatherMenu;
    public GameObject storeScroll;
    public TextMeshPro totalCoinsInStore;

    /// <summary>
    /// Tab highlights. UpgradesMenu, SkinsMenu and WeatherMenu each turn one of these on and the
    /// other two off, and StoreOn resets the highlight to upgrades.
    /// </summary>
    public GameObject upgradesSelectedIcon;
    public GameObject skinsSelectedIcon;
    public GameObject weathersSelectedIcon;

    /// <summary>
    /// These mirror GameController.CURRENT_PLAYER: a value of 1 shows womanSelected, and any other
    /// value shows manSelected.
    /// </summary>
    public GameObject womanSelected;
    public GameObject manSelected;
    public GameObject watchAdInStorebutton;

    /* CAMERA ON LARA */
    [Header("Camera on player")]
    public Camera playerCamera;

    /// <summary>
    /// True while the results screen is up. StoreOn and StoreOff read it to enter and leave the
    /// store by way of the score screen instead of the main menu.
    /// </summary>
    bool _bScoreMenuIn = false;
    /// <summary>
    /// The tab methods set at most one of these flags and clear the other two. FixedUpdate runs the
    /// matching slide and clears the flag when the slide ends, and StoreOff clears all three.
    /// </summary>
    bool _bMoveToSkins = false;
    bool _bMoveToUpgrades = false;
    bool _bMoveToWeather = false;
    float step;
    /// <summary>
    /// A lerp factor shared by the three slides. It climbs by step each physics tick and drops back
    /// to 0 when a slide completes or a new tab is chosen.
    /// </summary>
    float _fSlideProgress;
    float speed = 0.6f;

    /* SKINS AND ASSETS IN STORE */
    int _iLevelUpgradeOfIdol = 0;
    /// <summary>
    /// Upgrade levels run from 0 to 5. While a level is below 5 it indexes the five-entry cost
    /// array of its upgrade. The Upgrade methods stop at 5, and SetUpgrades then shows the fully
    /// upgraded text.
    /// </summary>
    int _iLevelUpgradeOfMagnet = 0;
    int _iLevelUpgradeOfInvulnerability = 0;
    int _iLevelUpgradeOfCoins = 0;

    [Header("Textures of Andy")]
    public Texture[] andyTextures;

    public Material andyMaterial;
    /// <summary>
    /// The index of the skin in use. One index serves andyTextures, laraTextures, skinsCostValues
    /// and the skin icons, and ChangeAndyTexture turns it into the player's special ability.
    /// </summary>
    int _iCurrentAndyTexture;
    /// <summary>
    /// A value of 0 means no asset. A value k shows andyAssets[k-1] and laraAssets[k-1] but reads
    /// assetsCostValues[k], so the cost array is indexed one place ahead of the asset arrays.
    /// </summary>
    int _iCurrentAndyAsset;

    /// <summary>
    /// Read-only view of the equipped asset. ScoreMenuIn switches on the same field to choose the
    /// end-of-run bonus.
    /// </summary>
    public int CurrentAndyAsset {
        get {
            return _iCurrentAndyAsset;
        }
    }

    [Header("Textures of Lara")]
    public Texture[] laraTextures;

    /// <summary>
    /// Andy's and Lara's materials always receive textures from the same index. A new skin
    /// therefore needs an entry at that index in both texture arrays.
    /// </summary>
    public Material laraMaterial;

    [Header("Andy assets")]
    public GameObject[] andyAssets;

    [Header("Lara assets")]
    public GameObject[] laraAssets;

    [Header("Skins scroll in store")]
    public ScrollInStoreForSkinsScript skinsScroll;

    /// <summary>
    /// Start collects the tk2dSprite children of both scrolls as icon lists. The icon at the chosen
    /// index is drawn white at scale 1.2 and every other icon grey at scale 1.0.
    /// </summary>
    public ScrollInStoreForSkinsScript assetsScroll;

    [Header("Transform for parent of options, score & paused")]
    public Transform groupOfAll;

    [Header("Text mesh of coins & score in game")]
    public TextMeshPro coinsInGame;

    public TextMeshPro scoreInGame;
    /// <summary>
    /// The number of score digits beyond three. Each such digit widens the score bar by 65 units,
    /// so a score of 12345 gives 2 and a width of the starting width plus 130.
    /// </summary>
    int _iScoreLengthDif = 0;
    /// <summary>
    /// The number of coin digits beyond two, at 50 units each. For example, 1234 coins widen the
    /// coin bar by 100.
    /// </summary>
    int _iCoinsLengthDif = 0;
    /// <summary>
    /// Captured in Start before any resize. RunAgain and ReturnToMainMenu restore the bars to these
    /// widths.
    /// </summary>
    float _fStarterDimensionSizeOfScoreInGame;
    float _fStarterDimensionSizeOfCoinsInGame;
    /// <summary>
    /// Only the width of these bars changes. Every resize writes a height of 210 for the coin bar
    /// and 120 for the score bar.
    /// </summary>
    public tk2dSlicedSprite coinsInGameBar;
    public tk2dSlicedSprite scoreInGameBar;

    [Header("Distance, score, coins & multiplier in score menu")]
    public TextMeshPro coinsInScore;

    public TextMeshPro scoreInScore;
    public TextMeshPro multiplierInScore;
    public TextMeshPro multiplierNextInScore;
    public TextMeshPro distanceInScore;
    public TextMeshPro distanceInDistanceBar;

    public TextMeshPro bestScoreInScore;
    public TextMeshPro bestDistanceInScore;

    /// <summary>
    /// The results coroutine sets x to 2.5 and, on a new best score, slides the group to x 0.42 to
    /// make room for the stamp.
    /// </summary>
    public Transform scoreItemsPosition;

    public tk2dSprite newBestScoreSprite;
    public TextMeshPro newBestScoreText;

    //stats
    float _fLifetimeBestScore = 0;

    /// <summary>
    /// Lifetime records loaded from PlayerPrefs. YesIAmSure, the results coroutine and
    /// UpdateMaxLifetimeValues raise them. While a record is still 0, Update shows no in-run record
    /// banner for it, so a first run gets none.
    /// </summary>
    int _iLifetimeMostCoins = 0;
    float _fLifetimeBestDistance = 0;
    /// <summary>
    /// These latch each record banner to one showing per run. RunAgain, ReturnToMainMenu and the
    /// end of the results coroutine reset them.
    /// </summary>
    bool _bBestScore;
    bool _bBestDistance;

    /* PAUSE MENU BTNS */
    [Header("Distance, score, coins & multiplier in pause menu")]
    public TextMeshPro coinsInPause;

    public TextMeshPro scoreInPause;
    public TextMeshPro multiplierInPause;
    public TextMeshPro distanceInPause;

    /* ACHIEVEMENTS INSIDE MENU */
    [Header("Achievement ingame bar")]
    public TextMeshPro achievementName;

    public TextMeshPro achievementTextInside;

    [Header("Count Down after resuming game")]
    public TextMeshPro countDownAfterResuming;

    [Header("Reference to runningScript")]
    public PlayerController playerController;

    /* COINS, DISTANCE */
    [Header("Collected coins, distance run & score")]
    public int coinsCollected;

    /// <summary>
    /// Per-run totals. The AddCoin and AddIdol methods grow coinsCollected, and the results
    /// coroutine, RunAgain and ReturnToMainMenu add it to totalCoins before zeroing it. Update
    /// reads distanceRun for the score and the milestones.
    /// </summary>
    public float distanceRun;
    public int score;
    /// <summary>
    /// Raised by one in AchievementCompletedIn.
    /// </summary>
    public int multiplier;

    //lifetimes
    [Header("Collected coins, distance run lifetime")]
    public int coinsCollectedLifetime;

    /// <summary>
    /// ScoreMenuIn's coroutine adds distanceRun to this total once per finished run. The total is
    /// saved as a float under DistanceLifetime.
    /// </summary>
    public float distanceRunLifetime;

    /* TOTAL COINS */
    [Header("Total coins")]
    public int totalCoins;

    /// <summary>
    /// Set at the top of LoadSavedProgress. OnApplicationFocus saves only once it is true, so
    /// losing focus before the load cannot write unloaded defaults over saved progress.
    /// </summary>
    bool _bProgressLoaded = false;

    /* INGAME UI */
    [Header("Ingame UI")]
    public GameObject[] ingameUI;

    /* CAMERA MOVEMENT SCRIPT */
    [Header("Reference to camera movement script")]
    public CameraMovementScript cameraMovementScript;

    /* POWER UPS */
    [Header("PowerUps in UI")]
    public GameObject invulnerabilityInUI;

    public GameObject magnetInUI;
    public GameObject idolInUI;
    public GameObject coinUpgradeInUI;
    public GameObject immortalityInUI;
    /// <summary>
    /// The coins one idol pickup is worth: 50 plus 50 per idol level. Level 2 gives 150.
    /// UpgradeIdol raises it in step with the level.
    /// </summary>
    private int _iValueOfIdol = 50;

    /// <summary>
    /// ChangeAndyTexture sets currentActivePowerUp to the PowerUpsRotation on whichever ability
    /// icon it leaves visible.
    /// </summary>
    [HideInInspector]
    public PowerUpsRotation currentActivePowerUp;

    /// <summary>
    /// Update copies CoinBarController's IsBarFull into _bCanUseSpecialAbility every frame.
    /// </summary>
    bool _bCanUseSpecialAbility;
    PlayerAbility _currentAbility;
    float _doubleTapTimeD;
    bool doubleTapD;
    int _count;

    public float distanceToRunWithInvulnerability = 250f;
    public float distanceToRunWithMagnet = 250f;
    /// <summary>
    /// The next distance at which Update shows a milestone banner. The gap is 250 m up to 999 m and
    /// 500 m after that, giving 250, 500, 750, 1000, 1500 and 2000.
    /// </summary>
    public int distanceAfterShowDistanceBar = 250;

    /* UPGRADES */
    [Header("Items in Uprades menu")]
    public tk2dSprite[] IdolUpgradeBar;

    public tk2dSprite[] MagnetUpgradeBar;
    public tk2dSprite[] InvulnerabilityUpgradeBar;
    public tk2dSprite[] CoinsUpgradeBar;

    public TextMeshPro idolUpgradeCost;
    public TextMeshPro magnetUpgradeCost;
    public TextMeshPro invulnerabilityUpgradeCost;
    public TextMeshPro coinUpgradesUpgradeCost;

    public TextMeshPro idolUpgradeText;
    public TextMeshPro magnetUpgradeText;
    public TextMeshPro invulnerabilityUpgradeText;
    public TextMeshPro coinUpgradesUpgradeText;

    /// <summary>
    /// Costs of the next upgrade level, indexed by the current level. Idol level 0 costs 250, and
    /// level 4 costs 7500 to reach the fifth and last level.
    /// </summary>
    int[] upgradeCostIdolValues = { 250, 1000, 2500, 5000, 7500 };
    int[] upgradeCostMagnetValues = { 350, 1500, 3000, 5500, 8000 };
    int[] upgradeCostInvulnerabilityValues = { 450, 2000, 3500, 9000, 13000 };
    int[] upgradeCostCoinsValues = { 500, 1500, 3000, 6500, 10000 };

    public GameObject ressurectionButton;
    public GameObject headstartButton;

    public TextMeshPro resurrectionCost;
    public TextMeshPro headStartCost;

    public GameObject ressurecionBoughtIcon;
    public GameObject headstartBoughtIcon;
    public GameObject ressurectionIconInGame;

    // SKINS
    [Header("Items in Skins menu")]
    public GameObject skinsBar;

    public GameObject assetsBar;

    public TextMeshPro skinCost;
    public TextMeshPro assetCost;
    public TextMeshPro skinBonus;
    public TextMeshPro assetBonus;

    /// <summary>
    /// Entry 0 of each array is free. A purchase sets its entry to 0, and SaveProgress stores the
    /// arrays as space-separated strings, so a zero cost is how an owned skin or asset is
    /// recognised.
    /// </summary>
    int[] skinsCostValues = { 0, 7500, 15000, 25000, 50000 };
    int[] assetsCostValues = { 0, 5000, 10000, 15000, 20000, 35000, 50000 };

    /* STATS */
    [Header("Items in stats")]
    public TextMeshPro scoreSingleGameInStats;

    public TextMeshPro distanceSingleGameInStats;
    public TextMeshPro coinsSingleGameInStats;
    public TextMeshPro totalGamesInStats;

    public TextMeshPro distanceLifetimeInStats;
    public TextMeshPro coinsLifetimeInStats;

    public TextMeshPro multiplierInStats;

    public TextMeshPro abilitiesUsedInStats;
    public TextMeshPro headstartsUsedInStats;
    public TextMeshPro ressurectionsUsedInStats;

    [Header("Tutorial")]
    public GameObject tutorialObject;

    public Animator tutorialAnimator;
    public TextMeshPro tutorialText;
    public TextMeshPro tutorialText2;
    public tk2dSlicedSprite tutorialSwipeDirection;
    /// <summary>
    /// Persisted under the Tutorial key. LoadSavedProgress defaults that key to 1, so the tutorial
    /// starts on a first launch, and NextTutorialStage clears the flag at stage 15.
    /// </summary>
    public bool tutorialOn = false;
    public int tutorialStage = 0;

    /* IDOL PARTICLE */
    [Header("Idol particle")]
    public ParticleSystem[] idolParticles;

    /* WEATHER */
    [Header("Weather")]
    public Light directionalLight;

    public GameObject rainParticles;
    public GameObject nightCost;
    public GameObject rainyCost;
    public TextMeshPro normalWeatherText;
    public TextMeshPro nightWeatherText;
    public TextMeshPro rainyWeatherText;

    public GameObject normalWeaterActivated;
    public GameObject nightWeaterActivated;
    public GameObject rainyWeaterActivated;
    public Material normalWeatherMaterial;
    public Material nightWeatherMaterial;
    public Material rainyWeatherMaterial;
    public Material[] gameMaterials;
    public Material waterMaterial;

    /// <summary>
    /// The active weather: 0 for normal, 1 for night, 2 for rain. weatherAvailability records
    /// ownership in the same order, and normal starts owned.
    /// </summary>
    int _iActiveWeather = 0;
    int _iAndySkinInPreview = 0;
    int _iAndyAssetInPreview = 0;
    bool[] weatherAvailability = { true, false, false };

    /* DAILY BONUS */
    [Header("Daily particles")]
    public ParticleSystem dailyParticles;

    public TextMeshPro dailyRewardText;
    public TextMeshPro dailyRewardCountText;
    public TextMeshPro claimText;
    public NotificationSender notificationSender;
    public TextMeshPro showCoinsInDaily;

    /* REVIVE */
    [Header("Revive window")]
    public GameObject reviveScreen;

    public TextMeshPro reviveText;
    /// <summary>
    /// RunAgain and PlayGame set this to true, and a paid revive in RevivePlayerCoins clears it.
    /// </summary>
    public bool canCallRevive;
    public TextMeshPro totalCoinsInRevive;
    public TextMeshPro reviveCostText;

    /* SKIP OBJECTIVE */
    [Header("Skip window")]
    public GameObject skipWindow;

    public GameObject skipForAd;
    public GameObject skipForCoin;
    public TextMeshPro coinCountInSkip;
    public TextMeshPro[] skipCostTexts;

    /* ARE YOU SURE */
    [Header("Are you sure to menu")]
    public TextMeshPro txtAreYouShure;

    public TextMeshPro txtGoToMenu;
    public TextMeshPro txtLostProgress;

    /// <summary>
    /// Animator triggers stay set until a transition consumes them. Many methods here reset the
    /// opposite trigger so a stale one cannot fire the wrong transition later.
    /// </summary>
    public Animator _uiAnimator;

    /* INDEX TO KNOW WHICH SCREEN IS OPENNED */
    int _iIndexOfScreen = 0;

    /// <summary>
    /// Assigned in Awake. Unity runs Awake on the scene's objects before any Start, so other
    /// scripts can use Instance from their Start methods.
    /// </summary>
    public static UIController Instance = null;

    /* DELAY COUNT DOWN AFTER MAIN MENU */
    int _iCountDownToStart = 3;

    /// <summary>
    /// Escape and an application pause open the pause menu only when this is false and
    /// playerController is enabled. Otherwise Escape asks to quit.
    /// </summary>
    bool _bIsInMainMenu = true;
    /// <summary>
    /// PauseMenuIn clears this flag, and each resume path sets it again. The countdown coroutines
    /// loop only while it is true, so pausing during a countdown stops that countdown and leaves
    /// time frozen.
    /// </summary>
    bool _bCanPause = true;

    /* INITIALIZE VALUES */
    void Awake() {
        Instance = this;
    }


    /// <summary>
    /// Hides every screen and HUD element and records the bar widths and scroll icons. Loading
    /// comes last, because LoadSavedProgress calls ChangeAndyTexture and ChangeAndyAsset, which
    /// walk the icon arrays filled here.
    /// </summary>
    void Start() {
        reviveScreen.SetActive(false);
        // The step is computed once from the physics timestep. For example, with a fixedDeltaTime
        // of 0.02 the step is 0.012, and _fSlideProgress reaches 0.9 after 75 fixed steps.
        step = speed * Time.fixedDeltaTime;
        optionsMenu.SetActive(false);
        scoreMenu.SetActive(false);
        pauseMenu.SetActive(false);
        storeMenu.SetActive(false);
        achievementsMenu.SetActive(false);
        statsMenu.SetActive(false);
        informationsMenu.SetActive(false);
        playerCamera.gameObject.SetActive(false);
        skinsMenu.SetActive(false);
        countDownAfterResuming.gameObject.SetActive(false);
        for (int i = 0; i < ingameUI.Length; i++) {
            ingameUI[i].SetActive(false);
        }
        magnetInUI.SetActive(false);
        coinUpgradeInUI.SetActive(false);
        idolInUI.SetActive(false);
        invulnerabilityInUI.SetActive(false);
        immortalityInUI.SetActive(false);
        // Read before any resize, so later resets return each bar to its designed width.
        _fStarterDimensionSizeOfScoreInGame = scoreInGameBar.dimensions.x;
        _fStarterDimensionSizeOfCoinsInGame = coinsInGameBar.dimensions.x;
        // The icon order from GetComponentsInChildren must match the skin and asset indices,
        // because the highlight loops compare the icon position with those indices.
        _IconsInSkinsScrollBar = skinsScroll.transform.GetComponentsInChildren<tk2dSprite>();
        _IconsInAssetsScrollBar = assetsScroll.transform.GetComponentsInChildren<tk2dSprite>();

        print("Loading");
        LoadSavedProgress();
    }

    /* UPDATE */
    void Update() {
        // On the results screen (index 7), holding the mouse or a touch sets canSkipScoreAnim. The
        // count-up loops in NewResultTimingCoroutine then jump straight to their final values.
        if (_iIndexOfScreen == 7) {
            if (Input.GetMouseButton(0)) {
                canSkipScoreAnim = true;
            } else {
                canSkipScoreAnim = false;
            }
        }

        // The banner is skipped while a lifetime best is 0. It also waits while the distance
        // banner text is active, so a record never replaces a showing banner, and the check simply
        // runs again next frame.
        if (!_bBestScore) {
            if (_fLifetimeBestScore != 0) {
                if (!distanceInDistanceBar.IsActive() && PlayerController.PLAYER_MOVEMENT_VAR != PLAYER_MOVEMENT.DEAD) {
                    if (score > _fLifetimeBestScore) {
                        _bBestScore = true;
                        print("score");
                        DistanceBarIn(LanguageControllerScript.Instance.GetBestScoreText());
                        AudioControllerScript.Instance.PLayNewRecord();
                    }
                }
            }
        }

        if (!_bBestDistance) {
            if (_fLifetimeBestDistance != 0) {
                if (!distanceInDistanceBar.IsActive() && PlayerController.PLAYER_MOVEMENT_VAR != PLAYER_MOVEMENT.DEAD) {
                    if (distanceRun > _fLifetimeBestDistance) {
                        _bBestDistance = true;
                        print("distance");
                        DistanceBarIn(LanguageControllerScript.Instance.GetBestDistanceText());
                        AudioControllerScript.Instance.PLayNewRecord();
                    }
                }
            }
        }
        // Mirrors the coin bar each frame, so _bCanUseSpecialAbility is true only while the bar is
        // full.
        if (CoinBarController.Instance.IsBarFull()) {
            _bCanUseSpecialAbility = true;
        } else {
            _bCanUseSpecialAbility = false;
        }

        // Once distanceRun passes the threshold, the banner shows that threshold in metres and the
        // threshold moves on. At 750 the gap is still 250, making 1000; from 1000 it is 500.
        if (distanceRun > distanceAfterShowDistanceBar) {
            DistanceBarIn(distanceAfterShowDistanceBar + " m");
            if (distanceAfterShowDistanceBar < 999) {
                distanceAfterShowDistanceBar += 250;
            } else {
                distanceAfterShowDistanceBar += 500;
            }
        }

        /* KEYCODES */
        // BACK BUTTON - if in game ->Pause game, in store inside -> back to main menu upgrades, else -> quit, achievements -> back to main menu, options -> back to main menu
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Screen indices: 0 game or main menu, 1 options, 2 achievements, 3 stats, 4
            // informations, 5 pause, 6 confirm dialog, 7 results, 8 store, 9 quit dialog, 11
            // revive, 12 about. Escape does nothing on any other value, including 7.
            switch (_iIndexOfScreen) {
                case 0:
                    //if in game -> pause menu
                    if (!_bIsInMainMenu && playerController.enabled) {
                        PauseMenuIn();
                    } else {
                        //if in main menu -> quit game
                        QuitGameScreenIn();
                    }
                    break;

                case 1:
                    // if in options -> back to main menu
                    OptionsOff();
                    break;

                case 2:
                    // if in achievements -> back to menu
                    AchievementsOff();
                    break;

                case 3:
                    StatsOff();
                    break;

                case 4:
                    InformationsOff();
                    break;

                case 5:
                    // if in pause menu -> back to play
                    PauseMenuOut();
                    break;

                case 6:
                    //if in main menu / store -> are you sure back to main menu
                    AreYouSureOut();
                    break;

                case 8:
                    StoreOff();
                    break;

                case 9:
                    //if in main menu -> quit game
                    QuitGameScreenOut();
                    break;

                case 11:
                    ReviveScreenOff();
                    break;

                case 12:
                    AboutOff();
                    break;
            }
        }

        // Recomputes the score once every five Update calls while the player is alive. _count
        // reaches 5, triggers the update, resets to 0, and is incremented straight away.
        if (PlayerController.PLAYER_MOVEMENT_VAR != PLAYER_MOVEMENT.DEAD) {
            if (_count > 4) {
                // Distance times the multiplier plus four coins' worth per coin times the
                // multiplier. For example, 500.7 m, 30 coins and a multiplier of 2 give
                // (int)1001.4 + 240 = 1241. PauseMenuIn and ScoreMenuIn use the same formula.
                score = (int)(distanceRun * ObjectivesController.Instance.currentMultiplier) + ((coinsCollected * 4) * ObjectivesController.Instance.currentMultiplier);
                scoreInGame.text = score.ToString();
                // The bar widens only past three digits. It is not shrunk here; RunAgain and
                // ReturnToMainMenu restore the width.
                if (score.ToString().Length > 3) {
                    _iScoreLengthDif = score.ToString().Length - 3;
                    scoreInGameBar.dimensions = new Vector2(_fStarterDimensionSizeOfScoreInGame + (65 * _iScoreLengthDif), 120);
                }
                _count = 0;
            }
            _count ++;
        }


    }

    void FixedUpdate() {
        // With a step of 0.012, _fSlideProgress passes 0.4 on the 34th tick, and the player camera
        // turns on mid-slide for the skin preview. The slide ends at 0.9 on the 75th tick.
        if (_bMoveToSkins) {
            _fSlideProgress += step;
            // The lerp starts from the current position with a growing _fSlideProgress, which eases the motion
            // in. The move counts as done at 0.9, and the other pages are hidden only then.
            storeScroll.transform.localPosition = Vector3.Lerp(storeScroll.transform.localPosition, new Vector3(-13f, 0, -0.7f), _fSlideProgress);
            if (_fSlideProgress >= 0.9) {
                _bMoveToSkins = false;
                _fSlideProgress = 0;
                upgradesMenu.SetActive(false);
                weatherMenu.SetActive(false);
            } else if (_fSlideProgress >= 0.4) {
                playerCamera.gameObject.SetActive(true);
            }
        }

        // Same slide as the skins branch, targeting x 0. It turns on no camera; UpgradesMenu has
        // already turned the camera off.
        if (_bMoveToUpgrades) {
            _fSlideProgress += step;
            storeScroll.transform.localPosition = Vector3.Lerp(storeScroll.transform.localPosition, new Vector3(0, 0, -0.7f), _fSlideProgress);
            if (_fSlideProgress >= 0.9) {
                _bMoveToUpgrades = false;
                _fSlideProgress = 0;
                skinsMenu.SetActive(false);
                weatherMenu.SetActive(false);
            }
        }

        // Slides to x -26. WeatherMenu has already turned the camera off.
        if (_bMoveToWeather) {
            _fSlideProgress += step;
            storeScroll.transform.localPosition = Vector3.Lerp(storeScroll.transform.localPosition, new Vector3(-26f, 0, -0.7f), _fSlideProgress);
            if (_fSlideProgress >= 0.9) {
                _bMoveToWeather = false;
                _fSlideProgress = 0;
                skinsMenu.SetActive(false);
                upgradesMenu.SetActive(false);
            }
        }

    }

    /* WHEN APPLICATION PAUSE */
    void OnApplicationPause(bool pause) {
        // The pause argument is not read, so both pausing and resuming the application run this
        // switch. In a run it opens the pause menu; on an info screen it returns to the main menu.
        switch (_iIndexOfScreen) {
            case 0:
                //if in game -> pause menu
                if (!_bIsInMainMenu && playerController.enabled) {
                    PauseMenuIn();
                }
                break;

            case 1:
                // if in options -> back to main menu
                OptionsOff();
                break;

            case 2:
                // if in achievements -> back to menu
                AchievementsOff();
                break;

            case 3:
                StatsOff();
                break;

            case 4:
                InformationsOff();
                break;

            case 6:
                //if in main menu / store -> are you sure back to main menu
                AreYouSureOut();
                break;
        }
    }

    /* OPENS MENU SCREENS */
    public void OptionsOff() {
        // Each Off method returns the index to 0 and fires MenuOut. The panel object stays active
        // and is left to the animation.
        _iIndexOfScreen = 0;
        _uiAnimator.SetTrigger("MenuOut");
        AudioControllerScript.Instance.PlayClickButton();
    }

    /// <summary>
    /// Each On method sets its screen index, activates only its own panel, and slides the main menu
    /// away with MainMenuOutForMenuItems.
    /// </summary>
    public void OptionsOn() {
        _iIndexOfScreen = 1;
        optionsMenu.SetActive(true);
        achievementsMenu.SetActive(false);
        pauseMenu.SetActive(false);
        storeInside.SetActive(false);
        informationsMenu.SetActive(false);
        statsMenu.SetActive(false);
        scoreMenu.SetActive(false);
        aboutMenu.SetActive(false);
        _uiAnimator.SetTrigger("MainMenuOutForMenuItems");
        AudioControllerScript.Instance.PlayClickButton();
    }

    public void AchievementsOff() {
        _iIndexOfScreen = 0;
        _uiAnimator.SetTrigger("MenuOut");
        AudioControllerScript.Instance.PlayClickButton();
    }

    public void AchievementsOn() {
        _iIndexOfScreen = 2;
        achievementsMenu.SetActive(true);
        optionsMenu.SetActive(false);
        pauseMenu.SetActive(false);
        storeInside.SetActive(false);
        informationsMenu.SetActive(false);
        statsMenu.SetActive(false);
        scoreMenu.SetActive(false);
        aboutMenu.SetActive(false);
        _uiAnimator.SetTrigger("MainMenuOutForMenuItems");
        AudioControllerScript.Instance.PlayClickButton();
    }

    /// <summary>
    /// Fills the stats texts from the lifetime fields and from ObjectivesController's counters each
    /// time the screen opens, so the values are current when shown.
    /// </summary>
    public void StatsOn() {
        _iIndexOfScreen = 3;
        statsMenu.SetActive(true);
        optionsMenu.SetActive(false);
        pauseMenu.SetActive(false);
        storeInside.SetActive(false);
        achievementsMenu.SetActive(false);
        informationsMenu.SetActive(false);
        scoreMenu.SetActive(false);
        aboutMenu.SetActive(false);

        // Truncates to two decimals: 1234.567 becomes 123456 hundredths, shown as 1234.56.
        var bestDistance = (float)((int)(_fLifetimeBestDistance * 100f) * 0.01);

        scoreSingleGameInStats.text = _fLifetimeBestScore.ToString();
        distanceSingleGameInStats.text = bestDistance + "m";
        coinsSingleGameInStats.text = _iLifetimeMostCoins.ToString();
        totalGamesInStats.text = ObjectivesController.Instance.numberOfGames.ToString();

        var traveledDistance = (float)((int)(distanceRunLifetime * 100f) * 0.01);
        distanceLifetimeInStats.text = traveledDistance + "m";
        coinsLifetimeInStats.text = coinsCollectedLifetime.ToString();
        multiplierInStats.text = LanguageControllerScript.Instance.GetMultiplierInfo(ObjectivesController.Instance.currentMultiplier);

        _uiAnimator.SetTrigger("MainMenuOutForMenuItems");
        abilitiesUsedInStats.text = ObjectivesController.Instance.abilitiesUsed.ToString();
        headstartsUsedInStats.text = ObjectivesController.Instance.headStartUse.ToString();
        ressurectionsUsedInStats.text = ObjectivesController.Instance.reviveUsed.ToString();

        AudioControllerScript.Instance.PlayClickButton();
    }

    public void StatsOff() {
        _iIndexOfScreen = 0;
        _uiAnimator.SetTrigger("MenuOut");
        AudioControllerScript.Instance.PlayClickButton();
    }

    public void InformationsOn() {
        _iIndexOfScreen = 4;
        statsMenu.SetActive(false);
        optionsMenu.SetActive(false);
        pauseMenu.SetActive(false);
        storeInside.SetActive(false);
        achievementsMenu.SetActive(false);
        informationsMenu.SetActive(true);
        scoreMenu.SetActive(false);
        aboutMenu.SetActive(false);
        _uiAnimator.SetTrigger("MainMenuOutForMenuItems");
        AudioControllerScript.Instance.PlayClickButton();
    }

    public void InformationsOff() {
        _iIndexOfScreen = 0;
        _uiAnimator.SetTrigger("MenuOut");
        AudioControllerScript.Instance.PlayClickButton();
    }

    public void AboutOn() {
        _iIndexOfScreen = 12;
        statsMenu.SetActive(false);
        optionsMenu.SetActive(false);
        pauseMenu.SetActive(false);
        storeInside.SetActive(false);
        achievementsMenu.SetActive(false);
        informationsMenu.SetActive(false);
        scoreMenu.SetActive(false);
        aboutMenu.SetActive(true);
        _uiAnimator.SetTrigger("MainMenuOutForMenuItems");
        AudioControllerScript.Instance.PlayClickButton();
    }

    public void AboutOff() {
        _iIndexOfScreen = 0;
        _uiAnimator.SetTrigger("MenuOut");
        AudioControllerScript.Instance.PlayClickButton();
    }

    /* PAUSE MENUS */
    public void PauseMenuIn() {
        // Does nothing once the player is dead, so Escape and an application pause cannot cover
        // the revive or results flow.
        if (PlayerController.PLAYER_MOVEMENT_VAR == PLAYER_MOVEMENT.DEAD)
            return;

        _bCanPause = false;
        _iIndexOfScreen = 5;
        storeInside.SetActive(false);
        // Freezes scaled time. The resume countdowns therefore wait with WaitForSecondsRealtime,
        // and PauseMenuOut leaves timeScale at 0 until CountDown finishes.
        Time.timeScale = 0;
        pauseMenu.SetActive(true);
        optionsMenu.SetActive(false);
        scoreMenu.SetActive(false);
        storeMenu.SetActive(false);
        achievementsMenu.SetActive(false);
        statsMenu.SetActive(false);
        informationsMenu.SetActive(false);
        aboutMenu.SetActive(false);
        _uiAnimator.SetTrigger("MenuIn");
        _uiAnimator.ResetTrigger("MenuOut");
        coinsInPause.text = coinsCollected + string.Empty;
        // Shows the distance truncated to centimetres. The score is recomputed here because Update
        // only refreshes it every fifth frame and may be behind.
        distanceInPause.text = ((int)(distanceRun * 100f) * 0.01) + " m";
        score = (int)(distanceRun * ObjectivesController.Instance.currentMultiplier) + ((coinsCollected * 4) * ObjectivesController.Instance.currentMultiplier);
        scoreInPause.text = score.ToString();
        multiplierInPause.text = ObjectivesController.Instance.currentMultiplier + "x";
        AudioControllerScript.Instance.PlayClickButton();
    }

    /// <summary>
    /// Resumes through a three-second countdown instead of at once. Any earlier countdown coroutine
    /// is stopped first, so two cannot count down the same _iCountDownToStart together.
    /// </summary>
    public void PauseMenuOut() {
        _bCanPause = true;
        _iIndexOfScreen = 0;
        _iCountDownToStart = 3;
        _uiAnimator.SetTrigger("MenuOut");
        _uiAnimator.ResetTrigger("MenuIn");
        countDownAfterResuming.gameObject.SetActive(true);
        if (_coroutineTimer != null) {
            print(_coroutineTimer);
            StopCoroutine(_coroutineTimer);
        }
        _coroutineTimer = CountDown();
        StartCoroutine(_coroutineTimer);
        AudioControllerScript.Instance.PlayClickButton();
    }

    /// <summary>
    /// Resumes at once, hides the countdown text and restores timeScale. _bCanPause also ends any
    /// countdown still running.
    /// </summary>
    public void PauseMenuOutWithoutCountDown() {
        _bCanPause = true;
        Time.timeScale = 1f;
        _iIndexOfScreen = 0;
        _iCountDownToStart = 3;
        _uiAnimator.SetTrigger("MenuOut");
        _uiAnimator.ResetTrigger("MenuIn");
        countDownAfterResuming.gameObject.SetActive(false);
        AudioControllerScript.Instance.PlayClickButton();
    }

    /* DAILY IN */
    public void DailyIn() {
        // Re-arms _bCanClickDaily so that one DailyOut grants the 1000-coin reward.
        _bCanClickDaily = true;
        showCoinsInDaily.text = "1000";
        dailyRewardText.text = LanguageControllerScript.Instance.GetDailyBonus();
        claimText.text = LanguageControllerScript.Instance.GetClaim();
        _uiAnimator.SetTrigger("DailyIn");
    }

    bool _bCanClickDaily = true;

    /* DAILY OUT, ADD COINS, NOTIFICATION FOR NEXT DAY */
    public void DailyOut() {
        // The flag stops repeated clicks during the out animation from granting the reward more
        // than once. The coins are saved at once.
        if (_bCanClickDaily) {
            _bCanClickDaily = false;
            dailyParticles.Play();
            _uiAnimator.SetTrigger("DailyOut");
            totalCoins += 1000;
            notificationSender.SendNotification(81800);
            SaveProgress();
        }
    }

    /// <summary>
    /// Closes the daily window without granting coins, but still schedules the notification and
    /// saves.
    /// </summary>
    public void CloseDaily() {
        _uiAnimator.SetTrigger("DailyOut");
        notificationSender.SendNotification(81800);
        SaveProgress();
    }

    /* COUNT DOWN AFTER RESUME */
    IEnumerator CountDown() {
        // Shows 3, 2, 1 at one real second each; real time is needed because timeScale is 0. Time
        // resumes only if the count reached 0 with _bCanPause still true, so a pause during the
        // countdown leaves the game frozen.
        while (_iCountDownToStart > 0 && _bCanPause) {
            countDownAfterResuming.text = _iCountDownToStart + string.Empty;
            yield return new WaitForSecondsRealtime(1.0f);
            _iCountDownToStart--;
        }
        if (_iCountDownToStart == 0 && _bCanPause) {
            countDownAfterResuming.gameObject.SetActive(false);
            Time.timeScale = 1.0f;
        }
    }

    /* COUNT DOWN AFTER RESSURECTION */
    IEnumerator CountDownRevive() {
        // Lets the current frame and one physics step run after the revive before freezing time.
        // It then counts down exactly as CountDown does.
        yield return new WaitForEndOfFrame();
        yield return new WaitForFixedUpdate();
        Time.timeScale = 0.0f;
        while (_iCountDownToStart > 0 && _bCanPause) {
            countDownAfterResuming.text = _iCountDownToStart + string.Empty;
            yield return new WaitForSecondsRealtime(1.0f);
            _iCountDownToStart--;
        }
        if (_iCountDownToStart == 0 && _bCanPause) {
            countDownAfterResuming.gameObject.SetActive(false);
            Time.timeScale = 1.0f;
        }
    }

    /// <summary>
    /// Holds the running countdown so PauseMenuOut and RevivePlayerCoins can stop it before
    /// starting a new one.
    /// </summary>
    IEnumerator _coroutineTimer;

    /* DELAY AFTER DEATH */
    IEnumerator DelayAfterDeathCoroutine() {
        // Uses scaled time, so the results panel slides in 0.7 s after ScoreMenuIn.
        yield return new WaitForSeconds(0.7f);
        _uiAnimator.SetTrigger("MenuIn");
    }

    /* DISTANCE BAR IN */
    public void DistanceBarIn(string text) {
        // Both milestone and record banners go through this one trigger and text, and Update holds
        // back new record banners while this text is active.
        _uiAnimator.SetTrigger("DistanceIn");
        distanceInDistanceBar.text = text;
    }

    /* ARE YOU SURE IN MENU */
    public void AreYouSureInMenu() {
        // The menu variant of the confirm dialog. It sets index 6 so Escape closes it, and
        // _bToMainMenu makes YesIAmSure return to the main menu.
        _iIndexOfScreen = 6;
        txtAreYouShure.gameObject.SetActive(false);
        txtGoToMenu.text = LanguageControllerScript.Instance.GetQuitToMenu();
        txtLostProgress.text = LanguageControllerScript.Instance.GetLostProgress();
        txtGoToMenu.gameObject.SetActive(true);
        txtLostProgress.gameObject.SetActive(true);
        _uiAnimator.SetTrigger("AreYouSureIn");
        _bToMainMenu = true;
        AudioControllerScript.Instance.PlayClickButton();
    }

    /* ARE YOU SURE IN STORE */
    public void AreYouSureInNewGame() {
        // The restart variant. It leaves _iIndexOfScreen unchanged, and _bToMainMenu false makes
        // YesIAmSure call RunAgain.
        txtAreYouShure.gameObject.SetActive(true);
        txtGoToMenu.gameObject.SetActive(false);
        txtLostProgress.text = LanguageControllerScript.Instance.GetLostProgress();
        txtLostProgress.gameObject.SetActive(true);
        _uiAnimator.SetTrigger("AreYouSureIn");
        _bToMainMenu = false;
        AudioControllerScript.Instance.PlayClickButton();
    }

    /* ARE YOU SURE OUT (XX) */
    public void AreYouSureOut() {
        _iIndexOfScreen = 0;
        _uiAnimator.SetTrigger("AreYouSureOut");
        AudioControllerScript.Instance.PlayClickButton();
    }

    /* ARE YOU SURE CONFIRM FOR MENU / RUN AGAIN */
    public void YesIAmSure() {
        // Raises the lifetime bests before leaving, because an abandoned run skips the results
        // coroutine that would otherwise record them.
        AudioControllerScript.Instance.PlayClickButton();
        _iIndexOfScreen = 0;
        if (score > _fLifetimeBestScore) {
            _fLifetimeBestScore = score;
        }
        if (distanceRun > _fLifetimeBestDistance) {

            _fLifetimeBestDistance = distanceRun;
        }
        if (_bToMainMenu) {
            ReturnToMainMenu();
            countDownAfterResuming.gameObject.SetActive(false);
        } else {
            RunAgain();
            countDownAfterResuming.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Set only by Update while index 7 is active and input is held. ScoreMenuIn clears it so a
    /// held tap from the previous screen does not skip the new animation.
    /// </summary>
    public bool canSkipScoreAnim = false;
    /* SCORE MENU IN ANIM */
    public void ScoreMenuIn() {
        // Computes the final score, then adds the equipped asset's bonus. Asset 1 adds 10% to the
        // score, asset 2 adds 10% to the coins, and assets 4, 5 and 6 add 5%, 10% and 15% to both.
        // Assets 0 and 3 add nothing.
        print("toto sa dajak spustilo?");
        _iIndexOfScreen = 7;
        canSkipScoreAnim = false;
        // Example with asset 6: a score of 1241 gains (int)186.15 = 186 to make 1427, and 40 coins
        // gain 6 to make 46.
        score = (int)(distanceRun * ObjectivesController.Instance.currentMultiplier) + ((coinsCollected * 4) * ObjectivesController.Instance.currentMultiplier);
        switch (_iCurrentAndyAsset) {
            case 1:
                score += (int)(score * 0.1f);
                break;

            case 2:
                coinsCollected += (int)(coinsCollected * 0.1f);
                break;

            case 4:
                coinsCollected += (int)(coinsCollected * 0.05f);
                score += (int)(score * 0.05f);
                break;

            case 5:
                coinsCollected += (int)(coinsCollected * 0.1f);
                score += (int)(score * 0.1f);
                break;

            case 6:
                coinsCollected += (int)(coinsCollected * 0.15f);
                score += (int)(score * 0.15f);
                break;
        }
        _bScoreMenuIn = true;
        scoreMenu.SetActive(true);
        optionsMenu.SetActive(false);
        pauseMenu.SetActive(false);
        storeInside.SetActive(false);
        informationsMenu.SetActive(false);
        achievementsMenu.SetActive(false);
        statsMenu.SetActive(false);
        aboutMenu.SetActive(false);
        // Both coroutines start together: one slides the panel in after 0.7 s, and the other
        // starts its count-up after 1.5 s.
        StartCoroutine(DelayAfterDeathCoroutine());
        StartCoroutine(NewResultTimingCoroutine());
    }

    /* SCORE COROUTINE OF NEW SCORE ANIMATION */
    IEnumerator NewResultTimingCoroutine() {
        // Counts up score, distance and coins over 30 physics ticks each, plays the new-best stamp
        // if earned, then banks coins, raises lifetime values and saves. A held tap jumps each
        // loop to its final value.
        print("Ideme do coroutiny na score");
        ObjectivesController.Instance.ObjectivesInScoreStarter();

        scoreItemsPosition.localPosition = new Vector3(2.5f, 6.23f, 0);
        newBestScoreSprite.gameObject.SetActive(false);

        distanceInScore.text = "0 m";
        scoreInScore.text = "0";
        coinsInScore.text = "0";
        yield return new WaitForSeconds(1.5f);
        multiplierInScore.text = "x" + ObjectivesController.Instance.currentMultiplier;
        multiplierNextInScore.text = "x" + (ObjectivesController.Instance.currentMultiplier + 1);
        // Setting i to 30 writes the full value once, because 30/30 is 1, and then ends the loop.
        // Without a skip, halfway through a score of 1241 shows (int)620.5 = 620.
        for (int i = 0; i < 30; i++) {
            if (canSkipScoreAnim == false) {
                yield return new WaitForFixedUpdate();

            } else {
                i = 30;
            }
            scoreInScore.text = ((int)(score * (i / 30f))).ToString();
        }
        // Truncates the distance to centimetres before the count-up. The count-up shows whole
        // metres, and the final text shows this value.
        float dist = (int)(distanceRun * 100f) * 0.01f;
        for (int i = 0; i < 30; i++) {
            if (canSkipScoreAnim == false) {
                yield return new WaitForFixedUpdate();

            } else {
                i = 30;
            }
            distanceInScore.text = ((int)(dist * (i / 30f))) + " m";
        }

        for (int i = 0; i < 30; i++) {
            if (canSkipScoreAnim == false) {
                yield return new WaitForFixedUpdate();

            } else {
                i = 30;
            }
            coinsInScore.text = ((int)(coinsCollected * (i / 30f))).ToString();
        }

        distanceInScore.text = (dist) + " m";
        scoreInScore.text = score.ToString();
        coinsInScore.text = coinsCollected.ToString();

        // Coins enter the bank here, after the count-up. coinsCollected is zeroed only at the end
        // of the coroutine, after UpdateMaxLifetimeValues has compared it with the lifetime
        // most-coins record.
        totalCoins += coinsCollected;
        coinsCollectedLifetime += coinsCollected;

        if (distanceRun > _fLifetimeBestDistance) {
            _fLifetimeBestDistance = distanceRun;
        }

        // Reached only when the score beats the lifetime best, which is then raised. The stamp
        // starts at double scale and fully transparent.
        if (score > _fLifetimeBestScore) {
            _fLifetimeBestScore = score;
            totalCoinsInStore.text = totalCoins.ToString();
            totalCoinsInRevive.text = totalCoins.ToString();

            bestDistanceInScore.text = (int)(_fLifetimeBestDistance) + " m";
            bestScoreInScore.text = _fLifetimeBestScore.ToString();

            scoreItemsPosition.localPosition = new Vector3(2.5f, 6.23f, 0);
            Vector3 endPos = new Vector3(0.42f, 6.23f, 0);

            newBestScoreSprite.gameObject.SetActive(true);
            newBestScoreSprite.transform.localScale = new Vector3(2, 2, 1);
            newBestScoreSprite.color = new Color(newBestScoreSprite.color.r, newBestScoreSprite.color.g, newBestScoreSprite.color.b, 0);
            newBestScoreText.color = new Color(newBestScoreText.color.r, newBestScoreText.color.g, newBestScoreText.color.b, 0);
            AudioControllerScript.Instance.PlayStamp();
            // Each of the 40 ticks lerps from the current values with a rising factor, which eases
            // the motion in. The last factor is 1, so every value lands exactly on its target.
            for (int i = 0; i < 40; i++) {
                if (canSkipScoreAnim == false) {
                    yield return new WaitForFixedUpdate();

                } else {
                    i = 40;
                }
                scoreItemsPosition.localPosition = Vector3.Lerp(scoreItemsPosition.localPosition, endPos, i / 40f);
                newBestScoreSprite.transform.localScale = Vector3.Lerp(newBestScoreSprite.transform.localScale, Vector3.one, i / 40f);
                newBestScoreSprite.color = Color.Lerp(newBestScoreSprite.color, Color.white, i / 40f);
                newBestScoreText.color = Color.Lerp(newBestScoreText.color, new Color(newBestScoreText.color.r, newBestScoreText.color.g, newBestScoreText.color.b, 1), i / 40f);

            }
        }

        // Runs after the new-best animation, so the objectives update in the score screen starts
        // last.
        StartCoroutine(ObjectivesController.Instance.ObjectivesInScoreLoad());
        totalCoinsInStore.text = totalCoins.ToString();
        totalCoinsInRevive.text = totalCoins.ToString();

        distanceRunLifetime += distanceRun;
        bestDistanceInScore.text = (int)_fLifetimeBestDistance + " m";
        bestScoreInScore.text = _fLifetimeBestScore.ToString();
        _bBestScore = false;
        _bBestDistance = false;
        // Called before coinsCollected is zeroed, so the lifetime most-coins record sees this
        // run's total.
        UpdateMaxLifetimeValues();
        coinsCollected = 0;
        SaveProgress();
    }


    /* MENU SCORE OUT */
    public void ScoreMenuOut() {
        // Clears _bScoreMenuIn, so a later StoreOn enters from the main menu.
        _iIndexOfScreen = 0;
        _bScoreMenuIn = false;
        _uiAnimator.SetTrigger("MenuOut");
        AudioControllerScript.Instance.PlayClickButton();
    }

    /* CLOSE STORE AND RETURN TO MAIN MENU OR SCORE*/
    public void StoreOff() {

        // Stops any slide that is running and returns to where the store was opened from. The
        // preview indices then snap back to the equipped skin and asset, which undoes any preview
        // of an unowned item.
        AudioControllerScript.Instance.PlayClickButton();
        _bMoveToSkins = false;
        _bMoveToUpgrades = false;
        _bMoveToWeather = false;
        if (_bScoreMenuIn) {
            _iIndexOfScreen = 7;
            _uiAnimator.SetTrigger("StoreToScore");
            playerCamera.gameObject.SetActive(false);
        } else {
            _iIndexOfScreen = 0;
            playerCamera.gameObject.SetActive(false);
            _uiAnimator.SetTrigger("MenuOut");
        }
        _iAndyAssetInPreview = _iCurrentAndyAsset;
        _iAndySkinInPreview = _iCurrentAndyTexture;

        ChangeAndyAsset(_iCurrentAndyAsset);
        ChangeAndyTexture(_iCurrentAndyTexture);
    }

    /* CLOSE BG AND STORE INSIDE */
    public void TurnOffStoreInside() {
        storeInside.SetActive(false);
        AudioControllerScript.Instance.PlayClickButton();
    }

    /* OPEN STORE */
    public void StoreOn() {
        // Sets index 8, refreshes the coin texts and upgrade bars, and resets the player materials
        // to opaque white. In both branches the store opens on the upgrades page with storeScroll
        // at x 0.
        _iIndexOfScreen = 8;
        totalCoinsInStore.text = totalCoins.ToString();
        totalCoinsInRevive.text = totalCoins.ToString();
        SetUpgrades();
        AudioControllerScript.Instance.PlayClickButton();
        upgradesSelectedIcon.SetActive(true);
        skinsSelectedIcon.SetActive(false);
        weathersSelectedIcon.SetActive(false);
        // Writes the colour to every material in playerController.playerMaterials.
        for (int i = 0; i < playerController.playerMaterials.Length; i++) {
            playerController.playerMaterials[i].color = new Color(1, 1, 1, 1);
        }
        ChangeWeather();
        // From the results screen it plays ScoreToStore; from the main menu it plays
        // MainMenuOutForStore. In both cases the player is set to idle for the preview.
        if (_bScoreMenuIn) {
            storeInside.SetActive(true);
            _uiAnimator.SetTrigger("ScoreToStore");
            playerController.PutPlayerToIdle();
            pauseMenu.SetActive(false);
            upgradesMenu.SetActive(true);
            skinsMenu.SetActive(false);
            weatherMenu.SetActive(false);
            informationsMenu.SetActive(false);
            statsMenu.SetActive(false);
            aboutMenu.SetActive(false);
            storeScroll.transform.localPosition = new Vector3(0f, 0, -0.7f);
        } else {
            scoreMenu.SetActive(false);
            storeInside.SetActive(true);
            _bMoveToUpgrades = false;
            upgradesMenu.SetActive(true);
            skinsMenu.SetActive(false);
            weatherMenu.SetActive(false);
            achievementsMenu.SetActive(false);
            _bMoveToSkins = false;
            optionsMenu.SetActive(false);
            pauseMenu.SetActive(false);
            informationsMenu.SetActive(false);
            statsMenu.SetActive(false);
            aboutMenu.SetActive(false);
            storeScroll.transform.localPosition = new Vector3(0f, 0, -0.7f);
            playerController.PutPlayerToIdle();
            _uiAnimator.SetTrigger("MainMenuOutForStore");
        }
        ChangeAndyTexture(_iCurrentAndyTexture);
        ChangeAndyAsset(_iCurrentAndyAsset);
    }

    /* UPGRADES MENU CHOSEN IN STORE */
    public void UpgradesMenu() {
        // Restarting _fSlideProgress at 0 lets a new tab slide start from wherever the last one stopped.
        _fSlideProgress = 0;
        // Only the target page is activated here. FixedUpdate hides the other two pages when the
        // slide ends.
        _bMoveToUpgrades = true;
        _bMoveToSkins = false;
        _bMoveToWeather = false;
        upgradesMenu.SetActive(true);
        upgradesSelectedIcon.SetActive(true);
        skinsSelectedIcon.SetActive(false);
        weathersSelectedIcon.SetActive(false);
        AudioControllerScript.Instance.PlayClickButton();
        playerCamera.gameObject.SetActive(false);
    }

    /* SKINS MENU IN STORE */
    public void SkinsMenu() {
        // Turns no camera on here. FixedUpdate enables the player camera once the slide passes
        // 0.4.
        _fSlideProgress = 0;
        _bMoveToUpgrades = false;
        _bMoveToSkins = true;
        _bMoveToWeather = false;
        skinsMenu.SetActive(true);
        upgradesSelectedIcon.SetActive(false);
        skinsSelectedIcon.SetActive(true);
        weathersSelectedIcon.SetActive(false);
        AudioControllerScript.Instance.PlayClickButton();
    }

    /* WEATHER MENU IN STORE */
    public void WeatherMenu() {
        // Turns the player camera off at once, because the weather page shows no character
        // preview.
        _fSlideProgress = 0;
        _bMoveToUpgrades = false;
        _bMoveToSkins = false;
        _bMoveToWeather = true;
        weatherMenu.SetActive(true);
        playerCamera.gameObject.SetActive(false);
        upgradesSelectedIcon.SetActive(false);
        skinsSelectedIcon.SetActive(false);
        weathersSelectedIcon.SetActive(true);
        AudioControllerScript.Instance.PlayClickButton();
    }

    /* OPEN MAIN MENU */
    public void MainMenuIn() {
        // Clears _bScoreMenuIn so a later store visit returns to the main menu rather than the
        // results.
        _iIndexOfScreen = 0;
        _bScoreMenuIn = false;
        _uiAnimator.SetTrigger("MainMenuIn");
    }

    /// <summary>
    /// Chosen by the two confirm dialogs: true sends YesIAmSure to ReturnToMainMenu, and false
    /// sends it to RunAgain.
    /// </summary>
    bool _bToMainMenu;

    /* TUTORIAL */

    public void NextTutorialStage() {
        // Each call shows the screen for the current stage and then moves to the next. Stages 5
        // and 6, and 9 and 10, repeat the same swipe prompt, and stage 12 has no case, so that
        // call only advances the stage.
        print("stage je " + tutorialStage);
        switch (tutorialStage) {
            case 0:
                tutorialText.text = LanguageControllerScript.Instance.GetNextTutorialStage(0);
                tutorialAnimator.SetTrigger("AnimIn");
                break;

            case 1:
                tutorialText.text = LanguageControllerScript.Instance.GetNextTutorialStage(1);
                tutorialSwipeDirection.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                tutorialAnimator.SetTrigger("AnimIn");
                break;

            case 2:
                tutorialSwipeDirection.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                tutorialAnimator.SetTrigger("SwipeIn");
                break;

            case 3:
                tutorialText.text = LanguageControllerScript.Instance.GetNextTutorialStage(2);
                tutorialAnimator.SetTrigger("AnimIn");
                break;

            case 4:
                tutorialText.text = LanguageControllerScript.Instance.GetNextTutorialStage(3);
                tutorialAnimator.SetTrigger("AnimIn");
                break;

            case 5:
                tutorialSwipeDirection.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                tutorialAnimator.SetTrigger("SwipeUp");
                break;

            case 6:
                tutorialSwipeDirection.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                tutorialAnimator.SetTrigger("SwipeUp");
                break;

            case 7:
                tutorialText.text = LanguageControllerScript.Instance.GetNextTutorialStage(4);
                tutorialAnimator.SetTrigger("AnimIn");
                break;

            case 8:
                tutorialText.text = LanguageControllerScript.Instance.GetNextTutorialStage(5);
                tutorialAnimator.SetTrigger("AnimIn");
                break;

            case 9:
                tutorialSwipeDirection.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                tutorialAnimator.SetTrigger("SwipeDown");
                break;

            case 10:
                tutorialSwipeDirection.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                tutorialAnimator.SetTrigger("SwipeDown");
                break;

            case 11:
                tutorialText.text = LanguageControllerScript.Instance.GetNextTutorialStage(6);
                tutorialAnimator.SetTrigger("AnimIn");
                break;

            // Fires TiltIn and LastIn together, and from here on the tutorial writes to the second
            // text.
            case 13:
                tutorialAnimator.SetTrigger("TiltIn");
                tutorialText2.text = LanguageControllerScript.Instance.GetNextTutorialStage(7);
                tutorialAnimator.SetTrigger("LastIn");
                break;

            case 14:
                tutorialText2.text = LanguageControllerScript.Instance.GetNextTutorialStage(7);
                break;

            // Ending here sets tutorialOn to false, which SaveProgress stores, and brings in the
            // objectives that PlayGame held back during the tutorial.
            case 15:
                tutorialText2.text = LanguageControllerScript.Instance.GetNextTutorialStage(7);
                tutorialOn = false;
                ObjectivesController.Instance.objectivesAnimator.SetTrigger("In");
                break;
        }
        tutorialStage++;
        print(tutorialOn + "    " + tutorialStage);
    }

    /* TUTORIAL IF FAIL MESSAGE */
    public void TutorialFailMessage() {

        // Clears every swipe or ending trigger that may still be pending, so none fires over the
        // failure message. Stage 0 then restarts the tutorial from the first prompt.
        tutorialText.text = LanguageControllerScript.Instance.GetTutorialFailMessage();
        tutorialAnimator.ResetTrigger("TiltIn");
        tutorialAnimator.ResetTrigger("LastIn");
        tutorialAnimator.ResetTrigger("SwipeDown");
        tutorialAnimator.ResetTrigger("SwipeUp");
        tutorialAnimator.ResetTrigger("SwipeIn");

        tutorialAnimator.SetTrigger("AnimIn");

        tutorialStage = 0;
    }

    /* RUN AGAIN AFTER RESULTS, RESET VALUES */
    public void RunAgain() {
        // Resets HUD, per-run values, coin bar and player position for a new run, then saves and
        // respawns the opening section. It also counts the game and records the PLAY_GAME
        // objective.
        canCallRevive = true;
        coinsInGameBar.dimensions = new Vector2(_fStarterDimensionSizeOfCoinsInGame, 210f);
        scoreInGameBar.dimensions = new Vector2(_fStarterDimensionSizeOfScoreInGame, 120f);
        _bBestDistance = false;
        _bBestScore = false;
        // coinsCollected is normally 0 by now, because the results coroutine already banked and
        // zeroed it. This adds the coins of a run that was abandoned through the confirm dialog.
        totalCoins += coinsCollected;
        coinsCollected = 0;
        distanceRun = 0;
        score = 0;
        scoreInGame.text = score.ToString();
        coinsInGame.text = coinsCollected.ToString();
        CameraMovementScript.IS_UNDER_OBSTACLE = false;
        CoinBarController.Instance.ResetBar();
        playerController.MovePlayerToStarterPos(true);
        _uiAnimator.ResetTrigger("MenuIn");
        _uiAnimator.SetTrigger("MenuOut");
        ScoreMenuOut();
        Time.timeScale = 1f;
        AudioControllerScript.Instance.PlayClickButton();
        if (tutorialOn) {
            tutorialStage = 0;
        }
        SaveProgress();
        SpawningController.Instance.SpawnStarter();
        AudioControllerScript.Instance.StopInvulnerabilityActive();
        AudioControllerScript.Instance.StopMagnetActive();
        ObjectivesController.Instance.objectivesAnimator.SetTrigger("In");
        ObjectivesController.Instance.SetObjectivesOnStart();
        // PlayGame counts a game in the same way, so every run start from either path raises
        // numberOfGames once.
        ObjectivesController.Instance.numberOfGames++;
        ObjectivesController.Instance.AddValue(ObjectiveType.PLAY_GAME, 1);
    }

    /* PLAY GAME FROM MENU */
    public void PlayGame() {
        // Starts the first run from the main menu: marks the game as out of the menu, switches
        // music, and sets the animator bool that ReturnToMainMenu sets true back to false. The
        // objectives panel is held back while the tutorial is on.
        canCallRevive = true;
        _bIsInMainMenu = false;
        _iIndexOfScreen = 0;
        AudioControllerScript.Instance.PlayGameMusic();

        achievementsMenu.SetActive(false);
        optionsMenu.SetActive(false);
        _uiAnimator.SetTrigger("MainMenuOutToGame");
        _uiAnimator.SetBool("MenuOutInMainMenu", false);
        _uiAnimator.ResetTrigger("MenuIn");
        if (!tutorialOn) {
            ObjectivesController.Instance.objectivesAnimator.SetTrigger("In");
        }
        ObjectivesController.Instance.SetObjectivesOnStart();
        ObjectivesController.Instance.numberOfGames++;
        ObjectivesController.Instance.AddValue(ObjectiveType.PLAY_GAME, 1);

        AudioControllerScript.Instance.PlayClickButton();
        // Turns on the first collider in playerController's collidersInChildren for the run.
        playerController.collidersInChildren[0].enabled = true;
        GameController.CURRENT_PLATFORM_THEME = PlatformTheme.NORMAL;

    }

    /// <summary>
    /// Starts the run through cameraMovementScript's PlayGame.
    /// </summary>
    public void TriggerPlayerRunning() {
        cameraMovementScript.PlayGame();

        print("PLayerController " + PlayerController.PLAYER_MOVEMENT_VAR);
    }

    /* QUIT GAME IN */
    public void QuitGameScreenIn() {
        // Index 9 makes a second Escape close the quit dialog. Each direction resets the opposite
        // trigger.
        _iIndexOfScreen = 9;
        _uiAnimator.SetTrigger("QuitIn");
        _uiAnimator.ResetTrigger("QuitOut");
    }

    /* QUIT GAME OUT */
    public void QuitGameScreenOut() {
        _iIndexOfScreen = 0;
        _uiAnimator.SetTrigger("QuitOut");
        _uiAnimator.ResetTrigger("QuitIn");
    }

    /* QUIT GAME */
    public void QuitGame() {
        Application.Quit();
    }

    /* RETURN TO MAIN MENU */
    public void ReturnToMainMenu() {
        // Resets the run state as RunAgain does, banks any unbanked coins, and sends camera, UI
        // and player back to the menu positions. It then saves and respawns the opening section.
        coinsInGameBar.dimensions = new Vector2(_fStarterDimensionSizeOfCoinsInGame, 210f);
        scoreInGameBar.dimensions = new Vector2(_fStarterDimensionSizeOfScoreInGame, 120f);
        _bBestScore = false;
        _bBestDistance = false;
        _bIsInMainMenu = true;
        _iIndexOfScreen = 0;
        totalCoins += coinsCollected;
        coinsCollected = 0;
        distanceRun = 0;
        score = 0;
        scoreInGame.text = score.ToString();
        coinsInGame.text = coinsCollected.ToString();
        cameraMovementScript.animator.enabled = true;
        cameraMovementScript.animator.SetTrigger("ToMenu");
        _uiAnimator.SetBool("MenuOutInMainMenu", true);
        _uiAnimator.SetTrigger("MenuOut");
        _uiAnimator.SetTrigger("MainMenuIn");
        playerController.MovePlayerToStarterPos(false);
        AudioControllerScript.Instance.PlayMenuMusic();
        AudioControllerScript.Instance.PlayClickButton();
        CoinBarController.Instance.ResetBar();
        AudioControllerScript.Instance.StopInvulnerabilityActive();
        AudioControllerScript.Instance.StopMagnetActive();
        Instance.SaveProgress();
        SpawningController.Instance.SpawnStarter();
    }

    /* ACHIEVEMENTS */
    public void UpdateMaxLifetimeValues() {
        // Raises each lifetime record that this run beat. It must run before coinsCollected is
        // reset for the coin record to count.
        if (score > _fLifetimeBestScore) {
            _fLifetimeBestScore = score;
        }

        if (distanceRun > _fLifetimeBestDistance) {
            _fLifetimeBestDistance = distanceRun;
        }

        if (coinsCollected > _iLifetimeMostCoins) {
            _iLifetimeMostCoins = coinsCollected;
        }
    }

    /* LOAD ALL PROGRESS SAVED */
    public void LoadSavedProgress() {
        // Reads every saved key, using defaults for a first launch, then rebuilds derived state:
        // GameController distances, coin bonus, idol value, shop button states, the spawn pool,
        // tutorial, weather and character. Finally it refreshes the store visuals.
        print("load progress");
        _bProgressLoaded = true;

        _iCurrentAndyTexture = PlayerPrefs.GetInt("AndyTexture", 0);
        _iCurrentAndyAsset = PlayerPrefs.GetInt("AndyAsset", 0);
        _iLevelUpgradeOfIdol = PlayerPrefs.GetInt("IdolUpgrade", 0);
        _iLevelUpgradeOfMagnet = PlayerPrefs.GetInt("MagnetUpgrade", 0);
        _iLevelUpgradeOfInvulnerability = PlayerPrefs.GetInt("InvulnerabilityUpgrade", 0);
        _iLevelUpgradeOfCoins = PlayerPrefs.GetInt("CoinsUpgrade", 0);

        distanceRunLifetime = PlayerPrefs.GetFloat("DistanceLifetime", 0f);
        coinsCollectedLifetime = PlayerPrefs.GetInt("CoinsLifetime", 0);

        _iLifetimeMostCoins = PlayerPrefs.GetInt("MostCoins", 0);
        _fLifetimeBestDistance = PlayerPrefs.GetFloat("BestDistance", 0f);
        _fLifetimeBestScore = PlayerPrefs.GetFloat("BestScore", 0f);

        totalCoins = PlayerPrefs.GetInt("TotalCoins", 0);
        // 100 m plus 50 m per level, so level 3 gives 250.
        GameController.DISTANCE_WITH_INVULNERABILITY_STARTER = 100 + (_iLevelUpgradeOfInvulnerability) * 50;
        GameController.DISTANCE_WITH_MAGNET_STARTER = 150;

        // Magnet distance is 150 m at level 0 and grows by 50 m per level up to 400 m. The coin
        // bonus is 1 through level 2, 2 at levels 3 and 4, and 3 at level 5.
        if (_iLevelUpgradeOfMagnet == 1) {
            GameController.DISTANCE_WITH_MAGNET_STARTER = 200;
            currentBonusToCoinValue = 1;
        } else if (_iLevelUpgradeOfMagnet == 2) {
            GameController.DISTANCE_WITH_MAGNET_STARTER = 250;
            currentBonusToCoinValue = 1;
        } else if (_iLevelUpgradeOfMagnet == 3) {
            GameController.DISTANCE_WITH_MAGNET_STARTER = 300;
            currentBonusToCoinValue = 2;
        } else if (_iLevelUpgradeOfMagnet == 4) {
            GameController.DISTANCE_WITH_MAGNET_STARTER = 350;
            currentBonusToCoinValue = 2;
        } else if (_iLevelUpgradeOfMagnet == 5) {
            GameController.DISTANCE_WITH_MAGNET_STARTER = 400;
            currentBonusToCoinValue = 3;
        } else {
            currentBonusToCoinValue = 1;
        }

        // Level 1 allows doubles every 1500 m, and level 2 every 1000 m. Levels 3 to 5 add triples
        // every 3000, 2500 and 2000 m. At level 0 none of these GameController values are set
        // here.
        if (_iLevelUpgradeOfCoins == 1) {
            GameController.CAN_SPAWN_DOUBLE = true;
            GameController.DISTANCE_FOR_ADDING_DOUBLE = 1500;
        } else if (_iLevelUpgradeOfCoins == 2) {
            GameController.CAN_SPAWN_DOUBLE = true;
            GameController.DISTANCE_FOR_ADDING_DOUBLE = 1000;
        } else if (_iLevelUpgradeOfCoins == 3) {
            GameController.CAN_SPAWN_DOUBLE = true;
            GameController.DISTANCE_FOR_ADDING_DOUBLE = 1000;
            GameController.CAN_SPAWN_TRIPPLE = true;
            GameController.DISTANCE_FOR_ADDING_TRIPPLE = 3000;
        } else if (_iLevelUpgradeOfCoins == 4) {
            GameController.CAN_SPAWN_DOUBLE = true;
            GameController.DISTANCE_FOR_ADDING_DOUBLE = 1000;
            GameController.CAN_SPAWN_TRIPPLE = true;
            GameController.DISTANCE_FOR_ADDING_TRIPPLE = 2500;
        } else if (_iLevelUpgradeOfCoins == 5) {
            GameController.CAN_SPAWN_DOUBLE = true;
            GameController.DISTANCE_FOR_ADDING_DOUBLE = 1000;
            GameController.CAN_SPAWN_TRIPPLE = true;
            GameController.DISTANCE_FOR_ADDING_TRIPPLE = 2000;
        }

        _iValueOfIdol = 50 + 50 * _iLevelUpgradeOfIdol;

        // A saved 1 means a resurrection is owned. The in-game icon and the bought mark show, and
        // the buy button's collider is off so it cannot be bought twice.
        int values = PlayerPrefs.GetInt("RessurectionAvailable", 0);
        if (values == 0) {
            ressurectionIconInGame.gameObject.SetActive(false);
            ressurecionBoughtIcon.gameObject.SetActive(false);
            resurrectionCost.gameObject.SetActive(true);
            ressurectionButton.GetComponentInChildren<tk2dSlicedSprite>().color = new Color(1f, 1f, 1f, 1f);
            ressurectionButton.GetComponent<BoxCollider>().enabled = true;
        } else {
            ressurectionIconInGame.gameObject.SetActive(true);
            ressurecionBoughtIcon.gameObject.SetActive(true);
            resurrectionCost.gameObject.SetActive(false);
            ressurectionButton.GetComponentInChildren<tk2dSlicedSprite>().color = new Color(1f, 1f, 1f, 1f);
            ressurectionButton.GetComponent<BoxCollider>().enabled = false;
        }

        // Mirrors the resurrection case for the head start, and also sets
        // GameController.HEADSTART_AVAILABLE. A bought head start greys its button.
        values = PlayerPrefs.GetInt("HeadStartAvailable", 0);
        if (values == 0) {
            GameController.HEADSTART_AVAILABLE = false;
            headstartBoughtIcon.gameObject.SetActive(false);
            headStartCost.gameObject.SetActive(true);
            headstartButton.GetComponentInChildren<tk2dSlicedSprite>().color = new Color(1f, 1f, 1f, 1f);
            headstartButton.GetComponent<BoxCollider>().enabled = true;
        } else {
            GameController.HEADSTART_AVAILABLE = true;
            headstartBoughtIcon.gameObject.SetActive(true);
            headStartCost.gameObject.SetActive(false);
            headstartButton.GetComponentInChildren<tk2dSlicedSprite>().color = new Color(0.8f, 0.8f, 0.8f, 1f);
            headstartButton.GetComponent<BoxCollider>().enabled = false;
        }

        // Saved cost strings overwrite the built-in arrays part by part. Because bought items are
        // stored with cost 0, ownership survives restarts.
        string skinsCostData = PlayerPrefs.GetString("SkinsCost", "0 7500 15000 25000 50000");
        string assetsCostData = PlayerPrefs.GetString("AssetsCost", "0 5000 10000 15000 20000 35000 50000");

        Debug.Log("Skin loaded, setting");
        _iAndySkinInPreview = _iCurrentAndyTexture;
        _iAndyAssetInPreview = _iCurrentAndyAsset;

        // Parts are written by index into the existing arrays, so the saved string needs the same
        // number of parts as SaveProgress writes.
        string[] skinsCostParts = skinsCostData.Split(' ');
        for (int i = 0; i < skinsCostParts.Length; i++) {
            skinsCostValues[i] = int.Parse(skinsCostParts[i]);
        }

        string[] assetsCostParts = assetsCostData.Split(' ');
        for (int i = 0; i < assetsCostParts.Length; i++) {
            assetsCostValues[i] = int.Parse(assetsCostParts[i]);
        }

        // The idol always joins the spawn pool. The magnet and invulnerability pickups join only
        // once their upgrade level is above 0.
        SpawningController.Instance.AddIdolToPool();
        if (_iLevelUpgradeOfMagnet > 0) {
            SpawningController.Instance.AddMagnetToSpawnPool();
        }
        if (_iLevelUpgradeOfInvulnerability > 0) {
            SpawningController.Instance.AddInvulnerabilityToSpawnPool();
        }

        // The default of 1 starts the tutorial on a first launch. The stage counter begins at 0.
        if (PlayerPrefs.GetInt("Tutorial", 1) == 1) {
            tutorialObject.SetActive(true);
            tutorialOn = true;
            tutorialStage = 0;
        } else {
            tutorialObject.SetActive(false);
            tutorialOn = false;
        }

        // Each of the three parts is 0 for not owned, 1 for owned, or 2 for owned and active. The
        // default "1 0 0" owns only normal weather, and with no 2 present _iActiveWeather keeps
        // its initial 0.
        string weatherValues = PlayerPrefs.GetString("Weather", "1 0 0");
        string[] weatherParts = weatherValues.Split(' ');
        for (int i = 0; i < 3; i++) {
            if (weatherParts[i].Equals("1")) {
                weatherAvailability[i] = true;
            } else if (weatherParts[i].Equals("2")) {
                weatherAvailability[i] = true;
                _iActiveWeather = i;
            } else {
                weatherAvailability[i] = false;
            }
        }

        // Only the unselected character and its asset bundle are deactivated. The default of 1
        // selects the woman character.
        GameController.CURRENT_PLAYER = PlayerPrefs.GetInt("CurrentCharacter", 1);
        if (GameController.CURRENT_PLAYER == 1) {
            andyCharacter.SetActive(false);
            andyAssetsBundle.SetActive(false);
            print("womanSelected");
            womanSelected.SetActive(true);
            manSelected.SetActive(false);

        } else {
            laraCharacter.SetActive(false);
            laraAssetsBundle.SetActive(false);
            print("manSelected");
            womanSelected.SetActive(false);
            manSelected.SetActive(true);
        }

        Debug.Log("Stuff loaded, changing");
        // Runs after all fields are loaded, because these read _iActiveWeather, the skin and asset
        // indices and the cost arrays.
        ChangeWeather();
        ChangeAndyTexture(_iCurrentAndyTexture);
        ChangeAndyAsset(_iCurrentAndyAsset);

        SetUpgrades();
    }

    /* CHNAGE WEATHER */
    public void ChangeWeather() {
        // Applies lighting, fog, skybox, water colour, scene material tint and rain for the active
        // weather. It also sets the store labels: owned weathers show the select text and a hidden
        // cost, and unowned ones show the buy text and a visible cost.
        switch (_iActiveWeather) {
            //normal
            case 0:
                RenderSettings.ambientIntensity = 1f;
                directionalLight.intensity = 0.95f;
                RenderSettings.fogColor = new Color32(151, 169, 174, 255);
                normalWeatherText.text = LanguageControllerScript.Instance.GetSelect();
                normalWeaterActivated.gameObject.SetActive(true);
                nightWeaterActivated.gameObject.SetActive(false);
                rainyWeaterActivated.gameObject.SetActive(false);
                RenderSettings.skybox = normalWeatherMaterial;
                waterMaterial.color = new Color32(101, 138, 148, 0);
                // The active weather is always owned, so only the other two weathers are checked
                // for their buy or select state.
                if (weatherAvailability[1]) {
                    nightWeatherText.text = LanguageControllerScript.Instance.GetSelect();
                    nightCost.SetActive(false);
                } else {
                    nightWeatherText.text = LanguageControllerScript.Instance.GetBuy();
                    nightCost.SetActive(true);
                }

                if (weatherAvailability[2]) {
                    rainyWeatherText.text = LanguageControllerScript.Instance.GetSelect();
                    rainyCost.SetActive(false);
                } else {
                    rainyWeatherText.text = LanguageControllerScript.Instance.GetBuy();
                    rainyCost.SetActive(true);
                }
                // Tints every material in SpawningController's materialsInScene; night uses a
                // darker tint.
                for (int i = 0; i < SpawningController.Instance.materialsInScene.Length; i++) {
                    SpawningController.Instance.materialsInScene[i].color = new Color32(133, 133, 133, 255);
                }
                RenderSettings.ambientLight = new Color(0.4779412f, 0.4779412f, 0.4779412f, 1);
                rainParticles.SetActive(false);
                break;

            //with night
            case 1:
                nightCost.SetActive(false);
                directionalLight.intensity = 0.4f;
                RenderSettings.ambientIntensity = 0.4f;
                RenderSettings.fogColor = new Color32(15, 29, 43, 255);
                nightWeatherText.text = LanguageControllerScript.Instance.GetSelect();
                normalWeaterActivated.gameObject.SetActive(false);
                nightWeaterActivated.gameObject.SetActive(true);
                rainyWeaterActivated.gameObject.SetActive(false);
                RenderSettings.skybox = nightWeatherMaterial;
                waterMaterial.color = new Color32(1, 5, 6, 0);
                for (int i = 0; i < SpawningController.Instance.materialsInScene.Length; i++) {
                    SpawningController.Instance.materialsInScene[i].color = new Color32(98, 102, 116, 255);
                }
                RenderSettings.ambientLight = new Color(0.2949499f, 0.2949499f, 0.3235294f, 1);
                if (weatherAvailability[2]) {
                    rainyWeatherText.text = LanguageControllerScript.Instance.GetSelect();
                    rainyCost.SetActive(false);
                } else {
                    rainyWeatherText.text = LanguageControllerScript.Instance.GetBuy();
                    rainyCost.SetActive(true);
                }
                normalWeatherText.text = LanguageControllerScript.Instance.GetSelect();
                rainParticles.SetActive(false);

                break;

            //with rain
            case 2:
                RenderSettings.ambientIntensity = 0.7f;
                directionalLight.intensity = 0.8f;
                RenderSettings.fogColor = new Color32(179, 179, 179, 255);
                rainyCost.SetActive(false);
                normalWeaterActivated.gameObject.SetActive(false);
                nightWeaterActivated.gameObject.SetActive(false);
                rainyWeaterActivated.gameObject.SetActive(true);
                RenderSettings.skybox = rainyWeatherMaterial;
                waterMaterial.color = new Color32(51, 104, 129, 0);
                for (int i = 0; i < SpawningController.Instance.materialsInScene.Length; i++) {
                    SpawningController.Instance.materialsInScene[i].color = new Color32(133, 133, 133, 255);
                }
                RenderSettings.ambientLight = new Color(0.4779412f, 0.4779412f, 0.4779412f, 1);
                rainyWeatherText.text = LanguageControllerScript.Instance.GetSelect();
                if (weatherAvailability[1]) {
                    nightWeatherText.text = LanguageControllerScript.Instance.GetSelect();
                    nightCost.SetActive(false);
                } else {
                    nightWeatherText.text = LanguageControllerScript.Instance.GetBuy();
                    nightCost.SetActive(true);
                }
                normalWeatherText.text = LanguageControllerScript.Instance.GetSelect();
                rainParticles.SetActive(true);

                break;
        }
    }

    /// <summary>
    /// Sets CURRENT_PLAYER to 1, swaps which character and asset bundle are active, and moves the
    /// newly shown character to the other one's position so the swap happens in place.
    /// </summary>
    public void SelectWomanCharacter() {
        GameController.CURRENT_PLAYER = 1;
        laraCharacter.SetActive(true);
        laraAssetsBundle.SetActive(true);
        andyCharacter.SetActive(false);
        andyAssetsBundle.SetActive(false);
        print("womanSelected");
        womanSelected.SetActive(true);
        manSelected.SetActive(false);
        playerController.PutPlayerToIdle();
        laraCharacter.transform.position = andyCharacter.transform.position;
    }

    public void SelectManCharater() {
        GameController.CURRENT_PLAYER = 0;
        andyCharacter.SetActive(true);
        laraCharacter.SetActive(false);
        laraAssetsBundle.SetActive(false);
        andyAssetsBundle.SetActive(true);
        print("manSelected");
        womanSelected.SetActive(false);
        manSelected.SetActive(true);
        playerController.PutPlayerToIdle();
        andyCharacter.transform.position = laraCharacter.transform.position;
    }

    /* SELECT NORMAL WEATHER */
    public void SelectNormalWeather() {
        // Selecting the active weather again does nothing. Normal weather needs no ownership
        // check.
        if (_iActiveWeather != 0) {
            _iActiveWeather = 0;
            ChangeWeather();
        }
    }

    /* SELECT NIGHT WEATHER */
    public void SelectNightWeather() {
        // An owned weather is only selected. An unowned one costs 10000 coins and becomes both
        // owned and active; with too few coins the cost text blinks. Ownership is saved by the
        // next SaveProgress. Rainy weather below works the same way.
        if (weatherAvailability[1]) {
            if (_iActiveWeather != 1) {
                _iActiveWeather = 1;
                ChangeWeather();
            }
        } else {
            if (totalCoins >= 10000) {
                weatherAvailability[1] = true;
                totalCoins -= 10000;
                totalCoinsInStore.text = totalCoins + string.Empty;
                totalCoinsInRevive.text = totalCoins + string.Empty;
                _iActiveWeather = 1;
                ChangeWeather();
            } else {
                StartCoroutine(nightCost.GetComponentInChildren<InsufficientScript>().TextBlik());
            }
        }
    }

    /* SELECT RAINY WEATHER */
    public void SelectRainyWeather() {
        if (weatherAvailability[2]) {
            if (_iActiveWeather != 2) {
                _iActiveWeather = 2;
                ChangeWeather();
            }
        } else {
            if (totalCoins >= 10000) {
                weatherAvailability[2] = true;
                totalCoins -= 10000;
                totalCoinsInStore.text = totalCoins + string.Empty;
                totalCoinsInRevive.text = totalCoins + string.Empty;
                _iActiveWeather = 2;
                ChangeWeather();
            } else {
                StartCoroutine(rainyCost.GetComponentInChildren<InsufficientScript>().TextBlik());
            }
        }
    }

    /* UPGRADE IDOL OF THE JUNGLE */
    public void UpgradeIdol() {
        // Charges the cost for the current level, raises the level and the idol value by 50, and
        // redraws the store. Reaching level 5 reports a fully bought power-up to
        // ObjectivesController.
        if (_iLevelUpgradeOfIdol < 5) {
            if (totalCoins >= upgradeCostIdolValues[_iLevelUpgradeOfIdol]) {
                AudioControllerScript.Instance.PlayClickButton();
                totalCoins -= upgradeCostIdolValues[_iLevelUpgradeOfIdol];
                _iLevelUpgradeOfIdol++;
                _iValueOfIdol += 50;
                SetUpgrades();
                if (_iLevelUpgradeOfIdol == 5) {
                    ObjectivesController.Instance.AddBounghtPowerUp(true);
                }

            } else {
                StartCoroutine(idolUpgradeCost.GetComponent<InsufficientScript>().TextBlik());
            }
        }
    }

    /* UPGRADE MAGNET */
    public void UpgradeMagnet() {
        // The level rises only after the branch below, so that branch reads the level before the
        // purchase.
        if (_iLevelUpgradeOfMagnet < 5) {
            if (totalCoins >= upgradeCostMagnetValues[_iLevelUpgradeOfMagnet]) {
                totalCoins -= upgradeCostMagnetValues[_iLevelUpgradeOfMagnet];
                // The first magnet level adds the magnet to the spawn pool. Each level extends the
                // distance by 50 m, as LoadSavedProgress sets it, and the third and fifth raise
                // the coin multiplier.
                if (_iLevelUpgradeOfMagnet == 0) {
                    SpawningController.Instance.AddMagnetToSpawnPool();
                    GameController.DISTANCE_WITH_MAGNET_STARTER = 200;
                } else {
                    GameController.DISTANCE_WITH_MAGNET_STARTER += 50;
                    if (_iLevelUpgradeOfMagnet == 2 || _iLevelUpgradeOfMagnet == 4) {
                        if (_iLevelUpgradeOfMagnet == 2) {
                            currentBonusToCoinValue = 2;
                        } else {
                            currentBonusToCoinValue = 3;
                        }
                    }
                }

                AudioControllerScript.Instance.PlayClickButton();
                _iLevelUpgradeOfMagnet++;
                SetUpgrades();
                if (_iLevelUpgradeOfMagnet == 5) {
                    ObjectivesController.Instance.AddBounghtPowerUp(true);
                }

            } else {
                StartCoroutine(magnetUpgradeCost.GetComponent<InsufficientScript>().TextBlik());
            }
        }
    }

    /* UPGRADE INVULNERABILTY */
    public void UpgradeInvulnerability() {
        if (_iLevelUpgradeOfInvulnerability < 5) {
            if (totalCoins >= upgradeCostInvulnerabilityValues[_iLevelUpgradeOfInvulnerability]) {
                totalCoins -= upgradeCostInvulnerabilityValues[_iLevelUpgradeOfInvulnerability];
                // 100 m plus 50 m a level, as LoadSavedProgress sets it.
                if (_iLevelUpgradeOfInvulnerability == 0) {
                    SpawningController.Instance.AddInvulnerabilityToSpawnPool();
                    GameController.DISTANCE_WITH_INVULNERABILITY_STARTER = 150;
                } else {
                    GameController.DISTANCE_WITH_INVULNERABILITY_STARTER += 50;
                }
                _iLevelUpgradeOfInvulnerability++;
                // Copies the new starting distance into the live value, so the change applies
                // without a reload.
                GameController.DISTANCE_WITH_INVULNERABILITY = GameController.DISTANCE_WITH_INVULNERABILITY_STARTER;
                SetUpgrades();
                if (_iLevelUpgradeOfInvulnerability == 5) {
                    ObjectivesController.Instance.AddBounghtPowerUp(true);
                }
                AudioControllerScript.Instance.PlayClickButton();
            } else {
                StartCoroutine(invulnerabilityUpgradeCost.GetComponent<InsufficientScript>().TextBlik());
            }
        }
    }

    /* UPGRADE COINS */
    public void UpgradeCoins() {
        if (_iLevelUpgradeOfCoins < 5) {
            if (totalCoins >= upgradeCostCoinsValues[_iLevelUpgradeOfCoins]) {
                // Branches on the level before the purchase and sets what the new level unlocks,
                // matching the table in LoadSavedProgress. The final else is reached only from
                // level 4, because the outer check stops at 5.
                if (_iLevelUpgradeOfCoins == 0) {
                    GameController.DISTANCE_FOR_ADDING_DOUBLE = 1500;
                    GameController.CAN_SPAWN_DOUBLE = true;
                } else if (_iLevelUpgradeOfCoins == 1) {
                    GameController.DISTANCE_FOR_ADDING_DOUBLE = 1000;
                    GameController.CAN_SPAWN_DOUBLE = true;
                } else if (_iLevelUpgradeOfCoins == 2) {
                    GameController.DISTANCE_FOR_ADDING_TRIPPLE = 3000;
                    GameController.CAN_SPAWN_TRIPPLE = true;
                } else if (_iLevelUpgradeOfCoins == 3) {
                    GameController.DISTANCE_FOR_ADDING_TRIPPLE = 2500;
                    GameController.CAN_SPAWN_TRIPPLE = true;
                } else {
                    GameController.DISTANCE_FOR_ADDING_TRIPPLE = 2000;
                    GameController.CAN_SPAWN_TRIPPLE = true;
                }
                totalCoins -= upgradeCostCoinsValues[_iLevelUpgradeOfCoins];
                _iLevelUpgradeOfCoins++;
                SetUpgrades();
                if (_iLevelUpgradeOfCoins == 5) {
                    ObjectivesController.Instance.AddBounghtPowerUp(true);
                }
                AudioControllerScript.Instance.PlayClickButton();

            } else {
                StartCoroutine(coinUpgradesUpgradeCost.GetComponent<InsufficientScript>().TextBlik());
            }
        }
    }

    /* SET UPGRADE*/
    public void SetUpgrades() {
        // Fills one bar sprite per owned level and rewrites the cost and description of the next
        // level for each upgrade. At level 5 both texts show the fully upgraded message.
        Debug.Log("Setting upgrades");
        for (int i = 0; i < _iLevelUpgradeOfIdol; i++) {
            IdolUpgradeBar[i].SetSprite(29);
        }
        for (int i = 0; i < _iLevelUpgradeOfMagnet; i++) {
            MagnetUpgradeBar[i].SetSprite(29);
        }
        for (int i = 0; i < _iLevelUpgradeOfInvulnerability; i++) {
            InvulnerabilityUpgradeBar[i].SetSprite(29);
        }
        for (int i = 0; i < _iLevelUpgradeOfCoins; i++) {
            CoinsUpgradeBar[i].SetSprite(29);
        }

        totalCoinsInStore.text = totalCoins + string.Empty;
        totalCoinsInRevive.text = totalCoins + string.Empty;
        if (_iLevelUpgradeOfIdol >= 5) {
            idolUpgradeCost.text = LanguageControllerScript.Instance.GetFullyUpgradedText();
            idolUpgradeText.text = LanguageControllerScript.Instance.GetFullyUpgradedText();
        } else {
            idolUpgradeCost.text = upgradeCostIdolValues[_iLevelUpgradeOfIdol] + string.Empty;
            // Describes the idol's value at the next level. At level 1 that is 50 + 2 × 50 = 150.
            idolUpgradeText.text = LanguageControllerScript.Instance.GetIdolUpgradeText((50 + ((_iLevelUpgradeOfIdol + 1) * 50)));
        }

        if (_iLevelUpgradeOfMagnet >= 5) {
            magnetUpgradeCost.text = LanguageControllerScript.Instance.GetFullyUpgradedText();
            magnetUpgradeText.text = LanguageControllerScript.Instance.GetFullyUpgradedText();
        } else {
            magnetUpgradeCost.text = upgradeCostMagnetValues[_iLevelUpgradeOfMagnet] + string.Empty;
            magnetUpgradeText.text = LanguageControllerScript.Instance.GetMagnetUpgradeText(_iLevelUpgradeOfMagnet);
        }

        if (_iLevelUpgradeOfInvulnerability >= 5) {
            invulnerabilityUpgradeCost.text = LanguageControllerScript.Instance.GetFullyUpgradedText();
            invulnerabilityUpgradeText.text = LanguageControllerScript.Instance.GetFullyUpgradedText();
        } else {
            invulnerabilityUpgradeCost.text = upgradeCostInvulnerabilityValues[_iLevelUpgradeOfInvulnerability] + string.Empty;
            invulnerabilityUpgradeText.text = LanguageControllerScript.Instance.GetInvulnerabilityUpgradeText(_iLevelUpgradeOfInvulnerability, GameController.DISTANCE_WITH_INVULNERABILITY_STARTER);
        }

        if (_iLevelUpgradeOfCoins >= 5) {
            coinUpgradesUpgradeCost.text = LanguageControllerScript.Instance.GetFullyUpgradedText();
            coinUpgradesUpgradeText.text = LanguageControllerScript.Instance.GetFullyUpgradedText();
        } else {
            coinUpgradesUpgradeCost.text = upgradeCostCoinsValues[_iLevelUpgradeOfCoins] + string.Empty;
            // At levels 0 and 1 the next step concerns doubles, so the double distance is passed;
            // from level 2 the triple distance is passed.
            if (_iLevelUpgradeOfCoins <= 1) {
                coinUpgradesUpgradeText.text = LanguageControllerScript.Instance.GetCoinsUpgradeText(_iLevelUpgradeOfCoins, GameController.DISTANCE_FOR_ADDING_DOUBLE);
            } else {
                coinUpgradesUpgradeText.text = LanguageControllerScript.Instance.GetCoinsUpgradeText(_iLevelUpgradeOfCoins, GameController.DISTANCE_FOR_ADDING_TRIPPLE);
            }
        }
        Debug.Log("Upgrades set");
    }

    /* WHEN APPLICATION NOT FOCUSED UNITY REMOTE */
    void OnApplicationFocus(bool focus) {
        // Saves when the application loses focus, but only after progress has been loaded.
        if (focus == false && _bProgressLoaded == true) {
            SaveProgress();
        }
    }

    /* WHEN APPLICATION QUITS */
    void OnApplicationQuit() {
        SaveProgress();
    }

    /* SAVE PROGRESS */
    public void SaveProgress() {
        // Writes every persisted value and then calls PlayerPrefs.Save so the data reaches storage
        // at once. ObjectivesController saves its own state from here as well.
        print("save progress");
        PlayerPrefs.SetInt("AndyTexture", _iCurrentAndyTexture);
        PlayerPrefs.SetInt("AndyAsset", _iCurrentAndyAsset);
        PlayerPrefs.SetInt("IdolUpgrade", _iLevelUpgradeOfIdol);
        PlayerPrefs.SetInt("MagnetUpgrade", _iLevelUpgradeOfMagnet);
        PlayerPrefs.SetInt("InvulnerabilityUpgrade", _iLevelUpgradeOfInvulnerability);
        PlayerPrefs.SetInt("CoinsUpgrade", _iLevelUpgradeOfCoins);

        PlayerPrefs.SetFloat("DistanceLifetime", distanceRunLifetime);
        PlayerPrefs.SetInt("CoinsLifetime", coinsCollectedLifetime);

        PlayerPrefs.SetInt("MostCoins", _iLifetimeMostCoins);
        PlayerPrefs.SetFloat("BestDistance", _fLifetimeBestDistance);
        PlayerPrefs.SetFloat("BestScore", _fLifetimeBestScore);

        PlayerPrefs.SetInt("TotalCoins", totalCoins);
        PlayerPrefs.SetInt("CurrentCharacter", GameController.CURRENT_PLAYER);

        ObjectivesController.Instance.SaveObjectives();

        //save weather
        string weatherValues = string.Empty;
        // Encodes each weather as 0, 1 or 2, the format LoadSavedProgress parses. Owned normal
        // weather, active night and unowned rain give "1 2 0".
        if (weatherAvailability[0]) {
            if (_iActiveWeather == 0) {
                weatherValues += 2;
            } else {
                weatherValues += 1;
            }
        } else {
            weatherValues += 0;
        }

        if (weatherAvailability[1]) {
            if (_iActiveWeather == 1) {
                weatherValues += " " + 2;
            } else {
                weatherValues += " " + 1;
            }
        } else {
            weatherValues += " " + 0;
        }

        if (weatherAvailability[2]) {
            if (_iActiveWeather == 2) {
                weatherValues += " " + 2;
            } else {
                weatherValues += " " + 1;
            }
        } else {
            weatherValues += " " + 0;
        }
        PlayerPrefs.SetString("Weather", weatherValues);

        if (GameController.HEADSTART_AVAILABLE) {
            PlayerPrefs.SetInt("HeadStartAvailable", 1);
        } else {
            PlayerPrefs.SetInt("HeadStartAvailable", 0);
        }
        // Resurrection ownership is read back from whether the bought icon is active, which
        // BuyRessurection, UseRessurection and LoadSavedProgress keep in step.
        PlayerPrefs.SetInt("RessurectionAvailable", ressurecionBoughtIcon.activeSelf ? 1 : 0);

        // Rebuilds the space-separated cost strings with 0 for owned items, so a skin cost array
        // of { 0, 0, 15000, 25000, 50000 } saves as "0 0 15000 25000 50000".
        string skinsCostData = skinsCostValues[0] + string.Empty;
        for (int i = 1; i < skinsCostValues.Length; i++) {
            skinsCostData = skinsCostData + " " + skinsCostValues[i];
        }

        string assetsCostData = assetsCostValues[0] + string.Empty;
        for (int i = 1; i < assetsCostValues.Length; i++) {
            assetsCostData = assetsCostData + " " + assetsCostValues[i];
        }

        if (tutorialOn) {
            PlayerPrefs.SetInt("Tutorial", 1);
        } else {
            PlayerPrefs.SetInt("Tutorial", 0);
        }

        PlayerPrefs.SetString("SkinsCost", skinsCostData);
        PlayerPrefs.SetString("AssetsCost", assetsCostData);

        // Stores the current day of the year under LastRatedDay on every save.
        PlayerPrefs.SetInt("LastRatedDay", System.DateTime.Now.DayOfYear);

        PlayerPrefs.Save();
    }

    /* USE SPECIAL ABILITIES */
    public void UseSpecialAbility() {
        // Counts the use, then acts on GameController.PLAYER_ABILITY, which ChangeAndyTexture set
        // from the equipped skin. Each ability passes a different value to CoinBarController's
        // DecreaseCoinBar, and the idol instead empties the bar toward the idol icon and resets
        // it.
        ObjectivesController.Instance.AddValue(ObjectiveType.USE_ABILITY, 1);
        ObjectivesController.Instance.abilitiesUsed++;
        print("a current abilitka je jaka " + _currentAbility);
        switch (GameController.PLAYER_ABILITY) {
            case PlayerAbility.Idol:
                CoinBarController.Instance.EmptyCoinBar(idolInUI.transform.position);
                CoinBarController.Instance.ResetBar();
                break;

            case PlayerAbility.Magnet:
                playerController.ActivateMagnet(false);
                GameController.PLAYER_ABILITY_ACTIVE = true;
                CoinBarController.Instance.DecreaseCoinBar(1);
                AudioControllerScript.Instance.PlayMagnetActive();
                break;

            case PlayerAbility.Invulnerability:
                GameController.PLAYER_ABILITY_ACTIVE = true;
                playerController.playerAnimator.SetTrigger("sprint");
                playerController.playerAnimator.SetBool("InvulnerabilityOn", true);
                playerController.ActivateInvulnerability(0f);
                CoinBarController.Instance.DecreaseCoinBar(2);
                AudioControllerScript.Instance.PlayInvulnerabilityActive();
                break;

            case PlayerAbility.Immortality:
                GameController.PLAYER_ABILITY_ACTIVE = true;
                CoinBarController.Instance.DecreaseCoinBar(3);
                break;

            case PlayerAbility.CoinUpgrade:
                GameController.PLAYER_ABILITY_ACTIVE = true;
                CoinBarController.Instance.DecreaseCoinBar(4);
                break;
        }
    }

    /* BEST SCORE OR DISTANCE */
    public void BestScore(string nameofAchievement, string textInside) {
        // Reuses the DistanceIn trigger with the achievement name and body texts instead of
        // distanceInDistanceBar.
        _uiAnimator.SetTrigger("DistanceIn");
        achievementName.text = nameofAchievement;
        achievementTextInside.text = textInside;
    }

    /* ACHEIVEMENT COMPLETED */
    public void AchievementCompletedIn(string nameofAchievement, string textInside) {
        // Shows the achievement banner and adds one to multiplier.
        _uiAnimator.SetTrigger("AchievementIn");
        achievementName.text = nameofAchievement;
        achievementTextInside.text = textInside;
        multiplier ++;
    }

    /* USE RESSURECTION */
    public void UseRessurection() {
        // Consumes the owned resurrection. The shop buy button becomes white and clickable again,
        // and the next save stores 0, because it reads the bought icon.
        ressurectionIconInGame.gameObject.SetActive(false);
        ressurecionBoughtIcon.gameObject.SetActive(false);
        resurrectionCost.gameObject.SetActive(true);
        ressurectionButton.GetComponentInChildren<tk2dSlicedSprite>().color = new Color(1f, 1f, 1f, 1f);
        ressurectionButton.GetComponent<BoxCollider>().enabled = true;
    }

    /* USE HEADSTART*/
    public void UseHeadStart() {
        // Consumes the head start, re-enables its buy button, and counts the use for objectives
        // and stats.
        GameController.HEADSTART_AVAILABLE = false;
        headstartBoughtIcon.gameObject.SetActive(false);
        headStartCost.gameObject.SetActive(true);
        headstartButton.GetComponentInChildren<tk2dSlicedSprite>().color = new Color(1f, 1f, 1f, 1f);
        headstartButton.GetComponent<BoxCollider>().enabled = true;
        ObjectivesController.Instance.AddValue(ObjectiveType.USE_HEADSTART, 1);
        ObjectivesController.Instance.headStartUse++;
    }

    /// <summary>
    /// The multiplier for coin pickups while the magnet or the invulnerability ability is active.
    /// LoadSavedProgress and UpgradeMagnet set it from the magnet level.
    /// </summary>
    public int currentBonusToCoinValue;

    /* ADD COIN */
    public void AddCoinBronze() {
        // Bronze coins are worth 1, or currentBonusToCoinValue while the bonus holds. The same
        // amount is credited to the COLLECT_COIN objective.
        if (PlayerController.MAGNET_ON || (GameController.PLAYER_ABILITY_ACTIVE && GameController.PLAYER_ABILITY == PlayerAbility.Invulnerability)) {
            coinsCollected += currentBonusToCoinValue;
        } else {
            coinsCollected++;
        }
        coinsInGame.text = coinsCollected.ToString();
        if (coinsCollected.ToString().Length > 2) {
            _iCoinsLengthDif = coinsCollected.ToString().Length - 2;
            coinsInGameBar.dimensions = new Vector2(_fStarterDimensionSizeOfCoinsInGame + (50 * _iCoinsLengthDif), 210);
        }

        if (PlayerController.MAGNET_ON || GameController.PLAYER_ABILITY_ACTIVE && GameController.PLAYER_ABILITY == PlayerAbility.Invulnerability) {
            ObjectivesController.Instance.AddValue(ObjectiveType.COLLECT_COIN, currentBonusToCoinValue);
        } else {
            ObjectivesController.Instance.AddValue(ObjectiveType.COLLECT_COIN, 1);
        }
    }

    public void AddCoinSilver() {
        // Silver coins are worth 2, times the bonus while it holds, so a bonus of 3 gives 6.
        // Silver pickups also count toward their own objective.
        if (PlayerController.MAGNET_ON || (GameController.PLAYER_ABILITY_ACTIVE && GameController.PLAYER_ABILITY == PlayerAbility.Invulnerability)) {
            coinsCollected += (2 * currentBonusToCoinValue);
        } else {
            coinsCollected += 2;
        }

        coinsInGame.text = coinsCollected.ToString();
        if (coinsCollected.ToString().Length > 2) {
            _iCoinsLengthDif = coinsCollected.ToString().Length - 2;
            coinsInGameBar.dimensions = new Vector2(_fStarterDimensionSizeOfCoinsInGame + (50 * _iCoinsLengthDif), 210);
        }

        if (PlayerController.MAGNET_ON || GameController.PLAYER_ABILITY_ACTIVE && GameController.PLAYER_ABILITY == PlayerAbility.Invulnerability) {
            ObjectivesController.Instance.AddValue(ObjectiveType.COLLECT_COIN, 2 * currentBonusToCoinValue);
        } else {
            ObjectivesController.Instance.AddValue(ObjectiveType.COLLECT_COIN, 2);
        }
        ObjectivesController.Instance.AddValue(ObjectiveType.COLLECT_SILVER_COIN, 1);
    }

    public void AddCoinGold() {
        if (PlayerController.MAGNET_ON || (GameController.PLAYER_ABILITY_ACTIVE && GameController.PLAYER_ABILITY == PlayerAbility.Invulnerability)) {
            coinsCollected += (3 * currentBonusToCoinValue);
        } else {
            coinsCollected += 3;
        }
        coinsInGame.text = coinsCollected.ToString();
        if (coinsCollected.ToString().Length > 2) {
            _iCoinsLengthDif = coinsCollected.ToString().Length - 2;
            coinsInGameBar.dimensions = new Vector2(_fStarterDimensionSizeOfCoinsInGame + (50 * _iCoinsLengthDif), 210);
        }

        if (PlayerController.MAGNET_ON || GameController.PLAYER_ABILITY_ACTIVE && GameController.PLAYER_ABILITY == PlayerAbility.Invulnerability) {
            ObjectivesController.Instance.AddValue(ObjectiveType.COLLECT_COIN, 3 * currentBonusToCoinValue);
        } else {
            ObjectivesController.Instance.AddValue(ObjectiveType.COLLECT_COIN, 3);
        }
        ObjectivesController.Instance.AddValue(ObjectiveType.COLLECT_GOLDEN_COIN, 1);
    }

    /* ADD IDOL */
    public void AddIdol() {
        // The idol adds _iValueOfIdol coins with no magnet bonus, and the same number goes to the
        // coin objective.
        idolParticles[0].Play();
        coinsCollected += _iValueOfIdol;
        coinsInGame.text = coinsCollected.ToString();
        if (coinsCollected.ToString().Length > 2) {
            _iCoinsLengthDif = coinsCollected.ToString().Length - 2;
            coinsInGameBar.dimensions = new Vector2(_fStarterDimensionSizeOfCoinsInGame + (50 * _iCoinsLengthDif), 210);
        }
        ObjectivesController.Instance.AddValue(ObjectiveType.COLLECT_COIN, _iValueOfIdol);
    }

    /// <summary>
    /// Shows either the ad option or the coin option, never both, with the current bank.
    /// </summary>
    public void OpenSkipWindow(bool ad) {
        skipWindow.SetActive(true);
        coinCountInSkip.text = totalCoins.ToString();
        if (ad) {
            skipForAd.SetActive(true);
            skipForCoin.SetActive(false);
        } else {
            skipForAd.SetActive(false);
            skipForCoin.SetActive(true);
        }
    }

    public void CloseSkipWindow() {
        skipWindow.SetActive(false);
    }

    /// <summary>
    /// Charges 5000 coins only if affordable. With too few coins nothing happens and the objective
    /// stays.
    /// </summary>
    public void SkipObjective() {
        if (totalCoins >= 5000) {
            totalCoins -= 5000;
            ObjectivesController.Instance.UpdateObjectivesAfterSkip();
        }
    }

    int _iHeadStartCost = 5000;
    int _iRessurectionCost = 1500;

    /// <summary>
    /// Costs 5000 coins. It sets GameController.HEADSTART_AVAILABLE and greys and locks the button
    /// until UseHeadStart frees it again.
    /// </summary>
    public void BuyHeadstart() {
        if (totalCoins >= _iHeadStartCost) {
            totalCoins -= _iHeadStartCost;
            GameController.HEADSTART_AVAILABLE = true;
            headstartBoughtIcon.gameObject.SetActive(true);
            headStartCost.gameObject.SetActive(false);
            headstartButton.GetComponentInChildren<tk2dSlicedSprite>().color = new Color(0.8f, 0.8f, 0.8f, 1f);
            headstartButton.GetComponent<BoxCollider>().enabled = false;
            totalCoinsInStore.text = totalCoins + string.Empty;
            totalCoinsInRevive.text = totalCoins + string.Empty;
            AudioControllerScript.Instance.PlayClickButton();
        } else {
            StartCoroutine(headStartCost.GetComponent<InsufficientScript>().TextBlik());
        }
    }

    /// <summary>
    /// Costs 1500 coins. It shows the in-game and bought icons and locks the buy button until
    /// UseRessurection.
    /// </summary>
    public void BuyRessurection() {
        if (totalCoins >= _iRessurectionCost) {
            ressurectionIconInGame.gameObject.SetActive(true);
            totalCoins -= _iRessurectionCost;
            ressurecionBoughtIcon.gameObject.SetActive(true);
            resurrectionCost.gameObject.SetActive(false);
            ressurectionButton.GetComponentInChildren<tk2dSlicedSprite>().color = new Color(0.8f, 0.8f, 0.8f, 1f);
            ressurectionButton.GetComponent<BoxCollider>().enabled = false;
            totalCoinsInStore.text = totalCoins + string.Empty;
            totalCoinsInRevive.text = totalCoins + string.Empty;
            AudioControllerScript.Instance.PlayClickButton();
        } else {
            StartCoroutine(resurrectionCost.GetComponent<InsufficientScript>().TextBlik());
        }
    }

    /* BUY IN STORE */
    public void BuySkin() {
        // Buys the skin being previewed, not the equipped one. Its cost drops to 0, marking it
        // owned, and it becomes the equipped texture.
        if (totalCoins >= skinsCostValues[_iAndySkinInPreview]) {
            totalCoins -= skinsCostValues[_iAndySkinInPreview];
            skinsCostValues[_iAndySkinInPreview] = 0;
            _iCurrentAndyTexture = _iAndySkinInPreview;
            ObjectivesController.Instance.AddBoughtOutfits(true);
            skinsBar.SetActive(false);
            totalCoinsInStore.text = totalCoins + string.Empty;
            totalCoinsInRevive.text = totalCoins + string.Empty;
            AudioControllerScript.Instance.PlayClickButton();
            AudioControllerScript.Instance.PLayChangeOutfit();
        } else {
            StartCoroutine(skinCost.GetComponent<InsufficientScript>().TextBlik());
        }
    }

    /// <summary>
    /// Buys the previewed asset, marks it owned with cost 0 and equips it.
    /// </summary>
    public void BuyAsset() {
        if (totalCoins >= assetsCostValues[_iAndyAssetInPreview]) {
            totalCoins -= assetsCostValues[_iAndyAssetInPreview];
            assetsCostValues[_iAndyAssetInPreview] = 0;
            _iCurrentAndyAsset = _iAndyAssetInPreview;
            assetsBar.SetActive(false);
            totalCoinsInStore.text = totalCoins + string.Empty;
            totalCoinsInRevive.text = totalCoins + string.Empty;
            AudioControllerScript.Instance.PlayClickButton();
            AudioControllerScript.Instance.PLayChangeOutfit();
        } else {
            StartCoroutine(assetCost.GetComponent<InsufficientScript>().TextBlik());
        }
    }

    /// <summary>
    /// Steps the preview one skin forward and stops at the last texture. Only an owned skin, with
    /// cost 0, also becomes equipped; unowned ones are previewed until StoreOff restores the
    /// equipped skin.
    /// </summary>
    public void NextSkin() {
        _iAndySkinInPreview++;
        if (_iAndySkinInPreview >= andyTextures.Length) {
            _iAndySkinInPreview = andyTextures.Length - 1;
        }
        andyMaterial.mainTexture = andyTextures[_iAndySkinInPreview];
        laraMaterial.mainTexture = laraTextures[_iAndySkinInPreview];
        AudioControllerScript.Instance.PlayClickButton();
        ChangeAndyTexture(_iAndySkinInPreview);
        if (skinsCostValues[_iAndySkinInPreview] == 0) {
            _iCurrentAndyTexture = _iAndySkinInPreview;
        }
        skinsScroll.SetTargetPosition(_iAndySkinInPreview);

    }

    /// <summary>
    /// The backward counterpart of NextSkin, clamped at index 0, which is always free.
    /// </summary>
    public void PreviousSkin() {
        _iAndySkinInPreview--;
        if (_iAndySkinInPreview <= 0) {
            _iAndySkinInPreview = 0;
        }
        andyMaterial.mainTexture = andyTextures[_iAndySkinInPreview];
        laraMaterial.mainTexture = laraTextures[_iAndySkinInPreview];
        AudioControllerScript.Instance.PlayClickButton();
        ChangeAndyTexture(_iAndySkinInPreview);
        if (skinsCostValues[_iAndySkinInPreview] == 0) {
            _iCurrentAndyTexture = _iAndySkinInPreview;
        }
        skinsScroll.SetTargetPosition(_iAndySkinInPreview);
    }

    /// <summary>
    /// Steps the asset preview forward and clamps it at andyAssets.Length. It shows only that asset
    /// on both characters and highlights its icon. Owned assets are equipped at once; unowned ones
    /// show the buy bar with their cost.
    /// </summary>
    public void NextAsset() {
        _iAndyAssetInPreview++;
        if (_iAndyAssetInPreview > andyAssets.Length) {
            _iAndyAssetInPreview = andyAssets.Length;
        }
        for (int i = 0; i < andyAssets.Length; i++) {
            andyAssets[i].SetActive(false);
            laraAssets[i].SetActive(false);
        }
        andyAssets[_iAndyAssetInPreview - 1].SetActive(true);
        laraAssets[_iAndyAssetInPreview - 1].SetActive(true);

        AudioControllerScript.Instance.PlayClickButton();
        for (int i = 0; i < _IconsInAssetsScrollBar.Length; i++) {
            if (i == (_iAndyAssetInPreview)) {
                _IconsInAssetsScrollBar[i].color = new Color(1f, 1f, 1f, 1f);
                _IconsInAssetsScrollBar[i].transform.localScale = new Vector3(1.2f, 1.2f, 1);
            } else {
                _IconsInAssetsScrollBar[i].color = new Color(0.5f, 0.5f, 0.5f, 1f);
                _IconsInAssetsScrollBar[i].transform.localScale = new Vector3(1f, 1f, 1);
            }
        }

        if (assetsCostValues[_iAndyAssetInPreview] == 0) {
            _iCurrentAndyAsset = _iAndyAssetInPreview;
        }
        if (assetsCostValues[_iAndyAssetInPreview] != 0) {
            assetsBar.SetActive(true);
            assetCost.text = assetsCostValues[_iAndyAssetInPreview] + string.Empty;
        } else {
            assetsBar.SetActive(false);
        }
        assetBonus.text = LanguageControllerScript.Instance.GetCurrentAssetsUpgrade(_iAndyAssetInPreview);
        assetsScroll.SetTargetPosition(_iAndyAssetInPreview);
    }

    /// <summary>
    /// Stepping back to 0 hides every asset, which is the no-asset choice. Index 0 costs 0, so it
    /// is equipped at once.
    /// </summary>
    public void PreviousAsset() {
        _iAndyAssetInPreview--;
        if (_iAndyAssetInPreview < 0) {
            _iAndyAssetInPreview = 0;
        }
        for (int i = 0; i < andyAssets.Length; i++) {
            andyAssets[i].SetActive(false);
            laraAssets[i].SetActive(false);
        }
        if (_iAndyAssetInPreview != 0) {
            andyAssets[_iAndyAssetInPreview - 1].SetActive(true);
            laraAssets[_iAndyAssetInPreview - 1].SetActive(true);
        }

        for (int i = 0; i < _IconsInAssetsScrollBar.Length; i++) {
            if (i == (_iAndyAssetInPreview)) {
                _IconsInAssetsScrollBar[i].color = new Color(1f, 1f, 1f, 1f);
                _IconsInAssetsScrollBar[i].transform.localScale = new Vector3(1.2f, 1.2f, 1);
            } else {
                _IconsInAssetsScrollBar[i].color = new Color(0.5f, 0.5f, 0.5f, 1f);
                _IconsInAssetsScrollBar[i].transform.localScale = new Vector3(1f, 1f, 1);
            }
        }

        if (assetsCostValues[_iAndyAssetInPreview] == 0) {
            _iCurrentAndyAsset = _iAndyAssetInPreview;
        }
        if (assetsCostValues[_iAndyAssetInPreview] != 0) {
            assetsBar.SetActive(true);
            assetCost.text = assetsCostValues[_iAndyAssetInPreview] + string.Empty;
        } else {
            assetsBar.SetActive(false);
        }
        assetBonus.text = LanguageControllerScript.Instance.GetCurrentAssetsUpgrade(_iAndyAssetInPreview);
        assetsScroll.SetTargetPosition(_iAndyAssetInPreview);
        AudioControllerScript.Instance.PlayClickButton();
    }

    tk2dSprite[] _IconsInSkinsScrollBar;
    tk2dSprite[] _IconsInAssetsScrollBar;

    /* CHANGE ANDY TEXTURE */
    public void ChangeAndyTexture(int texture) {
        // Updates the scroll, bonus text and buy bar for the given skin, switches the visible
        // ability icon, sets GameController.PLAYER_ABILITY, and applies the texture to both
        // characters. It runs for previews too, so the ability follows the skin on screen.
        skinsScroll.SetTargetPosition(texture);
        skinBonus.text = LanguageControllerScript.Instance.GetCurrentSkinsUpgrade(texture);
        if (skinsCostValues[texture] != 0) {
            skinsBar.SetActive(true);
            skinCost.text = skinsCostValues[texture] + string.Empty;
        } else {
            skinsBar.SetActive(false);
        }

        // Skin 0 gives the idol, 1 coin upgrade, 2 magnet, 3 invulnerability and 4 immortality.
        // Any other index leaves the ability and icons as they were.
        switch (texture) {
            case 0:
                idolInUI.SetActive(true);
                coinUpgradeInUI.SetActive(false);
                immortalityInUI.SetActive(false);
                invulnerabilityInUI.SetActive(false);
                magnetInUI.SetActive(false);
                currentActivePowerUp = idolInUI.GetComponent<PowerUpsRotation>();
                GameController.PLAYER_ABILITY = PlayerAbility.Idol;
                break;
            case 2:
                magnetInUI.SetActive(true);
                idolInUI.SetActive(false);
                coinUpgradeInUI.SetActive(false);
                immortalityInUI.SetActive(false);
                invulnerabilityInUI.SetActive(false);
                currentActivePowerUp = magnetInUI.GetComponent<PowerUpsRotation>();
                GameController.PLAYER_ABILITY = PlayerAbility.Magnet;
                break;
            case 1:
                coinUpgradeInUI.SetActive(true);
                idolInUI.SetActive(false);
                magnetInUI.SetActive(false);
                immortalityInUI.SetActive(false);
                invulnerabilityInUI.SetActive(false);
                currentActivePowerUp = coinUpgradeInUI.GetComponent<PowerUpsRotation>();
                GameController.PLAYER_ABILITY = PlayerAbility.CoinUpgrade;
                break;
            case 4:
                immortalityInUI.SetActive(true);
                idolInUI.SetActive(false);
                magnetInUI.SetActive(false);
                coinUpgradeInUI.SetActive(false);
                invulnerabilityInUI.SetActive(false);
                currentActivePowerUp = immortalityInUI.GetComponent<PowerUpsRotation>();
                GameController.PLAYER_ABILITY = PlayerAbility.Immortality;
                break;
            case 3:
                invulnerabilityInUI.SetActive(true);
                idolInUI.SetActive(false);
                magnetInUI.SetActive(false);
                coinUpgradeInUI.SetActive(false);
                immortalityInUI.SetActive(false);
                currentActivePowerUp = invulnerabilityInUI.GetComponent<PowerUpsRotation>();
                GameController.PLAYER_ABILITY = PlayerAbility.Invulnerability;
                break;
        }
        laraMaterial.mainTexture = laraTextures[texture];
        andyMaterial.mainTexture = andyTextures[texture];
        for (int i = 0; i < _IconsInSkinsScrollBar.Length; i++) {
            if (i == texture) {
                _IconsInSkinsScrollBar[i].color = new Color(1f, 1f, 1f, 1f);
                _IconsInSkinsScrollBar[i].transform.localScale = new Vector3(1.2f, 1.2f, 1);
            } else {
                _IconsInSkinsScrollBar[i].color = new Color(0.5f, 0.5f, 0.5f, 1f);
                _IconsInSkinsScrollBar[i].transform.localScale = new Vector3(1f, 1f, 1);
            }
        }
    }

    /* CHANGE ANDY MODEL IN STORE */
    public void ChangeAndyAsset(int asset) {
        // Shows the buy bar only for unowned assets, hides every asset object, and then enables
        // the pair at asset - 1. Asset 0 leaves both characters bare.
        assetsScroll.SetTargetPosition(asset);
        assetBonus.text = LanguageControllerScript.Instance.GetCurrentAssetsUpgrade(asset);
        if (assetsCostValues[asset] != 0) {
            assetsBar.SetActive(true);
            assetCost.text = assetsCostValues[asset] + string.Empty;
        } else {
            assetsBar.SetActive(false);
        }
        for (int i = 0; i < andyAssets.Length; i++) {
            andyAssets[i].SetActive(false);
            laraAssets[i].SetActive(false);
        }
        if (asset > 0) {
            andyAssets[asset - 1].SetActive(true);
            laraAssets[asset - 1].SetActive(true);
        }

        for (int i = 0; i < _IconsInAssetsScrollBar.Length; i++) {
            if (i == asset) {
                _IconsInAssetsScrollBar[i].color = new Color(1f, 1f, 1f, 1f);
                _IconsInAssetsScrollBar[i].transform.localScale = new Vector3(1.2f, 1.2f, 1);
            } else {
                _IconsInAssetsScrollBar[i].color = new Color(0.5f, 0.5f, 0.5f, 1f);
                _IconsInAssetsScrollBar[i].transform.localScale = new Vector3(1f, 1f, 1);
            }
        }
    }

    /// <summary>
    /// _turn keeps the argument, and the coroutine receives it as well.
    /// </summary>
    public void ReviveScreenIn(bool turn) {
        _turn = turn;
        StartCoroutine(ReviveCoroutine(turn));
    }

    bool _turn;

    /// <summary>
    /// Brings in the objectives panel, waits one second of scaled time, then shows the revive
    /// window at index 11 so Escape declines it.
    /// </summary>
    IEnumerator ReviveCoroutine(bool turn) {
        ObjectivesController.Instance.objectivesAnimator.SetTrigger("In");
        yield return new WaitForSeconds(1);
        reviveScreen.SetActive(true);
        _iIndexOfScreen = 11;
        totalCoinsInRevive.text = totalCoins + string.Empty;
        // The price grows with each revive: 1000 times GameController.REVIVE_COUNT, so a count of
        // 2 asks 2000 coins.
        reviveCostText.text = (1000 * GameController.REVIVE_COUNT).ToString();
        reviveText.text = LanguageControllerScript.Instance.GetRevive();
    }

    /// <summary>
    /// Declining the revive leads directly to the results flow through ScoreMenuIn.
    /// </summary>
    public void ReviveScreenOff() {
        _iIndexOfScreen = 0;
        reviveScreen.SetActive(false);
        ScoreMenuIn();
    }

    /// <summary>
    /// Charges the current revive price, revives the player and raises REVIVE_COUNT so the next
    /// revive costs 1000 more. It then replaces any running countdown with CountDownRevive. With
    /// too few coins the bank text blinks instead.
    /// </summary>
    public void RevivePlayerCoins() {
        if (totalCoins >= 1000 * GameController.REVIVE_COUNT) {
            totalCoins -= 1000 * GameController.REVIVE_COUNT;
            totalCoinsInStore.text = totalCoins.ToString();
            totalCoinsInRevive.text = totalCoins.ToString();
            reviveScreen.SetActive(false);
            playerController.RevivePLayer();
            GameController.REVIVE_COUNT++;
            _bCanPause = true;
            _iCountDownToStart = 3;
            canCallRevive = false;
            countDownAfterResuming.gameObject.SetActive(true);
            if (_coroutineTimer != null) {
                print(_coroutineTimer);
                StopCoroutine(_coroutineTimer);
            }
            _coroutineTimer = CountDownRevive();
            StartCoroutine(_coroutineTimer);
        } else {
            totalCoinsInRevive.GetComponent<InsufficientScript>().StartBlinking();
        }

    }
}
