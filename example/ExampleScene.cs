/*
 * Builds a playable scene without the engine and drives its clock. Build checks the mode name
 * against GameModeManager's subclasses, parses the wave list, resets the engine host and touch
 * input, and registers the prefabs and clip that are loaded by name. It then creates the mode,
 * game, HUD, player, audio manager and one kind of pad pair, and runs one frame. AddComponent on
 * an active object sends Awake and OnEnable at once, so fields assigned after it are seen only
 * from Start on, which that first Step delivers. Wait then advances whole 1/60 s frames.
 */
using System;
using System.Collections.Generic;
using TouchInputModule;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds the scene as a scene load does, fields set before each object is
/// activated, and runs its frames. The example and the tests build it here.
/// </summary>
public class ExampleScene
{
    public const float FRAME = 1f / 60f;

    public GameModeManager mode;
    public InGameView view;
    public JoyPad movementPad;
    public JoyPad rotationPad;
    public MovementPad legacyMovementPad;
    public RotationPad legacyRotationPad;

    public Vector3 moveDirection
    {
        // Build fills either the legacy pads or the JoyPads, never both, so a null legacy field
        // selects the JoyPad.
        get { return legacyMovementPad != null ? legacyMovementPad.direction : movementPad.direction; }
    }

    public Vector3 aimDirection
    {
        get { return legacyRotationPad != null ? legacyRotationPad.direction : rotationPad.direction; }
    }

    /// <summary>
    /// MODE names a GameModeManager subclass; WAVES is FACING:COUNT,... with one WaveInfo of
    /// BasicEnemy a wave and COUNT spawn points spread around the planet. Runs the first frame.
    /// </summary>
    public static ExampleScene Build(string modeName, string waves, bool legacy)
    {
        // Only types in GameModeManager's own assembly are found, by their full name. The name
        // GameModeManager itself fails IsSubclassOf.
        Type modeType = typeof(GameModeManager).Assembly.GetType(modeName);
        if (modeType == null || !modeType.IsSubclassOf(typeof(GameModeManager)))
        {
            throw new ArgumentException("unknown MODE " + modeName);
        }
        // Parsed before any reset, so an unreadable wave list throws before the previous scene is
        // torn down.
        List<StageWave> sets = ParseWaves(waves);
        EngineHost.Reset();
        TouchInput.Reset();
        Screen.SetResolution(1280, 720, false);
        ExampleScene scene = new ExampleScene();

        // Kept inactive, the prefab's BasicEnemy gets no OnEnable, which would touch
        // GameModeManager.instance before any mode exists. It counts in active_enemies only in an
        // activated copy.
        Inactive("BasicEnemy").AddComponent<BasicEnemy>();
        GameObject explosion = Inactive("ExplodePlanet_03", typeof(ParticleSystem), typeof(Renderer));
        // Glow and Ring are children, so a copy of the explosion brings them along.
        new GameObject("Glow", typeof(Renderer)).transform.parent = explosion.transform;
        new GameObject("Ring", typeof(Renderer)).transform.parent = explosion.transform;
        Inactive("PlanetShrapnels", typeof(ParticleSystem), typeof(Renderer));
        EngineHost.Register("Planet Explosion", new AudioClip { name = "Planet Explosion" });

        // The mode's Awake and OnEnable run inside AddComponent, before _sets is assigned. Its
        // Start, in the first Step, already sees the waves.
        scene.mode = (GameModeManager)new GameObject("GameMode").AddComponent(modeType);
        scene.mode._sets = sets;

        // Game and Core share this object and become the instances that their MonoSingleton
        // lookups find.
        GameObject game = new GameObject("Game", typeof(Game), typeof(Core));
        scene.view = new GameObject("InGameView").AddComponent<InGameView>();
        scene.view.otherLife = new GameObject("OtherLife").AddComponent<Image>();
        scene.view.timerText = new GameObject("TimerText", typeof(RectTransform)).AddComponent<Text>();
        // Hidden until a mode with a timer shows it.
        scene.view.timerText.enabled = false;
        scene.view.progressBar = new GameObject("ProgressBar").AddComponent<Image>();
        scene.view.progressBar.fillAmount = 0f;
        // InGameState's Start, run by the first Step, hands this view to the mode and asks it to
        // spawn, so every view part must be set by then.
        game.AddComponent<InGameState>().igv = scene.view;

        new GameObject("Player", typeof(Player));
        // AudioSource comes first in the list, so static_audiomanager's Awake, run inside this
        // constructor, finds it.
        new GameObject("AudioManager", typeof(AudioSource), typeof(static_audiomanager));

        if (legacy)
        {
            // Unlike the JoyPads, these objects are active when the component is added, so the
            // pads' Awake and OnEnable run before their textures and labels are set.
            scene.legacyMovementPad = new GameObject("MovementPad").AddComponent<MovementPad>();
            scene.legacyMovementPad.dpad1 = Texture(0.2f);
            scene.legacyMovementPad.dpad2 = Texture(0.2f);
            scene.legacyMovementPad.dpad1_text = Label();
            scene.legacyRotationPad = new GameObject("RotationPad").AddComponent<RotationPad>();
            scene.legacyRotationPad.dpad1 = Texture(0.8f);
            scene.legacyRotationPad.dpad2 = Texture(0.8f);
            scene.legacyRotationPad.rpad1_text = Label();
        }
        else
        {
            // Each JoyPad covers one half of the 1280x720 screen: left offset 0 for movement, 0.5
            // for rotation.
            scene.movementPad = Pad<MovementPad2>("MovementPad", 0f);
            scene.rotationPad = Pad<RotationPad2>("RotationPad", 0.5f);
        }
        // This frame calls every Start, so the first wave is requested before Build returns.
        EngineHost.Step(FRAME);
        return scene;
    }

    static List<StageWave> ParseWaves(string waves)
    {
        List<StageWave> sets = new List<StageWave>();
        foreach (string wave in waves.Split(','))
        {
            string[] parts = wave.Split(':');
            WaveInfo.FACING facing;
            int count;
            // Enum.TryParse also accepts numbers, so IsDefined is needed to reject a number with
            // no member. An empty list, a missing colon or a count below 1 throws too.
            if (parts.Length != 2 || !Enum.TryParse(parts[0], out facing) || !Enum.IsDefined(facing)
                || !int.TryParse(parts[1], out count) || count < 1)
            {
                throw new ArgumentException("unreadable wave " + wave);
            }
            // For example, FORWARD:2 gives angles 0 and π, so points at (10,0,0) and (-10,0,0).
            Transform[] points = new Transform[count];
            for (int i = 0; i < count; i++)
            {
                // Around the planet's equator, radius 10, up pointing away from the centre.
                double angle = 2 * Math.PI * i / count;
                Vector3 up = new Vector3((float)Math.Cos(angle), (float)Math.Sin(angle), 0f);
                points[i] = new GameObject("SpawnPoint").transform;
                points[i].position = up * 10f;
                points[i].rotation = Quaternion.LookRotation(new Vector3(0f, 0f, 1f), up);
            }
            sets.Add(new StageWave(new[] { new WaveInfo(EnemyType.BasicEnemy, points, facing) }));
        }
        return sets;
    }

    // Runs frames of 1/60 s for the given time.
    public static void Wait(float seconds)
    {
        // The time is rounded to frames: 0.5 s gives 30 steps, 0.01 s gives 1 and 0.005 s gives
        // none.
        for (int i = Mathf.RoundToInt(seconds * 60f); i > 0; i--)
        {
            EngineHost.Step(FRAME);
        }
    }

    // An asset for Resources.Load: kept out of the live scene, inactive.
    static GameObject Inactive(string name, params Type[] types)
    {
        GameObject asset = new GameObject(name);
        // Deactivated before any component is added, so none of them receives Awake or OnEnable.
        asset.SetActive(false);
        foreach (Type type in types)
        {
            asset.AddComponent(type);
        }
        EngineHost.Register(name, asset);
        return asset;
    }

    // A 108x108 uGUI pad on a half of the screen, with an imgStick child and a label.
    static T Pad<T>(string name, float left) where T : JoyPad
    {
        GameObject pad = new GameObject(name, typeof(RectTransform));
        // Stays inactive while the child, the label and the fields are set up, so the JoyPad's
        // Awake and OnEnable, sent by SetActive(true), see all of them.
        pad.SetActive(false);
        new GameObject("imgStick", typeof(RectTransform), typeof(Image)).transform.parent = pad.transform;
        GameObject label = new GameObject("Text", typeof(RectTransform));
        label.transform.parent = pad.transform;
        T joyPad = pad.AddComponent<T>();
        joyPad.rectTransform.sizeDelta = new Vector2(108f, 108f);
        // A left offset of 0 gives (160,160); 0.5 gives (800,160).
        joyPad.rectTransform.anchoredPosition = new Vector2(1280f * left + 160f, 160f);
        joyPad.viewportFrame = new Vector4(left, 0f, 0.5f, 1f);
        joyPad.screenSize = new Vector2(1280f, 720f);
        joyPad.text = label.AddComponent<Text>();
        joyPad.text.fontSize = 24;
        pad.SetActive(true);
        return joyPad;
    }

    static GUITexture Texture(float x)
    {
        GUITexture texture = new GameObject("dpad").AddComponent<GUITexture>();
        texture.transform.position = new Vector3(x, 0.25f, 0f);
        return texture;
    }

    static GUIText Label()
    {
        GUIText label = new GameObject("label").AddComponent<GUIText>();
        label.fontSize = 24;
        return label;
    }
}
