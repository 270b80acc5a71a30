/*
 * Represents one tank slot in the hangar. Update hides the buy button once the player owns this
 * tank or a higher ID, and shows the not-available window for lower IDs. BuyTank charges the price
 * and copies this slot's inspector stats into PlayerData. InfoWindowActive shows or hides an info
 * panel.
 */
using UnityEngine;

public class TanksHangar : MonoBehaviour
{
    public GameObject buyBtn;
    public GameObject NA_Window;
    public GameObject InfoWindow;
    private bool infoChecker=false;
    public float HP, Total_Hp;
    public float Reload, Total_Reload;
    public float Ammunition, Total_Ammunition;
    public float OverHeating, Total_OverHeating;
    public float Laser, TotalLaser;
    public float TankArmor, TotalTankArmor;
    public float Antimissile, Total_Antimissile;
    public int additionlGun;
    public int tankID = 1;
    public float price = 100f;
 

    void Update()
    {
        if(PlayerData.tankID > tankID)
        {
            buyBtn.SetActive(false);
            NA_Window.SetActive(true);
        }
        if(PlayerData.tankID == tankID)
        {
            buyBtn.SetActive(false);
        }
    }

    public void InfoWindowActive()
    {
        if (infoChecker == false)
        {
            InfoWindow.SetActive(true);

        }
        else
        {
            InfoWindow.SetActive(false);
        }
        // Each call flips the flag, so calls alternate between showing and hiding the panel.
        infoChecker = !infoChecker;
    }
    public void BuyTank()
    {
        // With the default price of 100, a player holding exactly 100 coins can buy and is left
        // with 0.
        if (PlayerData.coins >= price)
        {
            PlayerData.coins -= price;
            PlayerData.tankID = tankID;
            // Each current value is copied together with its limit, so the upgrade bars restart
            // from this tank's starting stats. The reload bar is reset to empty.
            PlayerData.health = HP;
            PlayerData.TotalHP = Total_Hp;
            PlayerData.reloadTime = Reload;
            PlayerData.TotalReload = Total_Reload;
            PlayerData.countmissile = Ammunition;
            PlayerData.TotalMissile = Total_Ammunition;
            PlayerData.OverHeating = OverHeating;
            PlayerData.TotalOverHeating = Total_OverHeating;
            PlayerData.TankArmor = TankArmor;
            PlayerData.TotalTankArmor = TotalTankArmor;
            PlayerData.AntimissleSystem = Antimissile;
            PlayerData.TotalAntimissleSystem = Total_Antimissile;
            PlayerData.AdditionalGatling = additionlGun;
            PlayerData.reloadTimeUI = 0f;
            // Only the coin balance is written to PlayerPrefs here.
            PlayerPrefs.SetFloat("coins", PlayerData.coins);
        }
    }

    }
