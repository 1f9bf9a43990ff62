/*
 * Switches between menu and game states, each a State object indexed by its STATE value. It also
 * records which phases are unlocked, along with their buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu_StateMachine : MonoBehaviour
{
    public static Menu_StateMachine instanceMenu;

    public STATE state;
    

    public State[] stateGameObjectList;

    public bool[] availablePhases;
    public Button[] availablePhasesButtons;

    // Start is called before the first frame update
    void Start()
    {
        if (instanceMenu != null)
        {
            Debug.Log("Singleton twice");
            return;
        }
        instanceMenu = this;
        SetState(STATE.MENU);
        ActiverPhase(0);
    }

    //Methods used for Buttons
    public void SetState(STATE newState)
    {
        // The old state exits and is hidden before the new one is shown and initialised. Choosing
        // the current state again restarts it.
        stateGameObjectList[(int)state].Exit();
        stateGameObjectList[(int)state].gameObject.SetActive(false);
        stateGameObjectList[(int)newState].gameObject.SetActive(true);
        stateGameObjectList[(int)newState].Init();
        state = newState;
    }

    public STATE GetState()
    {
        return state;
    }

    public void ActiverPhase(int phaseID)
    {
        // phaseID must be a valid index in both arrays.
        availablePhases[phaseID] = true;
        availablePhasesButtons[phaseID].enabled = true;
    }
}
