using UnityEngine;

public class ConvasStartMenu : MonoBehaviour
{
    // How many times the natation hint was seen; UIMenu.HealthShow writes it.
    public static int natation = 0;

    void Start()
    {
        natation = PlayerPrefs.GetInt("natation");
    }
}
