/*
 * Entering the menu clears the current level whenever a level manager exists.
 */
using UnityEngine;

public class Menu_State : State
{
    public override void Init()
    {
        if (LevelManager.Instance)
        {
            LevelManager.Instance.DestroyLevel();
        }
    }

    public override void Exit()
    {
    }

}
