/*
 * Fills the detail view for one timed-shop entry, handles buying it and counts down to its end
 * time. LimitShopWin calls InitialData with the latest unit from LimitShopManager. BuyItem sends a
 * single-unit purchase through the manager, or opens a quantity window for ShowType 5 items. When
 * the countdown reaches zero, the coroutine asks the manager for fresh shop data, and that reply
 * rebuilds this panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CMNCMD;
using GAMECMD;
using UnityEngine;

public class LimitItemDetailPanel : MonoBehaviour {
	public UISprite item_icon;
	public UILabel name_label;
	public UILabel desc_label;
	public UILabel buy_label;
	public UILabel total_label;
	public UILabel countdown_label;
	public UILabel own_label;
	public UILabel price_label;
	public UILabel time_label;
	public UIImageButton buy_btn;
	public GameObject info_btn;
	public GameObject equip_property_obj;

	public LimitShopWin shop_win;
	/// <summary>
	/// Unit last passed to InitialData; BuyItem and ShowChestDetail read from it.
	/// </summary>
	private TimedStoreUnit now_data;
	/// <summary>
	/// Table info for type-1 entries; other types get a fresh ItemInfo, since equipment has no item
	/// row.
	/// </summary>
	private ItemInfo now_info;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void CloseItemDetailPanel(){
		shop_win.CloseItemDetailPanel();
	}

	public void InitialData(TimedStoreUnit item_data){
		now_data = item_data;
		
		price_label.text = now_data.Price8.ToString();
		// Type 1 is a table item; every other type is shown as equipment with up to four property
		// slots.
		if(item_data.nType1 == 1){
			now_info = U3dCmn.GetItemInfo(item_data.nExcelID2);
			own_label.text = ItemsManager.instance.GetItem(item_data.nExcelID2).nNum2.ToString();
			item_icon.spriteName = now_info.IconName;
			name_label.text = now_info.Name;
			desc_label.text = now_info.ItemDesc;
			// The info button, which opens the chest view, is shown only for ShowType 4.
			if(now_info.ShowType == 4){
				info_btn.SetActive(true);
			}
			else{
				info_btn.SetActive(false);
			}
			equip_property_obj.SetActive(false);
		}
		else{
			now_info = new ItemInfo();
			EquipDescInfo desc_info = U3dCmn.GetEquipDesc(item_data.nExcelID2);
			EquipInfo equip_info = U3dCmn.GetEquipInfo(item_data.nExcelID2, 1);
			own_label.text = ItemsManager.instance.GetEquipNum(item_data.nExcelID2).ToString();
			item_icon.spriteName = desc_info.IconName;
			name_label.text = desc_info.Name;
			desc_label.text = U3dCmn.GetWarnErrTipFromMB(326);
			info_btn.SetActive(false);
			equip_property_obj.SetActive(true);
			List<PropertyIconInfo> property_list = U3dCmn.GetEquipValidProperty(equip_info);
			int j = 0;
			// Slots are named Property1..Property4 and are filled in list order; a property with
			// no matching child is skipped.
			for(int i = property_list.Count; j < i; j++){
				GameObject equip_property = U3dCmn.GetChildObjByName(equip_property_obj, "Property" + (j + 1));
				if(equip_property != null){
					equip_property.SetActive(true);
					equip_property.GetComponentInChildren<UISprite>().spriteName = property_list[j].icon_name;
					equip_property.GetComponentInChildren<UILabel>().text = "+" + property_list[j].num;
				}
			}
			// Hides the unused slots so a previous entry's values don't remain; j continues from
			// the property count, so 2 properties hide Property3 and Property4.
			for(; j < 4; j++){
				GameObject equip_property = U3dCmn.GetChildObjByName(equip_property_obj, "Property" + (j + 1));
				if(equip_property != null){
					equip_property.SetActive(false);
				}
			}
		}

		bool buy_valid = true;
		
		// A limit of 0 means no per-player cap, so 0 bought against limit 0 shows tip 322 and
		// buying stays enabled. Bought 3 against limit 3 shows a red "3/3" and disables buying.
		if(item_data.nBoughtNum5 >= item_data.nLimitNum6){
			if(item_data.nLimitNum6 == 0){
				buy_label.text = U3dCmn.GetWarnErrTipFromMB(322);
			}
			else{
				buy_valid = false;
				buy_label.text = "[FF0000]" + item_data.nBoughtNum5 + "/" + item_data.nLimitNum6 + "[-]";
			}
		}
		else{
			buy_label.text = item_data.nBoughtNum5 + "/" + item_data.nLimitNum6;
		}

		// No stock left disables buying even when the per-player limit still allows it.
		if(item_data.nLeftNum3 <= 0){
			buy_valid = false;
			total_label.text = "[FF0000]" + item_data.nLeftNum3 + "/" + item_data.nMaxNum4 + "[-]";
		}
		else{
			total_label.text = item_data.nLeftNum3 + "/" + item_data.nMaxNum4;
		}

		// Disabling the collider is what blocks clicks; the sprite swap only changes how the
		// button looks.
		if(!buy_valid){
			buy_btn.GetComponent<Collider>().enabled = false;
			buy_btn.target.spriteName = "button_disable";
		}
		else{
			buy_btn.GetComponent<Collider>().enabled = true;
			buy_btn.target.spriteName = "button2";
		}
		

		// Stops the previous countdown so that reopening the panel never leaves two coroutines
		// writing time_label.
		StopCoroutine("Countdown");
		// nLeftTime7 already holds an absolute end time in DataConvert seconds, because the
		// manager adds the current time on receipt.
		StartCoroutine("Countdown", (int)item_data.nLeftTime7);


	}
	
	/// <summary>
	/// Recomputes the remaining time from the clock on every tick instead of decrementing, so a
	/// late frame cannot drift the display. When the remaining time hits 0, including on the first
	/// check, the shop data is requested again.
	/// </summary>
	IEnumerator Countdown(int EndTimeSec){
		int sec = EndTimeSec - DataConvert.DateTimeToInt (DateTime.Now);
		if(sec < 0){
			sec = 0;
		}
		while(sec != 0){
			sec = EndTimeSec - DataConvert.DateTimeToInt (DateTime.Now);
			if(sec < 0){
				sec = 0;
			}
			time_label.text = U3dCmn.GetFullTimeStrFromSec(sec);
			yield return new WaitForSeconds(1);
		}
		time_label.text = "00:00:00";
		LimitShopManager.Instance.GetShopData();
	}
	
	public void BuyItem(){
		// Checks the unit price only; the quantity window handles multi-unit totals.
		if(CommonData.player_online_info.Diamond < now_data.Price8){
			U3dCmn.ShowRechargePromptWindow();
		}
		else if(now_info.ShowType == 5){
			GameObject obj = BuyEquipMaterialWin.OpenWindow();
			if(obj != null){
				if(now_data.nLimitNum6 == 0){
					uint left_num = now_data.nLeftNum3;
					obj.GetComponent<BuyEquipMaterialWin>().InitialLimitShopData(now_info, now_data , (int)left_num);
				}
				else{
					// The maximum amount is the smaller of the remaining per-player allowance and
					// the stock. For example, limit 5, bought 2, left 1 gives min(3, 1) = 1. With
					// no limit, the stock alone is the cap.
					int max_buy_num = (int)(now_data.nLimitNum6 - now_data.nBoughtNum5);
					int final_buy_num = (int)(max_buy_num > (int)now_data.nLeftNum3 ? now_data.nLeftNum3 : (uint)max_buy_num);
					obj.GetComponent<BuyEquipMaterialWin>().InitialLimitShopData(now_info, now_data, final_buy_num);
				}
			}
		}
		else{
			LimitShopManager.Instance.BuyShopItem(now_data.nType1, now_data.nExcelID2, 1);
		}
	}
	
	/// <summary>
	/// Reads the table row again from the ExcelID, because now_info is a blank ItemInfo for
	/// equipment entries.
	/// </summary>
	public void ShowChestDetail(){
		ItemInfo temp_info = U3dCmn.GetItemInfo(now_data.nExcelID2);
		GameObject obj = ChestInfoWin.OpenWindow();
		if(obj != null){
			obj.GetComponent<ChestInfoWin>().InitialData(temp_info);
		}
	}

}
