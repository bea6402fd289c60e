/*
 * Counts down from 60 seconds, showing minutes and seconds in the HUD timer text, and cycles
 * through _sets in a shuffled order whenever no enemies remain. Each full pass reshuffles and
 * raises the enemy HP and speed multipliers. Once the timer is at 30 seconds rush time starts, and
 * from then the timer dropping below zero ends the mode as a success.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeTrialMode : GameModeManager {

    public float mode_timer;
    public bool is_rush_time;

    public int extend_value = 5;
    int rush_start_time = 30;

    int[] waveOrder;
    int mins;
    float secs;

    Text timerText;
	// Use this for initialization

    public override void OnStart()
    {
        base.OnStart();
        timerText = MonoSingleton<Game>.instance.GetComponent<InGameState>().igv.timerText;
        initializeMode();
    }

    // Update is called once per frame
    public override void OnUpdate()
    {
        if (!is_active) { return; }
        mode_timer -= Time.deltaTime;

        // The cast binds before the division: 75.3 seconds gives 1 minute and 15.3 seconds, shown
        // as 1 : 15.30.
        mins = (int)mode_timer / 60;
        secs = (mode_timer) % 60;

        if (timerText != null)
        {
            timerText.text = mins.ToString() + " : " + string.Format("{0:00.00}", secs);
        }

        // The end check runs only after rush time has begun, which happens once the timer is at or
        // under 30.
        if (!is_rush_time)
        {
            isRushTimeOn();
        }
        else
        {
            checkActive();
        }
    }

    public override void canSpawn()
    {
        base.canSpawn();
        if(active_enemies > 0)
        {
            return;
        }

        // The index advances before spawning, so the first call spawns waveOrder[1]; with 4 sets
        // the indices go 1, 2, 3, then reset to 0 with a fresh shuffle.
        if(_currentWave < _sets.Count - 1)
        {
            _currentWave++;
        }
        else
        {
            _currentWave = 0;
            randomizeOrder(waveOrder);
            BasicEnemy.ENEMY_HP_multiplier += 0.5f;
            BasicEnemy.ENEMY_SPEED_multiplier += 0.05f;
        }

        int rand = waveOrder[_currentWave];
        SpawnEnemies(_sets[rand]);
    }

    void initializeMode()
    {
        _mode = this;
        _gameMode = GameModes.TIME_TRIAL;

        is_rush_time = false;

        waveOrder = new int[_sets.Count];
        initializeWaveOrder();

        mode_timer = 60.0f;
        mortalMode = false;
        if (timerText != null)
        {
            timerText.enabled = true;
        }

        BasicEnemy.orbChance = 60;
        BasicEnemy.lifeChance = 0;
        BasicEnemy.bombChance = 3;
    }

    void isRushTimeOn()
    {
        if(mode_timer <= rush_start_time)
        {
            is_rush_time = true;
        }
    }

    void checkActive()
    {
        if(mode_timer < 0.0f)
        {
            OnEnd();
            Core.instance.isSuccess = true;
            Core.instance.isGameOver = true;
            MonoSingleton<Game>.instance.ChangeState(GameStateType.MISSION_COMPLETE);
        }
    }

    void initializeWaveOrder()
    {
        for(int i = 0; i < waveOrder.Length; i++)
        {
            waveOrder[i] = i;
        }
        randomizeOrder(waveOrder);
    }

    void randomizeOrder(int[] w)
    {
        int temp;
        int swap;

        for(int i = 0; i < w.Length; i++)
        {
            // Swaps each slot with a random slot across the whole array, so the contents stay a
            // permutation of the set indices.
            swap = UnityEngine.Random.Range(0, w.Length);
            temp = w[i];
            w[i] = w[swap];
            w[swap] = temp;
        }
    }
}
