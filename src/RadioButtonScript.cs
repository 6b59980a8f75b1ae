/*
 * Shows the tutorial on/off choice as two sliced sprites, white for the selected one and grey 0.4
 * for the other, read from UIController.Instance.tutorialOn in Start and on every enable.
 * TutorialOn and TutorialOff set that flag, show or hide UIController's tutorial object and play a
 * click. Whenever the tutorial is on, its stage is reset to 0.
 */
using UnityEngine;

public class RadioButtonScript : MonoBehaviour {

    public tk2dSlicedSprite tutorialButtonOn;
    public tk2dSlicedSprite tutorialButtonOff;

	// Use this for initialization
	void Start () 
    {
        if (UIController.Instance.tutorialOn)
        {
            tutorialButtonOn.color = new Color(1, 1, 1, 1);
            tutorialButtonOff.color = new Color(0.4f,0.4f,0.4f, 1);
            // Reopening the panel with the tutorial on restarts it from stage 0.
            UIController.Instance.tutorialStage = 0;
        }
        else 
        { 
            tutorialButtonOff.color = new Color(1, 1, 1, 1);
            tutorialButtonOn.color = new Color(0.4f,0.4f,0.4f, 1);
        }
	}
	
    /// <summary>
    /// On the first enable Unity runs OnEnable before Start, so both repaint then.
    /// </summary>
    void OnEnable()
    {
        if (UIController.Instance.tutorialOn)
        {
            tutorialButtonOn.color = new Color(1, 1, 1, 1);
            tutorialButtonOff.color = new Color(0.4f,0.4f,0.4f, 1);
            UIController.Instance.tutorialStage = 0;
        }
        else 
        { 
            tutorialButtonOff.color = new Color(1, 1, 1, 1);
            tutorialButtonOn.color = new Color(0.4f,0.4f,0.4f, 1);
        }
    }

   public void TutorialOn()
    {
        UIController.Instance.tutorialObject.SetActive(true);
        UIController.Instance.tutorialOn = true;
        UIController.Instance.tutorialStage = 0;

        tutorialButtonOn.color = new Color(1, 1, 1, 1);
        tutorialButtonOff.color = new Color(0.4f, 0.4f, 0.4f, 1);

        AudioControllerScript.Instance.PlayClickButton();
    }

    public void TutorialOff()
    {
        UIController.Instance.tutorialObject.SetActive(false);
        UIController.Instance.tutorialOn = false;
        tutorialButtonOff.color = new Color(1, 1, 1, 1);
        tutorialButtonOn.color = new Color(0.4f, 0.4f, 0.4f, 1);

        AudioControllerScript.Instance.PlayClickButton();
    }

}
