/*
 * Tracks the player's hit points, flashes a damage overlay and updates the heart icons on each
 * hit. When health reaches zero, it marks the player dead, plays the death clip and tells the
 * EnemyManager to end the round. Awake finds the wave and game managers by GameObject name and the
 * camera shake on the main camera. Respawn restores full health, hearts, movement and shooting,
 * hides the game-over screen and resets the time scale.
 */
using UnityEngine;
using UnityEngine.UI;
using SIS;

public class PlayerHealth : MonoBehaviour 
{
	public int startingHealth = 4;
	public int currentHealth;
	public Slider healthSlider;
	public Image damageImage;
	public float flashSpeed = 5f;
	public Color flashColour = new Color(1f, 0f, 0f, 0.1f);
	public AudioClip deathClip;
	public PlayerInventory playerInventory;
	public GameObject[] uiHeart;

	Animator anim;
	AudioSource playerAudio;
	PlayerMovement playerMovement;
	PlayerShooting playerShooting;
	public bool isDead;
	bool damaged;
	public GameObject gameOverscreen;
	public EnemyManager enemyManager;
	public GameManager gameManager;
	public CameraShake camShake;

	void Awake ()
	{
		anim = GetComponent <Animator> ();
		playerAudio = GetComponent <AudioSource> ();
		playerMovement = GetComponent <PlayerMovement> ();
		playerShooting = GetComponentInChildren <PlayerShooting> ();
		playerInventory = GetComponent<PlayerInventory>();
		enemyManager = GameObject.Find("WaveManager").GetComponent<EnemyManager>();
		camShake = Camera.main.GetComponent<CameraShake>();
		currentHealth = startingHealth;
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	void Update ()
	{
		// TakeDamage sets damaged and every Update clears it, so the overlay shows the full flash
		// colour for one frame and then fades toward clear at flashSpeed.
		if(damaged)
		{
			damageImage.color = flashColour;
		}
	        else
	        {
		          damageImage.color = Color.Lerp (damageImage.color, Color.clear, flashSpeed * Time.deltaTime);
	        }
		damaged = false;
	}

	public void TakeDamage (int amount)
	{
		damaged = true;
		currentHealth -= amount;
		camShake.getDmgShake();
		playerAudio.Play ();
		// The isDead check stops Death from running again for hits taken while already dead.
		if(currentHealth <= 0 && !isDead)
			Death ();
		
		SetHearts(currentHealth);
	}

	public void getHeal(int _amount)
	{
		// Healing is capped at startingHealth: with 3 health, a max of 4 and a heal of 2, health
		// becomes 4. The hearts are not refreshed here.
		currentHealth += _amount;
		if (currentHealth > startingHealth)
		{
			currentHealth = startingHealth;
		}
	}

	public void SetHearts(int _currentHealth)
	{
		// Hearts 0 to health-1 are switched on. The second loop counts down from startingHealth
		// and switches off the rest: health 2 of 4 hides hearts 3 and 2.
		for(int i = 0; i <_currentHealth; i++)
		{
			uiHeart[i].SetActive(true);
		}

		for(int i = startingHealth;i > _currentHealth && i > 0; i--)
		{
			uiHeart[i -1].SetActive(false);
		}
	}

	public void Respawn ()
	{
		isDead = false;
		currentHealth = startingHealth;
		SetHearts(currentHealth);
		playerMovement.enabled = true;
		playerShooting.enabled = true;
		gameOverscreen.SetActive(false);

		// Sets the time scale back to 1 so gameplay runs at normal speed.
		Time.timeScale = 1;
	}

	void Death ()
	{
		isDead = true;

		playerShooting.DisableEffects ();

		playerAudio.clip = deathClip;
		playerAudio.Play ();
		enemyManager.Endround();
	}
}
