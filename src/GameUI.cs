using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    public Text formula;
    public Text result;
    public Text timeLeft;
    public Text score;
    public Text gameOverScore;
    public Text level;

    public InputField inputField;
    public GameObject gameOverUI;
    public GameObject gameUI;
    public Text encouragementText; // Добавленный текстовый компонент для отображения подбадривающей фразы

    private void Awake()
    {
        The.gameUI = this;
    }

    private void Start()
    {
    }

    private void Update()
    {
        // Truncates toward zero, so 0.7 seconds shows as 0.
        timeLeft.text = "Seconds left: " + ((int)The.timer.CurrentTime).ToString();
    }

    public void UpdateScore()
    {
        score.text = "Score: " + Var.score.ToString();
        gameOverScore.text = "Score: " + Var.score.ToString();
    }

    public void UpdateLevel()
    {
        level.text = "Level: " + Var.currentLevel.ToString();
    }

    public void UpdateGameUI()
    {
        UpdateScore();
        UpdateLevel();
    }

    /// <summary>
    /// Stops the earlier phrase's coroutine first, so that it cannot hide a newer phrase before its
    /// 1.5 seconds are up.
    /// </summary>
    public void ShowEncouragement(string text)
    {
        Debug.Log(text);
        StopAllCoroutines();
        StartCoroutine(ShowEncouragementCoroutine(text));
    }

    private IEnumerator ShowEncouragementCoroutine(string text)
    {
        encouragementText.text = text;
        encouragementText.enabled = true;

        yield return new WaitForSeconds(1.5f);

        encouragementText.enabled = false;
    }

    /// <summary>
    /// With state GamePlay this restarts the game through InitGame; with GameOver it only swaps
    /// panels.
    /// </summary>
    public void Refresh()
    {
        switch(GameLogic.gameState)
        {
            case GameState.GamePlay:
                {
                    StartGame();
                    break;
                }
            case GameState.GameOver:
                {
                    GameOver();
                    break;
                }
        }
    }

    /// <summary>
    /// The panels are swapped before InitGame, so the input field is selected while the game panel
    /// is active.
    /// </summary>
    public void StartGame()
    {
        gameOverUI.SetActive(false);
        gameUI.SetActive(true);
        The.gameLogic.InitGame();
    }

    /// <summary>
    /// Clears text without firing change events, then gives the field keyboard focus so the player
    /// can type at once.
    /// </summary>
    public void ResetInput()
    {
        inputField.SetTextWithoutNotify("");
        inputField.Select();
        inputField.ActivateInputField();
    }

    public void GameOver()
    {
        gameOverUI.SetActive(true);
        gameUI.SetActive(false);
    }
}
