/*
 * Each frame copies overheatingUI into the bar and shows the price of 50 × OverheatingLvl coins.
 */
using UnityEngine;
using UnityEngine.UI;
public class OverheatingUpdates : MonoBehaviour
{
    public Image value;
    public Text Price;

    private void Update()
    {
        value.fillAmount = PlayerData.overheatingUI;
        Price.text = (50f * PlayerData.OverheatingLvl).ToString("f0");
    }
}
