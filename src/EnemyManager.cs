/*
 * Runs the enemy waves of one day. Awake loads the day number from SIS.DBManager player data.
 * StartWaves calls Spawn repeatedly, and each call runs GoWave, which spawns a growing number of
 * units until wavesPerDay is passed and spawning stops. SpawnUnit takes enemies from the "Enemy"
 * pool and registers each one with PlayerShooting.
 */
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;


public class EnemyManager : MonoBehaviour {

	public PlayerHealth playerHealth;
	public UnityEngine.GameObject enemy_special;
	public UnityEngine.GameObject enemy_zombieM;
	public UnityEngine.GameObject enemy_zombieF;
	public UnityEngine.Transform[] spawnPoints;
	public float spawnTime = 4f;

	public float spawnTimeStart = 7f;
	private float spawnDelay;
	public int currentDay = 1;
	private int currentWave = 1;
	public int waveCount = 1;
    private PlayerShooting pShooting;
    private UnityEngine.Transform goEnemy;
	public bool isSpawning = false;
	private int count_pumpkin;
	private int count_zomM;
	private int count_zomF;
	private int stackZombieWave;
    public Animator uiAnimator;
    public Text splashLabel;

	public float timerSpawn = 0;

	public int wavesPerDay; //number of waves per day
	public GameManager gameManager;

	void Awake()
	{
		pShooting = GameObject.FindGameObjectWithTag ("Player").GetComponentInChildren<PlayerShooting> ();

		// A stored value of 0 is treated as unset, so the day becomes 1 and that value is saved.
		currentDay = SIS.DBManager.GetPlayerData ("day").AsInt;
		if (currentDay == 0) {
			currentDay = 1;
			SIS.DBManager.SetPlayerData ("day", new SimpleJSON.JSONData (1));
		}
		Debug.Log (currentDay);


	}

    public void StartWaves()
    {
        Debug.Log("start wave");
        isSpawning = true;
        currentWave = 1;
        // The first Spawn call comes after 2 seconds, and later calls come every spawnTime seconds
        // (4 by default).
        InvokeRepeating("Spawn", 2f, spawnTime);
    }

    public void EndWaves()
    {
        isSpawning = false;
        CancelInvoke("Spawn");
        Debug.Log("Stoped spawning");
    }

    void Spawn ()
	{
		// If the player has no health left...
        if(playerHealth.currentHealth <= 0f)
		{
			// ... exit the function.
			return;
		}


		GoWave (currentDay, currentWave, stackZombieWave);

		timerSpawn = 0f;
	}

    void SplashLabel(string _text)
    {
        splashLabel.text = _text;
        uiAnimator.SetTrigger("NextWaveLabel");
    }

	void GoWave(int _day, int _wave, int _stackZombieWave)
	{
        Debug.Log("switing day & wave +++  day: " + _day + " / wave: " + _wave);

		// With wavesPerDay set to 3, the calls spawn 1, 2 and then 3 units while waveCount rises
		// to 4. The next call then ends the waves and resets waveCount to 1.
		if (waveCount <= wavesPerDay) {
			for (int i = 0; i < waveCount; i++) {

				// The int Random.Range(1, 2) always returns 1, so this call spawns type 1. The
				// spawn index is 0 to 3, so spawnPoints needs at least four entries.
				SpawnUnit (Random.Range (1, 2), Random.Range (0, 4)); //togle for different enemies

				// The roll is an int from 1 to 99, so 10 of its 99 values pass, a chance of about
				// 10.1%.
				if (Random.Range (1, 100) <= 10) {						//10% chance for 2nd enemy per spawn						
					SpawnUnit (0, Random.Range (0, 4));
				}

			}
			waveCount++;
		}else {
			EndWaves();
			waveCount = 1;
			}		

	}

	public void Endround(){
		// Endround clears the enemies already on the map before it stops spawning and resets the
		// wave count.
		pShooting.KillAllEnemies();
		EndWaves ();
        waveCount = 1;
	}

    public void SpawnUnit(int _type, int _spawnPointID)
    {
        // No unit is spawned while 10 or more pooled enemies are active. Each unit skipped this
        // way is counted in stackZombieWave.
        if (PoolManager.Pools["Enemy"].Count < 10) //maximum enemys on the map
        {
            switch (_type)
            {
                case 0:
                    goEnemy = enemy_special.transform;
                    break;
                case 1:
                    goEnemy = enemy_zombieM.transform;
                    break;
                case 2:
                    goEnemy = enemy_zombieF.transform;
                    break;
            }
            Transform enemy = PoolManager.Pools["Enemy"].Spawn(goEnemy, spawnPoints[_spawnPointID].position, spawnPoints[_spawnPointID].rotation);
           
            
            // The enemy is registered here so the player can target it. EnemyHealth.Death removes
            // it again.
            pShooting.AddTarget(enemy);
        }
        else
        {
            stackZombieWave++;
        }
    }
}
