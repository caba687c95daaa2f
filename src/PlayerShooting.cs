using UnityEngine;
using System.Collections.Generic;
using UnitySampleAssets.CrossPlatformInput;
using PathologicalGames;

public class PlayerShooting : MonoBehaviour
{
	public float autoAimTimer;
	public int damagePerShot = 20;                  // The damage inflicted by each bullet.
	public float timeBetweenBullets = 0.15f;        // The time between each shot.
	public float range = 100f;                      // The distance the gun can fire.
	public float autoAimIntervall = 0.5f; 

	
	float timer;                                    // A timer to determine when to fire.
	Ray shootRay;                                   // A ray from the gun end forwards.
	RaycastHit shootHit;                            // A raycast hit to get information about what was hit.
	int shootableMask;                              // A layer mask so the raycast only hits things on the shootable layer.
	ParticleSystem gunParticles;                    // Reference to the particle system.
	LineRenderer gunLine;                           // Reference to the line renderer.
	AudioSource gunAudio;                           // Reference to the audio source.
	/// <summary>
	/// With the minigun's 0.1 s between shots, the line shows for 0.02 s.
	/// </summary>
	float effectsDisplayTime = 0.2f;                // The proportion of the timeBetweenBullets that the effects will display for.
	public float autoAimDistance = 10f;

	//Gun Types

	public AudioClip simpleGunClip;
	public AudioClip shotGunClip;
	public AudioClip akGunClip;
	public AudioClip miniGunClip;
	public AudioClip grenGunClip;

	//other things
	PlayerMovement playerMove;
	Rigidbody rigidbody;
	
	//Aim Stuff
	public System.Collections.Generic.List<Transform> targets; 
	public Transform selectedTarget; 


	bool ammoIsExplosive;
	public GameObject grenadeParticle;
	CameraShake camShake;
	Vector3 v3Pos;

	Transform player;

	void Awake ()
	{
		// Create a layer mask for the Shootable layer.
		shootableMask = LayerMask.GetMask ("Shootable");
		
		// Set up the references.
		gunParticles = GetComponent<ParticleSystem> ();
		gunLine = GetComponent<LineRenderer> ();
		gunAudio = GetComponent<AudioSource> ();

		// A main camera and an object named Player must exist when Awake runs.
		camShake = Camera.main.GetComponent<CameraShake>();

		// Only enemies tagged at Awake are collected. Later ones must be registered through
		// AddTarget.
		targets = new System.Collections.Generic.List<Transform>(); //the enemies
		selectedTarget = null;
		AddAllEnemies();

		playerMove = GetComponentInParent<PlayerMovement> ();
		rigidbody = GetComponentInParent<Rigidbody> ();

		player = GameObject.Find("Player").transform;
	}

	public void SetWeaponType(string _type)
	{
		Vector3 gunPosVector = transform.localPosition;

		// An unknown type string leaves position, sound, damage and fire rate unchanged.
		switch (_type) 
		{
		case "buechse":
			gunPosVector.z = 0.75f;
			gunPosVector.y = 0.50f;
			transform.localPosition = gunPosVector;

			gunAudio.clip = simpleGunClip;
			damagePerShot = 30;
			timeBetweenBullets = 1.0f;
			ammoIsExplosive = false;
			break;

		case"shotgun":
			gunPosVector.z = 1.0f;
			gunPosVector.y = 0.56f;
			transform.localPosition = gunPosVector;

			gunAudio.clip = shotGunClip;
			damagePerShot = 80;
			timeBetweenBullets = 1.0f;
			ammoIsExplosive = false;
			break;

		case "ak":
			gunPosVector.z = 1.1f;
			gunPosVector.y = 0.56f;
			transform.localPosition = gunPosVector;

			gunAudio.clip = akGunClip;
			damagePerShot = 35;
			timeBetweenBullets = 0.25f;
			ammoIsExplosive = false;
			break;

		case "minigun":
			gunPosVector.z = 1.55f;
			gunPosVector.y = 0.29f;
			transform.localPosition = gunPosVector;

			gunAudio.clip = miniGunClip;
			damagePerShot = 20;
			timeBetweenBullets = 0.1f;
			ammoIsExplosive = false;
			break;

		// The y offset is left as the previous weapon set it. Explosive damage comes from the
		// splash in Shoot, not from damagePerShot.
		case "grenadeLauncher":
			gunPosVector.z = 1.1f;
			transform.localPosition = gunPosVector;

			gunAudio.clip = grenGunClip;
			damagePerShot = 1;
			timeBetweenBullets = 1.0f;
			ammoIsExplosive = true;
			break;
		}
	}

	public void AddAllEnemies()
	{
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach (GameObject enemy in enemies)
		{
			AddTarget(enemy.transform);
		}
	}

	public void AddTarget(Transform enemy)
	{
		// Adding the same enemy twice gives two entries, and RemoveTarget removes only one of
		// them.
		targets.Add(enemy);
	}
	
	public void RemoveTarget(Transform enemy)
	{
		targets.Remove(enemy);
	}

	private void SortTargetsByDistance() 
	{
		targets.Sort(delegate(Transform t1, Transform t2) {
			// Ascending order, so targets[0] is the enemy nearest the gun. The whole list is
			// re-sorted on every auto-aim pass.
			return Vector3.Distance(t1.position, transform.position).CompareTo(Vector3.Distance(t2.position, transform.position));
		});
	}
	public void KillAllEnemies()
	{
		Debug.Log("I'll kill all enemies");
		
		SpawnPool enemyList = PoolManager.Pools["Enemy"];
		// Iterate over a copy so that the pool changing while enemies take damage cannot disturb
		// the loop.
		List<Transform> enemyOut = new List<Transform>(enemyList);
		
		Debug.Log("N-u-k-u-l-u-a-r strike will kill " + enemyList.Count + " zombies");
		
		foreach (Transform e in enemyOut)
		{
			// Only pooled objects that carry EnemyHealth are hit, with 999 damage each.
			if (e.gameObject.GetComponent<EnemyHealth>() != null) e.GetComponent<EnemyHealth>().TakeDamage(999);
		}
	}
	
	void Update ()
	{
		// Add the time since Update was last called to the timer.
		timer += Time.deltaTime;
		
		// Auto-aim runs at most once per autoAimIntervall, e.g. every 0.5 s by default, rather
		// than every frame. Resetting to zero drops any overshoot.
		if(autoAimTimer>= autoAimIntervall)
		{
			AutoAim();

			playerMove.FocusTarget();
			autoAimTimer = 0f;
		}

		autoAimTimer+= Time.deltaTime;
		
		// If the Fire1 button is being press and it's time to fire...
		if(CrossPlatformInputManager.GetButton("Fire1") && timer >= timeBetweenBullets)
		{	
			// ... shoot the gun.
			Shoot ();
		}
		
		// If the timer has exceeded the proportion of timeBetweenBullets that the effects should be displayed for...
		if(timer >= timeBetweenBullets * effectsDisplayTime)
		{
			// ... disable the effects.
			DisableEffects ();
		}

		if (selectedTarget != null) //remove the target if it's not in range anymore
		{
			Vector3 diff = selectedTarget.position - transform.position;
			float distSq = diff.sqrMagnitude;

			// Squared distances avoid a square root. With autoAimDistance 10 the limit is 100.
			if (distSq > autoAimDistance * autoAimDistance)
			{
				selectedTarget = null;
			}
		}
	}

	public void DisableEffects ()
	{
		// Disable the line renderer.
		gunLine.enabled = false;
	}

	void AutoAim()
	{
		if (targets.Count >= 1 )
		{
			SortTargetsByDistance();

			Vector3 diff = targets[0].position - transform.position;
			float distSq = diff.sqrMagnitude;

			// The nearest enemy is taken only if strictly inside autoAimDistance. Otherwise the
			// previous selection stays until Update clears it.
			if (distSq < autoAimDistance * autoAimDistance)
			{
				selectedTarget = targets[0];
			}

		}
	}
	
	void Shoot ()
	{
		// Reset the timer.
		timer = 0f;

		if(!ammoIsExplosive)
		{
			// Play the gun shot audioclip.
			gunAudio.Play ();

			// Stop the particles from playing if they were, then start the particles.
			gunParticles.Stop ();
			gunParticles.Play ();
			
			// Set the shootRay so that it starts at the end of the gun and points forward from the barrel.
			shootRay.origin = transform.position;
			shootRay.direction = transform.forward;
			
			// Perform the raycast against gameobjects on the shootable layer and if it hits something...
			if(Physics.Raycast (shootRay, out shootHit, range, shootableMask))
			{
				// Try and find an EnemyHealth script on the gameobject hit.
				EnemyHealth enemyHealth = shootHit.collider.GetComponent <EnemyHealth> ();
				
				// If the EnemyHealth component exist...
				if(enemyHealth != null)
				{
					// ... the enemy should take damage.
					enemyHealth.TakeDamage (damagePerShot);
				}
			}
		}
	
		//mini rocket launcher effekt
		else if(ammoIsExplosive)
		{

			// Stop the particles from playing if they were, then start the particles.
			gunParticles.Stop ();
			gunParticles.Play ();
			
			// Set the shootRay so that it starts at the end of the gun and points forward from the barrel.
			shootRay.origin = transform.position;
			shootRay.direction = transform.forward;
			
			// Perform the raycast against gameobjects on the shootable layer and if it hits something...
			if(Physics.Raycast (shootRay, out shootHit, range, shootableMask))
			{
				// Only a direct hit on an Enemy-tagged collider detonates. Other shootable hits do
				// nothing, not even the sound.
				if(shootHit.collider.tag ==  "Enemy")
				{

				gunAudio.Play ();

					EnemyHealth enemyHealth = shootHit.collider.GetComponent <EnemyHealth> ();
					Vector3 explosionPos = shootHit.transform.position;
					
					// The blast is centred on the hit object's position, not the exact hit point,
					// with a radius of 3 units.
					Collider[] enemyList = Physics.OverlapSphere(explosionPos, 3f);

					Transform explosionEffect = PoolManager.Pools["explosive"].Spawn(grenadeParticle.transform, explosionPos, transform.rotation);
					// Returns the explosion effect to its pool after 2 seconds.
					PoolManager.Pools["explosive"].Despawn(explosionEffect, 2.0f);
					
					foreach (Collider c in enemyList)
					{
						if(c.tag == "Enemy")
						{
						Debug.Log(c.name + "takes 500 dmg of grenade launcher");
						// Every Enemy-tagged collider in the sphere takes a flat 500, including
						// the one hit directly. Each one needs an EnemyHealth.
						c.gameObject.GetComponent<EnemyHealth>().TakeDamage (500);
						}
					}
				}
			}

		}
	}
}
