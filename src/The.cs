/*
 * Static references each component assigns to itself in Awake, for others to reach.
 */
using UnityEngine;

public class The : MonoBehaviour
{
    public static GameLogic gameLogic;
    public static GameUI gameUI;
    public static Math math;
    public static Timer timer;

    private void Start()
    {
    }

    private void Update()
    {
    }
}
