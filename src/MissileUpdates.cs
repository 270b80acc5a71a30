/*
 * Each frame fills the bar with the missile count above the tank's base and shows the price of 30
 * × AmmunitionLvl coins.
 */
using UnityEngine;
using UnityEngine.UI;
public class MissileUpdates : MonoBehaviour
{
    public Image Upgrade;
    public Image value;
    public Text Price;
    public int lvlActiveation = 1;
    int BaseMissile = 8;

    private void Update()
    {
        // With base 8, 9 missiles out of a total of 10 give a fill of 0.5.
        value.fillAmount = (PlayerData.countmissile - BaseMissile) / (PlayerData.TotalMissile - BaseMissile);
        Price.text = (30f * PlayerData.AmmunitionLvl).ToString("f0");
        // The base is set after the bar is filled, so a change of tank shows on the next frame.
        switch (PlayerData.tankID)
        {
            case 2:
                BaseMissile = 10;
                break;
            default:
                BaseMissile = 8;
                break;
        }
      
    }
}
