/*
 * Shows a player's card in a popup much like the chat version but without private chat. OpenWindow
 * places the prefab at a depth from CommonData.GetDepth. InitialData fills the labels and stores
 * the card in now_data, which the button handlers read afterwards. DismissPanel gives the z depth
 * back to SubDepth and destroys the window.
 */
using UnityEngine;

public class PlayerSmpInfoWin : MonoBehaviour {

	public UILabel char_name_label;	
	public UILabel guild_name_label;		
	public UILabel force_label;	
	public UIImageButton mail_btn;	
	public GameObject guild_info_btn;	
	public GameObject add_friend_btn;		

	public GAMECMD.STC_GAMECMD_GET_PLAYER_CARD_T now_data;	

	// Use this for initialization
	void Awake () {
		// Only iPhone and iPad get a scale; any other device keeps the prefab's scale.
		if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public static GameObject OpenWindow()
	{		
		GameObject obj = U3dCmn.GetObjFromPrefab("CharInfo/PlayerSmpInfoWin");
		if(obj != null)
		{
			// The z position holds the depth that DismissPanel later passes to SubDepth.
			obj.transform.localPosition = new Vector3(0,0,CommonData.GetDepth());
		}		
		return obj;
	}

	void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(this.gameObject);
	}

	public void InitialData(GAMECMD.STC_GAMECMD_GET_PLAYER_CARD_T data)
	{
		now_data = data;
		char_name_label.text = DataConvert.BytesToStr(data.szName4)+" Lv."+data.nLevel5;
		guild_name_label.text = DataConvert.BytesToStr(data.szGuildName12);
		force_label.text = U3dCmn.GetNumStr(data.nArmyForce9);

		// On the local player's own card, mail is greyed out with its collider disabled and
		// add-friend is hidden.
		if(data.nAccountID2 == CommonData.player_online_info.AccountID)
		{
			mail_btn.target.spriteName = "button_disable";
			mail_btn.GetComponent<Collider>().enabled = false;			
			add_friend_btn.SetActive(false);
		}

		// A guild ID of zero or less means no guild, so the guild info button is hidden.
		if(data.nGuildID10 > 0)
		{			
			guild_info_btn.SetActive(true);
		}
		else
		{
			guild_info_btn.SetActive(false);
		}
	}

	public void WriteEmail()
	{
		GameObject obj =  WriteMessageWin.OpenWindow();
		if(obj != null)
		{
			UIInput input = obj.GetComponent<WriteMessageWin>().recv_input;
			input.text = DataConvert.BytesToStr(now_data.szName4);
			// The recipient is locked to the shown player's name.
			input.enabled = false;
		}
	}

	public void OpenGuildInfoWin()
	{
		GuildManager.instance.ShowGuildDetailWin(now_data.nGuildID10);
	}

	public void AddFriend()
	{
		SNSWin.account_id = now_data.nAccountID2;
		SNSWin.OpenWindow();
	}

	public void LoadGoods()
	{		
		DismissPanel();

		// For the player's own card, other_shipping_id keeps whatever value it had before, and the
		// trade window opens anyway.
		if(now_data.nAccountID2 != CommonData.player_online_info.AccountID){			
			OceanTradeWin.other_shipping_id = now_data.nAccountID2;
		}
		OceanTradeWin.OpenWindow();
	}
}
