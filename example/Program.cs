/*
 * Runs the game in a console window. BuildScene starts a new scene and puts the Math, Timer,
 * GameUI, GameLogic and ExitGame components on one GameObject, then gives GameUI and Timer new UI
 * objects. Main loops while Application.isPlaying and turns console keys into one of three things:
 * edits of the input field, a released Return key, or restart and exit on the game-over panel. It
 * passes the real elapsed time and those keys to Player.Frame, and prints the screen line only
 * when it changes.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part in a console: builds the one scene, then runs frames, keys and the screen.
/// </summary>
public static class Program
{
    /// <summary>
    /// The scripts on one GameObject, and the game and game-over panels with the UI they use.
    /// </summary>
    public static GameObject BuildScene()
    {
        // Marks the previous scene's behaviours destroyed, so their event listeners are skipped,
        // and sets Application.isPlaying so Main's loop runs.
        Player.NewScene();
        GameObject scripts = new GameObject();
        scripts.AddComponent<Math>();
        Timer timer = scripts.AddComponent<Timer>();
        GameUI ui = scripts.AddComponent<GameUI>();
        scripts.AddComponent<GameLogic>();
        scripts.AddComponent<ExitGame>();

        // Awake already ran inside AddComponent, but Start waits for the first Player.Frame, so
        // these fields are in place before Start uses them.
        ui.gameUI = new GameObject();
        ui.formula = new Text();
        ui.level = new Text();
        ui.score = new Text();
        ui.timeLeft = new Text();
        ui.encouragementText = new Text { enabled = false };
        ui.result = new Text();
        // The field stores its text in result.text, so the field's text and the result label are
        // the same string.
        ui.inputField = new InputField { textComponent = ui.result };
        timer.timeSlider = new Slider();
        ui.gameOverUI = new GameObject();
        ui.gameOverScore = new Text();
        // Main uses the activeSelf of the two panels to choose both the screen line and what R and
        // Escape do.
        ui.gameOverUI.SetActive(false);
        return scripts;
    }

    public static void Main()
    {
        GameObject scripts = BuildScene();
        GameUI ui = scripts.GetComponent<GameUI>();
        // Restarted after every frame, so each frame's deltaTime is the real time since the
        // previous frame.
        Stopwatch clock = Stopwatch.StartNew();
        // Starts as null, so the first screen is always printed.
        string shown = null;
        while (Application.isPlaying)
        {
            // The list is made anew on each pass, so a Return press counts as released in exactly
            // one frame.
            List<KeyCode> released = new List<KeyCode>();
            while (System.Console.KeyAvailable)
            {
                System.ConsoleKeyInfo key = System.Console.ReadKey(true);
                string typed = ui.inputField.text;
                if (key.Key == System.ConsoleKey.Enter)
                {
                    released.Add(KeyCode.Return);
                }
                else if (ui.gameUI.activeSelf && ui.inputField.isFocused)
                {
                    // Only digits and the minus sign are appended; for example, "1" followed by 2
                    // becomes "12".
                    if (char.IsDigit(key.KeyChar) || key.KeyChar == '-')
                    {
                        ui.inputField.text = typed + key.KeyChar;
                    }
                    else if (key.Key == System.ConsoleKey.Backspace && typed.Length > 0)
                    {
                        ui.inputField.text = typed.Substring(0, typed.Length - 1);
                    }
                }
                else if (ui.gameOverUI.activeSelf && key.Key == System.ConsoleKey.R)
                {
                    ui.StartGame();
                }
                else if (ui.gameOverUI.activeSelf && key.Key == System.ConsoleKey.Escape)
                {
                    scripts.GetComponent<ExitGame>().Quit();
                }
            }

            // All keys read in this pass count as released together in this single frame.
            Player.Frame((float)clock.Elapsed.TotalSeconds, released.ToArray());
            clock.Restart();
            // The slider fills ten cells; for example, a value of 0.65 gives "######" padded with
            // spaces to ten.
            string screen = ui.gameUI.activeSelf
                ? string.Join(" | ", ui.level.text, ui.score.text, ui.timeLeft.text,
                    "[" + new string('#', (int)(The.timer.timeSlider.value * 10)).PadRight(10) + "]",
                    ui.formula.text + " = " + ui.inputField.text + (ui.encouragementText.enabled ? "  " + ui.encouragementText.text : ""))
                : ui.gameOverScore.text + " | [R] Play again | [Esc] Exit";
            if (screen != shown)
            {
                System.Console.WriteLine(shown = screen);
            }
            // Sleeps to limit the loop to about twenty passes a second, while the clock still
            // measures the time that really passed.
            Thread.Sleep(50);
        }
    }
}
