/*
 * Shows a two-step hint for the triangle UFO unless the togglestates preference is 1. Each frame
 * only the popUps entry at popUpIndex is active. The index advances once an object named
 * TriangleUFO(Clone) exists, and then time freezes until a left or right click.
 */
using UnityEngine;

public class TrianglePopUp : MonoBehaviour
{
   public GameObject[] popUps;

    private int popUpIndex;
    private int tutorialInt;
    public GameObject infoScreen;

    // Start is called before the first frame update
    void Start()
    {
        // GetInt gives 0 for a missing key, so the hint shows by default. Values other than 0 and
        // 1 change neither enabled nor infoScreen.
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
           if(GameObject.Find("TriangleUFO(Clone)") != null)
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
