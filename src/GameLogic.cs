/*
 * Runs a ten-level arithmetic game: each level shows a new formula and restarts the timer, and
 * pressing Enter or the timer reaching zero scores the typed answer, then moves on or ends the
 * game. Other components are reached through The's static fields.
 */
using UnityEngine;

public enum GameState { GamePlay, GameOver }

public class GameLogic : MonoBehaviour
{
    public static GameState gameState;
    public string[] encouragementTexts = new string[] { "Отлично!", "Молодец!", "Великолепно!", "Продолжай в том же духе!", "Превосходно!" };

    private void Awake()
    {
        // Subscribed in Awake, before Start begins any countdown.
        Timer.timerAtZero.AddListener(OnTimerZero);
        The.gameLogic = this;
    }

    private void Start()
    {
        // Runs after every Awake has filled the references InitGame uses.
        InitGame();
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Return))
        {
            Debug.Log("enter");
            CheckResult();
        }
    }

    public void InitGame()
    {
        gameState = GameState.GamePlay;
        // Reset so the score and level texts refreshed by UpdateGameUI start at 0 and 1.
        Var.score = 0;
        Var.currentLevel = 1;

        The.gameUI.ResetInput();

        ResetFormula();
        The.timer.StartTimer();
        The.gameUI.UpdateGameUI();
    }

    private void ResetFormula()
    {
        The.math.GenerateNumbers();
        // Shows the formula without its answer, such as 7×3.
        The.gameUI.formula.text = The.math.a.ToString() + The.math.GetOperationSymbol() + The.math.b.ToString();
    }

    public void OnTimerZero()
    {
        Debug.Log("timer zero");
        CheckResult();
        The.gameUI.GameOver();
    }

    private void CheckResult()
    {
        try
        {
            // Empty or non-numeric text makes int.Parse throw FormatException, caught below: input
            // is cleared and the level stays.
            if (The.math.ValidateResult(int.Parse(The.gameUI.result.text)))
            {
                Var.score += Var.scorePerWin;
                The.gameUI.UpdateScore();

                // Отображение случайной подбадривающей фразы из массива
                string encouragementText = encouragementTexts[UnityEngine.Random.Range(0, encouragementTexts.Length)];
                The.gameUI.ShowEncouragement(encouragementText);
            }

            Debug.Log("Current lvl: " + Var.currentLevel.ToString());
            // Levels advance whether or not the answer was right; the answer given on level 10
            // ends the game.
            if (Var.currentLevel < Var.levels)
            {
                nextLevel();
            }
            else
            {
                gameOver();
            }

            The.gameUI.UpdateLevel();
        }
        catch (System.FormatException)
        {
            The.gameUI.ResetInput();
        }
    }

    private void nextLevel()
    {
        Var.currentLevel += 1;
        The.gameUI.ResetInput();
        ResetFormula();
        The.timer.StartTimer();
    }

    /// <summary>
    /// Refresh sees GameOver state and switches panels; the timer is stopped and the input cleared
    /// so that the final score stays.
    /// </summary>
    private void gameOver()
    {
        gameState = GameState.GameOver;
        The.timer.StopTimer();
        The.gameUI.ResetInput();
        The.gameUI.Refresh();
    }
}
