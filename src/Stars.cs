/*
 * Shows up to three star icons for one level, based on that level's saved star count. On Start it
 * first makes sure the game manager's data is loaded. It builds a save path from Unity's
 * persistent data folder and the current Steam user ID, loads directly when that file exists, and
 * otherwise calls SaveStuff before LoadStuff. It then reads the levelNStars field matching
 * starNumber and switches on starA, starB and starC by threshold. Each Stars instance does this
 * file check and load on its own, so a scene holding several of them loads once per instance.
 */
using UnityEngine;

public class Stars : MonoBehaviour
{
    /// <summary>
    /// Selects which levelNStars field of the game manager is read. Only the values 1 to 21 are
    /// matched; any other value still triggers the load but leaves all three stars as they are.
    /// </summary>
    public int starNumber;
    /// <summary>
    /// The star objects are only ever switched on here, never off, so their starting active state
    /// in the scene is what shows for a count of zero.
    /// </summary>
    public GameObject starA;
    public GameObject starB;
    public GameObject starC;
    /// <summary>
    /// Start dereferences this for loading before any star lookup, so it has to be assigned.
    /// </summary>
    public GameManager gameManager;
    /// <summary>
    /// Runs once, so the stars show the count as of this load and do not change if the count
    /// changes later in the scene.
    /// </summary>
    void Start()
    {
        // The path is the persistent data folder, then the Steam ID as a folder name, then
        // UFOKO.sav. The ID comes from SteamUser, so Steamworks has to be running when Start is
        // called. Only the file's existence is tested here, not whether it can be read.
        if (System.IO.File.Exists(Application.persistentDataPath + "/" + Steamworks.SteamUser.GetSteamID().ToString () + "/" + "UFOKO.sav"))
        {
            gameManager.LoadStuff();
        }
        else
        {
            // When no file exists at that path, SaveStuff runs before LoadStuff. The level fields
            // read below are whatever LoadStuff leaves in place.
            gameManager.SaveStuff();
            gameManager.LoadStuff();
        }

        // These ifs are independent rather than chained, but starNumber can equal only one value,
        // so at most one block runs.
        if (starNumber == 1)
        {
            // The thresholds are cumulative: a count of 2 passes the first two tests and lights
            // starA and starB, 3 lights all three, and 0 or a negative count lights none.
            int starCount = gameManager.level1Stars;
            if(starCount>=1){
                starA.SetActive(true);
                    }
            if(starCount>=2){
                starB.SetActive(true);
            }
            if(starCount>=3){
                starC.SetActive(true);
            }

        }
        if (starNumber == 2)
        {
            int starCount = gameManager.level2Stars;
            if(starCount>=1){
                starA.SetActive(true);
                    }
            if(starCount>=2){
                starB.SetActive(true);
            }
            if(starCount>=3){
                starC.SetActive(true);
            }

        }
        if (starNumber == 3)
        {
            int starCount = gameManager.level3Stars;
            if(starCount>=1){
                starA.SetActive(true);
                    }
            if(starCount>=2){
                starB.SetActive(true);
            }
            if(starCount>=3){
                starC.SetActive(true);
            }

        }
        // Each block reads a different GameManager field but activates the same three objects, so
        // one Stars component serves exactly one level.
        if (starNumber == 4)
        {
            int starCount = gameManager.level4Stars;
            if(starCount>=1){
                starA.SetActive(true);
                    }
            if(starCount>=2){
                starB.SetActive(true);
            }
            if(starCount>=3){
                starC.SetActive(true);
            }

        }
        if (starNumber == 5)
        {
            int starCount = gameManager.level5Stars;
            if(starCount>=1){
                starA.SetActive(true);
                    }
            if(starCount>=2){
                starB.SetActive(true);
            }
            if(starCount>=3){
                starC.SetActive(true);
            }

        }
        if (starNumber == 6)
        {
            int starCount = gameManager.level6Stars;
            if(starCount>=1){
                starA.SetActive(true);
                    }
            if(starCount>=2){
                starB.SetActive(true);
            }
            if(starCount>=3){
                starC.SetActive(true);
            }

        }
        if (starNumber == 7)
        {
            int starCount = gameManager.level7Stars;
            if(starCount>=1){
                starA.SetActive(true);
                    }
            if(starCount>=2){
                starB.SetActive(true);
            }
            if(starCount>=3){
                starC.SetActive(true);
            }

        }
        if (starNumber == 8)
        {
            int starCount = gameManager.level8Stars;
            if(starCount>=1){
                starA.SetActive(true);
                    }
            if(starCount>=2){
                starB.SetActive(true);
            }
            if(starCount>=3){
                starC.SetActive(true);
            }

        }
        if (starNumber == 9)
        {
            int starCount = gameManager.level9Stars;
            if(starCount>=1){
                starA.SetActive(true);
                    }
            if(starCount>=2){
                starB.SetActive(true);
            }
            if(starCount>=3){
                starC.SetActive(true);
            }

        }
        // No test checks an upper bound, so a count above 3 behaves like 3.
        if (starNumber == 10)
        {
            int starCount = gameManager.level10Stars;
            if(starCount>=1){
                starA.SetActive(true);
                    }
            if(starCount>=2){
                starB.SetActive(true);
            }
            if(starCount>=3){
                starC.SetActive(true);
            }

        }
        if (starNumber == 11)
        {
            int starCount = gameManager.level11Stars;
            if(starCount>=1){
                starA.SetActive(true);
                    }
            if(starCount>=2){
                starB.SetActive(true);
            }
            if(starCount>=3){
                starC.SetActive(true);
            }

        }
        if (starNumber == 12)
        {
            int starCount = gameManager.level12Stars;
            if(starCount>=1){
                starA.SetActive(true);
                    }
            if(starCount>=2){
                starB.SetActive(true);
            }
            if(starCount>=3){
                starC.SetActive(true);
            }

        }
        if (starNumber == 13)
        {
            int starCount = gameManager.level13Stars;
            if(starCount>=1){
                starA.SetActive(true);
                    }
            if(starCount>=2){
                starB.SetActive(true);
            }
            if(starCount>=3){
                starC.SetActive(true);
            }

        }
        if (starNumber == 14)
        {
            int starCount = gameManager.level14Stars;
            if(starCount>=1){
                starA.SetActive(true);
                    }
            if(starCount>=2){
                starB.SetActive(true);
            }
            if(starCount>=3){
                starC.SetActive(true);
            }

        }
        if (starNumber == 15)
        {
            int starCount = gameManager.level15Stars;
            if(starCount>=1){
                starA.SetActive(true);
                    }
            if(starCount>=2){
                starB.SetActive(true);
            }
            if(starCount>=3){
                starC.SetActive(true);
            }

        }
        if (starNumber == 16)
        {
            int starCount = gameManager.level16Stars;
            if(starCount>=1){
                starA.SetActive(true);
                    }
            if(starCount>=2){
                starB.SetActive(true);
            }
            if(starCount>=3){
                starC.SetActive(true);
            }

        }
        if (starNumber == 17)
        {
            int starCount = gameManager.level17Stars;
            if(starCount>=1){
                starA.SetActive(true);
                    }
            if(starCount>=2){
                starB.SetActive(true);
            }
            if(starCount>=3){
                starC.SetActive(true);
            }

        }
        if (starNumber == 18)
        {
            int starCount = gameManager.level18Stars;
            if(starCount>=1){
                starA.SetActive(true);
                    }
            if(starCount>=2){
                starB.SetActive(true);
            }
            if(starCount>=3){
                starC.SetActive(true);
            }

        }
        if (starNumber == 19)
        {
            int starCount = gameManager.level19Stars;
            if(starCount>=1){
                starA.SetActive(true);
                    }
            if(starCount>=2){
                starB.SetActive(true);
            }
            if(starCount>=3){
                starC.SetActive(true);
            }

        }
        if (starNumber == 20)
        {
            int starCount = gameManager.level20Stars;
            if(starCount>=1){
                starA.SetActive(true);
                    }
            if(starCount>=2){
                starB.SetActive(true);
            }
            if(starCount>=3){
                starC.SetActive(true);
            }

        }
        // Level 21 is the highest value matched. A starNumber of 22 or more falls through every
        // block and leaves the stars untouched after the load above.
        if (starNumber == 21)
        {
            int starCount = gameManager.level21Stars;
            if(starCount>=1){
                starA.SetActive(true);
                    }
            if(starCount>=2){
                starB.SetActive(true);
            }
            if(starCount>=3){
                starC.SetActive(true);
            }

        }

       
    }

}
