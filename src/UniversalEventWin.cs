/*
 * Generic event window showing an event's description and rewards. OpenWindow only creates it, so
 * the caller must then call InitialData, as EventItem does for type 7. Rewards come from the
 * server row's RewardStr when it is set. Otherwise they come from the client EventReward, as icons
 * or as plain text.
 */
using UnityEngine;

public class UniversalEventWin : MonoBehaviour {
    public UILabel content_label;
    public UILabel reward_str;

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
        GameObject widget = U3dCmn.GetObjFromPrefab("Event/UniversalEventWin");
        if (widget != null) {
            widget.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }
        return widget;
    }

    private void DismissPanel()
    {
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(gameObject);
    }

    public void InitialData(EventInfo info)
    {
        reward_str.text = string.Empty;

        content_label.text = info.EventDesc;

        ServerEventInfo serverEventInfo = EventManager.Instance.GetServerEventInfo(info.ExcelID);

        // A missing server row has a default RewardStr, which this check routes to the client
        // reward.
        if (serverEventInfo.RewardStr == string.Empty || serverEventInfo.RewardStr == null) {
            //静态物品字符串
            if (info.EventReward.Contains("*")) {
                reward_str.text = string.Empty;
                // Entries are separated by commas and each holds typeid*num*quality. Entries
                // without exactly three parts are skipped. For example, "3*10*2,bad,5*1*0" gives
                // icons at x 0 and 55.
                string[] rwardInfos = info.EventReward.Split(',');
                int index = 0;

                int width_gap = 55;
                for(int j = 0, maxj = rwardInfos.Length; j < maxj; j++) {
                    string[] strs = rwardInfos[j].Split('*');
                    if (strs.Length != 3) {
                        continue;
                    }

                    uint typeid = uint.Parse(strs[0]);
                    uint num = uint.Parse(strs[1]);
                    uint quality = uint.Parse(strs[2]);

                    int x = index * width_gap;
                    GameObject child = NGUITools.AddChild(reward_root, reward_item);
                    child.transform.localPosition = new Vector3(x, 0, 0);

                    // The icon comes from the type id together with the quality, not from the item
                    // table used by the recharge windows.
                    child.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetIconNameByTypeID(typeid, quality);
                    U3dCmn.GetChildObjByName(child, "Num").GetComponent<UILabel>().text = "x" + num;
                    index++;
                }
            }
            //静态物品和非物品字符串
            else {
                reward_str.text = info.EventReward;
            }
        }
        //动态物品字符串
        else {
            reward_str.text = string.Empty;
            // Parsed the same way as the client item list above.
            string[] rwardInfos = serverEventInfo.RewardStr.Split(',');
            int index = 0;

            int width_gap = 55;
            for(int j = 0, maxj = rwardInfos.Length; j < maxj; j++) {
                string[] strs = rwardInfos[j].Split('*');
                if (strs.Length != 3) {
                    continue;
                }

                uint typeid = uint.Parse(strs[0]);
                uint num = uint.Parse(strs[1]);
                uint quality = uint.Parse(strs[2]);

                int x = index * width_gap;
                GameObject child = NGUITools.AddChild(reward_root, reward_item);
                child.transform.localPosition = new Vector3(x, 0, 0);

                child.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetIconNameByTypeID(typeid, quality);
                U3dCmn.GetChildObjByName(child, "Num").GetComponent<UILabel>().text = "x" + num;
                index++;
            }
        }
    }
}
