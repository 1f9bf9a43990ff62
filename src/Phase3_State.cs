using UnityEngine;

/// <summary>
/// A state whose entry and exit both do nothing.
/// </summary>
public class Phase3_State : State
{

    public override void Init()
    {

    }

    public override void Exit()
    {
    }
}
