using UnityEngine;

/// <summary>
/// The player's look: one body model dressed in the skin's texture, one cape, one hat and one gun
/// model shown at a time. The gun also sets the shot's damage and fire rate.
/// </summary>
public class Skin : MonoBehaviour
{
	public GameObject[] models;
	public Texture2D[] skinTextures;
	public GameObject[] capes;
	public GameObject[] hats;
	public GameObject[] weapons;

	PlayerShooting playerShooting;

	void Awake ()
	{
		playerShooting = GetComponentInChildren<PlayerShooting>();
	}

	public void SetSkin (string _skin, string _model)
	{
		ShowOnly(models, _model);
		foreach (GameObject model in models)
		{
			if (model.name != _model)
				continue;
			foreach (Texture2D texture in skinTextures)
			{
				if (texture.name == _skin)
					model.GetComponent<Renderer>().material.mainTexture = texture;
			}
		}
	}

	// "cape_none" matches no cape, so all are hidden.
	public void SetCape (string _cape)
	{
		ShowOnly(capes, _cape);
	}

	public void SetHat (string _hat)
	{
		ShowOnly(hats, _hat);
	}

	public void SetWeapon (string _weapon)
	{
		ShowOnly(weapons, _weapon);
		playerShooting.SetWeaponType(_weapon);
	}

	void ShowOnly (GameObject[] _set, string _name)
	{
		foreach (GameObject item in _set)
		{
			item.SetActive(item.name == _name);
		}
	}
}
