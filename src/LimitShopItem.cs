/*
 * Shows one timed-shop entry as a grid cell: its icon and stock count. A click hands the stored
 * unit to LimitShopWin, which opens the detail panel.
 */
using GAMECMD;
using UnityEngine;

public class LimitShopItem : MonoBehaviour {
	public UISprite item_icon;
	public GameObject select_bg;
	public UILabel num_label;

	public LimitShopWin shop_win;
	private TimedStoreUnit now_data;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InitialData(TimedStoreUnit item_data){
		now_data = item_data;
		
		// Type 1 takes its icon from item data and type 2 from equipment data; any other type
		// keeps the prefab's sprite.
		if(item_data.nType1 == 1){
			ItemInfo temp_info = U3dCmn.GetItemInfo(item_data.nExcelID2);
			item_icon.spriteName = temp_info.IconName;
		}
		else if(item_data.nType1 == 2){
			EquipDescInfo desc_info = U3dCmn.GetEquipDesc(item_data.nExcelID2);
			item_icon.spriteName = desc_info.IconName;
		}

		// Zero stock is drawn in red, matching the detail panel's total label.
		if(item_data.nLeftNum3 <= 0){
			num_label.text = "[FF0000]" + item_data.nLeftNum3 + "/" + item_data.nMaxNum4 + "[-]";
		}
		else{
			num_label.text = item_data.nLeftNum3 + "/" + item_data.nMaxNum4 ;
		}
		
		select_bg.SetActive(true);

	}

	public void OpenItemDetailPanel(){
		shop_win.RevealItemDetailPanel(now_data);
	}
}
