using UnityEngine;

/// <summary>
/// Main menu: starts the first level or quits.
/// </summary>
public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// The level to load.
    /// </summary>
    public string levelToLoad = "Level1";

    /// <summary>
    /// The scene fader.
    /// </summary>
    public SceneFader sceneFader;

    /// <summary>
    /// Play this instance.
    /// </summary>
    public void Play()
    {
        sceneFader.FadeTo(levelToLoad);
    }

    /// <summary>
    /// Quit this instance.
    /// </summary>
    public void Quit()
    {
        Debug.Log("Exiting..");

        // Application.Quit does nothing in the editor, so the log line is the only sign there.
        Application.Quit();
    }
}
