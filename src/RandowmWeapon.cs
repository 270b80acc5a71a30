/*
 * Runs a short random-weapon roulette each time it is enabled. RandomChange shows a random entry
 * of Weapons every 0.05 seconds, while Weapon, after 3 seconds, ends the roulette and leaves only
 * its own pick visible. Weapons needs at least one entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandowmWeapon : MonoBehaviour
{
    public GameObject[] Weapons;
    bool RandomWeapon = true;

    private void OnEnable()
    {
        StartCoroutine(RandomChange());
        StartCoroutine(Weapon());
    }
    IEnumerator RandomChange()
    {
        while(RandomWeapon == true)
        {
            yield return new WaitForSeconds(0.05f);
            int randomint = Random.Range(0, Weapons.Length);
            // Each pass hides one entry and re-shows the chosen one, so only the chosen entry ends
            // up active.
            foreach (GameObject go in Weapons)
            {
                go.SetActive(false);
                Weapons[randomint].SetActive(true);
            }
        }
    }

    IEnumerator Weapon()
    {
        // The final weapon is picked before the wait, independent of what the roulette happens to
        // show.
        int RandomWeap = Random.Range(0, Weapons.Length);
        yield return new WaitForSeconds(3);
        RandomWeapon = false;
        foreach (GameObject go in Weapons)
        {
            go.SetActive(false);
        }
        Weapons[RandomWeap].SetActive(true);
    }
}
