/*
 * Walks a new player through a seven-step tutorial, showing one pop-up per step and advancing when
 * each step's condition is met. The steps wait in turn for a turret button click, an object named
 * StandardTurret, one named Missile, the wave spawner's blackSquareImage fill reaching 0, a rush
 * button click, 60 or more money, and an object named UG1StandardTurret. Spawner stays off until
 * StandardTurret exists, or is turned on at once when togglestates is 1.
 */
using UnityEngine.UI;
using UnityEngine;

public class Tutorial : MonoBehaviour
{

   public WaveSpawner waveSpawner;
   bool buttonPressed;
   bool rushButtonPressed;
   public Button turretButton;
   public Button rushButton;
   
   public GameObject Spawner;

    public GameObject[] popUps;

    private int popUpIndex;
    private int tutorialInt;

    // Start is called before the first frame update
    void Start()
    {
        tutorialInt = PlayerPrefs.GetInt("togglestates");

        if (tutorialInt == 0)
        {
            this.enabled = true;
        }
        else if (tutorialInt == 1)
        {
            Spawner.SetActive(true);
            // With the tutorial off, Update never runs, so Spawner is started here instead of at
            // the StandardTurret step.
            this.enabled = false;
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
            // Runs every frame at this step; removing the listener first keeps a single one on the
            // button.
            turretButton.onClick.RemoveListener(ButtonClicked);
            turretButton.onClick.AddListener(ButtonClicked);
            if(buttonPressed)
            {
                popUpIndex++;
            }
        }
         else if (popUpIndex == 1)
        {
           if(GameObject.Find("StandardTurret") != null)
           {
               Spawner.SetActive(true);
               popUpIndex++;
           }
        }
         else if (popUpIndex == 2)
        {
           if(GameObject.Find("Missile") != null)
           {
               popUpIndex++;
           }
        }
         else if (popUpIndex == 3)
        {
            // fillAmount is compared with exactly 0, so this step passes only once the image is
            // fully empty.
            if(waveSpawner.blackSquareImage.fillAmount == 0)
           {
               popUpIndex++;
           }
        }
         else if (popUpIndex == 4)
        {
            rushButton.onClick.RemoveListener(RushButtonClicked);
            rushButton.onClick.AddListener(RushButtonClicked);
            if(rushButtonPressed)
            {
                popUpIndex++;
            }
        }
         else if (popUpIndex == 5)
        {
            // The step passes at 60 and above: 59 keeps the step waiting, and 60 advances it.
            if(PlayerStats.Money >= 60)
           {
               popUpIndex++;
           }
        }
          else if (popUpIndex == 6)
        {
           if(GameObject.Find("UG1StandardTurret") != null)
           {
               popUpIndex++;
           }
        }




        }

        void ButtonClicked()
        {
            buttonPressed = true;
           }

                void RushButtonClicked()
        {
            rushButtonPressed = true;
           }

 }
