/*
 * Provides static calls that tag Tapjoy with the player's account ID, then show the native offer
 * wall or open an offer wall URL read from the tip table.
 */
using UnityEngine;
using TapjoyUnity;

public class TapjoyManager : MonoBehaviour 
{

	static public string app_id_str = string.Empty;
	static public string secret_id_str = string.Empty;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	static public void InitialTapjoy()
	{
	}

	static public void ShowOfferWall()
	{
		Tapjoy.SetUserID( CommonData.player_online_info.AccountID.ToString() );
		Tapjoy.ShowOffers();
	}

	static public void OpenWebOfferWall()
	{
		Tapjoy.SetUserID( CommonData.player_online_info.AccountID.ToString() );
		string url = U3dCmn.GetWarnErrTipFromMB(338);
		Application.OpenURL(url);
	}
}
