/*
 * Two Unity components drive the buildings on the city map: CityBuilding for fixed buildings and
 * ResBuilding for resource plots. Each keeps a building's ids, level and build_state from server
 * data, and shows a level label and a progress slider. A "Countdown" coroutine moves the slider
 * once per second toward a stored end time. CityBuilding opens a window chosen by excel_id and
 * copies its level into static BuildingManager fields. ResBuilding switches between an empty tile
 * and a built plot and looks up production and capacity. Finish and cancel handlers first set
 * build_state to 0.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;


public class CityBuilding : MonoBehaviour {

	/// <summary>
	/// Values 1 and 2 survive InitialData, so a running build keeps its slider; BuildBeginCountdown
	/// sets 2, and other values are reset to 0 there.
	/// </summary>
	public UInt32 build_state;
	public UISlider time_slider;
	public UISprite level_bg;
	public UISprite building_bg;
	public UILabel level_Label;

	public UInt32 excel_id;
	public UInt64 event_id;
	public UInt32 now_level;
	public bool is_building;
	public UInt32 auto_id;
	public GameObject produce_obj;



	/// <summary>
	/// Absolute end time on the DataConvert.DateTimeToInt scale; build_total_time is the full
	/// duration that Countdown divides by.
	/// </summary>
	public int build_end_time;
    public int build_total_time;

	


	void Start () 
	{
		is_building = false;

		if(time_slider != null) 
		{
			time_slider.gameObject.SetActive (false);	
		}
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	/// <summary>
	/// Applies a server building record; a build_state other than 1 or 2 is reset to 0 and hides
	/// the slider. The label is set before RefreshBarrack2 and RefreshMechPlant because either may
	/// blank it again.
	/// </summary>
	public void InitialData(STCCMD.BuildingUnit build_unit)
	{
		if(build_state != 1 && build_state != 2 )
		{
			build_state = 0;
			time_slider.gameObject.SetActive(false);
		}
		excel_id = build_unit.nExcelID2;
		now_level = build_unit.nLevel3;
		auto_id = build_unit.nAutoID1;

		level_Label.text =  now_level.ToString();

		RefreshBuildingLevel ();
		RefreshBarrack2 ();
		RefreshMechPlant ();
	}





	/// <summary>
	/// For auto_id 5 at level 0, hides the level badge and dims the sprite to alpha 0.6, whatever
	/// BarrackNum is; once its level is above 0, the badge returns and alpha goes back to 1.
	/// </summary>
	public void RefreshBarrack2()
	{
		if(auto_id == 5) 
		{
			if(now_level == 0) 
			{
				level_Label.text = string.Empty;
				level_bg.gameObject.SetActive(false);

				CastleInfo castle_info = U3dCmn.GetCastleInfo (BuildingManager.CastleLevel);
				print (castle_info.BarrackNum+"  "+ BuildingManager.CastleLevel);
				if(castle_info.BarrackNum > 1) 
				{
					building_bg.alpha = 0.6f;
				}
				else 
				{
					building_bg.alpha = 0.6f;
				}
			}
			else 
			{
				level_bg.gameObject.SetActive(true);
				building_bg.alpha = 1.0f;
			}
		}
	}

	/// <summary>
	/// For excel_id 9, server control entry 8 decides: a Value of 0 hides the badge and clears the
	/// label, and any other value leaves the label that InitialData set.
	/// </summary>
	public void RefreshMechPlant()
	{
		if(excel_id == 9) 
		{
			ServerControl letter_info = U3dCmn.GetServerControl(8);
			
			uint value = letter_info.Value;
			
			if(value == 0) 
			{
				level_bg.gameObject.SetActive(false);
				level_Label.text = string.Empty;
			}

		}
	}

	/// <summary>
	/// Maps excel_id to its window opener; ids with no case, such as 5, open nothing.
	/// </summary>
	void OpenBuildingInfoWin()
	{
		switch(excel_id) 
		{
		case 1:
			OpenCastleInfoWin();
			break;
		case 4:
			OpenBarrackInfoWin();
			break;
		case 2:
			OpenUniversityWin();
			break;
		case 3:
			OpenWareHouseInfoWin();
			break;
		case 8:
			OpenCityWallWin();
			break;
		case 6:
			OpenWorkShopWin();
			break;
		case 7:
			OpenMarketWin();
			break;
		case 9:
			OpenMechPlantWin();
			break;
			
		default:
			break;
		}
	}

	/// <summary>
	/// Snapshot passed to every window. Because the local struct is built field by field, a field
	/// added to BuildingStateInfo must also be assigned here or the return will not compile.
	/// </summary>
	public BuildingManager.BuildingStateInfo GetBuildingStateInfo()
	{
		BuildingManager.BuildingStateInfo build_state_info;
		build_state_info.ExcelID = excel_id;
		build_state_info.AutoID = auto_id;
		build_state_info.Level = now_level;
		build_state_info.BuildState = build_state;
		build_state_info.BuildEndTime = build_end_time;
		build_state_info.BuildTotalTime = build_total_time;
		build_state_info.EventID = event_id;

		return build_state_info;
	}

	/// <summary>
	/// Each opener uses the same pattern: open the window, hand it the snapshot, then push
	/// now_level into BuildingManager.
	/// </summary>
	private void OpenCastleInfoWin()
	{
		GameObject obj = CastleInfoWin.OpenWindow();
		CastleInfoWin win = obj.GetComponent<CastleInfoWin>();
		
		win.InitialData (GetBuildingStateInfo ());
		RefreshBuildingLevel();
	}

	/// <summary>
	/// An unbuilt auto_id 5 checks the castle level first. Below the requirement, tip 462 is
	/// formatted with the required level and shown. Otherwise the build window opens only when
	/// build_state is not 1 or 2, so clicks during construction do nothing. Every other barrack
	/// opens BarrackWin.
	/// </summary>
	public void OpenBarrackInfoWin()
	{

		if(auto_id == 5 && now_level == 0) 
		{
			uint barrack2_castle_req_level = U3dCmn.GetCastleLevelForBarrack2(2);
			if(BuildingManager.CastleLevel < barrack2_castle_req_level) 
			{
				string tip_str_com = U3dCmn.GetWarnErrTipFromMB(462);
				tip_str_com = string.Format(tip_str_com, barrack2_castle_req_level);
				U3dCmn.ShowWarnWindow(tip_str_com);
			}
			else 
			{
				if(build_state != 1 && build_state != 2 ) 
				{
					GameObject obj = BuildBarrackWin.OpenWindow();
					BuildBarrackWin win = obj.GetComponent<BuildBarrackWin>();
					win.InitialData(GetBuildingStateInfo());
				}
				
			}
		}
		else 
		{
			GameObject obj = BarrackWin.OpenWindow();
			BarrackWin win = obj.GetComponent<BarrackWin>();
			
			win.InitialData (GetBuildingStateInfo ());
			RefreshBuildingLevel();
		}
		
	}



	private void OpenWareHouseInfoWin()
	{
		GameObject obj = WareHouseInfoWin.OpenWindow();
		WareHouseInfoWin win = obj.GetComponent<WareHouseInfoWin>();
		
		win.InitialData (GetBuildingStateInfo ());
		RefreshBuildingLevel();
	}

	public void OpenUniversityWin()
	{
		GameObject obj = UniversityWin.OpenWindow();
		UniversityWin win = obj.GetComponent<UniversityWin>();
		
		win.InitialData (GetBuildingStateInfo ());
		RefreshBuildingLevel();
	}
	
	void OpenCityWallWin()
	{
		GameObject obj = CityWallWin.OpenWindow();
		obj.GetComponent<CityWallWin>().InitialData (GetBuildingStateInfo ());
		RefreshBuildingLevel();
	}

	public void OpenWorkShopWin()
	{
		GameObject obj = WorkshopWin.OpenWindow();
		WorkshopWin win = obj.GetComponent<WorkshopWin>();
		
		win.InitialData (GetBuildingStateInfo ());
		RefreshBuildingLevel();
	}

	public void OpenMarketWin()
	{
		GameObject obj = MarketWin.OpenWindow();
		MarketWin win = obj.GetComponent<MarketWin>();
		
		win.InitialData (GetBuildingStateInfo ());
		RefreshBuildingLevel();
	}

	/// <summary>
	/// Server control entry 8 gates the window; a Value of 0 shows tip 470 instead.
	/// </summary>
	public void OpenMechPlantWin()
	{
		ServerControl letter_info = U3dCmn.GetServerControl(8);
		
		uint value = letter_info.Value;
		
		if(value != 0) 
		{
			GameObject obj = MechPlantWin.OpenWindow();
			MechPlantWin win = obj.GetComponent<MechPlantWin>();
			
			win.InitialData (GetBuildingStateInfo ());
			RefreshBuildingLevel();
		}
		else 
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(470));
		}

	}


	/// <summary>
	/// Resumes a timer from server data. For example, with LeftTime 30 and a current value of 1000,
	/// build_end_time becomes 1030.
	/// </summary>
	public void InitialTimeTe(BuildingManager.TimeTeUnit timeunit)
	{
		excel_id = timeunit.ExcelID;
		event_id = timeunit.EventID;
		build_state = timeunit.BuildState;
		
		time_slider.gameObject.SetActive (true);	
		build_end_time = (int)(DataConvert.DateTimeToInt (DateTime.Now) + timeunit.LeftTime);
		build_total_time = (int)timeunit.TotalTime;
		
		// Started by name so this StopCoroutine("Countdown") can stop it later; this keeps only
		// one countdown running per building.
		StopCoroutine ("Countdown");
		StartCoroutine ("Countdown", build_end_time);
	}

	/// <summary>
	/// The whole use time becomes the total, so the slider starts near 0.
	/// </summary>
	public void BuildBeginCountdown(GAMECMD.STC_GAMECMD_BUILD_BUILDING_T msg)
	{
		build_state = 2;

		event_id = msg.nEventID2;
		int left_time = (int)msg.nUseTime3;
		build_total_time = left_time;

		build_end_time = DataConvert.DateTimeToInt (DateTime.Now) + left_time;
		
		time_slider.gameObject.SetActive (true);
		StopCoroutine ("Countdown");
		StartCoroutine ("Countdown", build_end_time);
	}

	/// <summary>
	/// Prefix ++ passes the raised level into InitialData, which, with build_state already 0, hides
	/// the slider and refreshes the label, badge and BuildingManager level.
	/// </summary>
	public void BuildFinish()
	{
		build_state = 0;
		
		STCCMD.BuildingUnit build_unit_data;
		build_unit_data.nAutoID1 = auto_id;
		build_unit_data.nExcelID2 = excel_id;
		build_unit_data.nLevel3 = ++now_level;
		
		InitialData (build_unit_data);
		RefreshBuildingLevel();

		// Lets the newbie quest system re-check its current quest after the level change.
		NewbieQuestManager.Instance.WhetherCompleteNowQuest();
	}
	


	/// <summary>
	/// Updates the label directly instead of going through InitialData, so RefreshBarrack2 and
	/// RefreshMechPlant are not re-run.
	/// </summary>
	public void UpgradeFinish()
	{
		build_state = 0;
		
		StopCoroutine ("Countdown");
		level_Label.text = (++now_level).ToString ();
		time_slider.gameObject.SetActive (false);
		RefreshBuildingLevel ();

		NewbieQuestManager.Instance.WhetherCompleteNowQuest();
	}


	/// <summary>
	/// The level stays unchanged; only the timer state and slider are cleared.
	/// </summary>
	public void CancelBuildRst(UInt32 excel_id)
	{
		build_state = 0;


		time_slider.gameObject.SetActive (false);
		RefreshBuildingLevel ();
		StopCoroutine ("Countdown");
	}


	/// <summary>
	/// Each second, progress = 1 - remaining/total. With total 60 and 45 seconds left, the slider
	/// is 0.25. A total of 0 gives 1. The loop exits after the pass that sees 0 remaining and sets
	/// 1. If no time is left at the start, the slider is not touched. The coroutine never hides the
	/// slider itself.
	/// </summary>
	IEnumerator Countdown(int EndTimeSec)
	{
		int sec = EndTimeSec - DataConvert.DateTimeToInt (DateTime.Now);
		
		if(sec < 0) 
		{
			sec = 0;
		}
		while (sec != 0) 
		{
			sec = EndTimeSec - DataConvert.DateTimeToInt(DateTime.Now);
			
			if(sec < 0) 
			{
				sec = 0;
			}
			
			float progress = 1f;
			if(build_total_time != 0) 
			{
				progress = 1 - (float)sec/(float)build_total_time;
			}
			
			time_slider.sliderValue = progress;

			yield return new WaitForSeconds(1);
		}
	}


	/// <summary>
	/// Publishes this building's level to the static BuildingManager field chosen by excel_id; the
	/// castle case also calls CheckLevelForMat.
	/// </summary>
	private void RefreshBuildingLevel()
	{

		switch(excel_id) 
		{
		case 1:
			BuildingManager.CastleLevel = now_level;
			CheckLevelForMat(now_level);
			break;
		case 4:
			BuildingManager.BarrackLevel = now_level;
			break;
		case 2:
			BuildingManager.UniversityLevel = now_level;
			break;
		case 3:
			BuildingManager.WareHouseLevel = now_level;
			break;
		case 8:
			BuildingManager.CityWallLevel = now_level;
			break;
		case 6:
			BuildingManager.WorkShopLevel = now_level;
			break;
		case 7:
			BuildingManager.MarketLevel = now_level;
			break;
		case 9:
			BuildingManager.MechPlantLevel = now_level;
			break;
			
		default:
			break;
		}


	}
	


	/// <summary>
	/// Fills the "Icon" child of produce_obj with the soldier icon for the id and level, then shows
	/// it; show false only hides produce_obj.
	/// </summary>
	public void ShowTrainSoldierIcon(UInt32 excel_id, UInt32 level, bool show) 
	{
		if(show) 
		{

			UISprite icon = U3dCmn.GetChildObjByName(produce_obj, "Icon").GetComponent<UISprite>();
			icon.spriteName = U3dCmn.GetIconFromSoldierID((int)excel_id, (int)level);
			
			produce_obj.SetActive(show);
		}
		else 
		{
			produce_obj.SetActive(false);
		}





	}

	/// <summary>
	/// Uses the same soldier-icon lookup as ShowTrainSoldierIcon for the id and level.
	/// </summary>
	public void ShowProduceMechIcon(UInt32 excel_id, UInt32 level, bool show) 
	{
		if(show) 
		{
			
			UISprite icon = U3dCmn.GetChildObjByName(produce_obj, "Icon").GetComponent<UISprite>();
			icon.spriteName = U3dCmn.GetIconFromSoldierID((int)excel_id, (int)level);
			
			produce_obj.SetActive(show);
		}
		else 
		{
			produce_obj.SetActive(false);
		}
		




	}



	/// <summary>
	/// The icon name comes from the tech description for tech_id.
	/// </summary>
	public void ShowRearchingIcon(UInt32 tech_id, bool show)
	{
		if(show) 
		{

			UISprite icon = U3dCmn.GetChildObjByName(produce_obj, "Icon").GetComponent<UISprite>();
			icon.spriteName = U3dCmn.GetTechDescFromMb(tech_id).IconName;
			
			produce_obj.SetActive(show);
		}
		else 
		{
			produce_obj.SetActive(false);
		}





	}



	public void ShowMakeItemIcon(UInt32 excel_id, bool show) 
	{
		if(show) 
		{

			UISprite icon = U3dCmn.GetChildObjByName(produce_obj, "Icon").GetComponent<UISprite>();
			icon.spriteName = U3dCmn.GetItemInfo(excel_id).IconName;
			
			produce_obj.SetActive(show);
		}
		else 
		{
			produce_obj.SetActive(false);
		}





	}



	/// <summary>
	/// Unlike the methods above, this one has no hide flag and always shows produce_obj.
	/// </summary>
	public void ShowMakeEquipIcon(UInt32 excel_id)
	{
		UISprite icon = U3dCmn.GetChildObjByName(produce_obj, "Icon").GetComponent<UISprite>();
		icon.spriteName = U3dCmn.GetEquipDesc(excel_id).IconName;
		
		produce_obj.SetActive(true);







	}

	public void ShowMakeGemIcon()
	{
		UISprite icon = U3dCmn.GetChildObjByName(produce_obj, "Icon").GetComponent<UISprite>();
		icon.spriteName = U3dCmn.GetDiamondIconName();
		
		produce_obj.SetActive(true);
		
		
		
	}





	public void CheckLevelForMat(UInt32 new_level)
	{
	}
}


















/// <summary>
/// build_state 3 marks an empty tile, the only state in which InitialTile acts.
/// </summary>
public class ResBuilding : MonoBehaviour 
{

	public UInt32 build_state;
	public UInt32 auto_id;
	public UInt32 excel_id;
	public UInt64 event_id;

	public UISlider time_slider;
	public UILabel level_label;
	public UISprite tile_bg;
	public UInt32 now_level;
	public GameObject level_bg;
	public int build_end_time;
    public int build_total_time;
    
    public UInt32 production;
    public UInt32 capacity;
	
	void Awake () 
	{

	}


	/// <summary>
	/// Blanks the plot; level_bg is optional and null-checked, while tile_bg and time_slider must
	/// be assigned.
	/// </summary>
	public void InitialData()
	{
		tile_bg.gameObject.SetActive (false);
		level_label.text = string.Empty;
		if(level_bg != null) 
		{
			level_bg.SetActive (false);
		}
		time_slider.gameObject.SetActive (false);

	}

	void Update () 
	{
	
	}
	
	/// <summary>
	/// Callers must set build_state to 3 first, as CancelBuildRst and DestroyBuildingRst do. Type
	/// 200 gets "tile_mint", and every other type gets "tile_active". Level, production and
	/// capacity go to 0, and excel_id keeps the type so that OpenBuildWin can pass it on.
	/// </summary>
	public void InitialTile(UInt32 building_type)
	{
		if(build_state == 3) 
		{
			string tile_icon = string.Empty;
			
			if(building_type == 200) 
			{
				tile_icon = "tile_mint";
			}
			else 
			{
				tile_icon = "tile_active";
			}
			now_level = 0;
			production = 0;
			capacity = 0;
			excel_id = building_type;
			
			time_slider.gameObject.SetActive (false);
			tile_bg.gameObject.SetActive(true);
			tile_bg.spriteName = tile_icon;
			
			level_label.text = string.Empty;
			if(level_bg != null) 
			{
				level_bg.SetActive(false);
			}
			
			// Assigning onClick replaces whatever handler the plot had before, here the info
			// window.
			UIEventListener.Get(this.gameObject).onClick =  OpenBuildWin;
			
		}
	}


	/// <summary>
	/// Same state rule as CityBuilding.InitialData. RefreshProductionCap runs last because its key
	/// needs the new excel_id and now_level.
	/// </summary>
	public void InitialBuilding(STCCMD.BuildingUnit build_unit)
	{
		if(build_state != 1 && build_state != 2 )
		{
			build_state = 0;
			time_slider.gameObject.SetActive(false);
		}
		
		now_level = build_unit.nLevel3;
		auto_id = build_unit.nAutoID1;
		excel_id = build_unit.nExcelID2;

		tile_bg.gameObject.SetActive (true);
		tile_bg.spriteName = U3dCmn.GetBuildingIcon ((int)build_unit.nExcelID2);
		level_label.text = build_unit.nLevel3.ToString ();
		if(level_bg != null) 
		{
			level_bg.SetActive(true);
		}

		UIEventListener.Get(this.gameObject).onClick =  OpenResBuildingInfoWin;

		RefreshProductionCap ();
	}


	void OpenBuildWin(GameObject obj)
	{
		BuildWin.BuildUnit build_unit = new BuildWin.BuildUnit ();
		
		// The plot's type goes to the build window as its sort, together with the plot's auto_id.
		build_unit.sort = (int)excel_id;
		build_unit.autoid = auto_id;
		
		GameObject pane = BuildWin.OpenWindow ();
		BuildWin win = pane.GetComponent<BuildWin> ();
		win.InitialData (build_unit);
	}

	public BuildingManager.BuildingStateInfo GetBuildingStateInfo()
	{
		BuildingManager.BuildingStateInfo build_state_info;
		build_state_info.ExcelID = excel_id;
		build_state_info.AutoID = auto_id;
		build_state_info.Level = now_level;
		build_state_info.BuildState = build_state;
		build_state_info.BuildEndTime = build_end_time;
		build_state_info.BuildTotalTime = build_total_time;
		build_state_info.EventID = event_id;
		
		return build_state_info;
	}


	void OpenResBuildingInfoWin(GameObject obj)
	{
		GameObject pane = ResBuildingInfoWin.OpenWindow ();
		ResBuildingInfoWin win = pane.GetComponent<ResBuildingInfoWin> ();
		win.InitialData (GetBuildingStateInfo ());
	}


	/// <summary>
	/// The state comes from msg.nType7 rather than a fixed value. The building icon appears at
	/// once, and clicks open the info window from now on.
	/// </summary>
	public void BuildBeginCountdown(GAMECMD.STC_GAMECMD_BUILD_BUILDING_T msg)
	{
		excel_id = msg.nExcelID4;
		event_id = msg.nEventID2;
		
		tile_bg.gameObject.SetActive (true);
		tile_bg.spriteName = U3dCmn.GetBuildingIcon ((int)msg.nExcelID4);
		
		build_state = msg.nType7;
		time_slider.gameObject.SetActive (true);

		build_end_time = (int)(DataConvert.DateTimeToInt (DateTime.Now) + msg.nUseTime3);
		build_total_time = (int)msg.nUseTime3;
		StopCoroutine ("Countdown");
		StartCoroutine ("Countdown", build_end_time);

		UIEventListener.Get(this.gameObject).onClick =  OpenResBuildingInfoWin;
	}

	public void InitialTimeTe(BuildingManager.TimeTeUnit timeunit)
	{
		excel_id = timeunit.ExcelID;
		event_id = timeunit.EventID;
		
		tile_bg.gameObject.SetActive (true);
		tile_bg.spriteName = U3dCmn.GetBuildingIcon ((int)timeunit.ExcelID);
		
		build_state = timeunit.BuildState;
		
		time_slider.gameObject.SetActive (true);	
		build_end_time = (int)(DataConvert.DateTimeToInt (DateTime.Now) + timeunit.LeftTime);
		build_total_time = (int)timeunit.TotalTime;

		StopCoroutine ("Countdown");
		StartCoroutine ("Countdown", build_end_time);

		UIEventListener.Get(this.gameObject).onClick =  OpenResBuildingInfoWin;
	}
	

	

	/// <summary>
	/// The resource type comes from the argument. InitialBuilding then redraws the plot at the
	/// raised level and recomputes production.
	/// </summary>
	public void BuildFinish(UInt32 ExcelID)
	{
		build_state = 0;
		
		STCCMD.BuildingUnit build_unit_data;
		build_unit_data.nAutoID1 = auto_id;
		build_unit_data.nExcelID2 = ExcelID;
		build_unit_data.nLevel3 = ++now_level;
		
		InitialBuilding (build_unit_data);

		NewbieQuestManager.Instance.WhetherCompleteNowQuest();
	}
	


	
	
	/// <summary>
	/// Cancelling a build at level 0 turns the plot back into an empty tile of the given type. A
	/// plot at a higher level keeps state 0 and its current icon and label.
	/// </summary>
	public void CancelBuildRst(UInt32 excel_id)
	{
		build_state = 0;
		
		time_slider.gameObject.SetActive (false);
		if (now_level == 0) 
		{
			build_state = 3;
			InitialTile (excel_id);
		}
		StopCoroutine ("Countdown");
	}

	public void DestroyBuildingRst(UInt32 excel_id)
	{
		// Must be set before InitialTile, which does nothing unless build_state is 3.
		build_state = 3;
		time_slider.gameObject.SetActive (false);
		InitialTile (excel_id);
	}
	
	
	/// <summary>
	/// Same per-second slider logic as CityBuilding.Countdown.
	/// </summary>
	IEnumerator Countdown(int EndTimeSec)
	{
		int sec = EndTimeSec - DataConvert.DateTimeToInt (DateTime.Now);
		
		if(sec < 0) 
		{
			sec = 0;
		}
		while (sec != 0) 
		{
			sec = EndTimeSec - DataConvert.DateTimeToInt(DateTime.Now);
			
			if(sec < 0) 
			{
				sec = 0;
			}
			
			float progress = 1f;
			if(build_total_time != 0) 
			{
				progress = 1 - (float)sec/(float)build_total_time;
			}
			
			time_slider.sliderValue = progress;

			yield return new WaitForSeconds(1);
		}
	}




	

	/// <summary>
	/// The key joins type and level, so excel_id 201 at level 3 looks up "201_3". Production is
	/// multiplied by 60, so a table value of 5 gives 300. A missing key leaves the previous values
	/// in place.
	/// </summary>
	public void RefreshProductionCap()
	{
		string key = excel_id + "_" + now_level;
		if(CommonMB.CityResInfo_Map.Contains(key)) 
		{
			CityResInfo city_res_info = (CityResInfo)CommonMB.CityResInfo_Map[key];
			production = city_res_info.Production * 60;
			capacity = city_res_info.Capacity;
		}
	}



	/// <summary>
	/// Changes only the type; now_level stays, and the production lookup uses the new type with it.
	/// </summary>
	public void ChangeResType(UInt32 res_type) 
	{
		excel_id = res_type;
		
		tile_bg.gameObject.SetActive (true);
		tile_bg.spriteName = U3dCmn.GetBuildingIcon ((int)excel_id);
		RefreshProductionCap ();
	}

	
}
