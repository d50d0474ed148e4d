using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour
{
    public float HP;
    public float fireRate, moveSpeed = 2f;
    public int moneyAmount;
    public float damageDealt;
    private Animator animator;

    SpriteRenderer healthBar;
    Vector3 healthScale;

    private float currentHP;
    private bool dead;
    private bool attack;
    private float nextFire;//used for anim timming
    private float HpLength;
    private float HpHeight;
    private float DeadWait;
    private float HPtime = 10f;//time to fade out health bar
    private bool faded;

    public float set_speed;
    public bool collided;
    public bool collided_player;
    public GameObject[] Barricade;
    public GameObject[] player;

    public AnimationClip AnimDead;
	
	void Awake()
    {
        animator = GetComponent<Animator>();
        // The first child must hold the health bar SpriteRenderer.
        healthBar = transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();
        healthScale = healthBar.transform.localScale;
        HpLength = healthScale.x;
        HpHeight = healthScale.y;
        // Starts from HP as set in the Inspector, which is already applied before Awake.
        currentHP = HP;
    }

    void FixedUpdate()
    {
        // Searched every physics step. Once the enemy has collided it stays stopped until no
        // Wall-tagged object remains and it is not touching the player.
        Barricade = GameObject.FindGameObjectsWithTag("Wall");
        //check if there is barricade exist
        if (Barricade.Length == 0 && collided_player == false && dead == false)
        {
            collided = false;
        }
        else
        {
            //if have stop running
            set_speed = 0;
        }
        // Before the first contact this overrides the zero above, so a living enemy walks even
        // while walls exist.
        if (collided == false && !dead)
        {
            set_speed = moveSpeed;
        }
        GetComponent<Rigidbody>().velocity = transform.forward * (set_speed);

        // Runs once: Death sets dead at once, and turning off the hit colliders stops further
        // bullets landing.
        if (currentHP <= 0 && !dead)
        {
            //foreach child of this transform as t
            foreach (Transform t in transform)
            {
                if (t.tag == "Head" || t.tag == "Body")
                {
                    t.GetComponent<Collider>().enabled = false;//disable collider of this zombie in order to not die twice
                }
            }
            StartCoroutine(Death());
        }

        if (attack && !dead && Time.time > nextFire)//if time is more than nextFire
        {
            // Hits the first PlayerMain-tagged object once every fireRate seconds; at least one
            // must exist or the index throws.
            player = GameObject.FindGameObjectsWithTag("PlayerMain");
            player[0].GetComponent<PlayerController>().TakeDamage(damageDealt);
            animator.SetTrigger("Attack");
            nextFire = Time.time + fireRate;//set Time for next attack
        }
        //fade out health bar
        if (faded == true)
        {
            Color c = healthBar.material.color;
            // Alpha falls by 1 over HPtime seconds, e.g. with 10 s and a 0.02 s step, each step
            // removes 0.002.
            c.a -= (Time.deltaTime) / HPtime;//fade out over HPtime seconds
            healthBar.material.color = c;
            if (c.a <= 0) { faded = false; }//stop fading
        }
    }

    void OnTriggerEnter(Collider other)//this is when zombie touch a BARRICADE or PLAYER
    {
        if ((other.tag == "Player" || other.tag == "Wall") && !dead)
        {
            if (other.tag == "Player")
            {
                collided_player = true;
            }
            set_speed = 0;
            attack = true;
            collided = true;
        }
    }

    public void Hurt(float damage)//this will be called when HIT by player or BULLET
    {
        currentHP -= damage;
        // Clamped at 0 so the bar scale below never goes negative.
        if (currentHP < 0)
        {
            currentHP = 0;
        }
        // UpdateHealthBar sets a fully opaque colour, so each hit restores the bar and starts the
        // fade again.
        faded = true;
        UpdateHealthBar();
    }

    public void UpdateHealthBar()
    {
        //update health bar to how much zombie has health
        healthBar.material.color = Color.Lerp(Color.green, Color.red, 1 - (currentHP / HP));
        // Width follows the remaining HP, e.g. 30 of 60 HP with a bar width of 2 gives 1.
        healthBar.transform.localScale = new Vector3(currentHP * HpLength / HP, HpHeight, 1);
    }

    IEnumerator Death()//animation to death 
    {
        dead = true;
        // Money and kills are paid before the animation, only once, because dead is already set.
        GameObject.Find("MoneyText").GetComponent<MoneyController>().UpdateMoney(moneyAmount);
        GameObject.Find("KillsText").GetComponent<KillsController>().UpdateKills();
        animator.SetBool("Death", true);
        // Waits for the full clip so the death animation plays before removal.
        yield return new WaitForSeconds(AnimDead.length);
        animator.SetBool("Death", false);
        Destroy(gameObject);
    }
}
