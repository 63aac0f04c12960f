/*
 * Drives the mech plant window, which has three tabs: building details and upgrade, the mechs that
 * can be built, and the mechs in training. InitialData stores the building state and sets a flag,
 * and the next Update calls RefreshData, which rebuilds whichever tab is checked. Static flags let
 * other code switch to the mech tab or keep the build panel open across refreshes. MechManager
 * reaches this window by message to call ShowTrainingPanel or RefreshData. The detail tab installs
 * static callbacks on BuildingManager and BuildingInfoPanel, which DismissPanel clears, along with
 * the player data subscription, before destroying the window.
 */
using CMNCMD;
using GAMECMD;
using UnityEngine;

public class MechPlantWin : MonoBehaviour {
    public UILabel title_label;

    public UICheckbox detail_tab;                   //详细信息tab
    public UICheckbox mech_tab;                     //机甲tab
    public UICheckbox making_tab;                   //正在制造tab

    public GameObject tab_obj;
    public GameObject mech_obj;                     //机甲Panel
    public GameObject mech_item;
    public UIDraggablePanel mech_panel;
    public UIGrid mech_grid;

    public GameObject make_mech_panel;              //造机甲Panel

    public GameObject making_obj;                   //正在制造跑的panel
    public GameObject making_item;
    public UIGrid making_grid;

    public UILabel diamond_label;                   //钻石资源

    public GameObject buidling_obj;                             //建筑升级面板
    public BuildingInfoPanel building_info_panel;

    /// <summary>
    /// Static copy of the AutoID of the last building passed to InitialData, shared by every
    /// instance.
    /// </summary>
    public static uint AutoID = 0;

    public BuildingManager.BuildingStateInfo now_unit;
    private bool initial_ui;

    /// <summary>
    /// While true, a mech-tab refresh keeps the current build panel instead of resetting it, and
    /// RefreshTopRes leaves the diamond label alone; the detail and in-progress tabs clear it.
    /// </summary>
    public static bool ShowMakeMechUI;      //开启造机甲界面
    /// <summary>
    /// Set by other code to switch to the mech tab on the next frame; Update clears it after one
    /// use.
    /// </summary>
    public static bool ShowMechPanel;       //开启机甲界面

    private ServerControl now_server_control;
    // Use this for initialization
    void Awake()
    {
        //修改界面的尺寸
        if (U3dCmn.GetDeviceType() == DEVICE_TYPE.IPHONE)
        {
            this.transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == DEVICE_TYPE.IPAD)
        {
            this.transform.localScale = CommonData.ipadscale;
        }

        mech_obj.SetActive(false);
        making_obj.SetActive(false);
        buidling_obj.SetActive(false);

        // Its Value is compared with each mech's Level to decide which mechs the mech tab lists.
        now_server_control = U3dCmn.GetServerControl((uint)UPGRADE_TYPE.UPGRADE_TYPE_MECHPLANT);
    }

    /// <summary>
    /// The subscription made here is removed again in DismissPanel.
    /// </summary>
    void Start()
    {
        //接收数据刷新委托
        PlayerInfoManager.instance.RefreshPlayerDataCallBack += RefreshTopRes;
    }

    // Update is called once per frame
	void Update ()
    {
        if (ShowMechPanel)
        {
            mech_tab.isChecked = true;
            ShowMechPanel = false;
        }

        // Each InitialData call leads to exactly one RefreshData on the following Update.
        if (initial_ui)
        {
            RefreshData();
            initial_ui = false;
        }
	}
    //界面入口
    public static GameObject OpenWindow()
    {
        // The result may be null, which callers check. Otherwise the window is placed at the depth
        // from CommonData.GetDepth, and DismissPanel later hands that depth back through SubDepth.
        GameObject pan = U3dCmn.GetObjFromPrefab("Mech/MechPlantWin");
        //设置niguiin中的界面
        if (null != pan)
        {
            //将界面放到规定位置
            pan.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }
        return pan;
    }
    //关闭界面
    void DismissPanel()
    {
        //卸载委托
        BuildingManager.BuildFinishCallBack = null;
        BuildingInfoPanel.UpgradeCallBack = null;
        BuildingInfoPanel.InstantUpgradeCallBack = null;
        BuildingInfoPanel.CancelsUpgradeCallBack = null;
        BuildingInfoPanel.SpeedUpCallBack = null;

        //卸载数据刷新委托
        PlayerInfoManager.instance.RefreshPlayerDataCallBack -= RefreshTopRes;

        // Releases the depth taken in OpenWindow, using the z position set there.
        CommonData.SubDepth(transform.localPosition.z);
        //销毁界面
        GameObject.Destroy(this.gameObject);
    }
    //根据传入的类型判断要造的机甲类型
    public void InitialData(BuildingManager.BuildingStateInfo unit)
    {
        AutoID = unit.AutoID;
        now_unit = unit;
        this.initial_ui = true;
    }
    private void RefreshData()
    {
        // Tip 469 formats the title with the building level, which BuildFinish raises locally.
        title_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(469), now_unit.Level);
        if (detail_tab.isChecked)
        {
            ShowMakeMechUI = false;
            //安装建筑升级委托
            BuildingManager.BuildFinishCallBack = BuildFinish;
            // These callbacks are static, so the window that last showed its detail tab receives
            // them until DismissPanel clears them.
            BuildingInfoPanel.UpgradeCallBack = UpgradeBuilding;
            BuildingInfoPanel.InstantUpgradeCallBack = InstantUpgradeBuilding;
            BuildingInfoPanel.CancelsUpgradeCallBack = CancelUpgrade;
            BuildingInfoPanel.SpeedUpCallBack = SpeedUp;

            building_info_panel.InitialBuildingData(now_unit);
        }
        else if (mech_tab.isChecked)
        {
            //如果是机甲界面，由机甲界面跳过来就不重置按钮
            if (!ShowMakeMechUI)
            {
                mech_panel.gameObject.SetActive(true);
                make_mech_panel.SetActive(false);
                make_mech_panel.GetComponent<UITweener>().Reset();

            }
            // Rows are destroyed and rebuilt from scratch on every refresh.
            U3dCmn.DeleteChildObj(mech_grid.gameObject);

            //现在可以生产的机甲 用于生成选择生产按钮
            for (int i = 0, j = CommonMB.MechMBInfo_List.Count; i < j; i++)
            {
                MechMBInfo unit = CommonMB.MechMBInfo_List[i];
                // Mechs above the allowed level are skipped, but row names use the index in the
                // full table, so gaps appear; for example, entries 0 and 2 give item00 and item02.
                if (unit.Level > now_server_control.Value) 
                {
                    continue;
                }
                string dynamicUIName = string.Format("item{0:D2}", i);
                GameObject ui_obj = NGUITools.AddChild(mech_grid.gameObject, mech_item);
                ui_obj.name = dynamicUIName;
                ui_obj.GetComponent<MechClass>().InitialData(unit);
            }
            mech_grid.Reposition();

        }
        else if (making_tab.isChecked)
        {
            ShowMakeMechUI = false;
            //正在训练的机甲，用于生成信息
            U3dCmn.DeleteChildObj(making_grid.gameObject);
            int j = 0;
            // One row per queue entry, in TrainList order; j always equals i, so the rows are
            // named item00, item01 and so on.
            for (int i = 0, len = MechManager.Instance.TrainList.Count; i < len; i++)
            {
                string dynamicUIName = string.Format("item{0:D2}", j);
                GameObject ui_train = NGUITools.AddChild(making_grid.gameObject, making_item);
                ui_train.name = dynamicUIName;
                ui_train.GetComponent<MechTrainingItem>().InitialTrainData(MechManager.Instance.TrainList[i]);
                j++;
            }
            making_grid.Reposition();
        }
        RefreshTopRes();

    }
    void RefreshTrainSoldierPanel()
    {
        RefreshData();
        make_mech_panel.GetComponent<TrainMechPanel>().RefreshUI();
    }

    //显示生产机甲界面，并刷新数据
    void ShowTrainingPanel()
    {
        // Called by MechManager after a train or upgrade reply; checking the in-progress tab and
        // refreshing shows the new queue entry.
        tab_obj.SetActive(true);
        making_tab.isChecked = true;
        RefreshData();
    }

    //建筑升级
    void UpgradeBuilding()
    {
        BuildingManager.instance.ReqBuild(now_unit.ExcelID, now_unit.AutoID);
        // The window closes right after the upgrade request, while the instant upgrade below keeps
        // it open.
        DismissPanel();
    }
    //钻石加速
    void InstantUpgradeBuilding()
    {
        BuildingManager.instance.ReqInstantBuild(now_unit.ExcelID, now_unit.AutoID);
        
    }
    //建造完成
    public void BuildFinish(uint AutoID)
    {
        // Only the building this window shows is updated, and its level is raised locally without
        // fresh building data.
        if (now_unit.AutoID == AutoID)
        {
            now_unit.BuildState = (uint)CMNCMD.BuildState.BUILD_COMPLETED;
            now_unit.Level++;
            RefreshData();
        }
    }
    //取消升级
    void CancelUpgrade()
    {
        string tips = U3dCmn.GetWarnErrTipFromMB(136);
        // The cancel request is sent only after the player confirms in the pop-up.
        PopConfirmWin.instance.ShowPopWin(tips, SureCancelUpgrade);
    }
    //确定取消升级
    void SureCancelUpgrade(GameObject obj)
    {
        BuildingManager.instance.CancelBuild(now_unit.EventID);
        DismissPanel();
    }
    //加速
    void SpeedUp()
    {
        GameObject win = AccelerateWin.OpenWindow();
        if (null != win)
        {
            // The building's end time and total time are passed with the building event type, so
            // the acceleration applies to the building upgrade and not to mech training.
            win.GetComponent<AccelerateWin>().InitialData((uint)now_unit.BuildEndTime,
                (uint)now_unit.BuildTotalTime, now_unit.EventID, (uint)CMNCMD.TIME_EVENT.te_type_building);
        }        
    }

    //刷新顶层资源
    void RefreshTopRes()
    {
        if (!ShowMakeMechUI)
        {
            diamond_label.text = CommonData.player_online_info.Diamond.ToString();
        }
    }

    public void OpenRechargeWin()
    {
        RechargeWinApple.OpenWindow();
    }
}
