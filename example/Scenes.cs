// The two scenes as the Unity scenes would hold them: objects under the names that the scripts
// Find, with their fields wired as the Inspector would. A prefab is kept as an inactive object.
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Engine.Load runs a builder only after dropping every object of the last scene, so each load
/// builds the scene afresh and nothing survives from an earlier build.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.scenes["Menu"] = Menu;
        Engine.scenes["Game"] = Game;
    }

    /// <summary>
    /// The parent is set before SetActive. While a builder runs, the engine is loading, so
    /// SetActive here calls no OnEnable; those calls come once the whole scene exists.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.parent = parent?.transform;
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// Returns the component rather than its object, so the caller can wire the component's fields
    /// at once.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Make(name, parent, active).AddComponent<T>();

    static void Menu()
    {
        Add<PlayerData>("PlayerData");
        Add<ConvasStartMenu>("StartMenu");
        var upgradeMenu = Add<UIMenu>("UpgradeMenu");
        upgradeMenu.natation = true;
        // Hint is a root object of its own, but Window is an inactive child of UpgradeMenu, so
        // GameObject.Find can't reach Window until something activates it.
        upgradeMenu.Natation = Add<Animator>("Hint");
        upgradeMenu.HealthWindowAnim = Make("Window", upgradeMenu.gameObject, false);
        var shopMenu = Add<UIMenu>("ShopMenu");
        shopMenu.Shop = shopMenu.gameObject.AddComponent<Animator>();

        // Tank1 costs 0 and Tank2 500. Only Tank2 gets TankArmor and additionlGun, so Tank1 keeps
        // whatever TanksHangar starts those at.
        var tank1 = Hangar("Tank1", 1, 0);
        tank1.HP = 100; tank1.Total_Hp = 250; tank1.Reload = 3; tank1.Total_Reload = 2.5f;
        tank1.Ammunition = 8; tank1.Total_Ammunition = 13; tank1.OverHeating = 0.1f; tank1.Total_OverHeating = 0.075f;
        tank1.Laser = 5; tank1.TotalLaser = 3; tank1.Antimissile = 5; tank1.Total_Antimissile = 5;
        var tank2 = Hangar("Tank2", 2, 500);
        tank2.HP = 200; tank2.Total_Hp = 400; tank2.Reload = 2.5f; tank2.Total_Reload = 2;
        tank2.Ammunition = 10; tank2.Total_Ammunition = 16; tank2.OverHeating = 0.08f; tank2.Total_OverHeating = 0.06f;
        tank2.Laser = 4; tank2.TotalLaser = 2; tank2.TankArmor = 10; tank2.TotalTankArmor = 20;
        tank2.Antimissile = 4; tank2.Total_Antimissile = 3; tank2.additionlGun = 1;

        // Each of these classes needs public instance fields named value and Price. Without one,
        // GetField gives null and the scene build throws.
        Panel<HealthUpdates>("HealthUpgrade");
        Panel<ReloadUpdate>("ReloadUpgrade");
        Panel<MissileUpdates>("MissileUpgrade");
        Panel<OverheatingUpdates>("OverheatingUpgrade");
        // LaserUpgrade is built by hand rather than with Panel: it gets an active child NA and
        // neither Fill nor Price.
        var laser = Add<LaserUpdates>("LaserUpgrade");
        laser.NA = Make("NA", laser.gameObject);

        Add<ReklBtn>("AdButton");
        Add<Purchaser>("Shop");
    }

    /// <summary>An upgrade panel with its Image "Fill" as value and its Text "Price".</summary>
    static void Panel<T>(string name) where T : Component, new()
    {
        var panel = Add<T>(name);
        typeof(T).GetField("value").SetValue(panel, Add<Image>("Fill", panel.gameObject));
        typeof(T).GetField("Price").SetValue(panel, Add<Text>("Price", panel.gameObject));
    }

    /// <summary>
    /// Buy starts active, and NA and Info start inactive. With two tanks, Find("Buy") returns
    /// Tank1's Buy, while a path such as Tank2/Buy reaches the other.
    /// </summary>
    static TanksHangar Hangar(string name, int tankID, float price)
    {
        var tank = Add<TanksHangar>(name);
        tank.tankID = tankID;
        tank.price = price;
        tank.buyBtn = Make("Buy", tank.gameObject);
        tank.NA_Window = Make("NA", tank.gameObject, false);
        tank.InfoWindow = Make("Info", tank.gameObject, false);
        return tank;
    }

    static void Game()
    {
        var player = Make("PlayerTank", tag: "Player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<AudioSource>();
        var game = player.AddComponent<PlayerGame>();
        game.MissilePosition = Make("MissilePosition", player).transform;
        // A position set after parenting is stored relative to the parent, here (0, 1, 1) minus
        // PlayerTank's (0, 0, 0), so both points move with the tank.
        game.MissilePosition.position = new Vector3(0, 1, 1);
        game.MiniGunPosition = Make("MiniGunPosition", player).transform;
        game.MiniGunPosition.position = new Vector3(0, 1, 1);
        game.MinigunFireAnimation = Add<Animator>("Minigun", player);

        // The missile, the two bullets and the bot boxes are inactive root objects that serve as
        // prefabs; Instantiate clones them as active objects.
        var missile = Make("Missile", active: false, tag: "tankbullet");
        game.missile = missile.AddComponent<Rigidbody>();
        var missileTank = missile.AddComponent<MissileTank>();
        // BullMesh and Explostion point at children of the missile, so Instantiate points a
        // clone's fields at the clone's own children.
        missileTank.BullMesh = Make("BullMesh", missile);
        missileTank.Explostion = Make("Explosion", missile, false);
        game.bullet = Make("Bullet", active: false, tag: "bullet").AddComponent<Rigidbody>();
        game.BoxForBotRight = Make("BotRight", active: false, tag: "BotRight");
        game.BoxForBotLeft = Make("BotLeft", active: false, tag: "BotLeft");
        game.CoinsAudio = new AudioClip { name = "Coins" };
        game.gkeyAudio = new AudioClip { name = "Gkey" };
        game.Tankshot = new AudioClip { name = "Tankshot" };
        game.Destruction = new AudioClip { name = "Destruction" };

        // ScoreText, CoinTextC, HealthAdd, AmunitionAdd and Yummy's two children are wired to no
        // field, so they can be reached only by name.
        Add<Text>("ScoreText");
        Add<Text>("CoinTextC");
        game.ReloarSldier = Add<Image>("attackBtn");
        // The count text sits at the path attackBtn/CountMissile/Text.
        Add<Text>("Text", Make("CountMissile", game.ReloarSldier.gameObject));
        game.ReloadMinigunTank = Add<Image>("minigunBtn");
        game.ReloadMinigunTank.fillAmount = 0;
        game.Health = Add<Slider>("HealthBar");
        Add<Animator>("HealthAdd");
        Add<Animator>("AmunitionAdd");
        var yummy = Make("Yummy");
        Add<Animator>("missile", yummy);
        Add<Animator>("life", yummy);
        // DeadWindow starts inactive, so its Score and Coins texts can't be found until it is
        // shown.
        game.DeadWindow = Make("DeadWindow", active: false);
        game.textScoreDead = Add<Text>("Score", game.DeadWindow);
        game.CoinsTextDead = Add<Text>("Coins", game.DeadWindow);

        // The name has a space, so a click or touch command must quote it, as in click "Main
        // Camera" M.
        var camera = Make("Main Camera");
        camera.AddComponent<Animator>();
        camera.AddComponent<CameraScript>();
        Make("Water", tag: "Water").AddComponent<Waters>();
        // Platform0 to Platform3 stand 20 apart along z, at 0, 20, 40 and 60.
        for (int i = 0; i < 4; i++)
            Add<MapPlatform>("Platform" + i).transform.position = new Vector3(0, 0, 20 * i);

        var enemy = Make("EnemyTank");
        enemy.transform.position = new Vector3(0, 0, -10);
        enemy.AddComponent<Rigidbody>();
        var tankAI = enemy.AddComponent<TankAI>();
        tankAI.bullet = Make("EnemyBullet", active: false, tag: "EnemyMini").AddComponent<Rigidbody>();
        // The enemy's MiniGunPosition is its own transform rather than a child.
        tankAI.MiniGunPosition = enemy.transform;
        // Of the enemy's four children, only Normal starts active.
        tankAI.ParticleFire = Make("Fire", enemy, false);
        tankAI.Smoke = Make("Smoke", enemy, false);
        tankAI.Normal = Make("Normal", enemy);
        tankAI.Break = Make("Break", enemy, false);

        var ammoBox = Make("AmmoBox", tag: "BoxBullets");
        ammoBox.transform.position = new Vector3(0, 0, 30);
        ammoBox.AddComponent<RandomShowBox>();
        var roulette = Add<RandowmWeapon>("Roulette");
        // The three weapons are active children of Roulette, in the order missile, minigun, laser.
        roulette.Weapons = new[] { Make("MissileWeapon", roulette.gameObject), Make("MinigunWeapon", roulette.gameObject), Make("LaserWeapon", roulette.gameObject) };
        var pauseMenu = Add<PlayPause>("PauseMenu");
        // Of PauseMenu's three children, only PauseButton starts active.
        pauseMenu.playObject = Make("PauseButton", pauseMenu.gameObject);
        pauseMenu.pauseObject = Make("PlayButton", pauseMenu.gameObject, false);
        pauseMenu.PauseWindow = Make("PauseWindow", pauseMenu.gameObject, false);
        Add<Rekl_All_Maps>("Ads");
    }
}
