/*
 * Menu buttons call these handlers, and most of them only ask the menu state machine to switch
 * state. The new-game handler first clears what the previous run left behind.
 */
using UnityEngine;

public class Buttons_State : State
{
    public override void Init()
    {
    }

    public override void Exit()
    {
    }

    public void OnClickPhase1()
    {
        // Boom markers left by earlier deaths are destroyed and the list is cleared, so a new game
        // starts with none of them.
        if (LevelDataManager.levelinstance.boomPrefabs != null && LevelDataManager.levelinstance.boomPrefabs.Count > 0)
        {
            for (int i = 0; i < LevelDataManager.levelinstance.boomPrefabs.Count; i++)
            {
                GameObject.Destroy(LevelDataManager.levelinstance.boomPrefabs[i]);
            }

            LevelDataManager.levelinstance.boomPrefabs.Clear();
        }

        // Clearing the static robot lets the robot built with the new level register itself in its
        // Start. Resetting the door flag puts the doors back at their closed spot.
        Robot_Lvl1.instanceRobot = null;
        Robot_Lvl1.doorOpen = false;
        ScoreShower.Instance.Reset();
        Menu_StateMachine.instanceMenu.SetState(STATE.NEW_GAME);
    }

    public void OnClickScore()
    {
        Menu_StateMachine.instanceMenu.SetState(STATE.SCORE);
    }

    public void OnClickCredits()
    {
        Menu_StateMachine.instanceMenu.SetState(STATE.CREDITS);
    }

    public void OnClickPhase2()
    {
        Menu_StateMachine.instanceMenu.SetState(STATE.PHASE2);
    }

    public void OnClickPhase3()
    {
        Menu_StateMachine.instanceMenu.SetState(STATE.PHASE3);
    }

    public void OnClickQuit()
    {
        Menu_StateMachine.instanceMenu.SetState(STATE.QUIT);
    }

    public void OnClickMenu()
    {
        Menu_StateMachine.instanceMenu.SetState(STATE.MENU);
        SoundManager.PlayMusic("Nuit");
    }

    public void OnClickDefinitiveQuit()
    {
        // Application.Quit does nothing in the editor, so the log line is the only visible effect
        // there.
        Application.Quit();
        Debug.Log("Quitter");
    }


}
