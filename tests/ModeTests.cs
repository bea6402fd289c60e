using UnityEngine;
using Xunit;

public class ModeTests
{
    [Fact]
    public void ArcadePlaysTheWavesInOrderAndEndsAfterTheLast()
    {
        ExampleScene scene = ExampleScene.Build("ArcadeMode", "FORWARD:2,LEFT:1,BACK:3", false);
        Assert.Equal(1f / 3f, scene.view.progressBar.fillAmount, 3);
        Assert.Equal(2, Play.Enemies());

        // One enemy left: no new wave yet.
        Object.FindObjectOfType<BasicEnemy>().gameObject.SetActive(false);
        Assert.Equal(1, scene.mode._currentWave);

        Play.DoubleTap();
        Assert.Equal(2f / 3f, scene.view.progressBar.fillAmount, 3);
        Assert.Equal(1, Play.Enemies());
        Play.DoubleTap();
        Assert.Equal(1f, scene.view.progressBar.fillAmount, 3);
        Assert.Equal(3, Play.Enemies());
        Assert.False(Core.instance.isGameOver);
        Play.DoubleTap();
        Assert.True(Core.instance.isGameOver);
    }
}
