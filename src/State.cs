using UnityEngine;

/// <summary>
/// A screen of the menu state machine: Init when it is shown, Exit when it is left.
/// </summary>
public abstract class State : MonoBehaviour
{
    public abstract void Init();

    public abstract void Exit();
}
