using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;

public class ChildCount : MonoBehaviour {

	public Transform waveManager;

	public Text zombyCount;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// EnemyManager.SpawnUnit caps spawning on this same pool count.
		zombyCount.text = "Zombies :" + PathologicalGames.PoolManager.Pools ["Enemy"].Count;
	}
}
