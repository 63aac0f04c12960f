/*
 * Drives the world boss window with three tabs: a paged list of boss cities, achievement rewards
 * measured against the player's medal score, and a player ranking with its reward table.
 * OpenWindow creates the window and asks DragonTamerManager for the status and the first city
 * page. Each manager reply calls InitialData, which redraws whichever tab is checked from the
 * manager's cached data. The rank tab requests fresh data first and is drawn when that reply
 * arrives. Paging and the Countdown coroutine read the manager's dragon_total_num and endtime.
 */
using UnityEngine;
using System;
using System.Collections;

public class DragonTamerWin : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Builds a fixed pool of item_num_max city slots once; InitialData later shows or hides
        // them instead of creating new objects.
        for (int i = 0; i < item_num_max; i++)
        {
            GameObject item = NGUITools.AddChild(dragon_grid.gameObject, dragon_item);
            item.name = string.Format("item{0:D2}", i);
            item.SetActive(false);
            dragon_array[i] = item;
        }
        dragon_grid.Reposition();
        // The displayed page is one-based; requests send it minus one.
        now_dragon_page_num = 1;
    }

    public static GameObject OpenWindow()
    {
        GameObject window = U3dCmn.GetObjFromPrefab("DragonTamer/DragonTamerWin");
        if (window != null)
        {
            window.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
            DragonTamerManager.Instance.GetStatus();
            // Asks for page 0 with item_num_max entries, matching the size of the slot pool.
            DragonTamerManager.Instance.GetDragonList(0, item_num_max);
        }
        return window;
    }

    private void DismissPanel()
    {
        CommonData.SubDepth(transform.localPosition.z); //释放depth资源
        GameObject.Destroy(this.gameObject);    //删除结点
    }

    public void ChangePanel()
    {
        // The detail and achievement tabs draw from data the manager already holds. The rank tab
        // requests its data and is drawn when the reply calls InitialData.
        if (detail_tab.isChecked || achieve_tab.isChecked)
        {
            InitialData();
        }
        else
        {
            rank_reward_title.text = U3dCmn.GetWarnErrTipFromMB(395);
            status_obj.SetActive(false);
            GetRankData();
        }
    }

    /// <summary>
    /// Chooses which ranking to fetch by comparing endtime with now: while time remains it asks for
    /// the current ranking, otherwise the previous one.
    /// </summary>
    public void GetRankData()
    {
        int cur_time = DataConvert.DateTimeToInt(DateTime.Now);
        int left_time = DragonTamerManager.Instance.endtime - cur_time;
        int item_page_num = U3dCmn.GetCmnDefNum(60);
        // A page size of zero or less from the common definitions falls back to item_num_max.
        if (item_page_num <= 0)
        {
            item_page_num = item_num_max;
        }
        if (left_time > 0)
        {
            DragonTamerManager.Instance.GetCurrentRank(0, (uint)item_page_num);
        }
        else
        {
            DragonTamerManager.Instance.GetHistoryRank(0, (uint)item_page_num);
        }
    }

    public void InitialData()
    {
        if (detail_tab.isChecked)
        {
            // The refresh time uses integer division by 3600, so 7200 shows as 2 and 5400 as 1.
            dragon_refresh_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(446), CommonMB.DragonRefreshTime / 3600);
            int cur_time = DataConvert.DateTimeToInt(DateTime.Now);
            int left_time = DragonTamerManager.Instance.endtime - cur_time;
            if (left_time > 0)
            {
                status_obj.SetActive(true);
                event_end_desc.text = string.Empty;
            }
            else
            {
                status_obj.SetActive(false);
                event_end_desc.text = U3dCmn.GetWarnErrTipFromMB(346);
            }
            SetFontColor(true);
            point_label.text = DragonTamerManager.Instance.medal_num.ToString();
            // Stopping by name before starting keeps a single Countdown running however often
            // InitialData is called.
            StopCoroutine("Countdown");
            StartCoroutine("Countdown", DragonTamerManager.Instance.endtime);
            if (true == CommonMB.DragonTamerDesc_Map.Contains((int)1))
            {
                DragonTamerDesc item_desc = (DragonTamerDesc)CommonMB.DragonTamerDesc_Map[(int)1];
                rule_desc.text = item_desc.DescText;
            }

            int list_count = DragonTamerManager.Instance.DragonList.Count;
            int all_count = item_num_max;
            int index = 0;
            // Slots are filled in list order and the rest hidden; with 4 cities, slots 0 to 3 show
            // and 4 to 9 are hidden.
            for (int i = 0, imax = list_count; i < imax; i++)
            {
                GAMECMD.WorldBossCityListUnit item_unit_tmp = DragonTamerManager.Instance.DragonList[i];
                dragon_array[index].SetActive(true);
                dragon_array[index].GetComponent<DragonItem>().InitialData(item_unit_tmp);
                index++;
            }
            for (; index < all_count; index++)
            {
                dragon_array[index].SetActive(false);
            }
            dragon_grid.Reposition();
            dragon_panel.ResetPosition();
            // Shows the current page over the total, for example 1/3 when dragon_total_num is 25.
            dragon_page_num.text = now_dragon_page_num + "/" + GetPageNum((int)DragonTamerManager.Instance.dragon_total_num);
        }
        else if (achieve_tab.isChecked)
        {
            int cur_time = DataConvert.DateTimeToInt(DateTime.Now);
            int left_time = DragonTamerManager.Instance.endtime - cur_time;
            if (left_time > 0)
            {
                status_obj.SetActive(true);
                archive_end_desc.text = string.Empty;
            }
            else
            {
                status_obj.SetActive(false);
                archive_end_desc.text = U3dCmn.GetWarnErrTipFromMB(346);
            }
            SetFontColor(false);
            point_label.text = DragonTamerManager.Instance.medal_num.ToString();
            StopCoroutine("Countdown");
            StartCoroutine("Countdown", DragonTamerManager.Instance.endtime);

            // Earlier reward items and arrows are destroyed because this tab rebuilds them on
            // every call.
            U3dCmn.DeleteChildObj(achieve_reward_grid.gameObject);
            U3dCmn.DeleteChildObj(arrow_obj);

            //去配置表里获取成就,求出最大分数
            ServerEventInfo event_tmp = EventManager.Instance.GetServerEventInfo((uint)CMNCMD.SERVER_EVENT_TYPE.DRAGON_TAMER);
            System.Collections.Generic.List<AchieveReward> achieve_list = U3dCmn.GetAchieveRewardList(event_tmp.AchieveRewardID);
            // With no achievements configured the tab stops here, leaving the reward row empty and
            // the progress bar as it was.
            if (0 == achieve_list.Count)
            {
                return;
            }
            // The last entry's points count as a full bar; 250 medals against a last entry of 1000
            // points gives a slider value of 0.25.
            uint max_achieve_value = achieve_list[achieve_list.Count - 1].Points;
            float cur_progress = (float)DragonTamerManager.Instance.medal_num / max_achieve_value;
            point_progress.sliderValue = cur_progress;
            for (int i = 0, imax = achieve_list.Count; i < imax; i++)
            {
                AchieveReward unit = achieve_list[i];
                GameObject item = NGUITools.AddChild(achieve_reward_grid.gameObject, achieve_reward_item);
                item.name = string.Format("item{0:D2}", i);
                item.GetComponent<AchieveRewardItem>().InitiaDragonTamerData(unit);
                item = NGUITools.AddChild(arrow_obj, arrow_item);
                item.GetComponentInChildren<UILabel>().text = U3dCmn.GetNumStr((uint)unit.Points);
                float rate = (float)unit.Points / max_achieve_value;
                // Each arrow sits along a 545-unit track in proportion to its points; 500 of 1000
                // gives 272.5, cast to x 272.
                uint refix_x = (uint)(rate * 545);
                item.transform.localPosition = new Vector3(refix_x, 0, 0);
            }
            achieve_reward_grid.Reposition();
        }
        else if (rank_tab.isChecked)
        {
            status_obj.SetActive(false);
            // Uses the row the manager split off for the local player, or the fallback row when
            // the player was not found.
            my_rank.GetComponent<DragonTamerRankItem>().InitialData(DragonTamerManager.Instance.my_rank_data);
            U3dCmn.DeleteChildObj(rank_grid.gameObject);
            for (int i = 0, imax = DragonTamerManager.Instance.RankList.Count; i < imax; i++)
            {
                GameObject item = NGUITools.AddChild(rank_grid.gameObject, rank_item);
                item.name = string.Format("item{0:D2}", i);
                item.GetComponent<DragonTamerRankItem>().InitialData(DragonTamerManager.Instance.RankList[i]);
            }
            rank_grid.Reposition();

            int x_offset = 60;
            int y_offset = -20;
            U3dCmn.DeleteChildObj(reward_panel.gameObject);
            //去配置表里获取成就,求出最大分数
            ServerEventInfo event_tmp = EventManager.Instance.GetServerEventInfo((uint)CMNCMD.SERVER_EVENT_TYPE.DRAGON_TAMER);
            System.Collections.Generic.List<UniversalPersonalReward> reward_list = U3dCmn.GetUniversalPersonalRewardList(event_tmp.PersonalRewardID);
            int list_count = reward_list.Count;
            // Each reward line sits 20 units below the one before and is labelled with its
            // one-based rank.
            for (int i = 0; i < list_count; i++)
            {
                GameObject item = NGUITools.AddChild(reward_panel.gameObject, reward_line);
                item.transform.localPosition = new Vector3(0, i * y_offset, 0);
                item.name = string.Format("line{0:D2}", i);
                UniversalPersonalReward unit = reward_list[i];
                item.GetComponentInChildren<UILabel>().text = string.Format("{0:D2}", i + 1);
                string reward_str = unit.RewardStr;
                // A reward string is a comma-separated list of entries, each made of three numbers
                // joined by '*'. Entries of any other shape are skipped, and a non-numeric field
                // makes uint.Parse throw.
                string[] temp_array = reward_str.Split(new char[] { ',' });//把列表按逗号分割进数组
                for (int j = 0, jmax = temp_array.Length; j < jmax; j++)
                {
                    string[] reward_array = temp_array[j].Split(new char[] { '*' });//把单项道具按*号分割
                    if (reward_array.Length != 3)//如果不是3项
                    {
                        continue;
                    }
                    uint type = uint.Parse(reward_array[0]);
                    uint val = uint.Parse(reward_array[1]);
                    uint ex_info = uint.Parse(reward_array[2]);
                    GameObject temp_item = NGUITools.AddChild(item, reward_item);
                    // Items are spaced 60 apart, starting 70 from the line's origin.
                    temp_item.transform.localPosition = new Vector3(j * x_offset + 70, 0, 0);
                    temp_item.name = string.Format("item{0:D2}", j);
                    string icon_name = U3dCmn.GetIconNameByTypeID(type, ex_info);
                    temp_item.GetComponentInChildren<UISprite>().spriteName = icon_name;
                    temp_item.GetComponentInChildren<UILabel>().text = "+" + U3dCmn.GetNumStr(val);
                }
            }
            rank_panel.ResetPosition();
            reward_panel.ResetPosition();
        }
    }

    public void SetFontColor(bool white)
    {
    }

    private void NextPage()
    {
        // Advances only while below the page count from GetPageNum, then requests that page; the
        // slots redraw when the reply arrives.
        if (now_dragon_page_num < GetPageNum((int)DragonTamerManager.Instance.dragon_total_num))
        {
            now_dragon_page_num++;
            DragonTamerManager.Instance.GetDragonList((uint)(now_dragon_page_num - 1), item_num_max);
        }
    }

    private void PrevPage()
    {
        if (now_dragon_page_num > 1)
        {
            now_dragon_page_num--;
            DragonTamerManager.Instance.GetDragonList((uint)(now_dragon_page_num - 1), item_num_max);
        }
    }

    /// <summary>
    /// Rounds num / item_num_max up, with at least one page: 0 gives 1, 10 gives 1, and 25 gives
    /// (24 / 10) + 1 = 3.
    /// </summary>
    private int GetPageNum(int num)
    {
        int page = 1;
        if (num > 0)
        {
            page = (num - 1) / item_num_max + 1;
        }
        return page;
    }

    private void OpenDragonTamerHelp()
    {
        SettingWin.OpenDragonTamer = true;
        SettingWin.OpenWindow();
    }

    /// <summary>
    /// Refreshes the left_time label once a second until the end time passes; the last pass shows
    /// zero and ends the loop. When end_time has already passed, the label is never touched.
    /// </summary>
    private IEnumerator Countdown(int end_time)
    {
        int sec = end_time - DataConvert.DateTimeToInt(DateTime.Now);//时间戳
        while (sec > 0)
        {
            sec = end_time - DataConvert.DateTimeToInt(DateTime.Now);//时间戳
            if (sec < 0)
                sec = 0;
            left_time.text = U3dCmn.GetTimeStrFromSec(sec);
            yield return new WaitForSeconds(1f);
        }
    }

    private void Awake()
    {
        // Only iPhone and iPad get a replacement scale; other device types keep the prefab's
        // scale.
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            transform.localScale = CommonData.ipadscale;
        }
    }

    void Update()
    {

    }
    //=========================================================
    public UICheckbox detail_tab;

    public UICheckbox achieve_tab;

    public UICheckbox rank_tab;

    public UILabel time_title;

    public UILabel left_time;

    public UILabel point_label;

    public UILabel rule_desc;


    public UIDraggablePanel dragon_panel;

    public UIGrid dragon_grid;

    public GameObject dragon_item;

    /// <summary>
    /// Serves both as the number of pooled city slots and as the page size for city list requests.
    /// </summary>
    public const int item_num_max = 10;

    private GameObject[] dragon_array = new GameObject[item_num_max];

    /// <summary>
    /// Set to 1 in Start; PrevPage never takes it below 1.
    /// </summary>
    private int now_dragon_page_num = 0;

    public UILabel dragon_page_num;



    public GameObject status_obj;

    public UILabel event_end_desc;

    public UILabel dragon_refresh_label;


    public UIGrid achieve_reward_grid;

    public GameObject achieve_reward_item;

    public UISlider point_progress;

    public GameObject arrow_obj;

    public GameObject arrow_item;

    public UILabel archive_end_desc;


    public GameObject rank_obj;

    public UIDraggablePanel rank_panel;

    public UIGrid rank_grid;

    public GameObject rank_item;

    public GameObject my_rank;


    public UIDraggablePanel reward_panel;

    public GameObject reward_line;

    public GameObject reward_item;

    public UILabel rank_reward_title;


    public GameObject turn_page_obj;

    public UILabel page_num;

    private int now_page_num = 0;
    //=========================================================
}
