using UnityEngine;

public class InfoPopUpOne : MonoBehaviour
{
    /*  This script pauses the game, show text, and then unpauses the game when
     *  the player clicks the mouse. It enables the player to be informed on the
     *  status of the game and the actions they can perform at important times.
     */

    public GameObject[] popUps;         // An array containing every popup for the proper index
    /// <summary>
    /// Starts at 0, so the first popup is shown until the trigger fires.
    /// </summary>
    private int popUpIndex;             // This controls which popup to show
    private int tutorialInt;            // This is an integer called from PlayerPrefs to ensure compatibility with the toggle button
    public GameObject infoScreen;       // This is the toggle button that shows help information
	
	void Start ()
    {

        // A missing key reads as 0, so the tutorial is on by default; any value other than 0 or 1
        // leaves the script enabled and the info screen unchanged.
        tutorialInt = PlayerPrefs.GetInt("togglestates");           // Simple binary integer called from PlayerPrefs.

        if (tutorialInt == 0)                                       // If statement that sets this here script on or off depending on PlayerPref
        {
            enabled = true;
            infoScreen.SetActive(true);
        }

        else if (tutorialInt == 1)
        {
            enabled = false;
            infoScreen.SetActive(false);
        }
		
	}

    void Update ()
    {

        // Shows only the popup at popUpIndex and hides the rest; once the index passes the last
        // entry all are hidden.
        for (int i = 0; i < popUps.Length; i++)         // For loop that runs for the amount of popupps in the array, this is a common routine
        {                                               // to set controls separate popups that popup throughout the game relating to the gameplay.
            if (i == popUpIndex)
            {
                popUps[i].SetActive(true);
            }
            else
            {
                popUps[i].SetActive(false);
            }
        }

        if (popUpIndex == 0)                                            // If statement that when the popUpIndex is 0 show the first text box. When
        {                                                               // this should be closed, a specific event occurs.
            // Waits for the first spawned clone with this name to appear before moving to the
            // pause popup.
            if (GameObject.Find("UFO2(Clone)") != null)
            {
                popUpIndex = popUpIndex +1;
            }
        }

        else if (popUpIndex == 1)                                       // This checks if the popUpint is of value 1, the game pauses, and then the
        {                                                               // player's mouse press will close this popup. This is in eveyr popup script.
            // Pauses the game until a mouse button is pressed; the press both unpauses and moves
            // on.
            Time.timeScale = 0;

            if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
            {
                Time.timeScale = 1;
                popUpIndex = popUpIndex + 1;
            }
        }
    }
}
