/*
 * Runs a barrack window with three tabs: building details, the soldiers that can be trained, and
 * this barrack's training queue. OpenWindow creates the prefab at the next UI depth. A caller then
 * passes the building to InitialData, which only sets a flag so the next Update builds the checked
 * tab through RefreshData. While the details tab is shown, the window puts its handlers into the
 * static callbacks of BuildingManager and BuildingInfoPanel. DismissPanel clears those callbacks,
 * drops the resource subscription, returns the depth and destroys the window.
 */
using UnityEngine;

public class BarrackWin : MonoBehaviour
{
	public UILabel title_label;
	public	UICheckbox		detail_tab;
	public UICheckbox soldier_tab;
	public UICheckbox training_tab;
	public	GameObject		tab_obj;	//tab页面
	
	public GameObject soldier_obj;
	public GameObject soldier_item;
	public UIDraggablePanel soldier_panel;
	public UIGrid soldier_grid;
	
	public GameObject train_soldier_panel;
	
	public	GameObject		training_obj;
	public	GameObject		training_item;
	public	UIGrid			training_grid;
	
	public UILabel diamond_label;
	
	public	GameObject			buidling_obj;
	public	BuildingInfoPanel	building_info_panel;
	
	/// <summary>
	/// The building being shown; BuildFinish updates its level and state in place when a matching
	/// build completes.
	/// </summary>
	public BuildingManager.BuildingStateInfo now_unit;
	/// <summary>
	/// Static copy of the shown building's AutoID, used to pick the running and waiting training
	/// entries that belong to this barrack.
	/// </summary>
	public static uint AutoID = 0;
	
	/// <summary>
	/// Set by InitialData so the rebuild happens on the next Update, then cleared there.
	/// </summary>
	private bool initial_ui = false;
	
	/// <summary>
	/// While true, RefreshData keeps the train-soldier sub-panel as it is, and RefreshTopRes leaves
	/// the diamond label unchanged.
	/// </summary>
	public static bool ShowTrainSoldierUI = false;
	/// <summary>
	/// A one-shot request to switch to the soldier tab; Update handles it on the next frame and
	/// clears it.
	/// </summary>
	public static bool ShowSoldierPanel = false;
	
	private ServerControl now_server_control;
	
	void Awake()
	{
		// Phones and tablets get their own scale; any other device type keeps the prefab scale.
		if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}
		
		soldier_obj.SetActive(false);
		training_obj.SetActive(false);
		buidling_obj.SetActive(false);
		
		now_server_control = U3dCmn.GetServerControl(3);
	}
	
	// Use this for initialization
	void Start ()
	{
		// Keeps the diamond count current when player data refreshes; DismissPanel removes this
		// subscription.
		PlayerInfoManager.instance.RefreshPlayerDataCallBack += RefreshTopRes;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(ShowSoldierPanel)
		{
			soldier_tab.isChecked = true;
			ShowSoldierPanel = false;
		}
		
		if(initial_ui)
		{
			RefreshData();
			initial_ui = false;
		}
	}
	
	public static GameObject OpenWindow()
	{
		GameObject win_obj;
		
		win_obj = U3dCmn.GetObjFromPrefab("Army/BarrackWin");
		
		if(win_obj != null)
		{
			// The z value comes from GetDepth, and DismissPanel hands that same z back through
			// SubDepth.
			win_obj.transform.localPosition = new Vector3(0f,0f,CommonData.GetDepth());
		}
		
		NewbieQuestManager.Instance.HidePromptArrow(4);
		NewbieQuestManager.Instance.GuideTrainSoldierTab();
		
		return win_obj;
	}
	
	private void DismissPanel()
	{
		// Clears the static callbacks so the shared panel and manager no longer call into this
		// window once it is destroyed.
		BuildingManager.BuildFinishCallBack = null;
		
		BuildingInfoPanel.UpgradeCallBack = null;
		BuildingInfoPanel.InstantUpgradeCallBack = null;
		BuildingInfoPanel.CancelsUpgradeCallBack = null;
		BuildingInfoPanel.SpeedUpCallBack = null;
		
		PlayerInfoManager.instance.RefreshPlayerDataCallBack -= RefreshTopRes;
		
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
		
		NewbieQuestManager.Instance.HideUIPromptArrow();
	}
	
	public void InitialData(BuildingManager.BuildingStateInfo unit)
	{
		AutoID = unit.AutoID;
		now_unit = unit;
		initial_ui = true;
	}
	
	private void RefreshData()
	{
		title_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(64), now_unit.Level);
		
		if(detail_tab.isChecked)
		{
			ShowTrainSoldierUI = false;
			
			// Only the details tab wires these handlers, and each refresh with that tab checked
			// assigns them again.
			BuildingManager.BuildFinishCallBack = BuildFinish;
			
			BuildingInfoPanel.UpgradeCallBack = UpgradeBuilding;
			BuildingInfoPanel.InstantUpgradeCallBack = InstantUpgradeBuilding;
			BuildingInfoPanel.CancelsUpgradeCallBack = CancelUpgrade;
			BuildingInfoPanel.SpeedUpCallBack = SpeedUp;
			building_info_panel.InitialBuildingData(now_unit);
		}
		else if(soldier_tab.isChecked)
		{
			// When ShowTrainSoldierUI is true, the sub-panel stays open and only the soldier list
			// below is rebuilt.
			if(!ShowTrainSoldierUI)
			{
				soldier_panel.gameObject.SetActive(true);
				
				train_soldier_panel.SetActive(false);
				train_soldier_panel.GetComponent<UITweener>().Reset();
				
				NewbieQuestManager.Instance.GuideSelectSoldier();
			}
			
			// Old items are removed first so repeated refreshes don't stack duplicates.
			U3dCmn.DeleteChildObj(soldier_grid.gameObject);
			
			for(int i = 0;i < CommonMB.SoldierMB_List.Count;i++)
			{
				SoldierMBInfo soldier_info = CommonMB.SoldierMB_List[i];
				
				// A Value of 0 lists soldiers up to level 4. A positive Value N lists levels up to
				// N, so 6 hides levels 7 and up. A negative Value lists all soldiers.
				if(now_server_control.Value == 0)
				{
					if(soldier_info.Level > 4)
						continue;
				}
				else if(now_server_control.Value > 0)
				{
					if(soldier_info.Level > now_server_control.Value)
						continue;
				}
				
				// Names come from the list index i, so skipped soldiers leave gaps; for example,
				// index 3 gives item03.
				string item_name = string.Format("item{0:D2}",i);
				GameObject soldier_item_obj = NGUITools.AddChild(soldier_grid.gameObject,soldier_item);
				soldier_item_obj.name = item_name;
				
				soldier_item_obj.GetComponent<SoldierClass>().InitialData(soldier_info);
			}
			
			soldier_grid.Reposition();
		}
		else if(training_tab.isChecked)
		{
			ShowTrainSoldierUI = false;
			
			U3dCmn.DeleteChildObj(training_grid.gameObject);
			
			// count runs across both loops, so waiting entries are numbered after running ones:
			// two running and one waiting give item00, item01, item02.
			int count = 0;
			for(int i = 0; i < SoldierManager.instance.TrainList.Count; i++)
			{
				if(SoldierManager.instance.TrainList[i].nAutoID8 == AutoID)
				{
					string item_name = string.Format("item{0:D2}",count);
					GameObject training_item_obj = NGUITools.AddChild(training_grid.gameObject,training_item);
					training_item_obj.name = item_name;

					training_item_obj.GetComponent<TrainingItem>().InitialTrainData(SoldierManager.instance.TrainList[i]);
					
					++count;
				}
			}
			
			for (int i = 0; i < SoldierManager.instance.WaitTrainList.Count; i++) 
			{
				if(SoldierManager.instance.WaitTrainList[i].nAutoID6 == AutoID)
				{
					string item_name = string.Format("item{0:D2}",count);
					GameObject training_item_obj = NGUITools.AddChild(training_grid.gameObject,training_item);
					training_item_obj.name = item_name;

					training_item_obj.GetComponent<TrainingItem>().InitialWaitTrainData(SoldierManager.instance.WaitTrainList[i]);
					
					++count;
				}
			}
			training_grid.Reposition();
		}
		
		// Runs whichever tab is checked, so the diamond label is refreshed on every rebuild.
		RefreshTopRes();
	}
	
	private void RefreshTrainSoldierPanel()
	{
		// The current tab is rebuilt first, then the sub-panel redraws its own UI.
		RefreshData();
		
		train_soldier_panel.GetComponent<TrainSoldierPanel>().RefreshUI();
	}
	
	private void ShowTrainingPanel()
	{
		// The tab bar is shown and the training tab checked before the rebuild, so RefreshData
		// takes the training branch.
		tab_obj.SetActive(true);
		training_tab.isChecked = true;
		RefreshData();
	}
	
	void UpgradeBuilding()
	{
		BuildingManager.instance.ReqBuild(now_unit.ExcelID,now_unit.AutoID);
		
		DismissPanel();
	}
	
	void InstantUpgradeBuilding()
	{
		BuildingManager.instance.ReqInstantBuild(now_unit.ExcelID,now_unit.AutoID);
	}
	
	public void BuildFinish(uint AutoID)
	{
		// Completions for other buildings are ignored; for this one, the state is set to
		// completed, the level goes up by one and the window redraws.
		if(now_unit.AutoID == AutoID)
		{
			now_unit.BuildState = (uint)CMNCMD.BuildState.BUILD_COMPLETED;
			now_unit.Level += 1;

			RefreshData();
		}
	}
	
	void CancelUpgrade()
	{
		string warn_msg = U3dCmn.GetWarnErrTipFromMB(136);
		// Only asks for confirmation; the cancel request goes out from SureCancelUpgrade.
		PopConfirmWin.instance.ShowPopWin(warn_msg,SureCancelUpgrade);
	}
	
	void SureCancelUpgrade(GameObject obj)
	{
		// Cancellation uses the building's EventID rather than its AutoID.
		BuildingManager.instance.CancelBuild(now_unit.EventID);

		DismissPanel();
	}
	
	void SpeedUp()
	{
		// If the accelerate window fails to open, nothing else happens.
		GameObject win_obj = AccelerateWin.OpenWindow();
		
		if(win_obj != null)
		{
			// The times are cast to uint.
			win_obj.GetComponent<AccelerateWin>().InitialData((uint)now_unit.BuildEndTime,(uint)now_unit.BuildTotalTime,now_unit.EventID,(uint)CMNCMD.TIME_EVENT.te_type_building);
		}
	}
	
	private void RefreshTopRes()
	{
		// Skipped while the train-soldier view is active.
		if(!ShowTrainSoldierUI)
		{
			diamond_label.text = CommonData.player_online_info.Diamond.ToString();
		}
	}
	
	public void OpenRechargeWin()
	{
		RechargeWinApple.OpenWindow();
	}
}
