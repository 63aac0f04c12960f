/*
 * Shows one item for a status: its icon, name, description and owned count. With stock it offers a
 * plain use button. Without stock it shows the shop diamond price and a buy-and-use button. Both
 * buttons call ItemsManager.UseItem with the stored ItemInfo, passing 0 for use and 1 for
 * buy-and-use.
 */
using UnityEngine;

public class PropsStatusItem : MonoBehaviour {
	public UISprite item_icon;
	public UILabel title_label;
	public UILabel have_label;		//　资源包拥有数量
	public UILabel desc_label;
	public UIImageButton use_btn;
	public UIImageButton buy_use_btn;
	public UILabel diamond_num;			// 购买使用的时候需要的数量
	public GameObject diamond_obj;

	ItemInfo now_item_info;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitialData ( uint excel_id ) {
		ItemInfo item_info = U3dCmn.GetItemInfo(excel_id);
		ShopItemInfo shop_info = U3dCmn.GetShopInfo(excel_id);
		// Kept for the button handlers, which run later.
		now_item_info = item_info;
		
		item_icon.spriteName = item_info.IconName;
		title_label.text = item_info.Name;
		desc_label.text = item_info.ItemDesc;

		GAMECMD.ItemUnit item_unit = ItemsManager.instance.GetItem(excel_id);
		
		have_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), item_unit.nNum2);
		// The owned count alone picks which button shows. The price appears only when the player
		// has none.
		if ( item_unit.nNum2 > 0 ) {
			diamond_obj.SetActive (false);
			use_btn.gameObject.SetActive(true);
			buy_use_btn.gameObject.SetActive(false);
		} else {
			diamond_obj.SetActive (true);
			diamond_num.text = shop_info.Price.ToString();
			use_btn.gameObject.SetActive(false);
			buy_use_btn.gameObject.SetActive(true);
		}
	}

	public void UseItem () {
		ItemsManager.instance.UseItem( now_item_info, 0 );
	}

	public void BuyUseItem () {
		ItemsManager.instance.UseItem( now_item_info, 1 );
	}
}
