using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Game-over screen that shows rounds survived and lets the player retry or return to the menu.
/// </summary>
public class GameOver : MonoBehaviour
{
    /// <summary>
    /// The menu scene name.
    /// </summary>
    public string menuSceneName = "MainMenu";

    /// <summary>
    /// The rounds text.
    /// </summary>
    public Text roundsText;

    /// <summary>
    /// The scene fader.
    /// </summary>
    public SceneFader sceneFader;

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    void OnEnable()
    {
        // Filled on enable so the count is the one at the moment the screen appears.
        roundsText.text = PlayerStats.Rounds.ToString();
    }

    /// <summary>
    /// Retry this instance.
    /// </summary>
    public void Retry()
    {
        // Retry reloads whatever scene is active, so one screen works for every level.
        sceneFader.FadeTo(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Menu this instance.
    /// </summary>
    public void Menu()
    {
        sceneFader.FadeTo(menuSceneName);
    }
}
