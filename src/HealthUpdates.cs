using UnityEngine;
using UnityEngine.UI;
public class HealthUpdates : MonoBehaviour
{
    public Image Upgrade;
    public Image value;
    public Text Price;
    public int lvlActiveation = 1;
    float BaseHealth = 100f;
    public void BuyUpgrade()
    {
        // Each upgrade adds 30 health, up to TotalHP, for 25 × HealthLvl coins; at HealthLvl 2 it
        // costs 50.
        if (PlayerData.health < PlayerData.TotalHP && (PlayerData.coins >= (25f *PlayerData.HealthLvl))) {
            PlayerData.health = Mathf.Min(PlayerData.health + 30f, PlayerData.TotalHP);
            PlayerData.coins -= (25f *PlayerData.HealthLvl);
         
        }

    }
    private void Update()
    {
        // Fill is the share of health above the tank's base. Health 160 between 100 and 220 gives
        // 0.5.
        value.fillAmount = (PlayerData.health - BaseHealth)/(PlayerData.TotalHP - BaseHealth);
       
        Price.text = (25f * PlayerData.HealthLvl).ToString("f0");
        switch (PlayerData.tankID)
        {
            case 2:
                // Tank 2's base health (100 for the others) applies from the next frame's fill onward.
                BaseHealth = 200f;
                break;
            default:
                BaseHealth = 100f;
                break;
        }
       
      
    }
}
