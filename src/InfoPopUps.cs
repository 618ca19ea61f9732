/*
 * Shows a two-step tutorial prompt: the first popup stays up until an object named UFO3(Clone)
 * appears, then the next popup pauses the game until a mouse click. Start disables the component
 * when the togglestates preference is 1, so Update never runs.
 */
using UnityEngine;

public class InfoPopUps : MonoBehaviour
{
    public GameObject[] popUps;
    private int popUpIndex; // This controls which popup to show
    private int tutorialInt; // This is an integer called from PlayerPrefs to ensure compatibility with the toggle button
    public GameObject infoScreen;

    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so tutorials run by default.
        tutorialInt = PlayerPrefs.GetInt("togglestates");

        if (tutorialInt == 0)
        {
            enabled = true;
        }

        else if (tutorialInt == 1)
        {
            enabled = false;
        }

    }

    void Update()
    {
        for (int i = 0; i < popUps.Length; i++)
        {
            if (i == popUpIndex)
            {
                popUps[i].SetActive(true);
            }
            else
            {
                popUps[i].SetActive(false);
            }
        }

        if (popUpIndex == 0)
        {
            if (GameObject.Find("UFO3(Clone)") != null)
            {
                popUpIndex = popUpIndex + 1;
            }
        }

        else if (popUpIndex == 1)
        {
            // The pause is reapplied every frame at this step and lifted only by the click.
            Time.timeScale = 0;

            if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
            {
                Time.timeScale = 1;
                popUpIndex = popUpIndex + 1;
            }
        }
    }
}
