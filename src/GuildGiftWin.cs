/*
 * A gift window with two tabs: unclaimed alliance gifts and the recharge rules that grant them.
 * Start raises refresh, so the first Update draws once and switches to the rules tab when
 * GuildManager reports no gift. The gift tab lists only unfetched gifts. The rules tab lists
 * recharge entries flagged for alliance gifts and mirrors the alliance-gift switch. Changing that
 * switch goes through a confirm popup before anything is sent.
 */
using UnityEngine;
using System.Collections;

public class GuildGiftWin : MonoBehaviour
{
    public UICheckbox gift_tab;
    public UIGrid gift_grid;
    public GameObject gift_item;
    public UILabel no_gift_label;
    public GameObject got_item;
    public UISprite got_item_bg;
    public UILabel got_item_name;
    public TweenScale got_tween;
    /// <summary>
    /// Static and read by ShowGiftResult, so it must be filled before that method is called.
    /// </summary>
    public static GAMECMD.ItemUnit claim_item_info;

    public UICheckbox rule_tab;
    public UIGrid rule_grid;
    public GameObject rule_item;
    public UILabel desc_label;
    public UICheckbox alliance_gift_check;

    private bool refresh;
    // Use this for initialization
    void Awake()
    {
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            this.transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            this.transform.localScale = CommonData.ipadscale;
        }
        got_item.SetActive(false);
    }
    void Start()
    {
        refresh = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (refresh)
        {
            // With no gift, the rules tab is checked before drawing, so InitialData takes the
            // rules branch.
            if (!GuildManager.instance.have_gift)
            {
                rule_tab.isChecked = true;
            }
            InitialData();
            refresh = false;
        }

    }

    //UI interface
    public static GameObject OpenWindow()
    {
        GameObject win_obj = U3dCmn.GetObjFromPrefab("Guild/GuildGiftWin");
        if (win_obj != null)
        {
            win_obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }
        return win_obj;
    }
    void DismissPanel()
    {
        CommonData.SubDepth(this.transform.localPosition.z);
        Destroy(this.gameObject);
    }
    void ChangePanel()
    {
        InitialData();
    }
    public void InitialData()
    {
        if (gift_tab.isChecked)
        {
            U3dCmn.DeleteChildObj(gift_grid.gameObject);
            bool have_gift = false;
            for (int i = 0, icount = GuildManager.instance.gift_list.Count; i < icount; i++)
            {
                // Only gifts with bFetched3 of 0 get a row. Row names use the list index, so they
                // can skip numbers where fetched gifts are left out.
                if (GuildManager.instance.gift_list[i].bFetched3 == 0)
                {
                    GameObject item = NGUITools.AddChild(gift_grid.gameObject, gift_item);
                    item.name = string.Format("item{0:D2}", i);
                    item.GetComponent<GuildGiftItem>().InitialData(GuildManager.instance.gift_list[i]);
                    have_gift = true;
                }
            }
            if (have_gift)
            {
                no_gift_label.text = string.Empty;
            }
            else
            {
                // Tip 450 stands in for an empty list.
                no_gift_label.text = U3dCmn.GetWarnErrTipFromMB(450);
            }
            gift_grid.Reposition();
        }
        else if (rule_tab.isChecked)
        {
            // The checkbox is set from GuildManager.OpenRechargeGuildGift each time the rules tab
            // is drawn.
            if (GuildManager.OpenRechargeGuildGift)
            {
                alliance_gift_check.isChecked = true;
            }
            else
            {
                alliance_gift_check.isChecked = false;
            }
            //get key array
            System.Collections.ArrayList keyArrayList = new System.Collections.ArrayList(CommonMB.RechargeDiamond_Map.Keys);
            keyArrayList.Sort();
            U3dCmn.DeleteChildObj(rule_grid.gameObject);
            int index = 0;
            //from list
            for (int i = 0, icount = CommonMB.RechargeDiamond_Map.Count; i < icount; ++i)
            {
                RechargeDiamond get_data = (RechargeDiamond)CommonMB.RechargeDiamond_Map[keyArrayList[i]];
                if (get_data.AllianceGift == 1)
                {
                    GameObject item = NGUITools.AddChild(rule_grid.gameObject, rule_item);
                    // A separate counter keeps the names of the included rows gapless.
                    item.name = string.Format("item{0:D2}", index);
                    item.GetComponent<GuildGiftRuleItem>().InitialData(get_data);
                    index++;
                }
            }
            desc_label.text = U3dCmn.GetWarnErrTipFromMB(449);
            rule_grid.Reposition();
        }
    }

    public void ShowGiftResult()
    {
        SoundManager.PlayDrawMusic();
        // The claimed item's icon and "name*count" are shown, and the scale tween plays.
        // RereshGiftUI hides this and resets the tween.
        got_item.SetActive(true);
        ItemInfo item_info = U3dCmn.GetItemInfo(claim_item_info.nExcelID1);
        got_item_bg.spriteName = item_info.IconName;
        got_item_name.text = item_info.Name + "*" + claim_item_info.nNum2;
        got_tween.Play(true);
    }
    public void RereshGiftUI()
    {
        got_item.SetActive(false);
        got_tween.Reset();
    }

    public void OpenRechargeWin()
    {
        RechargeWinApple.OpenWindow();
    }
    void SetAllianceGift()
    {
        string str = string.Empty;
        if (alliance_gift_check.isChecked)
        {
            str = U3dCmn.GetWarnErrTipFromMB(451);
        }
        else
        {
            str = U3dCmn.GetWarnErrTipFromMB(452);
        }
        // The confirm text depends on the checkbox state: tip 451 when checked and 452 when not.
        // The change happens only if the player confirms.
        PopConfirmWin.instance.ShowPopWin(str, SureSetAllianceGift);
    }
    void SureSetAllianceGift(GameObject obj)
    {
        // The confirm step inverts the checkbox itself. It sends mode 1 when the box becomes
        // checked and 0 when it becomes unchecked.
        byte mode_enum = 0;
        if (!alliance_gift_check.isChecked)
        {
            mode_enum = 1;
            alliance_gift_check.isChecked = true;
        }
        else
        {
            alliance_gift_check.isChecked = false;
        }
        GuildManager.instance.SetAllianceGift(mode_enum);
    }
}
