using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps each phase's result in the Score screen's text for that phase.
/// </summary>
public class ScoreSaver : MonoBehaviour
{
    public static ScoreSaver Instance;

    public Text[] phaseTexts;

    void Awake()
    {
        Instance = this;
    }

    public void UpdateScore(int phaseID, int humanPoints, int machinePoints, int time, int death)
    {
        phaseTexts[phaseID].text = "Phase " + (phaseID + 1) + " : Humain " + humanPoints + ", Machine " + machinePoints + ", Temps " + time + " s, Morts " + death;
    }
}
