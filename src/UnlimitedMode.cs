/*
 * Endless mode that cycles through _sets in a shuffled order whenever no enemies remain,
 * reshuffling after a full pass. Every fifth advance raises enemy HP and speed, and after each
 * spawn a 10-second timer may add a random extra set and then retry canSpawn.
 */
using UnityEngine;
using System.Collections;

public class UnlimitedMode : GameModeManager {

    int[] waveOrder;
    int activeWaveCount;
    float randomSpawnInterval = 10f;
	
	// Use this for initialization
	// Update is called once per frame
	public override void OnUpdate() {
        base.OnUpdate();
	}
	
	public override void OnStart()
	{
		base.OnStart();
		initializeMode();
	}
	
	public override void canSpawn()
	{
        base.canSpawn();
        if (active_enemies > 0)
        {
            return;
        }

        active_enemies = 0;
        if(_currentWave < _sets.Count - 1)
        {
            _currentWave++;

            // Fires at indices 4, 9, 14 and so on, adding 0.1 to the HP multiplier and 0.01 to
            // speed.
            if(_currentWave % 5 == 4)
            {
                BasicEnemy.ENEMY_HP_multiplier += 0.1f;
                BasicEnemy.ENEMY_SPEED_multiplier += 0.01f;
            }
        }
        else
        {
            _currentWave = 0;
            activeWaveCount = 0;
            randomizeOrder(waveOrder);
            Debug.Log("RESEEEEET");
        }

        int rand = waveOrder[_currentWave];
        SpawnEnemies(_sets[rand]);

        // activeWaveCount counts timed extra spawns that have finished since the last reshuffle,
        // so new timers start only while fewer than three have fired.
        if(activeWaveCount < 3)
        {
            StartCoroutine(SpawnAnotherWave(randomSpawnInterval));
        }
	}
	
	void initializeMode()
	{
		_mode = this;
		_currentWave = 0;
        activeWaveCount = 0;
		_gameMode = GameModes.UNLIMITED_MODE;

        waveOrder = new int[_sets.Count];
        mortalMode = true;
        initializeWaveOrder(waveOrder);

        BasicEnemy.orbChance = 50;
        BasicEnemy.lifeChance = 0;
        BasicEnemy.bombChance = 2;
	}

    void initializeWaveOrder(int[] ary)
    {
        for (int i = 0; i < ary.Length; i++)
        {
            ary[i] = i;
        }
        randomizeOrder(ary);
    }

    void randomizeOrder(int[] w)
    {
        int temp;
        int swap;
        for (int i = 0; i < w.Length; i++)
        {
            swap = Random.Range(0, w.Length);
            temp = w[i];
            w[i] = w[swap];
            w[swap] = temp;
        }
    }

    IEnumerator SpawnAnotherWave(float interval)
    {
        yield return new WaitForSeconds(interval);
        activeWaveCount++;
        // Spawns a random set whatever enemies are active, then calls canSpawn, which returns at
        // once if any enemy is still active.
        SpawnEnemies(_sets[Random.Range(0, _sets.Count)]);
        canSpawn();
    }
}
