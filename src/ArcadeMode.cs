/*
 * Plays the sets in _sets once, in order: when canSpawn finds no active enemies it spawns the next
 * set and advances _currentWave, and after the last set it calls OnEnd.
 */
using UnityEngine;

public class ArcadeMode : GameModeManager {

    // Boss timer
    public float delay = 7.0f;
    public bool isBossFight = false;


    public override void canSpawn()
    {
        if(active_enemies <= 0)
        {
            active_enemies = 0;
            if (_currentWave < _sets.Count)
            {
                SpawnEnemies(_sets[_currentWave]);
                _currentWave++;
                // Progress is read after the increment, so spawning the third of 10 sets reports
                // 0.3.
                onArcadeModeProgressDelegate(normalizedProgress);
            }
            else
            {
                OnEnd();
            }
        }
    }

    public override void OnStart()
    {
        base.OnStart();
        initializeMode();
        Debug.Log(GameModeManager.instance._gameMode);
    }

    void initializeMode()
    {
        _mode = this;
        isBossFight = false;
        _currentWave = 0;
        _gameMode = GameModes.ARCADE_MODE;

        BasicEnemy.orbChance = 50;
        BasicEnemy.lifeChance = 1;
        BasicEnemy.bombChance = 4;
    }
}
