/*
 * Drives the player's tank during a run. It moves automatically along +z or −x, builds up a score,
 * fires missiles and a minigun, and reacts by trigger tag to pickups and hazards. Start copies
 * health and missile count from PlayerData into per-run values, Update redraws the HUD, sets
 * velocity and refills the reload bar, and Dead stops movement and scoring. Two UI image fill
 * amounts hold state: ReloarSldier must be full to fire a missile, and ReloadMinigunTank is the
 * minigun heat that shots raise and FixedUpdate cools.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerGame : MonoBehaviour
{
    public Rigidbody missile; // Ракета
    public Rigidbody bullet; // Миниган

    public Transform MissilePosition; // Откуда будет вылетать ракета
    public Transform MiniGunPosition; // Откуда будет вылетать пуля

    public Animator MinigunFireAnimation; // Анимация вспышки миниган

    Rigidbody PlayerRigid;
    private bool isMovingRight = true;
    /// <summary>
    /// Static so PlayPause.Exit can read it; Start resets it to 0 for each run.
    /// </summary>
    public static float ScoreInGame = 0;
    Text Scoretext;
    Text CoinTextC;
    Text CountMissileText;

    public Slider Health;
    public Image ReloarSldier;
    public Image ReloadMinigunTank;
    /// <summary>
    /// Current health for this run, shown as a fraction of PlayerData.health; at 0 or less, Update
    /// calls Dead.
    /// </summary>
    public static float healthGame;
    float countmissile;
    float coinInRound = 0;

    public GameObject DeadWindow;
    public Text textScoreDead;
    public Text CoinsTextDead;
    public GameObject BoxForBotRight;
    public GameObject BoxForBotLeft;

    public GameObject EnemyTankAI;
    public Transform EnemyPoint;
    GameObject EnemyAIClone;

    /// <summary>
    /// Either 1 or 0, and multiplies score gain and forward speed; Dead sets it to 0, which freezes
    /// both.
    /// </summary>
    int stopScore = 1;
    int playerLvl = 1;
    [Header("Audio")]
    public AudioClip CoinsAudio;
    public AudioClip gkeyAudio;
    public AudioClip Tankshot;
    public AudioClip Destruction;

    Animator HealthAdd;
    Animator AmunitionAdd;
    Animator Cameras;
    Animator Yummy;
    Animator YummyLife;

    bool attackMiniGun;
    public bool EnemyTank;
    /// <summary>
    /// Calls MiniGun every 0.2 seconds after a 0.1 second delay, until MiniGunEnd runs or
    /// overheating stops it.
    /// </summary>
    public void MiniganStart()
    {
        attackMiniGun = true;
        InvokeRepeating("MiniGun", 0.1f, 0.2f);
        MinigunFireAnimation.SetBool("fire", true);
    }
    public void MiniGunEnd()
    {
        attackMiniGun = false;
        MinigunFireAnimation.SetBool("fire", false);
        // CancelInvoke without a name cancels every pending Invoke on this component, here the
        // repeating MiniGun call.
        CancelInvoke();
    }

    void Start()
    {
        // Resets the time scale in case the previous scene was left paused.
        Time.timeScale = 1f;
        ScoreInGame = 0;
        coinInRound = 0;
        PlayerRigid = GetComponent<Rigidbody>();
        // These lookups find objects by name or hierarchy path, so the scene must contain them
        // under exactly these names.
        Scoretext = GameObject.Find("ScoreText").GetComponent<Text>();
        CoinTextC = GameObject.Find("CoinTextC").GetComponent<Text>();
        CountMissileText = GameObject.Find("attackBtn/CountMissile/Text").GetComponent<Text>();
        HealthAdd = GameObject.Find("HealthAdd").GetComponent<Animator>();
        Cameras = GameObject.Find("Main Camera").GetComponent<Animator>();
        AmunitionAdd = GameObject.Find("AmunitionAdd").GetComponent<Animator>();
        healthGame = PlayerData.health;
        countmissile = PlayerData.countmissile;
        Yummy = GameObject.Find("Yummy/missile").GetComponent<Animator>();
        YummyLife = GameObject.Find("Yummy/life").GetComponent<Animator>();
    }

    private void FixedUpdate()
    {
        if(ReloadMinigunTank.fillAmount > 0)
        {
             // Runs per physics step, where Time.deltaTime is the fixed step, so a full heat bar
             // cools to zero in about 10 seconds; with a 0.02 s step each call removes 0.002.
             ReloadMinigunTank.fillAmount = ReloadMinigunTank.fillAmount - Time.deltaTime/10;
        }
        else
        {
            ReloadMinigunTank.fillAmount = 0;
        }
    }

    void Update()
    {
        // At stopScore 1 the score grows by 10 per second; for example, 2.5 seconds add 25.
        ScoreInGame += Time.deltaTime * stopScore * 10;
        Scoretext.text = "" + ScoreInGame.ToString("f0");
        textScoreDead.text = "" + ScoreInGame.ToString("f0");
        CoinsTextDead.text = "" + coinInRound;
        CoinTextC.text = "" + coinInRound;
        CountMissileText.text = "" + countmissile;
        // Fraction of the starting health; for example, 50 of 100 gives 0.5.
        Health.value = healthGame / PlayerData.health;
       
        PlayerRigid.velocity = new Vector3(0, -1f, 3 * stopScore);

        if (isMovingRight) 
        {
            // Velocity is set every frame, so it overrides any speed left by collisions; the y of
            // −3 keeps the tank pressed down, and after death only that downward part remains.
            PlayerRigid.velocity = new Vector3(0, -3, 4.7f * stopScore);
        }   
        else
        {
            PlayerRigid.velocity = new Vector3(-4.7f * stopScore, -3, 0);
        }
       

        if (ReloarSldier.fillAmount < 1)
        {
            // Refills over PlayerData.reloadTime seconds; with 3 seconds, each frame adds
            // deltaTime/3.
            ReloarSldier.fillAmount += Time.deltaTime/ PlayerData.reloadTime;
        }
        if (healthGame <= 0)
        {
            Dead();
        }
    }

    public void changeDirection()
    {
        // Each direction change spawns BoxForBotLeft or BoxForBotRight at the current position and
        // moves the static camera offset in CameraScript.
        isMovingRight = !isMovingRight;
        if (!isMovingRight)
        {
            CameraScript.offset = new Vector3(1,3,-2);
            transform.rotation = Quaternion.Euler(0,0,0);
             Instantiate(BoxForBotLeft, transform.position,Quaternion.identity);
        }
        else
        {
             CameraScript.offset = new Vector3(3, 3, 0);
            transform.rotation = Quaternion.Euler(0,90,0);
            Instantiate(BoxForBotRight, transform.position,Quaternion.identity);
        }
    }
    public void Attack()
    {
        // A missile needs ammunition left and a full reload bar, and each shot empties the bar
        // again.
        if (countmissile <= 0)
        {
            return;

        }
        if (ReloarSldier.fillAmount < 1)
        {
            return;

        }

        ReloarSldier.fillAmount = 0;
        GetComponent<AudioSource>().clip = Tankshot;
        GetComponent<AudioSource>().Play();
        Rigidbody missilePiece = Instantiate(missile, MissilePosition.position, Quaternion.identity);

        countmissile--;
        
        // The EnemyTank flag reverses the launch: enemy shots fly at speed 3 toward +x or −z,
        // while the player's fly at 10 toward −x or +z.
        if (EnemyTank == false)
        {
            if (!isMovingRight)
            {
                missilePiece.velocity = new Vector3(-10, 2.2f, 0);
            }
            else
            {
                missilePiece.velocity = new Vector3(0, 2.2f, 10);
            }
        }
        else
        {
            if (!isMovingRight)
            {
                missilePiece.velocity = new Vector3(3, 2f, 0);
            }
            else
            {
                missilePiece.velocity = new Vector3(0, 2f, -3);
            }
        }
       
    }

    void MiniGun()
    {
        // The heat check comes before firing: with OverHeating 0.1 and no cooling, nine shots from
        // cold reach 0.9, the tenth reaches 1.0, and the next call stops the gun.
        if (ReloadMinigunTank.fillAmount >= 0.95)
        {
            MiniGunEnd();
            return;
        }
        Rigidbody bulletPiece = Instantiate(bullet, MiniGunPosition.position, Quaternion.identity);
        ReloadMinigunTank.fillAmount += PlayerData.OverHeating;

        if (!isMovingRight)
        {
            bulletPiece.velocity = new Vector3(-15, 0, 0);
        }
        else
        {
            bulletPiece.velocity = new Vector3(0, 0, 15);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Tags not listed here are ignored.
        switch(other.tag)
        {
            case "BoxBullets":
                // Refills to full capacity rather than adding a fixed amount.
                countmissile = PlayerData.countmissile;
                AmunitionAdd.SetTrigger("add");
                Yummy.SetTrigger("missile");
                Destroy(other.gameObject);
                break;
            case "Water":
                Dead();
                break;
            case "coin":
                // Adds to both the saved total and this run's count, and saves coins straight
                // away.
                PlayerData.coins += 1;
                coinInRound += 1;
                PlayerPrefs.SetFloat("coins", PlayerData.coins);
                GetComponent<AudioSource>().clip = CoinsAudio;
                GetComponent<AudioSource>().Play();

                Destroy(other.gameObject);
                break;
                // Особый бонус ( Полное восстановление жизни )
            case "gkey":
                healthGame = PlayerData.health;
                HealthAdd.SetTrigger("add");
                YummyLife.SetTrigger("life");
                GetComponent<AudioSource>().clip = gkeyAudio;
                GetComponent<AudioSource>().Play();
                Destroy(other.gameObject);
                break;
            case "obstracle":
                Cameras.ResetTrigger("damage");
                Cameras.SetTrigger("damage");
                GetComponent<AudioSource>().clip = Destruction;
                GetComponent<AudioSource>().Play();
                break;
            case "EnemyMini":
                healthGame -= 2;
                break;
            case "leftEl":
                // Hitting a "leftEl" edge pushes the tank 0.4 units back, turns it to the other
                // heading, flips isMovingRight and costs 20 health; unlike changeDirection, it
                // spawns no marker box.
                if(isMovingRight == false)
                {
                    transform.position = new Vector3(transform.position.x + 0.4f, transform.position.y, transform.position.z);
                    transform.rotation = Quaternion.Euler(0, 90, 0);
                }
                else
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.4f);

                    transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                Cameras.ResetTrigger("damage");
                Cameras.SetTrigger("damage");
                isMovingRight = !isMovingRight;
                healthGame -= 20;
                break;
            }
    }

    void Dead()
    {
        // Update keeps calling this every frame while health stays at or below 0.
        stopScore = 0;
        healthGame = 0;
        // Coins are written here only along with a new best score; coin pickups already saved them
        // as they were collected.
        if (ScoreInGame > PlayerData.scores)
        {
            PlayerData.scores = ScoreInGame;
            PlayerPrefs.SetFloat("scores", PlayerData.scores);
            PlayerPrefs.SetFloat("coins", PlayerData.coins);
        }

        DeadWindow.SetActive(true);
    }

    
}
