/*
 * Shows a two-step hint for UFO4 unless the togglestates preference is 1. Only the popUps entry at
 * popUpIndex stays active. The first step waits for an object named UFO4(Clone), and the second
 * pauses the game until a mouse click.
 */
using UnityEngine;

public class UFO4PopUp : MonoBehaviour
{
   public GameObject[] popUps;

    private int popUpIndex;
    private int tutorialInt;
    public GameObject infoScreen;

    // Start is called before the first frame update
    void Start()
    {
        tutorialInt = PlayerPrefs.GetInt("togglestates");

        if (tutorialInt == 0)
        {
         this.enabled = true;
         infoScreen.SetActive(true);

        }
        else if (tutorialInt == 1)
        {
            this.enabled = false;
            infoScreen.SetActive(false);
        }
    }

    // Update is called once per frame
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
           if(GameObject.Find("UFO4(Clone)") != null)
           {
               popUpIndex++;
           }
        }

        else if (popUpIndex == 1)
        {
            // timeScale is set to 0 on every frame of this step and restored to 1 only by the
            // click that advances, so gameplay stays paused until then.
            Time.timeScale = 0;
            if(Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
            {
                Time.timeScale = 1;
                popUpIndex++;
            }
        }

        }
    }
