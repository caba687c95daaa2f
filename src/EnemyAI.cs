/*
 * Each frame, chooses between chasing the player and wandering among random waypoints, and hands
 * the chosen transform to EnemyMovement.SetTarget through SendMessage.
 */
using UnityEngine;
using PathologicalGames;

public class EnemyAI : MonoBehaviour {


	public GameObject player;
	public Transform[]  zielPunkte;

	public NavMeshAgent agent { get; private set;}
	private float distanz;
	private int zielIndex;
	private float timerNeuesZiel;
	public float intervallNeuesZiel = 5f;

	// Use this for initialization
	void Start () {
		agent = GetComponentInChildren<NavMeshAgent> ();
	
	}
	
	// Update is called once per frame
	void Update () {

		// A squared distance under 50 means closer than about 7.07 units, and a positive dot
		// product means the player is in front of the enemy's facing.
		if ((player.transform.position - transform.position).sqrMagnitude < 50
			&& Vector3.Dot ((player.transform.position - transform.position).normalized, transform.forward) > 0) { //wenn dot produkt größer 0
			Verfolgen ();
		} else {
			FollowWaypoint ();
		}
	}

	void FollowWaypoint () {

		agent.speed = 0.5f;
		// The timer runs only while wandering, so with the default of 5 a new waypoint is picked
		// after every 5 seconds spent wandering.
		timerNeuesZiel += Time.deltaTime;
		if (timerNeuesZiel >= intervallNeuesZiel) {
			timerNeuesZiel = 0;
			// The int overload of Random.Range excludes its upper bound, so the index stays within
			// the array.
			zielIndex = Random.Range (0, zielPunkte.Length);
			SendMessage ("SetTarget", zielPunkte [zielIndex].transform);
		}
	}

	void Verfolgen () {
		agent.speed = 0.7f;
		SendMessage ("SetTarget", player.transform);

	}

}
