/*
 * Keeps three objective slots per multiplier level, saves their progress to PlayerPrefs, and
 * raises currentMultiplier once all three are done, which selects the next row of
 * multiplierLevels. Each slot appears in three parallel ObjectiveData arrays (main, pause, in-game
 * window), kept in step by slot index. Start loads saved state, and LoadObjectives rebuilds the
 * slots from the table and arms per-frame checks. Update then completes distance and score goals
 * during a run, while AddValue, AddBounghtPowerUp and AddBoughtOutfits complete event-driven ones.
 * ObjectivesInScoreStarter followed by ObjectivesInScoreLoad animates the score screen, and
 * SkipObjective with UpdateObjectivesAfterSkip handles the once-per-day skip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Singleton MonoBehaviour: Awake stores the instance, so only the last one to wake is reachable
/// through Instance.
/// </summary>
public class ObjectivesController : MonoBehaviour
{
    #region Constants

    #endregion

    #region PublicMembers

    /// <summary>
    /// Main objective slots. SaveObjectives, LoadProgress and SetObjectivesOnStart address indices
    /// 0 to 2 directly, so this array and the two copies below need at least three entries, and the
    /// loops use currentObjectives.Length as the slot count for all three.
    /// </summary>
    public ObjectiveData[] currentObjectives;
    /// <summary>
    /// Pause-menu copy of each slot, indexed like currentObjectives and given the same SetObjective
    /// arguments and progress values.
    /// </summary>
    public ObjectiveData[] objectivesInPause;
    /// <summary>
    /// In-game window copy with the same indexing; Update and the Add methods call SetActive on it
    /// when the matching slot completes.
    /// </summary>
    public ObjectiveData[] objectivesInObjectivesInGameWindow;

    /// <summary>
    /// One-based level number. Rows of multiplierLevels are read at currentMultiplier - 1, capped
    /// at row 20, so every level from 21 on reuses the last row. Persisted under MultiplierNEW,
    /// with a default of 1.
    /// </summary>
    public int currentMultiplier = 1;
    public Animator objectivesAnimator;
    /// <summary>
    /// Its starting width is read once into _fXMaxValue, and each completed objective fills one
    /// third of that width.
    /// </summary>
    public tk2dSlicedSprite objectivesBar;
    public GameObject newMultiplierParticle;

    /// <summary>
    /// Objective definitions per level, where row r serves multiplier r + 1. It needs 21 rows once
    /// the multiplier reaches 21, and each row used below level 21 needs at least one entry per
    /// slot.
    /// </summary>
    [SerializeField]
    public List<MultiplierStage> multiplierLevels;

    /// <summary>
    /// Each canCheck flag pairs with an indexOf field below. A flag is only set together with a
    /// valid slot index, and Update reads currentObjectives at that index only while the flag is
    /// true.
    /// </summary>
    public bool canCheckScoreInGame;
    public bool canCheckRan;
    public bool canCheckRanWithoutPoweUp;
    public bool canCheckRanWithoutAnyCoin;
    public bool canCheckRanWithoutRevive;
    public bool canCheckRanWithoutTripping;
    /// <summary>
    /// Distance baselines: Update counts progress as distanceRun minus the baseline, so baseline
    /// 120 with distanceRun 450 gives 330 toward the goal. This class only resets them to 0 when a
    /// goal is armed; since they are public, raising one restarts the count from that distance.
    /// </summary>
    public float distanceWithoutCoin;
    public float distanceWithoutPowerUp;
    public float distanceWithoutRevive;
    public float distanceWithoutTrip;

    /// <summary>
    /// Slot holding each tracked objective type, or -1 when none is armed. LoadObjectives and
    /// InitObjectives set these, and Update sets one back to -1 when its goal completes.
    /// </summary>
    public int indexOfScore = -1;
    public int indexOfRun = -1;
    public int indexOfRunWithoutPowerUp = -1;
    public int indexOfRunWithoutCoin = -1;
    public int indexOfRunWithoutRevive = -1;
    public int indexOfRunWithoutTripping = -1;

    /// <summary>
    /// Lifetime counts of upgrades and outfits, persisted. The unlock methods copy them into a
    /// matching objective's current value rather than adding to it.
    /// </summary>
    public int unlockedAbilities = 0;
    public int unlockedOutfits = 0;

    #endregion

    #region Properties

    /// <summary>
    /// Returns the object stored in Awake; it is null until some Awake has run.
    /// </summary>
    public static ObjectivesController Instance
    {
        get
        {
            return _instance;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Full width of objectivesBar, captured in Start after LoadProgress. Anything that shrinks the
    /// bar before Start runs would make this smaller.
    /// </summary>
    private float _fXMaxValue;
    // Use this for initialization
    void Start()
    {
        // The flags are cleared first so that LoadObjectives re-arms only the slots it finds
        // uncompleted.
        canCheckScoreInGame = false;
        canCheckRan = false;
        canCheckRanWithoutPoweUp = false;
        canCheckRanWithoutAnyCoin = false;
        canCheckRanWithoutRevive = false;
        canCheckRanWithoutTripping = false;
        LoadProgress();
        _fXMaxValue = objectivesBar.dimensions.x;
    }

    /// <summary>
    /// Writes the multiplier, each slot's progress, completion flag and definition index, the
    /// unlock counters, the usage counters and the last skip day to PlayerPrefs.
    /// </summary>
    public void SaveObjectives()
    {
        PlayerPrefs.SetInt("MultiplierNEW", currentMultiplier);

        PlayerPrefs.SetFloat("Objective1", currentObjectives[0].current);
        PlayerPrefs.SetFloat("Objective2", currentObjectives[1].current);
        PlayerPrefs.SetFloat("Objective3", currentObjectives[2].current);

        // Booleans are stored as 1 or 0; LoadProgress treats only 1 as true.
        PlayerPrefs.SetInt("Objective1Completed", currentObjectives[0].isCompleted == true ? 1 : 0);
        PlayerPrefs.SetInt("Objective2Completed", currentObjectives[1].isCompleted == true ? 1 : 0);
        PlayerPrefs.SetInt("Objective3Completed", currentObjectives[2].isCompleted == true ? 1 : 0);

        // These keys hold the entry index into the level's multiplierData, not the objective type,
        // so LoadObjectives looks the definition back up from the table.
        PlayerPrefs.SetInt("Objective1Type", currentObjectives[0].index);
        PlayerPrefs.SetInt("Objective2Type", currentObjectives[1].index);
        PlayerPrefs.SetInt("Objective3Type", currentObjectives[2].index);

        PlayerPrefs.SetInt("OutfitsUnlocked", unlockedOutfits);
        PlayerPrefs.SetInt("AbilityUpgraded", unlockedAbilities);
        PlayerPrefs.SetInt("numberOfGames", numberOfGames);
        PlayerPrefs.SetInt("abilitiesUsed", abilitiesUsed);
        PlayerPrefs.SetInt("reviveUsed", reviveUsed);
        PlayerPrefs.SetInt("headStartUse", headStartUse);

        // Day of year of the last skip, 1 to 366 once set.
        PlayerPrefs.SetInt("LastSkip", lastSkipDay);
    }

    /// <summary>
    /// Reads everything SaveObjectives writes, then rebuilds the slots. Missing keys fall back to
    /// multiplier 1, entries 0, 1 and 2, zero progress and nothing completed. That matches what
    /// InitObjectives picks below level 21, where slot i takes entry i.
    /// </summary>
    public void LoadProgress()
    {
        currentMultiplier = PlayerPrefs.GetInt("MultiplierNEW", 1);

        currentObjectives[0].index = PlayerPrefs.GetInt("Objective1Type", 0);
        currentObjectives[1].index = PlayerPrefs.GetInt("Objective2Type", 1);
        currentObjectives[2].index = PlayerPrefs.GetInt("Objective3Type", 2);

        currentObjectives[0].current = PlayerPrefs.GetFloat("Objective1", 0);
        currentObjectives[1].current = PlayerPrefs.GetFloat("Objective2", 0);
        currentObjectives[2].current = PlayerPrefs.GetFloat("Objective3", 0);

        // Any stored value other than 1 loads as not completed.
        currentObjectives[0].isCompleted = PlayerPrefs.GetInt("Objective1Completed", 0) == 1 ? true : false;
        currentObjectives[1].isCompleted = PlayerPrefs.GetInt("Objective2Completed", 0) == 1 ? true : false;
        currentObjectives[2].isCompleted = PlayerPrefs.GetInt("Objective3Completed", 0) == 1 ? true : false;

        unlockedOutfits = PlayerPrefs.GetInt("OutfitsUnlocked", 0);
        unlockedAbilities = PlayerPrefs.GetInt("AbilityUpgraded", 0);
        numberOfGames = PlayerPrefs.GetInt("numberOfGames", 0);
        abilitiesUsed = PlayerPrefs.GetInt("abilitiesUsed", 0);
        reviveUsed = PlayerPrefs.GetInt("reviveUsed", 0);
        headStartUse= PlayerPrefs.GetInt("headStartUse", 0);

        // The default of 0 is below every DayOfYear value, so a fresh save can skip on its first
        // day.
        lastSkipDay = PlayerPrefs.GetInt("LastSkip", 0);
        // Must come last, because it needs the multiplier and entry indices loaded above.
        LoadObjectives();
    }

    /// <summary>
    /// Reapplies each saved slot from row min(20, currentMultiplier - 1), using the slot's stored
    /// entry index, and pushes the same definition to the pause and window copies. For example,
    /// multiplier 4 reads row 3 and multiplier 25 reads row 20. Uncompleted slots of the six
    /// per-frame types are then armed for Update.
    /// </summary>
    void LoadObjectives()
    {
        int index = Mathf.Min(20, currentMultiplier - 1);
        for (int i = 0; i < currentObjectives.Length; i++)
        {
            // The saved completion flag is passed as the last argument, where InitObjectives
            // passes false.
            currentObjectives[i].SetObjective(multiplierLevels[index].multiplierData[currentObjectives[i].index].currentAchievement, multiplierLevels[index].multiplierData[currentObjectives[i].index].requested, multiplierLevels[index].multiplierData[currentObjectives[i].index].resetOnRestart, currentObjectives[i].isCompleted);
            objectivesInPause[i].SetObjective(multiplierLevels[index].multiplierData[currentObjectives[i].index].currentAchievement, multiplierLevels[index].multiplierData[currentObjectives[i].index].requested, multiplierLevels[index].multiplierData[currentObjectives[i].index].resetOnRestart, currentObjectives[i].isCompleted);
            objectivesInObjectivesInGameWindow[i].SetObjective(multiplierLevels[index].multiplierData[currentObjectives[i].index].currentAchievement, multiplierLevels[index].multiplierData[currentObjectives[i].index].requested, multiplierLevels[index].multiplierData[currentObjectives[i].index].resetOnRestart, currentObjectives[i].isCompleted);
            // Progress is the saved current divided by requested; current 150 against requested
            // 500 sends 0.3 to all three copies.
            UpdateProgressValues(i, currentObjectives[i].current / currentObjectives[i].requested);
            // Completed slots are left unarmed, so Update never completes them a second time.
            if (!currentObjectives[i].isCompleted)
            {
                // Only these six types are checked every frame. Other types progress in this class
                // only through AddValue, AddBounghtPowerUp or AddBoughtOutfits.
                switch (currentObjectives[i].currentObjective)
                {
                    case ObjectiveType.RUN:
                        indexOfRun = i;
                        canCheckRan = true;
                        break;

                    case ObjectiveType.SCORE:
                        indexOfScore = i;
                        canCheckScoreInGame = true;
                        break;

                    case ObjectiveType.RUN_WITHOUT_COIN:
                        indexOfRunWithoutCoin = i;
                        canCheckRanWithoutAnyCoin = true;
                        distanceWithoutCoin = 0;
                        break;

                    case ObjectiveType.RUN_WITHOUT_POWERUP:
                        indexOfRunWithoutPowerUp = i;
                        canCheckRanWithoutPoweUp = true;
                        distanceWithoutPowerUp = 0;
                        break;

                    case ObjectiveType.RUN_WITHOUT_REVIVE:
                        indexOfRunWithoutRevive = i;
                        canCheckRanWithoutRevive = true;
                        distanceWithoutRevive = 0;
                        break;

                    case ObjectiveType.RUN_WITHOUT_TRIPPING:
                        indexOfRunWithoutTripping = i;
                        canCheckRanWithoutTripping = true;
                        distanceWithoutTrip = 0;
                        break;
                }
            }

        }
    }

    /// <summary>
    /// Puts the score-screen view of each main slot into its starting state: half-transparent text
    /// and trophy, no result sprites or skip button, an empty bar and no multiplier particle.
    /// ObjectivesInScoreLoad animates forward from this state.
    /// </summary>
    public void ObjectivesInScoreStarter()
    {
        for (int i = 0; i < currentObjectives.Length; i++)
        {
            // Only the alpha changes; the text keeps its RGB.
            currentObjectives[i].text.color = new Color(currentObjectives[i].text.color.r, currentObjectives[i].text.color.g, currentObjectives[i].text.color.b, 0.5f);
            currentObjectives[i].trophy.color = new Color(1, 1, 1, 0.5f);
            currentObjectives[i].completedSprite.gameObject.SetActive(false);
            currentObjectives[i].notCompletedSprite.gameObject.SetActive(false);
            currentObjectives[i].skipButton.gameObject.SetActive(false);
        }
        objectivesBar.dimensions = new Vector2(0, objectivesBar.dimensions.y);
        newMultiplierParticle.SetActive(false);
    }

    /// <summary>
    /// Coroutine that counts completed slots, empties the bar, then grows it by one third of
    /// _fXMaxValue per completed slot over 30 steps each. It waits a fixed update between steps
    /// unless UIController.canSkipScoreAnim is set. For example, width 300 with two completed slots
    /// takes 60 steps of 10/3 each and ends at 200.
    /// </summary>
    IEnumerator FullObjectiveBar()
    {
        int count = 0;
        for (int i = 0; i < currentObjectives.Length; i++)
         
        {
            if (currentObjectives[i].isCompleted)
            {
                count++;
            }
        }
        // Reset to zero first so the fill always starts empty, whatever width the bar had before.
        objectivesBar.dimensions = new Vector2(0, objectivesBar.dimensions.y);
        for (int i = 0; i < count; i++)
        {
            for (int j = 0; j < 30; j++)
            {
                // This is checked on every step, so setting canSkipScoreAnim partway through
                // finishes the remaining steps in the same frame.
                if(!UIController.Instance.canSkipScoreAnim)
                    yield return new WaitForFixedUpdate();
                // Each step adds one thirtieth of one third of the full width.
                objectivesBar.dimensions = new Vector2(objectivesBar.dimensions.x + 1f/30f*(_fXMaxValue / 3), objectivesBar.dimensions.y);
            }

        }

        // When all three slots are complete the multiplier rises here; SetObjectivesOnStart draws
        // a new set whenever it finds all three completed.
        if (count >= 3)
        {
            newMultiplierParticle.SetActive(true);
            currentMultiplier++;
            AudioControllerScript.Instance.PlayMultiplier();
        }
        yield return null;
    }

    /// <summary>
    /// Score-screen reveal. It starts FullObjectiveBar, waits one frame, then goes through the
    /// slots one after another. For each it shows the completed sprite, the not-completed sprite or
    /// the skip button, and scales it toward its target over up to 30 fixed updates.
    /// </summary>
    public IEnumerator ObjectivesInScoreLoad()
    {
        // Started but not yielded on, so the bar fills while the per-slot reveal runs.
        StartCoroutine(FullObjectiveBar());
        yield return null;

        for (int i = 0; i < currentObjectives.Length; i++)
        {
            // Day of year, from 1 to 366. A saved skip day later than today happens after a year
            // rollover. Pulling it to today minus one makes lastSkipDay < currDay true: a saved
            // 360 on day 5 becomes 4.
            int currDay = System.DateTime.Now.DayOfYear;
            if (lastSkipDay > currDay)
            {
                lastSkipDay = currDay - 1;
            }
            if (currentObjectives[i].isCompleted)
            {
                currentObjectives[i].text.color = new Color(currentObjectives[i].text.color.r, currentObjectives[i].text.color.g, currentObjectives[i].text.color.b, 1f);
                currentObjectives[i].trophy.color = new Color(1, 1, 1, 1f);
                currentObjectives[i].completedSprite.gameObject.SetActive(true);
                currentObjectives[i].completedSprite.transform.localScale = new Vector3(2, 2, 1);
                currentObjectives[i].notCompletedSprite.gameObject.SetActive(false);
                currentObjectives[i].skipButton.gameObject.SetActive(false);
                // The sound is chosen by slot index.
                AudioControllerScript.Instance.PlayFajka(i);
            }
            else
            {
                currentObjectives[i].text.color = new Color(currentObjectives[i].text.color.r, currentObjectives[i].text.color.g, currentObjectives[i].text.color.b, 1f);
                currentObjectives[i].trophy.color = new Color(1, 1, 1, 0.5f);
                currentObjectives[i].completedSprite.gameObject.SetActive(false);
                // Starts at double size; the loop below lerps it back toward 1.
                currentObjectives[i].notCompletedSprite.transform.localScale = new Vector3(2, 2, 1);
                currentObjectives[i].skipButton.transform.localScale = Vector3.one;
                // A skip is offered only after at least three tries, and only if no skip has been
                // used today.
                if (currentObjectives[i].numberOfTryings >= 3 && lastSkipDay < currDay)
                {
                    currentObjectives[i].skipButton.gameObject.SetActive(true);
                    currentObjectives[i].notCompletedSprite.gameObject.SetActive(false);
                }
                else
                {
                    currentObjectives[i].notCompletedSprite.gameObject.SetActive(true);
                    currentObjectives[i].skipButton.gameObject.SetActive(false);
                }
                AudioControllerScript.Instance.PlayX();

            }
            // Shows the coin skip and hides the ad option, so SkipObjective takes the coin or
            // blink path for this slot unless something else re-enables skipAd.
            currentObjectives[i].skipCoins.SetActive(true);
            currentObjectives[i].skipAd.SetActive(false);
            // Each step lerps from the current scale toward the target with t = j/30, so the scale
            // eases in. When canSkipScoreAnim is set, j jumps to 30, t becomes 1 and the target is
            // reached in that one step, after which the loop exits.
            for (int j = 0; j <30; j++)
            {
                if(!UIController.Instance.canSkipScoreAnim)
                yield return new WaitForFixedUpdate();
                else
                    j = 30;

                if (currentObjectives[i].isCompleted)
                {
                    currentObjectives[i].completedSprite.transform.localScale = Vector3.Lerp(currentObjectives[i].completedSprite.transform.localScale, Vector3.one, j / 30f);
                }
                else if (currentObjectives[i].numberOfTryings >=3 && lastSkipDay < currDay)
                {
                        // The skip button settles at half size instead of 1.
                        currentObjectives[i].skipButton.transform.localScale = Vector3.Lerp(currentObjectives[i].skipButton.transform.localScale, new Vector3(0.5f, 0.5f, 1f), j / 30f);

                }
                else
                {
                    currentObjectives[i].notCompletedSprite.transform.localScale = Vector3.Lerp(currentObjectives[i].notCompletedSprite.transform.localScale, Vector3.one, j / 30f);
               }
                    
            }
        }
    }



    /// <summary>
    /// If all three slots are complete, draws a fresh set and seeds its progress. Outfit and
    /// upgrade goals start from the lifetime unlock counts, and every other type starts from 0.
    /// Otherwise it refreshes the three copies of each slot with the saved progress ratio.
    /// </summary>
    public void SetObjectivesOnStart()
    {
        // Checks slots 0 to 2 by number, so it relies on exactly three objectives.
        if (currentObjectives[0].isCompleted && currentObjectives[1].isCompleted && currentObjectives[2].isCompleted)
        {
            InitObjectives();
            for (int i = 0; i < currentObjectives.Length; i++)
            {
                if (currentObjectives[i].currentObjective == ObjectiveType.UNLOCK_TWO_OUTFITS || currentObjectives[i].currentObjective == ObjectiveType.UNLOCK_OUTFIT)
                {
                    // Counts carry over, so a goal of 2 outfits with 1 already unlocked starts at
                    // 0.5.
                    currentObjectives[i].current = unlockedOutfits;
                }
                else
                {
                    if (currentObjectives[i].currentObjective == ObjectiveType.FULLY_UPGRADED_ALL_POWERUPS || currentObjectives[i].currentObjective == ObjectiveType.FULLY_UPGRADED_POWERUP)
                    {
                        currentObjectives[i].current = unlockedAbilities;
                    }
                    else
                    {
                        currentObjectives[i].current = 0;
                    }
                }
                UpdateProgressValues(i, currentObjectives[i].current / currentObjectives[i].requested);
            }
        }
        else
        {
            for (int i = 0; i < currentObjectives.Length; i++)
            {
                currentObjectives[i].RefreshObjectiveOnStart(currentObjectives[i].current / currentObjectives[i].requested);
                objectivesInPause[i].RefreshObjectiveOnStart(currentObjectives[i].current / currentObjectives[i].requested);
                objectivesInObjectivesInGameWindow[i].RefreshObjectiveOnStart(currentObjectives[i].current / currentObjectives[i].requested);
            }
        }
    }

    /// <summary>
    /// Disarms all per-frame checks, then fills each slot with a new definition from the current
    /// level. Below multiplier 21, slot i takes entry i of row currentMultiplier - 1. From 21 on,
    /// the slots take distinct random entries of row 20. Finally it re-syncs unlock-based goals
    /// without raising the multiplier.
    /// </summary>
    public void InitObjectives()
    {
        indexOfScore = -1;
        indexOfRun = -1;
        indexOfRunWithoutPowerUp = -1;
        indexOfRunWithoutCoin = -1;
        indexOfRunWithoutRevive = -1;
        indexOfRunWithoutTripping = -1;

        canCheckScoreInGame = false;
        canCheckRan = false;
        canCheckRanWithoutPoweUp = false;
        canCheckRanWithoutAnyCoin = false;
        canCheckRanWithoutRevive = false;
        canCheckRanWithoutTripping = false;

        // Pool of entry indices for row min(currentMultiplier - 1, 20); only the random branch
        // draws from it.
        List<int> definitions = new List<int>();
        for (int i = 0; i < multiplierLevels[Mathf.Min(currentMultiplier - 1, 20)].multiplierData.Length; i++)
        {
            definitions.Add(i);
        }
        for (int i = 0; i < currentObjectives.Length; i++)
        {
            // Random.Range with int bounds excludes the maximum, so index is a valid position
            // while the pool is non-empty. Row 20 therefore needs at least as many entries as
            // there are slots.
            int index = UnityEngine.Random.Range(0, definitions.Count);

            if (currentMultiplier >= 21)
            {
                currentObjectives[i].SetObjective(multiplierLevels[20].multiplierData[definitions[index]].currentAchievement, multiplierLevels[20].multiplierData[definitions[index]].requested, multiplierLevels[20].multiplierData[definitions[index]].resetOnRestart, false);
                objectivesInPause[i].SetObjective(multiplierLevels[20].multiplierData[definitions[index]].currentAchievement, multiplierLevels[20].multiplierData[definitions[index]].requested, multiplierLevels[20].multiplierData[definitions[index]].resetOnRestart, false);
                objectivesInObjectivesInGameWindow[i].SetObjective(multiplierLevels[20].multiplierData[definitions[index]].currentAchievement, multiplierLevels[20].multiplierData[definitions[index]].requested, multiplierLevels[20].multiplierData[definitions[index]].resetOnRestart, false);
                // The entry index is stored so that SaveObjectives and LoadObjectives can rebuild
                // this slot later.
                currentObjectives[i].index = definitions[index];
                // Removing the drawn value stops two slots from sharing an entry. The pool values
                // are unique, so Remove finds exactly the one drawn.
                definitions.Remove(definitions[index]);//This 20 is the index of multiplier
            }
            else
            {
                // Below level 21 the slot number doubles as the entry index, so the row needs at
                // least three entries.
                currentObjectives[i].SetObjective(multiplierLevels[currentMultiplier - 1].multiplierData[i].currentAchievement, multiplierLevels[currentMultiplier - 1].multiplierData[i].requested, multiplierLevels[currentMultiplier - 1].multiplierData[i].resetOnRestart, false);
                objectivesInPause[i].SetObjective(multiplierLevels[currentMultiplier - 1].multiplierData[i].currentAchievement, multiplierLevels[currentMultiplier - 1].multiplierData[i].requested, multiplierLevels[currentMultiplier - 1].multiplierData[i].resetOnRestart, false);
                objectivesInObjectivesInGameWindow[i].SetObjective(multiplierLevels[currentMultiplier - 1].multiplierData[i].currentAchievement, multiplierLevels[currentMultiplier - 1].multiplierData[i].requested, multiplierLevels[currentMultiplier - 1].multiplierData[i].resetOnRestart, false);
                currentObjectives[i].index = i;
            }
            // Same arming as in LoadObjectives, applied to every slot because none starts
            // completed.
            switch (currentObjectives[i].currentObjective)
            {
                case ObjectiveType.RUN:
                    indexOfRun = i;
                    canCheckRan = true;
                    break;

                case ObjectiveType.SCORE:
                    indexOfScore = i;
                    canCheckScoreInGame = true;
                    break;

                case ObjectiveType.RUN_WITHOUT_COIN:
                    indexOfRunWithoutCoin = i;
                    canCheckRanWithoutAnyCoin = true;
                    distanceWithoutCoin = 0;
                    break;

                case ObjectiveType.RUN_WITHOUT_POWERUP:
                    indexOfRunWithoutPowerUp = i;
                    canCheckRanWithoutPoweUp = true;
                    distanceWithoutPowerUp = 0;
                    break;

                case ObjectiveType.RUN_WITHOUT_REVIVE:
                    indexOfRunWithoutRevive = i;
                    canCheckRanWithoutRevive = true;
                    distanceWithoutRevive = 0;
                    break;

                case ObjectiveType.RUN_WITHOUT_TRIPPING:
                    indexOfRunWithoutTripping = i;
                    canCheckRanWithoutTripping = true;
                    distanceWithoutTrip = 0;
                    break;
            }
        }

        // With false, these only copy the unlock counts into matching new goals, which may
        // complete some goals at once. The multiplier increase in them requires true.
        AddBounghtPowerUp(false);
        AddBoughtOutfits(false);

    }

    /// <summary>
    /// Completion feedback: fires the animator's In trigger, plays the achievement sound and calls
    /// SetActive on the given copy. Callers pass the pause copy and activate the window copy
    /// themselves.
    /// </summary>
    public void ObjectiveCompleted(ObjectiveData objective)
    {
        objectivesAnimator.SetTrigger("In");
        AudioControllerScript.Instance.PlayAchievement();
        objective.SetActive();
    }

    /// <summary>
    /// Sends one progress value to all three copies of a slot, unclamped.
    /// </summary>
    public void UpdateProgressValues(int index, float progress)
    {
        currentObjectives[index].UpdateProgressBar(progress);
        objectivesInObjectivesInGameWindow[index].UpdateProgressBar(progress);
        objectivesInPause[index].UpdateProgressBar(progress);
    }

    /// <summary>
    /// Slot chosen by the latest SkipObjective call; UpdateObjectivesAfterSkip acts on this slot.
    /// </summary>
    public int currentSkippingObjective;
    /// <summary>
    /// Fixed-slot entry points that call SkipObjective with 0, 1 or 2.
    /// </summary>
    public void SkipObjective1()
    {
        SkipObjective(0);
    }

    public void SkipObjective2()
    {
        SkipObjective(1);
    }

    public void SkipObjective3()
    {
        SkipObjective(2);
    }

    /// <summary>
    /// Remembers the slot, then decides how to skip. It calls OpenSkipWindow(true) if the slot's
    /// skipAd object is active, OpenSkipWindow(false) if the coin total is at least 5000, and
    /// otherwise blinks that slot's cost text. For example, 4999 coins with skipAd hidden gives the
    /// blink.
    /// </summary>
    public void SkipObjective(int value)
    {
        currentSkippingObjective = value;
        if (currentObjectives[value].skipAd.activeSelf)
        {
            UIController.Instance.OpenSkipWindow(true);
        }
        else if(UIController.Instance.totalCoins >= 5000)
        {
            UIController.Instance.OpenSkipWindow(false);
        }
        else
        {
            UIController.Instance.skipCostTexts[value].gameObject.GetComponent<InsufficientScript>().StartBlinking();
        }
    }

    /// <summary>
    /// Day of year of the most recent skip. ObjectivesInScoreLoad compares it with today to allow
    /// one skip per day.
    /// </summary>
    private int lastSkipDay;

    /// <summary>
    /// Finishes a skip of currentSkippingObjective. It closes the window, activates all three
    /// copies of that slot and records today as the skip day. It then hides every visible skip
    /// button so no second skip is offered today, and animates the bar.
    /// </summary>
    public void UpdateObjectivesAfterSkip()
    {
        UIController.Instance.skipWindow.SetActive(false);
        currentObjectives[currentSkippingObjective].SetActive();
        objectivesInObjectivesInGameWindow[currentSkippingObjective].SetActive();
        objectivesInPause[currentSkippingObjective].SetActive();
        lastSkipDay = DateTime.Now.DayOfYear;
        

        for (int i = 0; i < currentObjectives.Length; i++)
        {
            // Other slots that were offering a skip fall back to the not-completed sprite at full
            // size.
            if (currentObjectives[i].skipButton.activeSelf)
            {
                currentObjectives[i].skipButton.SetActive(false);
                currentObjectives[i].notCompletedSprite.transform.localScale = Vector3.one;
                currentObjectives[i].notCompletedSprite.gameObject.SetActive(true);

            }
        }

        // The coroutine counts isCompleted flags before its first yield, so the skipped slot
        // counts only if its flag is already set at this point.
        StartCoroutine(UpdateProgreeBar());
    }

    /// <summary>
    /// Bar animation for one newly completed slot: the bar jumps to (count - 1) thirds of the full
    /// width, then grows by one third over 30 steps. For example, width 300 and count 2 start at
    /// 100 and end at 200. With three completed, the multiplier rises before the animation starts.
    /// </summary>
    IEnumerator UpdateProgreeBar()
    {
        int count = 0;
        for (int i = 0; i < currentObjectives.Length; i++)
        {
            if (currentObjectives[i].isCompleted)
            {
                count++;
            }
        }
        objectivesBar.dimensions = new Vector2(((_fXMaxValue / 3) * (count - 1)), objectivesBar.dimensions.y);

        if (count >= 3)
        {
            newMultiplierParticle.SetActive(true);
            currentMultiplier++;
            AudioControllerScript.Instance.PlayMultiplier();
        }

        // The loop body runs exactly once; the range only fixes the starting index.
        for (int i = count - 1; i < count; i++)
        {
            for (int j = 0; j < 30; j++)
            {
                if(!UIController.Instance.canSkipScoreAnim)
                yield return new WaitForFixedUpdate();
                objectivesBar.dimensions = new Vector2(objectivesBar.dimensions.x + 1f / 30f * (_fXMaxValue / 3), objectivesBar.dimensions.y);
            }

        }
        yield return null;
    }

    // Update is called once per frame
    void Update()
    {

        #region Run

        // Update runs every frame and checks the six armed goal types in turn, all in the same
        // way. A goal completes only when strictly greater than requested: distance 500 on a 500
        // goal does not complete, but 500.1 does. On completion the slot is marked done, disarmed
        // and its bars set to 1. Its index becomes -1, so the progress update after it is skipped
        // that frame.
        if (canCheckRan)
        {
            if (UIController.Instance.distanceRun > currentObjectives[indexOfRun].requested)
            {
                ObjectiveCompleted(objectivesInPause[indexOfRun]);
                objectivesInObjectivesInGameWindow[indexOfRun].SetActive();
                currentObjectives[indexOfRun].isCompleted = true;
                canCheckRan = false;
                UpdateProgressValues(indexOfRun, 1f);
                indexOfRun = -1;

            }

            if (indexOfRun >= 0)
            {
                // Until completion the bars show the plain ratio; 240 run against a goal of 600
                // gives 0.4.
                UpdateProgressValues(indexOfRun, UIController.Instance.distanceRun / currentObjectives[indexOfRun].requested);
            }
        }

        #endregion

        #region Score

        if (canCheckScoreInGame)
        {
            // Score goals use the same strict comparison, against UIController.score.
            if (UIController.Instance.score > currentObjectives[indexOfScore].requested)
            {
                ObjectiveCompleted(objectivesInPause[indexOfScore]);
                objectivesInObjectivesInGameWindow[indexOfScore].SetActive();
                currentObjectives[indexOfScore].isCompleted = true;
                canCheckScoreInGame = false;
                UpdateProgressValues(indexOfScore, 1f);
                indexOfScore = -1;
            }

            if (indexOfScore >= 0)
            {
                UpdateProgressValues(indexOfScore, UIController.Instance.score / currentObjectives[indexOfScore].requested);

            }
        }
        #endregion

        #region Run WITHOUT_COIN

        if (canCheckRanWithoutAnyCoin)
        {
            // Progress is the distance since the baseline; with a baseline of 0 this matches the
            // plain run goal.
            if ((UIController.Instance.distanceRun - distanceWithoutCoin) > currentObjectives[indexOfRunWithoutCoin].requested)
            {
                ObjectiveCompleted(objectivesInPause[indexOfRunWithoutCoin]);
                objectivesInObjectivesInGameWindow[indexOfRunWithoutCoin].SetActive();
                currentObjectives[indexOfRunWithoutCoin].isCompleted = true;
                canCheckRanWithoutAnyCoin = false;
                UpdateProgressValues(indexOfRunWithoutCoin, 1f);
                indexOfRunWithoutCoin = -1;

            }

            if (indexOfRunWithoutCoin >= 0)
            {
                UpdateProgressValues(indexOfRunWithoutCoin, (UIController.Instance.distanceRun - distanceWithoutCoin) / currentObjectives[indexOfRunWithoutCoin].requested);
            }
        }
        #endregion

        #region Run WITHOUT POWERUP

        if (canCheckRanWithoutPoweUp)
        {
            if ((UIController.Instance.distanceRun - distanceWithoutPowerUp) > currentObjectives[indexOfRunWithoutPowerUp].requested)
            {
                ObjectiveCompleted(objectivesInPause[indexOfRunWithoutPowerUp]);
                objectivesInObjectivesInGameWindow[indexOfRunWithoutPowerUp].SetActive();
                currentObjectives[indexOfRunWithoutPowerUp].isCompleted = true;
                canCheckRanWithoutPoweUp = false;
                UpdateProgressValues(indexOfRunWithoutPowerUp, 1f);
                indexOfRunWithoutPowerUp = -1;

            }

            if (indexOfRunWithoutPowerUp >= 0)
            {
                UpdateProgressValues(indexOfRunWithoutPowerUp, (UIController.Instance.distanceRun - distanceWithoutPowerUp) / currentObjectives[indexOfRunWithoutPowerUp].requested);
            }
        }
        #endregion

        #region Run WITHOUT TRIPPING

        if (canCheckRanWithoutTripping)
        {
            if ((UIController.Instance.distanceRun - distanceWithoutTrip) > currentObjectives[indexOfRunWithoutTripping].requested)
            {
                ObjectiveCompleted(objectivesInPause[indexOfRunWithoutTripping]);
                objectivesInObjectivesInGameWindow[indexOfRunWithoutTripping].SetActive();
                currentObjectives[indexOfRunWithoutTripping].isCompleted = true;
                canCheckRanWithoutTripping = false;
                UpdateProgressValues(indexOfRunWithoutTripping, 1f);
                indexOfRunWithoutTripping = -1;

            }

            if (indexOfRunWithoutTripping >= 0)
            {
                UpdateProgressValues(indexOfRunWithoutTripping, (UIController.Instance.distanceRun - distanceWithoutTrip) / currentObjectives[indexOfRunWithoutTripping].requested);
            }
        }
        #endregion

        #region Run WITHOUT REVIVE

        if (canCheckRanWithoutRevive)
        {
            if ((UIController.Instance.distanceRun - distanceWithoutRevive) > currentObjectives[indexOfRunWithoutRevive].requested)
            {
                ObjectiveCompleted(objectivesInPause[indexOfRunWithoutRevive]);
                objectivesInObjectivesInGameWindow[indexOfRunWithoutRevive].SetActive();
                currentObjectives[indexOfRunWithoutRevive].isCompleted = true;
                canCheckRanWithoutRevive = false;
                UpdateProgressValues(indexOfRunWithoutRevive, 1f);
                indexOfRunWithoutRevive = -1;

            }

            if (indexOfRunWithoutRevive >= 0)
            {
                UpdateProgressValues(indexOfRunWithoutRevive, (UIController.Instance.distanceRun - distanceWithoutRevive) / currentObjectives[indexOfRunWithoutRevive].requested);

            }
        }
        #endregion
    }


    /// <summary>
    /// With increase true it handles an upgrade purchase; with false it only re-syncs. Only the
    /// first uncompleted upgrade-type slot, checked in order 0, 1, 2, is updated. Its current is
    /// set to unlockedAbilities, and it completes once that reaches requested: with requested 3, a
    /// count going from 2 to 3 completes it. The bars update only on completion.
    /// </summary>
    public void AddBounghtPowerUp(bool increase)
    {
        if (increase)
        {
            unlockedAbilities++;
        }
        bool isObjectiveCompleted = false;
        // Because this is an else-if chain, a second upgrade-type slot is not touched until the
        // first one completes.
        if ((currentObjectives[0].currentObjective == ObjectiveType.FULLY_UPGRADED_POWERUP || currentObjectives[0].currentObjective == ObjectiveType.FULLY_UPGRADED_ALL_POWERUPS) && !currentObjectives[0].isCompleted)
        {
            currentObjectives[0].current = unlockedAbilities;
            if (currentObjectives[0].current >= currentObjectives[0].requested)
            {
                UpdateProgressValues(0, (currentObjectives[0].current / currentObjectives[0].requested));
                currentObjectives[0].isCompleted = true;
                ObjectiveCompleted(objectivesInPause[0]);
                objectivesInObjectivesInGameWindow[0].SetActive();
                isObjectiveCompleted = true;
            }
        }
        else if ((currentObjectives[1].currentObjective == ObjectiveType.FULLY_UPGRADED_POWERUP || currentObjectives[1].currentObjective == ObjectiveType.FULLY_UPGRADED_ALL_POWERUPS) && !currentObjectives[1].isCompleted)
        {
            currentObjectives[1].current = unlockedAbilities;
            if (currentObjectives[1].current >= currentObjectives[1].requested)
            {
                UpdateProgressValues(1, (currentObjectives[1].current / currentObjectives[1].requested));
                currentObjectives[1].isCompleted = true;
                ObjectiveCompleted(objectivesInPause[1]);
                objectivesInObjectivesInGameWindow[1].SetActive(); 
                isObjectiveCompleted = true;
            }
        }
        else if ((currentObjectives[2].currentObjective == ObjectiveType.FULLY_UPGRADED_POWERUP || currentObjectives[2].currentObjective == ObjectiveType.FULLY_UPGRADED_ALL_POWERUPS) && !currentObjectives[2].isCompleted)
        {
            currentObjectives[2].current = unlockedAbilities;
            if (currentObjectives[2].current >= currentObjectives[2].requested)
            {
                currentObjectives[2].isCompleted = true;
                UpdateProgressValues(2, (currentObjectives[2].current / currentObjectives[2].requested));
                objectivesInObjectivesInGameWindow[2].SetActive();
                ObjectiveCompleted(objectivesInPause[2]);
                isObjectiveCompleted = true;
            }
        }

        // The multiplier rises here only when this call finished the last open slot on a real
        // purchase. The bar is then filled at once rather than animated, and every main slot is
        // set to 1 and activated.
        if (currentObjectives[0].isCompleted && currentObjectives[1].isCompleted && currentObjectives[2].isCompleted && isObjectiveCompleted && increase)
        {
            objectivesBar.dimensions = new Vector2(_fXMaxValue, objectivesBar.dimensions.y);
            newMultiplierParticle.SetActive(true);
            currentMultiplier++;
            for (int i = 0; i < currentObjectives.Length; i++)
            {
                UpdateProgressValues(i, 1f);

                currentObjectives[i].SetActive();
            }

        }
    }


    /// <summary>
    /// Same pattern as AddBounghtPowerUp, but for outfit goals driven by unlockedOutfits. The first
    /// uncompleted outfit-type slot, in order 0, 1, 2, takes the count and completes once it
    /// reaches requested.
    /// </summary>
    public void AddBoughtOutfits(bool increase)
    {
        if (increase)
        {
            unlockedOutfits++;
        }
        bool isObjectiveCompleted = false;
        if ((currentObjectives[0].currentObjective == ObjectiveType.UNLOCK_OUTFIT || currentObjectives[0].currentObjective == ObjectiveType.UNLOCK_TWO_OUTFITS) && !currentObjectives[0].isCompleted)
        {
            currentObjectives[0].current = unlockedOutfits;
            if (currentObjectives[0].current >= currentObjectives[0].requested)
            {
                currentObjectives[0].isCompleted = true;
                ObjectiveCompleted(objectivesInPause[0]);
                objectivesInObjectivesInGameWindow[0].SetActive();
                isObjectiveCompleted = true;
            }
        }
        else if ((currentObjectives[1].currentObjective == ObjectiveType.UNLOCK_OUTFIT || currentObjectives[1].currentObjective == ObjectiveType.UNLOCK_TWO_OUTFITS) && !currentObjectives[1].isCompleted)
        {
            currentObjectives[1].current = unlockedOutfits;
            if (currentObjectives[1].current >= currentObjectives[1].requested)
            {
                currentObjectives[1].isCompleted = true;
                ObjectiveCompleted(objectivesInPause[1]);
                objectivesInObjectivesInGameWindow[1].SetActive();
                isObjectiveCompleted = true;
            }
        }
        else if ((currentObjectives[2].currentObjective == ObjectiveType.UNLOCK_OUTFIT || currentObjectives[2].currentObjective == ObjectiveType.UNLOCK_TWO_OUTFITS) && !currentObjectives[2].isCompleted)
        {
            currentObjectives[2].current = unlockedOutfits;
            if (currentObjectives[2].current >= currentObjectives[2].requested)
            {
                currentObjectives[2].isCompleted = true;
                objectivesInObjectivesInGameWindow[2].SetActive();
                ObjectiveCompleted(objectivesInPause[2]);
                isObjectiveCompleted = true;
            }
        }

        // The multiplier rises only for a purchase that finishes the last open slot.
        if (currentObjectives[0].isCompleted && currentObjectives[1].isCompleted && currentObjectives[2].isCompleted && isObjectiveCompleted && increase)
        {
            objectivesBar.dimensions = new Vector2(_fXMaxValue, objectivesBar.dimensions.y);
            newMultiplierParticle.SetActive(true);
            currentMultiplier++;
            for (int i = 0; i < currentObjectives.Length; i++)
            {
                UpdateProgressValues(i, 1f);

                currentObjectives[i].SetActive();
            }

        }
    }

    /// <summary>
    /// Adds value to the first uncompleted slot of the given type, checking slots in order 0, 1, 2.
    /// That slot completes once it reaches requested, and its bars update on every call. The ratio
    /// is not clamped: current 8 plus 5 against 10 sends 1.3. If no slot matches, nothing changes,
    /// and this method never raises the multiplier.
    /// </summary>
    public void AddValue(ObjectiveType increaseType, int value)
    {
        if (currentObjectives[0].currentObjective == increaseType && !currentObjectives[0].isCompleted)
        {
            currentObjectives[0].current += value;
            if (currentObjectives[0].current >= currentObjectives[0].requested)
            {
                currentObjectives[0].isCompleted = true;
                ObjectiveCompleted(objectivesInPause[0]);
                objectivesInObjectivesInGameWindow[0].SetActive();
            }

            UpdateProgressValues(0, (currentObjectives[0].current / currentObjectives[0].requested));
        }
        else if (currentObjectives[1].currentObjective == increaseType && !currentObjectives[1].isCompleted)
        {
            currentObjectives[1].current += value;
            if (currentObjectives[1].current >= currentObjectives[1].requested)
            {
                currentObjectives[1].isCompleted = true;
                ObjectiveCompleted(objectivesInPause[1]);
                objectivesInObjectivesInGameWindow[1].SetActive();
            }
            UpdateProgressValues(1, (currentObjectives[1].current / currentObjectives[1].requested));
        }
        else if (currentObjectives[2].currentObjective == increaseType && !currentObjectives[2].isCompleted)
        {
            currentObjectives[2].current += value;
            if (currentObjectives[2].current >= currentObjectives[2].requested)
            {
                currentObjectives[2].isCompleted = true;
                objectivesInObjectivesInGameWindow[2].SetActive();
                ObjectiveCompleted(objectivesInPause[2]);
            }
            UpdateProgressValues(2, (currentObjectives[2].current / currentObjectives[2].requested));
        }
    }
    #endregion

    #region PrivateMembers

    /// <summary>
    /// Backing field for Instance, written only in Awake.
    /// </summary>
    static ObjectivesController _instance;

    /// <summary>
    /// Usage counters, saved and loaded with the objectives under their own keys.
    /// </summary>
    public int numberOfGames;
    public int abilitiesUsed;
    public int reviveUsed;
    public int headStartUse;
    #endregion

    /// <summary>
    /// Registers this component as Instance. Unity runs Awake before Start, so other scripts can
    /// reach it from their own Start.
    /// </summary>
    void Awake()
    {
        _instance = this;
    }


}
