using UnityEngine;
using UnityEngine.UI;
public class ReloadUpdate : MonoBehaviour
{
    public Image Upgrade;
    public Image value;
    public Text Price;
    public int lvlActiveation = 1;
  
    public void BuyUpgrade()
    {
        // Every purchase adds 0.2 to the bar, so it fills after five buys. Cost is 35 × ReloadLvl
        // coins, so ReloadLvl 2 costs 70. Steps of 0.1 leave the time a hair above the limit after
        // the last buy, so the limit is compared half a step down.
        if (PlayerData.reloadTime - 0.05f > PlayerData.TotalReload && (PlayerData.coins >= (35f *PlayerData.ReloadLvl)))
        {
            PlayerData.reloadTimeUI += 0.2f;
            PlayerData.reloadTime -= 0.1f;
            PlayerData.coins -= (35f *PlayerData.ReloadLvl);
            
        }
    }
    private void Update()
    {
        value.fillAmount = PlayerData.reloadTimeUI;
        Price.text = (35f * PlayerData.ReloadLvl).ToString("f0");
    }
}
