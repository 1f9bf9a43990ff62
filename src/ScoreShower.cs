/*
 * Other code reaches these counters through the static Instance set in Awake and adds to them,
 * while Update advances the clock and rewrites the HUD text each frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the points, deaths and time of the game and shows them on the HUD.
/// </summary>
public class ScoreShower : MonoBehaviour
{
    public static ScoreShower Instance;

    public int humanPoints;
    public int machinePoints;
    public int death;
    public float time;
    public GameObject HandInfos;
    public Text scoreText;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        time += Time.deltaTime;
        // The cast drops the fraction, so 12.9 seconds shows as 12.
        scoreText.text = "Humain : " + humanPoints + "  Machine : " + machinePoints + "  Morts : " + death + "  Temps : " + (int)time;
    }

    public void AddPoints(int human, int machine)
    {
        humanPoints += human;
        machinePoints += machine;
    }

    public void AddDeath()
    {
        death++;
    }

    /// <summary>
    /// Zeroing time as well restarts the shown clock from 0.
    /// </summary>
    public void Reset()
    {
        humanPoints = 0;
        machinePoints = 0;
        death = 0;
        time = 0;
    }
}
