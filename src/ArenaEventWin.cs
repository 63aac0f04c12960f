/*
 * Arena event window with three tabs: details (time left, score, rules), the reward table by rank,
 * and a paged ranking. OpenWindow requests the event status. Each manager reply calls InitialData,
 * which redraws whichever tab is checked. ChangePanel runs on a tab switch. For the rank tab it
 * sends a page request and draws nothing until the reply arrives. Start creates the ten rank rows
 * once, and every page reuses them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ArenaEventWin : MonoBehaviour
{
    public UICheckbox detail_tab;
    public UICheckbox reward_tab;
    public UICheckbox rank_tab;

    //status
    public UIDraggablePanel score_panel;
    public GameObject score_item;
    public UILabel left_time;
    public UILabel score_label;
    public UILabel rule_desc;
    public UILabel score_desc;
    public UILabel event_end_desc;
    public GameObject status_obj;

    //reward
    public UIDraggablePanel reward_panel;
    public GameObject reward_line;
    public GameObject reward_item;

    //rank
    public UILabel rank_desc;
    public GameObject rank_obj;
    public UIDraggablePanel rank_panel;
    public UIGrid rank_grid;
    public GameObject rank_item;
    public GameObject my_rank_item;
    public UILabel page_num;
    /// <summary>
    /// Rows per page: the page size sent to the server and the number of reusable rows.
    /// </summary>
    public const int item_num_max = 10;
    /// <summary>
    /// One-based page number; it is 0 until Start sets it to 1.
    /// </summary>
    private int now_page_num = 0;
    private GameObject[] rank_array = new GameObject[item_num_max];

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
        // The status block stays hidden until InitialData sees that the event is still running.
        status_obj.SetActive(false);
        for (int i = 0; i < item_num_max; i++)
        {
            GameObject newItem = NGUITools.AddChild(rank_grid.gameObject, rank_item);
            newItem.name = string.Format("item{0:D2}", i);
            newItem.SetActive(false);
            rank_array[i] = newItem;
        }
        // Lays out the rows created above; they are created inactive and shown only once rank data
        // arrives.
        rank_grid.Reposition();
        now_page_num = 1;
    }

    void Update()
    {
    }

    /////////////////////////////////////////////////////////////////////////
    //OpenWindow
    /////////////////////////////////////////////////////////////////////////
    public static GameObject OpenWindow()
    {
        GameObject pWinObj = U3dCmn.GetObjFromPrefab("Arena/ArenaEventWin");
        if (pWinObj != null)
        {
            pWinObj.transform.localPosition = new Vector3(0f, 0f, CommonData.GetDepth());
            // The status request is sent only when the prefab loaded; its reply fills the details
            // tab.
            ArenaEventManager.Instance.GetStatus();
        }

        return pWinObj;
    }

    private void DismissPanel()
    {
        CommonData.SubDepth(this.transform.localPosition.z);
        GameObject.Destroy(this.gameObject);
    }

    public void ChangePanel()
    {
        // Switching tabs always goes back to the first ranking page.
        now_page_num = 1;
        if (detail_tab.isChecked || reward_tab.isChecked)
        {
            InitialData();
        }
        else
        {
            // The rank view stays hidden while the request is pending; InitialData shows it again
            // for the rank tab.
            rank_obj.SetActive(false);
            GetRankData();
        }
    }

    private void GetRankData()
    {
        int end_time = ArenaEventManager.Instance.endtime;
        // A running event asks for the current ranking and an ended one for the past ranking, with
        // a matching description (353 or 345).
        int nLeftTimeSecondTotal = end_time - DataConvert.DateTimeToInt(DateTime.Now);
        if (nLeftTimeSecondTotal > 0)
        {
            rank_desc.text = U3dCmn.GetWarnErrTipFromMB(353);
            // The server page is zero-based, so page 1 is sent as 0.
            ArenaEventManager.Instance.GetCurrentRank((uint)(now_page_num - 1), item_num_max);
        }
        else
        {
            rank_desc.text = U3dCmn.GetWarnErrTipFromMB(345);
            ArenaEventManager.Instance.GetHistoryRank((uint)(now_page_num - 1), item_num_max);
        }
    }

    public void InitialData()
    {
        if (detail_tab.isChecked)
        {
            int end_time = ArenaEventManager.Instance.endtime;
            int nLeftTimeSecondTotal = end_time - DataConvert.DateTimeToInt(DateTime.Now);
            if (nLeftTimeSecondTotal > 0)
            {
                status_obj.SetActive(true);
                event_end_desc.text = string.Empty;
            }
            else
            {
                status_obj.SetActive(false);
                event_end_desc.text = U3dCmn.GetWarnErrTipFromMB(346);
            }
            score_label.text = ArenaEventManager.Instance.score.ToString();
            // Stopped by name first so only one countdown writes left_time.
            StopCoroutine("Countdown");
            StartCoroutine("Countdown", ArenaEventManager.Instance.endtime);
            if (CommonMB.ArenaEventDesc_Map.Contains(1))
            {
                ArenaEventDesc aed = (ArenaEventDesc)CommonMB.ArenaEventDesc_Map[1];
                rule_desc.text = aed.DescText;
            }
            if (CommonMB.ArenaEventDesc_Map.Contains(2))
            {
                ArenaEventDesc aed = (ArenaEventDesc)CommonMB.ArenaEventDesc_Map[2];
                score_desc.text = aed.DescText;
            }
        }
        else if (reward_tab.isChecked)
        {
            // Line i sits at y = -20*i. Reward j in a line sits at x = 90*j + 110, so rewards land
            // at 110, 200, 290 and so on.
            int item_start_x = 90;
            int item_space_x = -20;
            U3dCmn.DeleteChildObj(reward_panel.gameObject);
            ServerEventInfo sei = EventManager.Instance.GetServerEventInfo((uint)CMNCMD.SERVER_EVENT_TYPE.ARENAEVENT);
            // The reward rows come from the PersonalRewardID of the arena server event's info.
            List<UniversalPersonalReward> upr_list = U3dCmn.GetUniversalPersonalRewardList(sei.PersonalRewardID);
            int cnt = upr_list.Count;
            for (int i = 0; i < cnt; i++)
            {
                GameObject newItem = NGUITools.AddChild(reward_panel.gameObject, reward_line);
                newItem.transform.localPosition = new Vector3(0, item_space_x * i, 0);
                newItem.name = string.Format("line{0:D2}", i);
                UniversalPersonalReward upr = upr_list[i];
                // A single rank is shown as three digits, e.g. 5 becomes 005; a range of 4 to 10
                // shows as 4~10.
                if (upr.RankBegin == upr.RankEnd)
                {
                    newItem.GetComponentInChildren<UILabel>().text = string.Format("{0:D3}", upr.RankBegin);
                }
                else
                {
                    newItem.GetComponentInChildren<UILabel>().text = upr.RankBegin + "~" + upr.RankEnd;
                }
                // RewardStr holds comma-separated entries, each with '*'-separated fields. An
                // entry with the wrong field count is skipped, but j still advances, so its slot
                // stays empty. uint.Parse throws on a non-numeric field.
                string[] pr_array = upr.RewardStr.Split(',');
                for (int j = 0, j_cnt = pr_array.Length; j < j_cnt; j++)
                {
                    string[] pr = pr_array[j].Split('*');
                    if (pr.Length != (int)CSVPersonalRewardInfo.Max)
                        continue;

                    uint type = uint.Parse(pr[(int)CSVPersonalRewardInfo.ResourceType]);
                    uint num = uint.Parse(pr[(int)CSVPersonalRewardInfo.ResourceNumber]);
                    uint id = uint.Parse(pr[(int)CSVPersonalRewardInfo.ResourceID]);

                    GameObject newItem_reward = NGUITools.AddChild(newItem, reward_item);
                    newItem_reward.transform.localPosition = new Vector3(j * item_start_x + 110, 0, 0);
                    newItem_reward.name = string.Format("item{0:D2}", j);
                    newItem_reward.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetIconNameByTypeID(type, id);
                    // Copper shows its exact number; other types go through U3dCmn.GetNumStr.
                    if (type == (uint)GAMECMD.ResourceType.RESOURCE_COPPER)
                    {
                        newItem_reward.GetComponentInChildren<UILabel>().text = "+" + num;
                    }
                    else
                    {
                        newItem_reward.GetComponentInChildren<UILabel>().text = "+" + U3dCmn.GetNumStr(num);
                    }
                }
            }
            reward_panel.ResetPosition();
        }
        else if (rank_tab.isChecked)
        {
            rank_obj.SetActive(true);
            // If the total has shrunk, the current page is clamped to the last page.
            if (now_page_num > GetPageNum((int)ArenaEventManager.Instance.rank_total_num))
            {
                now_page_num = GetPageNum((int)ArenaEventManager.Instance.rank_total_num);
            }
            my_rank_item.GetComponent<ArenaEventRankItem>().InitialData(ArenaEventManager.Instance.my_rank_data);
            int begin_point = 0;
            int alliance_cnt = item_num_max;
            int target_page = begin_point;
            // RankList must hold no more than item_num_max rows, since each row fills the next of
            // the ten reused slots.
            for (int i = begin_point; i < ArenaEventManager.Instance.RankList.Count; i++)
            {
                GAMECMD.ActivityArenaRankPlayer cmd = ArenaEventManager.Instance.RankList[i];
                rank_array[target_page].SetActive(true);
                rank_array[target_page].GetComponent<ArenaEventRankItem>().InitialData(cmd);
                target_page++;
            }
            // Slots past the received rows are hidden, so a short last page shows no stale
            // entries.
            for (; target_page < item_num_max; target_page++)
            {
                rank_array[target_page].SetActive(false);
            }
            rank_grid.Reposition();
            rank_panel.ResetPosition();
            // Shows the page as current/total, e.g. 2/5.
            page_num.text = now_page_num + "/" + GetPageNum((int)ArenaEventManager.Instance.rank_total_num);
        }
    }

    private void NextPage()
    {
        // Moves forward only before the last page; the new page is drawn when the reply arrives.
        if (now_page_num < GetPageNum((int)ArenaEventManager.Instance.rank_total_num))
        {
            now_page_num++;
            GetRankData();
        }
    }

    private void PrevPage()
    {
        // Pages are one-based, so page 1 cannot move back.
        if (now_page_num > 1)
        {
            now_page_num--;
            GetRankData();
        }
    }

    /// <summary>
    /// Ceiling of num / item_num_max with a minimum of 1: 0 gives 1, 10 gives 1, 11 gives 2, 25
    /// gives 3.
    /// </summary>
    int GetPageNum(int num)
    {
        int page = 1;
        if (num > 0)
        {
            page = (num - 1) / item_num_max + 1;
        }
        return page;
    }

    IEnumerator Countdown(int end_time)
    {
        // Recomputes remaining seconds from the clock each tick. After the end, the label keeps
        // the last value written, which is zero time.
        int sec = end_time - DataConvert.DateTimeToInt(DateTime.Now);
        while (sec > 0)
        {
            sec = end_time - DataConvert.DateTimeToInt(DateTime.Now);
            if (sec < 0)
            {
                sec = 0;
            }
            left_time.text = U3dCmn.GetTimeStrFromSec(sec);
            yield return new WaitForSeconds(1.0f);
        }
    }
}
