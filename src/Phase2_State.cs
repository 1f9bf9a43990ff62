/*
 * Entering this state rebuilds level 0 of the current level set; leaving it does nothing.
 */
using UnityEngine;


public class Phase2_State : State
{
    int HumanPoints; //endscreen
    int MachinePoints;
    float Time;
    int Deaths;

    public override void Init()
    {
        LevelManager.Instance.CreateLevel(0);
    }

    public override void Exit()
    {
    }
}
