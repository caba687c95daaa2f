using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;

/// <summary>
/// Attacks the player while inside the trigger, and the building target when the nav agent is
/// nearly there. Both attacks share one timer.
/// </summary>
public class EnemyAttack : MonoBehaviour
{
	private Animator anim;
	public GameObject player;                                           // Reference to the player GameObject.
	public PlayerHealth playerHealth;                                   // Reference to the player's health.
	private EnemyHealth enemyHealth;                                    // Reference to this enemy's health.
	private BaseHealth baseHealth;										// Reference to the buildings 
	private EnemyMovement enemyMovement;

	public float timeBetweenAttacks = 0.5f;                             // The time in seconds between each attack.
	public float timeBetweenAttacksBuilding = 3f;						// The time in seconds between each attack.
	public int attackDamage = 10;                                       // The amount of health taken away per attack.
	public int attackDamageBuilding = 5;
	
	private bool playerInRange;                                         // Whether player is within the trigger collider and can be attacked.
	private bool towerInRange;							
	private bool farmInRange;											
	private bool millInRange;											
	private float timer;                                                // Timer for counting up to the next attack.
	
	
	void Awake ()
	{
		// Set up the references.
		player = GameObject.FindGameObjectWithTag ("Player");
		playerHealth = player.GetComponent <PlayerHealth> ();
		enemyHealth = GetComponent<EnemyHealth> ();
		enemyMovement = GetComponent <EnemyMovement> ();
		anim = GetComponent <Animator> ();

	}

	/// <summary>
	/// Pooled instances are reused, so the in-range flag is cleared on each spawn.
	/// </summary>
	void OnSpawned () {
		playerInRange = false;
	
	}
	
	
	void OnTriggerEnter (Collider other)
	{
		// If the entering collider is the player...
		if(other.gameObject == player)
		{
			// ... the player is in range.
			playerInRange = true;
			// facePlayer is not cleared on exit here. EnemyMovement.OnSpawned resets it.
			enemyMovement.facePlayer = true;

		}

	}
	
	
	void OnTriggerExit (Collider other)
	{
		// If the exiting collider is the player...
		if(other.gameObject == player)
		{
			// ... the player is no longer in range.
			playerInRange = false;
		}
	}
	
	
	void Update ()
	{


		// This early return must stay first. Death nulls enemyMovement.target, and reading
		// target.tag below would throw.
		if (enemyHealth.isDead) {
			return;
		} else {
			timer += Time.deltaTime;
		}

		// If the timer exceeds the time between attacks, the player is in range and this enemy is alive...
		if (timer >= timeBetweenAttacks && playerInRange && enemyHealth.currentHealth > 0) {
			// ... attack.
			Attack ();
		}

		// Attack resets the shared timer every 0.5 s. A building is therefore hit only after the
		// player has been out of range for 3 s. The target must be 0.1–1.5 units away along the
		// nav path.
		if (enemyMovement.target.tag != "Player") {
			if (timer >= timeBetweenAttacksBuilding && enemyMovement.nav.remainingDistance < 1.5f && enemyMovement.nav.remainingDistance > 0.1f) {
				Debug.Log ("aaand i attack+" + Vector3.Distance (enemyMovement.target.position, transform.position));
				AttackBuilding ();
			}
		}
		
		
		// If the player has zero or less health...
		if(playerHealth.currentHealth <= 0)
		{
			// ... tell the animator the player is dead.
			anim.SetTrigger ("PlayerDead");
		}
	}
	
	
	/// <summary>
	/// The timer is reset even when the player has no health left.
	/// </summary>
	void Attack ()
	{
		// Reset the timer.
		timer = 0f;
		
		// If the player has health to lose...
		if(playerHealth.currentHealth > 0)
		{
			// ... damage the player.
			playerHealth.TakeDamage (attackDamage);
		}
	}

	/// <summary>
	/// A target that is gone or has no BaseHealth is dropped, and a new one is picked.
	/// FindNewTarget falls back to the player when no Building-tagged objects remain.
	/// </summary>
	void AttackBuilding ()
	{
		timer = 0f;



   		if (enemyMovement.target == null || enemyMovement.target.GetComponent<BaseHealth>() == null) {
			Debug.Log ("could get basehealth component, searching new target");
			enemyMovement.playerBase.Remove (enemyMovement.target);
			enemyMovement.FindNewTarget ();
		}

		// If the building has health to lose...
		if (!(enemyHealth.isDead) && enemyMovement.target != null &&  enemyMovement.target.GetComponent<BaseHealth> ().currentHealth > 0) {
			// ... damage the building.

			enemyMovement.target.GetComponent<BaseHealth> ().TakeDamage (attackDamageBuilding);

			Debug.Log (gameObject.name + " attacked " + enemyMovement.target.name + " for "+attackDamageBuilding+" damage. Disctance to building: " + Vector3.Distance (enemyMovement.target.position, transform.position));
		} else {
			enemyMovement.playerBase.Remove (enemyMovement.target);
			enemyMovement.FindNewTarget ();
			Debug.Log (gameObject.name + " searching for new target");
		}
	}

}
