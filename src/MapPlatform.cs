/*
 * Destroys this map piece once the object named PlayerTank is more than 15 units past it along z.
 */
using UnityEngine;

public class MapPlatform : MonoBehaviour
{
    Transform Player;

    void Start()
    {
        Player = GameObject.Find("PlayerTank").transform;
    }

    void Update()
    {
        if (Player.position.z > transform.position.z + 15)
        {
            Destroy(gameObject);
        }
    }
}
