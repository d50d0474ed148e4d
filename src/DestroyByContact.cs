/*
 * Attached to a bullet, it works out a hit's damage from the weapon currently equipped and that
 * weapon's upgrade level, then passes it to the struck enemy and removes the bullet. Upgrade
 * levels and the weapon names in slots 2 and 3 are read from PlayerPrefs once in Start, so values
 * saved later are not seen by a bullet that already exists. The active slot is asked of the
 * EquipLoader on the HUDCanvas object at every trigger. Only colliders tagged Head or Body take
 * damage, and Head hits count double.
 */
using UnityEngine;
using UnityEngine.UI;

public class DestroyByContact : MonoBehaviour
{
    /// <summary>
    /// Both are public and are overwritten on each hit; if no weapon branch below matches, damage
    /// keeps whatever value it held before.
    /// </summary>
    public string checkeq;
    public float damage;
    //all value are to get pistol level
    private string Slot1;
    private string Slot2;
    private string Slot3;
    /// <summary>
    /// Each PistolNLevel pairs with weaponN in the checks below; a missing key reads as 0, which
    /// leaves the base damage unchanged.
    /// </summary>
    private int Pistol1Level;
    private int Pistol2Level;
    private int Pistol3Level;
    private int Pistol4Level;
    private int Pistol5Level;
    private int Pistol6Level;
    private int Pistol7Level;
    private int Pistol8Level;

    public GameObject blood_small;//blood animation
    public GameObject blood_big;

    //get the player level
    void Start()
    {
        Slot1 = PlayerPrefs.GetString("Slot1");
        Slot2 = PlayerPrefs.GetString("Slot2");
        Slot3 = PlayerPrefs.GetString("Slot3");

        Pistol1Level = PlayerPrefs.GetInt("Pistol1Level");
        Pistol2Level = PlayerPrefs.GetInt("Pistol2Level");
        Pistol3Level = PlayerPrefs.GetInt("Pistol3Level");
        Pistol4Level = PlayerPrefs.GetInt("Pistol4Level");
        Pistol5Level = PlayerPrefs.GetInt("Pistol5Level");
        Pistol6Level = PlayerPrefs.GetInt("Pistol6Level");
        Pistol7Level = PlayerPrefs.GetInt("Pistol7Level");
        Pistol8Level = PlayerPrefs.GetInt("Pistol8Level");
    }

    void OnTriggerEnter(Collider other)//if object collider with something
    {
        // Looked up on every trigger, so a HUDCanvas with an EquipLoader must exist in the scene
        // whenever a bullet touches anything.
        checkeq = GameObject.Find("HUDCanvas").GetComponent<EquipLoader>().equiped;//check the pistol name
        if (checkeq == "Slot1")
        {
            // Slot1 always uses base 10 and Pistol1Level, whatever name Slot1 holds. Each level
            // adds 10% of the base: level 3 gives 10 + 10 × 0.3 = 13.
            damage = 10;
            damage = damage + (damage * (Pistol1Level * 0.1f));// add Damge from pistol level
        }
        else if (checkeq == "Slot2")
        {
            if (Slot2 == "weapon2")
            {
                damage = 15;
                damage = damage + (damage * (Pistol2Level * 0.1f));
            }
            else if (Slot2 == "weapon3")
            {
                damage = 7;
                damage = damage + (damage * (Pistol3Level * 0.1f));
            }
            else if (Slot2 == "weapon4")
            {
                // Example: weapon4 at Pistol4Level 2 gives 25 + 25 × 0.2 = 30, or 60 on a head
                // hit.
                damage = 25;
                damage = damage + (damage * (Pistol4Level * 0.1f));
            }
            else if (Slot2 == "weapon5")
            {
                damage = 14;
                damage = damage + (damage * (Pistol5Level * 0.1f));
            }
            else if (Slot2 == "weapon6")
            {
                damage = 18;
                damage = damage + (damage * (Pistol6Level * 0.1f));
            }
            else if (Slot2 == "weapon7")
            {
                damage = 40;
                damage = damage + (damage * (Pistol7Level * 0.1f));
            }
            else if (Slot2 == "weapon8")
            {
                damage = 16;
                damage = damage + (damage * (Pistol8Level * 0.1f));
            }
        }
        else if (checkeq == "Slot3")
        {
            // Slot3 uses the same base damages and level keys as Slot2 above.
            if (Slot3 == "weapon2")
            {
                damage = 15;
                damage = damage + (damage * (Pistol2Level * 0.1f));
            }
            else if (Slot3 == "weapon3")
            {
                damage = 7;
                damage = damage + (damage * (Pistol3Level * 0.1f));
            }
            else if (Slot3 == "weapon4")
            {
                damage = 25;
                damage = damage + (damage * (Pistol4Level * 0.1f));
            }
            else if (Slot3 == "weapon5")
            {
                damage = 14;
                damage = damage + (damage * (Pistol5Level * 0.1f));
            }
            else if (Slot3 == "weapon6")
            {
                damage = 18;
                damage = damage + (damage * (Pistol6Level * 0.1f));
            }
            else if (Slot3 == "weapon7")
            {
                damage = 40;
                damage = damage + (damage * (Pistol7Level * 0.1f));
            }
            else if (Slot3 == "weapon8")
            {
                damage = 16;
                damage = damage + (damage * (Pistol8Level * 0.1f));
            }
        }

        //if shot the head damage will doubled
        if (other.tag == "Head")
        {
            // Destroy only takes effect after the current frame, so the damage and blood effect
            // below still run at this bullet's position.
            Destroy(gameObject);//destroy the bullet
            damage = damage * 2;
            // Needs an Enemy on the collider's direct parent; the doubled damage is what Hurt
            // receives.
            other.transform.parent.GetComponent<Enemy>().Hurt(damage);//parent of head holds the Enemy
            Instantiate(blood_big, transform.position, blood_big.transform.rotation);
        }
        else if (other.tag == "Body")
        {
            Destroy(gameObject);
            other.transform.parent.GetComponent<Enemy>().Hurt(damage);//parent of body holds the Enemy
            Instantiate(blood_small, transform.position, blood_small.transform.rotation);
        }
    }
}
