/*
 * Runs each game mode in an example scene and checks how it sends waves, counts time, hardens
 * enemies and ends the game. Every test starts from ExampleScene.Build with a mode name and a wave
 * list of DIRECTION:count entries. It then drives the game through Play, EngineHost.Step and
 * ExampleScene.Wait. Finally it reads the mode, the view, Core and Game and the static multipliers
 * on BasicEnemy.
 */
using UnityEngine;
using Xunit;

public class ModeTests
{
    [Fact]
    public void ArcadePlaysTheWavesInOrderAndEndsAfterTheLast()
    {
        // Three waves of 2, 1 and 3 enemies; with wave 0 out, the bar is expected at 1/3, so it
        // reads (wave index + 1) / wave count.
        ExampleScene scene = ExampleScene.Build("ArcadeMode", "FORWARD:2,LEFT:1,BACK:3", false);
        Assert.Equal(1f / 3f, scene.view.progressBar.fillAmount, 3);
        Assert.Equal(2, Play.Enemies());

        // One enemy left: no new wave yet.
        Object.FindObjectOfType<BasicEnemy>().gameObject.SetActive(false);
        Assert.Equal(1, scene.mode._currentWave);

        // Each DoubleTap is expected to bring the next wave: the bar goes to 2/3 with wave 1's
        // single enemy, then to 1 with wave 2's three.
        Play.DoubleTap();
        Assert.Equal(2f / 3f, scene.view.progressBar.fillAmount, 3);
        Assert.Equal(1, Play.Enemies());
        Play.DoubleTap();
        Assert.Equal(1f, scene.view.progressBar.fillAmount, 3);
        Assert.Equal(3, Play.Enemies());
        // Sending the last wave does not end the game; clearing it with one more DoubleTap does.
        Assert.False(Core.instance.isGameOver);
        Play.DoubleTap();
        Assert.True(Core.instance.isGameOver);
    }
}

public class ModeRuleTests
{
    [Fact]
    public void TimeTrialCountsDownRushesAndEndsWithSuccess()
    {
        ExampleScene scene = ExampleScene.Build("TimeTrialMode", "FORWARD:1,FORWARD:2,FORWARD:3", false);
        TimeTrialMode mode = (TimeTrialMode)scene.mode;
        Assert.True(scene.view.timerText.enabled);
        // mode_timer is set one FRAME above the value to read, so after one step it holds 75.5 s,
        // shown as 1 minute and 15.50 s.
        mode.mode_timer = 75.5f + ExampleScene.FRAME;
        EngineHost.Step(ExampleScene.FRAME);
        Assert.Equal("1 : 15.50", scene.view.timerText.text);
        Assert.False(mode.is_rush_time);
        // Half a FRAME above 30, one step takes the timer just under 30, and rush time is expected
        // to be on.
        mode.mode_timer = 30f + ExampleScene.FRAME / 2;
        EngineHost.Step(ExampleScene.FRAME);
        Assert.True(mode.is_rush_time);
        Assert.False(Core.instance.isGameOver);
        // With half a FRAME left, one step runs the timer out, and the trial ends as a success,
        // not a loss.
        mode.mode_timer = ExampleScene.FRAME / 2;
        EngineHost.Step(ExampleScene.FRAME);
        Assert.True(Core.instance.isGameOver);
        Assert.True(Core.instance.isSuccess);
        Assert.Equal(GameStateType.MISSION_COMPLETE, Game.instance.state);
    }

    [Fact]
    public void TimeTrialReshufflesAfterAFullPassAndHardensTheEnemies()
    {
        ExampleScene.Build("TimeTrialMode", "FORWARD:1,FORWARD:2,FORWARD:3", false);
        // The speed multiplier is read first so the check after the pass is relative to it.
        float speed = BasicEnemy.ENEMY_SPEED_multiplier;
        Play.DoubleTap();
        Assert.Equal(1f, BasicEnemy.ENEMY_HP_multiplier);
        // The waves have 1, 2 and 3 enemies: a pass in the new order sends each once.
        int[] pass = new int[3];
        for (int i = 0; i < 3; i++)
        {
            Play.DoubleTap();
            pass[i] = Play.Enemies();
        }
        // The reshuffled order is unknown, so only the sorted counts are compared; finishing the
        // pass takes HP from 1 to 1.5 and adds 0.05 to speed.
        System.Array.Sort(pass);
        Assert.Equal(new[] { 1, 2, 3 }, pass);
        Assert.Equal(1.5f, BasicEnemy.ENEMY_HP_multiplier);
        Assert.Equal(speed + 0.05f, BasicEnemy.ENEMY_SPEED_multiplier, 4);
    }

    [Fact]
    public void InvasionSpawnsFarOutDrainsTheWorldAndIsLostAtZero()
    {
        // Two one-enemy waves; the first enemy is expected 100 units from the origin.
        ExampleScene scene = ExampleScene.Build("InvasionMode", "FORWARD:1,FORWARD:1", false);
        BasicEnemy first = Object.FindObjectOfType<BasicEnemy>();
        Assert.Equal(100f, first.transform.position.magnitude, 2);
        float life = scene.view.otherLife.fillAmount;
        EngineHost.Step(ExampleScene.FRAME);
        // The bar's drop over one step of FRAME, times 15000, should equal diminishPower: with
        // diminishPower at 15 the bar would lose 0.001 in that step.
        Assert.Equal(scene.mode.diminishPower, (life - scene.view.otherLife.fillAmount) * 15000f, 1);

        // By 3.1 s the second wave has joined the first, giving two enemies.
        ExampleScene.Wait(3.1f);
        Assert.Equal(2, Play.Enemies());
        // Clearing an enemy leaves the count at two, so another is expected to take its place;
        // once active_enemies is raised by 19, clearing one leaves just one.
        first.gameObject.SetActive(false);
        Assert.Equal(2, Play.Enemies());
        scene.mode.active_enemies += 19;
        Object.FindObjectOfType<BasicEnemy>().gameObject.SetActive(false);
        Assert.Equal(1, Play.Enemies());

        // With diminishPower at 15000 one step drains the whole bar (15000 / 15000 = 1). That
        // loses the mission: game over without success, yet in the MISSION_COMPLETE state, with
        // two particle systems active.
        scene.mode.diminishPower = 15000;
        EngineHost.Step(ExampleScene.FRAME);
        Assert.False(Core.instance.isSuccess);
        Assert.True(Core.instance.isGameOver);
        Assert.Equal(GameStateType.MISSION_COMPLETE, Game.instance.state);
        Assert.True(scene.view.otherLife.fillAmount <= 0f);
        Assert.Equal(2, Object.FindObjectsOfType<ParticleSystem>().Length);
    }

    [Fact]
    public void UnlimitedSendsAnExtraWaveAndHardensAtIndexFour()
    {
        // Five one-enemy waves; nothing new comes by 9.9 s, but by 10.1 s an extra wave has added
        // a second enemy.
        ExampleScene scene = ExampleScene.Build("UnlimitedMode", "FORWARD:1,FORWARD:1,FORWARD:1,FORWARD:1,FORWARD:1", false);
        ExampleScene.Wait(9.9f);
        Assert.Equal(1, Play.Enemies());
        ExampleScene.Wait(0.2f);
        Assert.Equal(2, Play.Enemies());

        float speed = BasicEnemy.ENEMY_SPEED_multiplier;
        // Two DoubleTaps take _currentWave to 3 with HP still at 1; the third raises HP to 1.1 and
        // speed by 0.01; the fourth wraps _currentWave to 0 with one enemy out.
        Play.DoubleTap();
        Play.DoubleTap();
        Assert.Equal(3, scene.mode._currentWave);
        Assert.Equal(1f, BasicEnemy.ENEMY_HP_multiplier);
        Play.DoubleTap();
        Assert.Equal(1.1f, BasicEnemy.ENEMY_HP_multiplier, 4);
        Assert.Equal(speed + 0.01f, BasicEnemy.ENEMY_SPEED_multiplier, 4);
        Play.DoubleTap();
        Assert.Equal(0, scene.mode._currentWave);
        Assert.Equal(1, Play.Enemies());
    }

    [Fact]
    public void TutorialLoopsTheWavesWithFeebleEnemies()
    {
        // Tutorial waves of 1 and 2 enemies; HP is scaled to 0.001, and after wave 1 the count
        // goes back to wave 0's one enemy.
        ExampleScene.Build("TutorialMode", "FORWARD:1,FORWARD:2", false);
        Assert.Equal(0.001f, BasicEnemy.ENEMY_HP_multiplier);
        Assert.Equal(1, Play.Enemies());
        Play.DoubleTap();
        Assert.Equal(2, Play.Enemies());
        Play.DoubleTap();
        Assert.Equal(1, Play.Enemies());
    }

    [Fact]
    public void TutorialOneSendsWaveZeroWheneverTheFieldIsClear()
    {
        // Waves of 2 and 3: after the field is cleared and a step runs, two enemies and
        // _currentWave 0 show wave 0 sent again, not wave 1.
        ExampleScene scene = ExampleScene.Build("TutorialMode1", "FORWARD:2,FORWARD:3", false);
        Play.DoubleTap();
        EngineHost.Step(ExampleScene.FRAME);
        Assert.Equal(2, Play.Enemies());
        Assert.Equal(0, scene.mode._currentWave);
    }

    [Fact]
    public void EnemiesSpawnAboveTheirPointFacingAsTheWaveSays()
    {
        // One single-enemy wave per direction, in the order FORWARD, BACK, LEFT, RIGHT, CENTER;
        // each DoubleTap moves on to the next.
        ExampleScene scene = ExampleScene.Build("ArcadeMode", "FORWARD:1,BACK:1,LEFT:1,RIGHT:1,CENTER:1", false);
        for (int i = 0; i < 5; i++)
        {
            Transform point = scene.mode._sets[i].wave_info[0].spawnPoint[0];
            Transform enemy = Object.FindObjectOfType<BasicEnemy>().transform;
            // Expected facing in that order: the point's forward, its back, its left (minus
            // right), its right, and for CENTER the world's +z whatever the point's rotation.
            Vector3[] facing = { point.forward, point.forward * -1f, point.right * -1f, point.right, new Vector3(0f, 0f, 1f) };
            // Each enemy is expected 1.5 units along its point's up from the point.
            Play.Near(point.position + point.up * 1.5f, enemy.position);
            Play.Near(facing[i], enemy.forward);
            Play.DoubleTap();
        }
    }

    /// <summary>
    /// Each row gives the mode's expected explosion tint as red, green and blue; TimeTrialMode's is
    /// black.
    /// </summary>
    [Theory]
    [InlineData("ArcadeMode", 1f, 0.145f, 0f)]
    [InlineData("InvasionMode", 0f, 1f, 0.13f)]
    [InlineData("UnlimitedMode", 1f, 221f / 255f, 0.152f)]
    [InlineData("TimeTrialMode", 0f, 0f, 0f)]
    public void DestroyPlanetPlaysTheModesExplosion(string modeName, float r, float g, float b)
    {
        ExampleScene scene = ExampleScene.Build(modeName, "FORWARD:1,FORWARD:1", false);
        scene.mode.DestroyPlanet();
        ParticleSystem[] effects = Object.FindObjectsOfType<ParticleSystem>();
        Assert.All(effects, effect => Assert.True(effect.isPlaying));
        // The tint is read from _TintColor on the first effect's material, and that effect's
        // second child must carry the same one.
        Color tint = effects[0].renderer.material.GetColor("_TintColor");
        Play.Near(new Vector3(r, g, b), new Vector3(tint.r, tint.g, tint.b));
        Assert.Equal(tint, effects[0].transform.GetChild(1).renderer.material.GetColor("_TintColor"));
        // Blowing up the planet also stops the player shooting and plays the Planet Explosion
        // clip.
        Assert.False(Player.instance.canShoot);
        AudioSource audio = Object.FindObjectOfType<AudioSource>();
        Assert.True(audio.isPlaying);
        Assert.Equal("Planet Explosion", audio.clip.name);
        // The mode's object is still active at 0.45 s and off by 0.55 s, so it switches off
        // between the two.
        ExampleScene.Wait(0.45f);
        Assert.True(scene.mode.gameObject.activeSelf);
        ExampleScene.Wait(0.1f);
        Assert.False(scene.mode.gameObject.activeSelf);
    }
}
