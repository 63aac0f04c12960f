/*
 * Shows the construction window for a barrack. OpenWindow creates the prefab at the next UI depth.
 * InitialData stores the building, shows the diamond count and points the shared
 * BuildingInfoPanel's upgrade and instant-upgrade callbacks at this window. Either button sends
 * its request through BuildingManager and then closes the window with DismissPanel.
 */
using UnityEngine;

public class BuildBarrackWin : MonoBehaviour
{
	public UILabel diamond_label;
	
	public	BuildingInfoPanel building_info_panel;
	
	private BuildingManager.BuildingStateInfo now_unit;
	
	void Awake()
	{
		if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public static GameObject OpenWindow()
	{
		GameObject win_obj;
		
		win_obj = U3dCmn.GetObjFromPrefab("Army/BuildBarrackWin");
		
		if(win_obj != null)
		{
			win_obj.transform.localPosition = new Vector3(0f,0f,CommonData.GetDepth());
		}
		
		return win_obj;
	}
	
	public void InitialData(BuildingManager.BuildingStateInfo unit)
	{
		now_unit = unit;
		
		// The diamond count is read once here and never refreshed while the window is open.
		diamond_label.text = CommonData.player_online_info.Diamond.ToString();
		
		BuildingInfoPanel.UpgradeCallBack = UpgradeBuilding;
		BuildingInfoPanel.InstantUpgradeCallBack = InstantUpgradeBuilding;
		
		building_info_panel.InitialBuildingData(unit);
	}
	
	private void DismissPanel()
	{
		// All static callbacks are cleared so the shared panel can't call back into this destroyed
		// window.
		BuildingManager.BuildFinishCallBack = null;
		
		BuildingInfoPanel.UpgradeCallBack = null;
		BuildingInfoPanel.InstantUpgradeCallBack = null;
		BuildingInfoPanel.CancelsUpgradeCallBack = null;
		BuildingInfoPanel.SpeedUpCallBack = null;
		
		// Returns the depth taken in OpenWindow, using the same z value.
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}
	
	void UpgradeBuilding()
	{
		BuildingManager.instance.ReqBuild(now_unit.ExcelID,now_unit.AutoID);
		
		DismissPanel();
	}
	
	void InstantUpgradeBuilding()
	{
		BuildingManager.instance.ReqInstantBuild(now_unit.ExcelID,now_unit.AutoID);
		
		DismissPanel();
	}
	
	public void OpenRechargeWin()
	{
		RechargeWinApple.OpenWindow();
	}
}
