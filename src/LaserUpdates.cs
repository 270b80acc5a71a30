/*
 * Each frame hides the NA object while the player's tank has ID 2 and shows it for every other
 * tank.
 */
using UnityEngine;
using UnityEngine.UI;
public class LaserUpdates : MonoBehaviour
{
    public GameObject NA;
 
    public Image value;
    public Text Price;
    public int lvlActiveation = 2;
    private void Update()
    {
   
      
        switch (PlayerData.tankID)
        {
            case 2:
                NA.SetActive(false);
                break;
            default:
                NA.SetActive(true);
                break;
        }
    }
}
