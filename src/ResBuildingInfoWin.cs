/*
 * Hosts a BuildingInfoPanel for resource buildings in the same way as the castle window, adding
 * destroy and change actions. InitialData picks the title tip by building type and shows the
 * destroy button only for completed buildings other than the saving vessel. It then registers the
 * static panel and build-finish callbacks and fills the embedded panel. DismissPanel clears those
 * callbacks, returns the depth and destroys the window.
 */
using UnityEngine;

public class ResBuildingInfoWin : MonoBehaviour 
{
	public UILabel title_label;
	public UILabel diamond_label;
	public BuildingInfoPanel building_info_panel;
	private BuildingManager.BuildingStateInfo now_unit;
    public GameObject destroy_btn;
	// Use this for initialization
	void Awake()
	{
		if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPHONE) 
		{
			transform.localScale = CommonData.iphonescale;
		} 
		else if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPAD) 
		{
			transform.localScale = CommonData.ipadscale;
		}
	}

	void Start ()
	{

	}
	// Update is called once per frame
	void Update () 
	{
		
	}
	public static GameObject OpenWindow()
	{
		GameObject res_asset = U3dCmn.GetObjFromPrefab ("Building/ResBuildingInfoWin");
		if(res_asset != null)
		{
			res_asset.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
		}
		return res_asset;
	}
	private void DismissPanel()
	{
		BuildingManager.BuildFinishCallBack = null;
		BuildingInfoPanel.UpgradeCallBack = null;
		BuildingInfoPanel.InstantUpgradeCallBack=null;
		BuildingInfoPanel.CancelsUpgradeCallBack=null;
		BuildingInfoPanel.SpeedUpCallBack=null;
		CommonData.SubDepth (transform.localPosition.z);
		Destroy (gameObject);
	}
	public void InitialData(BuildingManager.BuildingStateInfo unit)
	{

        // A type not listed keeps index 0 for the title tip.
        int index = 0;
		if(unit.ExcelID == (int)CMNCMD.BuildingSort.BUILD_SAVING_VESSEL)
		{
            index = 71;
        }
        else if (unit.ExcelID == (int)CMNCMD.BuildingSort.BUILD_HIDE_IRON)
        {
            index = 68;
        }
        else if (unit.ExcelID == (int)CMNCMD.BuildingSort.BUILD_HIDE_OIL)
        {
            index = 69;
        }
        else if (unit.ExcelID == (int)CMNCMD.BuildingSort.BUILD_HIDE_SILICON)
        {
            index = 70;
        }
        // A building not yet completed hides the destroy button for every type.
        if( unit.BuildState != (int)CMNCMD.BuildState.BUILD_COMPLETED)
        {
            destroy_btn.SetActive(false);
        }
        else
        {
            if( unit.ExcelID == (uint)CMNCMD.BuildingSort.BUILD_SAVING_VESSEL)
            {
                destroy_btn.SetActive(false);
            }
            else
            {
                destroy_btn.SetActive(true);
            }
        }
        title_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB (index),unit.Level);
		// Registering again on every call, including the one from BuildFinish, keeps this window
		// as the owner of the shared static callbacks.
		BuildingManager.BuildFinishCallBack = BuildFinish;
		BuildingInfoPanel.UpgradeCallBack = UpgradeBuilding;
		BuildingInfoPanel.InstantUpgradeCallBack=InstantUpgradeBuilding;
		BuildingInfoPanel.CancelsUpgradeCallBack=CancelUpgrade;
		BuildingInfoPanel.SpeedUpCallBack=SpeedUp;
		now_unit=unit;
		RefreshTopRes();
		building_info_panel.InitialBuildingData(unit);

	}
	private void UpgradeBuilding()
	{
		BuildingManager.instance.ReqBuild (now_unit.ExcelID, now_unit.AutoID);
		DismissPanel();		
	}
	/// <summary>
	/// The window stays open after an instant upgrade so BuildFinish can refresh it.
	/// </summary>
	private void InstantUpgradeBuilding()
	{
		BuildingManager.instance.ReqInstantBuild(now_unit.ExcelID, now_unit.AutoID);
	}
	/// <summary>
	/// Only a matching AutoID marks the stored unit completed, advances its level and re-runs
	/// InitialData.
	/// </summary>
	public void BuildFinish(uint AutoID)
	{
		if(now_unit.AutoID == AutoID)
		{
			now_unit.BuildState=(uint)CMNCMD.BuildState.BUILD_COMPLETED;
            now_unit.Level++;
			InitialData(now_unit);
		}
	}
	private void CancelUpgrade()
	{
		string tips = U3dCmn.GetWarnErrTipFromMB (136);
		PopConfirmWin.instance.ShowPopWin (tips, SureCancelUpgrade);
	}
	private void SureCancelUpgrade(GameObject obj)
	{
		BuildingManager.instance.CancelBuild(now_unit.EventID);
		DismissPanel();
	}
	private void SpeedUp()
	{
		GameObject win = AccelerateWin.OpenWindow();
		if(win != null)
		{
			win.GetComponent<AccelerateWin>().InitialData((uint)now_unit.BuildEndTime,(uint)now_unit.BuildTotalTime,now_unit.EventID,(uint)CMNCMD.TIME_EVENT.te_type_building);
		}
	}
    /// <summary>
    /// Destruction goes through a confirmation popup; only SureDestroyBuilding sends the request,
    /// by AutoID, and closes the window.
    /// </summary>
    private void DestroyBuilding()
    {
        string tips = U3dCmn.GetWarnErrTipFromMB(157);
        PopConfirmWin.instance.ShowPopWin(tips, SureDestroyBuilding);
    }
    private void SureDestroyBuilding(GameObject obj)
    {
        BuildingManager.instance.DestroyBuilding(now_unit.AutoID);
        DismissPanel();
    }
	private void RefreshTopRes()
	{
		diamond_label.text = CommonData.player_online_info.Diamond.ToString();
	}
    /// <summary>
    /// Passes AutoID, current level and building type to a new ChangeResBuildingWin; this window
    /// stays open.
    /// </summary>
    private void ChangeResBuilding()
    {
        GameObject obj = ChangeResBuildingWin.OpenWindow();
        obj.GetComponent<ChangeResBuildingWin>().InitialData(now_unit.AutoID, now_unit.Level, (int)now_unit.ExcelID);
    }
    public void OpenRechargeWin()
    {
        RechargeWinApple.OpenWindow();
    }
}
