using UnityEngine;

/// <summary>
/// Keeps the game state. A mission that completes without success destroys the planet.
/// </summary>
public class Game : MonoSingleton<Game>
{
    public GameStateType state = GameStateType.IN_GAME;

    public void ChangeState(GameStateType newState)
    {
        state = newState;
        Debug.Log("Game state: " + state);
        if (state == GameStateType.MISSION_COMPLETE && !Core.instance.isSuccess)
        {
            GameModeManager.instance.DestroyPlanet();
        }
    }
}
