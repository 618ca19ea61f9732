using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Level-select tutorial: moves on when otherButton is no longer interactable, then waits for a
/// click on the turret button.
/// </summary>
public class LCTutorial : MonoBehaviour
{
    public Button otherButton;
    LevelSelector levelSelector;
    private bool buttonPressed;
    public Button turretButton;
    public GameObject[] popUps;

    private int popUpIndex; // This controls which popup to show
    private int tutorialInt; // This is an integer called from PlayerPrefs to ensure compatibility with the toggle button
    public GameObject stubbornPopUp;

    void Start()
    {
        tutorialInt = PlayerPrefs.GetInt("togglestates");

        if (tutorialInt == 0)
        {
            enabled = true;
            // The stubborn popup is shown only while the tutorial is on.
            stubbornPopUp.SetActive(true);
        }

        else if (tutorialInt == 1)
        {
            enabled = false;
            stubbornPopUp.SetActive(false);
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
            // Advances when otherButton is non-interactable, which LevelSelector sets for levels
            // not yet reached.
            if (!otherButton.interactable)
            {
                popUpIndex = popUpIndex + 1;
            }
        }

        else if (popUpIndex == 1)
        {
            // Runs every frame while at step 1; removing the listener first keeps a single one on
            // the button.
            turretButton.onClick.RemoveListener(ButtonClicked);
            turretButton.onClick.AddListener(ButtonClicked);
            if (buttonPressed)
            {
                popUpIndex = popUpIndex + 1;
            }
        }
    }

    void ButtonClicked()
    { 
        buttonPressed = true;
    }
}
