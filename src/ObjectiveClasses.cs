using UnityEngine;

[System.Serializable]
public class MultiplierStage
{
    /// <summary>
    /// Holds one setting per objective slot; the array starts with three empty entries.
    /// </summary>
    public MultiplierData[] multiplierData = new MultiplierData[3]; //Reference to all the different multiplier settings
}

[System.Serializable]
public class MultiplierData
{
    public ObjectiveType currentAchievement; //Which goal do you need to fulfill?
    public float requested; //Amount of stuff needed
    /// <summary>
    /// When true, unfinished progress is cleared on each restart; completed goals keep theirs.
    /// </summary>
    public bool resetOnRestart = false; //Should the progress reset when restarting, regardless of completeness?
}
