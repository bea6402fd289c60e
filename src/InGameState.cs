using UnityEngine;

/// <summary>
/// Joins the mode to the HUD and sends the first wave.
/// </summary>
public class InGameState : MonoBehaviour
{
    public InGameView igv;

    void Start()
    {
        GameModeManager mode = GameModeManager.instance;
        mode.AddUIReferences(igv);
        mode.onArcadeModeProgressDelegate = OnProgress;
        mode.canSpawn();
    }

    void OnProgress(float progress)
    {
        igv.progressBar.fillAmount = progress;
    }
}
