/*
 * A guild donation window with two views. The first lists the guild's techs with the guild's
 * progress toward its next level. The second is a panel of four resource rows to donate from.
 * ShowResPanel chooses which view InitialData redraws. DonateGuildLevel and DonateGuildTech open
 * the resource panel and record now_tech_id, which is 0 for a level donation. CloseSelectResPanel
 * returns to the tech view. Nothing here calls InitialData on opening, so it must be called after
 * OpenWindow.
 */
using UnityEngine;
using System.Collections;

public class GuildDonateWin : MonoBehaviour
{
    public GameObject guild_tech_panel;
    public UIGrid guild_tech_grid;
    public GameObject guild_tech_item;

    public UILabel guild_name_label;
    public UILabel guild_exp_label;
    public UISlider guild_exp_slider;

    public UILabel donate_desc_label;

    public GameObject select_res_obj;
    public UIDraggablePanel select_res_panel;
    public UIGrid select_res_grid;
    public GameObject res_item;

    /// <summary>
    /// True while the resource panel is shown. It makes InitialData refresh only that panel instead
    /// of rebuilding the tech list.
    /// </summary>
    private bool ShowResPanel;
    /// <summary>
    /// The tech the open resource panel donates to, or 0 for the guild level. Each resource row
    /// receives it.
    /// </summary>
    public uint now_tech_id;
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
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //UI interface
    public static GameObject OpenWindow()
    {
        GameObject win_obj = U3dCmn.GetObjFromPrefab("Guild/GuildDonateWin");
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

    public void InitialData()
    {
        if (!ShowResPanel)
        {
            select_res_obj.SetActive(false);
            // The tween is reset so the next Play starts the panel's opening animation from the
            // beginning.
            select_res_obj.GetComponent<UITweener>().Reset();
            guild_tech_panel.SetActive(true);
            SetGuildUpgradeInfo();
            //remove obj from tab
            U3dCmn.DeleteChildObj(guild_tech_grid.gameObject);
            // The map's keys are copied and sorted, so techs appear in key order. The loop then
            // reads each tech through the sorted key at the same position.
            System.Collections.ArrayList keyArrayList = new System.Collections.ArrayList(GuildManager.instance.guild_tech_map.Keys);
            keyArrayList.Sort();
            for (int i = 0; i < GuildManager.instance.guild_tech_map.Count; ++i)
            {
                string item_str = string.Format("Tech{0:D2}", i);
                GameObject item = NGUITools.AddChild(guild_tech_grid.gameObject, guild_tech_item);
                item.name = item_str;
                GAMECMD.GuildTechUnit tech = (GAMECMD.GuildTechUnit)GuildManager.instance.guild_tech_map[keyArrayList[i]];
                item.GetComponent<GuildTechItem>().InitialData(tech);
            }
            donate_desc_label.text = U3dCmn.GetWarnErrTipFromMB(198);
            guild_tech_grid.Reposition();
        }
        else
        {
            // While the resource panel is open, only its rows are rebuilt for the stored tech id.
            RefreshSelectResPanel(now_tech_id);
        }
    }
    public void SetGuildUpgradeInfo()
    {
        guild_name_label.text = CommonData.player_online_info.AllianceName + " Lv." + GuildManager.instance.my_guild_info.nLevel12;
        // Progress is measured against the development needed for the next level. For example,
        // nDev7 of 150 against a GuildDev of 600 gives a slider value of 0.25.
        GuildInfo guild_info = U3dCmn.GetGuildInfo(GuildManager.instance.my_guild_info.nLevel12 + 1);
        guild_exp_label.text = GuildManager.instance.my_guild_info.nDev7 + "/" + guild_info.GuildDev;
        float exp_rate = 0;
        // When the table gives a need of 0, the division is skipped and the slider stays at 0.
        if (guild_info.GuildDev > 0)
        {
            exp_rate = (float)GuildManager.instance.my_guild_info.nDev7 / guild_info.GuildDev;
        }
        guild_exp_slider.sliderValue = exp_rate;
    }

    public void DonateGuildLevel()
    {
        ShowResPanel = true;
        now_tech_id = 0;
        select_res_obj.SetActive(true);
        select_res_obj.GetComponent<UITweener>().Play(true);
        guild_tech_panel.SetActive(false);
        // The rows are built before ResetPosition so the scroll resets over the new contents.
        RefreshSelectResPanel(0);
        select_res_panel.ResetPosition();
    }
    public void DonateGuildTech(GAMECMD.GuildTechUnit tech_unit)
    {
        ShowResPanel = true;
        now_tech_id = tech_unit.nExcelID1;
        select_res_obj.SetActive(true);
        select_res_obj.GetComponent<UITweener>().Play(true);
        guild_tech_panel.SetActive(false);
        RefreshSelectResPanel(tech_unit.nExcelID1);
        select_res_panel.ResetPosition();
    }
    public void CloseSelectResPanel()
    {
        ShowResPanel = false;
        InitialData();
    }
    public void RefreshSelectResPanel(uint tech_id)
    {
        //remove obj from tab
        U3dCmn.DeleteChildObj(select_res_grid.gameObject);
        // Resource types 1 through 4 each get a row, named Res01 to Res04.
        for (uint i = 1; i <= 4; ++i)
        {
            string item_str = string.Format("Res{0:D2}", i);
            GameObject item = NGUITools.AddChild(select_res_grid.gameObject, res_item);
            item.name = item_str;
            item.GetComponent<GuildDonateResItem>().InitialData(i, tech_id);
        }
        select_res_grid.Reposition();
    }

    public void OpenDonateGuildIntroWin()
    {
        // The intro window is initialized only if its prefab loaded.
        GameObject win_obj = DonateTechIntroWin.OpenWindow();
        if (win_obj!=null)
        {
            win_obj.GetComponent<DonateTechIntroWin>().InitialGuildData();
        }
    }
    public void OpenDonationIntro()
    {
        GameObject win_obj = DonationIntroWin.OpenWindow();
        if (win_obj != null)
        {
            win_obj.GetComponent<DonationIntroWin>().InitialData();
        }
    }
}
