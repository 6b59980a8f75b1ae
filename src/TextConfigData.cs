/*
 * Holds a table of localized strings as a ScriptableObject asset, with named int fields serving as
 * indices. The six language fields EN to IT default to 0 through 5, matching
 * _iTotalSupportLanguages. The text fields run from Tutorial 0 to iRevive 179, 180 keys in all.
 * allTexts keeps the strings as an array of ListWrapper, each holding one string array, so Unity's
 * serializer can store the nested arrays.
 */
using UnityEngine;

[System.Serializable]
public class TextConfigData : ScriptableObject {

    /// <summary>
    /// _iTotalTexts has no initializer and starts at 0; values saved in an asset replace these
    /// defaults when it loads.
    /// </summary>
    public int _iTotalTexts, _iTotalSupportLanguages = 6;

    /// <summary>
    /// EN takes int's default 0, making the six languages 0–5.
    /// </summary>
    public int EN, DE = 1, FR = 2, PT = 3, ES = 4, IT = 5;

    /// <summary>
    /// Tutorial also defaults to 0, the first text index before Welcome 1.
    /// </summary>
    public int Tutorial;

    /// <summary>
    /// Indices run without gaps from 1 to 179, so the next free one is 180. These are serialized
    /// fields: an existing asset keeps its stored numbers, and editing an initializer here only
    /// affects newly created assets. Renumbering a field changes which entry it selects.
    /// </summary>
    public int Welcome = 1, Nice = 2, PrepareToJumpOverObstacle = 3, Great = 4, PrepareToSlideUnderObstacle = 5, Excellent = 6, OneLastThing = 7,
            Good = 8, NeverMind = 9, WellDone = 10, HeadStart = 11, Revive = 12, SilverCoinsStart = 13, GoldenCoinStart = 14, UnlockCoinMagnet = 15,
            IncreaseMagnetDuration = 16, CoinMagnetDoubles = 17, CoinMagnetTriples = 18, UnlockInvulnerability = 19, IncreaseInvulnerabilityDuration = 20,
            IncreaseIdolValue = 21, BonusIdol = 22, BonusMagnet = 23, BonusInvulnerability = 24, BonusRevive = 25, AllCoinsGolden = 26, ScoreBonus = 27,
            CoinBonus = 28, iHigherLuck = 29, i5ScoreAndCoinsBonus = 30, i10ScoreAndCoinsBonus = 31, i15ScoreAndCoinsAndLuckBonus = 32,

            iObjectives = 33, iObjectiveComplete = 34, iObjectiveReward = 35, iNextObjective = 36, iNextObjectives = 37, iAllObjectivesComplete = 38,
            iMultiplier = 39, iAllowDisablingMagnet = 40, iAllowDisablingIdol = 41, iAllowDisablingInvulnerability = 42,
            iShop = 43, iDisabled = 44, iFullyUpgraded = 45,
            iWeather = 46, iDay = 47, iRain = 48, iNight = 49, iWarmUp = 50,
            iRunXMeters = 51, iMorningRun = 52, iJogger = 53, iSprinter = 54, iSpartan = 55, iMarathoner = 56, i100kRunner = 57, iXLifetimeMeters = 58,
            i250kRunner = 59, i500kRunner = 60, i750kRunner = 61, iMilionRunner = 62, iSmallChange = 63, iCollectedXCoins = 64, iPocketMoney = 65,
            iLittleRich = 66, iFullBag = 67, iWellPaid = 68, iGoldRush = 69, iNumismatist = 70, iXLifetimeCoins = 71, iCollector = 72, iGreedy = 73,
            iBanker = 74, iTreasureHunter = 75, iFirstOne = 76, iFullyUpgrade1 = 77, iMaxedOut = 78, iFullyUpgradeAll = 79,
            iAttractive = 80, i2MagnetsInGame = 81, iMagneticField = 82, i10MagnetsInGame = 83, iInvincible = 84, i7InvulnerabilitiesInGame = 85, iAdventurer = 86, i15IdolsInGame = 87, 
            iFashionista = 88, iUnlocked1skin = 89, iGearingUp = 90, iUnlocked2Outfits = 91, iEquipped = 92, iUnlockAllOutfits = 93, iSpecialist = 94, iUsedAbility7timesInGame = 95,
            iExpert = 96, iUsedAbility15TimesInGame = 97, iSkilled = 98, i1000LifeTimeAbilityUsed = 99, iNovice = 100, iScoreXPoints = 101, iExperienced = 102, iMaster = 103, iGrandMaster = 104,
            iInterested = 105, iPlayedXGames = 106, iHooked = 107, iEngaged = 108, iDedicated = 109, iAddicted = 110,
            iOutOfLuck = 111, iRan1000bWithoutPowerUp = 112, iBarefist = 113, iRan2000bWithoutPowerUp = 114, iPurist = 115, iRan5000bWithoutPowerUp = 116,
            iMagneticFail = 117, iGameOverWithActiveMagnet = 118, iMissedIt = 119, iMissed3PowerUpInGame = 120, iMIA = 121, iMissed7PowerUpsInGame = 122,
            iSwimmer = 123, iFallenIntoWater5Times = 124, iGetAway = 125, i5CloseUpsWithTheChaser = 126,
            iAnarchist = 127, iRan1500mWithoutCollectingAnyCoins = 128, iFlawless = 129, iRan1750mWithoutTripping = 130,
            iHeadStartObj = 131, iUsedHeadStart = 132, iImpatient = 133, iUsedHeadStart20Times = 134,
            iSecondChance = 135, iUsedRessurection = 136, iNecromancer = 137, iUsedResuurection15Times = 138,
            iAbout = 139, iBuy = 140, iStats = 141, iMultiplierInfo = 142, iInAGame = 143, iBestScore = 144, iMeters = 145, iCoins = 146, iLifeTime = 147, iPlayedGames = 148, iInstructions = 149, iControls = 150,
            iUpgrade = 151, iSettings = 152, iMusic = 153, iTutorial = 154, iDistance = 155,
            iPause = 156, iInstructionsText = 157, iSound = 158, iOn = 159, iOff = 160,
            iStore = 161, iSelect = 162, iDailyBonus = 163, iDailyNotificationTitle = 164, iDailyNotificationBody = 165, iClaim = 166, iBestDistance = 167, iNewBestDistance = 168, iNewBestScore = 169,
            iAreYouSure = 170, iScore = 171, iQuit = 172, iAbilityUsed = 173, iHeadstartsUsed = 174, iRessurecitonUsed = 175,
            iHavingFun = 176, iGiveUsStars = 177, iThankYou = 178, iRevive = 179;

    /// <summary>
    /// Each element wraps one string array, giving a two-level lookup allTexts[i].texts[j].
    /// </summary>
    public ListWrapper[] allTexts;

}

[System.Serializable]
public class ListWrapper
{
    /// <summary>
    /// One inner array of the table; wrapping it in a class is what lets Unity serialize allTexts.
    /// </summary>
    public string[] texts;
}
