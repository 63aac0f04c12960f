/*
 * Window for the first-recharge reward. OpenWindow creates it and fills it from
 * CommonMB.FirstBuyReward_Info, showing the diamond bonus and one icon per reward item. BuyGems
 * opens the recharge window, and DismissPanel returns the depth and destroys the window.
 */
using UnityEngine;

public class FirstBuyWin : MonoBehaviour {
    public UILabel gem_title_label;
    public UILabel reward_gem_label;
    public UILabel gem_desc_label;
    public UILabel item_desc_label;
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
        GameObject widget = U3dCmn.GetObjFromPrefab("Event/FirstBuyWin");
        if (widget != null) {
            widget.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
            widget.GetComponent<FirstBuyWin>().InitialData();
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
        gem_title_label.text = U3dCmn.GetWarnErrTipFromMB(339);
        gem_desc_label.text = U3dCmn.GetWarnErrTipFromMB(340);
        item_desc_label.text = U3dCmn.GetWarnErrTipFromMB(341);

        reward_gem_label.text = "+" + CommonMB.FirstBuyReward_Info.Gems;
        // ItemStr holds alternating id and count values separated by '*'. For example,
        // "101*2*205*1" gives id 101 x2 at x 0 and id 205 x1 at x 55. A trailing odd value is
        // dropped by the integer division, and uint.Parse throws on non-numeric text.
        string[] itemInfos = CommonMB.FirstBuyReward_Info.ItemStr.Split('*');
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
