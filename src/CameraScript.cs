using UnityEngine;

public class CameraScript : MonoBehaviour
{
    // The tank starts along +Z; PlayerGame.changeDirection switches this between lanes.
    public static Vector3 offset = new Vector3(3, 3, 0);
    Transform Player;

    void Start()
    {
        Player = GameObject.Find("PlayerTank").transform;
    }

    void Update()
    {
        transform.position = Player.position + offset;
    }
}
