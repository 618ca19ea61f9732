/*
 * Shows a two-step hint for UFO5 unless the togglestates preference is 1. Each frame activates
 * only the popUps entry at popUpIndex. The first step waits for an object named UFO5(Clone), and
 * the second freezes time until a left or right click.
 */
using UnityEngine;

public class UFO5Tutorial : MonoBehaviour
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
           // Find matches the exact name, so only an object named UFO5(Clone) advances the step.
           // It is searched for every frame until found.
           if(GameObject.Find("UFO5(Clone)") != null)
           {
               popUpIndex++;
           }
        }

        else if (popUpIndex == 1)
        {
            Time.timeScale = 0;
            if(Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
            {
                Time.timeScale = 1;
                popUpIndex++;
            }
        }

        }
    }
