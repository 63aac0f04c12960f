/*
 * Singleton that requests timed-shop data and purchases from the server, parses the replies and
 * keeps the current item list. Replies either open LimitShopWin or refresh it in place. It also
 * compares the list's ExcelIDs with the set last saved in PlayerPrefs to tell BuildingManager
 * whether the shop contents changed.
 */
using System;
using System.Collections.Generic;
using GAMECMD;
using UnityEngine;

public class LimitShopManager : MonoBehaviour {
	private static LimitShopManager _instance = new LimitShopManager();
	/// <summary>
	/// Set by OpenLimitShopWin so that only the next data reply creates the window; later replies
	/// just refresh it.
	/// </summary>
	private bool open_win = false;

	/// <summary>
	/// Shared by the window, item cells and detail panel; replaced entirely on every successful
	/// data reply.
	/// </summary>
	public List<TimedStoreUnit> item_list = new List<TimedStoreUnit>();
	private LimitShopManager (){}
	
	public static LimitShopManager Instance
	{
		get
		{
			return _instance;
		}
	}
	private bool show_anim = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OpenLimitShopWin(){
		open_win = true;
		GetShopData();
	}
	
	public void GetShopData(){
		GAMECMD.CTS_GAMECMD_GET_TIMED_STORE_T cmd;
		cmd.nCmd1 = 6;
		cmd.nGameCmd2 = 22001;
		TcpMsger.SendLogicData(cmd);
		LoadingManager.instance.AddLoadingCmd(22001);
	}
	
	/// <summary>
	/// The reply is a fixed header followed by nNum2 packed TimedStoreUnit records; the bytes after
	/// the header size are copied out and converted as an array.
	/// </summary>
	public void GetShopDataRst(byte[] buff){
		STC_GAMECMD_GET_TIMED_STORE_T cmd = DataConvert.ByteToStruct<STC_GAMECMD_GET_TIMED_STORE_T>(buff);
		if(cmd.nRst1 == 0){
			int temp_size = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_GET_TIMED_STORE_T>();
			int data_size = buff.Length - temp_size;
			byte[] data_buff = new byte[data_size];
			Array.Copy(buff, temp_size, data_buff, 0, data_size);
			TimedStoreUnit[] item_array = DataConvert.ByteToStructArray<TimedStoreUnit>(data_buff ,cmd.nNum2);
			item_list.Clear();
			for(int i = 0; i < item_array.Length; i++){
				// Converts the server's seconds-remaining into an absolute end time so that
				// countdowns can compare against the clock later.
				item_array[i].nLeftTime7 += (uint)DataConvert.DateTimeToInt(DateTime.Now);
				item_list.Add(item_array[i]);
			}
			if(open_win){
				GameObject obj = LimitShopWin.OpenWindow();
				if(obj != null){
					LimitShopWin limitshop_win = obj.GetComponent<LimitShopWin>();
					limitshop_win.InitialData(true);
					// The goods list is saved only when the window is opened explicitly, so the
					// change marker stays on until the player views the shop.
					limitshop_win.SaveCurrentGoods();

				}
				open_win = false;
			}
			else{
				U3dCmn.SendMessage("LimitShop/LimitShopWin", "InitialData", false);
			}

			// The change notice passes the first entry's type and ID, which is why an empty list
			// is reported as unchanged.
			if(CheckShopChange()){

				BuildingManager.instance.ShowLimitShopChange(true, item_list[0].nType1, item_list[0].nExcelID2);
			}
			else{
				BuildingManager.instance.ShowLimitShopChange(false, 0, 0);
			}

		}
	}
	
	/// <summary>
	/// Returns a default unit when the ID isn't listed; callers test nExcelID2 == 0 to detect that
	/// case.
	/// </summary>
	public TimedStoreUnit GetShopItem(uint excel_id){
		TimedStoreUnit temp_data = new TimedStoreUnit();
		for(int i = 0; i < item_list.Count; i++){
			if(item_list[i].nExcelID2 == excel_id){
				return item_list[i];
			}
		}
		return temp_data;
	}

	public void BuyShopItem(uint type, uint excel_id, uint num){
		GAMECMD.CTS_GAMECMD_BUY_IN_TIMED_STORE_T cmd;
		cmd.nCmd1 = 6;
		cmd.nGameCmd2 = 22002;
		cmd.nType3 = type;
		cmd.nExcelID4 = excel_id;
		cmd.nNum5 = num;
		TcpMsger.SendLogicData(cmd);
		LoadingManager.instance.AddLoadingCmd(22002);
	}
	
	/// <summary>
	/// On success, the diamonds come off locally, the quantity window closes and fresh data is
	/// fetched. Code -10 prompts a recharge, -2 refreshes the list before warning, and -3 only
	/// warns.
	/// </summary>
	public void BuyShopItemRst(byte[] buff){
		STC_GAMECMD_BUY_IN_TIMED_STORE_T cmd = DataConvert.ByteToStruct<STC_GAMECMD_BUY_IN_TIMED_STORE_T>(buff);
		if(cmd.nRst1 == 0){
			PlayerInfoManager.instance.SubDiamonds(cmd.nDiamond2);
			U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(81)));
			U3dCmn.SendMessage("Items/BuyEquipMaterialWin", "DismissPanel", null);
			GetShopData();
		}
		else if(cmd.nRst1 == -10){
			U3dCmn.ShowRechargePromptWindow();
		}
		else if(cmd.nRst1 == -2){
			GetShopData();
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(223));
		}
		else if(cmd.nRst1 == -3){
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(323));
		}
	}
	
	/// <summary>
	/// Builds a key like "101*205*" from the ExcelIDs in order. It must match the format
	/// SaveCurrentGoods writes, or every refresh counts as a change.
	/// </summary>
	private bool CheckShopChange(){
		if(item_list.Count == 0){
			return false;
		}
		string last_goods = PlayerPrefs.GetString("LIMITSHOP");
		string current_goods = string.Empty;
		for(int i = 0 , j = item_list.Count; i < j; i++){
			current_goods += item_list[i].nExcelID2;
			current_goods += "*";
		}
		if(last_goods == current_goods){
			return false;
		}
		else{
			return true;
		}
	}
}
