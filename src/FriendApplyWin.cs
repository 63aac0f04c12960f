/*
 * Paged window of incoming friend requests. Start builds a fixed pool of item_num_max hidden rows,
 * sets page 1 and asks FriendManager for that page. InitialData fills rows from friend_apply_list,
 * hides the rest and shows the current page over the page total. NextPage and PrevPage change
 * now_page_num and request again; reset makes the next InitialData scroll the panel back to the
 * top. ExpandFriendList asks for confirmation before buying friend quota.
 */
using UnityEngine;
using GAMECMD;

public class FriendApplyWin : MonoBehaviour
{

    public GameObject apply_obj;
    public UIGrid apply_grid;
    public UIDraggablePanel apply_panel;
    public GameObject apply_item;
    public UILabel no_apply_label;
    public UILabel buy_friend_price_label;
    public UILabel page_num;
    /// <summary>
    /// Page size and also the number of pooled rows. InitialData expects friend_apply_list to hold
    /// no more entries than this, one per pooled row.
    /// </summary>
    public static int item_num_max = 10;

    private GameObject[] item_array = new GameObject[item_num_max];
    /// <summary>
    /// Static, so it is shared by every instance of the window; Start sets it back to 1.
    /// </summary>
    public static int now_page_num;
    /// <summary>
    /// Set by Start and by page turns, and cleared by InitialData after it resets the panel
    /// position.
    /// </summary>
    private bool reset = false;
    // Use this for initialization
    void Awake()
    {
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            transform.localScale = CommonData.ipadscale;
        }
    }

    void Start()
    {
        for (int i = 0; i < item_num_max; i++)
        {
            GameObject obj = NGUITools.AddChild(apply_grid.gameObject, apply_item);
            obj.name = string.Format("item{0:D2}", i);
            obj.SetActive(false);
            item_array[i] = obj;
        }
        apply_grid.Reposition();

        now_page_num = 1;
        reset = true;
        GetApplyData();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static GameObject OpenWindow()
    {
        GameObject obj = U3dCmn.GetObjFromPrefab("Friend/FriendApplyWin");
        if (obj != null)
        {
            obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }
        return obj;
    }
    void DismissPanel()
    {
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 获得待申请好友数据
    /// </summary>
    private void GetApplyData()
    {
        // Steps back a page when the last request shown on the current page was approved or
        // refused, which empties the local page list; a page turn keeps the old page's list.
        if (now_page_num > 1 &&FriendManager.instance.friend_apply_list.Count == 0)
        {
            now_page_num--;
        }
        // The content stays hidden until InitialData shows it again.
        apply_obj.gameObject.SetActive(false);
        // Passes now_page_num - 1, so the first page is sent as 0, together with the page size.
        FriendManager.instance.ReqFriendApplyData((uint)(now_page_num - 1), (uint)item_num_max);
    }

    /// <summary>
    /// 待申请好友界面信息初始化
    /// </summary>
    public void InitialData()
    {
        apply_obj.gameObject.SetActive(true);
        buy_friend_price_label.text = CommonMB.FriendQuota_Info.Price.ToString();

        // Clamps the page after the total shrinks. For example, with 25 requests on page 3,
        // dropping to 15 gives 2 pages, so the page becomes 2.
        if (now_page_num > GetPageNum((int)FriendManager.instance.apply_total_num))
        {
            now_page_num = GetPageNum((int)FriendManager.instance.apply_total_num);
        }
        int start_num = 0;
        int end_num = item_num_max;
        int index = 0;
        for (int i = start_num; i < FriendManager.instance.friend_apply_list.Count; i++)
        {
            FriendApplyUnit apply_unit_info = FriendManager.instance.friend_apply_list[i];
            item_array[index].SetActive(true);
            item_array[index].GetComponent<FriendApplyItem>().InitialData(apply_unit_info);
            index++;
        }
        // Rows past the list's count are hidden, so a short last page shows only its own entries.
        for (; index < item_num_max; index++)
        {
            item_array[index].SetActive(false);
        }
        apply_grid.Reposition();
        if (reset)
        {
            reset = false;
            apply_panel.ResetPosition();
        }
        page_num.text = now_page_num + "/" + GetPageNum((int)FriendManager.instance.apply_total_num);
        // The empty-list label follows FriendManager.new_friend_apply, not the number of rows
        // filled.
        if (FriendManager.new_friend_apply)
        {
            no_apply_label.gameObject.SetActive(false);
        }
        else
        {
            no_apply_label.gameObject.SetActive(true);
        }
    }
    void NextPage()
    {
        // Stops at the last page computed from apply_total_num.
        if (now_page_num < GetPageNum((int)FriendManager.instance.apply_total_num))
        {
            now_page_num++;
            reset = true;
            GetApplyData();
        }
    }
    void PrevPage()
    {
        if (now_page_num > 1)
        {
            now_page_num--;
            reset = true;
            GetApplyData();
        }
    }

    private int GetPageNum(int num)
    {
        int page_num = 1;
        if (num > 0)
        {
            // Rounds up, and an empty list still counts as one page: 0 gives 1, 10 gives 1, 11
            // gives 2, 25 gives 3.
            page_num = (int)((num - 1) / item_num_max + 1);
        }
        return page_num;
    }

    /// <summary>
    /// 扩充好友数量
    /// </summary>
    public void ExpandFriendList()
    {
        // Tip 294 takes the quota price first and the quota count second. The purchase is sent
        // only if the player confirms, through SureExpandFriend.
        string str_tips = string.Format(U3dCmn.GetWarnErrTipFromMB(294), CommonMB.FriendQuota_Info.Price, CommonMB.FriendQuota_Info.Num);
        PopConfirmWin.instance.ShowPopWin(str_tips, SureExpandFriend);
    }
    void SureExpandFriend(GameObject obj)
    {
        FriendManager.instance.BuyFriendQuota();
    }
}
