/*
 * Opens and closes the shop, using the Shop animator's triggers when one is assigned and toggling
 * HealthWindowAnim otherwise.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIMenu : MonoBehaviour
{
    public GameObject HealthWindowAnim;
    public Animator Shop;
    public Animator Natation;
    public bool natation = false;



    public void HealthShow()
    {
        if (Shop != null)
        {
            Shop.SetTrigger("show");
        }
        else
        {
            HealthWindowAnim.SetActive(true);
        }
        // If natation is set and ConvasStartMenu.natation is at most zero, opening hides the
        // Natation hint and stores 1 under "natation".
        if(natation == true)
        {
            if(ConvasStartMenu.natation <= 0)
            {
                Natation.SetTrigger("hide");
                PlayerPrefs.SetInt("natation", 1);
            }
           
        }
    }
    public void Close()
    {
        if (Shop != null)
        {
            Shop.SetTrigger("hide");

        }
        else
        {
            HealthWindowAnim.SetActive(false);
        }
    }
}
