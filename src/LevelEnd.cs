/*
 * When the player enters this trigger, it loads the next level of the phase. After the last level
 * it returns to the menu, unlocks the next phase and saves the score.
 */
using UnityEngine;

public class LevelEnd : MonoBehaviour
{

    public bool nextPhase;

    // Update is called once per frame
    void Update()
    {
        // While nextPhase is set, it repeats the end-of-phase steps of the trigger every frame.
        if (nextPhase)
        {
            Menu_StateMachine.instanceMenu.SetState(STATE.MENU);
            Menu_StateMachine.instanceMenu.ActiverPhase(LevelManager.Instance.m_PhaseID + 1);
            ScoreSaver.Instance.UpdateScore(LevelManager.Instance.m_PhaseID,ScoreShower.Instance.humanPoints,ScoreShower.Instance.machinePoints, (int)ScoreShower.Instance.time, ScoreShower.Instance.death);
        }
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("Player"))
        {
            Robot_Lvl1.doorOpen = false;

            // Levels 0 to 2 make up a phase. From level 1 the trigger loads level 2, and from
            // level 2 the phase ends.
            if (LevelManager.Instance.m_CurrentLevelID < 2)
            {


                LevelManager.Instance.CreateLevel(LevelManager.Instance.m_CurrentLevelID + 1);
                SoundManager.PlaySound("Voice07");
            }
            else //end of phase
            {
                Menu_StateMachine.instanceMenu.SetState(STATE.MENU);
                Menu_StateMachine.instanceMenu.ActiverPhase(LevelManager.Instance.m_PhaseID + 1);
                ScoreSaver.Instance.UpdateScore(LevelManager.Instance.m_PhaseID, ScoreShower.Instance.humanPoints, ScoreShower.Instance.machinePoints, (int)ScoreShower.Instance.time, ScoreShower.Instance.death);
            }

        }
    }

}
