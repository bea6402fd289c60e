/*
 * Runs the example from the command line. The arguments choose the mode, the waves and optionally
 * the legacy pads, and an ArgumentException from the checks or from Build prints the usage and
 * exits with 1. Each input line is then split on spaces and run. A readable command is answered
 * with a status line, anything else with an error that echoes the line. End of input exits with 0.
 */
using System;
using System.Globalization;
using TouchInputModule;
using UnityEngine;

/// <summary>
/// dotnet run --project example -- MODE WAVES [legacy], then commands on standard input, one a
/// line: wait S, down F X Y, move F X Y, up F. Prints a status line after each.
/// </summary>
public static class Program
{
    public const string USAGE = "usage: example MODE WAVES [legacy]  (MODE: ArcadeMode, TimeTrialMode, InvasionMode, UnlimitedMode, TutorialMode or TutorialMode1; WAVES: FACING:COUNT,... e.g. FORWARD:2,RANDOM:3)";

    public static int Main(string[] args)
    {
        // Fixes '.' as the decimal separator, both for parsing command numbers and for the F2
        // output.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        ExampleScene scene;
        try
        {
            if (args.Length < 2 || args.Length > 3 || (args.Length == 3 && args[2] != "legacy"))
            {
                throw new ArgumentException("wrong arguments");
            }
            scene = ExampleScene.Build(args[0], args[1], args.Length == 3);
        }
        catch (ArgumentException)
        {
            Console.WriteLine(USAGE);
            return 1;
        }
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
            {
                Console.WriteLine(Status(scene));
            }
            else
            {
                Console.WriteLine("error: cannot read \"" + line + "\"");
            }
        }
        return 0;
    }

    static bool Run(string[] words)
    {
        int finger;
        float value, x, y;
        // wait is checked first because its second word is seconds, not a finger number. Negative
        // times are refused.
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out value) && value >= 0f)
        {
            ExampleScene.Wait(value);
            return true;
        }
        if (words.Length < 2 || !int.TryParse(words[1], out finger))
        {
            return false;
        }
        if (words.Length == 2 && words[0] == "up")
        {
            TouchInput.Up(finger);
            return true;
        }
        // down and move need exactly four words: for example, "down 0 200 300" presses finger 0 at
        // (200,300).
        if (words.Length != 4 || !float.TryParse(words[2], out x) || !float.TryParse(words[3], out y))
        {
            return false;
        }
        if (words[0] == "down")
        {
            TouchInput.Down(finger, new Vector2(x, y));
            return true;
        }
        if (words[0] == "move")
        {
            TouchInput.Move(finger, new Vector2(x, y));
            return true;
        }
        return false;
    }

    static string Status(ExampleScene scene)
    {
        GameModeManager mode = scene.mode;
        // Directions are cast to Vector2, which drops z. The timer field stays empty while the
        // timer text is hidden.
        return string.Format("t={0:F2} mode=\"{1}\" wave={2}/{3} enemies={4} progress={5:F2} life={6:F2} timer=\"{7}\" state={8} over={9} success={10} move={11} aim={12} boosting={13} canShoot={14}",
            Time.time, mode.gameModeName, mode._currentWave, mode._sets.Count, mode.active_enemies,
            scene.view.progressBar.fillAmount, scene.view.otherLife.fillAmount, scene.view.timerText.enabled ? scene.view.timerText.text : "",
            Game.instance.state, Core.instance.isGameOver, Core.instance.isSuccess,
            (Vector2)scene.moveDirection, (Vector2)scene.aimDirection, Player.instance.isBoosting, Player.instance.canShoot);
    }
}
