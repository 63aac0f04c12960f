// Stand-in for the Tapjoy SDK (namespace TapjoyUnity): the offer wall shows nothing and grants nothing.
namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static void SetUserID(string userId)
		{
		}

		public static void ShowOffers()
		{
		}
	}
}
