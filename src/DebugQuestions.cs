using UnityEngine;

public class DebugQuestions : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Re-enables robot movement after a question.
    /// </summary>
    public void ContinueGame()
    {
        Robot_Lvl1.instanceRobot.SetBoolDeplacement(true);
    }
}
