/*
 * Tutorial mode that loops through _sets: each time canSpawn finds no active enemies it spawns the
 * current set and wraps the index back to 0 after the last one.
 */
using UnityEngine;

public class TutorialMode : GameModeManager {

	// Use this for initialization
	// Update is called once per frame
	public override void OnUpdate()
	{
		base.OnUpdate();
	}

	public override void OnStart ()
	{
		base.OnStart ();
		initializeMode();
	}

	void initializeMode()
	{
		_mode = this;
		_currentWave = 0;
		_gameMode = GameModes.TUTORIAL_MODE;
		mortalMode = false;
		BasicEnemy.ENEMY_HP_multiplier = 0.001f;
	}

	public override void canSpawn()
	{
		if(active_enemies <= 0)
		{
			SpawnEnemies(_sets[_currentWave]);
			_currentWave++;
			if(_currentWave >= _sets.Count)
			{
				_currentWave = 0;
			}
		}
	}
}
