using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ends the level: runs its actions, saves the progress and goes back to the office map.
/// </summary>
public class LevelFinisher : MonoBehaviour
{
    public List<EventDelegate> actions = new List<EventDelegate>();

    public void FinishLevel()
    {
        foreach (EventDelegate e in actions)
        {
            e.Execute();
        }
        if (LocationsManager.statLevelNUmber > PlayerPrefs.GetInt("LastCompletedLevel"))
        {
            PlayerPrefs.SetInt("LastCompletedLevel", LocationsManager.statLevelNUmber);
            PlayerPrefs.SetString("SaluteOnNewLevel", "True");
        }
        LevelLoader.Instance.Load(null);
    }
}
