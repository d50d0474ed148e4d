/*
 * Runs the player in a shooter scene. Each frame it reads the equipped slot and the ammo counts
 * from the EquipLoader on "HUDCanvas", and picks fire and reload intervals for the weapon stored
 * in that slot. It starts a timed reload when the equipped ammo reaches zero, and fires toward the
 * mouse when the cooldowns allow. Awake must run first: it caches the sliders, the barricade, the
 * animator, the upgrade levels and the slot contents. TakeDamage drains the barricade before the
 * player's health and calls Death once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerController : MonoBehaviour
{
    public float bulletSpeed;
    /// <summary>
    /// Fire instantiates every bullet at this position.
    /// </summary>
    public Transform ShotSpawm;
    /// <summary>
    /// Update turns this transform toward the cursor before each shot, and Fire copies its rotation
    /// onto the bullet.
    /// </summary>
    public Transform Player;
    public GameObject bullet;
    /// <summary>
    /// Awake replaces any Inspector value with the object tagged "Wall". TakeDamage destroys it
    /// once barricade health has run out.
    /// </summary>
    public GameObject Barricade;
    /// <summary>
    /// Update reassigns this every frame from the equipped slot, so an Inspector value only lasts
    /// until a known slot or weapon matches.
    /// </summary>
    public float fireRate;
    public float reloadRate;
    /// <summary>
    /// Awake overwrites this with the health slider's value at load, so the slider's starting value
    /// is the player's maximum health.
    /// </summary>
    public float startingHealth;
    public float currentHealth;
    public Slider healthSlider;
    /// <summary>
    /// Awake overwrites this with the barricade slider's value at load, the same way as
    /// startingHealth.
    /// </summary>
    public float barricadeHealth;
    public float barcurHealth;
    public Slider barricadeSlider;
    public AudioClip GlockSound;
    public AudioClip RevolverSound;
    public AudioClip SMGSound;
    public AudioClip ShotgunSound;
    public AudioClip FamasSound;
    public AudioClip AKSound;
    public AudioClip SniperSound;
    public AudioClip NegevSound;
    public AudioClip PistolReload;
    public AudioClip RevolverReload;
    public AudioClip SMGReload;
    public AudioClip ShotgunReload;
    public AudioClip FamasReload;
    public AudioClip AKReload;
    public AudioClip SniperReload;
    public AudioClip NegevReload;
    
    
    
   

    /// <summary>
    /// Holds the equipped slot name ("Slot1", "Slot2" or "Slot3"), copied every frame from
    /// EquipLoader.equiped and compared in Update and Fire.
    /// </summary>
    string checkeq;
    RaycastHit hit;
    /// <summary>
    /// Earliest Time.time at which the next shot may fire.
    /// </summary>
    private float nextFire;
    /// <summary>
    /// Time.time at which the current reload ends. Firing is blocked until then.
    /// </summary>
    private float reloadWait;
    private Animator animator;
    /// <summary>
    /// Stays true until the barricade object is destroyed, so Destroy is called only once.
    /// </summary>
    private bool barricade = true;
    /// <summary>
    /// True while a reload is running. It stops the timer, animation and sound from restarting on
    /// every frame the ammo stays at zero. It also marks that ReloadAmmo still has to be called
    /// when the timer expires.
    /// </summary>
    private bool reload_state;
    
    /// <summary>
    /// Weapon ids ("weapon2" to "weapon8") that Update and Fire map to timings, sounds and
    /// animation triggers.
    /// </summary>
    private string Slot1;
    private string Slot2;
    private string Slot3;
    /// <summary>
    /// Upgrade levels. Each level cuts incoming damage by 10%, and PlayerPrefs.GetInt gives 0 for a
    /// missing key, which means full damage.
    /// </summary>
    private int HealthLevel;
    private int BarricadeLevel;
    /// <summary>
    /// Ammo of the currently equipped slot, picked from Ammo1 to Ammo3 in Update.
    /// </summary>
    private int Ammo1, Ammo2, Ammo3, AmmoF;
   

    private bool isDead;
    private Vector3 mousePosition;
    private Vector3 direction;
    private float distanceFromObject;


    private void Awake()
    {
        Barricade = GameObject.FindGameObjectWithTag("Wall");

        animator = GetComponent<Animator>();

        // The scene must contain objects named HealthSlider and BarricadeSlider that carry Slider
        // components, or Awake throws.
        healthSlider = GameObject.Find("HealthSlider").GetComponent<Slider>();
        barricadeSlider = GameObject.Find("BarricadeSlider").GetComponent<Slider>();

        startingHealth = healthSlider.value;
        barricadeHealth = barricadeSlider.value;

        currentHealth = startingHealth;
        barcurHealth = barricadeHealth;

        // Levels and slots are read only once, so PlayerPrefs changes made later in the scene are
        // not seen.
        HealthLevel = PlayerPrefs.GetInt("HealthLevel");
        BarricadeLevel = PlayerPrefs.GetInt("BarricadeLevel");

        Slot1 = PlayerPrefs.GetString("Slot1");
        Slot2 = PlayerPrefs.GetString("Slot2");
        Slot3 = PlayerPrefs.GetString("Slot3");
       
    }

    void Update()
    {
        // The EquipLoader on HUDCanvas owns the equipped slot and the ammo counters. It is looked
        // up again on every call, and this class only mirrors its values.
        checkeq = GameObject.Find("HUDCanvas").GetComponent<EquipLoader>().equiped;

        Ammo1 = GameObject.Find("HUDCanvas").GetComponent<EquipLoader>().Ammo1;

        Ammo2 = GameObject.Find("HUDCanvas").GetComponent<EquipLoader>().Ammo2;

        Ammo3 = GameObject.Find("HUDCanvas").GetComponent<EquipLoader>().Ammo3;

        // Slot1 always gets fixed timings (0.5 s between shots, 1 s reload) whatever the Slot1
        // string holds.
        if (checkeq == "Slot1")
        {
            fireRate = 0.5f;
            AmmoF = Ammo1;
            reloadRate = 1.0f;
        }

        else if (checkeq == "Slot2")
        {
            // Slot2 and Slot3 share one table keyed by the stored weapon id. An unknown id leaves
            // last frame's fireRate and reloadRate in place.
            AmmoF = Ammo2;
            if (Slot2 == "weapon2")
            {
                fireRate = 0.8f;
                reloadRate = 1.5f;
            }

            else if (Slot2 == "weapon3")
            {
                fireRate = 0.2f;
                reloadRate = 1.5f;
            }
            else if (Slot2 == "weapon4")
            {
                fireRate = 1.5f;
                reloadRate = 2.5f;
            }
            else if (Slot2 == "weapon5")
            {
                fireRate = 0.3f;
                reloadRate = 2.2f;
            }
            else if (Slot2 == "weapon6")
            {
                fireRate = 0.3f;
                reloadRate = 2.4f;
            }
            else if (Slot2 == "weapon7")
            {
                fireRate = 1.0f;
                reloadRate = 2.8f;
            }
            else if (Slot2 == "weapon8")
            {
                fireRate = 0.25f;
                reloadRate = 3.5f;
            }
        }
        else if (checkeq == "Slot3")
        {
            AmmoF = Ammo3;
            if (Slot3 == "weapon2")
            {
                fireRate = 0.8f;
                reloadRate = 1.5f;
            }
            
            else if (Slot3 == "weapon3")
            {
                fireRate = 0.2f;
                reloadRate = 1.5f;
            }
            
            else if (Slot3 == "weapon4")
            {
                fireRate = 1.5f;
                reloadRate = 2.5f;
            }
            else if (Slot3 == "weapon5")
            {
                fireRate = 0.3f;
                reloadRate = 2.2f;
            }
            else if (Slot3 == "weapon6")
            {
                fireRate = 0.3f;
                reloadRate = 2.4f;
            }
            else if (Slot3 == "weapon7")
            {
                fireRate = 1.0f;
                reloadRate = 2.8f;
            }
            else if (Slot3 == "weapon8")
            {
                fireRate = 0.25f;
                reloadRate = 3.5f;
            }
        }


        // Example: reloadRate 2.5 at Time.time 10 sets reloadWait to 12.5. Firing stays blocked
        // until then, and ReloadAmmo runs on the first frame after 12.5.
        if (AmmoF == 0)
        {
            if (reload_state == false)
            {
                reloadWait = Time.time + reloadRate;
                reload_state = true;
                if (checkeq == "Slot1")
                {
                    animator.SetTrigger("PistolReload");
                    AudioSource.PlayClipAtPoint(PistolReload, Camera.main.transform.position);
                }

                else if (checkeq == "Slot2")
                {
                    // Revolver and SMG use the PistolReload trigger, weapon4 to weapon7 use
                    // RifleReload, and weapon8 uses NegevReload, each with its own clip.
                    if (Slot2 == "weapon2")
                    {
                        animator.SetTrigger("PistolReload");
                        AudioSource.PlayClipAtPoint(RevolverReload, Camera.main.transform.position);
                    }
                    else if (Slot2 == "weapon3")
                    {
                        animator.SetTrigger("PistolReload");
                        AudioSource.PlayClipAtPoint(SMGReload, Camera.main.transform.position);
                    }
                    else if (Slot2 == "weapon4")
                    {
                        animator.SetTrigger("RifleReload");
                        AudioSource.PlayClipAtPoint(ShotgunReload, Camera.main.transform.position);
                    }
                    else if (Slot2 == "weapon5")
                    {
                        animator.SetTrigger("RifleReload");
                        AudioSource.PlayClipAtPoint(FamasReload, Camera.main.transform.position);
                    }
                    else if (Slot2 == "weapon6")
                    {
                        animator.SetTrigger("RifleReload");
                        AudioSource.PlayClipAtPoint(AKReload, Camera.main.transform.position);
                    }
                    else if (Slot2 == "weapon7")
                    {
                        animator.SetTrigger("RifleReload");
                        AudioSource.PlayClipAtPoint(SniperReload, Camera.main.transform.position);
                    }
                    else if (Slot2 == "weapon8")
                    {
                        animator.SetTrigger("NegevReload");
                        AudioSource.PlayClipAtPoint(NegevReload, Camera.main.transform.position);
                    }
                }
                else if (checkeq == "Slot3")
                {
                    if (Slot3 == "weapon2")
                    {
                        animator.SetTrigger("PistolReload");
                        AudioSource.PlayClipAtPoint(RevolverReload, Camera.main.transform.position);
                    }
                    else if (Slot3 == "weapon3")
                    {
                        animator.SetTrigger("PistolReload");
                        AudioSource.PlayClipAtPoint(SMGReload, Camera.main.transform.position);
                    }
                    else if (Slot3 == "weapon4")
                    {
                        animator.SetTrigger("RifleReload");
                        AudioSource.PlayClipAtPoint(ShotgunReload, Camera.main.transform.position);
                    }
                    else if (Slot3 == "weapon5")
                    {
                        animator.SetTrigger("RifleReload");
                        AudioSource.PlayClipAtPoint(FamasReload, Camera.main.transform.position);
                    }
                    else if (Slot3 == "weapon6")
                    {
                        animator.SetTrigger("RifleReload");
                        AudioSource.PlayClipAtPoint(AKReload, Camera.main.transform.position);
                    }
                    else if (Slot3 == "weapon7")
                    {
                        animator.SetTrigger("RifleReload");
                        AudioSource.PlayClipAtPoint(SniperReload, Camera.main.transform.position);
                    }
                    else if (Slot3 == "weapon8")
                    {
                        animator.SetTrigger("NegevReload");
                        AudioSource.PlayClipAtPoint(NegevReload, Camera.main.transform.position);
                    }
                }
            }
        }

        // This block sits before the UI check, so a reload still finishes while the pointer is
        // over the HUD. The reload_state guard makes ReloadAmmo run once per reload.
        if (Time.time > reloadWait)
        {
            if (reload_state)
            {
                reload_state = false;
                GameObject.Find("HUDCanvas").GetComponent<EquipLoader>().ReloadAmmo();
            }            
        }


        // Stops clicks on HUD elements from also firing a shot. Everything from here down is
        // skipped for that frame.
        if (EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }
        

        // A Time.timeScale of 0 blocks shooting, as during a pause. Both the shot cooldown and the
        // reload timer must have passed.
        if (Input.GetButton("Fire1") && Time.time > nextFire && Time.time > reloadWait && Time.timeScale != 0)
        {
            if (AmmoF > 0)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                // If the mouse ray hits nothing, no shot is fired. A hit on the object named
                // "ShootBoundary" cancels the shot.
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.transform.name == "ShootBoundary")
                    {
                        return;
                    }
                    // The aim angle runs from the player's screen position to the mouse. With the
                    // cursor straight above the player, offset is (0, y), Atan2 gives 90°, and
                    // minus 90 gives 0 rotation about Z. That leaves the player's up axis, which
                    // Fire uses for bullet force, pointing at the cursor.
                    Vector3 screenPoint = Camera.main.WorldToScreenPoint(Player.position);
                    Vector3 offset = Input.mousePosition - screenPoint;
                    float Angle = Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg;
                    Player.rotation = Quaternion.AngleAxis(Angle - 90f, Vector3.forward);
                    // Example: fireRate 0.2 at Time.time 5.0 allows the next shot only after 5.2.
                    nextFire = Time.time + fireRate;

                    Fire();
                    // The new count reaches AmmoF on the next Update, when the ammo values are
                    // copied again from EquipLoader.
                    GameObject.Find("HUDCanvas").GetComponent<EquipLoader>().UpdateAmmo();

                }

            }
        }
    }

    /// <summary>
    /// While barricade health is above zero, the whole hit goes to the barricade and nothing
    /// carries over to the player. Example: 10 barricade health and a 35-point hit leave the
    /// barricade at -25 and the player untouched. The next hit goes to the player.
    /// </summary>
    public void TakeDamage(float amount)
    {
        if (barcurHealth > 0)
        {
            amount = amount - (amount * (BarricadeLevel * 0.1f)); //Logic: (Damage) - (Damage * Upgrade Level * 10%)
            barcurHealth -= amount;                             // e.g for 50 dmg & 3rd level armor:
            barricadeSlider.value = barcurHealth;               //   50 - (50 * 0.3) = 35
        }                                                       // for less armor (2nd level):
                                                                //   50 - (50 * 0.2) = 40
                                                                // less damage for more armor level
        else
        {
            if (barricade == true)
            {
                UnityEngine.Object.Destroy(Barricade);
                barricade = false;
            }
            amount = amount - (amount*(HealthLevel * 0.1f)); //Logic: (Damage) - (Damage * Upgrade Level * 10%)
            currentHealth -= amount;                       // e.g for 50 dmg:
            healthSlider.value = currentHealth;            //   50 - (50 * 0.1) = 45 for less armor ups
                                                           // and  50 - (50 * 0.3) = 35 for more
        }
        // This check runs after either branch. isDead keeps Death from running again as later hits
        // push health further below zero.
        if (currentHealth <= 0 && !isDead)
        {
            Death();
        }
    }

    /// <summary>
    /// Needs an object tagged "GameController" that carries a GameController component. isDead is
    /// set before Defeat is called.
    /// </summary>
    void Death()
    {
        isDead = true;
        GameObject GameManager = GameObject.FindGameObjectWithTag("GameController");
        GameManager.GetComponent<GameController>().Defeat();
    }

    void Fire()
    {
        // The bullet prefab must carry a Rigidbody, which the AddForce call below needs.
        GameObject bulletInstance = (GameObject)Instantiate(bullet, ShotSpawm.position, Player.rotation);
        Vector3 targetRot = Player.eulerAngles;
        
        bulletInstance.transform.eulerAngles = targetRot;

        // The bullet's up axis matches the player's facing, which Update aimed at the cursor.
        // Example: bulletSpeed 20 gives an impulse of 30.
        Vector3 forceDirection = bulletInstance.transform.up;

        bulletInstance.GetComponent<Rigidbody>().
            AddForce(forceDirection * bulletSpeed * 1.5f, ForceMode.Impulse);

        // The sound follows the weapon id. Triggers: weapon2 uses PistolShooting, weapon3
        // SmgShooting, weapon4 ShotgunShooting, and weapon5 to weapon8 RifleShooting.
        if (checkeq == "Slot1")
        {
            
            AudioSource.PlayClipAtPoint(GlockSound, Camera.main.transform.position);
            animator.SetTrigger("PistolShooting");
        }
        else if (checkeq == "Slot2")
        {
            if (Slot2 == "weapon2")
            {
                AudioSource.PlayClipAtPoint(RevolverSound, Camera.main.transform.position);
                animator.SetTrigger("PistolShooting");
            }
            else if (Slot2 == "weapon3")
            {
                AudioSource.PlayClipAtPoint(SMGSound, Camera.main.transform.position);
                animator.SetTrigger("SmgShooting");
            }
            else if (Slot2 == "weapon4")
            {
                AudioSource.PlayClipAtPoint(ShotgunSound, Camera.main.transform.position);
                animator.SetTrigger("ShotgunShooting");
            }
            else if (Slot2 == "weapon5")
            {
                AudioSource.PlayClipAtPoint(FamasSound, Camera.main.transform.position);
                animator.SetTrigger("RifleShooting");
            }
            else if (Slot2 == "weapon6")
            {
                AudioSource.PlayClipAtPoint(AKSound, Camera.main.transform.position);
                animator.SetTrigger("RifleShooting");
            }
            else if (Slot2 == "weapon7")
            {
                AudioSource.PlayClipAtPoint(SniperSound, Camera.main.transform.position);
                animator.SetTrigger("RifleShooting");
            }
            else if (Slot2 == "weapon8")
            {
                AudioSource.PlayClipAtPoint(NegevSound, Camera.main.transform.position);
                animator.SetTrigger("RifleShooting");
            }
        }
        else if (checkeq == "Slot3")
        {
            if (Slot3 == "weapon2")
            {
                AudioSource.PlayClipAtPoint(RevolverSound, Camera.main.transform.position);
                animator.SetTrigger("PistolShooting");
            }
            else if (Slot3 == "weapon3")
            {
                AudioSource.PlayClipAtPoint(SMGSound, Camera.main.transform.position);
                animator.SetTrigger("SmgShooting");
            }
            else if (Slot3 == "weapon4")
            {
                AudioSource.PlayClipAtPoint(ShotgunSound, Camera.main.transform.position);
                animator.SetTrigger("ShotgunShooting");
            }
            else if (Slot3 == "weapon5")
            {
                AudioSource.PlayClipAtPoint(FamasSound, Camera.main.transform.position);
                animator.SetTrigger("RifleShooting");
            }
            else if (Slot3 == "weapon6")
            {
                AudioSource.PlayClipAtPoint(AKSound, Camera.main.transform.position);
                animator.SetTrigger("RifleShooting");
            }
            else if (Slot3 == "weapon7")
            {
                AudioSource.PlayClipAtPoint(SniperSound, Camera.main.transform.position);
                animator.SetTrigger("RifleShooting");
            }
            else if (Slot3 == "weapon8")
            {
                AudioSource.PlayClipAtPoint(NegevSound, Camera.main.transform.position);
                animator.SetTrigger("RifleShooting");
            }
        }
        
    }
   

}
