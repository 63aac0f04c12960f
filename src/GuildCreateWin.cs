/*
 * A guild window with three tabs: browse the guild list, search by name, and create a guild. It
 * draws whichever tab is checked from data held by GuildManager. Start builds a fixed pool of list
 * rows before the first Update. OpenWindow raises initial_ui, so that first Update fills the pool
 * once. Tab changes, page moves, create and search each call into GuildManager; InitialData
 * redraws from whatever lists it then holds. now_page_num is static, so the current page is shared
 * by every instance.
 */
using UnityEngine;

public class GuildCreateWin : MonoBehaviour
{
    //JoinGuildWin
    public UICheckbox guild_list_tab;
    public GameObject guild_item;
    public UIDraggablePanel guild_list_panel;
    public UIGrid guild_list_grid;
    /// <summary>
    /// Filled in Start with one row per slot up to item_num_max. InitialData indexes it by position
    /// in guild_list, so it relies on guild_list holding no more entries than the pool.
    /// </summary>
    private GameObject[] guild_item_array;
    //SearchGuildWin
    public UICheckbox search_tab;
    public GameObject search_guild_item;
    public UIGrid search_guild_list_grid;
    public UIInput search_name_input;
    public GameObject top_bar_obj;
    public UILabel search_rst_label;
    //CreateGuildWin
    public UICheckbox create_tab;
    public UIInput guild_name_input;
    public UILabel need_money_label;
    public UILabel own_gold_label;
    //Common
    public UILabel page_num;
    /// <summary>
    /// Being static, the page survives the window being destroyed. Start and the first Update both
    /// set it back to 1.
    /// </summary>
    public static int now_page_num;
    /// <summary>
    /// Set on the new instance by OpenWindow and consumed once in Update. By then Start has built
    /// the row pool that InitialData writes into.
    /// </summary>
    private bool initial_ui;

    // Use this for initialization
    void Awake()
    {
        // Only iPhone and iPad get a special scale; any other device keeps the prefab's scale.
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            this.transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            this.transform.localScale = CommonData.ipadscale;
        }
    }
    void Start()
    {
        //JoinGuildWin
        guild_item_array = new GameObject[GuildManager.instance.item_num_max];
        for (int i = 0; i < GuildManager.instance.item_num_max; ++i)
        {
            GameObject item = NGUITools.AddChild(guild_list_grid.gameObject, guild_item);
            // Rows are named item00, item01 and so on, and stay hidden until InitialData gives
            // them data.
            item.name = string.Format("item{0:D2}", i);
            item.SetActive(false);
            guild_item_array[i] = item;
        }
        now_page_num = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (initial_ui)
        {
            InitialData(true);
            now_page_num = 1;
            initial_ui = false;
        }
    }

    //UI interface
    public static GameObject OpenWindow()
    {
        // The z depth comes from CommonData.GetDepth, which stacks the window in front.
        // DismissPanel gives the same z back through SubDepth.
        GameObject win_obj = U3dCmn.GetObjFromPrefab("Guild/GuildCreateWin");
        if (win_obj != null)
        {
            win_obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
            win_obj.GetComponent<GuildCreateWin>().initial_ui = true;
        }
        return win_obj;
    }
    void DismissPanel()
    {
        // Returns the depth taken in OpenWindow before the object is destroyed; skipping it would
        // leave that depth reserved.
        CommonData.SubDepth(this.transform.localPosition.z);
        Destroy(this.gameObject);
    }
    void ChangePanel()
    {
        // Clears the old search results so the search tab starts empty after a tab switch.
        GuildManager.instance.search_guild_list.Clear();
        InitialData(true);
        // This runs after InitialData, so it also clears the not-found tip that an empty search
        // list sets. The switched-to search tab then shows no message.
        search_rst_label.text = string.Empty;
    }
    void InitialData(bool reset)
    {
        if (guild_list_tab.isChecked)
        {
            //JoinGuildWin
            int i = 0;
            // The first loop shows one pooled row per guild, and the second carries on from the
            // same index to hide the rest. For example, 3 guilds with 10 slots shows rows 0 to 2
            // and hides rows 3 to 9.
            for (; i < GuildManager.instance.guild_list.Count; ++i)
            {
                GAMECMD.GuildSmpInfo guild_data = GuildManager.instance.guild_list[i];
                guild_item_array[i].SetActive(true);
                guild_item_array[i].GetComponent<GuildItem>().InitialData(guild_data);
            }
            for (; i < guild_item_array.Length; ++i)
            {
                guild_item_array[i].SetActive(false);
            }
            //page num
            int all_page_num = U3dCmn.GetPageNum((int)GuildManager.instance.guild_num_max, GuildManager.instance.item_num_max);
            page_num.text = now_page_num + "/" + all_page_num;
            guild_list_grid.Reposition();
            // Passing true scrolls the list back to the top; a false redraw keeps the scroll
            // position.
            if (reset)
            {
                guild_list_panel.ResetPosition();
            }
        }
        else if (search_tab.isChecked)
        {
            // An empty result shows tip 175 and hides the column header bar.
            if (GuildManager.instance.search_guild_list.Count == 0)
            {
                search_rst_label.text = U3dCmn.GetWarnErrTipFromMB(175);
                top_bar_obj.SetActive(false);
            }
            else
            {
                search_rst_label.text = string.Empty;
                top_bar_obj.SetActive(true);
            }
            // Search rows are not pooled; they are destroyed and rebuilt on every redraw.
            U3dCmn.DeleteChildObj(search_guild_list_grid.gameObject);

            for (int i = 0; i < GuildManager.instance.search_guild_list.Count; ++i)
            {
                GameObject item = NGUITools.AddChild(search_guild_list_grid.gameObject, search_guild_item);
                string item_str = string.Format("item{0:D2}", i);
                item.name = item_str;
                GAMECMD.GuildSmpInfo guild_data = GuildManager.instance.search_guild_list[i];
                item.GetComponent<GuildItem>().InitialData(guild_data);
            }
            search_guild_list_grid.Reposition();
        }
        else if (create_tab.isChecked)
        {
            //CreateGuildWin
            need_money_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(172), U3dCmn.GetNumStr(CommonMB.CreateGuild_Cost));
            own_gold_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(173), U3dCmn.GetNumStr(CommonData.player_online_info.Gold));
        }
    }
    void NextPage()
    {
        // This only works on the list tab and before the last page. Pages are 1-based, but the
        // request takes a zero-based index, so moving to page 2 requests index 1.
        if (guild_list_tab.isChecked && now_page_num < U3dCmn.GetPageNum((int)GuildManager.instance.guild_num_max, GuildManager.instance.item_num_max))
        {
            now_page_num++;
            // The page number moves before the reply arrives; the rows change only when
            // InitialData runs again.
            GuildManager.instance.ReqGuildList((uint)(now_page_num- 1), (uint)GuildManager.instance.item_num_max, true);
        }
    }
    void PrevPage()
    {
        if (guild_list_tab.isChecked && now_page_num > 1)
        {
            now_page_num--;
            GuildManager.instance.ReqGuildList((uint)(now_page_num - 1), (uint)GuildManager.instance.item_num_max, true);
        }
    }
    void CreateGuild()
    {
        string guild_name = guild_name_input.text;
        // The length limit is measured on the bytes from DataConvert.StrToBytes, not on
        // characters.
        byte[] str_arr = DataConvert.StrToBytes(guild_name);
        // The bad-name and empty check comes first and shows tip 113. A name passing it but longer
        // than 32 bytes shows tip 174.
        if (U3dCmn.IsContainBadName(guild_name) || guild_name == string.Empty)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(113));
        }
        else if (str_arr.Length > 32)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(174));
        }
        else
        {
            GuildManager.instance.CreateGuild(guild_name);
        }
    }
    void SearchGuild()
    {
        //name
        string guild_name = search_name_input.text;
        byte[] str_arr = DataConvert.StrToBytes(guild_name);
        // Only the byte length is checked, so an empty name is still passed to SearchGuild.
        if (str_arr.Length > 32)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(174));
            return;
        }
        GuildManager.instance.SearchGuild(guild_name);
    }
}
