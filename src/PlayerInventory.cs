/*
 * Holds the player's bomb count and mirrors the medkit count kept in player data. The medkit
 * button is shown only while at least one medkit remains.
 */
using UnityEngine;
using SIS;
using SimpleJSON;


public class PlayerInventory : MonoBehaviour 
{
	public int amtBombs = 5;
	public int amtMediKits;
	public PlayerHealth playerHealth;
	public GameObject mediKitsButton;

	public void Start ()
	{

	}
	
	public void ChangeBombAmt ()
	{
		amtBombs--;
	}

	/// <summary>
	/// A negative _amt lowers the stored total; the sum is written back as JSON data.
	/// </summary>
	public void ChangeMediKitAmt (int _amt)
	{
		// Medkits are stored in player data; amtMediKits follows them and drives the button.
		int mediKitsTemp = DBManager.GetPlayerData("medikits").AsInt;
		DBManager.SetPlayerData("medikits", new JSONData(mediKitsTemp + _amt));
	}

	void HandleHealthButton()
	{
		// This runs every frame from Update, so a change made through ChangeMediKitAmt shows on
		// the button by the next frame.
		amtMediKits = DBManager.GetPlayerData("medikits").AsInt;
		if(amtMediKits < 1)
		{
			mediKitsButton.SetActive(false);
		}
		else
		{
			mediKitsButton.SetActive(true);
		}
	}

	void Update ()
	{
		HandleHealthButton();
	}
}
