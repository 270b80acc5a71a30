/*
 * Missile or shell that explodes on its first trigger contact with anything not excluded by tag.
 * On a hit it hides its mesh, shows the explosion, stops, and is destroyed timer seconds later.
 * Start also schedules destruction after timer seconds, so a shot that hits nothing disappears
 * too.
 */
using UnityEngine;

public class MissileTank : MonoBehaviour
{

    public GameObject Explostion;
    public GameObject BullMesh;
    public float timer = 3;
    public string BulletFromTag = "Player";
    public string Tag = string.Empty;
    private void OnTriggerEnter(Collider collider)
    {
        // Skips the shooter's tag, pickups (coin, ammunition box, gkey), the optional extra Tag
        // and objects with this projectile's own tag.
        if (collider.tag != BulletFromTag && collider.tag != "coin" && collider.tag != "BoxBullets" && collider.tag != "gkey" && collider.tag != Tag  && collider.tag != gameObject.tag)
        {
            BullMesh.SetActive(false);
            Explostion.SetActive(true);
            GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            Destroy(gameObject, timer);

        }
    
    }

    private void Start()
    {
        Destroy(gameObject, timer);
    }

}
