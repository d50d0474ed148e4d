/*
 * Tracks the three weapon slots on the HUD: it loads each slot's icon and starting ammo from names
 * saved in PlayerPrefs, counts ammo down and refills it, and swaps the player object when another
 * slot is chosen. The public equiped field holds "Slot1", "Slot2" or "Slot3" and is read by
 * bullets to pick their damage, so ChangeWeapon must set it whenever the player is swapped. Slot 2
 * and 3 names are matched against weapon2 to weapon8, each with a fixed magazine size that Start
 * and ReloadAmmo both use; slot 1 always holds 12. Slot names are read once in Start, so later
 * saves are not picked up by this instance.
 */
using UnityEngine;
using UnityEngine.UI;

//this code is equip to a GameObject name HUDCanvas
public class EquipLoader : MonoBehaviour
{
    /// <summary>
    /// Saved weapon names per slot as read in Start; an empty string means the slot is unused.
    /// </summary>
    string Slot1;
    string Slot2;
    string Slot3;
    /// <summary>
    /// SlotNImage shows the weapon icon; SlotNMain is tinted green for the active slot and white
    /// for the others.
    /// </summary>
    public Image Slot1Image;
    public Image Slot2Image;
    public Image Slot3Image;
    public Image Slot1Main;
    public Image Slot2Main;
    public Image Slot3Main;
    public GameObject Weapon1, Weapon2, Weapon3, Weapon4, Weapon5, Weapon6, Weapon7, Weapon8;
    /// <summary>
    /// Player prefabs, one per weapon; ChangeWeapon spawns the one matching the chosen slot in
    /// place of the current player.
    /// </summary>
    public GameObject PlayerPistol, PlayerRevolver, PlayerSmg, PlayerShotgun, PlayerFamas, PlayerAk, PlayerSniper, PlayerNegev;
    public Text Ammo1Text, Ammo2Text, Ammo3Text;
    /// <summary>
    /// Rounds left in each slot; UpdateAmmo and ReloadAmmo change these, and the AmmoNText labels
    /// show them.
    /// </summary>
    public int Ammo1, Ammo2, Ammo3;
    public string equiped;

    public GameObject Player;
    /// <summary>
    /// Resource name loaded as the icon for an empty slot.
    /// </summary>
    private string obj = "object";//used for load when no file
    void Start()
    {
        // The game starts on slot 1, matching the green tint and 12-round count set below.
        equiped = "Slot1";
        Slot1 = PlayerPrefs.GetString("Slot1");
        Slot2 = PlayerPrefs.GetString("Slot2");
        Slot3 = PlayerPrefs.GetString("Slot3");
        if (Slot1 != string.Empty)
        {
            // Resources.Load looks up a sprite under a Resources folder by the saved name, e.g.
            // "weapon4"; if none exists the sprite is set to null.
            Slot1Image.sprite = Resources.Load<Sprite>(Slot1);//set Image at slot
        }
        else
        {
            Slot1Image.sprite = Resources.Load<Sprite>(obj);
        }
        if (Slot2 != string.Empty)
        {
            Slot2Image.sprite = Resources.Load<Sprite>(Slot2);
        }
        else
        {
            Slot2Image.sprite = Resources.Load<Sprite>(obj);
        }
        if (Slot3 != string.Empty)
        {
            Slot3Image.sprite = Resources.Load<Sprite>(Slot3);
        }
        else
        {
            Slot3Image.sprite = Resources.Load<Sprite>(obj);
        }
        Slot1Main.color = Color.green;
        Ammo1Text.text = "12" + " x";
        Ammo1 = 12;
        // Magazine sizes: weapon2 6, weapon3 30, weapon4 4, weapon5 25, weapon6 20, weapon7 8,
        // weapon8 50. The names are distinct, so at most one of these separate ifs matches; an
        // unknown name leaves Ammo2 at its inspector value and the label untouched.
        if (Slot2 != string.Empty)
        {
            if (Slot2 == "weapon2")
            {
                Ammo2Text.text = "6" + " x";
                Ammo2 = 6;
            }
            if (Slot2 == "weapon3")
            {
                Ammo2Text.text = "30" + " x";
                Ammo2 = 30;
            }
            if (Slot2 == "weapon4")
            {
                Ammo2Text.text = "4" + " x";
                Ammo2 = 4;
            }
            if (Slot2 == "weapon5")
            {
                Ammo2Text.text = "25" + " x";
                Ammo2 = 25;
            }
            if (Slot2 == "weapon6")
            {
                Ammo2Text.text = "20" + " x";
                Ammo2 = 20;
            }
            if (Slot2 == "weapon7")
            {
                Ammo2Text.text = "8" + " x";
                Ammo2 = 8;
            }
            if (Slot2 == "weapon8")
            {
                Ammo2Text.text = "50" + " x";
                Ammo2 = 50;
            }
        }
        // Same table as slot 2, applied to slot 3.
        if (Slot3 != string.Empty)
        {
            if (Slot3 == "weapon2")
            {
                Ammo3Text.text = "6" + " x";
                Ammo3 = 6;
            }
            if (Slot3 == "weapon3")
            {
                Ammo3Text.text = "30" + " x";
                Ammo3 = 30;
            }
            if (Slot3 == "weapon4")
            {
                Ammo3Text.text = "4" + " x";
                Ammo3 = 4;
            }
            if (Slot3 == "weapon5")
            {
                Ammo3Text.text = "25" + " x";
                Ammo3 = 25;
            }
            if (Slot3 == "weapon6")
            {
                Ammo3Text.text = "20" + " x";
                Ammo3 = 20;
            }
            if (Slot3 == "weapon7")
            {
                Ammo3Text.text = "8" + " x";
                Ammo3 = 8;
            }
            if (Slot3 == "weapon8")
            {
                Ammo3Text.text = "50" + " x";
                Ammo3 = 50;
            }
        }
    }

    /// <summary>
    /// Empty; all state changes come through the public methods.
    /// </summary>
    void Update()
    {
    }

    /// <summary>
    /// Takes one round from the active slot and redraws its label, e.g. Ammo2 of 30 becomes 29 and
    /// shows "29 x". There is no check against zero here, and an equiped value other than the three
    /// slot names changes nothing.
    /// </summary>
    public void UpdateAmmo()//update ammo during playing
    {
        if (equiped == "Slot1")
        {
            Ammo1--;
            Ammo1Text.text = Ammo1 + " x";
        }
        else if (equiped == "Slot2")
        {
            Ammo2--;
            Ammo2Text.text = Ammo2 + " x";
        }
        else if (equiped == "Slot3")
        {
            Ammo3--;
            Ammo3Text.text = Ammo3 + " x";
        }
    }

    /// <summary>
    /// Refills only the active slot to its full size from the same table Start uses; slot 1 always
    /// returns to 12.
    /// </summary>
    public void ReloadAmmo()//update ammo After reloading
    {
        if (equiped == "Slot1")
        {
            Ammo1 = 12;
            Ammo1Text.text = Ammo1 + " x";
        }
        else if (equiped == "Slot2")
        {
            if (Slot2 == "weapon2")
            {
                Ammo2Text.text = "6" + " x";
                Ammo2 = 6;
            }
            if (Slot2 == "weapon3")
            {
                Ammo2Text.text = "30" + " x";
                Ammo2 = 30;
            }
            if (Slot2 == "weapon4")
            {
                Ammo2Text.text = "4" + " x";
                Ammo2 = 4;
            }
            if (Slot2 == "weapon5")
            {
                Ammo2Text.text = "25" + " x";
                Ammo2 = 25;
            }
            if (Slot2 == "weapon6")
            {
                Ammo2Text.text = "20" + " x";
                Ammo2 = 20;
            }
            if (Slot2 == "weapon7")
            {
                Ammo2Text.text = "8" + " x";
                Ammo2 = 8;
            }
            if (Slot2 == "weapon8")
            {
                Ammo2Text.text = "50" + " x";
                Ammo2 = 50;
            }
        }
        else if (equiped == "Slot3")
        {
            if (Slot3 == "weapon2")
            {
                Ammo3Text.text = "6" + " x";
                Ammo3 = 6;
            }
            if (Slot3 == "weapon3")
            {
                Ammo3Text.text = "30" + " x";
                Ammo3 = 30;
            }
            if (Slot3 == "weapon4")
            {
                Ammo3Text.text = "4" + " x";
                Ammo3 = 4;
            }
            if (Slot3 == "weapon5")
            {
                Ammo3Text.text = "25" + " x";
                Ammo3 = 25;
            }
            if (Slot3 == "weapon6")
            {
                Ammo3Text.text = "20" + " x";
                Ammo3 = 20;
            }
            if (Slot3 == "weapon7")
            {
                Ammo3Text.text = "8" + " x";
                Ammo3 = 8;
            }
            if (Slot3 == "weapon8")
            {
                Ammo3Text.text = "50" + " x";
                Ammo3 = 50;
            }
        }
    }

    /// <summary>
    /// Takes "weapon1", "weapon2" or "weapon3" as the slot button's id, not a weapon name. Slots 2
    /// and 3 are ignored while empty. The old player is found by the PlayerMain tag, so one such
    /// object must exist; the new prefab is placed at its position and rotation and the old one
    /// destroyed.
    /// </summary>
    public void ChangeWeapon(string slot)//change weapon when click buttom at HUD
    {
        if (slot == "weapon1")
        {
            Slot1Main.color = Color.green;
            Slot2Main.color = Color.white;
            Slot3Main.color = Color.white;
            // Slot 1 always spawns the pistol prefab.
            Player = GameObject.FindGameObjectWithTag("PlayerMain");
            Instantiate(PlayerPistol, Player.transform.position, Player.transform.rotation);
            Destroy(Player);
            equiped = "Slot1";
        }
        else if (slot == "weapon2" && Slot2 != string.Empty)
        {
            Slot1Main.color = Color.white;
            Slot2Main.color = Color.green;
            Slot3Main.color = Color.white;
            Player = GameObject.FindGameObjectWithTag("PlayerMain");
            // If Slot2 holds a name not listed here, the highlight and equiped still change but no
            // player is spawned or destroyed.
            if (Slot2 == "weapon2")
            {
                Instantiate(PlayerRevolver, Player.transform.position, Player.transform.rotation);
                Destroy(Player);
            }
            if (Slot2 == "weapon3")
            {
                Instantiate(PlayerSmg, Player.transform.position, Player.transform.rotation);
                Destroy(Player);
            }
            if (Slot2 == "weapon4")
            {
                Instantiate(PlayerShotgun, Player.transform.position, Player.transform.rotation);
                Destroy(Player);
            }
            if (Slot2 == "weapon5")
            {
                Instantiate(PlayerFamas, Player.transform.position, Player.transform.rotation);
                Destroy(Player);
            }
            if (Slot2 == "weapon6")
            {
                Instantiate(PlayerAk, Player.transform.position, Player.transform.rotation);
                Destroy(Player);
            }
            if (Slot2 == "weapon7")
            {
                Instantiate(PlayerSniper, Player.transform.position, Player.transform.rotation);
                Destroy(Player);
            }
            if (Slot2 == "weapon8")
            {
                Instantiate(PlayerNegev, Player.transform.position, Player.transform.rotation);
                Destroy(Player);
            }
            // Set after the swap so later bullets compute damage for this slot.
            equiped = "Slot2";
        }
        else if (slot == "weapon3" && Slot3 != string.Empty)
        {
            Slot1Main.color = Color.white;
            Slot2Main.color = Color.white;
            Slot3Main.color = Color.green;
            Player = GameObject.FindGameObjectWithTag("PlayerMain");
            // Same name-to-prefab mapping as slot 2.
            if (Slot3 == "weapon2")
            {
                Instantiate(PlayerRevolver, Player.transform.position, Player.transform.rotation);
                Destroy(Player);

            }
            if (Slot3 == "weapon3")
            {
                Instantiate(PlayerSmg, Player.transform.position, Player.transform.rotation);
                Destroy(Player);
            }
            if (Slot3 == "weapon4")
            {
                Instantiate(PlayerShotgun, Player.transform.position, Player.transform.rotation);
                Destroy(Player);
            }
            if (Slot3 == "weapon5")
            {
                Instantiate(PlayerFamas, Player.transform.position, Player.transform.rotation);
                Destroy(Player);
            }
            if (Slot3 == "weapon6")
            {
                Instantiate(PlayerAk, Player.transform.position, Player.transform.rotation);
                Destroy(Player);
            }
            if (Slot3 == "weapon7")
            {
                Instantiate(PlayerSniper, Player.transform.position, Player.transform.rotation);
                Destroy(Player);
            }
            if (Slot3 == "weapon8")
            {
                Instantiate(PlayerNegev, Player.transform.position, Player.transform.rotation);
                Destroy(Player);
            }
            equiped = "Slot3";
        }
    }
}
