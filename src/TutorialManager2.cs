using UnityEngine;

/// <summary>
/// The tutorial's movement, shooting and boost lessons. Each update moves that lesson one step
/// toward 1 while the mode is TUTORIAL_MODE and the lesson is unfinished; otherwise it changes
/// nothing and gives -1, "no tutorial text to update".
/// </summary>
public class TutorialManager2 : MonoSingleton<TutorialManager2>
{
    public float movementProgress = 0f;
    public float shootingProgress = 0f;
    public float boostProgress = 0f;
    public float step = 0.01f;

    public void OnMovementUpdate()
    {
        Advance(ref movementProgress);
    }

    public float OnShootingUpdate()
    {
        return Advance(ref shootingProgress);
    }

    public float OnBoostUpdate()
    {
        return Advance(ref boostProgress);
    }

    float Advance(ref float progress)
    {
        if (GameModeManager.instance._gameMode != GameModeManager.GameModes.TUTORIAL_MODE || progress >= 1f)
        {
            return -1;
        }
        progress = Mathf.Clamp(progress + step, 0f, 1f);
        return progress;
    }
}
