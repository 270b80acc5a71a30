/*
 * Holds tank stats, upgrade levels, coins and the best score in static fields that the rest of the
 * game reads and changes directly, and persists them in PlayerPrefs. Start loads everything if the
 * "DataSaves" key exists and otherwise writes the current defaults, so it must run before other
 * code relies on saved values. Coins and scores live under their own float keys, while the other
 * stats travel together as SaveData JSON that DataSaves rewrites.
 */
using UnityEngine;

public class PlayerData : MonoBehaviour
{
    public static int tankID = 1;
    /// <summary>
    /// Maximum health for a run; PlayerGame starts each run at this value and uses it as the
    /// denominator of the health bar.
    /// </summary>
    public static float health = 100;
    /// <summary>
    /// Missile capacity; PlayerGame starts each run with this many and refills to it when the tank
    /// picks up an ammunition box.
    /// </summary>
    public static float countmissile = 8;
    /// <summary>
    /// Seconds the missile reload bar in PlayerGame takes to go from empty to full.
    /// </summary>
    public static float reloadTime = 3;
    /// <summary>
    /// Share of the minigun heat bar added per shot in PlayerGame; firing stops once the bar
    /// reaches 0.95.
    /// </summary>
    public static float OverHeating = 0.1f;
    public static float TankArmor = 0f;
    public static float laser = 5;
    public static float AdditionalGatling = 0f;
    public static float AntimissleSystem = 5f;

    public static float minigunDamage = 30;

    // Максимальные значения
    public static float TotalHP = 250f;
    public static float TotalReload = 2.5f;
    public static float TotalMissile = 13f;
    public static float TotalOverHeating = 0.075f;
    public static float Totallaser = 3;
    public static float TotalTankArmor = 0f;
    public static float TotalAntimissleSystem = 5f;

    /// <summary>
    /// On every launch after the first, this is overwritten from the "coins" key in Start.
    /// </summary>
    public static float coins = 999999;
    public static float scores;
    
    public static float HealthLvl = 1;
    public static float ReloadLvl = 1;
    public static float AmmunitionLvl = 1;
    public static float OverheatingLvl = 1;

    public static float reloadTimeUI = 0;
    public static float overheatingUI = 0;
    
    public static int FirstStart = 0; 
    
    /// <summary>
    /// Single shared save object; Start and DataSaves copy the static fields into it just before
    /// serializing, so it mirrors them only at those moments.
    /// </summary>
    public static SaveData sv = new SaveData();
    
    private void Start() {
        // The presence of "DataSaves" marks a player who has launched before; first launch writes
        // "coins" and "scores" at the same time, so they are read here alongside it.
        if(PlayerPrefs.HasKey("DataSaves"))
        {
            coins = PlayerPrefs.GetFloat("coins");
            scores = PlayerPrefs.GetFloat("scores");
            // FromJson builds a new object that replaces the shared sv; fields missing from the
            // stored JSON come back as zero.
            sv = JsonUtility.FromJson<SaveData>(PlayerPrefs.GetString("DataSaves"));
            tankID = sv.tankID;
            health = sv.health;
            countmissile = sv.missile;
            reloadTime = sv.reload;
            OverHeating = sv.overheating;
            TankArmor = sv.TankArmor;
            AntimissleSystem = sv.AntiMS;
            laser = sv.laser;
            AdditionalGatling = sv.addGun;
            
            reloadTimeUI = sv.reloadTimeUI;
            overheatingUI = sv.overheatingUI;
            
            HealthLvl = sv.HealthLvl;
            ReloadLvl = sv.ReloadLvl;
            AmmunitionLvl = sv.AmmunitionLvl;
            OverheatingLvl = sv.OverheatingLvl;
         }
         else
         {
            // First launch: copy the defaults into sv and write all three keys, so the next launch
            // takes the load branch.
            sv.tankID = tankID;
            sv.health = health;
            sv.missile = countmissile;
            sv.reload = reloadTime;
            sv.overheating = OverHeating;
            sv.TankArmor = TankArmor;
            sv.AntiMS = AntimissleSystem;
            sv.laser = laser;
            sv.addGun = AdditionalGatling;

            sv.reloadTimeUI = reloadTimeUI;
            sv.overheatingUI = overheatingUI;
            
            sv.HealthLvl = HealthLvl;
            sv.ReloadLvl = ReloadLvl;
            sv.AmmunitionLvl = AmmunitionLvl;
            sv.OverheatingLvl = OverheatingLvl;
            
            PlayerPrefs.SetFloat("coins", coins);
            PlayerPrefs.SetFloat("scores", scores);
            PlayerPrefs.SetString("DataSaves",JsonUtility.ToJson(sv));
        }
    }

    /// <summary>
    /// Rewrites only the JSON; coins and scores are saved under their own keys by the code that
    /// changes them.
    /// </summary>
    public void DataSaves() 
    {
        sv.tankID = tankID;
        sv.health = health;
        sv.missile = countmissile;
        sv.reload = reloadTime;
        sv.overheating = OverHeating;
        sv.TankArmor = TankArmor;
        sv.AntiMS = AntimissleSystem;
        sv.laser = laser;
        sv.addGun = AdditionalGatling;

        sv.reloadTimeUI = reloadTimeUI;
        sv.overheatingUI = overheatingUI;
        

        sv.HealthLvl = HealthLvl;
        sv.ReloadLvl = ReloadLvl;
        sv.AmmunitionLvl = AmmunitionLvl;
        sv.OverheatingLvl = OverheatingLvl;
        
        PlayerPrefs.SetString("DataSaves",JsonUtility.ToJson(sv));
    }
    
}


/// <summary>
/// JsonUtility maps fields by name, so renaming a field here makes its saved value load as zero.
/// </summary>
[System.Serializable]
public class SaveData {
    public int tankID;
    public float health;
    public float missile;
    public float reload;
    public float overheating;
    public float TankArmor;
    public float AntiMS;
    public float laser;
    public float addGun;
    
    // Максимальные значения
    public float TotalHP;
    public float TotalReload;
    public float TotalMissile;
    public float TotalOverHeating;
    public float Totallaser;
    public float TotalTankArmor;
    public float TotalAntimissleSystem;

    public float reloadTimeUI;
    public float overheatingUI;
    
    public float HealthLvl;
    public float ReloadLvl;
    public float AmmunitionLvl;
    public float OverheatingLvl;
}
