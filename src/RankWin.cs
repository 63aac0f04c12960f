/*
 * Drives a paged leaderboard window with four boards: highest force, total force, campaign stars
 * and troop kills, the last split into history, last-week and this-week views. A tab click sets
 * now_rank_type and GetRankData asks RankManager for one page. InitialData then draws whatever
 * RankManager holds into ten reusable rows and the "page/total" label. NextPage and PrevPage move
 * now_page_num within bounds that GetPageNum works out from the last received totals, and each
 * Close method resets the page to 1 and shows the tab panel again. VpRankItem fills one campaign
 * row and opens the player card for that row's account.
 */
using UnityEngine;
using CombatEntity;
using DataTable;
using Spine;
public class RankWin : MonoBehaviour
{
    /// <summary>
    /// Rows per page and the size of each row pool; each request asks for this many entries.
    /// </summary>
    public const int item_num_max = 10;
    public GameObject rank_tab_panel;
    public GameObject turn_page_obj;
    /// <summary>
    /// Picks which board GetRankData, InitialData and the paging methods act on; NONE until a tab
    /// is clicked.
    /// </summary>
    public RankType now_rank_type;
    public GameObject max_force_title;
    public ChampionRankItem max_force_tab;
    public ChampionRankItem total_force_tab;
    public GameObject total_force_title;
    public GameObject force_obj;
    public GameObject force_item;
    public GameObject my_force_item;
    public UIDraggablePanel force_panel;
    public UIGrid force_grid;
    public ChampionRankItem vp_tab;
    public GameObject vp_obj;
    public GameObject vp_item;
    public GameObject my_vp_item;
    public UIDraggablePanel vp_panel;
    public UIGrid vp_grid;
    public ChampionRankItem troop_kill_tab;
    public GameObject troop_kill_obj;
    public GameObject troop_kill_item;
    public GameObject my_troop_kill_item;
    public UIDraggablePanel troop_kill_panel;
    public UIGrid troop_kill_grid;
    public UILabel kill_type_label;
    public GameObject kill_type_obj;
    /// <summary>
    /// Only read when now_rank_type is TROOP_KILL; chooses which of the three troop-kill requests
    /// GetRankData sends.
    /// </summary>
    public CMNCMD.TROOP_KILL_TYPE troop_kill_type;
    public UILabel page_num;
    /// <summary>
    /// Pools of ten row objects filled once in Start and reused for every page; rows past the
    /// received data are hidden rather than destroyed.
    /// </summary>
    GameObject[] force_item_array = new GameObject[item_num_max];
    GameObject[] vp_item_array = new GameObject[item_num_max];
    GameObject[] troop_kill_item_array = new GameObject[item_num_max];
    /// <summary>
    /// One-based page shown in page_num; requests send now_page_num - 1.
    /// </summary>
    int now_page_num;
    /// <summary>
    /// Set by OpenWindow so the champion request goes out on the first Update, after Awake and
    /// Start have run.
    /// </summary>
    bool refresh = false;
    /// <summary>
    /// When true, the next PopOffering opens the kill-type list; PopOffering and SelectKillType
    /// both flip it.
    /// </summary>
    bool pop_select = true;
    /// <summary>
    /// Scales the window per device type and hides every board and the page bar, so the tab panel
    /// is the first thing shown.
    /// </summary>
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

        this.now_rank_type = RankType.NONE;
        this.turn_page_obj.SetActive(false);
        this.force_obj.SetActive(false);
        this.vp_obj.SetActive(false);
        this.troop_kill_obj.SetActive(false);
    }
    // Use this for initialization
    void Start()
    {
        // Builds each row pool from its template, hidden, so InitialData only toggles and fills
        // rows.
        for (int i = 0; i < item_num_max; i++)
        {
            GameObject force_item_obj = NGUITools.AddChild(this.force_grid.gameObject, this.force_item);
            // Rows are named item00 through item09.
            force_item_obj.name = string.Format("item{0:D2}", i);
            force_item_obj.SetActive(false);
            this.force_item_array[i] = force_item_obj;
        }
        this.force_grid.Reposition();

        for (int i = 0; i < item_num_max; i++)
        {
            GameObject vp_item_obj = NGUITools.AddChild(this.vp_grid.gameObject, this.vp_item);
            vp_item_obj.name = string.Format("item{0:D2}", i);
            vp_item_obj.SetActive(false);
            this.vp_item_array[i] = vp_item_obj;
        }
        this.vp_grid.Reposition();
        for (int i = 0; i < item_num_max; i++)
        {
            GameObject troop_kill_item_obj = NGUITools.AddChild(this.troop_kill_grid.gameObject, this.troop_kill_item);
            troop_kill_item_obj.name = string.Format("item{0:D2}", i);
            troop_kill_item_obj.SetActive(false);
            this.troop_kill_item_array[i] = troop_kill_item_obj;
        }
        this.troop_kill_grid.Reposition();
        // Paging starts at page 1; CloseForcePanel, CloseVPPanel, CloseTroopKillPanel and
        // SelectKillType set it back here.
        this.now_page_num = 1;
    }
    // Update is called once per frame
    void Update()
    {
        // The flag is cleared before the request, so the champion data is asked for only once per
        // OpenWindow.
        if (this.refresh)
        {
            this.refresh = false;
            RankManager.Instance.GetCampaignForRank();
        }
    }
    /// <summary>
    /// Loads the prefab at the depth CommonData hands out and flags it to fetch champion data;
    /// returns null if the prefab could not be built.
    /// </summary>
    public static GameObject OpenWindow()
    {
        GameObject obj = U3dCmn.GetObjFromPrefab("Rank/RankWin");
        if (obj != null)
        {
            // The z value taken here is handed back to CommonData.SubDepth in DismissPanel, so
            // both must stay paired.
            obj.transform.localPosition = new Vector3(0f, 0f, CommonData.GetDepth());
            obj.GetComponent<RankWin>().refresh = true;
        }
        return obj;
    }
    //关闭界面
    void DismissPanel()
    {
        // Gives back the depth reserved in OpenWindow before the window is destroyed.
        CommonData.SubDepth(this.transform.localPosition.z);
        GameObject.Destroy(this.gameObject);
    }
    /// <summary>
    /// The clicked tab's object name picks the board. A name not listed leaves now_rank_type as it
    /// was, but GetRankData still runs. The page number is not reset here.
    /// </summary>
    void OpenRankPanel(GameObject tab_obj)
    {
        if (tab_obj.name == "Rank1MaxForce")
        {
            this.now_rank_type = RankType.MAX_POWER;
        }
        else if (tab_obj.name == "Rank1TotalForce")
        {
            this.now_rank_type = RankType.TOTAL_POWER;
        }
        else if (tab_obj.name == "Rank3Campaign")
        {
            this.now_rank_type = RankType.CAMPAIGN;
        }
        else if (tab_obj.name == "Rank4TroopKill")
        {
            this.now_rank_type = RankType.TROOP_KILL;
            // Opening the troop-kill board always starts on the history view, whatever view was
            // picked before.
            this.troop_kill_type = CMNCMD.TROOP_KILL_TYPE.HISTORY;
        }
        GetRankData();
    }
    //获取排行数据
    void GetRankData()
    {
        if (this.now_rank_type == RankType.MAX_POWER)
        {
            // Sends the zero-based page and the page size; for example page 3 sends 2 and 10.
            RankManager.Instance.GetMaxForceRankInfo((uint)(this.now_page_num - 1), (uint)item_num_max);
        }
        else if (this.now_rank_type == RankType.TOTAL_POWER)
        {
            RankManager.Instance.GetTotalForceRankInfo((uint)(this.now_page_num - 1), (uint)item_num_max);
        }
        else if (this.now_rank_type == RankType.CAMPAIGN)
        {
            RankManager.Instance.GetVPRankInfo((uint)(this.now_page_num - 1), (uint)item_num_max);
        }
        else if (this.now_rank_type == RankType.TROOP_KILL)
        {
            if (this.troop_kill_type == CMNCMD.TROOP_KILL_TYPE.HISTORY)
            {
                RankManager.Instance.GetHistoryTroopKillRank((uint)(this.now_page_num - 1), (uint)item_num_max);
            }
            else if (this.troop_kill_type == CMNCMD.TROOP_KILL_TYPE.LAST_WEEK)
            {
                RankManager.Instance.GetLastWeekTroopKillRank((uint)(this.now_page_num - 1), (uint)item_num_max);
            }
            else if (this.troop_kill_type == CMNCMD.TROOP_KILL_TYPE.THIS_WEEK)
            {
                RankManager.Instance.GetThisWeekTroopKillRank((uint)(this.now_page_num - 1), (uint)item_num_max);
            }
            // Any request for a troop-kill view also closes the kill-type list.
            this.kill_type_obj.SetActive(false);
        }
    }
    //初始化数据
    void InitialData()
    {
        // Shows the active board, clamps the page to the page count and draws the current list
        // into the pooled rows. It is not called from the code shown here; it renders whatever
        // RankManager last stored.
        if (this.now_rank_type == RankType.MAX_POWER)
        {
            this.rank_tab_panel.SetActive(false);
            this.turn_page_obj.SetActive(true);
            this.force_obj.gameObject.SetActive(true);
            this.force_obj.GetComponent<UITweener>().Play(true);

            // If the total shrank, the page is pulled back; for example page 5 with 32 entries
            // becomes page 4.
            if (this.now_page_num > GetPageNum((int)RankManager.Instance.froce_total_num))
            {
                now_page_num = GetPageNum((int)RankManager.Instance.froce_total_num);
            }
            this.my_force_item.GetComponent<ForceRankItem>().InitialData(RankManager.Instance.my_force_rank_data);
            int start_index = 0;
            int end_index = item_num_max;
            int cu = 0;
            // Rows are filled by list position from slot 0, so the list must hold at most
            // item_num_max entries or the force_item_array index goes out of range.
            for (int i = start_index; i < RankManager.Instance.MaxForceRankList.Count; i++)
            {
                GAMECMD.RankArmyForceUnit rank_data = RankManager.Instance.MaxForceRankList[i];
                this.force_item_array[cu].SetActive(true);
                this.force_item_array[cu].GetComponent<ForceRankItem>().InitialData(rank_data);
                cu++;
            }
            // Hides the slots the page did not fill; for example 7 entries leave item07 to item09
            // hidden.
            for (; cu < item_num_max; cu++)
            {
                this.force_item_array[cu].SetActive(false);
            }
            // Repositioning the grid after toggling rows closes the gaps, and ResetPosition
            // scrolls the panel back to the top.
            this.force_grid.Reposition();
            this.force_panel.ResetPosition();
            // Shows e.g. "2/5"; the total comes from the same count used for the clamp above.
            page_num.text = now_page_num + "/" + GetPageNum((int)RankManager.Instance.froce_total_num);
            // Both force boards share force_obj, the rows and froce_total_num; only which title is
            // visible tells them apart.
            this.max_force_title.SetActive(true);
            this.total_force_title.SetActive(false);
        }
        else if (this.now_rank_type == RankType.TOTAL_POWER)
        {
            this.rank_tab_panel.SetActive(false);
            this.turn_page_obj.SetActive(true);
            this.force_obj.gameObject.SetActive(true);
            this.force_obj.GetComponent<UITweener>().Play(true);

            if (this.now_page_num > GetPageNum((int)RankManager.Instance.froce_total_num))
            {
                now_page_num = GetPageNum((int)RankManager.Instance.froce_total_num);
            }
            this.my_force_item.GetComponent<ForceRankItem>().InitialData(RankManager.Instance.my_force_rank_data);
            int start_index = 0;
            int end_index = item_num_max;
            int cu = 0;
            for (int i = start_index; i < RankManager.Instance.TotalForceRankList.Count; i++)
            {
                GAMECMD.RankArmyForceUnit rank_data = RankManager.Instance.TotalForceRankList[i];
                this.force_item_array[cu].SetActive(true);
                this.force_item_array[cu].GetComponent<ForceRankItem>().InitialData(rank_data);
                cu++;
            }
            for (; cu < item_num_max; cu++)
            {
                this.force_item_array[cu].SetActive(false);
            }
            this.force_grid.Reposition();
            this.force_panel.ResetPosition();
            page_num.text = now_page_num + "/" + GetPageNum((int)RankManager.Instance.froce_total_num);
            this.total_force_title.SetActive(true);
            this.max_force_title.SetActive(false);
        }
        else if (this.now_rank_type == RankType.CAMPAIGN)
        {
            this.rank_tab_panel.SetActive(false);
            this.turn_page_obj.SetActive(true);
            this.vp_obj.gameObject.SetActive(true);
            this.vp_obj.GetComponent<UITweener>().Play(true);

            if (this.now_page_num > GetPageNum((int)RankManager.Instance.vp_total_num))
            {
                now_page_num = GetPageNum((int)RankManager.Instance.vp_total_num);
            }
            this.my_vp_item.GetComponent<VpRankItem>().InitialData(RankManager.Instance.my_vp_rank_data);
            int start_index = 0;
            int end_index = item_num_max;
            int cu = 0;
            // Same steps as the force boards, but with the campaign pool, VpRankItem rows and
            // vp_total_num.
            for (int i = start_index; i < RankManager.Instance.VpRankList.Count; i++)
            {
                GAMECMD.RankVictorPathStarUnit rank_data = RankManager.Instance.VpRankList[i];
                this.vp_item_array[cu].SetActive(true);
                this.vp_item_array[cu].GetComponent<VpRankItem>().InitialData(rank_data);
                cu++;
            }
            for (; cu < item_num_max; cu++)
            {
                this.vp_item_array[cu].SetActive(false);
            }
            this.vp_grid.Reposition();
            this.vp_panel.ResetPosition();
            page_num.text = now_page_num + "/" + GetPageNum((int)RankManager.Instance.vp_total_num);
        }
        else if (this.now_rank_type == RankType.TROOP_KILL)
        {
            this.rank_tab_panel.SetActive(false);
            this.turn_page_obj.SetActive(true);
            this.troop_kill_obj.gameObject.SetActive(true);
            this.troop_kill_obj.GetComponent<UITweener>().Play(true);

            if (this.now_page_num > GetPageNum((int)RankManager.Instance.troop_kill_total_num))
            {
                now_page_num = GetPageNum((int)RankManager.Instance.troop_kill_total_num);
            }
            // Troop-kill rows reuse ForceRankItem through its InitialTroopKillData entry point,
            // for the player's own row as well.
            this.my_troop_kill_item.GetComponent<ForceRankItem>().InitialTroopKillData(RankManager.Instance.my_troop_kill_data);
            int start_index = 0;
            int end_index = item_num_max;
            int cu = 0;
            for (int i = start_index; i < RankManager.Instance.TroopKillRankList.Count; i++)
            {
                GAMECMD.RankKilledArmyForceUnit rank_data = RankManager.Instance.TroopKillRankList[i];
                this.troop_kill_item_array[cu].SetActive(true);
                this.troop_kill_item_array[cu].GetComponent<ForceRankItem>().InitialTroopKillData(rank_data);
                cu++;
            }
            for (; cu < item_num_max; cu++)
            {
                this.troop_kill_item_array[cu].SetActive(false);
            }
            this.troop_kill_grid.Reposition();
            this.troop_kill_panel.ResetPosition();
            page_num.text = now_page_num + "/" + GetPageNum((int)RankManager.Instance.troop_kill_total_num);
        }
    }
    
    //初始化冠军数据
    public void InitialCampaignData()
    {
        // Sends each champion record to a tab by nType1: 3 to max_force_tab, 1 to total_force_tab,
        // 2 to vp_tab, 4 to troop_kill_tab. Other values are ignored, and for a repeated type the
        // last record wins.
        for (int i = 0, count = RankManager.Instance.RankChampionList.Count; i < count; i++)
        {
            GAMECMD.RankChampion champion_data = RankManager.Instance.RankChampionList[i];
            if (champion_data.nType1 == 3)
            {
                this.max_force_tab.InitialData(champion_data);
            }
            else if (champion_data.nType1 == 1)
            {
                this.total_force_tab.InitialData(champion_data);
            }
            else if (champion_data.nType1 == 2)
            {
                this.vp_tab.InitialData(champion_data);
            }
            else if (champion_data.nType1 == 4)
            {
                //冠军
                this.troop_kill_tab.InitialData(champion_data);
            }
        }
    }
    //关闭势力排行
    void CloseForcePanel()
    {
        // Returns to the tab panel. The page goes back to 1 and the tween is reset, so the next
        // open starts fresh.
        now_page_num = 1;
        turn_page_obj.SetActive(false);
        this.force_obj.GetComponent<UITweener>().Reset();
        // Puts the panel back at x = 100 before it is hidden.
        this.force_obj.transform.localPosition = new Vector3(100f, 0f, 0f);
        this.force_obj.SetActive(false);
        this.rank_tab_panel.SetActive(true);
    }
    //关闭胜利之路排行
    void CloseVPPanel()
    {
        now_page_num = 1;
        this.turn_page_obj.SetActive(false);
        this.vp_obj.GetComponent<UITweener>().Reset();
        this.vp_obj.transform.localPosition = new Vector3(100f, 0f, 0f);
        this.vp_obj.SetActive(false);
        this.rank_tab_panel.SetActive(true);
    }
    //关闭杀戮排行
    void CloseTroopKillPanel()
    {
        now_page_num = 1;
        this.turn_page_obj.SetActive(false);
        this.troop_kill_obj.GetComponent<UITweener>().Reset();
        this.troop_kill_obj.transform.localPosition = new Vector3(100f, 0f, 0f);
        this.troop_kill_obj.SetActive(false);
        this.rank_tab_panel.SetActive(true);
    }
    //弹出杀戮类型
    void PopOffering()
    {
        // Toggles the kill-type list: shown when pop_select is true, hidden otherwise, then the
        // flag flips for the next click.
        if (this.pop_select)
        {
            this.kill_type_obj.SetActive(true);
        }
        else
        {
            this.kill_type_obj.SetActive(false);
        }

        this.pop_select = !this.pop_select;
    }
    //选择杀戮类型
    void SelectKillType(GameObject obj)
    {
        this.kill_type_obj.SetActive(false);
        this.pop_select = !this.pop_select;

        // The clicked option's object name both picks the troop-kill type and becomes the label
        // text, so option names must match what U3dCmn.GetTroopKillType expects.
        this.troop_kill_type = U3dCmn.GetTroopKillType(obj.name);
        this.kill_type_label.text = obj.name;
        // Switching view restarts at page 1 and fetches at once.
        now_page_num = 1;
        GetRankData();
    }
    //下一页
    void NextPage()
    {
        // Goes forward only while the page is below the count from the last received total, and
        // fetches only when the page changed.
        if (now_rank_type == RankType.MAX_POWER)
        {
            if (now_page_num < GetPageNum((int)RankManager.Instance.froce_total_num))
            {
                now_page_num++;
                GetRankData();
            }
        }
        else if (now_rank_type == RankType.TOTAL_POWER)
        {
            if (now_page_num < GetPageNum((int)RankManager.Instance.froce_total_num))
            {
                now_page_num++;
                GetRankData();
            }
        }
        else if (now_rank_type == RankType.CAMPAIGN)
        {
            if (now_page_num < GetPageNum((int)RankManager.Instance.vp_total_num))
            {
                now_page_num++;
                GetRankData();
            }
        }
        else if (now_rank_type == RankType.TROOP_KILL)
        {
            if (now_page_num < GetPageNum((int)RankManager.Instance.troop_kill_total_num))
            {
                now_page_num++;
                GetRankData();
            }
        }
    }
    //上一页
    void PrevPage()
    {
        if (now_rank_type == RankType.MAX_POWER)
        {
            // Stops at page 1; a fetch only happens when the page number changed.
            if (now_page_num > 1)
            {
                now_page_num--;
                GetRankData();
            }
        }
        else if (now_rank_type == RankType.TOTAL_POWER)
        {
            if (now_page_num > 1)
            {
                now_page_num--;
                GetRankData();
            }
        }
        else if (now_rank_type == RankType.CAMPAIGN)
        {
            if (now_page_num > 1)
            {
                now_page_num--;
                GetRankData();
            }
        }
        else if (now_rank_type == RankType.TROOP_KILL)
        {
            if (now_page_num > 1)
            {
                now_page_num--;
                GetRankData();
            }
        }
    }
    /// <summary>
    /// Ceiling division that never returns less than 1: 0 gives 1, 10 gives 1, 11 gives 2, 25 gives
    /// 3.
    /// </summary>
    int GetPageNum(int num)
    {
        int result = 1;
        if (num > 0)
        {
            result = (num - 1) / item_num_max + 1;
        }
        return result;
    }
    void OpenForceHelp()
    {
        // The static flag must be set before SettingWin.OpenWindow so the settings window opens on
        // the force help.
        SettingWin.OpenHelpForce = true;
        SettingWin.OpenWindow();
    }
}
//胜利之路
public class VpRankItem : MonoBehaviour
{
    public UILabel rank_label;
    public UILabel name_label;
    public UILabel guild_label;
    public UILabel level_label;
    public UILabel star_label;
    /// <summary>
    /// Kept so OpenInfoWin knows which account this row shows.
    /// </summary>
    GAMECMD.RankVictorPathStarUnit now_data;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void InitialData(GAMECMD.RankVictorPathStarUnit vp_data)
    {
        now_data = vp_data;
        rank_label.text = vp_data.nRank1.ToString();
        // Names arrive as byte arrays in the record and are converted to strings for the labels.
        name_label.text = DataConvert.BytesToStr(vp_data.szName3);
        guild_label.text = DataConvert.BytesToStr(vp_data.szGuildName5);
        level_label.text = vp_data.nLevel6.ToString();
        star_label.text = U3dCmn.GetNumStr(vp_data.nStar7);
    }
    /// <summary>
    /// Wraps ranks 1 to 3 in an NGUI colour tag and leaves other ranks as they are; the three
    /// helpers currently give the same colour.
    /// </summary>
    string SetFontColor(string str, uint rank)
    {
        string res = str;
        if (rank == 1)
        {
            res = FirstColor(str);
        }
        else if (rank == 2)
        {
            res = SecondColor(str);
        }
        else if (rank == 3)
        {
            res = ThirdColor(str);
        }
        return res;
    }
    //第1名颜色
    string FirstColor(string str)
    {
        return "[ffffff]" + str + "[-]";
    }
    //第2名颜色
    string SecondColor(string str)
    {
        return "[ffffff]" + str + "[-]";
    }
    //第3名颜色
    string ThirdColor(string str)
    {
        return "[ffffff]" + str + "[-]";
    }
    //获得信息
    void OpenInfoWin()
    {
        // Uses the account from the last InitialData call; before any call now_data holds default
        // values.
        PlayerInfoManager.instance.OpenPlayerCardWin(now_data.nAccountID8, true);
    }
}
