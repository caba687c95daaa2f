/*
 * Steers a pooled enemy's NavMeshAgent toward a target transform each frame. The target is a
 * random tagged building, the player, or whatever EnemyAI passes to SetTarget. On spawn the target
 * is the player. A zombie also gets a random speed and picks a building after 2 seconds. Update
 * switches the target to the player at a higher speed when EnemyAttack sets facePlayer or when a
 * zombie has taken damage.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyMovement : MonoBehaviour {

    public enum EnemyType
    {
        Zombie,
        Boss
    }

    private Transform player;
    public List <Transform> playerBase;

    public Transform target;
	public PlayerHealth playerHealth;
	public EnemyHealth enemyHealth;
	public UnityEngine.NavMeshAgent nav;
    public EnemyType type;
    public bool facePlayer;
    public Transform indicator;
    Vector3 v3Pos;
    public Texture2D enemyIndicator;
    float fAngle;
    bool visible;

	void Awake ()
	{
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		playerHealth = player.GetComponent <PlayerHealth> ();
		enemyHealth = GetComponent <EnemyHealth> ();
		nav = GetComponent <UnityEngine.NavMeshAgent> ();
        playerBase = new List<Transform>();
	}



    public void AddAllBuildings()
    {
        GameObject[] buildings = GameObject.FindGameObjectsWithTag("Building");
        // The list is cleared before it is refilled, so repeated calls do not add duplicates.
        playerBase.Clear();
        foreach (GameObject building in buildings)
        {
            playerBase.Add(building.transform);
        }
    }

    // EnemyAI sends its waypoint or the player here.
    void SetTarget(Transform _target)
    {
        target = _target;
    }

    public void FindNewTarget()
    {
        AddAllBuildings();
        if (playerBase.Count > 0)
        {
            // Each building is equally likely to be chosen. If the list is empty, the player
            // becomes the target.
            target = playerBase[Random.Range(0, playerBase.Count)];
        }
        else
        {
            target = player;
        }
    }

    void OnSpawned()
    {
                AddAllBuildings();

                target = player;
                nav.enabled = true;

                if (type == EnemyType.Zombie)
                {
                    // The float overload includes both bounds, so the speed falls between 1.0 and
                    // 1.5.
                    nav.speed = Random.Range(1.0f, 1.5f);
                    Invoke("FindNewTarget", 2f);
                }
                else
                {
                    target = player;
                }
            
        facePlayer = false;
    }

	void Update () {
		// EnemyHealth.Death sets target to null while health is at or below zero, so this check
		// also keeps SetDestination from running with that null target.
		if(enemyHealth.currentHealth > 0 && playerHealth.currentHealth > 0)
		{
			if(facePlayer)
			{
				target = player;
				nav.speed = 3f;
			}
            // Any hit makes health differ from startingHealth, for example 40 dropping to 30, and
            // that sends a wandering zombie after the player.
            if (facePlayer == false && type == EnemyType.Zombie && enemyHealth.currentHealth != enemyHealth.startingHealth)
            {
                target = player;
                nav.speed = 3.5F;
            }
            if (!playerHealth.isDead)
            nav.SetDestination (target.position);
		}
		else
		{
			// OnSpawned re-enables the agent when the pool reuses this enemy.
			nav.enabled = false;
		}
	}

}
