/*
 * Checks that a pooled missile stops and restores its effects, and that the command-line example
 * turns down input it cannot parse. The missile test builds its own inactive prefab and registers
 * it with EngineHost under a name. It then spawns it through PoolMan twice, to see that a reused
 * missile comes back with movement, model and particles restored.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class OtherTests
{
    [Fact]
    public void MissileComesBackFromThePoolWithItsEffectsOn()
    {
        ExampleScene.Build("ArcadeMode", "FORWARD:1", false);
        // The prefab gets a Model child and a Trail child holding the particle system; the pool
        // finds it by the registered name.
        GameObject prefab = new GameObject("Missile");
        prefab.SetActive(false);
        prefab.AddComponent<SphereMovement>();
        new GameObject("Model").transform.parent = prefab.transform;
        new GameObject("Trail", typeof(ParticleSystem)).transform.parent = prefab.transform;
        prefab.AddComponent<Missile>();
        EngineHost.Register("Missile", prefab);

        Missile missile = PoolMan.Spawn("Missile", Vector3.zero, Quaternion.identity).GetComponent<Missile>();
        ParticleSystem particles = missile.GetComponentInChildren<ParticleSystem>();
        GameObject model = missile.transform.FindChild("Model").gameObject;
        Assert.True(particles.isPlaying);
        missile.StopEffects();
        Assert.False(particles.isPlaying);
        Assert.False(model.activeSelf);

        // Movement is turned off and the particles restarted by hand, so the second spawn has to
        // turn movement back on; deactivating the missile alone already stops the particles.
        missile.GetComponent<SphereMovement>().enabled = false;
        particles.Play();
        missile.gameObject.SetActive(false);
        Assert.False(particles.isPlaying);
        // The second spawn hands back the same object, not a new clone.
        Assert.Same(missile.gameObject, PoolMan.Spawn("Missile", Vector3.zero, Quaternion.identity));
        Assert.True(missile.GetComponent<SphereMovement>().enabled);
        Assert.True(model.activeSelf);
        Assert.True(particles.isPlaying);

        // A missile without particles still hides its model.
        GameObject bare = new GameObject("Bare", typeof(SphereMovement));
        new GameObject("Model").transform.parent = bare.transform;
        bare.AddComponent<Missile>().StopEffects();
        Assert.False(bare.transform.FindChild("Model").gameObject.activeSelf);
    }

    [Theory]
    [InlineData("Planet", "FORWARD:1")]
    [InlineData("ArcadeMode", "UP:1")]
    public void TheExampleRefusesWhatItCannotRead(string mode, string waves)
    {
        StringWriter output = new StringWriter();
        // Console output is captured so the usage text can be checked.
        System.Console.SetOut(output);
        // Main returns 1 and prints the usage text for a mode name it does not know (Planet) or a
        // direction it does not know (UP).
        Assert.Equal(1, Program.Main(new[] { mode, waves }));
        Assert.StartsWith("usage:", output.ToString());
    }
}
