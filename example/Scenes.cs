/*
 * Builds every scene in code. Register maps MainMenu, LevelSelect and Level1 to Level21 to builder
 * methods, which Host.Load runs when a scene is loaded. Each builder creates named objects, adds
 * the game's scripts and fills their fields by hand. Level is the largest builder: stats, game
 * manager, game-over panel, one or two paths, the shop's turret blueprints, six build tiles, enemy
 * templates and the wave spawner, then a tutorial or pop-up script for the early levels. Helpers
 * make objects, labels, buttons, pop-ups and faders. The projectile, effect, turret and enemy
 * helpers turn what they build into prefabs, which scripts copy with Instantiate.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scenes that Unity would load, built in code with plain objects and no art: MainMenu,
/// LevelSelect and Level1..Level21, each script where its job needs it and wired as its fields say.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// One Level scene, one level button and one star group are made for each number from 1 to this
    /// value. SaveData has one star field per level to match.
    /// </summary>
    public const int Levels = 21;

    // The enemy each level brings in besides the plain UFO; levels 2 to 8 introduce theirs with a pop-up.
    static readonly string[] Featured = { "UFO", "UFO2", "UFO3", "UFO4", "UFO5", "TriangleUFO", "Vimana", "Orb" };

    public static void Register()
    {
        Host.Register("MainMenu", MainMenuScene);
        Host.Register("LevelSelect", LevelSelect);
        for (int n = 1; n <= Levels; n++)
        {
            // A for loop shares one variable across all its iterations, so capturing n directly
            // would leave every lambda with 22. The copy gives each scene its own number.
            int level = n;
            Host.Register("Level" + n, () => Level(level));
        }
    }

    static void MainMenuScene()
    {
        GameObject canvas = Make("Canvas");
        MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
        // Play uses this scene name through the menu script, which fades with the fader set below.
        menu.levelToLoad = "LevelSelect";
        menu.sceneFader = Fader();
        Label("Title", canvas, "Main menu");
        Button("Play", canvas, menu.Play);
        Button("Quit", canvas, menu.Quit);
        Button("Tutorials", canvas, menu.ToggleTutorials);
        Make("Steam").AddComponent<SteamScript>();
    }

    static void LevelSelect()
    {
        GameObject canvas = Make("Canvas");
        GameObject master = Make("GameMaster");
        // Only holds the save here: disabled, so it plays no level.
        GameManager gameManager = master.AddComponent<GameManager>();
        // Refresh does nothing while a scene is being built, so this only records the flag. When
        // the scene wakes, Awake still runs, but Start and Update never do, and the selector and
        // star groups can still read its fields.
        gameManager.enabled = false;
        LevelSelector selector = master.AddComponent<LevelSelector>();
        selector.fader = Fader();
        selector.gameManager = gameManager;
        // Level n sits at index n - 1 in both arrays.
        selector.levelButtons = new Button[Levels];
        selector.stars = new GameObject[Levels];
        for (int n = 1; n <= Levels; n++)
        {
            // A new string each iteration, so each button's lambda selects its own level.
            string level = "Level" + n;
            selector.levelButtons[n - 1] = Button(level, canvas, () => selector.Select(level));
            GameObject group = Make("Stars" + n, canvas);
            selector.stars[n - 1] = group;
            Stars stars = group.AddComponent<Stars>();
            stars.starNumber = n;
            stars.gameManager = gameManager;
            // All three star labels start hidden.
            stars.starA = Label("Star" + n + "A", group, "*", false).gameObject;
            stars.starB = Label("Star" + n + "B", group, "*", false).gameObject;
            stars.starC = Label("Star" + n + "C", group, "*", false).gameObject;
        }
        Button("Menu", canvas, () => selector.Select("MainMenu"));
        LCTutorial tutorial = master.AddComponent<LCTutorial>();
        // Index 1 is the Level2 button and index 0 is the Level1 button.
        tutorial.otherButton = selector.levelButtons[1];
        tutorial.turretButton = selector.levelButtons[0];
        tutorial.stubbornPopUp = Label("Welcome", canvas, "Defend the planet, level by level.").gameObject;
        // Both pop-ups start hidden, in the order of their texts.
        tutorial.popUps = PopUps(canvas, "Locked levels open as you win the ones before them.", "Click Level1 to start.");
    }

    static void Level(int n)
    {
        GameObject canvas = Make("Canvas");
        Camera camera = Make("Main Camera").AddComponent<Camera>();
        // Sits above the play area and looks down at 60 degrees. Each enemy's health bar is given
        // this camera.
        camera.transform.position = new Vector3(15f, 40f, -10f);
        camera.transform.rotation = Quaternion.Euler(60f, 0f, 0f);
        GameObject master = Make("GameMaster");
        PlayerStats stats = master.AddComponent<PlayerStats>();
        // PlayerStats.Start copies these into its static fields, so every level starts with 150
        // money and 10 health.
        stats.startMoney = 150;
        stats.startHealth = 10;

        SceneFader fader = Fader();
        GameManager gameManager = master.AddComponent<GameManager>();
        gameManager.level = n;
        // Winning level n unlocks n + 1, so level 21 gives 22, which is past the last registered
        // scene.
        gameManager.levelToUnlock = n + 1;
        gameManager.nextLevel = "LevelSelect";
        gameManager.sceneFader = fader;
        gameManager.starB = Label("StarB", canvas, "**", false).gameObject;
        gameManager.starC = Label("StarC", canvas, "***", false).gameObject;
        gameManager.levelCompleteUI = Label("LevelComplete", canvas, "LEVEL COMPLETE", false).gameObject;
        // Built inactive, so the panel stays hidden and its GameOver script doesn't wake until the
        // object is shown.
        GameObject over = Make("GameOver", canvas, active: false);
        GameOver gameOver = over.AddComponent<GameOver>();
        gameOver.sceneFader = fader;
        gameOver.roundsText = Label("Rounds", over);
        Button("Retry", over, gameOver.Retry);
        Button("Menu", over, gameOver.Menu);
        gameManager.gameOverUI = over;

        // The path, and on odd levels from 9 a second one that WaveA enemies follow.
        Transform start = Path<Waypoints>("Waypoints", 0f, 0f, 0f, 30f, 30f, 30f);
        // True for levels 9, 11, 13, 15, 17, 19 and 21: seven levels in all.
        bool twoSpawns = n >= 9 && n % 2 == 1;
        // The second path has two points, (30, 0) and (30, 30). The main path has three: (0, 0),
        // (0, 30) and (30, 30).
        Transform startA = twoSpawns ? Path<Waypoints1>("Waypoints1", 30f, 0f, 30f, 30f) : null;

        // Turrets, their upgrades and what they fire.
        GameObject bullet = Projectile("Bullet", 70f, 50);
        // Bullets fly at 70 and deal 50 damage; rockets fly at 40 and deal 100. With 100 health,
        // an enemy dies from two bullets or one rocket.
        GameObject rocket = Projectile("Rocket", 40f, 100);
        BuildManager buildManager = master.AddComponent<BuildManager>();
        buildManager.buildEffect = Effect("BuildEffect");
        buildManager.sellEffect = Effect("SellEffect");
        Shop shop = master.AddComponent<Shop>();
        // A sold turret refunds half its base cost through GetSellAmount: 25 for the standard
        // turret, 35 for the missile launcher and 40 for the laser.
        shop.standardTurret = new BlueprintTurret { prefab = Gun("Standard", "StandardTurret", bullet, 1f), cost = 50,
            upgradedPrefab = Gun("StandardUpgraded", "UG1StandardTurret", bullet, 2f), upgradeCost = 40 };
        shop.missileLauncher = new BlueprintTurret { prefab = Launcher("MissileLauncher", "Missile", rocket, 0.5f), cost = 70,
            upgradedPrefab = Launcher("MissileLauncherUpgraded", "UG1Missile", rocket, 1f), upgradeCost = 60 };
        // Passing no bullet and a laser damage makes Gun build a laser turret. The upgrade doubles
        // the damage over time from 30 to 60.
        shop.laserBeamer = new BlueprintTurret { prefab = Gun("LaserBeamer", "Beamer", null, 1f, 30), cost = 80,
            upgradedPrefab = Gun("LaserBeamerUpgraded", "UG1Beamer", null, 1f, 60), upgradeCost = 70 };
        // The button is kept so the level-1 tutorial can be given it.
        Button standardButton = Button("ShopStandard", canvas, shop.SelectStandardTurret);
        Button("ShopMissile", canvas, shop.SelectMissileLauncher);
        Button("ShopLaser", canvas, shop.SelectLaserBeamer);
        Text shopMoney = Label("ShopMoney", canvas);
        shopMoney.gameObject.AddComponent<MoneyUI>().moneyText = shopMoney;

        GameObject panelHolder = Make("NodeUI", canvas);
        NodeUI nodeUI = panelHolder.AddComponent<NodeUI>();
        // The upgrade/sell panel starts inactive. BuildManager's SelectNode and DeSelectNode reach
        // it through nodeUI.SetTarget and Hide.
        nodeUI.ui = Make("Panel", panelHolder, active: false);
        nodeUI.upgradeCost = Label("UpgradeCost", nodeUI.ui);
        nodeUI.upgradeButton = Button("Upgrade", nodeUI.ui, nodeUI.Upgrade);
        nodeUI.sellAmount = Label("SellAmount", nodeUI.ui);
        Button("Sell", nodeUI.ui, nodeUI.Sell);
        buildManager.nodeUI = nodeUI;

        // All six tiles share this one sound source.
        AudioSource cantBuild = Make("CantBuildSound", master).AddComponent<AudioSource>();
        GameObject tiles = Make("Nodes");
        // Six x,z pairs, one per tile: (4, 6), (-4, 14), (4, 22), (14, 34), (24, 14) and (24, 24).
        float[] spots = { 4f, 6f, -4f, 14f, 4f, 22f, 14f, 34f, 24f, 14f, 24f, 24f };
        for (int i = 0; i < spots.Length / 2; i++)
        {
            // The Nodes parent sits at the origin, so each tile's local position is also its world
            // position.
            GameObject tile = Make("Node" + (i + 1), tiles, spots[2 * i], spots[2 * i + 1]);
            tile.AddComponent<Renderer>();
            Node node = tile.AddComponent<Node>();
            node.cantBuildSound = cantBuild;
            node.hoverColor = new Color(0.8f, 0.8f, 0.8f);
            node.notEnoughMoneyColor = Color.red;
            node.positionOffset = new Vector3(0f, 0.5f, 0f);
        }

        // The waves: the plain UFO, then the level's own enemy, in growing numbers.
        GameObject[] enemies = Featured.Select(name => Enemy(name, camera)).ToArray();
        // The featured enemy cycles through the eight: levels 1 and 9 get UFO (index 0, the same
        // as the plain one), level 14 gets TriangleUFO, level 16 gets Orb, and level 17 starts
        // over with UFO.
        GameObject plain = enemies[0], featured = enemies[(n - 1) % Featured.Length];
        // On level 1 the spawner starts inactive, so WaveSpawner doesn't wake. The tutorial below
        // is given this object as its Spawner.
        GameObject spawner = Make("Spawner", active: n != 1);
        WaveSpawner waveSpawner = spawner.AddComponent<WaveSpawner>();
        waveSpawner.gameManager = gameManager;
        waveSpawner.spawnPoint = start;
        // Four waves, 2 + 3 + 4 + 5 = 14 enemies, alternating between the plain and the featured
        // enemy at one per second.
        waveSpawner.waves = new[] { new Wave { enemy = plain, count = 2, rate = 1f }, new Wave { enemy = featured, count = 3, rate = 1f },
            new Wave { enemy = plain, count = 4, rate = 1f }, new Wave { enemy = featured, count = 5, rate = 1f } };
        waveSpawner.isTwoSpawns = twoSpawns;
        waveSpawner.spawnPointA = startA;
        // One WaveA per wave, each with one featured enemy, for the second spawn point.
        waveSpawner.waveAs = waveSpawner.waves.Select(w => new WaveA { enemyA = featured, count = 1, rate = 1f, spawnDelay = 1f }).ToArray();
        waveSpawner.waveNumberText = Label("Wave", canvas, "0");
        waveSpawner.timerSlider = Make("Timer", canvas).AddComponent<Slider>();
        Button rush = Button("Rush", canvas, waveSpawner.Rush);
        // The cooldown image is a child of the Rush button.
        waveSpawner.blackSquareImage = Make("Cooldown", rush.gameObject).AddComponent<Image>();
        Text money = Label("Money", canvas);
        money.gameObject.AddComponent<Money>().moneyText = money;

        if (n == 1)
        {
            Tutorial tutorial = master.AddComponent<Tutorial>();
            tutorial.waveSpawner = waveSpawner;
            tutorial.turretButton = standardButton;
            tutorial.rushButton = rush;
            tutorial.Spawner = spawner;
            tutorial.popUps = PopUps(canvas, "Pick the standard turret in the shop.", "Click a tile to build it there.",
                "Enemies are coming! Build a missile launcher too.", "The rush button is charging.",
                "Rush the next wave in for a bonus.", "Save up $60.", "Click your standard turret and upgrade it.");
        }
        // Only levels 2 to 8 go on past this point, since those are the levels that introduce a
        // new enemy.
        if (n < 2 || n > 8) { return; }

        // The level that brings in a new enemy explains it with a pop-up.
        GameObject[] popUps = PopUps(canvas, "A new enemy is coming.", Featured[n - 1] + " is here! Click to go on.");
        // Unlike the pop-ups, the help text starts visible.
        GameObject info = Label("Info", canvas, "Help: every enemy that gets through costs one health.").gameObject;
        switch (n)
        {
            case 2: { InfoPopUpOne p = master.AddComponent<InfoPopUpOne>(); p.popUps = popUps; p.infoScreen = info; break; }
            case 3: { InfoPopUps p = master.AddComponent<InfoPopUps>(); p.popUps = popUps; p.infoScreen = info; break; }
            case 4: { UFO4PopUp p = master.AddComponent<UFO4PopUp>(); p.popUps = popUps; p.infoScreen = info; break; }
            case 5: { UFO5Tutorial p = master.AddComponent<UFO5Tutorial>(); p.popUps = popUps; p.infoScreen = info; break; }
            case 6: { TrianglePopUp p = master.AddComponent<TrianglePopUp>(); p.popUps = popUps; p.infoScreen = info; break; }
            case 7: { VimanaTutorial p = master.AddComponent<VimanaTutorial>(); p.popUps = popUps; p.infoScreen = info; break; }
            // Because of the return above, only level 8 (the Orb) reaches the default case.
            default: { OrbPopup p = master.AddComponent<OrbPopup>(); p.popUps = popUps; p.infoScreen = info; break; }
        }
    }

    /// <summary>
    /// Every object is made here. Parenting happens before the position is set, so x and z are
    /// relative to the parent, and y is always 0. During a build Refresh does nothing, so SetActive
    /// only records the flag.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0f, float z = 0f, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) { g.transform.SetParent(parent.transform); }
        g.transform.localPosition = new Vector3(x, 0f, z);
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        Text label = Make(name, parent, active: active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Button(string name, GameObject parent, UnityAction onClick)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static GameObject[] PopUps(GameObject canvas, params string[] texts)
    {
        // Named PopUp1, PopUp2 and so on, in the order of the texts, and all hidden.
        return texts.Select((text, i) => Label("PopUp" + (i + 1), canvas, text, false).gameObject).ToArray();
    }

    static SceneFader Fader()
    {
        // Each call makes its own root object named SceneFader, with the Fade image as its child.
        SceneFader fader = Make("SceneFader").AddComponent<SceneFader>();
        fader.img = Make("Fade", fader.gameObject).AddComponent<Image>();
        return fader;
    }

    // Waypoints at the given x,z pairs; returns the first, where enemies spawn.
    static Transform Path<T>(string name, params float[] xz) where T : Component, new()
    {
        GameObject path = Make(name);
        path.AddComponent<T>();
        // Six numbers give three points named after the path, such as WaypointsPoint1 to
        // WaypointsPoint3. At least one pair is needed, or GetChild(0) fails.
        for (int i = 0; i < xz.Length / 2; i++) { Make(name + "Point" + (i + 1), path, xz[2 * i], xz[2 * i + 1]); }
        // Enemies spawn at the first point.
        return path.transform.GetChild(0);
    }

    static GameObject Projectile(string name, float speed, int damage)
    {
        Bullet bullet = Make(name).AddComponent<Bullet>();
        bullet.speed = speed;
        bullet.damage = damage;
        // Once taken out of the scene, the projectile is never updated itself; turrets fire copies
        // of it.
        return Host.Prefab(bullet.gameObject);
    }

    static GameObject Effect(string name)
    {
        GameObject effect = Make(name);
        effect.AddComponent<ParticleSystem>();
        return Host.Prefab(effect);
    }

    // A turret's root with its body, fire point and range display.
    static GameObject Mount(string name, string body, out Transform bodyTransform, out Transform firePoint)
    {
        GameObject root = Make(name);
        bodyTransform = Make(body, root).transform;
        firePoint = Make("FirePoint", bodyTransform.gameObject).transform;
        // The range display starts hidden. RangeIndicator's GotHit and NotHit switch it on and
        // off.
        root.AddComponent<RangeIndicator>().rangeDisplay = Make("Range", root, active: false);
        return root;
    }

    // A turret that fires bullets, or with a laser's damage over time a laser turret.
    static GameObject Gun(string name, string body, GameObject bullet, float fireRate, int laserDamage = 0)
    {
        Turret turret = Mount(name, body, out Transform turretBody, out Transform firePoint).AddComponent<Turret>();
        turret.turretBody = turretBody;
        turret.firePoint = firePoint;
        turret.bulletPrefab = bullet;
        turret.fireRate = fireRate;
        turret.gunshot = Make("Gunshot", turret.gameObject).AddComponent<AudioSource>();
        // A positive laser damage marks the turret as a laser turret and adds its beam, impact
        // effect and sound.
        if (laserDamage > 0)
        {
            turret.useLaser = true;
            turret.damageOverTime = laserDamage;
            // Half speed: Enemy.Slow turns a start speed of 6 into 3 for the frame the beam holds
            // the enemy.
            turret.slowAmount = 0.5f;
            turret.lineRenderer = Make("Beam", turret.gameObject).AddComponent<LineRenderer>();
            // The beam starts switched off.
            turret.lineRenderer.enabled = false;
            turret.laserEffect = Make("LaserImpact", turret.gameObject).AddComponent<ParticleSystem>();
            turret.laser4 = Make("LaserSound", turret.gameObject).AddComponent<AudioSource>();
        }
        return Host.Prefab(turret.gameObject);
    }

    static GameObject Launcher(string name, string body, GameObject rocket, float fireRate)
    {
        MissileLauncher launcher = Mount(name, body, out Transform launcherBody, out Transform firePoint).AddComponent<MissileLauncher>();
        launcher.missileLauncherBody = launcherBody;
        launcher.firePoint1 = firePoint;
        launcher.bulletPrefab = rocket;
        // Base launchers fire at 0.5 and upgraded ones at 1, half the standard turret's rates of 1
        // and 2.
        launcher.fireRate = fireRate;
        return Host.Prefab(launcher.gameObject);
    }

    // UFO4 is speedy, Vimana jams turrets near it, and only lasers see the Orb.
    static GameObject Enemy(string name, Camera camera)
    {
        GameObject g = Make(name);
        // Look lists both tags, so the Orb still shows up in its enemy list.
        g.tag = name == "Orb" ? "EnemyX" : "Enemy";
        // Inside a method named Enemy, the bare name would refer to this method, so global::
        // selects the component type.
        global::Enemy enemy = g.AddComponent<global::Enemy>();
        // All eight enemies share speed 6, health 100 and a worth of 10; only the two flags below
        // set them apart.
        enemy.startSpeed = 6f;
        enemy.startHealth = 100f;
        enemy.worth = 10;
        enemy.isSpeedy = name == "UFO4";
        enemy.isJammer = name == "Vimana";
        GameObject bar = Make("HealthBar", g);
        enemy.healthBar = bar.AddComponent<Image>();
        bar.AddComponent<HealthLook>().main_camera = camera;
        return Host.Prefab(g);
    }
}
