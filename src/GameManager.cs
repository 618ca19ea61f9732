/*
 * Runs one level's win and loss flow and holds the per-level star counts and unlock progress that
 * are saved and loaded through SaveLoad. Start clears the shared gameEnded flag, loads saved
 * progress when Steam is initialized, and grants tiered achievements from the star counts of
 * levels 1 to 20. Update watches PlayerStats.PlayerHealth and shows the game-over screen once it
 * drops to zero. WinLevel starts a coroutine that rates the level by remaining health, raises
 * levelReached, saves, and fades to the next scene. LevelSelector calls SaveStuff and LoadStuff on
 * this component to read the same progress.
 */
using System.Collections;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Next level.
    /// </summary>
    public string nextLevel = "LevelSelect";

    /// <summary>
    /// Level to unlock.
    /// </summary>
    public int levelToUnlock = 2;

    /// <summary>
    /// Shown when the level is won with health of at least 8, while starC needs 10 or more; both
    /// are only switched on, never off, by this class.
    /// </summary>
    public GameObject starB;
    public GameObject starC;
    /// <summary>
    /// Picks which levelNStars field the win coroutine updates; a value outside 1 to 21 matches no
    /// branch, so winning then changes no star count.
    /// </summary>
    public int level = 1;

    /// <summary>
    /// The game ended.
    /// </summary>
    public static bool gameEnded;

    /// <summary>
    /// Switched on two seconds into the win coroutine, before progress is saved.
    /// </summary>
    public GameObject levelCompleteUI;

    /// <summary>
    /// Switched on by EndGame when health runs out.
    /// </summary>
    public GameObject gameOverUI;

    /// <summary>
    /// Used only at the end of the win coroutine to load nextLevel.
    /// </summary>
    public SceneFader sceneFader;

    //Levels
    public int levelReached = 1;
    /// <summary>
    /// Best rating per level, from 0 to 3; the win coroutine only ever raises these, while
    /// LoadStuff replaces all twenty-one with the saved values.
    /// </summary>
    public int level1Stars = 0;
    public int level2Stars = 0;
    public int level3Stars = 0;
    public int level4Stars = 0;
    public int level5Stars = 0;
    public int level6Stars = 0;
    public int level7Stars = 0;
    public int level8Stars = 0;
    public int level9Stars = 0;
    public int level10Stars = 0;
    public int level11Stars = 0;
    public int level12Stars = 0;
    public int level13Stars = 0;
    public int level14Stars = 0;
    public int level15Stars = 0;
    public int level16Stars = 0;
    public int level17Stars = 0;
    public int level18Stars = 0;
    public int level19Stars = 0;
    public int level20Stars = 0;
    public int level21Stars = 0;

    void Start ()
    {
        // The flag is static, so it keeps its value across scene loads; without clearing it here,
        // a flag left true by an earlier game over would keep Update returning at once in the new
        // level.
        gameEnded = false;

        // Without Steam initialized, nothing is loaded and no achievement is checked, so the star
        // fields keep their inspector values.
        if (!SteamManager.Initialized) { return; }
        // The path is per Steam account: the persistent data folder, then a folder named after the
        // user's Steam ID, then the save file; LevelSelector builds the same path.
        string filename = Application.persistentDataPath + "/" + Steamworks.SteamUser.GetSteamID() + "/" + "UFOKO.sav";
        if (System.IO.File.Exists(filename))
        { LoadStuff(); }
        else
        {
            // When no file exists yet, SaveStuff runs before LoadStuff so there is data to read
            // back.
            SaveStuff();
            LoadStuff();
        }

        // Tiers are checked in order and each needs the one before: every level from 1 to 20 needs
        // at least one star here, at least two for the next tier and three for the last; level 21
        // counts toward none of them. When a tier fails, Start returns and the later tiers are not
        // checked.
        if (level1Stars > 0 && level2Stars > 0 && level3Stars > 0 && level4Stars > 0 && level5Stars > 0
            && level6Stars > 0 && level7Stars > 0 && level8Stars > 0 && level9Stars > 0 && level10Stars > 0
            && level11Stars > 0 && level12Stars > 0 && level13Stars > 0 && level14Stars > 0 && level15Stars > 0
            && level16Stars > 0 && level17Stars > 0 && level18Stars > 0 && level19Stars > 0 && level20Stars > 0)
        {
            // SetAchievement marks the achievement for the user and StoreStats sends it to Steam;
            // this runs on every Start while the condition holds.
            Steamworks.SteamUserStats.SetAchievement("PLANET_DEFENDED");

            Steamworks.SteamUserStats.StoreStats();
        }

        else { return; }
        // Reached only when the one-star tier passed; for example, with every level at exactly 2
        // stars, PLANET_DEFENDED and SERVICE_CROSS are set and the three-star test below fails.
        if (level1Stars > 1 && level2Stars > 1 && level3Stars > 1 && level4Stars > 1 && level5Stars > 1
            && level6Stars > 1 && level7Stars > 1 && level8Stars > 1 && level9Stars > 1 && level10Stars > 1
            && level11Stars > 1 && level12Stars > 1 && level13Stars > 1 && level14Stars > 1 && level15Stars > 1
            && level16Stars > 1 && level17Stars > 1 && level18Stars > 1 && level19Stars > 1 && level20Stars > 1)
        {
            Steamworks.SteamUserStats.SetAchievement("SERVICE_CROSS");

            Steamworks.SteamUserStats.StoreStats();
        }

        else { return; }
        // Three stars on each of levels 1 to 20 is needed here, so MEDAL_OF_HONOR comes only after
        // both earlier tiers have passed.
        if (level1Stars > 2 && level2Stars > 2 && level3Stars > 2 && level4Stars > 2 && level5Stars > 2
            && level6Stars > 2 && level7Stars > 2 && level8Stars > 2 && level9Stars > 2 && level10Stars > 2
            && level11Stars > 2 && level12Stars > 2 && level13Stars > 2 && level14Stars > 2 && level15Stars > 2
            && level16Stars > 2 && level17Stars > 2 && level18Stars > 2 && level19Stars > 2 && level20Stars > 2)
        {
            Steamworks.SteamUserStats.SetAchievement("MEDAL_OF_HONOR");

            Steamworks.SteamUserStats.StoreStats();
        }

    }
	
	// Update is called once per frame
	void Update ()
    {
        // After EndGame has set the flag, health is no longer checked, so EndGame runs a single
        // time per game over.
        if (gameEnded)
            return;

        // Zero counts as a loss, not only negative health.
        if (PlayerStats.PlayerHealth <= 0)
        {   //end game
            EndGame();
        }
    }

    void EndGame()
    {
        // Setting the flag first makes the next Update return before checking health again.
        gameEnded = true;
        gameOverUI.SetActive(true);
    }

    public void WinLevel()
    {
        // The scoring runs as a coroutine because it waits between showing the complete screen,
        // saving and changing scene.
        StartCoroutine(WinnerWinner());
    }

    public void SaveStuff()
    {
        // Hands this whole component to SaveLoad.Save; LoadStuff reads levelReached and the star
        // fields back from the SaveData returned by SaveLoad.Load.
        SaveLoad.Save(this);
    }

    public void LoadStuff()
    {
        // Every field below is overwritten from the loaded data, including any star counts earned
        // since the last save; nothing is merged.
        SaveData data = SaveLoad.Load();

        levelReached = data.levelReached;
        level1Stars = data.level1Stars;
        level2Stars = data.level2Stars;
        level3Stars = data.level3Stars;
        level4Stars = data.level4Stars;
        level5Stars = data.level5Stars;
        level6Stars = data.level6Stars;
        level7Stars = data.level7Stars;
        level8Stars = data.level8Stars;
        level9Stars = data.level9Stars;
        level10Stars = data.level10Stars;
        level11Stars = data.level11Stars;
        level12Stars = data.level12Stars;
        level13Stars = data.level13Stars;
        level14Stars = data.level14Stars;
        level15Stars = data.level15Stars;
        level16Stars = data.level16Stars;
        level17Stars = data.level17Stars;
        level18Stars = data.level18Stars;
        level19Stars = data.level19Stars;
        level20Stars = data.level20Stars;
        level21Stars = data.level21Stars;
    }

    /// <summary>
    /// Rates the finished level in three passes that each only raise the current level's star
    /// count: 3 stars at health 10 or more, 2 at 8 or more, and 1 for any finish. Then it waits,
    /// shows the complete screen, moves the unlock forward, saves and fades out.
    /// </summary>
    IEnumerator WinnerWinner()
    {
        // The 8-health check below is a separate if, so a 10-health win passes it too; that only
        // also shows starB, since a count already at 3 is never lowered.
        if (PlayerStats.PlayerHealth >= 10)
        {
            starC.SetActive(true);

            if (level == 1)
            {
                // Each star test only raises the count, so replaying a level with a worse result
                // keeps the best rating earned.
                if (level1Stars < 3) { level1Stars = 3; }
                if (!SteamManager.Initialized) { yield break; }
                Steamworks.SteamUserStats.SetAchievement("PERFECT_LVL1");

                Steamworks.SteamUserStats.StoreStats();
            }
            if (level == 2)
            {
                if (level2Stars < 3) { level2Stars = 3; }
                if (!SteamManager.Initialized) { yield break; }
                Steamworks.SteamUserStats.SetAchievement("PERFECT_LVL2");

                Steamworks.SteamUserStats.StoreStats();
            }
            if (level == 3)
            {
                if (level3Stars < 3) { level3Stars = 3; }
                if (!SteamManager.Initialized) { yield break; }
                Steamworks.SteamUserStats.SetAchievement("PERFECT_LVL3");

                Steamworks.SteamUserStats.StoreStats();
            }
            if (level == 4)
            {
                if (level4Stars < 3) { level4Stars = 3; }
                if (!SteamManager.Initialized) { yield break; }
                Steamworks.SteamUserStats.SetAchievement("PERFECT_LVL4");

                Steamworks.SteamUserStats.StoreStats();
            }
            if (level == 5)
            {
                if (level5Stars < 3) { level5Stars = 3; }
                if (!SteamManager.Initialized) { yield break; }
                Steamworks.SteamUserStats.SetAchievement("PERFECT_LVL5");

                Steamworks.SteamUserStats.StoreStats();
            }
            if (level == 6)
            {
                if (level6Stars < 3) { level6Stars = 3; }
                if (!SteamManager.Initialized) { yield break; }
                Steamworks.SteamUserStats.SetAchievement("PERFECT_LVL6");

                Steamworks.SteamUserStats.StoreStats();
            }
            if (level == 7)
            {
                if (level7Stars < 3) { level7Stars = 3; }
                if (!SteamManager.Initialized) { yield break; }
                Steamworks.SteamUserStats.SetAchievement("PERFECT_LVL7");

                Steamworks.SteamUserStats.StoreStats();
            }
            if (level == 8)
            {
                if (level8Stars < 3) { level8Stars = 3; }
                if (!SteamManager.Initialized) { yield break; }
                Steamworks.SteamUserStats.SetAchievement("PERFECT_LVL8");

                Steamworks.SteamUserStats.StoreStats();
            }
            if (level == 9)
            {
                if (level9Stars < 3) { level9Stars = 3; }
                if (!SteamManager.Initialized) { yield break; }
                Steamworks.SteamUserStats.SetAchievement("PERFECT_LVL9");

                Steamworks.SteamUserStats.StoreStats();
            }
            if (level == 10)
            {
                if (level10Stars < 3) { level10Stars = 3; }
                if (!SteamManager.Initialized) { yield break; }
                Steamworks.SteamUserStats.SetAchievement("PERFECT_LVL10");

                Steamworks.SteamUserStats.StoreStats();
            }
            if (level == 11)
            {
                if (level11Stars < 3) { level11Stars = 3; }
                if (!SteamManager.Initialized) { yield break; }
                Steamworks.SteamUserStats.SetAchievement("PERFECT_LVL11");

                Steamworks.SteamUserStats.StoreStats();
            }
            if (level == 12)
            {
                if (level12Stars < 3) { level12Stars = 3; }
                if (!SteamManager.Initialized) { yield break; }
                Steamworks.SteamUserStats.SetAchievement("PERFECT_LVL12");

                Steamworks.SteamUserStats.StoreStats();
            }
            if (level == 13)
            {
                if (level13Stars < 3) { level13Stars = 3; }
                if (!SteamManager.Initialized) { yield break; }
                Steamworks.SteamUserStats.SetAchievement("PERFECT_LVL13");

                Steamworks.SteamUserStats.StoreStats();
            }
            if (level == 14)
            {
                if (level14Stars < 3) { level14Stars = 3; }
                if (!SteamManager.Initialized) { yield break; }
                Steamworks.SteamUserStats.SetAchievement("PERFECT_LVL14");

                Steamworks.SteamUserStats.StoreStats();
            }
            if (level == 15)
            {
                if (level15Stars < 3) { level15Stars = 3; }
                if (!SteamManager.Initialized) { yield break; }
                Steamworks.SteamUserStats.SetAchievement("PERFECT_LVL15");

                Steamworks.SteamUserStats.StoreStats();
            }
            if (level == 16)
            {
                if (level16Stars < 3) { level16Stars = 3; }
                if (!SteamManager.Initialized) { yield break; }
                Steamworks.SteamUserStats.SetAchievement("PERFECT_LVL16");

                Steamworks.SteamUserStats.StoreStats();
            }
            if (level == 17)
            {
                if (level17Stars < 3) { level17Stars = 3; }
                if (!SteamManager.Initialized) { yield break; }
                Steamworks.SteamUserStats.SetAchievement("PERFECT_LVL17");

                Steamworks.SteamUserStats.StoreStats();
            }
            if (level == 18)
            {
                if (level18Stars < 3) { level18Stars = 3; }
                if (!SteamManager.Initialized) { yield break; }
                Steamworks.SteamUserStats.SetAchievement("PERFECT_LVL18");

                Steamworks.SteamUserStats.StoreStats();
            }
            if (level == 19)
            {
                if (level19Stars < 3) { level19Stars = 3; }
                if (!SteamManager.Initialized) { yield break; }
                Steamworks.SteamUserStats.SetAchievement("PERFECT_LVL19");

                Steamworks.SteamUserStats.StoreStats();
            }
            if (level == 20)
            {
                if (level20Stars < 3) { level20Stars = 3; }
                if (!SteamManager.Initialized) { yield break; }
                Steamworks.SteamUserStats.SetAchievement("PERFECT_LVL20");

                Steamworks.SteamUserStats.StoreStats();
            }
            // Level 21 gets its three stars here but has no perfect-level achievement.
            if (level == 21)
            {
                if (level21Stars < 3) { level21Stars = 3; }
            }
        }
        // Example: health 9 on level 4 with level4Stars at 1 skips the block above, shows starB
        // here and raises level4Stars to 2.
        if (PlayerStats.PlayerHealth >= 8)
        {
            starB.SetActive(true);

            if (level == 1)
            {
                if (level1Stars < 2) { level1Stars = 2; }
            }
            if (level == 2)
            {
                if (level2Stars < 2) { level2Stars = 2; }
            }
            if (level == 3)
            {
                if (level3Stars < 2) { level3Stars = 2; }
            }
            if (level == 4)
            {
                if (level4Stars < 2) { level4Stars = 2; }
            }
            if (level == 5)
            {
                if (level5Stars < 2) { level5Stars = 2; }
            }
            if (level == 6)
            {
                if (level6Stars < 2) { level6Stars = 2; }
            }
            if (level == 7)
            {
                if (level7Stars < 2) { level7Stars = 2; }
            }
            if (level == 8)
            {
                if (level8Stars < 2) { level8Stars = 2; }
            }
            if (level == 9)
            {
                if (level9Stars < 2) { level9Stars = 2; }
            }
            if (level == 10)
            {
                if (level10Stars < 2) { level10Stars = 2; }
            }
            if (level == 11)
            {
                if (level11Stars < 2) { level11Stars = 2; }
            }
            if (level == 12)
            {
                if (level12Stars < 2) { level12Stars = 2; }
            }
            if (level == 13)
            {
                if (level13Stars < 2) { level13Stars = 2; }
            }
            if (level == 14)
            {
                if (level14Stars < 2) { level14Stars = 2; }
            }
            if (level == 15)
            {
                if (level15Stars < 2) { level15Stars = 2; }
            }
            if (level == 16)
            {
                if (level16Stars < 2) { level16Stars = 2; }
            }
            if (level == 17)
            {
                if (level17Stars < 2) { level17Stars = 2; }
            }
            if (level == 18)
            {
                if (level18Stars < 2) { level18Stars = 2; }
            }
            if (level == 19)
            {
                if (level19Stars < 2) { level19Stars = 2; }
            }
            if (level == 20)
            {
                if (level20Stars < 2) { level20Stars = 2; }
            }
            if (level == 21)
            {
                if (level21Stars < 2) { level21Stars = 2; }
            }
        }
        // Any win earns at least one star, so finishing level 6 with health 3 and no earlier
        // rating records level6Stars as 1.
        if (level == 1)
        {
            if (level1Stars < 1) { level1Stars = 1; }
        }
        if (level == 2)
        {
            if (level2Stars < 1) { level2Stars = 1; }
        }
        if (level == 3)
        {
            if (level3Stars < 1) { level3Stars = 1; }
        }
        if (level == 4)
        {
            if (level4Stars < 1) { level4Stars = 1; }
        }
        if (level == 5)
        {
            if (level5Stars < 1) { level5Stars = 1; }
        }
        if (level == 6)
        {
            if (level6Stars < 1) { level6Stars = 1; }
        }
        if (level == 7)
        {
            if (level7Stars < 1) { level7Stars = 1; }
        }
        if (level == 8)
        {
            if (level8Stars < 1) { level8Stars = 1; }
        }
        if (level == 9)
        {
            if (level9Stars < 1) { level9Stars = 1; }
        }
        if (level == 10)
        {
            if (level10Stars < 1) { level10Stars = 1; }
        }
        if (level == 11)
        {
            if (level11Stars < 1) { level11Stars = 1; }
        }
        if (level == 12)
        {
            if (level12Stars < 1) { level12Stars = 1; }
        }
        if (level == 13)
        {
            if (level13Stars < 1) { level13Stars = 1; }
        }
        if (level == 14)
        {
            if (level14Stars < 1) { level14Stars = 1; }
        }
        if (level == 15)
        {
            if (level15Stars < 1) { level15Stars = 1; }
        }
        if (level == 16)
        {
            if (level16Stars < 1) { level16Stars = 1; }
        }
        if (level == 17)
        {
            if (level17Stars < 1) { level17Stars = 1; }
        }
        if (level == 18)
        {
            if (level18Stars < 1) { level18Stars = 1; }
        }
        if (level == 19)
        {
            if (level19Stars < 1) { level19Stars = 1; }
        }
        if (level == 20)
        {
            if (level20Stars < 1) { level20Stars = 1; }
        }
        if (level == 21)
        {
            if (level21Stars < 1) { level21Stars = 1; }
        }

        // WaitForSeconds runs on scaled time, so this delay stretches if Time.timeScale is lowered
        // and does not end while it is 0.
        yield return new WaitForSeconds(2f);

        // The complete screen appears only after the stars are settled, and it stays up through
        // the save and the second wait.
        levelCompleteUI.SetActive(true);

        // The unlock only moves forward: with levelReached 5 and levelToUnlock 3, levelReached
        // stays 5.
        if (levelReached < levelToUnlock) { levelReached = levelToUnlock; }

        // Saving after the stars and levelReached are updated means both the new rating and the
        // unlock are written before the scene changes.
        SaveStuff();

        // The complete screen stays up five more seconds before the fade starts.
        yield return new WaitForSeconds(5f);

        // The fade goes to nextLevel, which defaults to the level selection scene.
        sceneFader.FadeTo(nextLevel);
    }
}
