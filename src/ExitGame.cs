/*
 * Logs a message, then closes the application when Quit is called.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour
{
    public void Quit()
    {
        Debug.Log("Game is exiting...");
        Application.Quit();
    }
}
