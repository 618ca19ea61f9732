/*
 * Each test starts a level or menu, sets up health, money or a save, drives play through Play and
 * Commands, and then checks what is shown, saved or unlocked. The star counts, money, speeds and
 * distances expected below are the rules being pinned down.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Health is set just before WinLevel so the star count depends only on it; the 2.1 s wait
    /// gives the win screen and save time to appear before they are checked.
    /// </summary>
    static void Win(int health)
    {
        PlayerStats.PlayerHealth = health;
        Play.Get<GameManager>("GameMaster").WinLevel();
        Play.Do("wait 2.1");
    }

    [Fact]
    public void StarsFollowHealthAndAReplayNeverLowersThem()
    {
        Play.Start("Level5", tutorials: false);
        // Health 8 is expected to give two stars and unlock level 6.
        Win(8);
        Assert.True(Play.Shown("StarB"));
        Assert.False(Play.Shown("StarC"));
        Assert.Equal(2, SaveLoad.Load().level5Stars);
        Assert.Equal(6, SaveLoad.Load().levelReached);

        // A replay at health 7 shows one star but must keep the saved two.
        Commands.Start("Level5");
        Win(7);
        Assert.False(Play.Shown("StarB"));
        Assert.Equal(2, SaveLoad.Load().level5Stars);

        // An earlier level won at health 1 records one star, leaves levelReached at 6 and unlocks
        // no perfect achievement.
        Commands.Start("Level3");
        Win(1);
        Assert.Equal(1, SaveLoad.Load().level3Stars);
        Assert.Equal(6, SaveLoad.Load().levelReached);
        Assert.False(Play.Achieved("PERFECT_LVL3"));

        Commands.Start("Level21");
        Win(10);
        Assert.Equal(3, SaveLoad.Load().level21Stars);
    }

    [Fact]
    public void SavedProgressUnlocksLevelsAndShowsTheirStars()
    {
        Play.Start("MainMenu");
        // The save is written after Start so it lands in this test's folder, under the Steam ID
        // the path is built from.
        Play.WriteSave(new SaveData { levelReached = 3, level1Stars = 3, level2Stars = 1 });
        Commands.Start("LevelSelect");
        Assert.True(Play.Get<Button>("Level3").interactable);
        Assert.False(Play.Get<Button>("Level4").interactable);
        Assert.True(Play.Shown("Star1C"));
        Assert.True(Play.Shown("Star2A"));
        Assert.False(Play.Shown("Star2B"));
        // Level 3 is unlocked but unplayed, so its star group shows with no star lit; level 4's
        // group stays hidden.
        Assert.True(Play.Shown("Stars3"));
        Assert.False(Play.Shown("Star3A"));
        Assert.False(Play.Shown("Stars4"));
    }

    [Fact]
    public void TierAchievementsStopAtTheFirstTierNotReached()
    {
        Play.Start("MainMenu");
        var save = new SaveData { levelReached = 21 };
        // Reflection sets every field ending in Stars to 2, so levels added to SaveData are
        // covered without editing the test.
        foreach (var field in typeof(SaveData).GetFields().Where(f => f.Name.EndsWith("Stars"))) { field.SetValue(save, 2); }
        save.level20Stars = 3;
        Play.WriteSave(save);
        Commands.Start("Level1");
        // With every level at two stars SERVICE_CROSS is earned, but a single three-star level is
        // not enough for MEDAL_OF_HONOR.
        Assert.True(Play.Achieved("SERVICE_CROSS"));
        Assert.False(Play.Achieved("MEDAL_OF_HONOR"));

        save.level7Stars = 0;
        Play.WriteSave(save);
        // Stats are reset so the earlier unlock cannot hide whether a zero-star level now blocks
        // PLANET_DEFENDED.
        Steamworks.SteamUserStats.ResetAllStats(true);
        Commands.Start("Level1");
        Assert.False(Play.Achieved("PLANET_DEFENDED"));
    }

    [Fact]
    public void TooLittleMoneyBuildsAndUpgradesNothing()
    {
        Play.Start("Level1", tutorials: false);
        // The two turrets leave 20 money, too little for another laser, so hovering Node2 shows
        // the warning colour.
        Play.Do("click ShopLaser", "click Node1", "click ShopStandard", "click Node3", "click ShopLaser", "hover Node2");
        Node node = Play.Get<Node>("Node2");
        Assert.Equal(node.notEnoughMoneyColor, node.GetComponent<Renderer>().material.color);
        Play.Do("click Node2");
        Assert.True(node.turret == null);
        Assert.Equal(20, PlayerStats.Money);
        Assert.True(Play.Get<AudioSource>("CantBuildSound").isPlaying);

        // The upgrade also costs more than 20, so money and the laser stay unchanged.
        Play.Do("click Node1", "click Upgrade");
        Assert.Equal(20, PlayerStats.Money);
        Assert.Equal("LaserBeamer(Clone)", Play.Get<Node>("Node1").turret.name);
        Assert.False(Play.Get<Node>("Node1").IsUpgraded);
    }

    [Fact]
    public void SpeedyEnemiesGetFasterWhenShot()
    {
        Play.Start("Level4", tutorials: false);
        Play.Do("click ShopStandard", "click Node1", "click ShopStandard", "click Node2");
        // Standard turrets shoot at the enemies; the test waits for a speedy one to pass speed 6
        // and then checks that no ordinary enemy did.
        Play.Until(() => UnityEngine.Object.FindObjectsOfType<Enemy>().Any(e => e.isSpeedy && e.startSpeed > 6f), 40f);
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<Enemy>(), e => !e.isSpeedy && e.startSpeed > 6f);
    }

    [Fact]
    public void JammerStopsTurretsNearIt()
    {
        Play.Start("Level7", tutorials: false);
        Play.Do("click ShopStandard", "click Node1");
        Turret turret = Play.Get<Node>("Node1").turret.GetComponent<Turret>();
        // The jammer counts as near within 8 units; the extra 0.1 s after it leaves lets the
        // turret clear its jammed state.
        Play.Until(() => Play.Shown("Vimana(Clone)") && Vector3.Distance(GameObject.Find("Vimana(Clone)").transform.position, turret.transform.position) < 8f, 40f);
        Assert.True(turret.isJammed);
        Play.Until(() => !Play.Shown("Vimana(Clone)"), 40f);
        Play.Do("wait 0.1");
        Assert.False(turret.isJammed);
    }

    [Fact]
    public void OnlyLasersSeeEnemyX()
    {
        Play.Start("Level8", tutorials: false);
        Play.Do("click ShopStandard", "click Node1", "click ShopLaser", "click Node6");
        // This waits until only an Orb is left with no bullets in flight; two quiet seconds then
        // show the standard turret ignores it, while the laser's beam still turns on.
        Play.Until(() => Play.Shown("Orb(Clone)") && !Play.Shown("UFO(Clone)") && !Play.Shown("Bullet(Clone)"), 40f);
        Play.Do("wait 2");
        Assert.False(Play.Shown("Bullet(Clone)"));
        Play.Until(() => Play.Get<LineRenderer>("Beam").enabled, 10f);
    }
}
