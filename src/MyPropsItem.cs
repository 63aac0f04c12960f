/*
 * Fills one row of the owned-items list from an ItemUnit. It keeps the item's ItemInfo in
 * now_item_info, which UseItem and ShowChestDetail read later, so InitialData must run first.
 * UseItem either opens the workshop with one of its panel flags set or asks ItemsManager to use
 * the item.
 */
using UnityEngine;

using GAMECMD;

public class MyPropsItem : MonoBehaviour {

    public UISprite item_icon;
    public UILabel title_label;
    public UILabel have_label;
    public UILabel desc_label;
    public UILabel item_price;
    public GameObject diamond_obj;

    public GameObject info_btn;

    public UIImageButton use_btn;

    ItemInfo now_item_info;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void InitialData(ItemUnit unit)
    {
        ItemInfo info = U3dCmn.GetItemInfo(unit.nExcelID1);
        now_item_info = info;

        item_icon.spriteName = info.IconName;
        title_label.text = info.Name;
        desc_label.text = info.ItemDesc;

        have_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), unit.nNum2);

        uint price = U3dCmn.GetShopInfo(unit.nExcelID1).Price;

        diamond_obj.SetActive(false);

        // The use button is shown only when the item's Use value is 1.
        if (info.Use == 1)
        {
            use_btn.gameObject.SetActive(true);
        }
        else
        {
            use_btn.gameObject.SetActive(false);
        }

        // The detail button appears only for ShowType 4, the type listed under the chest tab,
        // because it opens ChestInfoWin.
        if (info.ShowType == 4)
        {
            info_btn.SetActive(true);
        }
        else
        {
            info_btn.SetActive(false);
        }
    }

    void UseItem()
    {
        // Crystals and ShowType 5 items open the workshop instead of being used here. The static
        // WorkshopWin flag is set before the window opens, so it is already in place when the
        // window is created.
        if (now_item_info.ExcelID == (uint)CMNCMD.ItemExcelID.CRYSTAL)
        {
            WorkshopWin.ShowItemPanel = true;
            BuildingManager.instance.OpenWorkShopWin();
        }
        else
        {
            if (now_item_info.ShowType == 5)
            {
                WorkshopWin.ShowEquipPanel = true;
                BuildingManager.instance.OpenWorkShopWin();
            }
            else
            {
                ItemsManager.instance.UseItem(now_item_info, 0);
            }
        }
    }

    public void ShowChestDetail()
    {
        GameObject obj = ChestInfoWin.OpenWindow();
        if (obj != null)
        {
            obj.GetComponent<ChestInfoWin>().InitialData(now_item_info);
        }
    }
}
