/*
 * Window for the cumulative recharge tier that matches the player's TotalDiamond. It shows the
 * tier's bonus, how many more diamonds are needed, a progress text and the reward item icons.
 * BuyGems opens the recharge window.
 */
using UnityEngine;

public class TotalBuyWin : MonoBehaviour {
    public UILabel gem_title_label;
    public UILabel reward_num_label;
    public UILabel reward_title_label;
    public UILabel need_buy_label;
    public UILabel term_desc_label;
    public UILabel term_title_label;

    public GameObject reward_root;
    public GameObject reward_item;

    void Awake()
    {
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE) {
            transform.localScale = CommonData.iphonescale;
        } else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD) {
            transform.localScale = CommonData.ipadscale;
        }
    }

    // Use this for initialization
    void Start () {}

    // Update is called once per frame
    void Update () {}

    public static GameObject OpenWindow()
    {
        GameObject widget = U3dCmn.GetObjFromPrefab("Event/TotalBuyWin");
        if (widget != null) {
            widget.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
            widget.GetComponent<TotalBuyWin>().InitialData();
        }
        return widget;
    }

    private void DismissPanel()
    {
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(gameObject);
    }

    public void InitialData()
    {
        TotalBuyReward reward_info = U3dCmn.GetTotalBuyInfo((int)CommonData.player_online_info.TotalDiamond);

        // With no tier (TotalGems 0 or less), the window closes itself. Unity destroys it at the
        // end of the frame, so OpenWindow still returns the object.
        if(reward_info.TotalGems <= 0) {
            DismissPanel();
            return;
        }

        gem_title_label.text = U3dCmn.GetWarnErrTipFromMB(339);
        reward_num_label.text = "+" + reward_info.RewardGems;
        // For example, with TotalDiamond 300 and TotalGems 1000, the label shows 700 more needed
        // and the progress reads "300/1000".
        need_buy_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(343), reward_info.TotalGems - CommonData.player_online_info.TotalDiamond);
        term_desc_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(342), reward_info.TotalGems);
        term_title_label.text = CommonData.player_online_info.TotalDiamond + "/" + reward_info.TotalGems;
        reward_title_label.text = U3dCmn.GetWarnErrTipFromMB(341);

        // Same alternating id*count format as the first-recharge reward. An odd trailing value is
        // ignored.
        string[] itemInfos = reward_info.ItemStr.Split('*');
        int itemNums = itemInfos.Length / 2;

        int index = 0;
        int width_gap = 55;
        for(int i = 0; i < itemNums; i++) {
            uint item_id = uint.Parse(itemInfos[i * 2]);
            uint item_num = uint.Parse(itemInfos[i * 2 + 1]);
            int x = index * (width_gap);

            GameObject child = NGUITools.AddChild(reward_root, reward_item);
            child.transform.localPosition = new Vector3(x, 0, 0);
            ItemInfo temp = U3dCmn.GetItemInfo(item_id);
            child.GetComponentInChildren<UISprite>().spriteName = temp.IconName;
            U3dCmn.GetChildObjByName(child, "Num").GetComponent<UILabel>().text = "x" + U3dCmn.GetNumStr(item_num);
            index++;
        }
    }

    public void BuyGems()
    {
        RechargeWinApple.OpenWindow();
    }
}
