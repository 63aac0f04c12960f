/*
 * Builds one row of the acceleration item list and forwards that row's button presses.
 * AccelerateWin creates the row and then calls one of the two Initial methods. Either method
 * stores the item id that both button handlers later send to AccelerateManager, together with the
 * event id and type held in AccelerateWin's static fields.
 */
using UnityEngine;

public class AccItem : MonoBehaviour {

    public UISprite item_icon;
    public UILabel item_name_label;
    public UILabel desc_label;
    public UILabel have_label;
    public GameObject diamond_obj;
    public UILabel price_label;
    public GameObject use_btn;
    public GameObject buy_use_btn;


    /// <summary>
    /// Set by whichever Initial method ran last; the two button handlers rely on it being set
    /// first.
    /// </summary>
    private uint excel_id;
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void InitialHaveItem(GAMECMD.ItemUnit item_unit)
    {
        excel_id = item_unit.nExcelID1;
        ItemInfo item = U3dCmn.GetItemInfo(item_unit.nExcelID1);
        item_icon.spriteName = item.IconName;
        item_name_label.text = item.Name;
        desc_label.text = item.ItemDesc;        
        price_label.text = U3dCmn.GetShopInfo(item_unit.nExcelID1).Price.ToString();
        // The tip text fetched by id 35 is used as a format string, with the owned count filling
        // its placeholder.
        have_label.text =string.Format( U3dCmn.GetWarnErrTipFromMB(35),item_unit.nNum2);
        // Owned rows hide the diamond icon and show only the use button; InitialNotHaveItem flips
        // all three.
        diamond_obj.SetActive(false);
        use_btn.SetActive(true);
        buy_use_btn.SetActive(false);
    }

    public void InitialNotHaveItem(ItemInfo item_info)
    {
        excel_id = item_info.ExcelID;
        item_icon.spriteName = item_info.IconName;
        item_name_label.text = item_info.Name;
        desc_label.text = item_info.ItemDesc;
        price_label.text = U3dCmn.GetShopInfo(item_info.ExcelID).Price.ToString();
        have_label.text = string.Empty;
        diamond_obj.SetActive(true);
        use_btn.SetActive(false);
        buy_use_btn.SetActive(true);
    }

    public void AccUseItem()
    {
        AccelerateManager.Instance.AccUseItem(AccelerateWin.now_event_id, AccelerateWin.now_event_type, excel_id, 1, 0);
    }


    public void BuyAccUseItem()
    {
        // Identical to AccUseItem except for the last argument, which is 1 here and 0 there.
        AccelerateManager.Instance.AccUseItem(AccelerateWin.now_event_id, AccelerateWin.now_event_type, excel_id, 1, 1);
    }
}
