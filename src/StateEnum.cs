/// <summary>
/// The screens, in the order of Menu_StateMachine.stateGameObjectList; MENU comes first because it is the default state.
/// </summary>
public enum STATE
{
    MENU,
    NEW_GAME,
    SCORE,
    CREDITS,
    PHASE2,
    PHASE3,
    QUIT
}
