/*
 * Drives a window that spends one kind of consumable on an action: resetting VP or BT tries, the
 * ADD_COM skill step, or adding energy. After OpenWindow, the caller runs one Initial*Data method,
 * which records the item in reset_type and fills the labels. That method then shows either the use
 * button, when enough items are owned, or the buy-and-use button with its diamond price stored in
 * item_price. UseItem and BuyUseItem branch on reset_type and call the matching manager with 0 on
 * the owned-items path and 1 on the diamond path.
 */
using UnityEngine;
using GAMECMD;

public class UseItemWin : MonoBehaviour {
    public const string WindowDir = "Items/UseItemWin";

    public UISprite item_icon;
    public UILabel item_name_label;
    public UILabel item_desc_label;
    public UILabel have_num_label;
    public UILabel need_num_label;
    public UIImageButton use_btn;
    public GameObject buy_use_btn;

    public UILabel title_label;
    public UILabel diamond_num_label;

    /// <summary>
    /// Diamond cost of the buy-and-use path. It is set only when too few items are owned and is
    /// read by BuyUseItem.
    /// </summary>
    private uint item_price;

    /// <summary>
    /// Set by whichever Initial*Data ran, and it picks the manager call in UseItem and BuyUseItem;
    /// until then it holds the enum's default value.
    /// </summary>
    private CMNCMD.ItemExcelID reset_type;

    void Awake() {
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            transform.localScale = CommonData.ipadscale;
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public static GameObject OpenWindow()
    {
        GameObject obj = U3dCmn.GetObjFromPrefab("Items/UseItemWin");
        if (obj != null)
        {
            // The z comes from the shared depth counter and is handed back through SubDepth in
            // DismissPanel.
            obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }
        return obj;
    }

    void DismissPanel()
    {

        CommonData.SubDepth(transform.localPosition.z);

        Destroy(gameObject);
    }

    public void InitialVPData()
    {
        title_label.text = U3dCmn.GetWarnErrTipFromMB(143);
        reset_type = CMNCMD.ItemExcelID.VP_RESET;

        ItemInfo item_info = U3dCmn.GetItemInfo((uint)CMNCMD.ItemExcelID.VP_RESET);

        item_icon.spriteName = item_info.IconName;
        item_name_label.text = item_info.Name;
        item_desc_label.text = item_info.ItemDesc;

        ItemUnit iu = ItemsManager.instance.GetItem((uint)CMNCMD.ItemExcelID.VP_RESET);

        have_num_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), iu.nNum2);

        // One owned item is enough here. Only the button that is not needed gets hidden; the other
        // keeps the active state it already has.
        if (iu.nNum2 > 0)
        {
            buy_use_btn.SetActive(false);
        }
        else
        {
            // The cost is the shop price of a single item.
            uint diamond_num = U3dCmn.GetShopInfo((uint)CMNCMD.ItemExcelID.VP_RESET).Price;
            item_price = diamond_num;
            diamond_num_label.text = diamond_num.ToString();
            use_btn.gameObject.SetActive(false);
        }
    }

    public void InitialWCData()
    {
    }

    public void InitialBTData()
    {
        title_label.text = U3dCmn.GetWarnErrTipFromMB(216);
        reset_type = CMNCMD.ItemExcelID.BT_RESET;

        ItemInfo item_info = U3dCmn.GetItemInfo((uint)CMNCMD.ItemExcelID.BT_RESET);

        item_icon.spriteName = item_info.IconName;
        item_name_label.text = item_info.Name;
        item_desc_label.text = item_info.ItemDesc;

        ItemUnit iu = ItemsManager.instance.GetItem((uint)CMNCMD.ItemExcelID.BT_RESET);

        have_num_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), iu.nNum2);

        // Follows the same rule as the VP branch, for BT_RESET.
        if (iu.nNum2 > 0)
        {
            buy_use_btn.SetActive(false);
        }
        else
        {
            uint diamond_num = U3dCmn.GetShopInfo((uint)CMNCMD.ItemExcelID.BT_RESET).Price;
            item_price = diamond_num;
            diamond_num_label.text = diamond_num.ToString();
            use_btn.gameObject.SetActive(false);
        }
    }

    public void InitialComData()
    {
        title_label.text = U3dCmn.GetWarnErrTipFromMB(220);
        reset_type = CMNCMD.ItemExcelID.ADD_COM;

        ItemInfo item_info = U3dCmn.GetItemInfo((uint)CMNCMD.ItemExcelID.ADD_COM);

        item_icon.spriteName = item_info.IconName;
        item_name_label.text = item_info.Name;
        item_desc_label.text = item_info.ItemDesc;

        ItemUnit iu = ItemsManager.instance.GetItem((uint)CMNCMD.ItemExcelID.ADD_COM);

        // The need count is the ItemNum of the next level, one above the current nLevel2, of the
        // skill with id 100.
        SkillUnit su = SkillManager.instance.GetSkillInfo(100);
        uint need_num = U3dCmn.GetSkillInfoFromMb(100, su.nLevel2 + 1).ItemNum;

        // Short counts appear in red through NGUI color markup, and the use button loses its
        // collider and gets the disabled sprite; the button is also hidden below.
        if (iu.nNum2 >= need_num)
        {
            have_num_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), iu.nNum2);
        }
        else
        {
            have_num_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), "[ff0000]" + iu.nNum2 +"[-]");
            use_btn.GetComponent<Collider>().enabled = false;
            use_btn.target.spriteName = "button_disable";
        }

        need_num_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(224), need_num);

        if (iu.nNum2 >= need_num)
        {
            buy_use_btn.SetActive(false);
            use_btn.gameObject.SetActive(true);
        }
        else
        {
            // Only the shortfall is bought: price 10, need 5 and have 2 gives 10 × 3 = 30
            // diamonds. The uint subtraction cannot wrap, because this branch runs only when have
            // is less than need.
            uint diamond_num = U3dCmn.GetShopInfo((uint)CMNCMD.ItemExcelID.ADD_COM).Price * (need_num - iu.nNum2);
            item_price = diamond_num;
            diamond_num_label.text = diamond_num.ToString();
            buy_use_btn.SetActive(true);
            use_btn.gameObject.SetActive(false);
        }
    }

    public void InitialEnergyData()
    {
        title_label.text = U3dCmn.GetWarnErrTipFromMB(468);
        reset_type = CMNCMD.ItemExcelID.ADD_ENERGY;

        ItemInfo item_info = U3dCmn.GetItemInfo((uint)CMNCMD.ItemExcelID.ADD_ENERGY);

        item_icon.spriteName = item_info.IconName;
        item_name_label.text = item_info.Name;
        item_desc_label.text = item_info.ItemDesc;

        ItemUnit iu = ItemsManager.instance.GetItem((uint)CMNCMD.ItemExcelID.ADD_ENERGY);

        // Energy always needs exactly one item.
        uint need_num = 1;

        if (iu.nNum2 >= need_num)
        {
            have_num_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), iu.nNum2);
        }
        else
        {
            have_num_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), "[ff0000]" + iu.nNum2 + "[-]");
            use_btn.GetComponent<Collider>().enabled = false;
            use_btn.target.spriteName = "button_disable";
        }

        need_num_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(224), need_num);

        if (iu.nNum2 >= need_num)
        {
            buy_use_btn.SetActive(false);
            use_btn.gameObject.SetActive(true);
        }
        else
        {
            // Buying covers the single missing item, so the cost equals one shop price.
            uint diamond_num = U3dCmn.GetShopInfo((uint)CMNCMD.ItemExcelID.ADD_ENERGY).Price * (need_num);
            item_price = diamond_num;
            diamond_num_label.text = diamond_num.ToString();
            buy_use_btn.SetActive(true);
            use_btn.gameObject.SetActive(false);
        }
    }

    public void UseItem()
    {
        // Passes 0 on this owned-items path; BuyUseItem makes the same calls with 1.
        if (reset_type == CMNCMD.ItemExcelID.VP_RESET)
        {
            VPManager.Instance.ResetTryNum(0);
        }
        else if (reset_type == CMNCMD.ItemExcelID.BT_RESET)
        {
            BTManager.instance.ResetTryNum(0);
        }
        else if (reset_type == CMNCMD.ItemExcelID.ADD_COM)
        {
            SkillManager.instance.AddComWithItem(0);
        }
        else if (reset_type == CMNCMD.ItemExcelID.ADD_ENERGY)
        {
            ItemsManager.instance.AddEnergy(1, 0);
        }

    }

    public void BuyUseItem()
    {
        // The test is strictly less-than, so diamonds equal to item_price pass. item_price stays 0
        // when enough items were owned, but the buy button is hidden in that case.
        if (CommonData.player_online_info.Diamond < item_price)
        {
            U3dCmn.ShowRechargePromptWindow();
            return;
        }

        if (reset_type == CMNCMD.ItemExcelID.VP_RESET)
        {
            VPManager.Instance.ResetTryNum(1);
        }
        else if (reset_type == CMNCMD.ItemExcelID.BT_RESET)
        {
            BTManager.instance.ResetTryNum(1);
        }
        else if (reset_type == CMNCMD.ItemExcelID.ADD_COM)
        {
            SkillManager.instance.AddComWithItem(1);
        }
        else if (reset_type == CMNCMD.ItemExcelID.ADD_ENERGY)
        {
            ItemsManager.instance.AddEnergy(1, 1);
        }
    }

}
