/// <summary>
/// The two states that Game.ChangeState switches between; IN_GAME is the starting value.
/// </summary>
public enum GameStateType
{
    IN_GAME,
    MISSION_COMPLETE
}
