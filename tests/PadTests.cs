/*
 * Drives the touch pads of an example scene with simulated touches and checks where their images
 * sit, which direction they report and what they trigger. The newer pads, JoyPad and MovementPad2,
 * work in anchored UI positions. The legacy pads are built when Build's last argument is true, and
 * they place their knobs at fractions of a 1280 by 720 screen. TouchInput.Down, Move and Up take a
 * finger id and a screen point, while Play's Tap and Drag make whole gestures.
 */
using TouchInputModule;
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

        // UpdateValues is expected to load each sprite by its registered path: the pad's own image
        // takes the pivot sprite and the stick's image the stick sprite.
        pad.UpdateValues();
        Assert.Same(pivot, pad.GetComponent<Image>().sprite);
        Assert.Same(stick, pad.stick.GetComponent<Image>().sprite);
    }
}

public class JoyPadTests
{
    [Fact]
    public void MovementPadJumpsToTheTouchAndSteersWithinItsRadius()
    {
        ExampleScene scene = ExampleScene.Build("ArcadeMode", "FORWARD:1", false);
        MovementPad2 pad = (MovementPad2)scene.movementPad;
        // With a 640 by 360 screen the pad lands at half the touch point: (300, 200) gives (150,
        // 100).
        pad.screenSize = new Vector2(640f, 360f);
        TouchInput.Down(1, new Vector2(300f, 200f));
        Assert.Equal(new Vector2(150f, 100f), pad.rectTransform.anchoredPosition);
        Assert.True(pad.isPressed);
        // Moving 200 px right would put the stick 100 out at half scale, but it stops at 54; the
        // direction is the unit vector +x.
        TouchInput.Move(1, new Vector2(500f, 200f));
        Assert.Equal(new Vector2(54f, 0f), pad.stick.anchoredPosition);
        Play.Near(new Vector3(1f, 0f, 0f), pad.direction);
        // A 4 px move puts the stick at 2, half the finger's offset again, and the direction is
        // still a full unit vector.
        TouchInput.Move(1, new Vector2(304f, 200f));
        Assert.Equal(new Vector2(2f, 0f), pad.stick.anchoredPosition);
        Play.Near(new Vector3(1f, 0f, 0f), pad.direction);
        // While boosting, moving the finger straight up leaves the direction at +x.
        Player.instance.Boost();
        TouchInput.Move(1, new Vector2(300f, 300f));
        Play.Near(new Vector3(1f, 0f, 0f), pad.direction);

        // Letting go recentres the stick, hides the pad and clears isPressed.
        TouchInput.Up(1);
        Assert.Equal(Vector2.zero, pad.stick.anchoredPosition);
        Assert.False(pad.gameObject.activeSelf);
        Assert.False(pad.isPressed);
    }

    [Fact]
    public void ADisabledPadIgnoresTouchesAndAnEmptyLabelHides()
    {
        ExampleScene scene = ExampleScene.Build("ArcadeMode", "FORWARD:1", false);
        JoyPad pad = scene.movementPad;
        Vector2 home = pad.rectTransform.anchoredPosition;
        // A disabled pad ignores the tap; once enabled, with no screen size set, it moves to the
        // touch point itself.
        pad.enabled = false;
        Play.Tap(300f, 200f);
        Assert.Equal(home, pad.rectTransform.anchoredPosition);
        pad.enabled = true;
        Play.Tap(300f, 200f);
        Assert.Equal(new Vector2(300f, 200f), pad.rectTransform.anchoredPosition);

        pad.SetText("Move");
        Assert.True(pad.text.gameObject.activeSelf);
        // An empty label hides the text object but keeps its last text.
        pad.SetText("");
        Assert.False(pad.text.gameObject.activeSelf);
        Assert.Equal("Move", pad.text.text);
    }

    [Fact]
    public void RotationPadBoostsOnAFastUpwardSwipeOnly()
    {
        ExampleScene scene = ExampleScene.Build("ArcadeMode", "FORWARD:1", false);
        // Both later moves rise 60 px, but only the one made one FRAME after the previous move
        // boosts; the one made after 0.2 s does not.
        TouchInput.Down(1, new Vector2(1000f, 200f));
        TouchInput.Move(1, new Vector2(1000f, 240f));
        EngineHost.Step(0.2f);
        TouchInput.Move(1, new Vector2(1000f, 300f));
        Assert.False(Player.instance.isBoosting);
        EngineHost.Step(ExampleScene.FRAME);
        TouchInput.Move(1, new Vector2(1000f, 360f));
        Assert.True(Player.instance.isBoosting);
        // While boosting the aim is kept.
        Vector3 aim = scene.rotationPad.direction;
        TouchInput.Move(1, new Vector2(950f, 360f));
        Play.Near(aim, scene.rotationPad.direction);
    }

    [Fact]
    public void InTheTutorialThePadsStayAndTellTheLessons()
    {
        ExampleScene scene = ExampleScene.Build("TutorialMode", "FORWARD:1", false);
        // A 100 px drag on the movement side leaves that pad shown and brings movementProgress to
        // 0.01. The same drag on the rotation side brings shootingProgress to 0.01, and a drag
        // while canShoot is false adds nothing.
        Play.Drag(300f, 200f, 400f, 200f);
        Assert.True(scene.movementPad.gameObject.activeSelf);
        Assert.Equal(0.01f, TutorialManager2.instance.movementProgress, 4);
        Play.Drag(1000f, 200f, 1100f, 200f);
        Assert.Equal(0.01f, TutorialManager2.instance.shootingProgress, 4);
        Player.instance.canShoot = false;
        Play.Drag(1000f, 200f, 1100f, 200f);
        Assert.Equal(0.01f, TutorialManager2.instance.shootingProgress, 4);
    }
}

public class LegacyPadTests
{
    [Fact]
    public void MovementPadHoldsItsKnobWithin54Pixels()
    {
        ExampleScene scene = ExampleScene.Build("ArcadeMode", "FORWARD:1", true);
        // A touch at (200, 300) puts dpad1 at (200/1280, 300/720), so positions are fractions of a
        // 1280 by 720 screen.
        MovementPad pad = scene.legacyMovementPad;
        TouchInput.Down(1, new Vector2(200f, 300f));
        Play.Near(new Vector3(200f / 1280f, 300f / 720f, 0f), pad.dpad1.transform.position);
        // Moving 100 px right holds dpad2 54 px from the centre, at (254/1280, 300/720), with
        // direction +x.
        TouchInput.Move(1, new Vector2(300f, 300f));
        Play.Near(new Vector3(254f / 1280f, 300f / 720f, 0f), pad.dpad2.transform.position);
        Play.Near(new Vector3(1f, 0f, 0f), pad.direction);
        // 27 px down gives direction (0, -0.5): the length is the offset over 54, so full length
        // comes at 54 px.
        TouchInput.Move(1, new Vector2(200f, 273f));
        Play.Near(new Vector3(0f, -0.5f, 0f), pad.direction);
        // Release brings dpad2 back onto dpad1.
        TouchInput.Up(1);
        Play.Near(pad.dpad1.transform.position, pad.dpad2.transform.position);

        // An empty label hides dpad1_text, and Reset hides the pad itself.
        pad.SetText("");
        Assert.False(pad.dpad1_text.gameObject.activeSelf);
        pad.Reset();
        Assert.False(pad.dpad1.gameObject.activeSelf);
    }

    [Fact]
    public void RotationPadBombsOnTapsWithinAQuarterSecondAndBoostsOnASwipe()
    {
        // The scene is loaded twice: the first scene's pads must let go of their touches.
        ExampleScene.Build("ArcadeMode", "FORWARD:1", true);
        ExampleScene scene = ExampleScene.Build("ArcadeMode", "FORWARD:1,FORWARD:2", true);
        // Taps 0.3 s apart leave wave 0's enemy in place; a third tap straight after the second,
        // inside a quarter second, clears it, and wave 1's two enemies follow.
        ExampleScene.Wait(0.5f);
        Play.Tap();
        ExampleScene.Wait(0.3f);
        Play.Tap();
        Assert.Equal(1, Play.Enemies());
        Play.Tap();
        Assert.Equal(2, Play.Enemies());

        // Pressing marks the legacy rotation pad pressed, and a 100 px upward swipe boosts at
        // once, with no time passing.
        TouchInput.Down(1, new Vector2(1000f, 200f));
        Assert.True(scene.legacyRotationPad.pressed);
        TouchInput.Move(1, new Vector2(1000f, 300f));
        Assert.True(Player.instance.isBoosting);
    }

    [Fact]
    public void RotationPadFadesAndPulsesTheTutorialLabel()
    {
        ExampleScene scene = ExampleScene.Build("TutorialMode", "FORWARD:1", true);
        GUIText label = scene.legacyRotationPad.rpad1_text;
        // After the first upward move the label's alpha is 0.99; two more moves bring it to 0.98,
        // with the font size at 28.
        TouchInput.Down(1, new Vector2(1000f, 200f));
        TouchInput.Move(1, new Vector2(1000f, 300f));
        Assert.Equal(0.99f, label.color.a, 4);
        TouchInput.Move(1, new Vector2(1010f, 300f));
        TouchInput.Move(1, new Vector2(1020f, 300f));
        Assert.Equal(0.98f, label.color.a, 4);
        Assert.Equal(28, label.fontSize);
    }
}
