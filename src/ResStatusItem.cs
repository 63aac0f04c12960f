/*
 * Shows one resource row of a kingdom status window: its adjusted production rate, storage fill
 * against capacity, and a countdown for the status boost that applies to it. Production and
 * capacity come from BuildingManager, scaled by rates from TechnologyManager, KingdomStatusManager
 * and an event; a siege reduces the result afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CMNCMD;
using UnityEngine;

public class ResStatusItem : MonoBehaviour {
	public KingdomStatusWin status_win;

	public UISprite res_icon;
	public UILabel res_name;
	public UILabel res_production;

	public UILabel res_add_label;
	public UISlider res_cap_slider;
	public UILabel res_cap_label;

	private StatusInfo now_info;
	
	void Start () {
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// With base 1000, tech 0.1 and status 0.5, production is floor(1000 × 1.1 × 1.5) = 1650. An
	/// active event 3 adds a further × (1 + FloatNum) factor and shows the number in green.
	/// </summary>
	public void InitialData(StatusInfo status_info){
		now_info = status_info;
		
		res_icon.spriteName = status_info.IconName;
		res_name.text = status_info.Title;
		
		
		uint res_num = BuildingManager.instance.CalResProduction(status_info.ResType);
		float res_rate = TechnologyManager.instance.GetTechAddRate(status_info.ResType);
		float res_temp_rate = KingdomStatusManager.Instance.GetStatusAddRate(status_info.ResType);
		
		if(KingdomStatusManager.Instance.EventStatusMap.Contains(3u)){
			GAMECMD.SystemStatus limit_consume_status = (GAMECMD.SystemStatus)KingdomStatusManager.Instance.EventStatusMap[3u];
			// The event counts only while its stored end time is still ahead of the current time.
			if(limit_consume_status.nLeftTime2 - DataConvert.DateTimeToInt(DateTime.Now) > 0){
				ServerEventInfo server_event = EventManager.Instance.GetServerEventInfo(3u);
				float extra_rate = server_event.FloatNum;
				res_num = (uint)Mathf.FloorToInt(res_num * (1 + res_rate) * (1 + res_temp_rate) * (1 + extra_rate));
				res_production.text = string.Format(U3dCmn.GetWarnErrTipFromMB(447), "[00FF00]" + U3dCmn.GetNumStr(res_num) + "[-]");
			}
			else{
				res_num = (uint)Mathf.FloorToInt(res_num * (1 + res_rate) * (1 + res_temp_rate));
				res_production.text = string.Format(U3dCmn.GetWarnErrTipFromMB(447), U3dCmn.GetNumStr(res_num));
			}
		}
		else{
			res_num = (uint)Mathf.FloorToInt(res_num * (1 + res_rate) * (1 + res_temp_rate));
			res_production.text = string.Format(U3dCmn.GetWarnErrTipFromMB(447), U3dCmn.GetNumStr(res_num));
		}
		
		
		// A siege overrides the colour with red and scales the already boosted figure by (1 −
		// SiegeDebuff).
		if(MarchManager.instance.Besieged_Info.EnemyID > 0){
			res_num = (uint)(res_num * (1f - CommonMB.SiegeDebuff));
			res_production.text = string.Format(U3dCmn.GetWarnErrTipFromMB(447), "[FF0000]" + U3dCmn.GetNumStr(res_num) + "[-]");
		}
		
		uint now_cap = BuildingManager.instance.CalResCapacity(status_info.ResType);
		now_cap = (uint)Mathf.FloorToInt(now_cap * (1 + TechnologyManager.instance.GetTechAddRate((uint)MB_TECH_BASE.TBASE_PILFER_PROTECT)));
		uint own_res = U3dCmn.GetOwnResNumByBuilding(status_info.ResType);
		// The ratio stays 1 when storage is at or above capacity; a capacity of 0 also lands here,
		// which avoids dividing by zero.
		float res_ratio = 1;
		if(own_res < now_cap){
			res_ratio = (float)own_res / (float)now_cap;
		}
		res_cap_slider.sliderValue = res_ratio;
		string res_cap_str = U3dCmn.GetNumStr(own_res) + "/" + U3dCmn.GetNumStr(now_cap);
		res_cap_label.text = res_cap_str;


		GAMECMD.StatusUnit status_unit = KingdomStatusManager.Instance.GetStatus(status_info.StatusID);
		StopCoroutine("Countdown");
		StartCoroutine("Countdown", (int)status_unit.nLeftTime3);
	}
	
	private void OpenItemPanel(){
		status_win.OpenPropPanel(now_info, true);
	}
	
	/// <summary>
	/// Shows the effect as a whole percentage (0.25 becomes "+25%") with the remaining time. It
	/// refreshes every second and clears the label once the end time has passed.
	/// </summary>
	IEnumerator Countdown(int end_time){
		string output_str = U3dCmn.GetWarnErrTipFromMB(448);
		int sec = end_time - DataConvert.DateTimeToInt (DateTime.Now);
		while(sec > 0){
			sec = end_time - DataConvert.DateTimeToInt (DateTime.Now);
			res_add_label.text = "(" + output_str
									 + "+" + System.Convert.ToInt32(now_info.Effect * 100) + "%" + "  "
				                     + U3dCmn.GetTwoNumTimeStrFromSec(sec) + ")";
			yield return new WaitForSeconds(1);
		}
		res_add_label.text = string.Empty;
	}
}
