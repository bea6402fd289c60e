/*
 * Base for the game modes: Unity's Start and Update forward to the virtual OnStart and OnUpdate,
 * which subclasses override along with canSpawn and sometimes SpawnEnemies to decide when the
 * StageWave sets in _sets are spawned. Each mode registers itself in the static _mode during
 * setup, and the static instance property hands that object to other code. Counters shared with
 * subclasses, such as active_enemies, _currentWave and diminishPower, live here. OnEnd ends the
 * game through Core, and DestroyPlanet plays a mode-tinted explosion, removes this object and
 * stops the player.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameModeManager : MonoBehaviour
{
    public enum GameModes
    {
        ARCADE_MODE,
        TIME_TRIAL,
        INVASION_MODE,
        UNLIMITED_MODE,
        TUTORIAL_MODE
    }

    public enum ModeState
    {
        WAVE_ONGOING,
        WAVE_ENDED,
        SPAWNING,
        SPAWNING_DONE
    }
    /// <summary>
    /// Set to itself by each mode's initializeMode and cleared in OnDisable and OnApplicationQuit;
    /// the instance property reads it.
    /// </summary>
    protected static GameModeManager _mode;
    static GameModeManager _instance;

    public List<StageWave> _sets;    // Sets has been changed dynamically. Look at 'StageWave' struct and 'WaveInfo' struct.

    #region Mode Variables
    public GameModes _gameMode;
    public ModeState _modeState;

    // The number of enemies that have been spawned and not destroyed yet.
    public int active_enemies;

    /// <summary>
    /// InvasionMode subtracts this from the world's life every frame while enemies are active, and
    /// resets it to 0 at start.
    /// </summary>
    public int diminishPower = 0;

    // To get the current progress by representing it as percentage.
    public float normalizedProgress
    {
        get
        {
            // Float division: after 3 of 8 sets this gives 0.375; with an empty _sets and
            // _currentWave 0 it gives NaN.
            return (float)_currentWave / _sets.Count;
        }
    }

    public string gameModeName
    {
        get
        {
            // UNLIMITED_MODE is shown as INFINITE; a value outside the five cases returns the
            // empty string.
            string name = string.Empty;
            switch (_gameMode)
            {
                case GameModes.ARCADE_MODE:
                    name = "ARCADE Mode";
                    break;
                case GameModes.INVASION_MODE:
                    name = "INVASION Mode";
                    break;
                case GameModes.TIME_TRIAL:
                    name = "TIME TRIAL Mode";
                    break;
                case GameModes.TUTORIAL_MODE:
                    name = "TUTORIAL Mode";
                    break;
                case GameModes.UNLIMITED_MODE:
                    name = "INFINITE Mode";
                    break;
            }
            return name;
        }
    }

    /// <summary>
    /// Arcade and tutorial modes index _sets with it directly, while TimeTrialMode and
    /// UnlimitedMode index their shuffled waveOrder with it.
    /// </summary>
    public int _currentWave = 0;
    public int _currentWaveSpawn = 0;
    /// <summary>
    /// Set by OnStart and cleared by OnEnd; InvasionMode and TimeTrialMode skip their per-frame
    /// work while it is false.
    /// </summary>
    public bool is_active = false;
    public bool mortalMode = false;

    [System.NonSerialized]
    public bool tMode;
    #endregion

    #region Particle Varaibles
    ExploderObject ex;
    public System.Action<float> onArcadeModeProgressDelegate;
    #endregion

    #region Unity Component Methods
    void Start()
    {
        OnStart();
    }
    void Update()
    {
        OnUpdate();
    }

    void OnApplicationQuit()
    {
        _mode = null;
    }

    void OnDisable()
    {
        _mode = null;
    }
    #endregion

    /// <summary>
    /// Subclasses call this before their own setup, so the true mortalMode and 1.0 HP multiplier
    /// set here can be replaced by the mode's values.
    /// </summary>
    public virtual void OnStart()
    {
        is_active = true;
        mortalMode = true;
        ex = GetComponent<ExploderObject>();
        BasicEnemy.ENEMY_HP_multiplier = 1.0f;
    }


    public virtual void OnUpdate()
    {
    }

    /// <summary>
    /// Marks the mode inactive before asking Core to end the game; InvasionMode and TimeTrialMode
    /// set Core's result fields right after calling this.
    /// </summary>
    public virtual void OnEnd()
    {
        is_active = false;
        Core.instance.EndGame();
    }

    public virtual void DestroyPlanet()
    {
        // Both effects come from the pool at the world origin; the first needs at least two
        // children, since those are tinted too.
        ParticleSystem newParticleSystem = PoolMan.Spawn("ExplodePlanet_03", Vector3.zero, Quaternion.identity).GetComponent<ParticleSystem>();
        ParticleSystem newParticleSystem2 = PoolMan.Spawn("PlanetShrapnels", Vector3.zero, Quaternion.identity).GetComponent<ParticleSystem>();

        // Only Arcade, Invasion and Unlimited retint the effects; other modes keep the prefab
        // colors.
        switch(_gameMode)
        {
            case GameModeManager.GameModes.ARCADE_MODE:
                newParticleSystem.renderer.material.SetColor("_TintColor", new Color(1.0f, 0.145f, 0f, 0.5f));
                newParticleSystem.transform.GetChild(0).renderer.material.SetColor("_TintColor", new Color(1.0f, 0.145f, 0f, 0.5f));
                newParticleSystem.transform.GetChild(1).renderer.material.SetColor("_TintColor", new Color(1.0f, 0.145f, 0f, 0.5f));

                newParticleSystem2.renderer.material.SetColor("_Color", new Color(1.0f,0.145f,0f,0.5f));
                newParticleSystem2.renderer.material.SetColor("_RimColor", new Color(255.0f/255.0f,86.0f/255.0f,0f,0.5f));
                break;
            case GameModeManager.GameModes.INVASION_MODE:
                newParticleSystem.renderer.material.SetColor("_TintColor", new Color(0f, 1.0f, 0.13f, 0.5f));
                newParticleSystem.transform.GetChild(0).renderer.material.SetColor("_TintColor", new Color(0f, 1.0f, 0.13f, 0.5f));
                newParticleSystem.transform.GetChild(1).renderer.material.SetColor("_TintColor", new Color(0f, 1.0f, 0.13f, 0.5f));

                newParticleSystem2.renderer.material.SetColor("_Color", new Color(0f,114.0f/255.0f,15.0f/255.0f,0.5f));
                newParticleSystem2.renderer.material.SetColor("_RimColor", new Color(0f,114.0f/255.0f,15.0f/255.0f,0.5f));
                break;
            case GameModeManager.GameModes.UNLIMITED_MODE:
                newParticleSystem.renderer.material.SetColor("_TintColor", new Color(255.0f/255.0f, 221.0f/255.0f, 0.152f));
                newParticleSystem.transform.GetChild(0).renderer.material.SetColor("_TintColor", new Color(255.0f/255.0f, 221.0f/255.0f, 0.152f));
                newParticleSystem.transform.GetChild(1).renderer.material.SetColor("_TintColor", new Color(255.0f/255.0f, 221.0f/255.0f, 0.152f));

                newParticleSystem2.renderer.material.SetColor("_Color", new Color(209.0f/255.0f, 113.0f/255.0f, 0.05f, 1.0f));
                newParticleSystem2.renderer.material.SetColor("_RimColor", new Color(113.0f/255.0f, 102f/255.0f, 1f));
                break;
        }

        newParticleSystem.Play();
        newParticleSystem2.Play();

        if (gameObject != null)
        {
            // Returns this manager's own GameObject to the pool half a second later, then calls
            // the player's StopAllPlayerFunctions and plays the explosion sound.
            PoolMan.DespawnAfterDelay(gameObject, 0.5f);
        }
        Player.instance.StopAllPlayerFunctions();
        static_audiomanager.getInstance.PlayAudio("Planet Explosion");
    }

    public virtual void SpawnEnemies(StageWave enemy)
    {
        WaveInfo[] wave_info = enemy.wave_info;
        for(int i = 0; i < wave_info.Length; i++)
        {
            Transform[] spawnPoints = wave_info[i].spawnPoint;
            for(int j = 0; j < spawnPoints.Length; j++)
            {
                // One enemy per spawn point per WaveInfo, pooled under the enemy type's enum name
                // and raised 1.5 units along the point's up axis; active_enemies is not changed
                // here.
                PoolMan.Spawn(wave_info[i].enemyType.ToString(),
                              spawnPoints[j].position + spawnPoints[j].up * 1.5f,
                              GetFacingDirection(wave_info[i].facing,spawnPoints[j]));
            }
        }
    }

    public virtual void AddUIReferences(InGameView igv)
    {

    }

    /// <summary>
    /// Empty here; each mode supplies its own rule for spawning the next set, and some call this
    /// base first.
    /// </summary>
    public virtual void canSpawn()
    {

    }

    public static GameModeManager instance
    {
        get
        {
            // Lazily caches _mode in _instance; if no mode has registered yet it logs an error and
            // returns null, and the next access tries again.
            if (_instance == null)
            {
                _instance = _mode;
                if (_instance == null)
                    Debug.LogError("No Mode object found");
            }
            return _instance;
        }
    }

    protected Quaternion GetFacingDirection(WaveInfo.FACING face, Transform spawnPoint)
    {
        Quaternion quat = Quaternion.identity;
        switch (face)
        {
            case WaveInfo.FACING.FORWARD:
                // LookRotation uses only the direction, so the factor of 2 has no effect; the
                // spawn point's up stays the up axis.
                quat = Quaternion.LookRotation(spawnPoint.forward * 2, spawnPoint.up);
                break;
            case WaveInfo.FACING.BACK:
                quat = Quaternion.LookRotation(spawnPoint.forward * -2, spawnPoint.up);
                break;
            case WaveInfo.FACING.LEFT:
                quat = Quaternion.LookRotation(spawnPoint.right * -2, spawnPoint.up);
                break;
            case WaveInfo.FACING.RIGHT:
                quat = Quaternion.LookRotation(spawnPoint.right * 2, spawnPoint.up);
                break;
            case WaveInfo.FACING.RANDOM:
                // Mixes the spawn point's forward and right with random weights between -2 and 2
                // and uses world up, so each enemy in a RANDOM entry gets its own heading.
                quat = Quaternion.LookRotation(spawnPoint.forward * Random.Range(-2f, 2f) + spawnPoint.right * Random.Range(-2f, 2f));
                break;
        }
        // CENTER and any other value fall through to the identity rotation.
        return quat;
    }
}
