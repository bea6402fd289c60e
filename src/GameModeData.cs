/*
 * Holds the serializable wave data that modes spawn from: a StageWave groups WaveInfo entries, and
 * each WaveInfo names an enemy type, its spawn points and a facing that GetFacingDirection turns
 * into a rotation.
 */
using UnityEngine;

[System.Serializable]
public struct WaveInfo
{
    public enum FACING
    {
        FORWARD,
        BACK,
        LEFT,
        RIGHT,
        RANDOM,
        CENTER
    }

    public EnemyType enemyType;
    public Transform[] spawnPoint;
    public FACING facing;

    public WaveInfo(EnemyType enemyType, Transform[] spawnPoint, FACING facing)
    {
        this.enemyType = enemyType;
        this.spawnPoint = spawnPoint;
        this.facing = facing;
    }
}

[System.Serializable]
public struct StageWave
{
    public WaveInfo[] wave_info;

    public StageWave(WaveInfo[] wave_info)
    {
        this.wave_info = wave_info;
    }
}
