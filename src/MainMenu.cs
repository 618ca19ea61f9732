using UnityEngine;

/// <summary>
/// Main menu: starts the first level, quits, or turns the tutorials on and off.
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

    /// <summary>
    /// The tutorial toggle button: flips the "togglestates" that the tutorial scripts read (0 on, 1 off).
    /// </summary>
    public void ToggleTutorials()
    {
        int tutorialInt = PlayerPrefs.GetInt("togglestates") == 1 ? 0 : 1;
        PlayerPrefs.SetInt("togglestates", tutorialInt);
        Debug.Log(tutorialInt == 0 ? "Tutorials on" : "Tutorials off");
    }
}
