using UnityEngine;

public class ConvasStartMenu : MonoBehaviour
{
    // Above zero once the natation hint was seen: PlayerPrefs "natation", which UIMenu.HealthShow writes.
    public static int natation = 0;

    void Start()
    {
        natation = PlayerPrefs.GetInt("natation");
    }
}
