/*
 * Plays each feature of the tower-defence game end to end. Play.Start loads a scene, with
 * tutorials on unless tutorials: false is passed, and Play.Do feeds it clicks, hovers, leaves,
 * waits in seconds and overlay toggles in order. Play.Until lets game time run until a condition
 * holds, within the given number of seconds. Assertions then read scene objects, static game state
 * such as PlayerStats and WaveSpawner.EnemiesAlive, PlayerPrefs, the save file and Steam
 * achievements. Environment variables set here last for the whole process, so a later test sees
 * the last STEAM_ID and STEAM_PERSONA written.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job of the game, played from the example's scenes and commands.
/// </summary>
public class JobTests
{
    [Fact]
    public void MainMenuTogglesTutorialsQuitsAndPlays()
    {
        // Each click on Tutorials flips the stored togglestates int, first to 1 and then back to
        // 0.
        Play.Start("MainMenu");
        Play.Do("click Tutorials");
        Assert.Equal(1, PlayerPrefs.GetInt("togglestates"));
        Play.Do("click Tutorials");
        Assert.Equal(0, PlayerPrefs.GetInt("togglestates"));

        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        string log = Play.Output(() => Play.Do("click Quit"));
        // The handler is removed so that later Quit calls in other tests do not write into this
        // test's local.
        Application.quitting -= onQuit;
        Assert.True(quit);
        Assert.Contains("Exiting..", log);

        // Half a second after Play the scene is still MainMenu, and one second later it is
        // LevelSelect, so the load waits somewhere between 0.5 and 1.5 seconds.
        Play.Do("click Play", "wait 0.5");
        Assert.Equal("MainMenu", Play.Scene);
        Play.Do("wait 1");
        Assert.Equal("LevelSelect", Play.Scene);
    }

    [Fact]
    public void SteamNamesThePlayerAndTheOverlayPauses()
    {
        // The Steam stub reads this variable each time the persona is asked for, so it must be set
        // before the scene starts.
        Environment.SetEnvironmentVariable("STEAM_PERSONA", "Ada");
        string log = Play.Output(() => Play.Start("MainMenu"));
        Assert.Contains("Ada", log);
        // Opening the overlay sets timeScale to 0, and closing it sets timeScale back to 1.
        Play.Do("overlay on");
        Assert.Equal(0f, Time.timeScale);
        Play.Do("overlay off");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void LevelSelectWritesDefaultsLocksLevelsAndLoadsTheChosenOne()
    {
        Play.Start("LevelSelect");
        Assert.True(File.Exists(Play.SaveFile));
        // With a fresh save only Level1 is open and only its star row is shown, and that row has
        // no earned star lit.
        Assert.True(Play.Get<Button>("Level1").interactable);
        Assert.False(Play.Get<Button>("Level2").interactable);
        Assert.True(Play.Shown("Stars1"));
        Assert.False(Play.Shown("Stars2"));
        Assert.False(Play.Shown("Star1A"));

        // LCTutorial: the locked button moves it on to its second step, a click on Level1 past it.
        Play.Do("wait 0.1");
        Assert.True(Play.Shown("PopUp2"));
        Play.Do("click Level1", "wait 0.1");
        Assert.False(Play.Shown("PopUp2"));
        Play.Do("wait 1");
        Assert.Equal("Level1", Play.Scene);
    }

    [Fact]
    public void LevelSendsWavesAlongThePathAndLosesHealthAtItsEnd()
    {
        // Level2 begins with 150 money and 10 health, and its wave timer runs from 5.
        Play.Start("Level2", tutorials: false);
        Assert.Equal(150, PlayerStats.Money);
        Assert.Equal(10, PlayerStats.PlayerHealth);
        Slider timer = Play.Get<Slider>("Timer");
        Assert.Equal(5f, timer.maxValue);

        Play.Until(() => Play.Shown("UFO(Clone)"), 8f);
        Assert.Equal("1", Play.Get<Text>("Wave").text);
        Assert.Equal(2, WaveSpawner.EnemiesAlive);
        Transform ufo = GameObject.Find("UFO(Clone)").transform;
        Vector3 before = ufo.position;
        Play.Do("wait 1");
        // One second after it appears, the UFO has moved more than five units along the path.
        Assert.True(Vector3.Distance(before, ufo.position) > 5f);

        // Health drops by exactly one, from 10 to 9, when the first UFO reaches the end, which
        // leaves one of the two alive.
        Play.Until(() => PlayerStats.PlayerHealth < 10, 15f);
        Assert.Equal(9, PlayerStats.PlayerHealth);
        Assert.Equal(1, WaveSpawner.EnemiesAlive);
    }

    [Fact]
    public void SecondSpawnSendsWaveAEnemiesAlongTheSecondPath()
    {
        Play.Start("Level9", tutorials: false);
        Play.Until(() => WaveSpawner.EnemiesAlive > 0, 8f);
        // The first wave of Level9 brings three enemies, and at least one of them comes from the
        // second spawn (spawnA).
        Assert.Equal(3, WaveSpawner.EnemiesAlive);
        Play.Until(() => UnityEngine.Object.FindObjectsOfType<Enemy>().Any(e => e.spawnA), 2f);
        Enemy second = UnityEngine.Object.FindObjectsOfType<Enemy>().First(e => e.spawnA);
        Play.Do("wait 2");
        // Over two seconds x stays at 30 to three decimal places while z passes 5, so this enemy
        // travels straight along z.
        Assert.Equal(30f, second.transform.position.x, 3);
        Assert.True(second.transform.position.z > 5f);
    }

    [Fact]
    public void RushBringsTheNextWaveEarlyForABonus()
    {
        Play.Start("Level1", tutorials: false);
        WaveSpawner spawner = Play.Get<WaveSpawner>("Spawner");
        Image cooldown = spawner.blackSquareImage;
        // Ten seconds in, a Rush click changes neither money nor the wave number, so no rush is
        // granted at that point.
        Play.Do("wait 10", "click Rush");
        Assert.Equal(150, PlayerStats.Money);
        Assert.Equal(1, spawner.waveNumber);

        // Between waves the countdown runs, so the bonus is 5.
        Play.Until(() => cooldown.fillAmount == 0f && WaveSpawner.EnemiesAlive == 0 && spawner.countdown < 5f, 30f);
        Play.Do("click Rush");
        // The early wave adds 5 (150 to 155), moves the wave number to 2 and fills the cooldown
        // image again.
        Assert.Equal(155, PlayerStats.Money);
        Assert.Equal(2, spawner.waveNumber);
        Assert.True(cooldown.fillAmount > 0.99f);
        Play.Do("wait 5");
        // Five seconds later the fill has dropped from 1 to 0.75, a quarter of the way down.
        Assert.Equal(0.75f, cooldown.fillAmount, 2);

        // While a wave flies the countdown stays full, so the bonus is 10.
        Play.Until(() => cooldown.fillAmount == 0f && WaveSpawner.EnemiesAlive > 0, 30f);
        Play.Do("click Rush");
        Assert.Equal(165, PlayerStats.Money);
        // The bonus here is 10 (155 to 165), and the wave number goes from 2 to 4 over the wait
        // and the click.
        Assert.Equal(4, spawner.waveNumber);

        // No rush past the last wave.
        Play.Until(() => cooldown.fillAmount == 0f, 30f);
        Play.Do("click Rush");
        Assert.Equal(165, PlayerStats.Money);
    }

    [Fact]
    public void ShopAndTileBuildATurretForItsCost()
    {
        Play.Start("Level1", tutorials: false);
        Node node = Play.Get<Node>("Node1");
        Renderer tile = node.GetComponent<Renderer>();
        Play.Do("click Node1");
        // A click on a tile with nothing picked in the shop builds nothing.
        Assert.True(node.turret == null);

        Play.Do("click ShopLaser", "hover Node1");
        // With a turret picked, hovering tints the tile with its hoverColor, and leaving puts it
        // back to white.
        Assert.Equal(node.hoverColor, tile.material.color);
        Play.Do("click Node1", "leave Node1");
        Assert.Equal("LaserBeamer(Clone)", node.turret.name);
        // The laser costs 80: 150 minus 80 leaves 70.
        Assert.Equal(70, PlayerStats.Money);
        Assert.Equal(Color.white, tile.material.color);

        Play.Do("hover Node1");
        // Hovering a tile that holds a turret shows its Range, and leaving hides it again.
        Assert.True(Play.Shown("Range"));
        Play.Do("leave Node1");
        Assert.False(Play.Shown("Range"));
    }

    [Fact]
    public void TurretsShootAndKillsPayTheirWorth()
    {
        Play.Start("Level1", tutorials: false);
        Play.Do("click ShopStandard", "click Node1", "click ShopMissile", "click Node3");
        // The standard turret costs 50, as the HUD test shows, so the missile turret costs 150
        // minus 50 minus 30, which is 70.
        Assert.Equal(30, PlayerStats.Money);
        Play.Until(() => Play.Shown("Bullet(Clone)"), 12f);
        Play.Until(() => Play.Shown("Rocket(Clone)"), 5f);
        Play.Until(() => PlayerStats.Money > 30, 5f);
        // The first kill pays 10 (30 to 40), and no enemy gets through before it.
        Assert.Equal(40, PlayerStats.Money);
        Assert.Equal(10, PlayerStats.PlayerHealth);
    }

    [Fact]
    public void LaserDamagesAndSlowsWhatItHolds()
    {
        Play.Start("Level1", tutorials: false);
        Play.Do("click ShopLaser", "click Node1");
        LineRenderer beam = Play.Get<LineRenderer>("Beam");
        Play.Until(() => beam.enabled, 12f);
        Assert.True(Play.Get<AudioSource>("LaserSound").isPlaying);
        // The enemy whose health bar is below full is the one the beam holds.
        Enemy held = UnityEngine.Object.FindObjectsOfType<Enemy>().First(e => e.healthBar.fillAmount < 1f);
        Vector3 before = held.transform.position;
        Play.Do("wait 0.02");
        float moved = Vector3.Distance(before, held.transform.position);
        // In 0.02 seconds the held enemy moves less than 0.1 but more than nothing, so the laser
        // slows it without stopping it.
        Assert.True(moved < 0.1f && moved > 0f, "moved " + moved);
        Play.Until(() => PlayerStats.Money > 70, 10f);
        Assert.Equal(80, PlayerStats.Money);
    }

    [Fact]
    public void NodeUIUpgradesAndSells()
    {
        Play.Start("Level1", tutorials: false);
        // The first click on Node1 builds the turret and the second opens its panel.
        Play.Do("click ShopStandard", "click Node1", "click Node1");
        Assert.True(Play.Shown("Panel"));
        Assert.Equal("$40", Play.Get<Text>("UpgradeCost").text);
        // The upgrade costs $40, and selling now gives $25, half of the turret's 50 cost.
        Assert.Equal("$25", Play.Get<Text>("SellAmount").text);

        Play.Do("click Upgrade");
        Assert.False(Play.Shown("Panel"));
        Assert.True(Play.Shown("UG1StandardTurret"));
        Assert.False(Play.Shown("StandardTurret"));
        // 100 minus 40 for the upgrade leaves 60, and the upgraded model replaces the plain one.
        Assert.Equal(60, PlayerStats.Money);

        Play.Do("click Node1");
        Assert.Equal("MAX", Play.Get<Text>("UpgradeCost").text);
        Assert.False(Play.Get<Button>("Upgrade").interactable);
        Assert.Equal("$50", Play.Get<Text>("SellAmount").text);
        Play.Do("click Sell");
        // After one upgrade the upgrade price reads MAX and the button is disabled. The sale pays
        // $50, so 60 plus 50 gives 110.
        Assert.Equal(110, PlayerStats.Money);
        Assert.False(Play.Shown("UG1StandardTurret"));
        Assert.False(Play.Get<Node>("Node1").IsUpgraded);
    }

    [Fact]
    public void HudShowsMoneyAndHealthBarsFaceTheCamera()
    {
        Play.Start("Level1", tutorials: false);
        Assert.Equal("$150", Play.Get<Text>("Money").text);
        Assert.Equal("$150", Play.Get<Text>("ShopMoney").text);
        Play.Do("click ShopStandard", "click Node1");
        Assert.Equal("$100", Play.Get<Text>("Money").text);
        // Both money texts follow the same value, 150 and then 100 after a 50 purchase.
        Assert.Equal("$100", Play.Get<Text>("ShopMoney").text);

        Play.Until(() => Play.Shown("HealthBar"), 8f);
        Play.Do("wait 0.1");
        Transform bar = GameObject.Find("HealthBar").transform, camera = GameObject.Find("Main Camera").transform;
        Vector3 facing = bar.rotation * new Vector3(0f, 0f, 1f), away = camera.rotation * Vector3.back;
        // The bar's forward direction must match the camera's back direction within 0.01, so the
        // bar faces the camera.
        Assert.True(Vector3.Distance(facing, away) < 0.01f);
    }

    [Fact]
    public void GameOverShowsRoundsAndOffersRetryAndMenu()
    {
        Play.Start("Level1", tutorials: false);
        Play.Until(() => Play.Shown("GameOver"), 120f);
        Assert.Equal(0, PlayerStats.PlayerHealth);
        // With no turrets, health falls to 0 and the game-over screen reports 4 rounds.
        Assert.Equal("4", Play.Get<Text>("Rounds").text);

        Play.Do("click Retry", "wait 1.5");
        Assert.Equal("Level1", Play.Scene);
        // Retry reloads Level1 within 1.5 seconds with health back at 10 and the game-over screen
        // hidden.
        Assert.Equal(10, PlayerStats.PlayerHealth);
        Assert.False(Play.Shown("GameOver"));

        // Setting health to 0 by hand brings game over back, so that its Menu button can be
        // clicked.
        PlayerStats.PlayerHealth = 0;
        Play.Do("wait 0.1", "click Menu", "wait 1.5");
        Assert.Equal("MainMenu", Play.Scene);
    }

    [Fact]
    public void WinningAwardsStarsUnlocksSavesAndGoesOn()
    {
        Play.Start("Level1", tutorials: false);
        // Three standard turrets at 50 each spend all 150.
        Play.Do("click ShopStandard", "click Node1", "click ShopStandard", "click Node2", "click ShopStandard", "click Node3");
        Play.Until(() => Play.Shown("StarC"), 120f);
        Assert.True(Play.Shown("StarB"));
        Assert.True(Play.Achieved("PERFECT_LVL1"));
        // All three stars and the PERFECT_LVL1 achievement come before the LevelComplete screen,
        // which follows about two seconds later.
        Assert.False(Play.Shown("LevelComplete"));

        Play.Do("wait 2.1");
        Assert.True(Play.Shown("LevelComplete"));
        SaveData save = SaveLoad.Load();
        Assert.Equal(3, save.level1Stars);
        // The save holds 3 stars for level 1 and levelReached 2, which unlocks Level2 on the
        // select screen.
        Assert.Equal(2, save.levelReached);

        Play.Do("wait 6");
        Assert.Equal("LevelSelect", Play.Scene);
        Assert.True(Play.Get<Button>("Level2").interactable);
        Assert.True(Play.Shown("Star1C"));
    }

    [Fact]
    public void ProgressIsKeptPerSteamUserAndGrantsTheTierAchievements()
    {
        Play.Start("LevelSelect");
        Environment.SetEnvironmentVariable("STEAM_ID", "2002");
        var save = new SaveData { levelReached = 21 };
        // Progress for user 2002 reaches level 21, with 3 stars on every level except level 21.
        foreach (var field in typeof(SaveData).GetFields().Where(f => f.Name.EndsWith("Stars") && f.Name != "level21Stars")) { field.SetValue(save, 3); }
        Play.WriteSave(save);
        Commands.Start("Level1");
        // Starting any level checks the saved stars and grants all three tier achievements for
        // this progress.
        Assert.True(Play.Achieved("PLANET_DEFENDED"));
        Assert.True(Play.Achieved("SERVICE_CROSS"));
        Assert.True(Play.Achieved("MEDAL_OF_HONOR"));

        Commands.Start("LevelSelect");
        Assert.True(Play.Get<Button>("Level21").interactable);
        Environment.SetEnvironmentVariable("STEAM_ID", "1001");
        Commands.Start("LevelSelect");
        // Switching to user 1001 shows that user's own progress, where Level2 is still locked.
        // That id stays set for any test that runs later.
        Assert.False(Play.Get<Button>("Level2").interactable);
    }

    [Theory]
    [InlineData(2, "UFO2")]
    [InlineData(3, "UFO3")]
    [InlineData(4, "UFO4")]
    [InlineData(5, "UFO5")]
    [InlineData(6, "TriangleUFO")]
    [InlineData(7, "Vimana")]
    [InlineData(8, "Orb")]
    public void NewEnemyPopUpPausesUntilAClickUnlessTutorialsAreOff(int level, string enemy)
    {
        Play.Start("Level" + level);
        Play.Until(() => Play.Shown(enemy + "(Clone)"), 40f);
        Play.Do("wait 0.1");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Play.Shown("PopUp2"));
        // A click anywhere closes the pop-up and sets timeScale back to 1.
        Play.Do("click", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Play.Shown("PopUp2"));

        Play.Start("Level" + level, tutorials: false);
        // With tutorials off no pop-up pauses the game. Only Level3 shows its Info panel from the
        // start.
        Assert.Equal(level == 3, Play.Shown("Info"));
        Play.Until(() => Play.Shown(enemy + "(Clone)"), 40f);
        Play.Do("wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Play.Shown("PopUp2"));
    }

    [Fact]
    public void FirstLevelTutorialWalksThroughItsSevenSteps()
    {
        Play.Start("Level1");
        Play.Do("wait 0.1");
        Assert.True(Play.Shown("PopUp1"));
        // The spawner stays hidden until the first turret is built.
        Assert.False(Play.Shown("Spawner"));
        Play.Do("click ShopStandard", "wait 0.1");
        Assert.True(Play.Shown("PopUp2"));
        Play.Do("click Node1", "wait 0.1");
        Assert.True(Play.Shown("Spawner"));
        Assert.True(Play.Shown("PopUp3"));
        Play.Do("click ShopMissile", "click Node3", "wait 0.1");
        Assert.True(Play.Shown("PopUp4"));
        Play.Until(() => Play.Shown("PopUp5"), 25f);
        // Rush closes the fifth pop-up. The seventh pop-up then waits for an upgrade, after which
        // no pop-up from 1 to 7 is left.
        Play.Do("click Rush", "wait 0.1");
        Assert.False(Play.Shown("PopUp5"));
        Play.Until(() => Play.Shown("PopUp7"), 60f);
        Play.Do("click Node1", "click Upgrade", "wait 0.1");
        Assert.DoesNotContain(Enumerable.Range(1, 7), i => Play.Shown("PopUp" + i));

        Play.Start("Level1", tutorials: false);
        // With tutorials off the spawner is active at once and no pop-up opens.
        Assert.True(Play.Shown("Spawner"));
        Assert.False(Play.Shown("PopUp1"));
    }
}
