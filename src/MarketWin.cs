/*
 * Builds the market building's window, with four tabs chosen by checkboxes: building details,
 * public resource trades, alliance resource requests, and caravans on the move. OpenWindow
 * instantiates the prefab at a depth that DismissPanel later releases. InitialData stores the
 * building and sets a flag, and the next Update calls ChangePanel. ChangePanel resets the checked
 * tab's filters and asks MarketManager for data, and RefreshData redraws that tab from
 * MarketManager's lists and counters. The field now_page_num is shared by the trade and alliance
 * tabs, and ChangePanel resets it to 1.
 */
using UnityEngine;
using System.Collections;
using GAMECMD;
using GAMEDATA;

public class MarketWin : MonoBehaviour {
	/// <summary>
	/// Page size: each data request asks for this many rows, and GetPageNum divides totals by it.
	/// </summary>
	public const int item_num_max = 10;
	public UILabel title_label;
	public UICheckbox detail_tab;
	public UICheckbox trade_tab;
	public UICheckbox alliance_tab;
	public UICheckbox caravan_tab;

	public GameObject buidling_obj;
	public BuildingInfoPanel building_info_panel;
	private BuildingManager.BuildingStateInfo now_unit;

	public GameObject trade_obj;
	public GameObject trade_item;
	public UIDraggablePanel trade_panel;
	public UIGrid trade_grid;
	public CMNCMD.RESOURCE_TYPE offering_res_type;
	public UILabel offering_res_label;
	public GameObject offering_obj;
	/// <summary>
	/// Popup toggle state. True means the next PopOffering call opens the offering list; false
	/// means it closes it.
	/// </summary>
	private bool pop_offer = true;
	public CMNCMD.RESOURCE_TYPE lookingfor_res_type;
	public UILabel lookingfor_res_label;
	public GameObject lookingfor_obj;
	private bool pop_lookingfor = true;
	public UICheckbox check_my_offer;
	public UILabel total_capacity_label;
	public UILabel caravan_label;

	public GameObject alliance_trade_obj;
	public GameObject alliance_trade_item;
	public UIDraggablePanel alliance_trade_panel;
	public UIGrid alliance_trade_grid;
	public CMNCMD.RESOURCE_TYPE alliance_trade_res_type;
	public UILabel alliance_trade_res_label;
	public GameObject demond_obj;
	private bool alliance_trade_pop_lookingfor = true;
	public UICheckbox check_my_demond;
	public UILabel alliance_capacity_label;
	public UILabel alliance_caravan_label;

	public GameObject caravan_obj;
	public GameObject caravan_item;
	public UIGrid caravan_grid;

	public UILabel diamond_label;
	public UILabel page_num;
	public UILabel alliance_page_num;

	private int now_page_num;
	private bool initial_ui;

	// Use this for initialization
	void Awake () {
		if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{			
			this.transform.localScale = CommonData.iphonescale;
		}
		else if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			this.transform.localScale = CommonData.ipadscale;
		}
		trade_obj.SetActive(false);
		caravan_obj.SetActive(false);
		buidling_obj.SetActive(false);
		alliance_trade_obj.SetActive(false);
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(initial_ui)
		{
			ChangePanel();
			initial_ui = false;
		}
	}

	/// <summary>
	/// Instantiates the market prefab and places it at the depth from CommonData.GetDepth. It
	/// returns null if the prefab could not be created.
	/// </summary>
	public static GameObject OpenWindow()
	{
		GameObject win = U3dCmn.GetObjFromPrefab ("Market/MarketWin");
		if(win != null)
		{
			win.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
		}
		return win;
	}
	
	/// <summary>
	/// Clears the static building callbacks that ChangePanel assigns, so BuildingManager and
	/// BuildingInfoPanel stop calling into this destroyed window. It also hands the window's z
	/// depth back through SubDepth before destroying it.
	/// </summary>
	private void DismissPanel()
	{
		BuildingManager.BuildFinishCallBack = null;
		BuildingInfoPanel.UpgradeCallBack = null;
		BuildingInfoPanel.InstantUpgradeCallBack = null;
		BuildingInfoPanel.CancelsUpgradeCallBack = null;
		BuildingInfoPanel.SpeedUpCallBack = null;
		PlayerInfoManager.instance.RefreshPlayerDataCallBack -= new PlayerInfoManager.RefreshPlayerUIDelegate(RefreshTopRes);
		CommonData.SubDepth(this.transform.localPosition.z);
		GameObject.Destroy(this.gameObject);	
	}

	public void InitialData(BuildingManager.BuildingStateInfo unit)
	{
		now_unit = unit;
		initial_ui = true;
	}

	/// <summary>
	/// Redraws the title and prepares only the checked tab. The trade and alliance tabs return
	/// their filters to ALL, close their popups and go back to page 1, then request fresh data. The
	/// tab body stays hidden until RefreshData shows it again.
	/// </summary>
	private void ChangePanel()
	{
		title_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(67), now_unit.Level);
		if(detail_tab.isChecked)
		{
			// The detail tab registers this window's handlers for upgrade, instant upgrade, cancel
			// and speed-up, plus the build-finish notice.
			BuildingManager.BuildFinishCallBack = BuildFinish;
			BuildingInfoPanel.UpgradeCallBack = UpgradeBuilding;
			BuildingInfoPanel.InstantUpgradeCallBack = InstantUpgradeBuilding;
			BuildingInfoPanel.CancelsUpgradeCallBack = CancelUpgrade;
			BuildingInfoPanel.SpeedUpCallBack = SpeedUp;
			building_info_panel.InitialBuildingData(now_unit);
		}
		else if(trade_tab.isChecked)
		{
			offering_obj.SetActive(false);
			lookingfor_obj.SetActive(false);
			pop_offer = true;
			pop_lookingfor = true;
			offering_res_type = CMNCMD.RESOURCE_TYPE.ALL;
			lookingfor_res_type = CMNCMD.RESOURCE_TYPE.ALL;
			RefreshSelectRes();
			now_page_num = 1;
			trade_obj.gameObject.SetActive(false);
			GetResourceDealData();
		}
		else if(alliance_tab.isChecked)
		{
			demond_obj.SetActive(false);
			alliance_trade_pop_lookingfor = true;
			alliance_trade_res_type = CMNCMD.RESOURCE_TYPE.ALL;
			RefreshSelectRes();
			now_page_num = 1;
			alliance_trade_obj.SetActive(false);
			GetAllianceResourceDealData();
		}
		else if(caravan_tab.isChecked)
		{
			// The caravan panel is hidden after the request is sent; only RefreshData turns it
			// back on.
			GetTradingData();
			caravan_obj.gameObject.SetActive(false);
		}
		RefreshTopRes();
	}

	/// <summary>
	/// Forces the caravan tab on, then rebuilds the panel for it.
	/// </summary>
	private void ChangeTradingPanel()
	{
		caravan_tab.isChecked = true;
		ChangePanel();
	}

	/// <summary>
	/// The page index is zero-based, so page 1 is sent as 0. The final argument is 1 when the "my
	/// offers" checkbox is ticked and 0 otherwise.
	/// </summary>
	private void GetResourceDealData()
	{
		if(check_my_offer.isChecked)
		{
			MarketManager.Instance.GetTradeResourceData((uint)offering_res_type, (uint)lookingfor_res_type, (uint)(now_page_num - 1), item_num_max, 1);
		}
		else
		{
			MarketManager.Instance.GetTradeResourceData((uint)offering_res_type, (uint)lookingfor_res_type, (uint)(now_page_num - 1), item_num_max, 0);
		}
	}

	/// <summary>
	/// Same request shape as GetResourceDealData, with a single demand filter and the "my demands"
	/// checkbox as the final flag.
	/// </summary>
	private void GetAllianceResourceDealData()
	{
		if(check_my_demond.isChecked)
		{
			MarketManager.Instance.GetAllianceTradeResourceData((uint)alliance_trade_res_type, (uint)(now_page_num - 1), item_num_max, 1);
		}
		else
		{
			MarketManager.Instance.GetAllianceTradeResourceData((uint)alliance_trade_res_type, (uint)(now_page_num - 1), item_num_max, 0);
		}
	}

	private void GetTradingData()
	{
		MarketManager.Instance.GetAllianceResourceTradingData();
		MarketManager.Instance.GetResourceTradingData();
	}

	/// <summary>
	/// Public redraw of whichever tab is checked, read entirely from MarketManager's current state.
	/// Each list is cleared and rebuilt from scratch, and the grid is repositioned after the items
	/// are added.
	/// </summary>
	public void RefreshData()
	{
		if(trade_tab.isChecked)
		{
			// Free capacity is remaining caravans times per-caravan capacity. For example, 3
			// caravans left with capacity 500 gives 1500, against a total of 500 × 5 = 2500 when
			// CaravanNum is 5.
			uint all_num = MarketManager.Instance.left_caravan_num * MarketManager.Instance.now_market_info.Capacity;
			uint total_capacity = MarketManager.Instance.now_market_info.Capacity * MarketManager.Instance.now_market_info.CaravanNum;
			// When no capacity is left, the text is wrapped in NGUI colour markup ([FFFF00] … [-])
			// so it shows in yellow.
			if(all_num == 0)
			{
				total_capacity_label.text = "[FFFF00]" + U3dCmn.GetNumStr(all_num) + "/" + U3dCmn.GetNumStr(total_capacity) + "[-]";
			}
			else
			{
				total_capacity_label.text = U3dCmn.GetNumStr(all_num) + "/" + U3dCmn.GetNumStr(total_capacity);
			}

			if(MarketManager.Instance.left_caravan_num == 0)
			{
				caravan_label.text = "[FFFF00]" + MarketManager.Instance.left_caravan_num + "/" + MarketManager.Instance.now_market_info.CaravanNum + "[-]";
			}
			else
			{
				caravan_label.text = MarketManager.Instance.left_caravan_num + "/" + MarketManager.Instance.now_market_info.CaravanNum;
			}

			U3dCmn.DeleteChildObj(trade_grid.gameObject);
			trade_obj.SetActive(true);
			for(int i = 0, item_count = MarketManager.Instance.resource_deal_list.Count; i < item_count; i++)
			{
				// Items are named item00, item01 and so on, so the names keep the list order.
				string item_name = string.Format("item{0:D2}", i);
				GameObject item = NGUITools.AddChild(trade_grid.gameObject, trade_item);
				item.name = item_name;
				item.GetComponent<ResourceTradeItem>().InitialData(MarketManager.Instance.resource_deal_list[i]);
			}
			trade_grid.Reposition();
			page_num.text = now_page_num + "/" + GetPageNum((int)MarketManager.Instance.ressource_deal_total_num);
		}
		else if(alliance_tab.isChecked)
		{
			// A player without an alliance (ID 0 or less) gets a prompt, but the tab is still
			// filled in below.
			if(CommonData.player_online_info.AllianceID <= 0)
			{
				U3dCmn.ShowPromptWindow(true, U3dCmn.GetWarnErrTipFromMB(456));
			}

			uint all_num = MarketManager.Instance.left_caravan_num * MarketManager.Instance.now_market_info.Capacity;
			uint total_capacity = MarketManager.Instance.now_market_info.Capacity * MarketManager.Instance.now_market_info.CaravanNum;
			if(all_num == 0)
			{
				alliance_capacity_label.text = "[FFFF00]" + U3dCmn.GetNumStr(all_num) + "/" + U3dCmn.GetNumStr(total_capacity) + "[-]";
			}
			else
			{
				alliance_capacity_label.text = U3dCmn.GetNumStr(all_num) + "/" + U3dCmn.GetNumStr(total_capacity);
			}
			
			if(MarketManager.Instance.left_caravan_num == 0)
			{
				alliance_caravan_label.text = "[FFFF00]" + MarketManager.Instance.left_caravan_num + "/" + MarketManager.Instance.now_market_info.CaravanNum + "[-]";
			}
			else
			{
				alliance_caravan_label.text = MarketManager.Instance.left_caravan_num + "/" + MarketManager.Instance.now_market_info.CaravanNum;
			}

			U3dCmn.DeleteChildObj(alliance_trade_grid.gameObject);
			alliance_trade_obj.SetActive(true);
			for(int i = 0, item_count = MarketManager.Instance.guild_resource_deal_list.Count; i < item_count; i++)
			{
				string item_name = string.Format("item{0:D2}", i);
				GameObject item = NGUITools.AddChild(alliance_trade_grid.gameObject, alliance_trade_item);
				item.name = item_name;
				item.GetComponent<AllianceResourceTradeItem>().InitialData(MarketManager.Instance.guild_resource_deal_list[i]);
			}
			alliance_trade_grid.Reposition();
			alliance_page_num.text = now_page_num + "/" + GetPageNum((int)MarketManager.Instance.alliance_deal_total_num);
		}
		else if(caravan_tab.isChecked)
		{		
			U3dCmn.DeleteChildObj(caravan_grid.gameObject);
			caravan_obj.SetActive(true);
			// Counts only the items actually added, so names stay in sequence across both loops,
			// with alliance trades first and then the player's own trades.
			int now_num = 0;
			for(int i = 0, item_count = MarketManager.Instance.alliance_resource_trading_list.Count; i < item_count; i++)
			{
				GuildMarketResourceTrade temp_trade = MarketManager.Instance.alliance_resource_trading_list[i];
				// Entries whose march type is 0 are skipped and get no row.
				if(temp_trade.nMarchType4 != 0)
				{
					string item_name = string.Format("item{0:D2}", now_num);
					GameObject item = NGUITools.AddChild(caravan_grid.gameObject, caravan_item);
					item.name = item_name;
					item.GetComponent<CaravanItem>().InitialAllianceTradeData(temp_trade);
					now_num ++;
				}
			}

			// Copies the map keys and sorts them ascending, so caravans appear in a stable key
			// order rather than in hashtable order.
			System.Collections.ArrayList key = new System.Collections.ArrayList(MarketManager.Instance.resource_trading_map.Keys);
			key.Sort();
			for(int i = 0, item_count = key.Count; i < item_count; i++)
			{
				ResourceTradingData temp_trade = (ResourceTradingData)MarketManager.Instance.resource_trading_map[key[i]];
				if(temp_trade.FromMarchType != 0)
				{
					string item_name = string.Format("item{0:D2}", now_num);
					GameObject item = NGUITools.AddChild(caravan_grid.gameObject, caravan_item);
					item.name = item_name;
					item.GetComponent<CaravanItem>().InitialTradeData(temp_trade);
					now_num ++;
				}
			}
			caravan_grid.Reposition();
		}
	}

	/// <summary>
	/// Refuses to open the offer window when no caravan is free, and shows a warning instead.
	/// </summary>
	private void OpenNewOfferWin()
	{
		if(MarketManager.Instance.left_caravan_num <= 0)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(402));
			return;
		}
		MarketOfferWin.OpenWindow();
	}

	/// <summary>
	/// Alliance requests need an alliance ID above 0.
	/// </summary>
	private void OpenAllianceRequestWin()
	{
		if(CommonData.player_online_info.AllianceID <= 0)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(456));
			return;
		}
		MarketAllianceRequestWin.OpenWindow();
	}

	/// <summary>
	/// Sends the upgrade request and closes the market window. The instant upgrade below leaves the
	/// window open.
	/// </summary>
	private void UpgradeBuilding()
	{
		BuildingManager.instance.ReqBuild(now_unit.ExcelID, now_unit.AutoID);
		DismissPanel();
	}
	
	private void InstantUpgradeBuilding()
	{
		BuildingManager.instance.ReqInstantBuild(now_unit.ExcelID, now_unit.AutoID);
	}
	
	/// <summary>
	/// Reacts only when the finished building is the one shown here. It marks the building
	/// completed, raises its level by one and redraws, which also refreshes the title level.
	/// </summary>
	public void BuildFinish(uint AutoID)
	{
		if(now_unit.AutoID == AutoID)
		{
			now_unit.BuildState = (uint)CMNCMD.BuildState.BUILD_COMPLETED;
			now_unit.Level ++;
			ChangePanel();
		}
	}
	
	/// <summary>
	/// Asks for confirmation first; SureCancelUpgrade is called only if the player confirms.
	/// </summary>
	private void CancelUpgrade()
	{
		string AlertMsgBox = U3dCmn.GetWarnErrTipFromMB(136);
		PopConfirmWin.instance.ShowPopWin(AlertMsgBox, SureCancelUpgrade);
	}
	
	private void SureCancelUpgrade(GameObject obj)
	{
		BuildingManager.instance.CancelBuild(now_unit.EventID);
		DismissPanel();
	}
	
	/// <summary>
	/// Opens the speed-up window for this building's timer event, passing the end time, total time
	/// and event ID as unsigned values.
	/// </summary>
	private void SpeedUp()
	{
		GameObject speed_win_obj = AccelerateWin.OpenWindow();
		if(speed_win_obj != null)
		{
			speed_win_obj.GetComponent<AccelerateWin>().InitialData((uint)now_unit.BuildEndTime, (uint)now_unit.BuildTotalTime, now_unit.EventID, (uint)CMNCMD.TIME_EVENT.te_type_building);
		}
	}

	private void RefreshTopRes()
	{
		diamond_label.text = CommonData.player_online_info.Diamond.ToString();
	}

	/// <summary>
	/// Opens or closes the offering popup depending on the flag, then flips the flag so the next
	/// call does the opposite.
	/// </summary>
	private void PopOffering()
	{
		if(pop_offer)
		{
			offering_obj.SetActive(true);
		}
		else
		{
			offering_obj.SetActive(false);
		}
		pop_offer = !pop_offer;
	}

	/// <summary>
	/// Choosing an entry closes the popup and flips the flag back, so the next PopOffering opens it
	/// again. The resource type comes from the clicked object's name, and the list restarts at page
	/// 1.
	/// </summary>
	private void SelectOffering(GameObject obj)
	{
		offering_obj.SetActive(false);
		pop_offer = !pop_offer;

		offering_res_type = U3dCmn.GetResType(obj.name);
		RefreshSelectRes();
		now_page_num = 1;
		GetResourceDealData();
	}

	private void PopLookingFor()
	{
		if(pop_lookingfor)
		{
			lookingfor_obj.SetActive(true);
		}
		else
		{
			lookingfor_obj.SetActive(false);
		}
		pop_lookingfor = !pop_lookingfor;
	}

	private void SelectLookingFor(GameObject obj)
	{
		lookingfor_obj.SetActive(false);
		pop_lookingfor = !pop_lookingfor;

		lookingfor_res_type = U3dCmn.GetResType(obj.name);
		RefreshSelectRes();
		now_page_num = 1;
		GetResourceDealData();
	}

	private void PopAllianceLookingFor()
	{
		if(alliance_trade_pop_lookingfor)
		{
			demond_obj.SetActive(true);
		}
		else
		{
			demond_obj.SetActive(false);
		}
		alliance_trade_pop_lookingfor = !alliance_trade_pop_lookingfor;
	}
	
	private void SelectAllianceLookingFor(GameObject obj)
	{
		demond_obj.SetActive(false);
		alliance_trade_pop_lookingfor = !alliance_trade_pop_lookingfor;
		
		alliance_trade_res_type = U3dCmn.GetResType(obj.name);
		RefreshSelectRes();
		now_page_num = 1;
		GetAllianceResourceDealData();
	}

	/// <summary>
	/// Updates all three filter labels whatever tab is active, since ChangePanel and the selection
	/// handlers each change one or more of these types.
	/// </summary>
	private void RefreshSelectRes()
	{
		offering_res_label.text = U3dCmn.GetResName((uint)offering_res_type);
		lookingfor_res_label.text = U3dCmn.GetResName((uint)lookingfor_res_type);
		alliance_trade_res_label.text = U3dCmn.GetResName((uint)alliance_trade_res_type);
	}

	private void OpenMarketHelp()
	{
		SettingWin.OpenMarket = true;
		SettingWin.OpenWindow();
	}
	
	private void ShowCavaranHelp()
	{
		U3dCmn.ShowWarnWindow(string.Format(U3dCmn.GetWarnErrTipFromMB(401), U3dCmn.GetNextMarketLevelForCaravan(now_unit.Level, MarketManager.Instance.now_market_info.CaravanNum)));
	}

	/// <summary>
	/// Moves forward only while below the last page of the active tab, then requests that page and
	/// scrolls the list back to its start.
	/// </summary>
	private void NextPage()
	{
		if(trade_tab.isChecked)
		{
			if(now_page_num < GetPageNum((int)MarketManager.Instance.ressource_deal_total_num))
			{
				now_page_num ++;
				GetResourceDealData();
				trade_panel.ResetPosition();
			}
		}
		else if(alliance_tab.isChecked)
		{
			if(now_page_num < GetPageNum((int)MarketManager.Instance.alliance_deal_total_num))
			{
				now_page_num ++;
				GetAllianceResourceDealData();
				alliance_trade_panel.ResetPosition();
			}
		}
	}

	/// <summary>
	/// Stops at page 1; the page index never goes below 1.
	/// </summary>
	private void PrevPage()
	{
		if(trade_tab.isChecked)
		{
			if(now_page_num > 1)
			{
				now_page_num --;
				GetResourceDealData();
				trade_panel.ResetPosition();
			}
		}
		else if(alliance_tab.isChecked)
		{
			if(now_page_num > 1)
			{
				now_page_num --;
				GetAllianceResourceDealData();
				alliance_trade_panel.ResetPosition();
			}
		}
	}

	/// <summary>
	/// Ceiling division by the page size, with a minimum of one page. For example, 0 gives 1, 10
	/// gives 1, 11 gives 2 and 25 gives (24 / 10) + 1 = 3.
	/// </summary>
	private int GetPageNum(int num)
	{
		int page_num = 1;
		if(num > 0)
		{
			page_num = (num - 1) / item_num_max + 1;
		}
		return page_num;
	}

	public void OpenRechargeWin()
	{
		RechargeWinApple.OpenWindow();
	}
}
