using TouchInputModule;
using UnityEngine;
using Xunit;

// The engine stand-in and the modes keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    // Right half: the rotation pad; left half: the movement pad.
    public static void Tap(float x = 1000f, float y = 300f)
    {
        TouchInput.Down(9, new Vector2(x, y));
        TouchInput.Up(9);
    }

    public static void DoubleTap()
    {
        Tap();
        Tap();
    }

    public static void Drag(float x, float y, float toX, float toY)
    {
        TouchInput.Down(8, new Vector2(x, y));
        TouchInput.Move(8, new Vector2(toX, toY));
        TouchInput.Up(8);
    }

    public static int Enemies()
    {
        return Object.FindObjectsOfType<BasicEnemy>().Length;
    }

    public static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-3f, "expected " + (Vector2)expected + " got " + (Vector2)actual);
    }
}
