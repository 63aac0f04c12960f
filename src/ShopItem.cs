/*
 * Fills one shop row from a ShopItemInfo and keeps both the entry and its ItemInfo for BuyItem and
 * ShowChestDetail. BuyItem checks the player's diamonds against the listed price. It then sends
 * materials and medals to their own purchase windows and buys anything else one at a time through
 * ItemsManager.
 */
using UnityEngine;
using GAMECMD;

public class ShopItem : MonoBehaviour {

    public UISprite item_icon;
    public UILabel title_label;
    public UILabel have_label;
    public UILabel desc_label;
    public UIImageButton buy_btn;
    public GameObject info_btn;

    public UILabel diamond_num;

    ItemInfo now_item_info;
    ShopItemInfo now_item_unit;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void InitialData(ShopItemInfo unit)
    {
        now_item_unit = unit;

        ItemInfo info = U3dCmn.GetItemInfo(unit.ExcelID);
        now_item_info = info;

        item_icon.spriteName = info.IconName;
        title_label.text = info.Name;
        desc_label.text = info.ItemDesc;

        diamond_num.text = unit.Price.ToString();

        ItemUnit iu = ItemsManager.instance.GetItem(unit.ExcelID);

        // The owned count comes from ItemsManager, not from the shop entry.
        have_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), iu.nNum2);

        if (info.ShowType == 4)
        {
            info_btn.SetActive(true);
        }
        else
        {
            info_btn.SetActive(false);
        }
    }

    public void BuyItem()
    {
        // The test is strictly less-than: with 80 diamonds an item priced 80 passes, while with 79
        // the recharge prompt opens and nothing is bought. It uses the single-unit price even for
        // the windows opened below.
        if (CommonData.player_online_info.Diamond < now_item_unit.Price)
        {
            U3dCmn.ShowRechargePromptWindow();
            return;
        }

        // ShowType 5 matches the material tab. These items and the medal open separate purchase
        // windows seeded with the item's info, and every other item buys exactly one here.
        if (now_item_info.ShowType == 5)
        {
            GameObject buy_win = BuyEquipMaterialWin.OpenWindow();
            if (buy_win != null)
            {
                buy_win.GetComponent<BuyEquipMaterialWin>().InitialShopData(now_item_info);
            }
        }
        else if(now_item_info.ExcelID == (uint)CMNCMD.ItemExcelID.MEDAL)
        {
            GameObject buy_win = BuyMedalWin.OpenWindow();
            if (buy_win != null)
            {
                buy_win.GetComponent<BuyMedalWin>().InitialShopData(now_item_info);
            }
        }
        else
        {
            ItemsManager.instance.BuyItem(now_item_info.ExcelID, 1);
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
