// Stand-in for the AppsFlyer analytics SDK: every call does nothing.
public static class AppsFlyer
{
	public static void setAppsFlyerKey(string key)
	{
	}

	public static void setAppID(string appId)
	{
	}

	public static void init(string key, string callbackObject)
	{
	}

	public static void trackAppLaunch()
	{
	}

	public static void setCustomerUserID(string userId)
	{
	}
}
