/*
 * Endless defense mode: a timer spawns the first set at random intervals, canSpawn tops up enemies
 * while fewer than 20 are active, and while any enemy is active the world's life drops by
 * diminishPower each frame until it reaches 0 and the mission ends as a failure.
 */
using UnityEngine;
using UnityEngine.UI;

public class InvasionMode : GameModeManager {

    float timer = 0.0f;
    float interval;
    int m_worldLife = 15000;
    int c_worldLife;
    Image worldLifeUI;
    // Use this for initialization

    public override void OnStart()
    {
        base.OnStart();
        initializeMode();
    }

    public override void OnUpdate()
    {
        if(!is_active){return;}

        timer += Time.deltaTime;
        if(timer >= interval)
        {
            SpawnEnemies(_sets[0]);
            // Integer Random.Range excludes its maximum, so the next delay is 1, 2, 3 or 4
            // seconds.
            interval = UnityEngine.Random.Range(1, 5);
            timer = 0.0f;
        }

        if(active_enemies > 0)
        {
            UpdateWorld();
        }
    }

    public override void SpawnEnemies(StageWave enemy)
    {
        WaveInfo[] wave_info = enemy.wave_info;
        int dir = Random.Range(-1,1);
        for(int i = 0; i < wave_info.Length; i++)
        {
            if(dir == 0){dir = 1;}
            // Enemies appear on a sphere of radius 100 around the origin, one per WaveInfo,
            // ignoring its spawn points and facing.
            Vector3 pos = UnityEngine.Random.onUnitSphere * 100f;
            PoolMan.Spawn(wave_info[i].enemyType.ToString(),
                          pos,
                          Quaternion.identity);
        }
    }

    public override void canSpawn()
    {
        base.canSpawn();
        // Picks set 0 or 1, so _sets needs at least two entries.
        int rand = Random.Range(0,2);
        if(active_enemies < 20)
        {
            SpawnEnemies(_sets[rand]);
        }
    }

    public override void AddUIReferences(InGameView igv)
    {
       worldLifeUI = igv.otherLife;

    }

    void initializeMode()
    {
        _mode = this;

        timer = 0.0f;
        interval = 3.0f;
        active_enemies = 0;
        diminishPower = 0;
        c_worldLife = m_worldLife;
        mortalMode = false;
        _gameMode = GameModes.INVASION_MODE;

        BasicEnemy.orbChance = 75;
        BasicEnemy.lifeChance = 3;
        BasicEnemy.bombChance = 5;
    }

    void UpdateWorld()
    {
        // Drains once per frame, so a diminishPower of 5 empties 15000 life in 3000 frames.
        c_worldLife -= diminishPower;
        if(c_worldLife <= 0)
        {
            OnEnd();
            Core.instance.isSuccess = false;
            MonoSingleton<Game>.instance.ChangeState(GameStateType.MISSION_COMPLETE);
        }
        if(worldLifeUI != null)
        {
            worldLifeUI.fillAmount = (float)c_worldLife / m_worldLife;
        }
    }
}
