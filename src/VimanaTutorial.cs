/*
 * Shows a two-step hint for the Vimana unless the togglestates preference is 1. Only the popUps
 * entry at popUpIndex is active. The index advances when an object named Vimana(Clone) exists, and
 * again on a mouse click while time is frozen.
 */
using UnityEngine;

public class VimanaTutorial : MonoBehaviour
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
        // Once popUpIndex reaches 2, no branch matches, and this loop keeps every entry inactive
        // unless the array has a third one.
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
           if(GameObject.Find("Vimana(Clone)") != null)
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
