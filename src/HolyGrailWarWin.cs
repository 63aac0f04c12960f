/*
 * Draws the grail war window with four tabs: event detail (city list, grail count, countdown,
 * rules), reward tables, personal ranking and alliance ranking. OpenWindow builds the prefab and
 * asks the manager for status and the first city page. Each manager reply then calls InitialData
 * by message, and InitialData redraws the checked tab from the manager's fields. Start creates ten
 * hidden rows per list once. Each redraw shows one row per stored record and hides the rest. Page
 * buttons keep one-based page numbers and request the zero-based page from the server.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class HolyGrailWarWin : MonoBehaviour {

    /// <summary>
    /// Page size used in every list request and the number of pooled rows in each grid.
    /// </summary>
    public const int item_num_max = 10;
    public UICheckbox detail_tab, reward_tab, personal_tab, alliance_tab;
    public UIDraggablePanel city_panel;
    public UIGrid city_grid;
    public GameObject city_item;
    public UILabel left_time;
    public UILabel grail_label;
    public UILabel rule_desc;
    public UILabel event_end_desc;
    public GameObject status_obj;
    /// <summary>
    /// One-based page of the city list, kept apart from now_page_num. now_page_num is shared by the
    /// personal and alliance tabs and reset to 1 on each tab change.
    /// </summary>
    private int now_city_page_num = 1;
    public UILabel city_page_num;
    public UIDraggablePanel personal_reward, alliance_reward;
    public GameObject reward_line, reward_item;
    public UILabel personal_rank_desc;
    public GameObject personal_obj;
    public UIDraggablePanel personal_rank_panel;
    public UIGrid personal_grid;
    public GameObject personal_rank_item, my_personal_rank;
    public UILabel alliance_rank_desc;
    public GameObject alliance_obj;
    public UIDraggablePanel alliance_rank_panel;
    public UIGrid alliance_grid;
    public GameObject alliance_rank_item, my_alliance_rank;
    public GameObject turn_page_obj;
    public UILabel page_num;
    private int now_page_num = 1;

    /// <summary>
    /// Row pools filled in Start; InitialData writes into them by index.
    /// </summary>
    private GameObject[] city_array = new GameObject[item_num_max];
    private GameObject[] personal_rank_array = new GameObject[item_num_max];
    private GameObject[] alliance_rank_array = new GameObject[item_num_max];

    void Awake()
    {
        // Scales the whole window by device type; other devices keep the prefab scale.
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
    void Start()
    {
        status_obj.SetActive(false);
        turn_page_obj.SetActive(false);
        //创建空物品格子
        for (int i = 0; i < item_num_max; ++i)
        {
            // Each row is created hidden and named item00 to item09 by the two-digit format, then
            // stored in the pool.
            GameObject item_obj = NGUITools.AddChild(city_grid.gameObject, city_item);
            item_obj.name = string.Format("item{0:D2}", (i));
            item_obj.SetActive(false);
            city_array[i] = item_obj;
        }
        city_grid.Reposition();

        for (int i = 0; i < item_num_max; ++i)
        {
            GameObject item_obj = NGUITools.AddChild(personal_grid.gameObject, personal_rank_item);
            item_obj.name = string.Format("item{0:D2}", (i));
            item_obj.SetActive(false);
            personal_rank_array[i] = item_obj;
        }
        personal_grid.Reposition();

        for (int i = 0; i < item_num_max; ++i)
        {
            GameObject item_obj = NGUITools.AddChild(alliance_grid.gameObject, alliance_rank_item);
            item_obj.name = string.Format("item{0:D2}", (i));
            item_obj.SetActive(false);
            alliance_rank_array[i] = item_obj;
        }
        alliance_grid.Reposition();
        now_page_num = 1;
        now_city_page_num = 1;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Creates the window at a depth taken from CommonData. It then sends the status request and
    /// the zero-based first city page request, whose replies trigger the first InitialData.
    /// </summary>
    public static GameObject OpenWindow()
    {
        GameObject obj = U3dCmn.GetObjFromPrefab("HolyGrailWar/HolyGrailWarWin");
        if (obj != null)
        {
            obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
            //发送协议
            HolyGrailWarManager.Instance.GetStatus();
            HolyGrailWarManager.Instance.GetGrailList(0, item_num_max);
        }
        return obj;
    }

    void DismissPanel()
    {
        // Returns the depth taken in OpenWindow before the object is destroyed.
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(gameObject);
    }

    /// <summary>
    /// Called on a tab change. Detail and reward tabs redraw at once from stored data. Rank tabs
    /// hide their panels and request page 1; InitialData shows the panels again once the reply
    /// arrives.
    /// </summary>
    public void ChangePanel()
    {
        now_page_num = 1;
        if (detail_tab.isChecked || reward_tab.isChecked)
        {
            InitialData();
        }
        else
        {
            personal_obj.SetActive(false);
            alliance_obj.SetActive(false);
            turn_page_obj.SetActive(false);
            GetRankData();
        }
    }

    /// <summary>
    /// Picks the live or last-event ranking by the time left on the event. Example: endtime 1003600
    /// and now 1003700 give -100, so the history request is sent.
    /// </summary>
    void GetRankData()
    {
        if (personal_tab.isChecked)
        {
            int left_time = HolyGrailWarManager.Instance.endtime - DataConvert.DateTimeToInt(System.DateTime.Now);
            if(left_time > 0)
            {
                personal_rank_desc.text = U3dCmn.GetWarnErrTipFromMB(AllErrorCode.HolyGrailPersonalRankCurrent);
                HolyGrailWarManager.Instance.GetCurrentPersonalRank((uint)(now_page_num - 1), item_num_max);
            }
            else
            {
                personal_rank_desc.text = U3dCmn.GetWarnErrTipFromMB(AllErrorCode.HolyGrailPersonalRankHistory);
                HolyGrailWarManager.Instance.GetHistoryPersonalRank((uint)(now_page_num - 1), item_num_max);
            }
        }
        else if (alliance_tab.isChecked)
        {
            int left_time = HolyGrailWarManager.Instance.endtime - DataConvert.DateTimeToInt(System.DateTime.Now);
            if (left_time > 0)
            {
                alliance_rank_desc.text = U3dCmn.GetWarnErrTipFromMB(AllErrorCode.HolyGrailPersonalRankCurrent);
                HolyGrailWarManager.Instance.GetCurrentAllianceRank((uint)(now_page_num - 1), item_num_max);
            }
            else
            {
                alliance_rank_desc.text = U3dCmn.GetWarnErrTipFromMB(AllErrorCode.HolyGrailPersonalRankHistory);
                HolyGrailWarManager.Instance.GetHistoryAllianceRank((uint)(now_page_num - 1), item_num_max);
            }
        }
    }

    public void InitialData()
    {
        //大圣杯
        if (detail_tab.isChecked)
        {
            turn_page_obj.SetActive(false);
            // Zero or less means the event is over. The status area is hidden and the end message
            // shown instead.
            int left_time = HolyGrailWarManager.Instance.endtime - DataConvert.DateTimeToInt(System.DateTime.Now);
            if (left_time > 0)
            {
                status_obj.SetActive(true);
                event_end_desc.text = string.Empty;
            }
            else
            {
                status_obj.SetActive(false);
                event_end_desc.text = U3dCmn.GetWarnErrTipFromMB(AllErrorCode.HolyGrailLeftTimeZero);
            }
            grail_label.text = HolyGrailWarManager.Instance.grail_num.ToString();
            // Stopping by name first keeps repeated redraws from running several countdowns on the
            // same label.
            StopCoroutine("Countdown");
            StartCoroutine("Countdown", HolyGrailWarManager.Instance.endtime);
            // Rule text comes from description entry 1 when that entry exists; otherwise the label
            // keeps its old text.
            if (CommonMB.HolyGrailWarDesc_Map.Contains(1))
            {
                HolyGrailWarDesc descinfo = (HolyGrailWarDesc)CommonMB.HolyGrailWarDesc_Map[1];
                rule_desc.text = descinfo.DescText;
            }
            // Each city record fills the pooled row at the same index, and the remaining rows are
            // hidden. Example: 4 records show rows 0 to 3 and hide rows 4 to 9.
            int cnt = 0;
            for (int n = 0, max = HolyGrailWarManager.Instance.CupWarCityList.Count; n < max; ++n)
            {
                GAMECMD.CupWarCityListUnit one_data = HolyGrailWarManager.Instance.CupWarCityList[n];
                city_array[cnt].SetActive(true);
                city_array[cnt].GetComponent<HolyCityItem>().InitialData(one_data);
                ++cnt;
            }
            for (; cnt < item_num_max; ++cnt)
            {
                city_array[cnt].SetActive(false);
            }
            city_grid.Reposition();
            city_panel.ResetPosition();
            // Example: city_total_num 23 gives 3 pages, shown as "1/3" on the first page.
            city_page_num.text = now_city_page_num + "/" + GetPageNum((int)HolyGrailWarManager.Instance.city_total_num);
        }
        //奖励
        else if (reward_tab.isChecked)
        {
            turn_page_obj.SetActive(false);
            // Reward rows stack 20 units apart downward, and icons sit 60 units apart starting at
            // x 70.
            int offset_width = 60;
            int offset_height = -20;
            // Reward lines are rebuilt on every redraw, so the old children are removed first.
            U3dCmn.DeleteChildObj(personal_reward.gameObject);
            ServerEventInfo one_info = EventManager.Instance.GetServerEventInfo((uint)CMNCMD.SERVER_EVENT_TYPE.HOLYGRAILWAR);
            List<UniversalPersonalReward> personal_rewards = U3dCmn.GetUniversalPersonalRewardList(one_info.PersonalRewardID);
            int count = personal_rewards.Count;
            for (int n = 0; n < count; ++n)
            {
                GameObject line_obj = NGUITools.AddChild(personal_reward.gameObject, reward_line);
                line_obj.transform.localPosition = new Vector3(0, n * offset_height, 0);
                line_obj.name = string.Format("line{0:D2}", n);
                UniversalPersonalReward reward_data = personal_rewards[n];
                // A single rank is padded to three digits, such as 5 giving "005"; a range shows
                // as "4~10".
                if (reward_data.RankBegin == reward_data.RankEnd)
                {
                    line_obj.GetComponentInChildren<UILabel>().text = string.Format("{0:D3}", reward_data.RankBegin);
                }
                else
                {
                    line_obj.GetComponentInChildren<UILabel>().text = reward_data.RankBegin + "~" + reward_data.RankEnd;
                }
                // RewardStr holds comma-separated entries of the form type*num*id. An entry
                // without exactly three parts is skipped, but m still advances, so its slot stays
                // empty. Example: "1*100*5" becomes an icon for type 1 and item 5 with the label
                // "+100". A non-numeric part makes uint.Parse throw.
                string[] str_single = reward_data.RewardStr.Split(',');
                for (int m = 0, max_m = str_single.Length; m < max_m; ++m)
                {
                    string[] single = str_single[m].Split('*');
                    if (single.Length != 3)
                    {
                        continue;
                    }
                    uint type = uint.Parse(single[0]);
                    uint num = uint.Parse(single[1]);
                    uint item_id = uint.Parse(single[2]);
                    GameObject item_obj = NGUITools.AddChild(line_obj, reward_item);
                    item_obj.transform.localPosition = new Vector3(m * offset_width + 70, 0, 0);
                    item_obj.name = string.Format("item{0:D2}", m);
                    item_obj.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetIconNameByTypeID(type, item_id);
                    item_obj.GetComponentInChildren<UILabel>().text = "+" + num;
                }
            }
            personal_reward.ResetPosition();

            // Same layout for alliance rewards, using the event's AllianceRewardID.
            U3dCmn.DeleteChildObj(alliance_reward.gameObject);
            one_info = EventManager.Instance.GetServerEventInfo((uint)CMNCMD.SERVER_EVENT_TYPE.HOLYGRAILWAR);
            List<UniversalAllianceReward> alliance_rewards = U3dCmn.GetUniversalAllianceRewardList(one_info.AllianceRewardID);
            count = alliance_rewards.Count;
            for (int n = 0; n < count; ++n)
            {
                GameObject line_obj = NGUITools.AddChild(alliance_reward.gameObject, reward_line);
                line_obj.transform.localPosition = new Vector3(0, n * offset_height, 0);
                line_obj.name = string.Format("line{0:D2}", n);
                UniversalAllianceReward reward_data = alliance_rewards[n];
                if (reward_data.RankBegin == reward_data.RankEnd)
                {
                    line_obj.GetComponentInChildren<UILabel>().text = string.Format("{0:D3}", reward_data.RankBegin);
                }
                else
                {
                    line_obj.GetComponentInChildren<UILabel>().text = reward_data.RankBegin + "~" + reward_data.RankEnd;
                }
                string[] str_single = reward_data.RewardStr.Split(',');
                for (int m = 0, max_m = str_single.Length; m < max_m; ++m)
                {
                    string[] single = str_single[m].Split('*');
                    if (single.Length != 3)
                    {
                        continue;
                    }
                    uint type = uint.Parse(single[0]);
                    uint num = uint.Parse(single[1]);
                    uint item_id = uint.Parse(single[2]);
                    GameObject item_obj = NGUITools.AddChild(line_obj, reward_item);
                    item_obj.transform.localPosition = new Vector3(m * offset_width + 70, 0, 0);
                    item_obj.name = string.Format("item{0:D2}", m);
                    item_obj.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetIconNameByTypeID(type, item_id);
                    item_obj.GetComponentInChildren<UILabel>().text = "+" + num;
                }
            }
            alliance_reward.ResetPosition();
        }
        //个人排行
        else if (personal_tab.isChecked)
        {
            personal_obj.SetActive(true);
            turn_page_obj.SetActive(true);
            // Pulls the page counter back to the last page if the total has shrunk. Example: page
            // 3 with 15 entries becomes page 2.
            if (now_page_num > GetPageNum((int)HolyGrailWarManager.Instance.personal_total_num))
            {
                now_page_num = GetPageNum((int)HolyGrailWarManager.Instance.personal_total_num);
            }
            // The player's own row comes from my_rank_data. A default record has rank 0, which
            // PersonalGrailRankItem draws from the player's own profile.
            my_personal_rank.GetComponent<PersonalGrailRankItem>().InitialData(HolyGrailWarManager.Instance.my_rank_data);
            int index = 0;
            int cnt = 0;
            for (index = 0; index < HolyGrailWarManager.Instance.PersonalRankList.Count; ++index )
            {
                GAMECMD.CupWarRankPlayer one_data = HolyGrailWarManager.Instance.PersonalRankList[index];
                personal_rank_array[cnt].SetActive(true);
                personal_rank_array[cnt].GetComponent<PersonalGrailRankItem>().InitialData(one_data);
                ++cnt;
            }
            for (; cnt < item_num_max; ++cnt)
            {
                personal_rank_array[cnt].SetActive(false);
            }
            personal_grid.Reposition();
            personal_rank_panel.ResetPosition();
            page_num.text = now_page_num + "/" + GetPageNum((int)HolyGrailWarManager.Instance.personal_total_num);
        }
        //联盟排行
        else if (alliance_tab.isChecked)
        {
            alliance_obj.SetActive(true);
            turn_page_obj.SetActive(true);
            if (now_page_num > GetPageNum((int)HolyGrailWarManager.Instance.alliance_total_num))
            {
                now_page_num = GetPageNum((int)HolyGrailWarManager.Instance.alliance_total_num);
            }
            // The alliance's own row comes from my_alliance_rank_data, set from the reply's first
            // record when it matches.
            my_alliance_rank.GetComponent<AllianceGrailRankItem>().InitialData(HolyGrailWarManager.Instance.my_alliance_rank_data);
            int index = 0;
            int cnt = 0;
            for (index = 0; index < HolyGrailWarManager.Instance.AllianceRankList.Count; ++index)
            {
                GAMECMD.CupWarRankGuild one_data = HolyGrailWarManager.Instance.AllianceRankList[index];
                alliance_rank_array[cnt].SetActive(true);
                alliance_rank_array[cnt].GetComponent<AllianceGrailRankItem>().InitialData(one_data);
                ++cnt;
            }
            for (; cnt < item_num_max; ++cnt)
            {
                alliance_rank_array[cnt].SetActive(false);
            }
            alliance_grid.Reposition();
            alliance_rank_panel.ResetPosition();
            page_num.text = now_page_num + "/" + GetPageNum((int)HolyGrailWarManager.Instance.alliance_total_num);
        }
    }

    #region 按钮事件

    /// <summary>
    /// Shows description entry 2 in an EventIntroWin; does nothing if that entry is missing.
    /// </summary>
    void OpenChampionHelp()
    {
        
        if (CommonMB.HolyGrailWarDesc_Map.Contains(2))
        {
            HolyGrailWarDesc descinfo = (HolyGrailWarDesc)CommonMB.HolyGrailWarDesc_Map[2];
            GameObject obj = EventIntroWin.OpenWindow();
            if (obj != null)
            {
                obj.GetComponent<EventIntroWin>().InitialData(descinfo.DescText);
            }
        }
    }

    /// <summary>
    /// Moves forward only while below the page count. The detail tab requests the city page
    /// directly, and the rank tabs go through GetRankData. The display changes only when the reply
    /// arrives.
    /// </summary>
    void NextPage()
    {
        if (detail_tab.isChecked)
        {
            if (now_city_page_num < GetPageNum((int)HolyGrailWarManager.Instance.city_total_num))
            {
                ++now_city_page_num;
                HolyGrailWarManager.Instance.GetGrailList((uint)(now_city_page_num - 1), item_num_max);
            }
        }
        else if (personal_tab.isChecked)
        {
            if (now_page_num < GetPageNum((int)HolyGrailWarManager.Instance.personal_total_num))
            {
                ++now_page_num;
                GetRankData();
            }
        }
        else if (alliance_tab.isChecked)
        {
            if (now_page_num < GetPageNum((int)HolyGrailWarManager.Instance.alliance_total_num))
            {
                ++now_page_num;
                GetRankData();
            }
        }
    }

    /// <summary>
    /// Stops at page 1. Each tab requests the new page the same way NextPage does.
    /// </summary>
    void PrevPage()
    {
        if (detail_tab.isChecked)
        {
            if (now_city_page_num > 1)
            {
                --now_city_page_num;
                HolyGrailWarManager.Instance.GetGrailList((uint)(now_city_page_num - 1), item_num_max);
            }
        }
        else if (personal_tab.isChecked)
        {
            if (now_page_num > 1)
            {
                --now_page_num;
                GetRankData();
            }
        }
        else if (alliance_tab.isChecked)
        {
            if (now_page_num > 1)
            {
                --now_page_num;
                GetRankData();
            }
        }
    }

    #endregion

    /// <summary>
    /// Ceiling division by the page size, never less than 1. Example: 0 gives 1, 10 gives 1, 11
    /// gives 2 and 23 gives 3.
    /// </summary>
    private int GetPageNum(int num)
    {
        int page_num = 1;
        if (num > 0)
        {
            page_num = (num - 1) / item_num_max + 1;
        }
        return page_num;
    }

    /// <summary>
    /// Reads the wall clock again each second instead of counting down, so time spent paused is
    /// taken into account. A negative value is clamped so the label ends at zero. If the end time
    /// has already passed at start, the label is not touched.
    /// </summary>
    IEnumerator Countdown(int end_time)
    {
        int sec = end_time - DataConvert.DateTimeToInt(System.DateTime.Now);
        while (sec > 0)
        {
            sec = end_time - DataConvert.DateTimeToInt(System.DateTime.Now);
            if (sec < 0)
            {
                sec = 0;
            }
            left_time.text = U3dCmn.GetTimeStrFromSec(sec);
            yield return new WaitForSeconds(1f);
        }
    }
}
