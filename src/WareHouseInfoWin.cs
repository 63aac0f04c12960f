/*
 * Shows a warehouse building's info window with upgrade, instant upgrade, cancel and speed-up
 * actions. InitialData puts this window's methods into static callback slots on BuildingManager
 * and BuildingInfoPanel, fills the title and diamond labels, and passes the building to the panel.
 * DismissPanel clears the same slots and returns the depth before destroying the window, so no
 * slot is left pointing at it. Because the slots are static, the window that last ran InitialData
 * owns them.
 */
using UnityEngine;

public class WareHouseInfoWin : MonoBehaviour {
	public UILabel title_label;
	public UILabel diamond_label;
	public BuildingInfoPanel building_info_panel;

	/// <summary>
	/// The building shown; BuildFinish updates it and then draws the window again from it.
	/// </summary>
	private BuildingManager.BuildingStateInfo now_unit;

	

	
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

		
	}
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	public static GameObject OpenWindow()
	{
		GameObject obj = U3dCmn.GetObjFromPrefab("Building/WareHouseInfoWin");
		
		if (obj != null)
		{
			obj.transform.localPosition = new Vector3(0f, 0f,CommonData.GetDepth());
		}
		return obj;
	}

	void DismissPanel()
	{
		BuildingManager.BuildFinishCallBack = null;
		BuildingInfoPanel.UpgradeCallBack = null;
		BuildingInfoPanel.InstantUpgradeCallBack = null;
		BuildingInfoPanel.CancelsUpgradeCallBack = null;
		BuildingInfoPanel.SpeedUpCallBack = null;
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}

	public void InitialData(BuildingManager.BuildingStateInfo unit)
	{
		BuildingManager.BuildFinishCallBack = BuildFinish;
		BuildingInfoPanel.UpgradeCallBack = UpgradeBuilding;
		BuildingInfoPanel.InstantUpgradeCallBack = InstantUpgradeBuilding;
		BuildingInfoPanel.CancelsUpgradeCallBack = CancelUpgrade;
		BuildingInfoPanel.SpeedUpCallBack = SpeedUp;

		now_unit = unit;
		title_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(63),unit.Level);
		RefreshTopRes();
		building_info_panel.InitialBuildingData(unit);
	}

	void UpgradeBuilding()
	{
		// The upgrade request is sent first, and the window then closes, which clears every
		// callback slot.
		BuildingManager.instance.ReqBuild(now_unit.ExcelID,now_unit.AutoID);
		DismissPanel();
	}

	void InstantUpgradeBuilding()
	{
		// The window stays open; if BuildFinish later arrives with this building's AutoID, the
		// window redraws itself.
		BuildingManager.instance.ReqInstantBuild(now_unit.ExcelID, now_unit.AutoID);
	}

	public void BuildFinish(uint AutoID)
	{
		// Only the building shown here reacts. It is marked completed and its level goes up by
		// one. InitialData then runs again, registering the callbacks again and refreshing the
		// title, diamonds and panel.
		if (now_unit.AutoID == AutoID)
		{
			now_unit.BuildState = (uint)CMNCMD.BuildState.BUILD_COMPLETED;
			now_unit.Level++;
			InitialData(now_unit);
		}
	}

	void CancelUpgrade()
	{
		string use_str = U3dCmn.GetWarnErrTipFromMB(136);
		// Cancelling needs confirmation: SureCancelUpgrade runs only through the confirm window,
		// cancels by EventID and closes this window.
		PopConfirmWin.instance.ShowPopWin(use_str, SureCancelUpgrade);
	}

	void SureCancelUpgrade(GameObject obj)
	{
		BuildingManager.instance.CancelBuild(now_unit.EventID);
		DismissPanel();
	}
	
	void SpeedUp()
	{
		GameObject obj = AccelerateWin.OpenWindow();
		if (obj != null)
		{
			// Passes the build end time, total time, event id and the building time-event type so
			// the speed-up window can act on this build.
			obj.GetComponent<AccelerateWin>().InitialData((uint)now_unit.BuildEndTime, (uint)now_unit.BuildTotalTime, now_unit.EventID, (uint)CMNCMD.TIME_EVENT.te_type_building);
		}
	}

	void RefreshTopRes()
	{
		diamond_label.text = CommonData.player_online_info.Diamond.ToString();
	}

	public void OpenRechargeWin()
	{
		RechargeWinApple.OpenWindow();
	}
}
