/*
 * Connects the Prime31 Facebook plugin to the game: OnEnable and OnDisable add and remove handlers
 * for the session and share dialog events, and a successful share requests a free gem claim.
 * ShareForFacebook opens the Android share dialog with content built from the config map, and
 * UploadFBAccount sends an account name to the game server.
 */
using UnityEngine;
using System;
using Prime31;

public class FBManager : MonoBehaviour
{
	public static bool FB_LOGIN = false;

	void OnEnable()
	{
		// Listen to the session and share dialog events
		FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
		FacebookManager.shareDialogFailedEvent += shareDialogFailedEvent;
		FacebookManager.shareDialogSucceededEvent += shareDialogSucceededEvent;
	}
	
	void OnDisable()
	{
		// Remove all the event handlers
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
		// Removing here the handlers added in OnEnable keeps the static plugin events from calling
		// a disabled or destroyed manager.
		FacebookManager.shareDialogFailedEvent -= shareDialogFailedEvent;
		FacebookManager.shareDialogSucceededEvent -= shareDialogSucceededEvent;
	}
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void completionHandler( string error, object result )
	{
		if( error != null )
		{
			Debug.LogError( error );
		}
		else
		{
			Utils.logObject( result );
		}
	}

	void sessionOpenedEvent()
	{
	}
	
	void shareDialogFailedEvent( P31Error error )
	{
		Debug.Log( "shareDialogFailedEvent: " + error );
	}
	
	void shareDialogSucceededEvent( string postId )
	{
		FreeGemManager.Instance.ReqClaimFreeGem(1);
	}

	void dialogCompletedWithUrlEvent( string url ) {
		FreeGemManager.Instance.ReqClaimFreeGem(1);
	}

	static public void ShareForFacebook() {
		// Nothing is shared unless both APPID and APPNAME are configured; the store link is built
		// from APPID, and FACEBOOK_URL, when present, overrides the default image.
		if(CommonMB.Config_Map.Contains("APPID" )&& CommonMB.Config_Map.Contains("APPNAME" ))
		{
			string my_app_id = (string)CommonMB.Config_Map["APPID"];
			string title = (string)CommonMB.Config_Map["APPNAME"];
			string url = "https://play.google.com/store/apps/details?id="+my_app_id;
			string imageURL = "http://www.gamehost.example/icon/icon_ae_android.png";
			if(CommonMB.Config_Map.Contains("FACEBOOK_URL") ) imageURL = (string)CommonMB.Config_Map["FACEBOOK_URL"];
			var content = new FacebookShareContent()
			{
				contentURL = url,
				title = title,
				imageURL = imageURL,
				description = "Online strategy game,combat with thousands of players!"
			};
			FacebookAndroid.showFacebookShareDialog( content );
		}

	}

	static public void LoginFacebook()
	{
		FB_LOGIN = true;
	}
	
	public void UploadFBAccount(string fb_account)
	{
		GAMECMD.CTS_GAMECMD_UPLOAD_FACEBOOK_ACCOUNT_T cmd;

		cmd.nCmd1 = 6;
		cmd.nGameCmd2 = 1020;
		// The account string is converted to bytes for the command struct, and the loading entry
		// is keyed by the same 1020 that is sent as nGameCmd2.
		cmd.szFacebookAccount4 = DataConvert.StrToBytes(fb_account);	
		TcpMsger.SendLogicData(cmd);
		LoadingManager.instance.AddLoadingCmd(1020);
	}
}
