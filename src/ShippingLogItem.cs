/*
 * Shows one ship log entry (time, name, guild, and a water icon when bCanWater7 is 1) and keeps
 * the entry for its two click handlers.
 */
using UnityEngine;
using GAMECMD;
using CMNCMD;

public class ShippingLogItem : MonoBehaviour {

	//时间
	public UILabel time_label;
	//玩家名字
	public UILabel name_label;
	//工会名字
	public UILabel guild_label;
	//浇水icon
	public GameObject water_icon;

	//物体当前数据
	private WishTreeLog now_data;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitialData(WishTreeLog log_data)
	{
		now_data = log_data;

		time_label.text = DataConvert.TimeIntToSMPStr(log_data.nTime2);
		name_label.text = DataConvert.BytesToStr(log_data.szName4);
		guild_label.text = DataConvert.BytesToStr(log_data.szGuildName6);
		if(log_data.bCanWater7 == 1)
		{
			water_icon.SetActive(true);
		}
		else
		{
			water_icon.SetActive(false);
		}
	}

	public void WaterOther()
	{
		// Sends DismissPanel through U3dCmn.SendMessage to the OceanTrade/ShippingLogWin target,
		// closing the log before requesting the logged player's ship data by AccountID1.
		U3dCmn.SendMessage("OceanTrade/ShippingLogWin","DismissPanel",null);
		FriendManager.instance.ReqOtherTreeData(now_data.AccountID1);
	}

	public void OpenPlayerCardWin()
	{
		PlayerInfoManager.instance.OpenPlayerCardWin(now_data.AccountID1,true);
	}
}
