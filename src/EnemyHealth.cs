/*
 * Manages a pooled enemy's health, hit flash, death and loot. The pool's OnSpawned message resets
 * state and sets health from the current day. TakeDamage subtracts damage and calls Death at zero
 * or below. Death unregisters the enemy from the player's targeting, clears its movement target,
 * plays a random death animation and clip, may drop loot, adds score, and despawns it.
 */
using UnityEngine;
using PathologicalGames;

public class EnemyHealth : MonoBehaviour
{

    public int startingHealth = 100;
    public int currentHealth;                           
    public float sinkSpeed = 2.5f;                      
    public int scoreValue = 10;                         

    private int lootRoll;
    private int chanceForLoot = 25;
    private bool lootDrop = false;     
    public GameObject enemy_LootBox;                

    private Animator anim;                              
    private AudioSource enemyAudio;
    public AudioClip[] deathClip;                       
    public AudioClip[] hitClip;

    private int deathI = 0;
    private int hitI = 0;
    
    private ParticleSystem hitParticles;                
    private CapsuleCollider capsuleCollider;            
    public bool isDead;                                 
    private bool isSinking;
    public int deathAnimStyle = 0;

    ToonCharacterController toonFunctions;
    private PlayerShooting playerShooting;
    private EnemyManager enemyManager;
    private EnemyMovement enemyMovement;

        void Awake()
        {
            anim = GetComponent<Animator>();
            enemyAudio = GetComponent<AudioSource>();
            hitParticles = GetComponentInChildren<ParticleSystem>();
            capsuleCollider = GetComponentInChildren<CapsuleCollider>();
            toonFunctions = GetComponent<ToonCharacterController>();
            enemyMovement = GetComponent<EnemyMovement>();
            playerShooting = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<PlayerShooting>();
            enemyManager = GameObject.Find("WaveManager").GetComponent<EnemyManager>();
            currentHealth = startingHealth;
        }

        void OnSpawned()
        {
            isDead = false;
            // Death sets the layer to 0, so a recycled enemy is put back on layer 8 here.
            gameObject.layer = 8;
            startingHealth = CalculateHealth();
            currentHealth = startingHealth;
            toonFunctions.Reset();
            capsuleCollider.isTrigger = false;
            // The death and hit clips are chosen once per spawn, and the int Range gives an index
            // from 0 to Length - 1.
            deathI = Random.Range(0, deathClip.Length);
            hitI = Random.Range(0, hitClip.Length);

        enemyAudio.clip = hitClip[hitI];

        }

    int CalculateHealth()
    {
        // The result grows with the day: day 1 gives 20 hp and day 3 gives 40.
        int newHealth = 10 + 10 * enemyManager.currentDay;
        Debug.Log("spawned with " + newHealth + " hp");

        return newHealth;
    }
        void Update()
        {
            if (isSinking)
            {
                transform.Translate(-Vector3.up * sinkSpeed * Time.deltaTime);
            }
        }

		public void GenerateLoot()
		{
        lootDrop = false;
        // The roll is an int from 0 to 99, and the check accepts 0 through 25, which is 26 of the
        // 100 values and so a 26% drop chance.
        lootRoll = Random.Range (0, 100);
        if (lootRoll <= chanceForLoot) {
            lootDrop = true;
        } 
        }

        public void TakeDamage(int amount)
        {
            // This guard keeps Death from running a second time while the body is still waiting to
            // despawn.
            if (isDead)
                return;

            currentHealth -= amount;
            toonFunctions.Blink(1, 0.1f, 255f, 255f, 255f);
            if (currentHealth <= 0)
            {
                Death();
            }
        }

		void DropLootBox()
		{
		PoolManager.Pools ["Loot"].Spawn (enemy_LootBox.transform, transform.position, transform.rotation);
		}

        void Death()
        {
            // The enemy is removed from the player's target list and from its own movement target
            // before it goes back to the pool.
            playerShooting.RemoveTarget(gameObject.transform);
            playerShooting.selectedTarget = null;
            enemyMovement.target = null;

            gameObject.layer = 0;

            if(UnityEngine.Random.Range(0.0f, 100.0f) < 10.0f) // 10%
            {
                toonFunctions.Decapitate(true, 1, Vector3.zero);
                
            }

            // The int Range gives one of six styles, from 0 to 5.
            deathAnimStyle = UnityEngine.Random.Range(0, 6);
            anim.SetInteger ("DeathAnimStyle", deathAnimStyle);
            isDead = true;
            // As a trigger, the collider no longer blocks physically, but EnemyAttack's trigger
            // callbacks can still fire.
            capsuleCollider.isTrigger = true;
            anim.SetTrigger("Dead"); //Die
		enemyAudio.clip = deathClip[deathI];

            enemyAudio.Play();

            GenerateLoot();
            if (lootDrop)
                DropLootBox();
            ScoreManager.score += scoreValue;

            // The despawn is delayed, which leaves the body in the scene for 1.5 seconds before
            // the pool reclaims it.
            PoolManager.Pools["Enemy"].Despawn(gameObject.transform, 1.5f);
        }
}
