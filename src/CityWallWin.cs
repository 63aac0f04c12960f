/*
 * Runs the city wall window. OpenWindow loads the prefab at the next UI depth, InitialData stores
 * the wall's building record and subscribes to player-data refreshes, and the next Update fills
 * the UI once. The two checkbox tabs choose between the building info panel and the defense panel.
 * The building info panel's static upgrade, instant-upgrade, cancel and speed-up callbacks are
 * pointed at this window while its tab is shown. DismissPanel undoes those callbacks, the
 * subscription and the depth, then destroys the window.
 */
using UnityEngine;

public class CityWallWin : MonoBehaviour
{
    public UILabel title_label;
    public UICheckbox detail_tab;
    public UICheckbox defense_tab;
    public CityDefensePanel defense_panel;
    public GameObject com_obj;

    public UILabel food_label;
    public UILabel wood_label;
    public UILabel ore_label;
    public UILabel gold_label;
    public UILabel diamond_label;
    public GameObject res_obj;
    public BuildingInfoPanel building_info_panel;

    /// <summary>
    /// The building record passed to InitialData. BuildFinish raises its level and marks it
    /// completed locally.
    /// </summary>
    private BuildingManager.BuildingStateInfo now_unit;
    /// <summary>
    /// Set by InitialData and cleared after one RefreshData in Update, so the UI is filled on the
    /// next frame rather than inside InitialData.
    /// </summary>
    private bool initial_ui = false;

    /// <summary>
    /// Devices other than iPhone and iPad keep the prefab's own scale.
    /// </summary>
    private void Awake()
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
    }

    // Update is called once per frame
    void Update()
    {
        if (initial_ui)
        {
            RefreshData();
            initial_ui = false;
        }
    }

    /// <summary>
    /// The z depth taken here is handed back by DismissPanel through SubDepth, so the window should
    /// close through DismissPanel. This returns null if the prefab is not created, and InitialData
    /// must still be called on the result.
    /// </summary>
    public static GameObject OpenWindow()
    {
        GameObject ui = U3dCmn.GetObjFromPrefab("CityWall/CityWallWin");

        if (ui != null)
        {
            ui.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }

        return ui;
    }

    private void DismissPanel()
    {
        // Cleared so that later build completions or panel buttons no longer reach this destroyed
        // window. The -= below pairs with the += in InitialData.
        BuildingManager.BuildFinishCallBack = null;
        BuildingInfoPanel.UpgradeCallBack = null;
        BuildingInfoPanel.InstantUpgradeCallBack = null;
        BuildingInfoPanel.CancelsUpgradeCallBack = null;
        BuildingInfoPanel.SpeedUpCallBack = null;

        PlayerInfoManager.instance.RefreshPlayerDataCallBack -= RefreshTopRes;

        CommonData.SubDepth(transform.localPosition.z);
        Destroy(gameObject);
    }

    public void InitialData(BuildingManager.BuildingStateInfo unit)
    {
        now_unit = unit;
        initial_ui = true;

        PlayerInfoManager.instance.RefreshPlayerDataCallBack += RefreshTopRes;
    }

    public void RefreshData()
    {
        title_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(160), now_unit.Level);

        // Only the checked tab's content is rebuilt. If neither tab is checked, just the title and
        // the resources are refreshed.
        if (detail_tab.isChecked)
        {
            com_obj.SetActive(false);
            res_obj.SetActive(true);

            // Registered only while the detail tab shows, so the panel's buttons act on now_unit.
            BuildingManager.BuildFinishCallBack = BuildFinish;
            BuildingInfoPanel.UpgradeCallBack = UpgradeBuilding;
            BuildingInfoPanel.InstantUpgradeCallBack = InstantUpgradeBuilding;
            BuildingInfoPanel.CancelsUpgradeCallBack = CancelUpgrade;
            BuildingInfoPanel.SpeedUpCallBack = SpeedUp;

            building_info_panel.InitialBuildingData(now_unit);
        }
        else if (defense_tab.isChecked)
        {
            com_obj.SetActive(true);
            res_obj.SetActive(false);

            defense_panel.InitialDefenseData();
        }

        RefreshTopRes();
    }

    private void UpgradeBuilding()
    {
        BuildingManager.instance.ReqBuild(now_unit.ExcelID, now_unit.AutoID);
        // A normal upgrade closes the window right after the request, unlike
        // InstantUpgradeBuilding, which stays open.
        DismissPanel();
    }

    private void InstantUpgradeBuilding()
    {
        BuildingManager.instance.ReqInstantBuild(now_unit.ExcelID, now_unit.AutoID);
    }

    //升级回调
    public void BuildFinish(uint AutoID)
    {
        // BuildFinishCallBack is static, so completions of other buildings arrive here too and are
        // ignored. A match at level 3 becomes level 4 and the window is redrawn.
        if (now_unit.AutoID == AutoID)
        {
            now_unit.BuildState = (uint)CMNCMD.BuildState.BUILD_COMPLETED;
            now_unit.Level++;

            RefreshData();
        }
    }

    //取消升级
    private void CancelUpgrade()
    {
        // Only asks for confirmation. The cancel request is sent by SureCancelUpgrade, using the
        // record's EventID.
        string str = U3dCmn.GetWarnErrTipFromMB(136);
        PopConfirmWin.instance.ShowPopWin(str, SureCancelUpgrade);
    }

    //取消升级确定
    private void SureCancelUpgrade(GameObject obj)
    {
        BuildingManager.instance.CancelBuild(now_unit.EventID);
        DismissPanel();
    }

    //加速升级
    private void SpeedUp()
    {
        GameObject ui = AccelerateWin.OpenWindow();
        if (ui != null)
        {
            AccelerateWin acc_win = ui.GetComponent<AccelerateWin>();
            // The times are cast to uint, and the event is tagged as a building event for the
            // speed-up window.
            acc_win.InitialData((uint)now_unit.BuildEndTime, (uint)now_unit.BuildTotalTime, now_unit.EventID, (uint)CMNCMD.TIME_EVENT.te_type_building);
        }
    }

    //刷新顶部资源
    private void RefreshTopRes()
    {
        // Diamond is shown as a plain number, and the other resources are formatted through
        // GetNumStr.
        diamond_label.text = CommonData.player_online_info.Diamond.ToString();

        food_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Iron);
        wood_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Oil);
        ore_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Silicon);
        gold_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Gold);
    }
}
