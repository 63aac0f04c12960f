// Stand-in for the Facebook plugin (Prime31 FacebookManager, FacebookAndroid): sharing is not available; the share dialog reports failure.
using System;

namespace Prime31
{
	public static class FacebookManager
	{
		public static event Action sessionOpenedEvent;
		public static event Action<P31Error> shareDialogFailedEvent;
		public static event Action<string> shareDialogSucceededEvent;

		internal static void ShareFailed(string reason)
		{
			shareDialogFailedEvent?.Invoke(new P31Error(reason));
		}
	}

	public class FacebookShareContent
	{
		public string contentURL;
		public string title;
		public string imageURL;
		public string description;
	}

	public static class FacebookAndroid
	{
		public static void showFacebookShareDialog(FacebookShareContent content)
		{
			FacebookManager.ShareFailed("Facebook is not available");
		}
	}
}
