/*
 * Localizes the game's UI text from a TextConfigData asset whose allTexts rows hold one string per
 * language. Awake registers the singleton, loads the asset and picks a language index from the
 * saved PlayerPrefs name or, failing that, the device language. Start then writes text into every
 * referenced TextMeshPro and sets the flag sprite. NextLanguage and PreviousLanguage cycle the
 * index and repaint, and OnApplicationQuit saves the index back as a language name. The Get
 * methods let other scripts fetch single strings in the current language, and every lookup reads
 * allTexts[row].texts[_iLanguageIndex], so the index must be set before any of them runs.
 */
using UnityEngine;
using System;
using TMPro;

public class LanguageControllerScript : MonoBehaviour
{
	public TextMeshPro Tutorial;
	
	/// <summary>
	/// Set in Awake and read through Instance; a later Awake on another copy of this script
	/// replaces it.
	/// </summary>
	private static LanguageControllerScript _instance;
	
//	ingame ones
	public TextMeshPro[] storeReference;
	public TextMeshPro[] upgradeReferences;
	public TextMeshPro[] buyReference;
	public TextMeshPro resurectionReference;
	public TextMeshPro headstartReference;
	public TextMeshPro optionsReference;//settings
	public TextMeshPro musicReference;
	public TextMeshPro soundReference;
	public TextMeshPro tutorialReference;
	public TextMeshPro onReference;
	public TextMeshPro offReference;
	
	public TextMeshPro[] scoreReference;
	public TextMeshPro[] distanceReference;
	public TextMeshPro[] coinsReference;
	public TextMeshPro[] multiplierReference;
	public TextMeshPro pausedReference;
	public TextMeshPro[] objectiveReference;
	
	public TextMeshPro statisticsReference;
	public TextMeshPro totalGames;
	public TextMeshPro lifetimeReference;
	public TextMeshPro inGameReference;	
	
	public TextMeshPro instructionsReference;
	public TextMeshPro instructionsTextReference;
	public TextMeshPro aboutReference;
	public TextMeshPro aboutTextReference;
	
	public TextMeshPro bestScoreInScoreReference;
	public TextMeshPro bestDistanceInScoreReference;
	
	public TextMeshPro areYouSure;
	public TextMeshPro quit;
	
	public TextMeshPro abilitiesUsed;
	public TextMeshPro headstartsUsed;
	public TextMeshPro ressurectionUsed;
	
	public TextMeshPro[] menuResult;
	public TextMeshPro[] retryResult;
	
	public TextMeshPro resumePause;

	public TextMeshPro[] skipButtonTexts;
	public TextMeshPro skipTextHeadline;
	public TextMeshPro skipTextInside;

	[HeaderAttribute("LanguageIcon")]
	public tk2dSprite languageIcon;

	[HideInInspector]
	public string[] CURRENT_NAMES;


	/// <summary>
	/// Row ids into _textData.allTexts. They are public and serialized, so values set on the scene
	/// object override these initializers. The numbers are not in order (SwipeRight is 180 and
	/// iAbout is 139), so look an id up by name rather than by position.
	/// </summary>
	public int Welcome = 1;
	public int Nice = 2;
	public int PrepareToJumpOverObstacle = 3;
	public int Great = 4;
	public int PrepareToSlideUnderObstacle = 5;
	public int Excellent = 6;
	public int OneLastThing = 7;
	public int Good = 8;
	public int NeverMind = 9;
	public int WellDone = 10;
	public int SwipeRight = 180;
	public int HeadStart = 11;
	public int Revive = 12;
	public int SilverCoinsStart = 13;
	public int GoldenCoinStart = 14;
	public int UnlockCoinMagnet = 15;
	public int IncreaseMagnetDuration = 16;
	public int CoinMagnetDoubles = 17;
	public int CoinMagnetTriples = 18;
	public int UnlockInvulnerability = 19;
	public int IncreaseInvulnerabilityDuration = 20;
	public int IncreaseIdolValue = 21;
	public int BonusIdol = 22;
	public int BonusMagnet = 23;
	public int BonusInvulnerability = 24;
	public int BonusRevive = 25;
	public int AllCoinsGolden = 26;
	public int ScoreBonus = 27;
	public int CoinBonus = 28;
	public int iHigherLuck = 29;
	public int i5ScoreAndCoinsBonus = 30;
	public int i10ScoreAndCoinsBonus = 31;
	public int i15ScoreAndCoinsAndLuckBonus = 32;
	public int iObjectives = 33;
	public int iObjectiveComplete = 34;
	public int iObjectiveReward = 35;
	public int iNextObjective = 36;
	public int iNextObjectives = 37;
	public int iAllObjectivesComplete = 38;
	
	public int iMultiplier = 39;
	public int iAllowDisablingMagnet = 40;
	public int iAllowDisablingIdol = 41;
	public int iAllowDisablingInvulnerability = 42;
	
	public int iShop = 43;
	public int iDisabled = 44;
	public int iFullyUpgraded = 45;
	
	public int iWeather = 46;
	public int iDay = 47;
	public int iRain = 48;
	public int iNight = 49;
	public int iWarmUp = 50;
	public int iRunXMeters = 51;
	public int iMorningRun = 52;
	public int iJogger = 53;
	public int iSprinter = 54;
	public int iSpartan = 55;
	public int iMarathoner = 56;
	public int i100kRunner = 57;
	public int iXLifetimeMeters = 58;
	public int i250kRunner = 59;
	public int i500kRunner = 60;
	public int i750kRunner = 61;
	public int iMilionRunner = 62;
	public int iSmallChange = 63;
	public int iCollectedXCoins = 64;
	public int iPocketMoney = 65;
	public int iLittleRich = 66;
	public int iFullBag = 67;
	public int iWellPaid = 68;
	public int iGoldRush = 69;
	public int iNumismatist = 70;
	public int iXLifetimeCoins = 71;
	public int iCollector = 72;
	public int iGreedy = 73;
	public int iBanker = 74;
	public int iTreasureHunter = 75;
	public int iFirstOne = 76;
	public int iFullyUpgrade1 = 77;
	public int iMaxedOut = 78;
	public int iFullyUpgradeAll = 79;
	public int iAttractive = 80;
	public int i2MagnetsInGame = 81;
	public int iMagneticField = 82;
	public int i10MagnetsInGame = 83;
	public int iInvincible = 84;
	public int i7InvulnerabilitiesInGame = 85;
	public int iAdventurer = 86;
	public int i15IdolsInGame = 87;
	public int iFashionista = 88;
	public int iUnlocked1skin = 89;
	public int iGearingUp = 90;
	public int iUnlocked2Outfits = 91;
	public int iEquipped = 92;
	public int iUnlockAllOutfits = 93;
	public int iSpecialist = 94;
	public int iUsedAbility7timesInGame = 95;
	public int iExpert = 96;
	public int iUsedAbility15TimesInGame = 97;
	public int iSkilled = 98;
	public int i1000LifeTimeAbilityUsed = 99;
	public int iNovice = 100;
	public int iScoreXPoints = 101;
	public int iExperienced = 102;
	public int iMaster = 103;
	public int iGrandMaster = 104;
	public int iInterested = 105;
	public int iPlayedXGames = 106;
	public int iHooked = 107;
	public int iEngaged = 108;
	public int iDedicated = 109;
	public int iAddicted = 110;
	public int iOutOfLuck = 111;
	public int iRan1000bWithoutPowerUp = 112;
	public int iBarefist = 113;
	public int iRan2000bWithoutPowerUp = 114;
	public int iPurist = 115;
	public int iRan5000bWithoutPowerUp = 116;
	public int iMagneticFail = 117;
	public int iGameOverWithActiveMagnet = 118;
	public int iMissedIt = 119;
	public int iMissed3PowerUpInGame = 120;
	public int iMIA = 121;
	public int iMissed7PowerUpsInGame = 122;
	public int iSwimmer = 123;
	public int iFallenIntoWater5Times = 124;
	public int iGetAway = 125;
	public int i5CloseUpsWithTheChaser = 126;
	public int iAnarchist = 127;
	public int iRan1500mWithoutCollectingAnyCoins = 128;
	public int iFlawless = 129;
	public int iRan1750mWithoutTripping = 130;
	public int iHeadStartObj = 131;
	public int iUsedHeadStart = 132;
	public int iImpatient = 133;
	public int iUsedHeadStart20Times = 134;
	public int iSecondChance = 135;
	public int iUsedRessurection = 136;
	public int iNecromancer = 137;
	public int iUsedResuurection15Times = 138;
	
	public int iBuy = 140;
	public int iStats = 141;
	public int iMultiplierInfo = 142;
	public int iInAGame = 143;
	public int iBestScore = 144;
	public int iMeters = 145;
	public int iCoins = 146;
	public int iLifeTime = 147;
	public int iPlayedGames = 148;
	public int iInstructions = 149;
	public int iControls = 150;
	public int iAbout = 139;
	
	public int iUpgrade = 151;
	public int iSettings = 152;
	public int iMusic = 153;
	
	public int iTutorial = 154;
	public int iDistance = 155;
	public int iPause = 156;
	public int iInstructionsText = 157;
	
	public int iSound = 158;
	public int iOn = 159;
	public int iOff = 160;

	public int iStore = 161;
	public int iSelect = 162;

	public int iDailyBonus = 163;
	public int iDailyNotificationTitle = 164;
	public int iDailyNotificationBody = 165;
	public int iClaim = 166;
	
	public int iBestDistance = 167;
	public int iNewBestDistance = 168;
	public int iNewBestScore = 169;
	
	public int iAreYouSure = 170;
	public int iScore = 171;
	public int iQuit = 172;
	public int iAbilityUsed = 173;
	public int iHeadstartsUsed = 174;
	public int iRessurecitonUsed = 175;

	public int iHavingFun = 176;
	public int iGiveUsStars = 177;
	public int iThankYou = 178;
	public int iRevive = 179;

	public int iRetry = 181;
	public int iMenu = 182;
	public int iResume = 183;
	public int iSkip = 184;
	public int iSkipInside = 185;
	
	
	

	/// <summary>
	/// Number of languages the index cycles through; valid indexes run 0 to 5, matching the six
	/// numbered cases of the switches below.
	/// </summary>
	private const int _LANG_TOTAL = 6;
	private int _iCurrentLanguageIndex;
	
	/// <summary>
	/// Holds the language actually in use, whether detected from the device or picked by the
	/// player. It stays -1 until Awake runs, and any text lookup made before then
	/// would index out of range.
	/// </summary>
	private int _iLanguageIndex = -1;

	/// <summary>
	/// Loaded once in Awake; each allTexts entry is one text id, and its texts array is indexed by
	/// language.
	/// </summary>
	private TextConfigData _textData;

	/// <summary>
	/// Language name, either read from PlayerPrefs or taken from the system language;
	/// InitDeviceLanguage maps it to an index.
	/// </summary>
	string currentLanguage = string.Empty;

    /// <summary>
    /// Other scripts, such as NotificationSender, use this to fetch localized strings, which only
    /// works after this object's Awake has run.
    /// </summary>
    public static LanguageControllerScript Instance
    {
        get
        {
            return _instance;
        }
        set
        {
            if (_instance != null)
            {
                _instance = value;
            }
        }
    }

	void Awake()
    {
        // Registered first so that other Awake or Start code reaching Instance finds this object.
        _instance = this;

        // The as cast yields null if the asset at this Resources path is missing or of another
        // type, and InitDeviceLanguage would then fail when it reads _textData.
        _textData = Resources.Load("Configs/_configTexts", typeof(TextConfigData)) as TextConfigData;

        // The empty default means no saved choice, which sends InitDeviceLanguage to the device
        // language.
        currentLanguage = PlayerPrefs.GetString("Language", string.Empty);

		// Must run after the asset load, because the language indexes come from fields of
		// _textData.
		InitDeviceLanguage ();
	}
	
	void InitDeviceLanguage () {

        // Used only when nothing was saved. Application.systemLanguage.ToString() yields enum
        // names such as "English" or "German", which match the case labels.
        if (currentLanguage == string.Empty)
        {
            currentLanguage = Application.systemLanguage.ToString();
        }

        print(currentLanguage);

        // Names not listed fall back to the English index, so an unknown language still yields a
        // usable row index.
        switch (currentLanguage.ToString())
        {
            case "Slovak":
                _iLanguageIndex = _textData.EN;
                break;

            case "English":
                _iLanguageIndex = _textData.EN;
                break;
				
            case "Dutch":
                _iLanguageIndex = _textData.DE;
                break;

            case "French":
                _iLanguageIndex = _textData.FR;
                break;

            case "German":
                _iLanguageIndex = _textData.DE;
                break;

            case "Italian":
                _iLanguageIndex = _textData.IT;
                break;

            case "Portuguese":
                _iLanguageIndex = _textData.PT;
                break;

            case "Spanish":
                _iLanguageIndex = _textData.ES;
                break;

            default:
                _iLanguageIndex = _textData.EN;
                break;
        }
	}
	
	/// <summary>
	/// Steps forward with wraparound, so index 5 goes to 0; the repaint then refreshes every label
	/// and the flag.
	/// </summary>
	public void NextLanguage() {
		_iLanguageIndex++;
		
		if (_iLanguageIndex > _LANG_TOTAL - 1) {
			_iLanguageIndex = 0;
		}
		
		ChangeLanguageInGame();
	}
	
	/// <summary>
	/// Mirror of NextLanguage, so index 0 wraps to 5.
	/// </summary>
	public void PreviousLanguage() {
		_iLanguageIndex--;
		
		if ( _iLanguageIndex < 0) {
			_iLanguageIndex = _LANG_TOTAL - 1;
		}
		
		ChangeLanguageInGame();
	}
	
	/// <summary>
	/// Stores the index as a language name so InitDeviceLanguage can map it back on the next Awake.
	/// The order here is 0 English, 1 German, 2 French, 3 Portuguese, 4 Spanish and 5 Italian. It
	/// keeps the choice across launches when TextConfigData's EN, DE, FR, PT, ES and IT hold those
	/// same numbers; any other index is saved as English.
	/// </summary>
	void OnApplicationQuit() {
		switch (_iLanguageIndex)
		{
			case 0:
				PlayerPrefs.SetString ("Language", "English");
				break;
				
				case 1:
				PlayerPrefs.SetString ("Language", "German");
				break;
				
				case 2:
				PlayerPrefs.SetString ("Language", "French");
				break;
				
				case 3:
				PlayerPrefs.SetString ("Language", "Portuguese");
				break;
				
				case 4:
				PlayerPrefs.SetString ("Language", "Spanish");
				break;
				
				case 5:
				PlayerPrefs.SetString ("Language", "Italian");
				break;
				
				default:
				PlayerPrefs.SetString ("Language", "English");
				break;
		}
	}
	
	/// <summary>
	/// Start runs after every Awake, so _iLanguageIndex and _textData are ready before the first
	/// repaint.
	/// </summary>
	void Start() {
        ChangeLanguageInGame();
	}
	
	/// <summary>
	/// Repaints all referenced labels in the current language. Every single reference and every
	/// array element must be assigned, because ChangeSpecificMesh writes to textMesh.text without a
	/// null check.
	/// </summary>
	void ChangeLanguageInGame() {
		// Picks the flag sprite by id within the icon's sprite collection; the default reuses the
		// sprite of case 0.
		switch(_iLanguageIndex) {
			case 0:
			languageIcon.SetSprite(59);
			break;
			
			case 1:
			languageIcon.SetSprite(57);
			break;

			case 2:
			languageIcon.SetSprite(62);
			break;

			case 3:
			languageIcon.SetSprite(61);
			break;

			case 4:
			languageIcon.SetSprite(58);
			break;

			case 5:
			languageIcon.SetSprite(60);
			break;

			default:
			languageIcon.SetSprite(59);
			break;
		}
		
		for(int i = 0; i < storeReference.Length; i ++)
			ChangeSpecificMesh(storeReference[i], iStore);
		for(int i = 0; i < upgradeReferences.Length; i ++)
			ChangeSpecificMesh(upgradeReferences[i], iUpgrade);
		for(int i = 0; i < buyReference.Length; i ++)
			ChangeSpecificMesh(buyReference[i], iBuy);
		
		ChangeSpecificMesh(resurectionReference, Revive);
		ChangeSpecificMesh(headstartReference, HeadStart);
		ChangeSpecificMesh(optionsReference, iSettings);
		ChangeSpecificMesh(musicReference, iMusic);
		ChangeSpecificMesh(soundReference, iSound);
		ChangeSpecificMesh(tutorialReference, iTutorial);
		ChangeSpecificMesh(onReference, iOn);
		ChangeSpecificMesh(offReference, iOff);
		
		// The score labels get the best-score row, not iScore.
		for(int i = 0; i < scoreReference.Length; i ++)
			ChangeSpecificMesh(scoreReference[i], iBestScore);
		for(int i = 0; i < distanceReference.Length; i ++)
			ChangeSpecificMesh(distanceReference[i], iDistance);
		for(int i = 0; i < coinsReference.Length; i ++)
			ChangeSpecificMesh(coinsReference[i], iCoins);
		for(int i = 0; i < multiplierReference.Length; i ++)
			ChangeSpecificMesh(multiplierReference[i], iMultiplierInfo);

		ChangeSpecificMesh(pausedReference, iPause);

		for(int i = 0; i < objectiveReference.Length; i ++)
			ChangeSpecificMesh(objectiveReference[i], iObjectives);

		ChangeSpecificMesh(statisticsReference, iStats);
		ChangeSpecificMesh(totalGames, iPlayedGames);
		ChangeSpecificMesh(lifetimeReference, iLifeTime);
		ChangeSpecificMesh(inGameReference, iInAGame);

		ChangeSpecificMesh(instructionsReference, iInstructions);
		ChangeSpecificMesh(instructionsTextReference, iInstructionsText);
		ChangeSpecificMesh(bestScoreInScoreReference, iBestScore);
		ChangeSpecificMesh(bestDistanceInScoreReference, iBestDistance);
		ChangeSpecificMesh (areYouSure, iAreYouSure);
		ChangeSpecificMesh(aboutReference, iAbout);
		ChangeSpecificMesh(quit, iQuit);
		ChangeSpecificMesh(abilitiesUsed, iAbilityUsed);
		ChangeSpecificMesh(headstartsUsed, iHeadstartsUsed);
		ChangeSpecificMesh(ressurectionUsed, iRessurecitonUsed);

		for(int i = 0; i < retryResult.Length; i ++)
			ChangeSpecificMesh(retryResult[i], iRetry);
		for(int i = 0; i < menuResult.Length; i ++)
			ChangeSpecificMesh(menuResult[i], iMenu);

		ChangeSpecificMesh(resumePause, iResume);

		// The colon is appended after the text is rewritten, so repeated language changes still
		// leave exactly one colon.
		for(int i = 0; i < skipButtonTexts.Length; i ++) {
			ChangeSpecificMesh(skipButtonTexts[i], iSkip);

			skipButtonTexts[i].text = skipButtonTexts[i].text + ":";
		}
		
		ChangeSpecificMesh(skipTextHeadline, iSkip);
		ChangeSpecificMesh(skipTextInside, iSkipInside);
    }

    /// <summary>
    /// Central write path for labels: it reads the row for textId in the current language and turns
    /// each literal "/n" in the config text into a real line break, so "TAP/nHERE" shows on two
    /// lines.
    /// </summary>
    void ChangeSpecificMesh(TextMeshPro textMesh, int textId) {
        
        textMesh.text = _textData.allTexts[textId].texts[_iLanguageIndex].Replace("/n", "\n");
	}

	/// <summary>
	/// Getters like this return the raw config string, without the "/n" conversion that
	/// ChangeSpecificMesh and the tutorial texts apply.
	/// </summary>
	public string GetSelect() {
		return _textData.allTexts[iSelect].texts[_iLanguageIndex];
	}

	public string GetEquipped() {
		return _textData.allTexts[iEquipped].texts[_iLanguageIndex];
	}

	public string GetBuy() {
		return _textData.allTexts[iBuy].texts[_iLanguageIndex];
	}

	public string GetDailyBonus() {
		return _textData.allTexts[iDailyBonus].texts[_iLanguageIndex];
	}
	/// <summary>
	/// NotificationSender reads this title and the body below when it schedules the daily-reward
	/// notification.
	/// </summary>
	public string GetNotificationText() {
		return _textData.allTexts[iDailyNotificationTitle].texts[_iLanguageIndex];
	}
	
	public string GetNotificationBody() {
		return _textData.allTexts[iDailyNotificationBody].texts[_iLanguageIndex];
	}

	public string GetClaim() {
		return _textData.allTexts[iClaim].texts[_iLanguageIndex];
	}

	/// <summary>
	/// Maps a tutorial step to its text. Stage 1 shows the SwipeRight row before stage 2's Nice
	/// row, and any stage outside 0 to 7 returns an empty string.
	/// </summary>
	public string GetNextTutorialStage(int stage) {
		switch(stage) {
			case 0:
				return _textData.allTexts[Welcome].texts[_iLanguageIndex].Replace("/n", "\n");
				
			case 1:
				return _textData.allTexts[SwipeRight].texts[_iLanguageIndex].Replace("/n", "\n");
				
			case 2:
				return _textData.allTexts[Nice].texts[_iLanguageIndex].Replace("/n", "\n");
				
			case 3:
				return _textData.allTexts[PrepareToJumpOverObstacle].texts[_iLanguageIndex].Replace("/n", "\n");
				
			case 4:
				return _textData.allTexts[Great].texts[_iLanguageIndex].Replace("/n", "\n");
				
			case 5:
				return _textData.allTexts[PrepareToSlideUnderObstacle].texts[_iLanguageIndex].Replace("/n", "\n");
				
			case 6:
				return _textData.allTexts[Excellent].texts[_iLanguageIndex].Replace("/n", "\n");
				
			case 7:
				return _textData.allTexts[OneLastThing].texts[_iLanguageIndex].Replace("/n", "\n");
				
			default:
				return string.Empty;
		}
	}

	/// <summary>
	/// Uses the same line-break conversion as the tutorial stages.
	/// </summary>
	public string GetTutorialFailMessage() {
		return _textData.allTexts[NeverMind].texts[_iLanguageIndex].Replace("/n", "\n");
	}

	/// <summary>
	/// Appends the number and an "x" to the row text, so multiplier 3 gives the row text followed
	/// by "3x". Any spacing must already be in the config string.
	/// </summary>
	public string GetMultiplierInfo(int multiplier) {
		return _textData.allTexts[iMultiplierInfo].texts[_iLanguageIndex] + multiplier + "x";
	}

	public string GetFullyUpgradedText() {
		return _textData.allTexts[iFullyUpgraded].texts[_iLanguageIndex];
	}

	/// <summary>
	/// The value is appended right after the text with no separator.
	/// </summary>
	public string GetIdolUpgradeText(int value) {
		return _textData.allTexts[IncreaseIdolValue].texts[_iLanguageIndex] + value;
	}

	public string GetHavingFun() {
		return _textData.allTexts[iHavingFun].texts[_iLanguageIndex];
	}

	public string GetGiveUsStars() {
		return _textData.allTexts[iGiveUsStars].texts[_iLanguageIndex];
	}

	public string GetThanks() {
		return _textData.allTexts[iThankYou].texts[_iLanguageIndex];
	}
	
	public string GetRevive() {
		return _textData.allTexts[iRevive].texts[_iLanguageIndex];
	}

	/// <summary>
	/// Level 0 gives the unlock text. Levels 1 and 3 both give the duration text with [X] replaced
	/// by 250, level 2 gives the doubling text and level 4 the tripling text. Any other level gives
	/// an empty string.
	/// </summary>
	public string GetMagnetUpgradeText(int level) {
		switch(level) {
			case 0:
				return _textData.allTexts[UnlockCoinMagnet].texts[_iLanguageIndex];
				
			case 1:
				return _textData.allTexts[IncreaseMagnetDuration].texts[_iLanguageIndex].Replace("[X]", "250");
				
			case 3:
				return _textData.allTexts[IncreaseMagnetDuration].texts[_iLanguageIndex].Replace("[X]", "250");
				
			case 2:
				return _textData.allTexts[CoinMagnetDoubles].texts[_iLanguageIndex];
				
			case 4:
				return _textData.allTexts[CoinMagnetTriples].texts[_iLanguageIndex];
				
			default:
				return string.Empty;
		}
	}

	public string GetBestScoreText() {
		return _textData.allTexts[iNewBestScore].texts[_iLanguageIndex];
	}
	
	public string GetBestDistanceText() {
		return _textData.allTexts[iNewBestDistance].texts[_iLanguageIndex];
	}

	/// <summary>
	/// Fills the XXXX placeholder with a level-dependent number. Levels 0 and 1 use the silver-coin
	/// row with 1500 and 1000, and levels 2 to 4 use the golden-coin row with 3000, 2500 and 2000.
	/// Other levels give an empty string.
	/// </summary>
	public string GetCoinsUpgradeText(int level, float distance) {

		switch(level) {
			case 0:
				return _textData.allTexts[SilverCoinsStart].texts[_iLanguageIndex].Replace("XXXX", 1500.ToString());
				
			case 1:
				return _textData.allTexts[SilverCoinsStart].texts[_iLanguageIndex].Replace("XXXX", 1000.ToString());
				
			case 2:
				return _textData.allTexts[GoldenCoinStart].texts[_iLanguageIndex].Replace("XXXX", 3000.ToString());
				
			case 3:
				return _textData.allTexts[GoldenCoinStart].texts[_iLanguageIndex].Replace("XXXX", 2500.ToString());
				
			case 4:
				return _textData.allTexts[GoldenCoinStart].texts[_iLanguageIndex].Replace("XXXX", 2000.ToString());
				
			default:
				return string.Empty;
		}
	}
	
	/// <summary>
	/// The value put into [X] is 250 + 125 × level, so level 0 gives 250, level 2 gives 500 and
	/// level 4 gives 750. Levels outside 0 to 4 give an empty string.
	/// </summary>
	public string GetInvulnerabilityUpgradeText(int level, float distance) {
		switch(level) {
			case 1:
				return _textData.allTexts[IncreaseInvulnerabilityDuration].texts[_iLanguageIndex].Replace("[X]", "375");
				
			case 0:
				return _textData.allTexts[IncreaseInvulnerabilityDuration].texts[_iLanguageIndex].Replace("[X]", "250");
				
			case 4:
				return _textData.allTexts[IncreaseInvulnerabilityDuration].texts[_iLanguageIndex].Replace("[X]", "750");
				
			case 3:
				return _textData.allTexts[IncreaseInvulnerabilityDuration].texts[_iLanguageIndex].Replace("[X]", "625");
				
			case 2:
				return _textData.allTexts[IncreaseInvulnerabilityDuration].texts[_iLanguageIndex].Replace("[X]", "500");
				
			default:
				return string.Empty;
		}
	}
	
	/// <summary>
	/// Skins 0 to 4 map to fixed bonus rows. Any other skin reads the row at BonusIdol + skin, so
	/// with the default ids skin 5 lands on row 27, ScoreBonus.
	/// </summary>
	public string GetCurrentSkinsUpgrade(int skin) {
		
		switch(skin) {
			case 0:
				return _textData.allTexts[BonusIdol].texts[_iLanguageIndex];
				
			case 1:
				return _textData.allTexts[AllCoinsGolden].texts[_iLanguageIndex];
				
			case 2:
				return _textData.allTexts[BonusMagnet].texts[_iLanguageIndex];
				
			case 3:
				return _textData.allTexts[BonusInvulnerability].texts[_iLanguageIndex];
				
			case 4:
				return _textData.allTexts[BonusRevive].texts[_iLanguageIndex];
				
			default:
				return _textData.allTexts[BonusIdol + skin].texts[_iLanguageIndex];
		}
	}
	
	/// <summary>
	/// Asset 0 has no text, and asset n reads row ScoreBonus + n - 1. With the default ids, asset 1
	/// is ScoreBonus (27), asset 2 is CoinBonus (28) and asset 3 is iHigherLuck (29).
	/// </summary>
	public string GetCurrentAssetsUpgrade(int asset) {
		if(asset == 0)
			return string.Empty;
		
		return _textData.allTexts[ScoreBonus + asset - 1].texts[_iLanguageIndex];
	}

	/// <summary>
	/// Direct row lookup for callers that hold a numeric id; it does no bounds check and no "/n"
	/// conversion.
	/// </summary>
	public string GetTextOnIndex(int index) {
		return _textData.allTexts[index].texts[_iLanguageIndex];
    }

    /// <summary>
    /// This string and the one in GetLostProgress are written into the code rather than read from
    /// _textData. They use the same 0 to 5 language order as OnApplicationQuit, and an index
    /// outside that range returns an empty string.
    /// </summary>
    public string GetQuitToMenu()
    {
        switch (_iLanguageIndex)
        {
            case 0:
                return "QUIT TO MENU?";
            case 1:
                return "VERLASSEN UND INS MENÜ?";
            case 2:
                return "RETOUR AU MENU ?";
            case 3:
                return "SAIR PARA MENU?";
            case 4:
                return "¿SALIR AL MENÚ?";
            case 5:
                return "VUOI USCIRE AL MENU?";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Follows the same per-language scheme as GetQuitToMenu.
    /// </summary>
    public string GetLostProgress()
    {
        switch (_iLanguageIndex)
        {
            case 0:
                return "YOUR CURRENT GAME PROGRESS WILL BE LOST.";
            case 1:
                return "DEIN FORTSCHRITT WIRD GELÖSCHT.";
            case 2:
                return "VOTRE PROGRESSION ACTUELLE DANS LE JEU SERA PERDUE.";
            case 3:
                return "A TUA ACTUAL EVOLUÇÃO DO JOGO SERÁ PERDIDA!";
            case 4:
                return "SE PERDERÁ EL PROGRESO ACTUAL";
            case 5:
                return "I TUOI PROGRESSI DI GIOCO ATTUALI ANDRANNO PERDUTI.";
            default:
                return string.Empty;
        }
    }

}
