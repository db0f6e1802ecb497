/*
 * Ends a level: a win raises the saved completed count to the saved level plus one if it is lower,
 * and plays the win sound; win or lose, scene 0 loads three seconds later. Awake publishes the
 * instance and Start initialises the arrow.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public static GameController Instance;
    public DirectionArrow directionArrow;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        directionArrow.Init();
    }

    public void GameOver(bool isWin)
    {
        if (isWin)
        {
            int level = PlayerPrefs.GetInt("level", 0);
            if (PlayerPrefs.GetInt("completed", 0) < level + 1)
            {
                PlayerPrefs.SetInt("completed", level + 1);
            }
            SoundController.Instance.PlaySound(SoundController.Instance.winSound);
        }
        Invoke("LoadMenu", 3.0f);
    }

    void LoadMenu()
    {
        SceneManager.LoadScene(0);
    }
}
