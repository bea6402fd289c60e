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

    public static int Enemies()
    {
        return Object.FindObjectsOfType<BasicEnemy>().Length;
    }
}
