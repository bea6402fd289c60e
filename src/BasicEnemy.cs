using UnityEngine;

/// <summary>
/// While active, an enemy counts in the mode's active_enemies and adds 1 to its diminishPower; going
/// inactive it takes both back and lets the mode spawn.
/// </summary>
public class BasicEnemy : MonoBehaviour
{
    public static int orbChance;
    public static int lifeChance;
    public static int bombChance;
    public static float ENEMY_HP_multiplier = 1.0f;
    public static float ENEMY_SPEED_multiplier = 1.0f;

    void OnEnable()
    {
        GameModeManager.instance.active_enemies++;
        GameModeManager.instance.diminishPower++;
    }

    void OnDisable()
    {
        GameModeManager.instance.active_enemies--;
        GameModeManager.instance.diminishPower--;
        GameModeManager.instance.canSpawn();
    }
}
