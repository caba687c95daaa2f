// Stand-in for the shop package's purchase manager (SIS IAPManager): coin-priced items are paid
// from the saved coins; real-money items go to the billing stand-in (OnePF.OpenIAB), which
// answers unpaid.
using System;
using OnePF;
using UnityEngine;

namespace SIS
{
	public class IAPManager : MonoBehaviour
	{
		public static event Action<string> purchaseSucceededEvent;
		public static event Action<string> purchaseFailedEvent;
		public static event Action<string> inventoryRequestFailedEvent;

		// There is no store to ask for its inventory.
		void Start()
		{
			if (inventoryRequestFailedEvent != null)
				inventoryRequestFailedEvent("The store's inventory could not be requested: no store is reachable.");
		}

		// The buy button.
		public void PurchaseProduct(string _id)
		{
			IAPItem item = ShopManager.GetIAPItem(_id);
			string failure = null;
			if (item == null)
				failure = _id + " is not in the shop.";
			else if (item.locked)
				failure = _id + " is still locked.";
			else if (item.type != IAPType.consumableVirtual && item.type != IAPType.nonConsumableVirtual)
				failure = OpenIAB.purchaseProduct(_id) ? null : "Purchase of " + _id + " failed: the payment was not made.";
			else if (DBManager.GetFunds("coins") < item.price)
				failure = "Not enough coins for " + _id + ": it costs " + item.price + ".";
			else
				DBManager.IncreaseFunds("coins", -item.price);
			if (failure != null)
			{
				if (purchaseFailedEvent != null)
					purchaseFailedEvent(failure);
				return;
			}
			if (item.type == IAPType.nonConsumableVirtual)
				DBManager.SetToPurchased(_id);
			if (purchaseSucceededEvent != null)
				purchaseSucceededEvent(_id);
		}
	}
}
