using UnityEngine;

/// <summary>
/// Checks every frame and repeats wave 0 whenever the field is clear; _currentWave is never
/// advanced.
/// </summary>
public class TutorialMode1 : GameModeManager {

	// Use this for initialization
	// Update is called once per frame
	public override void OnUpdate()
	{
		base.OnUpdate();
		canSpawn ();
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
	}

	public override void canSpawn()
	{
		if(active_enemies <= 0)
		{
			SpawnEnemies(_sets[_currentWave]);
		}
	}
}
