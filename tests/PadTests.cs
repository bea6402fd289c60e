using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PadTests
{
    [Fact]
    public void UpdateValuesPutsTheSpritesOnThePadAndItsOwnStick()
    {
        ExampleScene scene = ExampleScene.Build("ArcadeMode", "FORWARD:1", false);
        JoyPad pad = scene.rotationPad;
        pad.stick.name = "imgStickR";
        pad.stickOffsetName = "R";
        Sprite pivot = new Sprite();
        Sprite stick = new Sprite();
        EngineHost.Register("pivot", pivot);
        EngineHost.Register("stick", stick);
        pad.pivotImagePath = "pivot";
        pad.stickImagePath = "stick";

        pad.UpdateValues();
        Assert.Same(pivot, pad.GetComponent<Image>().sprite);
        Assert.Same(stick, pad.stick.GetComponent<Image>().sprite);
    }
}
