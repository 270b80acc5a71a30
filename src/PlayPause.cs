/*
 * Toggles a pause state from the UI. Pausing freezes game time, shows the pause window and saves
 * the best score and coins to PlayerPrefs, and resuming sets Time.timeScale back to 1. Exit keeps
 * the run's score if it beats the saved best, then loads the named scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayPause : MonoBehaviour
{
    bool pause;
    public GameObject pauseObject;
    public GameObject playObject;
    public GameObject PauseWindow;

    /// <summary>
    /// A second call resumes but leaves PauseWindow as it is; Play also hides the window.
    /// </summary>
    public void Pause()
    {
        if(pause == false)
        {
            pause = true;
            pauseObject.SetActive(true);
            playObject.SetActive(false);
            PauseWindow.SetActive(true);
            // Saves the stored best score, not the current run's ScoreInGame.
            PlayerPrefs.SetFloat("scores", PlayerData.scores);
            PlayerPrefs.SetFloat("coins", PlayerData.coins);
            Time.timeScale = 0f;
        }
        else
        {
            pause = false;
            pauseObject.SetActive(false);
            playObject.SetActive(true);
            Time.timeScale = 1f;
        }
    }

    public void Play()
    {
        PauseWindow.SetActive(false);
        pause = false;
        pauseObject.SetActive(false);
        playObject.SetActive(true);
        Time.timeScale = 1f;
    }

    public void Exit(string sceneName)
    {
        if(PlayerGame.ScoreInGame > PlayerData.scores)
        {
            PlayerData.scores = PlayerGame.ScoreInGame;
            PlayerPrefs.SetFloat("scores", PlayerData.scores);
        }

        // Time.timeScale stays 0 if the game was paused; PlayerGame.Start sets it back to 1 when a
        // game scene starts.
        SceneManager.LoadScene(sceneName);
    }
}
