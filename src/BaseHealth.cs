/*
 * Tracks a building's hit points, shows them in a UI text followed by a percent sign, and
 * deactivates the building's GameObject once health reaches zero or below. TakeDamage subtracts
 * damage and refreshes the label, and Repair restores startingHealth. After the building breaks,
 * TakeDamage ignores further hits.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class BaseHealth : MonoBehaviour {

	public int startingHealth = 100;                            // The amount of health the building starts the game with.
	public int currentHealth;                                   // The current health the building has.
	public AudioClip deathClip;

	public List<Transform> listOfAttackers;		
	private int atkCount = 0;

	AudioSource baseAudio;                                      // Reference to the AudioSource component.
	public bool isBroken = false;  
	public Animator anim;
	public int dmgPerAttacker = 5;
	public float dmgIntervall;
	private float dmgTimer = 0f;

	public Text statusWindow;  


	void Awake () {
		baseAudio = GetComponent <AudioSource> ();
		currentHealth = startingHealth;
		anim = GetComponentInChildren<Animator> ();
	}

	public void TakeDamage (int amount)
	{
		if(isBroken)
			return;

		currentHealth -= amount;

		statusWindow.text = currentHealth + "%";

		if(currentHealth <= 0)
		{
			Breake();

		}
	}

	public void Repair()
	{
			currentHealth = startingHealth;
			statusWindow.text = currentHealth + "%";
	}

	void Breake ()
	{
		isBroken = true;

		// FindGameObjectsWithTag does not return inactive objects, so after this
		// EnemyMovement.AddAllBuildings no longer lists this building as a target.
		gameObject.SetActive (false);
	}

}
