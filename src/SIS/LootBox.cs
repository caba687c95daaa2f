/*
 * When the player enters its trigger, it adds 5 + 5 × currentDay coins through DBManager and
 * returns the box to the "Loot" pool.
 */
using UnityEngine;
using PathologicalGames;

namespace SIS
{
	public class LootBox : MonoBehaviour 
	{
		public EnemyManager enemyManager;

		void Awake ()
		{
			enemyManager = GameObject.Find("WaveManager").GetComponent<EnemyManager>();
		}

		void OnTriggerEnter (Collider other) 
		{
			if(other.tag == "Player")
			{
				// For example, on day 2 the player receives 5 + 10 = 15 coins.
				DBManager.IncreaseFunds("coins", 5 + (enemyManager.currentDay*5));
				PoolManager.Pools["Loot"].Despawn (this.gameObject.transform);
			}
		}
	}
}
