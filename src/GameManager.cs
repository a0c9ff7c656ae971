/*
 * Holds a static game-over entry point whose body does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager
{
    private static GameManager Instance;

    public static void LaunchGameOver()
    {

    }
}
