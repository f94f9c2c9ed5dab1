/*
 * Plays the game scene frame by frame to check scoring, levels, the countdown, the encouragement
 * text, game over and exit. xUnit creates a new instance for each test, so every test gets a fresh
 * scene from Program.BuildScene, and the constructor plays one frame so that Start has run. Frames
 * advances time without keys. Enter sets the field text and releases Return in the same frame.
 * Answer works out the right result from the formula text on screen.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the scene that the console host builds, one frame of a tenth of a second at a time.
/// </summary>
public class GameTests
{
    private readonly GameObject scripts = Program.BuildScene();
    /// <summary>
    /// Read right after BuildScene, before the constructor plays its first frame.
    /// </summary>
    private readonly GameUI ui = The.gameUI;

    public GameTests()
    {
        Player.Frame(0.1f);
    }

    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Player.Frame(0.1f);
        }
    }

    private void Enter(string typed)
    {
        ui.inputField.text = typed;
        // Return counts as released only in this frame.
        Player.Frame(0.1f, KeyCode.Return);
    }

    /// <summary>
    /// The right answer to the formula shown.
    /// </summary>
    private string Answer()
    {
        string formula = ui.formula.text;
        // This takes the first operator sign; it works because formulas have no leading sign, as
        // the pattern in StartShowsLevelOneAndCountsDown checks. For example, "12÷4" gives at 2, a
        // 12, b 4 and the answer "3".
        int at = formula.IndexOfAny("+-×÷".ToCharArray());
        int a = int.Parse(formula.Substring(0, at)), b = int.Parse(formula.Substring(at + 1));
        char op = formula[at];
        // Division is integer division.
        return (op == '+' ? a + b : op == '-' ? a - b : op == '×' ? a * b : a / b).ToString();
    }

    [Fact]
    public void StartShowsLevelOneAndCountsDown()
    {
        Assert.True(ui.gameUI.activeSelf);
        Assert.False(ui.gameOverUI.activeSelf);
        Assert.Equal("Level: 1", ui.level.text);
        Assert.Equal("Score: 0", ui.score.text);
        Assert.Matches(@"^\d+[-+×÷]\d+$", ui.formula.text);
        Assert.Equal("", ui.inputField.text);
        Assert.True(ui.inputField.isFocused);
        Assert.Equal("Seconds left: 9", ui.timeLeft.text);
        // These 35 frames of 0.1 s add 3.5 s, so 3.6 s have passed in all since the scene was
        // built.
        Frames(35);
        Assert.Equal("Seconds left: 6", ui.timeLeft.text);
        Assert.InRange(The.timer.timeSlider.value, 0.6f, 0.7f);
    }

    [Fact]
    public void RightAnswerScoresEncouragesAndDealsTheNextLevel()
    {
        Frames(30);
        Enter(Answer());
        Assert.Equal("Score: 1", ui.score.text);
        Assert.Equal("Level: 2", ui.level.text);
        Assert.Equal("", ui.inputField.text);
        // The countdown starts again near ten seconds for the new level.
        Assert.InRange(The.timer.CurrentTime, 9.8f, 10f);
        Assert.Contains(ui.encouragementText.text, The.gameLogic.encouragementTexts);
        // Fourteen frames later the text is still shown, and two frames after that it is hidden.
        Frames(14);
        Assert.True(ui.encouragementText.enabled);
        Frames(2);
        Assert.False(ui.encouragementText.enabled);
    }

    [Fact]
    public void WrongAnswerDealsTheNextLevelWithoutScoring()
    {
        // Adding a digit always makes the answer wrong; for example, "0" becomes "01", which
        // parses as 1, and "-3" becomes "-31".
        Enter(Answer() + "1");
        Assert.Equal("Level: 2", ui.level.text);
        Assert.Equal("Score: 0", ui.score.text);
        Assert.False(ui.encouragementText.enabled);
    }

    [Fact]
    public void NonNumericAnswerOnlyClearsTheField()
    {
        // A lone minus sign is not a number, so the field is cleared but the level does not
        // change.
        Enter("-");
        Assert.Equal("", ui.inputField.text);
        Assert.Equal("Level: 1", ui.level.text);
        Assert.Equal("Score: 0", ui.score.text);
    }

    [Fact]
    public void TenthAnswerShowsTheFinalScore()
    {
        for (int i = 0; i < 10; i++)
        {
            Enter(Answer());
        }
        Assert.False(ui.gameUI.activeSelf);
        Assert.True(ui.gameOverUI.activeSelf);
        Assert.Equal("Score: 10", ui.gameOverScore.text);
    }

    [Fact]
    public void FinalScoreStaysAfterEnterAndTimeOut()
    {
        for (int i = 0; i < 10; i++)
        {
            Enter(Answer());
        }
        float timeLeft = The.timer.CurrentTime;
        // After game over, neither Return nor eleven more seconds may change the score or the
        // timer.
        Player.Frame(0.1f, KeyCode.Return);
        Frames(110);
        Assert.Equal("Score: 10", ui.gameOverScore.text);
        Assert.Equal(timeLeft, The.timer.CurrentTime);
    }

    [Fact]
    public void TimeOutGradesWhatWasTypedThenShowsGameOver()
    {
        // Nothing is entered here: the answer sits in the field until the ten seconds run out.
        ui.inputField.text = Answer();
        Frames(100);
        Assert.Equal("Score: 1", ui.gameOverScore.text);
        Assert.False(ui.gameUI.activeSelf);
        Assert.True(ui.gameOverUI.activeSelf);
    }

    [Fact]
    public void PlayAgainStartsOverWithANewCountdown()
    {
        Enter(Answer());
        Frames(100);
        ui.StartGame();
        // Half a second after the restart, CurrentTime is expected between 9.3 and 9.5.
        Frames(5);
        Assert.True(ui.gameUI.activeSelf);
        Assert.False(ui.gameOverUI.activeSelf);
        Assert.Equal("Level: 1", ui.level.text);
        Assert.Equal("Score: 0", ui.score.text);
        Assert.InRange(The.timer.CurrentTime, 9.3f, 9.5f);
    }

    [Fact]
    public void ExitLogsAndEndsThePlayersLoop()
    {
        StringWriter log = new StringWriter();
        // Debug.Log writes to standard error, so redirecting it lets the test read the message.
        Console.SetError(log);
        scripts.GetComponent<ExitGame>().Quit();
        Assert.Contains("Game is exiting...", log.ToString());
        Assert.False(Application.isPlaying);
    }
}
