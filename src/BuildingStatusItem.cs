/*
 * Shows one building as a row in a list: InitialData sets the icon, name, level and buttons from a
 * BuildingStateInfo, and stores it in now_building_state for the button handlers and the
 * countdown. A BuildState of 2 is shown as work in progress, with a cancel button, a speed-up
 * button and a slider. Every other state shows an info button and a build button that is greyed
 * out when BuildingManager says the next level cannot be built. While work is in progress,
 * Countdown updates the slider once a second. At zero it marks the state completed, raises Level
 * by one and calls InitialData again to redraw the row.
 */
using UnityEngine;
using System.Collections;

public class BuildingStatusItem : MonoBehaviour {
	public UISprite building_icon;
	public UILabel building_label;
	public UILabel not_build_label;
	public GameObject need_time_obj;
	public UISlider building_time_slider;
	public UILabel building_time_label;

	public UISprite info_btn;
	public UISprite build_btn;
	public UISprite cancel_btn;
	public UISprite acc_btn;
	
	/// <summary>
	/// Set on every InitialData call; the handlers and Countdown all read it, so they always act on
	/// the building last shown.
	/// </summary>
	private BuildingManager.BuildingStateInfo now_building_state;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitialData(BuildingManager.BuildingStateInfo building_state){
		now_building_state = building_state;
		// Loads the table row for the next level (Level + 1), because the build time shown is the
		// time to reach that level.
		BuildingInfo building_info = U3dCmn.GetBuildingInfoFromMb((int)building_state.ExcelID, (int)building_state.Level+1);
		BuildingDesc building_desc = U3dCmn.GetBuildingDescFromMb((int)building_state.ExcelID);

		// building icon
		building_icon.spriteName = U3dCmn.GetBuildingIcon(building_desc.ID);
		
		// building label
		building_label.text = building_desc.Name + " Lv." + building_state.Level; 

		if ( building_state.BuildState == 2 ) {

			building_time_slider.gameObject.SetActive(true);

			// Stopping by name first means a repeated InitialData call restarts the timer instead
			// of running two. StopCoroutine with a string only stops coroutines that were started
			// by name, so both calls must keep the string form.
			StopCoroutine("Countdown");
			StartCoroutine("Countdown", now_building_state.BuildEndTime);
			need_time_obj.SetActive(false);
			not_build_label.text = string.Empty;
			
			info_btn.gameObject.SetActive(false);
			build_btn.gameObject.SetActive(false);
			cancel_btn.gameObject.SetActive(true);
			acc_btn.gameObject.SetActive(true);

		} else {
		
			info_btn.gameObject.SetActive(true);
			build_btn.gameObject.SetActive(true);
			cancel_btn.gameObject.SetActive(false);
			acc_btn.gameObject.SetActive(false);
		
			// can build
			bool can_build = BuildingManager.instance.CheckCanBuild(building_state.ExcelID, building_state.Level);

			building_time_slider.gameObject.SetActive(false);

			if ( can_build ) {
				build_btn.spriteName = "build_btn";
				build_btn.GetComponent<Collider>().enabled = true;
				not_build_label.text = string.Empty;
				need_time_obj.SetActive(true);

				// Base time is divided by one plus the building tech rate and rounded up, e.g.
				// BuildTime 100 with rate 0.3 gives 100 / 1.3 = 76.9, shown as 77 seconds.
				int all_need_time = Mathf.CeilToInt(building_info.BuildTime / (1 + TechnologyManager.instance.GetTechAddRate((uint)CMNCMD.TECHNOLOGY.TECHNOLOGY_BUILDING)));
				need_time_obj.GetComponentInChildren<UILabel>().text = U3dCmn.GetTimeStrFromSec(all_need_time); ;

				build_btn.spriteName = "build_btn";
			} else {
				build_btn.spriteName = "build_btn_black";
				build_btn.GetComponent<Collider>().enabled = false;
				not_build_label.text = U3dCmn.GetWarnErrTipFromMB(135);
				need_time_obj.SetActive(false);
			}
		}
	}

	// upradeBuilding
	public void UpradeBuilding () {
		// 兵营的开放条件
		if ( now_building_state.AutoID == (uint)BuildingDefine.BARRACK_2 && now_building_state.Level == 0 ) {
			// This check applies only when the building is first built (Level 0), not to later
			// upgrades.
			uint  opencondition = U3dCmn.GetCastleLevelForBarrack2(2);
			if ( BuildingManager.CastleLevel < opencondition ) {
				U3dCmn.ShowPromptWindow(false, string.Format(U3dCmn.GetWarnErrTipFromMB(462), opencondition));
				return;
			}
		}

		// 向服务器发送升级，或新建申请
		BuildingManager.instance.ReqBuild(now_building_state.ExcelID, now_building_state.AutoID);
	}

	// Cancel Upgrade
	void CancelUpgrade ( GameObject obj ) {
		string message = U3dCmn.GetWarnErrTipFromMB(136);
		// The cancel request is sent only if the player confirms, through SureCancelUpgrade.
		PopConfirmWin.instance.ShowPopWin(message, SureCancelUpgrade);
	}

	public void SureCancelUpgrade ( GameObject obj ) {
		// The event ID comes from the state stored by InitialData.
		BuildingManager.instance.CancelBuild(now_building_state.EventID);
	}

	// Acc Upgrade
	public void SpeedUpUpgrade () {
		GameObject window = AccelerateWin.OpenWindow();
		// OpenWindow can return null, and then nothing is set up.
		if ( window != null ) {
			window.GetComponent<AccelerateWin> ().
			InitialData((uint)now_building_state.BuildEndTime, (uint)now_building_state.BuildTotalTime, now_building_state.EventID, (uint)CMNCMD.TIME_EVENT.te_type_building);
		}
	}

	IEnumerator Countdown ( int EndTimeSec ) {
		// Computed before the loop, so an end time that is already past skips straight to the
		// completion steps below.
		int sec = EndTimeSec - DataConvert.DateTimeToInt(System.DateTime.Now);
		
		while ( sec > 0 ) {
			sec = EndTimeSec - DataConvert.DateTimeToInt(System.DateTime.Now);
			
			building_time_label.text = U3dCmn.GetFullTimeStrFromSec(sec);

			float progress = 1;			// 初始为full
			if (now_building_state.BuildTotalTime != 0) {
				// Example: BuildTotalTime 600 with 150 seconds left gives 1 - 150/600 = 0.75. A
				// total of 0 leaves the slider full and avoids a divide by zero.
				progress = 1 - (float)sec / (float)now_building_state.BuildTotalTime;
			}
			building_time_slider.sliderValue = progress;
			
			yield return new WaitForSeconds(1);
		} 

		building_time_label.text = string.Empty;
		// The finished state and level are changed locally, and the row is redrawn from that state
		// without waiting for the server.
		now_building_state.BuildState = (uint)CMNCMD.BuildState.BUILD_COMPLETED;
		now_building_state.Level += 1;
		InitialData(now_building_state);
	}

	// open window
	public void OpenBuildInfoWin () {
		GameObject win = SmpBuildInfoWin.OpenWindow();
		if ( win != null ) {
			win.GetComponent<SmpBuildInfoWin>().InitialData(now_building_state);
		}
	}


}
