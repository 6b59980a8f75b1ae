/*
 * Holds one objective's state and drives its HUD row: the target type and amount, the completion
 * flag, the reset rule and a retry counter. SetObjective sets it up first, recording the
 * completion state, type, target and reset flag, then filling the label through ChangeText.
 * RefreshObjectiveOnStart is meant for each run start: it may clear progress, counts the attempt
 * and redraws the label and bar. SetActive switches the row to its completed look, and
 * UpdateProgressBar turns a 0–1 fraction into the bar's width.
 */
using UnityEngine;
using TMPro;

public class ObjectiveData : MonoBehaviour
{
    //Stuff needed to be known in specific achievements
    public ObjectiveType currentObjective; //Current objective type to achieve
    public float requested; //How much of Objective Type is to be achieved
    /// <summary>
    /// Only RefreshObjectiveOnStart writes this here, setting it to 0; the bar never reads it and
    /// shows only the fraction passed in by the caller.
    /// </summary>
    public float current; //How much of Objective Type do we have currently
    public bool isCompleted; //Is this objective completed?
    public bool resetOnRestart; //Should we reset on restart?
    public int index; //Reference to where this was spawned/created

    //Stuff needed on UI/HUD
    public TextMeshPro text; //Text on GUI to display which objective we have
    /// <summary>
    /// Alpha is 1 when completed and 0.5 when not; SetObjective and SetActive set it.
    /// </summary>
    public tk2dSprite trophy; //Trophy sprite, dimmed while the objective is not completed
    public GameObject skipButton; //Skip Button
    public GameObject skipCoins; //Skip Coins Button
    public GameObject skipAd; //Skip Ad Button
    public tk2dSprite completedSprite; //Sprite shown when Achievement Completed
    public tk2dSprite notCompletedSprite; //Sprite shown when Achievement is not Completed Yet
    public tk2dSlicedSprite progressBar; //Sliced sprite to visualize progress towards completion

    /// <summary>
    /// Goes up by one on each RefreshObjectiveOnStart call, completed or not, and goes back to 0
    /// only when SetObjective sets up an uncompleted objective.
    /// </summary>
    public int numberOfTryings = 0; //Number of tryings for this achievement

    //Only to be run on setting up an objective
    public void SetObjective(ObjectiveType objective, float requested, bool reset, bool completed)
    {
        // Neither branch touches the progress bar, so it keeps its old size until
        // UpdateProgressBar is next called.
        if(completed)
        {
            isCompleted = true;
            trophy.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            completedSprite.gameObject.SetActive(true);
            notCompletedSprite.gameObject.SetActive(false);
        }
        else
        {
            isCompleted = false;
            trophy.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
            completedSprite.gameObject.SetActive(false);
            notCompletedSprite.gameObject.SetActive(true);
            // Only an uncompleted objective has its count cleared; setting up an already completed
            // one keeps the old count.
            numberOfTryings = 0;
        }

        //Make sure button is turned off when not in use!
        skipButton.SetActive(false);
        // These must be assigned before ChangeText below, which reads currentObjective and
        // requested to build the label.
        currentObjective = objective;
        this.requested = requested;
        resetOnRestart = reset;
        //Change text according to objective
        ChangeText();
    }

    /// <summary>
    /// Takes a fraction of the target, where 1 means done, and sizes the bar to match; it does not
    /// read current or requested.
    /// </summary>
    public void UpdateProgressBar(float progress)
    {
        // Values above 1 are cut back so the bar never grows past its full width of 428. Negative
        // values are not raised to 0; they fall under the hide rule below instead.
        if (progress > 1)
        {
            progress = 1;
        }

        // A completed objective always shows a full bar, whatever fraction was passed in.
        if (isCompleted)
        {
            progress = 1;
        }

        // Very small fractions hide the bar entirely. For example, 0.03 hides it, while 0.5 shows
        // it 214 wide (0.5 × 428) and 15 high.
        if (progress < 0.04f && !isCompleted)
        {
            progressBar.gameObject.SetActive(false);
        }
        else
        {
            progressBar.gameObject.SetActive(true);
            progressBar.dimensions = new Vector2(progress * 428, 15);
        }
    }

    /// <summary>
    /// Marks the objective as done. It sets the same trophy and sprite state as the completed
    /// branch of SetObjective, and also fills the bar. It leaves current and numberOfTryings as
    /// they are.
    /// </summary>
    public void SetActive()
    {
        isCompleted = true;
        trophy.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        //Make sure button is turned off when not in use!
        skipButton.SetActive(false);
        completedSprite.gameObject.SetActive(true);
        notCompletedSprite.gameObject.SetActive(false);
        UpdateProgressBar(1);
    }

    /// <summary>
    /// Clears current only when the objective is still open and resetOnRestart is set; a completed
    /// objective keeps its value. The bar is drawn from the progress argument, not from current.
    /// </summary>
    public void RefreshObjectiveOnStart(float progress)
    {
        if (!isCompleted && resetOnRestart)
        {
            current = 0;
        }

        // The attempt is counted before the label and bar are redrawn.
        numberOfTryings += 1;
        ChangeText();

        UpdateProgressBar(progress);
    }

    /// <summary>
    /// Picks a localized template by objective type from LanguageControllerScript and swaps every
    /// "[X]" for requested. The number is formatted by float.ToString, so 500 prints as "500" and
    /// 2.5 as "2.5", using the current culture's decimal separator. A type not listed in the switch
    /// leaves the label text unchanged.
    /// </summary>
    public void ChangeText()
    {
        switch (currentObjective)
        {
            // Each case differs only in the language index it reads; to support a new
            // ObjectiveType, add a case here with its index, or its label will keep whatever text
            // it had before.
            case ObjectiveType.RUN:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(51).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.COLLECT_COIN:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(64).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.COLLECT_POWER_UP:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(67).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.COLLECT_MAGNET:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(81).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.COLLECT_IDOL:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(87).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.USE_ABILITY:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(95).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.USE_HEADSTART:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(134).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.PLAY_GAME:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(106).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.FALL_INTO_THE_WATER:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(124).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.CLOSE_UPS:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(126).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.HIT_BOMB:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(133).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.FULLY_UPGRADED_POWERUP:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(77).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.FULLY_UPGRADED_ALL_POWERUPS:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(79).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.MISSED_POWERUP:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(120).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.DIE_WITH_MAGNET:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(118).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.SCORE:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(101).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.USE_REVIVE:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(136).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.RUN_WITHOUT_TRIPPING:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(130).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.RUN_WITHOUT_POWERUP:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(112).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.UNLOCK_OUTFIT:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(89).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.UNLOCK_TWO_OUTFITS:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(91).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.RUN_WITHOUT_COIN:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(128).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.COLLECT_SILVER_COIN:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(65).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.COLLECT_GOLDEN_COIN:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(66).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.COLLECT_INVULNERABILITY:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(85).Replace("[X]", (requested).ToString());
                    break;
                }
            case ObjectiveType.RUN_WITHOUT_REVIVE:
                {
                    text.text = LanguageControllerScript.Instance.GetTextOnIndex(114).Replace("[X]", (requested).ToString());
                    break;
                }
        }
    }
	
}
