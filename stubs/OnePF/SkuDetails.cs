// Stand-in for the OpenIAB billing plugin (OnePF): a store product's details, and the billing
// itself, which here answers every real-money purchase unpaid.
namespace OnePF
{
	public class SkuDetails
	{
		public string Sku;
		public string Title;
		public string Description;
		public string Price;
	}

	public static class OpenIAB
	{
		// No store here: only a test's own call may set a purchase paid.
		public static bool paymentsAccepted;

		public static bool purchaseProduct(string _sku)
		{
			return paymentsAccepted;
		}
	}
}
