/*
 * Static game state and constants, with level and score reset by GameLogic.InitGame.
 */
using UnityEngine;

public class Var : MonoBehaviour
{
    public const int levels = 10;

    public static int currentLevel = 1;
    public static int score = 0;
    public const int scorePerWin = 1;

    private void Start()
    {
    }

    private void Update()
    {
    }
}
