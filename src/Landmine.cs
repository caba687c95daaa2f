/*
 * A pooled mine that explodes when an Enemy-tagged collider enters its trigger. It spawns an
 * effect, damages every Enemy-tagged collider within radius, then returns itself to the
 * "explosive" pool.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class Landmine : MonoBehaviour 
{
	public GameObject earthParticle;
	private float timer;
	public float luntenlaenge = 59f;
	public float radius = 1f;
	public float power = 4000f;
	public SphereCollider sphereCollider;

	public List<Collider> arrayOfColliders;

	void Awake ()
	{
		sphereCollider = GetComponent<SphereCollider>();
		arrayOfColliders = new List<Collider>();
	}

	void OnTriggerEnter (Collider collision) 
	{
		if(collision.tag == "Enemy")
		{
			Explosion();
		}
	}

	void Explosion() 
	{
		timer = 0f;
		Vector3 pos = transform.position;
		
		// The overlap query runs before the mine despawns, so it is centred on the mine's current
		// position.
		Collider[] hitColliders = Physics.OverlapSphere(pos, radius);
		Transform explosionEffect = PoolManager.Pools["explosive"].Spawn(earthParticle.transform, transform.position, transform.rotation);
		// The effect goes back to the pool two seconds after it spawns.
		PoolManager.Pools["explosive"].Despawn( explosionEffect, 2);

		foreach (Collider hit in hitColliders) 
		{
			if(hit.tag == "Enemy")
			{
				Debug.Log(hit.name + "takes 100 dmg.");
				hit.gameObject.GetComponent<EnemyHealth>().TakeDamage(1000);
			}
		}

		// The mine despawns only if this pool owns the instance, so a mine placed directly in the
		// scene stays where it is.
		if(PoolManager.Pools["explosive"].IsSpawned(this.transform))
		{
			PoolManager.Pools["explosive"].Despawn (this.transform);
		}
	}
}
