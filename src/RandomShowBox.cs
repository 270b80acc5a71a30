/*
 * Keeps this object with probability ShowChance when it starts and destroys it otherwise; 0.3
 * keeps about 30%.
 */
using UnityEngine;

public class RandomShowBox : MonoBehaviour
{
    public float ShowChance = 0.3f;

    void Start()
    {
        float random = Random.Range(0f, 1f);
        if (random > ShowChance)
        {
            Destroy(gameObject);
        }
    }

}
