using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game HUD: Invasion's world life, the timer and the progress bar.
/// </summary>
public class InGameView : MonoBehaviour
{
    public Image otherLife;
    public Text timerText;
    public Image progressBar;
}
