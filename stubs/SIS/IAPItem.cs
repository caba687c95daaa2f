// Stand-in for the shop package's item and item types (SIS IAPItem, IAPType): an item of the
// catalogue, with its group, coin price and the player data it needs to unlock.
namespace SIS
{
	public enum IAPType
	{
		consumable,
		nonConsumable,
		subscription,
		consumableVirtual,
		nonConsumableVirtual
	}

	public class IAPItem
	{
		public string id;
		public IAPType type;
		public string group;
		public int price;
		public string requirementKey;
		public int requirementValue;
		public bool locked;

		public IAPItem(string _id, IAPType _type, string _group, int _price, string _requirementKey = null, int _requirementValue = 0)
		{
			id = _id;
			type = _type;
			group = _group;
			price = _price;
			requirementKey = _requirementKey;
			requirementValue = _requirementValue;
			locked = _requirementKey != null;
		}

		// Marks it owned; false also tells the player.
		public void Purchased(bool _hideMessage)
		{
			DBManager.SetToPurchased(id);
			if (!_hideMessage)
				ShopManager.ShowMessage(id + " purchased");
		}
	}
}
