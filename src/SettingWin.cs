using UnityEngine;
using GAMECMD;
using CMNCMD;

/// <summary>
/// Settings: the account (register a mail account, change the password), the gift code, the terms,
/// the VIP badge switch (SET_VIP_DISPLAY 1018, reply HideVipRst) and the help pages (one HelpItem
/// per HelpInfo row). A window's help button sets its Open* flag and calls OpenWindow, which then
/// opens on the help pages, at that topic's page where HELP_TYPE names it.
/// </summary>
public class SettingWin : MonoBehaviour
{
	public static bool OpenHelpForce, OpenHelpArena, OpenHelpBT, OpenHelpAlliance, OpenHelpLimitShop, OpenMarket,
		OpenRiseofEmpire, OpenCampaign, OpenDestroyer, OpenAircraftCarrier, OpenAllianceCrystal, OpenDragonTamer;

	public UILabel account_label;
	public GameObject register_btn;
	public GameObject modify_pass_btn;
	public UICheckbox vip_check;
	public UICheckbox help_tab;
	public UIGrid help_grid;
	public GameObject help_item;
	public GameObject help_content_obj;
	public UILabel help_title_label;
	public UILabel help_content_label;

	void Awake()
	{
		if (U3dCmn.GetDeviceType() == DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if (U3dCmn.GetDeviceType() == DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}
	}

	public static GameObject OpenWindow()
	{
		GameObject obj = U3dCmn.GetObjFromPrefab("Setting/SettingWin");
		if (obj != null)
		{
			obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
			SettingWin win = obj.GetComponent<SettingWin>();
			win.InitialData();
			win.ShowAskedHelp();
		}
		return obj;
	}

	void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}

	/// <summary>
	/// Also called by RegisterAccountWin once a mail account is bound.
	/// </summary>
	public void InitialData()
	{
		bool binded = CommonData.player_online_info.BindMail == (byte)ISRegister.BINDED;
		account_label.text = CommonData.player_online_info.AccountName;
		register_btn.SetActive(!binded);
		modify_pass_btn.SetActive(binded);
		vip_check.isChecked = CommonData.player_online_info.ShowVip != 0;

		U3dCmn.DeleteChildObj(help_grid.gameObject);
		for (int i = 0; i < CommonMB.HelpInfo_List.Count; i++)
		{
			GameObject item = NGUITools.AddChild(help_grid.gameObject, help_item);
			item.name = string.Format("item{0:D2}", i);
			HelpItem help = item.GetComponent<HelpItem>();
			help.setting_win = this;
			help.InitialData(CommonMB.HelpInfo_List[i]);
		}
		help_grid.Reposition();
		help_content_obj.SetActive(false);
	}

	/// <summary>
	/// Consumes the Open* flags. Only rise of empire, alliance assist and market have a HELP_TYPE
	/// id; the other topics open the list of help pages.
	/// </summary>
	void ShowAskedHelp()
	{
		bool asked = OpenHelpForce || OpenHelpArena || OpenHelpBT || OpenHelpAlliance || OpenHelpLimitShop || OpenMarket
			|| OpenRiseofEmpire || OpenCampaign || OpenDestroyer || OpenAircraftCarrier || OpenAllianceCrystal || OpenDragonTamer;
		uint help_id = 0;
		if (OpenRiseofEmpire) help_id = (uint)HELP_TYPE.RISEOFEMPIRE;
		else if (OpenHelpAlliance) help_id = (uint)HELP_TYPE.ALLIANCE_ASSIST;
		else if (OpenMarket) help_id = (uint)HELP_TYPE.MARKET;
		OpenHelpForce = OpenHelpArena = OpenHelpBT = OpenHelpAlliance = OpenHelpLimitShop = OpenMarket = false;
		OpenRiseofEmpire = OpenCampaign = OpenDestroyer = OpenAircraftCarrier = OpenAllianceCrystal = OpenDragonTamer = false;
		if (!asked)
			return;
		help_tab.isChecked = true;
		foreach (HelpInfo info in CommonMB.HelpInfo_List)
		{
			if (info.ID == help_id)
				OpenHelpContentPanel(info);
		}
	}

	public void OpenHelpContentPanel(HelpInfo info)
	{
		help_title_label.text = info.HelpTitle;
		help_content_label.text = info.HelpContent;
		help_content_obj.SetActive(true);
	}

	void CloseHelpContentPanel()
	{
		help_content_obj.SetActive(false);
	}

	void OpenRegisterAccountWin()
	{
		RegisterAccountWin.OpenWindow();
	}

	void OpenModifyPassWin()
	{
		ModifyPassWin.OpenWindow();
	}

	void OpenRedeemWin()
	{
		RedeemWin.OpenWindow();
	}

	void OpenTermWin()
	{
		TermWin.OpenWindow();
	}

	/// <summary>
	/// The VIP checkbox's change: asks the server to show (1) or hide (0) the player's VIP badge.
	/// A change that only mirrors the player's state (InitialData, a refused reply) sends nothing.
	/// </summary>
	void HideVip()
	{
		byte show = (byte)(vip_check.isChecked ? 1 : 0);
		if (show == CommonData.player_online_info.ShowVip)
			return;
		CTS_GAMECMD_SET_VIP_DISPLAY_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = (uint)GAME_MSG.GAMECMD_SET_VIP_DISPLAY;
		req.bDisplay3 = show;
		TcpMsger.SendLogicData(req);
		LoadingManager.instance.AddLoadingCmd((int)GAME_MSG.GAMECMD_SET_VIP_DISPLAY);
	}

	/// <summary>
	/// On success the checkbox's state becomes the player's; otherwise it goes back.
	/// </summary>
	void HideVipRst(byte[] buff)
	{
		STC_GAMECMD_SET_VIP_DISPLAY_T rst = DataConvert.ByteToStruct<STC_GAMECMD_SET_VIP_DISPLAY_T>(buff);
		if (rst.nRst1 == 0)
		{
			CommonData.player_online_info.ShowVip = (byte)(vip_check.isChecked ? 1 : 0);
		}
		else
		{
			vip_check.isChecked = CommonData.player_online_info.ShowVip != 0;
		}
	}
}
