/*
 * Hosts a BuildingInfoPanel for the castle. InitialData registers this window's handlers on
 * BuildingInfoPanel's static delegates and on BuildingManager.BuildFinishCallBack, sets the title
 * from the level and passes the unit to the panel. DismissPanel clears all of them before
 * destroying the window. Upgrading sends the request and closes, cancelling asks for confirmation
 * first, and speeding up opens AccelerateWin with the unit's times and event ID.
 */
using UnityEngine;

public class CastleInfoWin : MonoBehaviour 
{
	public UILabel title_label;
	public UILabel diamond_label;
	public BuildingInfoPanel building_info_panel;
	private BuildingManager.BuildingStateInfo now_unit;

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
		GameObject res_asset = U3dCmn.GetObjFromPrefab ("Building/CastleInfoWin");
		if(res_asset != null)
		{
			res_asset.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
		}
        NewbieQuestManager.Instance.HidePromptArrow(1);
        NewbieQuestManager.Instance.GuideUprageCastle();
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
        NewbieQuestManager.Instance.HideUIPromptArrow();
	}
	public void InitialData(BuildingManager.BuildingStateInfo unit)
	{
		BuildingManager.BuildFinishCallBack = BuildFinish;
		BuildingInfoPanel.UpgradeCallBack = UpgradeBuilding;
		BuildingInfoPanel.InstantUpgradeCallBack=InstantUpgradeBuilding;
		BuildingInfoPanel.CancelsUpgradeCallBack=CancelUpgrade;
		BuildingInfoPanel.SpeedUpCallBack=SpeedUp;
		now_unit=unit;
		title_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB (61),unit.Level);
		RefreshTopRes();
		building_info_panel.InitialBuildingData(unit);
	}

	private void UpgradeBuilding()
	{
		BuildingManager.instance.ReqBuild (now_unit.ExcelID, now_unit.AutoID);
		DismissPanel();		
	}
	/// <summary>
	/// Unlike the normal upgrade, this keeps the window open, so a BuildFinish for the same AutoID
	/// can refresh it in place.
	/// </summary>
	private void InstantUpgradeBuilding()
	{
        BuildingManager.instance.ReqInstantBuild(now_unit.ExcelID, now_unit.AutoID);
        NewbieQuestManager.Instance.HideUIPromptArrow();
        NewbieQuestManager.Instance.GuildeCloseWindow();
	}
	/// <summary>
	/// Ignores finishes for other buildings. For this one it marks the stored unit completed,
	/// raises its level by one and re-runs InitialData, so the title, requirements and buttons show
	/// the next level.
	/// </summary>
	public void BuildFinish(uint AutoID)
	{
		if(now_unit.AutoID == AutoID)
		{
			now_unit.BuildState = (uint)CMNCMD.BuildState.BUILD_COMPLETED;
			now_unit.Level++;
			InitialData(now_unit);
		}
	}
	private void CancelUpgrade()
	{
		string tips = U3dCmn.GetWarnErrTipFromMB (136);
		PopConfirmWin.instance.ShowPopWin (tips, SureCancelUpgrade);
	}
	/// <summary>
	/// Runs only from the confirmation popup's callback, and cancels by event ID rather than
	/// AutoID.
	/// </summary>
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
	private void RefreshTopRes()
	{
		diamond_label.text = CommonData.player_online_info.Diamond.ToString();
	}
    public void OpenRechargeWin()
    {
        RechargeWinApple.OpenWindow();
    }
}
