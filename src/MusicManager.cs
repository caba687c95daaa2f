/*
 * Switches the GameObject's AudioSource between the menu and in-game clips. SetMusic does nothing
 * for any location string other than "menu" or "game".
 */
using UnityEngine;

public class MusicManager : MonoBehaviour 
{
	public AudioClip menuClip;
	public AudioClip ingameClip;

	void Start () 
	{
		gameObject.audio.Play();
	}

	public void SetMusic(string _location)
	{
		if(_location == "menu")
		{
			gameObject.audio.Stop();
			gameObject.audio.clip = menuClip;
			gameObject.audio.Play();
		}
		if(_location == "game")
		{
			gameObject.audio.Stop();
			gameObject.audio.clip = ingameClip;
			gameObject.audio.Play();
		}
	}
}
