/*
 * Steps through tutorial popups: the first stays up until an object named Orb(Clone) exists, then
 * the second pauses the game until either mouse button is pressed. A togglestates value of 1 hides
 * the info screen and disables the component.
 */
using UnityEngine;

public class OrbPopup : MonoBehaviour
{
    public GameObject[] popUps;
    private int popUpIndex;
    private int tutorialInt;
    public GameObject infoScreen;
	
	void Start ()
    {

        tutorialInt = PlayerPrefs.GetInt("togglestates");

        if (tutorialInt == 0)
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
            if (GameObject.Find("Orb(Clone)") != null)
            {
                popUpIndex = popUpIndex + 1;
            }
        }

        else if (popUpIndex == 1)
        {
            Time.timeScale = 0;

            if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
            {
                Time.timeScale = 1;
                // At index 2 no branch matches: popUps[2] is shown if the array has one, every
                // other popup is hidden, and the index stops changing.
                popUpIndex = popUpIndex + 1;
            }
        }
    }
}
