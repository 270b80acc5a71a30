/*
 * Drives the Game scene through text commands passed to Run and checks the results through scene
 * lookups, component state, static fields and PlayerPrefs. Each test loads the scene first; later
 * commands act on that running scene, and timed "wait" steps advance it. The expected numbers
 * build on the default save that MenuTests checks, 999999 coins and 100 health, and on 8 missiles,
 * which a single shot turns into "7". Run also returns text output, which the ad and enemy-fire
 * tests search.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameSceneTests : GameTest
{
    [Fact]
    public void Tank_drives_and_scores()
    {
        // Two seconds at 10 points a second gives the "20" score; the same rate yields "10" after
        // one second in the death test.
        Run("scene Game", "wait 2");
        Assert.Equal("20", Text("ScoreText"));
        // The window fits about two seconds of travel at the 4.7 speed that the turn test reads
        // back from the velocity.
        Assert.InRange(Position("PlayerTank").z, 9.2f, 9.5f);
        Assert.Equal(1f, Get<Slider>("HealthBar").value);
    }

    [Fact]
    public void Turning_switches_lane_camera_and_drops_a_box()
    {
        Run("scene Game", "wait 0.5");
        // The position is read just before the click, so the spawned BotLeft box must sit where
        // the tank was at the turn.
        var turn = Position("PlayerTank");
        Run("click PlayerTank changeDirection", "wait 0.1");
        // The turn moves the full 4.7 speed onto negative x and keeps the -3 downward part; the
        // camera offset moves to the tank's side with it.
        Assert.Equal(new Vector3(-4.7f, -3, 0), Get<Rigidbody>("PlayerTank").velocity);
        Assert.Equal(new Vector3(1, 3, -2), CameraScript.offset);
        Assert.Equal(turn, Position("BotLeft(Clone)"));
        // A second turn restores forward travel along z and the rear offset, and drops a BotRight
        // box.
        Run("click PlayerTank changeDirection", "wait 0.1");
        Assert.Equal(new Vector3(0, -3, 4.7f), Get<Rigidbody>("PlayerTank").velocity);
        Assert.Equal(new Vector3(3, 3, 0), CameraScript.offset);
        Assert.NotNull(GameObject.Find("BotRight(Clone)"));
    }

    [Fact]
    public void Attack_fires_a_missile_and_reloads()
    {
        // The second Attack lands while reloading, so only one missile leaves: 8 becomes 7, and
        // the fill restarts near 0.
        Run("scene Game", "click PlayerTank Attack", "click PlayerTank Attack", "wait 0.02");
        Assert.Equal(new Vector3(0, 2.2f, 10), Get<Rigidbody>("Missile(Clone)").velocity);
        Assert.Equal("7", Text("attackBtn/CountMissile/Text"));
        Assert.InRange(Fill("attackBtn"), 0f, 0.01f);
        // The reload takes about three seconds, so after 3.1 the fill is back to 1.
        Run("wait 3.1");
        Assert.Equal(1f, Fill("attackBtn"));
        Run("click PlayerTank changeDirection", "click PlayerTank Attack");
        // After a turn the missile flies along negative x at the same speed of 10.
        Assert.Equal(new Vector3(-10, 2.2f, 0), Get<Rigidbody>("Missile(Clone)").velocity);
    }

    [Fact]
    public void Attack_without_missiles_does_nothing()
    {
        // With no missiles left, Attack spawns nothing and the reload never starts, so the fill
        // stays at 1.
        PlayerData.countmissile = 0;
        Run("scene Game", "click PlayerTank Attack");
        Assert.Null(GameObject.Find("Missile(Clone)"));
        Assert.Equal(1f, Fill("attackBtn"));
    }

    [Fact]
    public void Minigun_fires_heats_and_stops()
    {
        Run("scene Game", "click PlayerTank MiniganStart", "wait 0.6");
        Assert.True(Get<Animator>("PlayerTank/Minigun").GetBool("fire"));
        Assert.NotNull(GameObject.Find("Bullet(Clone)"));
        // Firing for 0.6 s heats the bar to between 0.2 and 0.3.
        Assert.InRange(Fill("minigunBtn"), 0.2f, 0.3f);
        var heat = Fill("minigunBtn");
        Run("click PlayerTank MiniGunEnd", "wait 1");
        Assert.False(Get<Animator>("PlayerTank/Minigun").GetBool("fire"));
        // Once firing stops, the heat falls by 0.1 over one second, checked to two decimals.
        Assert.Equal(heat - 0.1f, Fill("minigunBtn"), 2);
    }

    [Fact]
    public void Minigun_stops_itself_when_overheated()
    {
        // Three seconds of firing heats the bar to 0.85 or more, and the gun stops without a
        // MiniGunEnd click.
        Run("scene Game", "click PlayerTank MiniganStart", "wait 3");
        Assert.False(Get<Animator>("PlayerTank/Minigun").GetBool("fire"));
        Assert.InRange(Fill("minigunBtn"), 0.85f, 1f);
    }

    [Fact]
    public void Pick_ups_refill_missiles_add_coins_and_restore_health()
    {
        // Attack first spends one missile, so BoxBullets visibly refills 7 back to 8; EnemyMini
        // takes health so that gkey can restore it.
        Run("scene Game", "click PlayerTank Attack", "touch PlayerTank BoxBullets", "touch PlayerTank coin",
            "touch PlayerTank EnemyMini", "touch PlayerTank gkey", "wait 0.02");
        Assert.Equal("8", Text("attackBtn/CountMissile/Text"));
        Assert.True(Get<Animator>("AmunitionAdd").GetBool("add") && Get<Animator>("Yummy/missile").GetBool("missile"));
        // One coin adds 1 to 999999 in both PlayerData and PlayerPrefs, and the round counter
        // shows "1".
        Assert.Equal(1000000f, PlayerData.coins);
        Assert.Equal(1000000f, PlayerPrefs.GetFloat("coins"));
        Assert.Equal("1", Text("CoinTextC"));
        Assert.Equal(PlayerData.health, PlayerGame.healthGame);
        Assert.True(Get<Animator>("HealthAdd").GetBool("add") && Get<Animator>("Yummy/life").GetBool("life"));
        // All three pick-ups are removed when the tank touches them.
        Assert.Null(GameObject.Find("coin") ?? GameObject.Find("gkey") ?? GameObject.Find("BoxBullets"));
    }

    [Fact]
    public void Hazards_shake_hurt_turn_and_drown()
    {
        Run("scene Game", "touch PlayerTank obstracle");
        Assert.True(Get<Animator>("Main Camera").GetBool("damage"));
        Assert.Equal("Destruction", Get<AudioSource>("PlayerTank").clip.name);
        Assert.True(Get<AudioSource>("PlayerTank").isPlaying);
        Run("touch PlayerTank EnemyMini", "touch PlayerTank leftEl", "wait 0.02");
        // Health begins at 100; EnemyMini and leftEl together take 22, leaving 78.
        Assert.Equal(78f, PlayerGame.healthGame);
        // A leftEl hit also turns the tank onto the left lane at speed 4.7.
        Assert.Equal(-4.7f, Get<Rigidbody>("PlayerTank").velocity.x);
        Run("touch PlayerTank Water");
        Assert.NotNull(GameObject.Find("DeadWindow"));
    }

    [Fact]
    public void Death_shows_the_round_and_saves_a_best_score()
    {
        // The second wait shows that the score stops at death: it stays at "10" and is saved as
        // the best score.
        Run("scene Game", "wait 1", "touch PlayerTank coin", "touch PlayerTank Water", "wait 1");
        Assert.Equal("10", Text("DeadWindow/Score"));
        Assert.Equal("1", Text("DeadWindow/Coins"));
        Assert.Equal("10", Text("ScoreText"));
        Assert.Equal(10f, PlayerPrefs.GetFloat("scores"), 2);
    }

    [Fact]
    public void Death_at_no_health_keeps_a_higher_best_score()
    {
        // Five leftEl hits empty the 100 health. The round's small score is below the stored best
        // of 1000, so no "scores" key is written.
        PlayerData.scores = 1000;
        Run("scene Game");
        for (int i = 0; i < 5; i++)
            Run("touch PlayerTank leftEl");
        Run("wait 0.02");
        Assert.NotNull(GameObject.Find("DeadWindow"));
        Assert.False(PlayerPrefs.HasKey("scores"));
    }

    [Fact]
    public void Pause_stops_time_and_exit_saves_the_score()
    {
        // Time stops during the pause, so the second wait leaves the score at "10". The coins are
        // saved when the pause opens.
        Run("scene Game", "wait 1", "click PauseMenu Pause", "wait 1");
        Assert.NotNull(GameObject.Find("PauseMenu/PauseWindow"));
        Assert.Equal("10", Text("ScoreText"));
        Assert.True(PlayerPrefs.HasKey("coins"));
        Run("click PauseMenu Play", "wait 1");
        Assert.Null(GameObject.Find("PauseMenu/PauseWindow"));
        // Two Pause clicks in a row leave play running, so the score still rises from 20 to 30
        // before Exit Menu saves it as the best.
        Run("click PauseMenu Pause", "click PauseMenu Pause", "wait 1");
        Assert.Equal("30", Text("ScoreText"));
        Run("click PauseMenu Exit Menu");
        Assert.NotNull(GameObject.Find("PlayerData"));
        Assert.Equal(30f, PlayerPrefs.GetFloat("scores"), 1);
    }

    [Fact]
    public void Missile_explodes_on_a_hit_and_is_gone_later()
    {
        // A hit hides the missile mesh, shows the explosion and stops the body where it is; the
        // object itself lasts about three more seconds.
        Run("scene Game", "click PlayerTank Attack", "touch Missile(Clone) obstracle");
        Assert.Null(GameObject.Find("Missile(Clone)/BullMesh"));
        Assert.NotNull(GameObject.Find("Missile(Clone)/Explosion"));
        Assert.Equal(new Vector3(0, 0, 0), Get<Rigidbody>("Missile(Clone)").velocity);
        Run("wait 3.02");
        Assert.Null(GameObject.Find("Missile(Clone)"));
    }

    [Fact]
    public void Missile_ignores_its_listed_tags_and_expires()
    {
        Run("scene Game", "click PlayerTank Attack");
        // Touching any of these tags leaves the mesh in place, and the missile still removes
        // itself after about three seconds.
        foreach (var tag in new[] { "Player", "coin", "BoxBullets", "gkey", "tankbullet" })
            Run("touch Missile(Clone) " + tag);
        Assert.NotNull(GameObject.Find("Missile(Clone)/BullMesh"));
        Run("wait 3.02");
        Assert.Null(GameObject.Find("Missile(Clone)"));
    }

    [Fact]
    public void Enemy_tank_drives_fires_and_breaks()
    {
        Run("scene Game", "wait 1");
        // The enemy drives forward at 6. A BotLeft touch turns it onto negative x at the same
        // speed.
        Assert.Equal(new Vector3(0, -3, 6), Get<Rigidbody>("EnemyTank").velocity);
        Run("touch EnemyTank BotLeft", "wait 0.02");
        Assert.Equal(new Vector3(-6, -3, 0), Get<Rigidbody>("EnemyTank").velocity);
        // stopEnemy lowers the speed to 3.5, which BotRight then keeps while turning forward
        // again.
        Run("touch EnemyTank stopEnemy", "touch EnemyTank BotRight", "wait 0.02");
        Assert.Equal(new Vector3(0, -3, 3.5f), Get<Rigidbody>("EnemyTank").velocity);
        Assert.Null(GameObject.Find("EnemyBullet(Clone)"));
        // Within two seconds exactly one "FIRE" line is printed, together with the muzzle effect
        // and one enemy bullet.
        Assert.Single(Regex.Matches(Run("wait 2"), "FIRE"));
        Assert.NotNull(GameObject.Find("EnemyTank/Fire"));
        Assert.NotNull(GameObject.Find("EnemyBullet(Clone)"));
        // The first tankbullet hit adds smoke but keeps the Normal model. The second swaps Normal
        // for Break, and the tank is gone 3.1 s later.
        Run("touch EnemyTank tankbullet", "wait 0.02");
        Assert.NotNull(GameObject.Find("EnemyTank/Smoke"));
        Assert.NotNull(GameObject.Find("EnemyTank/Normal"));
        Run("touch EnemyTank tankbullet", "wait 0.02");
        Assert.Null(GameObject.Find("EnemyTank/Normal"));
        Assert.NotNull(GameObject.Find("EnemyTank/Break"));
        Run("wait 3.1");
        Assert.Null(GameObject.Find("EnemyTank"));
    }

    [Fact]
    public void Platforms_behind_the_tank_are_destroyed()
    {
        // After 3.5 s the first platform is behind the tank and gone, while the next one stays.
        Run("scene Game", "wait 3.5");
        Assert.Null(GameObject.Find("Platform0"));
        Assert.NotNull(GameObject.Find("Platform1"));
    }

    [Fact]
    public void Water_and_camera_follow_the_tank()
    {
        Run("scene Game", "wait 1", "click PlayerTank changeDirection", "wait 1");
        var tank = Position("PlayerTank");
        // The water copies the tank's x and z at a fixed height of -1.3, and the camera sits
        // exactly at the tank plus the current offset.
        Assert.Equal(new Vector3(tank.x, -1.3f, tank.z), Position("Water"));
        Assert.Equal(tank + CameraScript.offset, Position("Main Camera"));
    }

    [Fact]
    public void Ammo_box_stays_with_its_chance()
    {
        // With a fixed seed the count is repeatable. The 15 to 45 window out of 100 loads allows
        // for a chance near 0.3.
        Random.InitState(1);
        int shown = 0;
        for (int i = 0; i < 100; i++)
        {
            Run("scene Game");
            shown += GameObject.Find("AmmoBox") != null ? 1 : 0;
        }
        Assert.InRange(shown, 15, 45);
    }

    [Fact]
    public void Roulette_shows_one_weapon_then_stops()
    {
        string[] Shown() => new[] { "MissileWeapon", "MinigunWeapon", "LaserWeapon" }.Where(w => GameObject.Find("Roulette/" + w) != null).ToArray();
        Run("scene Game", "wait 1");
        Assert.Single(Shown());
        // 110 steps of 0.02 s cover 2.2 s with exactly one weapon visible at each step; after that
        // the pick stays fixed for another second.
        for (int i = 0; i < 110; i++)
        {
            Run("wait 0.02");
            Assert.Single(Shown());
        }
        var shown = Shown();
        Run("wait 1");
        Assert.Equal(shown, Shown());
        Assert.Single(shown);
    }

    [Fact]
    public void Every_third_map_shows_an_ad()
    {
        // Only the third scene load in a row prints the rewardedVideo ad, so the first two outputs
        // must not mention an ad.
        var outputs = Enumerable.Range(0, 3).Select(_ => Run("scene Game")).ToArray();
        Assert.DoesNotContain("Ad shown", outputs[0] + outputs[1]);
        Assert.Contains("Ad shown: rewardedVideo", outputs[2]);
    }

    [Fact]
    public void No_map_ads_once_ads_are_disabled()
    {
        // The disableads pref set to 1 suppresses the ad even on the third load.
        PlayerPrefs.SetInt("disableads", 1);
        Assert.DoesNotContain("Ad shown", Run("scene Game", "scene Game", "scene Game"));
    }
}
