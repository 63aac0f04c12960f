/*
 * Runs the workshop building window with four tabs: building details with upgrade actions,
 * craftable props, craftable equipment grouped by level, and jobs being made or queued. OpenWindow
 * or InitialData sets initial_ui. The next Update then applies any pending tab request from the
 * static flags and calls RefreshData once, which rebuilds only the checked tab. The details tab
 * puts this window's methods into the static callback slots of BuildingInfoPanel and
 * BuildingManager. DismissPanel clears those slots and removes the diamond-refresh handler before
 * destroying the window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorkshopWin : MonoBehaviour
{
    public UILabel title_label;
    public GameObject tab_obj;
    public UICheckbox detail_tab;
    public UICheckbox props_tab;
    public UICheckbox equip_tab;
    public UICheckbox making_tab; 

    public UISprite building_icon;
    public UILabel building_desc;
    public UILabel next_level_desc;

    public GameObject props_item;
    public UIDraggablePanel props_panel;
    public UIGrid props_grid;
    public GameObject make_props_panel;

    public GameObject equip_item;
    public UIDraggablePanel equip_panel;
    public UIGrid equip_grid; 
    public GameObject make_equip_panel;

    public GameObject making_item; 
    public GameObject making_equip;
    public GameObject making_gem; 
    public UIGrid making_grid;
    public UIDraggablePanel making_panel; 

    public UILabel diamond_label;

    public UILabel medal_label; 

    public BuildingInfoPanel building_info_panel; 

    /// <summary>
    /// When true, refreshing the props tab leaves the make-props panel as it is instead of
    /// switching back to the list, and RefreshTopRes stops updating the diamond label. It is
    /// cleared by the details, equip and making tabs and by DismissPanel.
    /// </summary>
    public static bool ShowMakingPropsUI = false;

    /// <summary>
    /// When true, refreshing the equip tab leaves the make-equip panel as it is; it is cleared by
    /// the details, props and making tabs and by DismissPanel.
    /// </summary>
    public static bool ShowMakingEquipUI = false;

    private BuildingManager.BuildingStateInfo now_unit;
    /// <summary>
    /// Set by OpenWindow or InitialData; the next Update does one full refresh and then clears it.
    /// </summary>
    private bool initial_ui = false;

    /// <summary>
    /// ShowEquipPanel and ShowItemPanel are one-shot requests read in Update; if both are set, the
    /// equip tab wins and ShowItemPanel stays set for a later refresh.
    /// </summary>
    public static bool ShowEquipPanel = false;

    public static bool ShowItemPanel = false;

    private ServerControl now_server_control;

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

        // Server control entry 1 caps which equipment levels the equip tab lists.
        now_server_control = U3dCmn.GetServerControl(1);
    }

    void Start()
    {
        // InitialData also subscribes; each removes first so the handler is held once, and
        // DismissPanel removes it.
        PlayerInfoManager.instance.RefreshPlayerDataCallBack -= this.RefreshTopRes;
        PlayerInfoManager.instance.RefreshPlayerDataCallBack += this.RefreshTopRes;

        diamond_label.text = CommonData.player_online_info.Diamond.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        if (this.initial_ui)
        {
            if (ShowEquipPanel)
            {
                equip_tab.isChecked = true;
                ShowEquipPanel = false;
            }
            else if (ShowItemPanel)
            {
                props_tab.isChecked = true;
                ShowItemPanel = false;
            }
            this.RefreshData();
            this.initial_ui = false;
        }
    }

    public static GameObject OpenWindow()
    {
        GameObject obj = U3dCmn.GetObjFromPrefab("Workshop/WorkshopWin");
        if (obj != null)
        {
            obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
            // RefreshData reads now_unit, which only InitialData assigns.
            obj.GetComponent<WorkshopWin>().initial_ui = true;
        }
        return obj;
    }

    void DismissPanel()
    {
        // The static slots would otherwise keep pointing at this window's methods after it is
        // destroyed.
        BuildingInfoPanel.UpgradeCallBack = null;
        BuildingInfoPanel.InstantUpgradeCallBack = null;
        BuildingInfoPanel.CancelsUpgradeCallBack = null;
        BuildingInfoPanel.SpeedUpCallBack = null;

        BuildingManager.BuildFinishCallBack = null;

        PlayerInfoManager.instance.RefreshPlayerDataCallBack -= this.RefreshTopRes;

        CommonData.SubDepth(this.transform.localPosition.z);
        Destroy(this.gameObject);
        // Resetting these flags after Destroy still works, because Unity destroys the object only
        // at the end of the frame.
        ShowMakingPropsUI = false;
        ShowMakingEquipUI = false; 
    }

    public void InitialData(BuildingManager.BuildingStateInfo unit)
    {
        now_unit = unit;
        this.initial_ui = true;

        PlayerInfoManager.instance.RefreshPlayerDataCallBack -= this.RefreshTopRes;
        PlayerInfoManager.instance.RefreshPlayerDataCallBack += this.RefreshTopRes;
    }

    public void RefreshData()
    {
        title_label.text = title_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(66), now_unit.Level);;

        if (detail_tab.isChecked)
        {
            ShowMakingPropsUI = false;
            ShowMakingEquipUI = false; 
            // The callback slots are filled only while the details tab is refreshed, and they stay
            // set when another tab is chosen until DismissPanel clears them.
            BuildingManager.BuildFinishCallBack = this.BuildFinish;
            BuildingInfoPanel.UpgradeCallBack = this.UpgradeBuilding;
            BuildingInfoPanel.InstantUpgradeCallBack = this.InstantUpgradeBuilding;
            BuildingInfoPanel.CancelsUpgradeCallBack = this.CancelUpgrade;
            BuildingInfoPanel.SpeedUpCallBack = this.SpeedUp;

            building_info_panel.InitialBuildingData(now_unit);
            RefreshTopRes();
        }
        else if (props_tab.isChecked)
        {
            ShowMakingEquipUI = false; 
            if (!ShowMakingPropsUI)
            {
                props_panel.gameObject.SetActive(true);
                make_props_panel.SetActive(false);
                make_props_panel.GetComponent<UITweener>().Reset();
            }

            // The grid is emptied and rebuilt on every refresh. The zero-padded names item00,
            // item01 and so on keep item09 before item10 in name order.
            U3dCmn.DeleteChildObj(props_grid.gameObject);
            int item_index = 0;
            string item_name = string.Format("item{0:D2}", item_index);
            GameObject pitem;

            // The crystal entry always takes index 0, and WorkShopItem_List follows in list order.
            pitem = NGUITools.AddChild(props_grid.gameObject, this.props_item);
            pitem.name = item_name;
            pitem.GetComponent<PropsItem>().InitialCrystalData(CommonMB.WorkShopCrystalItem_Info);
            item_index++;

            for (int i = 0, imax = CommonMB.WorkShopItem_List.Count; i < imax; i++)
            {
                item_name = string.Format("item{0:D2}", item_index);
                pitem = NGUITools.AddChild(props_grid.gameObject, this.props_item);
                pitem.name = item_name;
                pitem.GetComponent<PropsItem>().InitialItemData(CommonMB.WorkShopItem_List[i]);
                item_index++;
            }

            props_grid.Reposition();

            this.RefreshProduceTopRes(); 
        }
        else if (equip_tab.isChecked)
        {
            ShowMakingPropsUI = false;
            if (!ShowMakingEquipUI)
            {
                equip_panel.gameObject.SetActive(true);
                make_equip_panel.SetActive(false);
                make_equip_panel.GetComponent<UITweener>().Reset();
            }

            U3dCmn.DeleteChildObj(equip_grid.gameObject);
            int item_index = 0;
            // The level keys are sorted ascending so the rows run from the lowest equipment level
            // up.
            ArrayList equip_level = new ArrayList(WorkshopManager.instance.EquipSortMap.Keys);
            equip_level.Sort();
            for (int i = 0, imax = equip_level.Count; i < imax; i++)
            {
                uint level = (uint)equip_level[i];
                List<EquipMakeInfo> info = (List<EquipMakeInfo>)WorkshopManager.instance.EquipSortMap[level];
                // A server control value of 0 hides levels above 8, and a positive value hides
                // levels above itself; for example, a value of 5 lists only the keys 1 through 5.
                // Skipped levels use no index, so the names stay sequential.
                if (now_server_control.Value == 0 && level > 8)
                    continue;
                if (now_server_control.Value > 0 && level > now_server_control.Value)
                    continue; 

                string item_name = string.Format("item{0:D2}", item_index);
                GameObject pitem = NGUITools.AddChild(equip_grid.gameObject, this.equip_item);
                pitem.name = item_name;
                pitem.GetComponent<PropsItem>().InitialEquipData(level, info);
                item_index++;
            }

            equip_grid.Reposition();

            this.RefreshProduceTopRes();
        }
        else if (making_tab.isChecked)
        {
            ShowMakingPropsUI = false;
            ShowMakingEquipUI = false; 
            U3dCmn.DeleteChildObj(making_grid.gameObject);
            int item_index = 0; 
            // The making tab lists the equipment job, then the gem job (each only when its event
            // ID is nonzero), then active prop jobs and waiting prop jobs, each sorted by key.
            // item_index carries across all of them.
            if (WorkshopManager.MakingEquipsEvent.nEventID1 > 0)
            {
                string item_name = string.Format("item{0:D2}", item_index);
                GameObject pitem = NGUITools.AddChild(making_grid.gameObject, this.making_equip);
                pitem.name = item_name;
                pitem.GetComponent<MakingEquip>().InitialMakeData(WorkshopManager.MakingEquipsEvent); 
                item_index++;
            }
            if (WorkshopManager.MakingGemEvent.nEventID1 > 0)
            {
                string item_name = string.Format("item{0:D2}", item_index);
                GameObject pitem = NGUITools.AddChild(making_grid.gameObject, this.making_gem);
                pitem.name = item_name;
                pitem.GetComponent<MakingGem>().InitialMakeData(WorkshopManager.MakingGemEvent);
                item_index++;
            }

            ArrayList make_id = new ArrayList(WorkshopManager.MakingPropsMap.Keys);
            make_id.Sort();
            for (int i = 0, imax = make_id.Count; i < imax; i++)
            {
                string item_name = string.Format("item{0:D2}", item_index);
                GameObject pitem = NGUITools.AddChild(making_grid.gameObject, this.making_item);
                pitem.name = item_name;
                pitem.GetComponent<MakingItem>().InitialMakeData((GAMECMD.TEMakeItemUnit)WorkshopManager.MakingPropsMap[make_id[i]]);
                item_index++;
            }

            make_id = new ArrayList(WorkshopManager.MakingWaitPropsMap.Keys);
            make_id.Sort();
            for (int i = 0, imax = make_id.Count; i < imax; i++)
            {
                string item_name = string.Format("item{0:D2}", item_index);
                GameObject pitem = NGUITools.AddChild(making_grid.gameObject, this.making_item);
                pitem.name = item_name;
                pitem.GetComponent<MakingItem>().InitialWaitMakeData((GAMECMD.MakeItemWaitQueueUnit)WorkshopManager.MakingWaitPropsMap[make_id[i]]);
                item_index++;
            }
            
            making_grid.Reposition();
            // This scrolls the panel back to its start, since the number of rows may have changed.
            making_panel.ResetPosition(); 
            this.RefreshProduceTopRes();
        }
    }
    
    void RefreshMakePropsPanel()
    {
        this.RefreshData();
    }

    /// <summary>
    /// The making tab is checked before the refresh, so RefreshData takes the making branch.
    /// </summary>
    void ShowMakingPanel()
    {
        tab_obj.SetActive(true);
        making_tab.isChecked = true;
        this.RefreshData();
    }

    /*************************Building*****************************/
    private void UpgradeBuilding()
    {
        BuildingManager.instance.ReqBuild(now_unit.ExcelID, now_unit.AutoID);
        // The window closes right after sending the upgrade request.
        this.DismissPanel();
    }

    private void InstantUpgradeBuilding()
    {
        BuildingManager.instance.ReqInstantBuild(now_unit.ExcelID, now_unit.AutoID);
    }

    //Workshop only. Move to BuildingState.cs if use in other building. 
    public void BuildFinish(uint AutoID)
    {
        // Only this window's building is updated; for example, a finish for a level-3 workshop
        // marks it completed, raises it to 4 and redraws the title.
        if (now_unit.AutoID == AutoID)
        {
            now_unit.BuildState = (uint)CMNCMD.BuildState.BUILD_COMPLETED;
            now_unit.Level++; 
            this.RefreshData();
        }
    }
    private void CancelUpgrade()
    {
        string text = U3dCmn.GetWarnErrTipFromMB(136);
        // SureCancelUpgrade runs only if the player confirms, and it then closes the window.
        PopConfirmWin.instance.ShowPopWin(text, SureCancelUpgrade);
    }
    private void SureCancelUpgrade(GameObject obj)
    {
        BuildingManager.instance.CancelBuild(now_unit.EventID);
        this.DismissPanel();
    }
    private void SpeedUp()
    {
        GameObject accelerate_win = AccelerateWin.OpenWindow();
        if (accelerate_win != null)
        {
            // Passes the build end time, the total time, the event ID and the building time-event
            // type so the accelerate window can act on this upgrade.
            accelerate_win.GetComponent<AccelerateWin>().InitialData((uint)now_unit.BuildEndTime, (uint)now_unit.BuildTotalTime, now_unit.EventID, (uint)CMNCMD.TIME_EVENT.te_type_building);
        }
    }
    /***************************************************************/

    private void RefreshTopRes()
    {
        // While the make-props panel is shown, the diamond label is left untouched.
        if (!ShowMakingPropsUI)
        {
            diamond_label.text = CommonData.player_online_info.Diamond.ToString();
        }
    }
    private void RefreshProduceTopRes()
    {

    }

    public void OpenRechargeWin()
    {
        RechargeWinApple.OpenWindow();
    }
}
