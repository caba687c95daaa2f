// Stand-in for the shop package's shop (SIS ShopManager): the catalogue, messages to the player,
// unlocking by player data and the select button.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SIS
{
	public class ShopManager : MonoBehaviour
	{
		static ShopManager instance;
		public static event Action<string> itemSelectedEvent;
		public static event Action<string> itemDeselectedEvent;
		public List<IAPItem> items = new List<IAPItem>();

		public static ShopManager GetInstance()
		{
			return instance;
		}

		void Awake()
		{
			instance = this;
			UnlockItems();
		}

		public static IAPItem GetIAPItem(string _id)
		{
			return instance.items.Find(item => item.id == _id);
		}

		public static void ShowMessage(string _text)
		{
			Debug.Log("Shop: " + _text);
		}

		// Unlocks the items whose required player data the saves now meet.
		public static void UnlockItems()
		{
			if (!instance)
				return;
			foreach (IAPItem item in instance.items)
			{
				if (item.locked && DBManager.GetPlayerData(item.requirementKey).AsInt >= item.requirementValue)
				{
					item.locked = false;
					ShowMessage(item.id + " unlocked");
				}
			}
		}

		// The select button: only an owned item, one a group.
		public void SelectItem(string _id)
		{
			IAPItem item = GetIAPItem(_id);
			if (item == null || !DBManager.isPurchased(_id))
			{
				ShowMessage(_id + " is not owned");
				return;
			}
			string previous = DBManager.SetToSelected(item.group, _id);
			if (previous != "" && previous != _id && itemDeselectedEvent != null)
				itemDeselectedEvent(previous);
			if (itemSelectedEvent != null)
				itemSelectedEvent(_id);
		}
	}
}
