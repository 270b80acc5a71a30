/*
 * Drives the Menu scene through Run commands and checks saves, tank purchases, upgrades, menu
 * animators, rewarded ads and the in-app shop. The results are read from PlayerData statics,
 * PlayerPrefs, UI fills and texts, and the output returned by Run. Store.pays and
 * Advertisement.result set the outcomes of shop purchases and ads. Prices are checked through coin
 * differences from the 999999 default.
 */
using System.Reflection;
using CompleteProject;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void First_start_saves_defaults_and_a_later_start_loads_the_saves()
    {
        Run("scene Menu");
        Assert.Equal(999999f, PlayerPrefs.GetFloat("coins"));
        Assert.Contains("\"health\":100", PlayerPrefs.GetString("DataSaves"));
        PlayerData.health = 130;
        // After DataSaves stores the changed health, NewRun starts a new run, and loading the Menu
        // scene reads 130 back from the saved data.
        Run("click PlayerData DataSaves");
        NewRun();
        Run("scene Menu");
        Assert.Equal(130f, PlayerData.health);
    }

    [Fact]
    public void Buying_a_tank_takes_its_price_and_copies_its_stats()
    {
        // The preset 0.4 shows that a purchase overwrites reloadTimeUI with the new tank's 0.
        PlayerData.reloadTimeUI = 0.4f;
        Run("scene Menu", "wait 0.02");
        Assert.Null(GameObject.Find("Tank1/Buy"));
        Run("click Tank2 BuyTank", "wait 0.02");
        // Tank2 costs 500, so 999999 becomes 999499. Its stats are copied in: health 200, reload
        // 2.5 and TotalReload 2.
        Assert.Equal(999499f, PlayerData.coins);
        Assert.Equal(2, PlayerData.tankID);
        Assert.Equal(200f, PlayerData.health);
        Assert.Equal((2.5f, 2f, 0f), (PlayerData.reloadTime, PlayerData.TotalReload, PlayerData.reloadTimeUI));
        Assert.Null(GameObject.Find("Tank2/Buy"));
        // Once Tank2 is owned, Tank1 shows NA instead of a Buy button.
        Assert.NotNull(GameObject.Find("Tank1/NA"));
        Run("click Tank1 InfoWindowActive");
        Assert.NotNull(GameObject.Find("Tank1/Info"));
        Run("click Tank1 InfoWindowActive");
        Assert.Null(GameObject.Find("Tank1/Info"));
    }

    [Fact]
    public void A_tank_is_refused_without_enough_coins()
    {
        PlayerData.coins = 499;
        Run("scene Menu", "click Tank2 BuyTank");
        // 499 coins are one short of the 500 price, so neither the tank ID nor the coins change.
        Assert.Equal((1, 499f), (PlayerData.tankID, PlayerData.coins));
    }

    [Fact]
    public void Health_upgrade_adds_health_for_coins()
    {
        Run("scene Menu", "click HealthUpgrade BuyUpgrade", "wait 0.02");
        // One upgrade adds 30 health for 25 coins: 100 becomes 130 and 999999 becomes 999974. The
        // bar shows 0.2, one step of five that would reach the 250 limit.
        Assert.Equal((130f, 999974f), (PlayerData.health, PlayerData.coins));
        Assert.Equal(0.2f, Fill("HealthUpgrade/Fill"), 3);
        Assert.Equal("25", Text("HealthUpgrade/Price"));
        // After switching to Tank2 and back to Tank1, one more upgrade still shows a 0.2 fill.
        Run("click Tank2 BuyTank", "wait 0.02", "click Tank1 BuyTank", "click HealthUpgrade BuyUpgrade", "wait 0.04");
        Assert.Equal(0.2f, Fill("HealthUpgrade/Fill"), 3);
    }

    [Fact]
    public void Upgrades_are_refused_without_coins_or_at_the_limit()
    {
        // At 250 health the upgrade is refused. Then 24 coins are below both the 25 health price
        // and the 35 reload price.
        PlayerData.health = 250;
        Run("scene Menu", "click HealthUpgrade BuyUpgrade");
        Assert.Equal(250f, PlayerData.health);
        PlayerData.health = 100;
        PlayerData.coins = 24;
        Run("click HealthUpgrade BuyUpgrade", "click ReloadUpgrade BuyUpgrade");
        Assert.Equal((100f, 3f, 24f), (PlayerData.health, PlayerData.reloadTime, PlayerData.coins));
    }

    [Fact]
    public void Five_reload_upgrades_fill_the_bar()
    {
        Run("scene Menu");
        // Six clicks buy only five steps: the reload time falls from 3 to 2.5 and 5 × 35 coins are
        // spent. The sixth click is refused with the bar full.
        for (int i = 0; i < 6; i++)
            Run("click ReloadUpgrade BuyUpgrade");
        Run("wait 0.02");
        Assert.Equal(2.5f, PlayerData.reloadTime, 3);
        Assert.Equal(999999f - 5 * 35, PlayerData.coins);
        Assert.Equal(1f, Fill("ReloadUpgrade/Fill"));
        Assert.Equal("35", Text("ReloadUpgrade/Price"));
    }

    [Fact]
    public void Missile_and_overheating_panels_show_their_stats()
    {
        // A missile count of 10.5 shows half a bar. The overheating bar shows overheatingUI
        // directly.
        PlayerData.countmissile = 10.5f;
        PlayerData.overheatingUI = 0.4f;
        Run("scene Menu", "wait 0.02");
        Assert.Equal(0.5f, Fill("MissileUpgrade/Fill"), 3);
        Assert.Equal("30", Text("MissileUpgrade/Price"));
        Assert.Equal(0.4f, Fill("OverheatingUpgrade/Fill"));
        Assert.Equal("50", Text("OverheatingUpgrade/Price"));
    }

    [Fact]
    public void Laser_panel_opens_with_tank_two()
    {
        Run("scene Menu", "wait 0.02");
        Assert.NotNull(GameObject.Find("LaserUpgrade/NA"));
        Run("click Tank2 BuyTank", "wait 0.02");
        // The laser panel is open only while Tank2 is the current tank, and it closes again after
        // switching back to Tank1.
        Assert.Null(GameObject.Find("LaserUpgrade/NA"));
        Run("click Tank1 BuyTank", "wait 0.02");
        Assert.NotNull(GameObject.Find("LaserUpgrade/NA"));
    }

    [Fact]
    public void Menus_open_close_and_hide_the_hint_once()
    {
        Run("scene Menu", "click ShopMenu HealthShow");
        Assert.True(Get<Animator>("ShopMenu").GetBool("show"));
        Run("click ShopMenu Close");
        Assert.True(Get<Animator>("ShopMenu").GetBool("hide"));
        Run("click UpgradeMenu HealthShow");
        Assert.NotNull(GameObject.Find("UpgradeMenu/Window"));
        // Opening the upgrade menu hides the hint and sets the natation pref, so after the scene
        // reloads the hint is no longer hidden.
        Assert.True(Get<Animator>("Hint").GetBool("hide"));
        Assert.Equal(1, PlayerPrefs.GetInt("natation"));
        Run("click UpgradeMenu Close", "scene Menu", "click UpgradeMenu HealthShow");
        Assert.False(Get<Animator>("Hint").GetBool("hide"));
    }

    [Fact]
    public void Rewarded_ad_pays_15_coins_only_when_finished()
    {
        Run("scene Menu", "click AdButton ShowAds");
        // A finished ad adds 15 to 999999. The Skipped and Failed results then add nothing.
        Assert.Equal(1000014f, PlayerPrefs.GetFloat("coins"));
        foreach (var result in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            Advertisement.result = result;
            Run("click AdButton ShowAds");
        }
        Assert.Equal(1000014f, PlayerData.coins);
    }

    [Fact]
    public void Shop_purchases_are_unpaid_here()
    {
        Run("scene Menu");
        // With payments declined, each product reports PaymentDeclined, and coins and disableAds
        // stay unchanged.
        foreach (var buy in new[] { "BuyConsumable300", "BuyConsumable900", "BuyConsumable2400", "BuyNonConsumable", "BuySubscription" })
            Assert.Contains("PurchaseFailureReason: PaymentDeclined", Run("click Shop " + buy));
        Assert.Equal((999999f, 0), (PlayerData.coins, Rekl_All_Maps.disableAds));
        Assert.Contains("Not supported on this platform", Run("click Shop RestorePurchases"));
    }

    [Fact]
    public void Paid_purchases_add_coins_or_turn_ads_off()
    {
        Run("scene Menu");
        Store.pays = true;
        // Paid consumables add 300 + 900 + 2400 = 3600 coins, and the non-consumable turns ads off
        // both in memory and in PlayerPrefs.
        Run("click Shop BuyConsumable300", "click Shop BuyConsumable900", "click Shop BuyConsumable2400", "click Shop BuyNonConsumable");
        Assert.Equal(999999f + 3600, PlayerPrefs.GetFloat("coins"));
        Assert.Equal((1, 1), (Rekl_All_Maps.disableAds, PlayerPrefs.GetInt("disableads")));
    }

    [Fact]
    public void Shop_before_the_store_connects_is_not_initialized()
    {
        Run("scene Menu");
        // Clearing the private static controller through reflection makes both restore and buy
        // report that the store is not initialized.
        typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Assert.Contains("RestorePurchases FAIL. Not initialized.", Run("click Shop RestorePurchases"));
        Assert.Contains("BuyProductID FAIL. Not initialized.", Run("click Shop BuyConsumable300"));
    }
}
