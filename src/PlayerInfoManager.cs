/*
 * Keeps the cached player record in CommonData.player_online_info in step with the server and
 * shows it in the top bar. Request methods send command structs through TcpMsger, and the matching
 * result methods decode the byte buffers and overwrite cached fields. After that they call
 * RefreshPlayerDataUI, which invokes every handler on RefreshPlayerDataCallBack, such as
 * UpdateTopBarPlayerInfo. Local diamond and resource edits go through the same refresh. Static
 * flags carry state from a request to its reply: showad gates one-time setup after GetPlayerInfo,
 * and SmpPlayerCardWin picks which card window opens.
 */
using UnityEngine;
using System.Collections;
using CMNCMD;
using DataTable;
using GAMECMD;
using System;


public class PlayerInfoManager : MonoBehaviour {
	/// <summary>
	/// Set by GetPlayerInfo and cleared by the next full-info reply, so the newbie check and SDK
	/// setup in ProcessPlayerInfo run once per GetPlayerInfo call, not on every reply.
	/// </summary>
	public static bool		showad;
	public delegate void RefreshPlayerUIDelegate();

	public UILabel 		DiamondLabel;
	public UILabel 		IronLabel;
	public UILabel 		OilLabel;
	public UILabel 		SiliconLabel;
	public UILabel 		GoldLabel;
	public UILabel 		EnergyLabel;
	public UILabel 		WorldEnergyLabel;
	public UISprite 	char_icon;
	public UISlider		exp_slider;
	public UILabel		exp_label;
	public UILabel		level_label;
	public UILabel		vip_label;
	public UISprite		protect_icon;
	public GameObject	equip_prompt;
	/// <summary>
	/// When true, RefreshEquipWarn hides the equipment prompt whatever the equipment state.
	/// </summary>
	public bool			show_equip_warn;
	/// <summary>
	/// Counter used by CheckEquip; it reaches 2, triggers a refresh, then goes back to 0.
	/// </summary>
	public int			all_equip_ready;
	
	/// <summary>
	/// Written by OpenPlayerCardWin and read by OpenPlayerCardWinRst: true opens PlayerSmpInfoWin,
	/// false opens ChatCharInfoWin. The value from the latest request decides for whatever reply
	/// comes next.
	/// </summary>
	public static bool SmpPlayerCardWin;

	private static	PlayerInfoManager mInst = null;

	/// <summary>
	/// Handlers run by RefreshPlayerDataUI after cached data changes; Start registers
	/// UpdateTopBarPlayerInfo on the singleton's copy.
	/// </summary>
	public RefreshPlayerUIDelegate	RefreshPlayerDataCallBack = null;
	
	/// <summary>
	/// Returns the scene's existing component if there is one. Otherwise it creates a GameObject
	/// that is kept across scene loads and adds the component to it, so callers never get null.
	/// </summary>
	public static PlayerInfoManager instance
	{
		get
		{
			if(mInst == null)
			{
				mInst = FindObjectOfType(typeof(PlayerInfoManager)) as PlayerInfoManager;
				
				if (mInst ==null)
				{
					GameObject go = new GameObject("PlayerInfoManager");
					DontDestroyOnLoad(go);
					mInst = go.AddComponent<PlayerInfoManager>();
				}
			}
			return mInst;
		}
	}
	// Use this for initialization
	void Start ()
	{
		// The handler belongs to this component but is added to the singleton's delegate; removing
		// it first means it is registered only once.
		instance.RefreshPlayerDataCallBack -= UpdateTopBarPlayerInfo;
		instance.RefreshPlayerDataCallBack += UpdateTopBarPlayerInfo;
		 
		// These startup requests do not wait; their replies arrive later through the result
		// methods such as ProcessPlayerInfo.
		GetPlayerInfo();
		EquipManager.Instance.ReqCharEquipInfo();
		KingdomStatusManager.Instance.ReqStatusInfo();
		KingdomStatusManager.Instance.ReqEventStatus();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	//////////////////////////////////////////////////////////////////////////
	/////////////                 请    求                    ////////////////
	//////////////////////////////////////////////////////////////////////////
	// 获得角色信息
	public void GetPlayerInfo() {
		// 请求加载数据
		CTS_GAMECMD_GET_CHAR_ATB_T get_player_info_data;
		get_player_info_data.nCmd1 = (byte)THEME.CMD_SPACE;			// enum THEME
		get_player_info_data.nGameCmd2 = (UInt32)GAMECMD.GAMECMD_T.CTS_GAMECMD_GET_CHAR_ATB;			// 操作命令号
		TcpMsger.SendLogicData<CTS_GAMECMD_GET_CHAR_ATB_T>(get_player_info_data);
		// Arms the one-time block in ProcessPlayerInfo for the reply to this request.
		showad = true;
	}
	
	// 获得角色简略信息
	public void GetPlayerSmpInfo() {
		CTS_GAMECMD_GET_SIMPLE_CHAR_ATB_T get_player_info_data;
		get_player_info_data.nCmd1 = (byte)THEME.CMD_SPACE;			// enum THEME
		get_player_info_data.nGameCmd2 = (UInt32)GAMECMD.GAMECMD_T.CTS_GAMECMD_GET_SIMPLE_CHAR_ATB;			// 操作命令号
		TcpMsger.SendLogicData<CTS_GAMECMD_GET_SIMPLE_CHAR_ATB_T>(get_player_info_data);
	}
	
	//////////////////////////////////////////////////////////////////////////
	/////////////                  响    应                   ////////////////
	//////////////////////////////////////////////////////////////////////////
	// 获得角色信息
	public void ProcessPlayerInfo(byte[] buff) {
		// Overwrites nearly the whole cached record, unlike GetPlayerSmpInfoRst, which updates
		// only resources, energy, experience and level.
		STC_GAMECMD_GET_CHAR_ATB_T player_atb_data = DataConvert.ByteToStruct<STC_GAMECMD_GET_CHAR_ATB_T>(buff);
		CommonData.player_online_info.AccountID = player_atb_data.nAccountID2;
		CommonData.player_online_info.CharName = DataConvert.BytesToStr(player_atb_data.szName4);
		CommonData.player_online_info.Exp = player_atb_data.nExp14;
		CommonData.player_online_info.Level = player_atb_data.nLevel13;
		CommonData.player_online_info.Diamond = player_atb_data.nDiamond11;
		CommonData.player_online_info.Energy = player_atb_data.nEnergy33;
		// The server sends the time left, and adding the current DataConvert.DateTimeToInt value
		// gives an absolute end time on that scale. For example, 300 left at a current value of
		// 1000 stores 1300.
		CommonData.player_online_info.EnergyEndTime = (int)player_atb_data.nEnergyLeftTime34 + DataConvert.DateTimeToInt(DateTime.Now);
		CommonData.player_online_info.Gold = player_atb_data.nGold10;
		CommonData.player_online_info.Iron = player_atb_data.nIron7;
		CommonData.player_online_info.Oil = player_atb_data.nOil8;
		CommonData.player_online_info.Silicon = player_atb_data.nSilicon9;
		CommonData.player_online_info.Vip = player_atb_data.nVip18;
		CommonData.player_online_info.VipPoint = player_atb_data.nVipPoint19;
		CommonData.player_online_info.nHeadID = player_atb_data.nHeadID15;
		CommonData.player_online_info.PosX = player_atb_data.nPosX16;
		CommonData.player_online_info.PosY = player_atb_data.nPosY17;
		CommonData.player_online_info.AllianceID = player_atb_data.nGuildID25;
		CommonData.player_online_info.AllianceName = DataConvert.BytesToStr(player_atb_data.szGuildName27);
		CommonData.player_online_info.Signature = DataConvert.BytesToStr(player_atb_data.szSignature29);
		CommonData.player_online_info.TotalDiamond = player_atb_data.nTotalDiamond12; 
		CommonData.player_online_info.BindMail  = player_atb_data.bBinded21;
		CommonData.player_online_info.ShowVip = player_atb_data.bVipDisplay20;
		CommonData.player_online_info.NewbieGuideStep = (int)player_atb_data.nGuideStep23;
		CommonData.player_online_info.AddBuildNum = player_atb_data.nAddBuildNum24;
		CommonData.player_online_info.TotalBuildNum = player_atb_data.nTotalBuildNum30;
		CommonData.player_online_info.FriendBuyTimes = player_atb_data.nFriendBuyTimes31;
		CommonData.player_online_info.UIGuideID = player_atb_data.bGuideQuestFinished32;
		// The icon is optional, so it is set only when assigned.
		if(char_icon != null) {
			char_icon.spriteName = U3dCmn.GetCharIconName((int)player_atb_data.nHeadID15);
		}
		// The refresh runs after every field is written, so handlers see the complete record.
		RefreshPlayerDataUI();
		U3dCmn.SendMessage("CharInfo/CharInfoWin", "RefreshEnergy", null);
		BuildingManager.instance.ShowBuildingQueue();
		
		// Runs only for the first reply after GetPlayerInfo. Each integration below is switched on
		// only when its common-define value is exactly 1.
		if(showad)
		{ 
			showad = false;
			TaskManager.instance.CheckNewbie();
			int appsflyer_on = U3dCmn.GetCmnDefNum((UInt32)GameDefine_Globle_WORDPARAM.GD_APPSFLYER);
			if(appsflyer_on == 1)
			{
				// Both config keys must exist. On iPhone the key and id are set and the launch is
				// tracked. On Android init gets the callback object name, and any exception is
				// printed instead of escaping this handler.
				if(CommonMB.Config_Map.Contains("APPSFLYER_KEY") == true && CommonMB.Config_Map.Contains("APPID") == true)
				{
					string key = (string)CommonMB.Config_Map["APPSFLYER_KEY"];
					string id = (string)CommonMB.Config_Map["APPID"];
					if(Application.platform == RuntimePlatform.IPhonePlayer)
					{
						AppsFlyer.setAppsFlyerKey(key);
						AppsFlyer.setAppID(id);
						AppsFlyer.trackAppLaunch();
					}
					else if(Application.platform == RuntimePlatform.Android)
					{	
						try
						{
							AppsFlyer.setAppID ( id );
							AppsFlyer.init ( key ,"AppsFlyerTrackerCallbacks"); 
						}
						catch(Exception)
						{
							print("11111 appsflyer exception");
						}
					}
				}
			}
			
			int adcolony_on = U3dCmn.GetCmnDefNum((UInt32)GameDefine_Globle_WORDPARAM.GD_ADCOLONY_NOTIFY);
			if(adcolony_on == 1) 
			{
				AdColonyManager.InitialAdColony();
			}
			
			int tapjoy_on = U3dCmn.GetCmnDefNum((UInt32)GameDefine_Globle_WORDPARAM.GD_TAPJOY_NOTIFY);
			if(tapjoy_on == 1) 
			{
				GameObject tap_ob = U3dCmn.GetObjFromPrefab("TapjoyUnity");
			}
			
			int feedback_on = U3dCmn.GetCmnDefNum((UInt32)GameDefine_Globle_WORDPARAM.GD_TALNOTORFEEDBACK_NOTIFY);
			if(feedback_on == 1) 
			{
			}
		} 
		
		// Unlike the block above, this runs on every full-info reply on iPhone, setting the
		// account ID whenever the key is configured.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{				
			if(CommonMB.Config_Map.Contains("APPSFLYER_KEY") == true)
			{
				AppsFlyer.setCustomerUserID(CommonData.player_online_info.AccountID.ToString());
			}
		}		
	}
	
	// 获得角色信息
	public void GetPlayerSmpInfoRst(byte[] buff) {
		// The comparison must use the cached level before it is overwritten below; a higher server
		// level opens the level-up window and uploads the army shadow.
		STC_GAMECMD_GET_SIMPLE_CHAR_ATB_T player_atb_data = DataConvert.ByteToStruct<STC_GAMECMD_GET_SIMPLE_CHAR_ATB_T>(buff);
		if(CommonData.player_online_info.Level < player_atb_data.nLevel8) {
			U3dCmn.ShowLevelUpWindow(player_atb_data.nLevel8);
			SoldierManager.instance.UploadArmyShadow();
		}
		// When the reply crosses this common-define threshold (for example cached 4, threshold 5,
		// new 6), the level is written early so BTManager.CheckPrompt already sees the new value.
		int room_need_level = U3dCmn.GetCmnDefNum((UInt32)GameDefine_Globle_VALUE.GD_LEVELASKHELP);
		
		if(CommonData.player_online_info.Level < room_need_level && player_atb_data.nLevel8 >= room_need_level)
		{
			CommonData.player_online_info.Level = player_atb_data.nLevel8;
			BTManager.instance.CheckPrompt();
		}
 
		// The remaining fields from the simple reply overwrite the cache unconditionally; the
		// level is written again at the end either way.
		CommonData.player_online_info.Exp = player_atb_data.nExp9;
		CommonData.player_online_info.Diamond = player_atb_data.nDiamond7;
		CommonData.player_online_info.Energy = player_atb_data.nEnergy10;
		CommonData.player_online_info.EnergyEndTime = (int)player_atb_data.nEnergyLeftTime11 + DataConvert.DateTimeToInt(DateTime.Now);
		CommonData.player_online_info.Gold = player_atb_data.nGold6;
		CommonData.player_online_info.Iron = player_atb_data.nIron3;
		CommonData.player_online_info.Oil = player_atb_data.nOil4;
		CommonData.player_online_info.Silicon = player_atb_data.nSilicon5;
		CommonData.player_online_info.Level = player_atb_data.nLevel8;
		if(level_label != null) 
		{
			level_label.text = CommonData.player_online_info.Level.ToString();
		}
		RefreshPlayerDataUI();
		U3dCmn.SendMessage("CharInfo/CharInfoWin", "InitialData", null);
	}

	// 刷新玩家数据UI
	public void RefreshPlayerDataUI() {
		// Invokes every registered handler in order; with none registered nothing happens.
		if(RefreshPlayerDataCallBack != null) {
			RefreshPlayerDataCallBack();
		}
	}

	// 显示玩家信息
	void ShowPlayerInfo() {
		GameObject player_info_win = CharInfoWin.OpenWindow();
	}

	// 更新玩家信息
	void UpdateTopBarPlayerInfo() {
		// When the diamond label is unassigned, the whole top-bar update is skipped.
		if(DiamondLabel == null) {
			return;
		}
		DiamondLabel.text = CommonData.player_online_info.Diamond.ToString();
		IronLabel.text = U3dCmn.GetNumStr(CommonData.player_online_info.Iron);
		OilLabel.text = U3dCmn.GetNumStr(CommonData.player_online_info.Oil);
		SiliconLabel.text = U3dCmn.GetNumStr(CommonData.player_online_info.Silicon);
		GoldLabel.text = U3dCmn.GetNumStr(CommonData.player_online_info.Gold);
		EnergyLabel.text = CommonData.player_online_info.Energy.ToString();
		WorldEnergyLabel.text = CommonData.player_online_info.Energy.ToString();
		vip_label.text = String.Format(U3dCmn.GetWarnErrTipFromMB((UInt32)WARN_ERR_TIP.WET_CHAR_VIP_SUFFIX), CommonData.player_online_info.Vip);
		level_label.text = CommonData.player_online_info.Level.ToString();
		// The slider target is the next level's experience from CharLevelExp_Map. For example, at
		// level 5 with a next entry of 1000 and Exp 250 the slider shows 0.25. With no next-level
		// entry the target stays at the current Exp, so the bar shows full. A zero target also
		// shows full and avoids dividing by zero.
		uint level_exp = CommonData.player_online_info.Exp;
		if(CommonMB.CharLevelExp_Map.Contains((uint)(CommonData.player_online_info.Level + 1))) {
			level_exp = (uint)((CharLevelExp)CommonMB.CharLevelExp_Map[(uint)(CommonData.player_online_info.Level + 1)]).Exp;
		}
		if(level_exp == 0) {
			exp_slider.sliderValue = 1;
		} else {
			float value = (float)CommonData.player_online_info.Exp / (float)level_exp;
			exp_slider.sliderValue = value;
		}
	}
	
	// 发送踢掉应用商店
	public void ReqKickClientData() {
		CTS_GAMECMD_GET_KICK_CLIENT_ALL_T req_struct;
		req_struct.nCmd1 = (byte)THEME.CMD_SPACE;			// enum THEME
		req_struct.nGameCmd2 = (UInt32)GAMECMD.GAMECMD_T.CTS_GAMECMD_GET_KICK_CLIENT_ALL;			// 操作命令号
		TcpMsger.SendLogicData<CTS_GAMECMD_GET_KICK_CLIENT_ALL_T>(req_struct);
	}
	
	// 发送踢掉应用商店
	public static void ReqKickClientDataRst(byte[] buff) {
		// Only a zero nRst1 is handled. Buff3 holds comma-separated entries, each an app id and a
		// client version joined by '*'. For example, "7*1.2" matches only when CommonMB.AppID is 7
		// and the selected server's ClientVersion is "1.2". Each matching entry opens
		// NewVersionWin.
		STC_GAMECMD_GET_KICK_CLIENT_ALL_T rsp_struct = DataConvert.ByteToStruct<STC_GAMECMD_GET_KICK_CLIENT_ALL_T>(buff);
		if(rsp_struct.nRst1 == 0) {
			string string_data = DataConvert.BytesToStr(rsp_struct.Buff3);
			string[] kick_strs = string_data.Split(',');
			for(int i = 0, count = kick_strs.Length; i < count; i++) {
				string[] data_strs = kick_strs[i].Split('*');
				if(data_strs[0] == CommonMB.AppID.ToString() && CommonData.select_server.ClientVersion == data_strs[1]) {
					GameObject go = U3dCmn.GetObjFromPrefab("NewVersionWin");
					go.SendMessage("RevealPanel");
				}
			}
		}
	}
	// 读取数据
	public void CheckEquip() {
		// The warning refreshes only on the second call, after which the counter resets, so it
		// takes two calls per refresh.
		all_equip_ready++;
		if(all_equip_ready == 2) {
			RefreshEquipWarn();
			all_equip_ready = 0;
		}
	}
	
	// 刷新装备警告
	public void RefreshEquipWarn() {
		// Nothing changes while the carrier window is open or no prompt object is assigned.
		// Otherwise the prompt shows only when show_equip_warn is false, some equipment exists,
		// and EquipManager reports something can be upgraded or synthesised.
		GameObject go = GameObject.Find("AircraftCarrier/AircraftCarrierWin");
		if(go == null && equip_prompt != null) {
			if(show_equip_warn == false) {
				if(ItemsManager.EquipMap.Count > 0) {
					if(EquipManager.Instance.CheckAllUpgradeOrSynth() == true) {
						equip_prompt.SetActive(true);
					} else {
						equip_prompt.SetActive(false);
					}
				} else {
					if(equip_prompt != null) {
						equip_prompt.SetActive(false);
					}
				}
			} else {
				equip_prompt.SetActive(false);
			}
		}
	}
	
	// 添加钻石
	public void AddDiamonds(uint num) {
		// Only the cached value changes here; the UI then refreshes from it.
		CommonData.player_online_info.Diamond += num;
		RefreshPlayerDataUI();
	}
	
	// 减少钻石
	public void SubDiamonds(uint num) {
		// Clamping keeps the unsigned balance from wrapping: taking 50 from 30 stores 0.
		if(CommonData.player_online_info.Diamond < num) {
			CommonData.player_online_info.Diamond = 0;
		} else {
			CommonData.player_online_info.Diamond -= num;
		}
		RefreshPlayerDataUI();
	}
	
	// 减少资源
	public void SubRes(UInt32 type, UInt32 num) {
		// Each resource is clamped at zero the same way. A type other than the four listed changes
		// nothing, but the UI still refreshes.
		if(type == (UInt32)MAPGRID_RESTYPE.MAPGRID_RESTYPE_GOLD) {
			if(CommonData.player_online_info.Gold <= num) {
				CommonData.player_online_info.Gold = 0;
			} else {
				CommonData.player_online_info.Gold -= num;
			}
		} else if(type == (UInt32)MAPGRID_RESTYPE.MAPGRID_RESTYPE_IRON) {
			if(CommonData.player_online_info.Iron <= num) {
				CommonData.player_online_info.Iron = 0;
			} else {
				CommonData.player_online_info.Iron -= num;
			}
		} else if(type == (UInt32)MAPGRID_RESTYPE.MAPGRID_RESTYPE_SILICON) {
			if(CommonData.player_online_info.Silicon <= num) {
				CommonData.player_online_info.Silicon = 0;
			} else {
				CommonData.player_online_info.Silicon -= num;
			}
		} else if(type == (UInt32)MAPGRID_RESTYPE.MAPGRID_RESTYPE_OIL) {
			if(CommonData.player_online_info.Oil <= num) {
				CommonData.player_online_info.Oil = 0;
			} else {
				CommonData.player_online_info.Oil -= num;
			}
		}
		RefreshPlayerDataUI();
	}
	
	// 打开名片界面
	public void OpenPlayerCardWin(UInt64 account_id, bool smp) {
		// The flag is stored before sending so the reply handler knows which window to open. The
		// command is also registered with LoadingManager under the same command number.
		SmpPlayerCardWin = smp;
		CTS_GAMECMD_GET_PLAYER_CARD_T get_player_card_info_data;
		get_player_card_info_data.nCmd1 = (byte)THEME.CMD_SPACE;
		get_player_card_info_data.nGameCmd2 = (UInt32)GAMECMD_T.CTS_GAMECMD_GET_PLAYER_CARD;
		get_player_card_info_data.nAccountID3 = account_id;
		TcpMsger.SendLogicData<CTS_GAMECMD_GET_PLAYER_CARD_T>(get_player_card_info_data);
		LoadingManager.instance.AddLoadingCmd((int)GAMECMD_T.CTS_GAMECMD_GET_PLAYER_CARD);
	}
	
	public void OpenPlayerCardWinRst(byte[] buff) {
		STC_GAMECMD_GET_PLAYER_CARD_T return_data = DataConvert.ByteToStruct<STC_GAMECMD_GET_PLAYER_CARD_T>(buff);
		// A non-zero result opens nothing, and a null window from OpenWindow is skipped.
		if(return_data.nRst1 == 0) {
			if(SmpPlayerCardWin) {
				GameObject go = PlayerSmpInfoWin.OpenWindow();
				if(go != null) {
					go.GetComponent<PlayerSmpInfoWin>().InitialData(return_data);
				}
			} else {
				GameObject go = ChatCharInfoWin.OpenWindow();
				if(go != null) {
					go.GetComponent<ChatCharInfoWin>().InitialData(return_data);
				}
			}
		}
	}

	public void CheckResStatus() {
		// Stopping by name first keeps only one CheckRes loop running; the string form is used
		// because StopCoroutine by name stops only coroutines started by name.
		StopCoroutine("CheckRes");
		StartCoroutine("CheckRes");
	}

	IEnumerator CheckRes() {
		while(true) {
			// Below level 10 the loop only waits; from level 10 up, each resource label is
			// recoloured every five seconds. Protection is the warehouse value scaled by the
			// pilfer-protect tech rate and floored, so 5000 at rate 0.2 gives 6000.
			if(CommonData.player_online_info.Level >= 10) {
				WareHouseInfo warehouse_info_data = U3dCmn.GetWareHouseInfo(BuildingManager.WareHouseLevel);
				uint protect = warehouse_info_data.Protect;
				protect = (uint)Mathf.FloorToInt(protect * (1.0F + TechnologyManager.instance.GetTechAddRate((uint)MB_TECH_BASE.TBASE_PILFER_PROTECT))); 
				CheckResColor(ref IronLabel, (uint)EVENT_TYPE.RESOURCE_IRON, CommonData.player_online_info.Iron, protect);
				CheckResColor(ref OilLabel, (uint)EVENT_TYPE.RESOURCE_OIL, CommonData.player_online_info.Oil, protect);
				CheckResColor(ref SiliconLabel, (uint)EVENT_TYPE.RESOURCE_SILICON, CommonData.player_online_info.Silicon, protect);
				CheckResColor(ref GoldLabel, (uint)EVENT_TYPE.RESOURCE_GOLD, CommonData.player_online_info.Gold, protect);
			}
			yield return new WaitForSeconds(5.0F);
		}
	}

	public void CheckResColor(ref UILabel res_label, uint res_type, uint res_num, uint protect) {
		uint capacity = BuildingManager.instance.CalResCapacity((uint)res_type);
		capacity = (uint)Mathf.FloorToInt(capacity * (1.0F + TechnologyManager.instance.GetTechAddRate((uint)MB_TECH_BASE.TBASE_PILFER_PROTECT))); 
		// Capacity, scaled by the same rate, is tested first, so an amount over both limits turns
		// red. At or above protection the label turns orange-yellow, otherwise white. For example,
		// capacity 10000 at rate 0.2 gives 12000; with protection 6000, an amount of 8000 is
		// orange-yellow.
		if(res_num >= capacity) {
			if(res_label != null) {
				res_label.color = new Color(255.0F / 255.0F, 0.0F / 255.0F, 0.0F / 255.0F);
			}
		} else if(res_num >= protect) {
			if(res_label != null) {
				res_label.color = new Color(255.0F / 255.0F, 200.0F / 255.0F, 0.0F / 255.0F);
			}
		} else {
			if(res_label != null) {
				res_label.color = new Color(255.0F / 255.0F, 255.0F / 255.0F, 255.0F / 255.0F);
			}
		}
	}

	public void RefreshHeadIcon() {
		// Uses the cached head id, so call it after nHeadID changes; char_icon is not null-checked
		// here.
		char_icon.spriteName = U3dCmn.GetCharIconName((int)CommonData.player_online_info.nHeadID);
	}

	public static void OpenAppUrlForJump() {
		Application.OpenURL("http://www.update.example/slggame_second/update/update.php?appid=" + CommonMB.AppID);
	}

	public static void OpenAppUrl()
	{
		// iPhone is checked first, then the Amazon build, then Android, so an Amazon build running
		// on Android opens the Amazon page. Each branch does nothing when its config key is
		// absent.
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
			if(CommonMB.Config_Map.Contains("APPID")) {
				string appstore = (string)CommonMB.Config_Map["APPID"];
				Application.OpenURL("https://itunes.apple.com/app/id" + appstore);
			}
		} else if(CommonData.VERSION == VERSION_TYPE.AMAZON_STORE) {
			if(CommonMB.Config_Map.Contains("AMAZONID")) {
				string appstore = (string)CommonMB.Config_Map["AMAZONID"];
				Application.OpenURL("http://www.amazon.com/gp/product/" + appstore);
			}
		} else if(Application.platform == RuntimePlatform.Android) {
			if(CommonMB.Config_Map.Contains("APPID")) {
				string appstore = (string)CommonMB.Config_Map["APPID"];
				Application.OpenURL("https://play.google.com/store/apps/details?id=" + appstore);
			}
		}
	}
	
	public void CheckLevelForEvent(uint new_level)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{				
			if(CommonMB.Config_Map.Contains("APPSFLYER_KEY") == true)
			{
				if(new_level == 10)
				{
				}
			}
		}	
		
	}

	public void DelayPlayMainMusic(float delay)
	{
		// The string overload passes delay as the coroutine's argument.
		StartCoroutine("PlayMainMusic", delay);
	}

	IEnumerator PlayMainMusic(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		// After the wait, the main-scene sound plays only if no battle scene object is found.
		GameObject obj = GameObject.Find("Battle/BattleScene");
		if(obj == null)
		{
			//main scene
			SoundManager.PlayMainSceneSound();
		}
	}
}
