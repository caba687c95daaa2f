// Stand-in for the shop package's save store (SIS DBManager): player data, coin funds, purchased
// and selected items, all kept in PlayerPrefs.
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

namespace SIS
{
	public class DBManager : MonoBehaviour
	{
		static DBManager instance;

		public static DBManager GetInstance()
		{
			return instance;
		}

		void Awake()
		{
			instance = this;
		}

		// After every Awake, so that the shop's catalogue is there.
		void Start()
		{
			Init();
		}

		// Writes the defaults: the free items of the catalogue are owned.
		public void Init()
		{
			if (!ShopManager.GetInstance())
				return;
			foreach (IAPItem item in ShopManager.GetInstance().items)
			{
				if (item.price == 0 && item.type == IAPType.nonConsumableVirtual)
					SetToPurchased(item.id);
			}
		}

		public static JSONNode GetPlayerData(string _key)
		{
			return new JSONNode { Value = PlayerPrefs.GetString("data_" + _key) };
		}

		public static void SetPlayerData(string _key, JSONNode _value)
		{
			PlayerPrefs.SetString("data_" + _key, _value.Value);
		}

		public static int IncrementPlayerData(string _key, int _value)
		{
			int value = GetPlayerData(_key).AsInt + _value;
			SetPlayerData(_key, new JSONData(value));
			return value;
		}

		public static int GetFunds(string _currency)
		{
			return PlayerPrefs.GetInt("funds_" + _currency);
		}

		public static void IncreaseFunds(string _currency, int _value)
		{
			PlayerPrefs.SetInt("funds_" + _currency, GetFunds(_currency) + _value);
		}

		public static bool isPurchased(string _id)
		{
			return PlayerPrefs.GetInt("purchased_" + _id) == 1;
		}

		public static void SetToPurchased(string _id)
		{
			PlayerPrefs.SetInt("purchased_" + _id, 1);
		}

		// One selection a group; returns the one it replaces, if any.
		public static string SetToSelected(string _group, string _id)
		{
			string previous = PlayerPrefs.GetString("selected_" + _group);
			string groups = PlayerPrefs.GetString("selectedGroups");
			if (!("," + groups + ",").Contains("," + _group + ","))
				PlayerPrefs.SetString("selectedGroups", groups == "" ? _group : groups + "," + _group);
			PlayerPrefs.SetString("selected_" + _group, _id);
			return previous;
		}

		// Group to selected ids.
		public static Dictionary<string, List<string>> GetAllSelected()
		{
			Dictionary<string, List<string>> selected = new Dictionary<string, List<string>>();
			foreach (string group in PlayerPrefs.GetString("selectedGroups").Split(','))
			{
				if (group != "")
					selected[group] = new List<string> { PlayerPrefs.GetString("selected_" + group) };
			}
			return selected;
		}

		public static void ClearAll()
		{
			PlayerPrefs.DeleteAll();
		}
	}
}
