/*
 * Each frame follows the PlayerTank object's x and z, holding its height at -1.3.
 */
using UnityEngine;
public class Waters : MonoBehaviour
{
    Transform Player;

    void Start()
    {
        Player = GameObject.Find("PlayerTank").transform;
    }
    void Update()
    {
        transform.position = new Vector3(Player.position.x, -1.3f, Player.position.z);
    }
}
