/// <summary>
/// The outcome of the round: success until a mode says otherwise, and whether the game is over.
/// </summary>
public class Core : MonoSingleton<Core>
{
    public bool isSuccess = true;
    public bool isGameOver = false;

    public void EndGame()
    {
        isGameOver = true;
    }
}
