// Stand-in for Google Play billing (Prime31 GoogleIAB): answers unpaid; every purchase fails, and only a test's own call raises success.
using System;

namespace Prime31
{
	public static class GoogleIAB
	{
		/// <summary>Raised with the product id and the reason when a purchase ends without payment.</summary>
		public static event Action<string, string> purchaseFailedEvent;
		/// <summary>Raised with the product id only by <see cref="SucceedPurchaseForTest"/>.</summary>
		public static event Action<string> purchaseSucceededEvent;

		public static void init(string publicKey)
		{
		}

		public static void queryInventory(string[] skus)
		{
		}

		public static void purchaseProduct(string sku)
		{
			purchaseFailedEvent?.Invoke(sku, "billing is not available");
		}

		public static void consumeProduct(string sku)
		{
		}

		/// <summary>For tests only (nothing in the game, host or settings calls it): reports the purchase of sku as paid.</summary>
		public static void SucceedPurchaseForTest(string sku)
		{
			purchaseSucceededEvent?.Invoke(sku);
		}
	}
}
