/*
 * Loads saved progress through GameManager and locks every level button and star display beyond
 * levelReached, then fades to whichever level a button selects.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelector : MonoBehaviour
{
    public GameObject[] stars;
    public SceneFader fader;

    public Button[] levelButtons;
    public GameManager gameManager;

    void Start()
    {
        string filename = Application.persistentDataPath + "/" + Steamworks.SteamUser.GetSteamID() + "/" + "UFOKO.sav";
        if (System.IO.File.Exists(filename))
        { gameManager.LoadStuff(); }
        else
        {
            gameManager.SaveStuff();
            gameManager.LoadStuff();
        }

        int levelsReached = gameManager.levelReached;

        for (int i = 0; i < levelButtons.Length; i++)
        {
            // Buttons are ordered by level: with levelsReached 3, indexes 0 to 2 stay usable and
            // index 3 onward is locked.
            if (i + 1 > levelsReached)
            {
                levelButtons[i].interactable = false;
            }
        }

        for (int i = 0; i < stars.Length; i++)
        {
            if (i + 1 > levelsReached)
            {
                stars[i].SetActive(false);
            }
        }
    }

    public void Select (string levelName)
    {
        fader.FadeTo(levelName);
    }
}
