/*
 * Drives an enemy tank. Each frame, Update sets the tank's velocity and facing from its lane
 * direction. Trigger contacts flip that direction, slow the tank or cost it health. FixedUpdate
 * tracks a charge in timers and, once it passes 1, starts a repeating MiniGun invoke that spends
 * the charge shot by shot. At 30 health or less the tank shows smoke, and at zero the Normal model
 * gives way to Break and the object is removed three seconds later.
 */
using System.Collections;
using UnityEngine;

public class TankAI : MonoBehaviour
{
    public Rigidbody bullet;
    public Transform MiniGunPosition;
    public GameObject ParticleFire;
    public GameObject Smoke;
    public GameObject Normal;
    public GameObject Break;

 
    Rigidbody PlayerRigid;
    private bool called = false, stop = false; 
    /// <summary>
    /// Each tankbullet hit costs 32, so two hits end the tank: 60 drops to 28, which shows smoke,
    /// then to -4, which breaks it.
    /// </summary>
    private float timers = 0.5f, health = 60f;
    public bool isMovingRight = true;
    void Start()
    {
        PlayerRigid = GetComponent<Rigidbody>();
    }
    public void MiniganStart()
    {
        InvokeRepeating("MiniGun", 0.1f, 0.2f);
        ParticleFire.SetActive(true);
        // Clearing called here, with the charge not refilling while MiniGun is invoked, keeps
        // FixedUpdate from starting a second repeating invoke for the same burst.
        called = false;
    }
    public void MiniGunEnd()
    {
        ParticleFire.SetActive(false);
       // With no arguments, CancelInvoke stops every pending invoke on this behaviour, including
       // the repeating MiniGun.
       CancelInvoke();
    }
    void MiniGun()
    {
        // The check runs before spawning, so a charge that reaches zero ends the burst without
        // firing.
        if(timers <= 0f)
        {
          
            MiniGunEnd();
            return;
        }
        Rigidbody bulletPiece = Instantiate(bullet, MiniGunPosition.position, Quaternion.identity);
        timers -= 0.1f;
        // Bullets move at 15 along the lane the tank travels: +z when moving right, -x otherwise,
        // the same axes Update uses.
        if (isMovingRight == false)
        {
            bulletPiece.velocity = new Vector3(-15, 0, 0);
        }
        else if (isMovingRight == true)
        {
            bulletPiece.velocity = new Vector3(0, 0, 15);
        }
    }
    void FixedUpdate()
    {
        // Charge refills at 0.2 per second, so it passes 1 about five seconds after running dry.
        // It is clamped to 1 and does not refill during the burst, giving a burst of about ten shots.
        if(timers > 1f && called == false)
        {
            timers = 1f;
            called = true;
        }
        else if (IsInvoking("MiniGun") == false)
        {
            timers += Time.deltaTime / 5f;
        }
        if (called == true)
        {
            Debug.Log("FIRE");
            MiniganStart();
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Once stop is set, lane speed drops from 6 to 3.5. The y velocity stays at -3 in both
        // lanes.
        if (isMovingRight == true)
        {
            if (stop == false)
            {
                PlayerRigid.velocity = new Vector3(0, -3, 6);
            }
            else
            {
                PlayerRigid.velocity = new Vector3(0, -3, 3.5f);
            }
            transform.rotation = Quaternion.Euler(0, -90, 0);
        }
        else
        {
            if (stop == false)
            {
                PlayerRigid.velocity = new Vector3(-6, -3, 0);
            }
            else
            {
                PlayerRigid.velocity = new Vector3(-3.5f, -3, 0);
            }
            transform.rotation = Quaternion.Euler(0, -180, 0);
        }
     
        if (health <= 30)
        {
            Smoke.SetActive(true);
        }
        // Health is never raised again, so this runs every frame until removal and starts a new
        // Destroy coroutine each time. The first one to finish after three seconds removes the
        // object.
        if(health <= 0)
        {
            Normal.SetActive(false);
            Break.SetActive(true);
            StartCoroutine(Destroy());
            
        }
    }
    IEnumerator Destroy()
    {
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }
     void OnTriggerEnter(Collider other)
    {
        // stop is only ever set, never cleared, so a tank stays slowed once it meets a stopEnemy
        // trigger.
        switch (other.tag)
        {
            case "BotRight":
                isMovingRight = true;
                break;
            case "BotLeft":
                isMovingRight = false;
                break;
            case "tankbullet":
                health -= 32;
                break;
            case "stopEnemy":
                stop = true;
                break;
        }
    }
}
