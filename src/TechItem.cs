/*
 * Runs one entry in the technology list in one of three modes: available (InitialTechData),
 * researching (InitialResearchingData) or queued (InitialResearchWaitData). The last two set the
 * research flag, which stops OpenResearchTechWin from passing now_info to the shared
 * ResearchTechPanel. While researching, the Countdown coroutine updates the time label and slider
 * once a second against an end time. The cancel and speed-up actions use the stored time event or
 * wait unit through TechnologyManager and AccelerateWin, and each cancel first shows a
 * confirmation popup. CheckStatus runs the same cost test as ResearchTechPanel.RefreshResource
 * without touching any labels.
 */
using System;
using System.Collections;
using UnityEngine;

public class TechItem : MonoBehaviour
{
	public ResearchTechPanel research_tech_panel;

	private TechInfo now_info;

	public UISprite tech_icon;

	public UISprite tech_status_bg;

	public UILabel tech_name;

	public UILabel tech_desc;

	public GameObject tech_arrow;

	public GameObject research_obj;

	public UISlider research_time_slider;

	public UILabel research_time_label;

	public GameObject cancel_btn;

	public UIImageButton speed_up_btn;

	public GameObject lock_icon;

	public UILabel unlock_label;

	/// <summary>
	/// Set only by InitialResearchingData; SureCancelResearch and SpeedUp read its event ID and
	/// times.
	/// </summary>
	private GAMECMD.ResearchTimeEvent now_time_event;

	/// <summary>
	/// Set only by InitialResearchWaitData; SureCancelWaitResearch reads its nID1.
	/// </summary>
	private GAMECMD.ResearchWaitUnit now_wait_unit;

	/// <summary>
	/// Denominator for the countdown progress; at 0, Countdown shows a full bar.
	/// </summary>
	private uint total_time;

	/// <summary>
	/// True in researching and waiting modes, where the item cannot open the research panel.
	/// </summary>
	private bool research;

	private bool can_train = true;

	private void Start()
	{
	}

	public void InitialTechData(TechDesc desc_info)
	{
		GAMECMD.TechnologyUnit topTech = TechnologyManager.instance.GetTopTech(desc_info.ExcelID);
		// The item targets the level after the current top level, while the lock check below uses
		// the level 1 requirements.
		TechInfo next_level_info = U3dCmn.GetTechInfoFromMb(desc_info.ExcelID, topTech.nLevel2 + 1u);
		TechInfo first_level_info = U3dCmn.GetTechInfoFromMb(desc_info.ExcelID, 1u);
		this.now_info = next_level_info;
		// If no data exists for the next level, the lookup returns ExcelID 0; the ID is restored
		// from the top tech so that RevealPanel can still find the icon and name.
		if (this.now_info.ExcelID == 0u)
		{
			this.now_info.ExcelID = topTech.nExcelID1;
		}
		this.tech_icon.spriteName = desc_info.IconName;
		this.tech_name.text = desc_info.Name + " Lv" + topTech.nLevel2;
		this.research_obj.SetActive(false);
		// The tech counts as locked while the university is below what level 1 needs, and the
		// unlock message then takes the place of the description.
		if (first_level_info.UniversityLevel > BuildingManager.UniversityLevel)
		{
			this.unlock_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(158), first_level_info.UniversityLevel);
			this.tech_desc.text = string.Empty;
		}
		else
		{
			this.tech_desc.text = string.Format(desc_info.Desc, next_level_info.Effect * 100f);
			this.unlock_label.text = string.Empty;
		}
		// A transparent background marks a tech whose next level is affordable now; otherwise the
		// "tech_no" sprite is shown.
		if (this.CheckStatus(next_level_info))
		{
			this.tech_status_bg.spriteName = U3dCmn.GetTransparentPic();
		}
		else
		{
			this.tech_status_bg.spriteName = "tech_no";
		}
		// Clears the flags left by the researching and waiting modes so this item can open the
		// research panel again.
		this.lock_icon.SetActive(false);
		this.can_train = true;
		this.research = false;
	}

	public void InitialResearchingData(GAMECMD.ResearchTimeEvent time_event)
	{
		this.now_time_event = time_event;
		this.research = true;
		this.research_obj.SetActive(true);
		this.tech_arrow.SetActive(false);
		TechDesc desc_info = U3dCmn.GetTechDescFromMb(time_event.nExcelID2);
		this.tech_icon.spriteName = U3dCmn.GetTechDescFromMb(time_event.nExcelID2).IconName;
		// The formatted name shows the move from level nLevel3 - 1 to nLevel3.
		this.tech_name.text = string.Format(U3dCmn.GetWarnErrTipFromMB(78), desc_info.Name, time_event.nLevel3 - 1u, time_event.nLevel3);
		this.tech_desc.text = string.Format(desc_info.Desc, U3dCmn.GetTechInfoFromMb(time_event.nExcelID2, time_event.nLevel3).Effect * 100f);
		this.tech_status_bg.spriteName = U3dCmn.GetTransparentPic();
		// Stored before the coroutine starts because Countdown reads it for progress.
		this.total_time = time_event.nTotalTime5;
		// The coroutine is stopped and started by name, which keeps only one countdown running on
		// this item; nLeftTime4 is passed in as the end time that Countdown compares with the
		// current time.
		base.StopCoroutine("Countdown");
		base.StartCoroutine("Countdown", (int)time_event.nLeftTime4);
		this.speed_up_btn.GetComponent<Collider>().enabled = true;
		this.speed_up_btn.target.spriteName = "button2";
		this.lock_icon.SetActive(false);
		this.unlock_label.text = string.Empty;
		// The cancel handler is replaced in each mode, so a click always cancels the current
		// running event rather than a queued one.
		UIEventListener.Get(this.cancel_btn).onClick = new UIEventListener.VoidDelegate(this.CancelResearch);
	}

	public void InitialResearchWaitData(GAMECMD.ResearchWaitUnit wait_unit)
	{
		this.now_wait_unit = wait_unit;
		this.research = true;
		this.research_obj.SetActive(true);
		this.tech_arrow.SetActive(false);
		TechDesc desc_info = U3dCmn.GetTechDescFromMb(wait_unit.nExcelID2);
		this.tech_icon.spriteName = U3dCmn.GetTechDescFromMb(wait_unit.nExcelID2).IconName;
		this.tech_name.text = string.Format(U3dCmn.GetWarnErrTipFromMB(78), desc_info.Name, wait_unit.nLevel3 - 1u, wait_unit.nLevel3);
		this.tech_desc.text = string.Format(desc_info.Desc, U3dCmn.GetTechInfoFromMb(wait_unit.nExcelID2, wait_unit.nLevel3).Effect * 100f);
		this.tech_status_bg.spriteName = U3dCmn.GetTransparentPic();
		// A queued item has nothing running, so any countdown is stopped, the bar is emptied and
		// speed-up is disabled.
		base.StopCoroutine("Countdown");
		this.research_time_slider.sliderValue = 0f;
		this.research_time_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(41), new object[0]);
		this.speed_up_btn.GetComponent<Collider>().enabled = false;
		this.speed_up_btn.target.spriteName = "button_disable";
		this.lock_icon.SetActive(false);
		this.unlock_label.text = string.Empty;
		UIEventListener.Get(this.cancel_btn.gameObject).onClick = new UIEventListener.VoidDelegate(this.CancelWaitResearch);
	}

	private void OpenResearchTechWin()
	{
		if (!this.research && this.can_train)
		{
			this.research_tech_panel.RevealPanel(this.now_info);
		}
	}

	/// <summary>
	/// Returns false early for a missing level (ExcelID 0) or a university that is too low, then
	/// requires every resource to be at least its cost.
	/// </summary>
	private bool CheckStatus(TechInfo info)
	{
		if (info.ExcelID == 0u)
		{
			return false;
		}
		if (info.UniversityLevel > BuildingManager.UniversityLevel)
		{
			return false;
		}
		bool result = true;
		uint now_num = 0u;
		uint need_num = 0u;
		now_num = BuildingManager.UniversityLevel;
		need_num = info.UniversityLevel;
		result = (now_num >= need_num && result);
		now_num = CommonData.player_online_info.Gold;
		need_num = info.Gold;
		result = (now_num >= need_num && result);
		now_num = CommonData.player_online_info.Iron;
		need_num = info.Iron;
		result = (now_num >= need_num && result);
		now_num = CommonData.player_online_info.Oil;
		need_num = info.Oil;
		result = (now_num >= need_num && result);
		now_num = CommonData.player_online_info.Silicon;
		need_num = info.Silicon;
		result = (now_num >= need_num && result);
		return result;
	}

	private IEnumerator Countdown(int EndTimeSec)
	{
		// This first difference only decides whether the loop runs; an end time already passed
		// skips straight to the finished state.
		int sec = EndTimeSec - DataConvert.DateTimeToInt(DateTime.Now);
		if (sec < 0)
		{
			sec = 0;
		}
		while (sec != 0)
		{
			// Remaining seconds are recomputed from the clock on each pass rather than
			// decremented, so a late resume still shows the true time, clamped at 0.
			sec = EndTimeSec - DataConvert.DateTimeToInt(DateTime.Now);
			if (sec < 0)
			{
				sec = 0;
			}
			this.research_time_label.text = U3dCmn.GetFullTimeStrFromSec(sec);
			float progress = 1f;
			// For example, a total of 100 seconds with 25 left gives progress 0.75; a zero total
			// shows a full bar instead of dividing by zero.
			if (this.total_time != 0u)
			{
				progress = 1f - (float)sec / this.total_time;
			}
			this.research_time_slider.sliderValue = progress;
			yield return new WaitForSeconds(1f);
		}
		// Leaves the bar full and the label at zero once the end time is reached.
		this.research_time_slider.sliderValue = 1f;
		this.research_time_label.text = "00:00:00";
		yield break;
	}

	private void CancelResearch(GameObject obj)
	{
		string warnErrTipFromMB = U3dCmn.GetWarnErrTipFromMB(47);
		PopConfirmWin.instance.ShowPopWin(warnErrTipFromMB, new UIEventListener.VoidDelegate(this.SureCancelResearch));
	}

	private void SureCancelResearch(GameObject obj)
	{
		TechnologyManager.instance.CancelResearchTech(this.now_time_event.nEventID1);
	}

	private void CancelWaitResearch(GameObject obj)
	{
		string warnErrTipFromMB = U3dCmn.GetWarnErrTipFromMB(48);
		PopConfirmWin.instance.ShowPopWin(warnErrTipFromMB, new UIEventListener.VoidDelegate(this.SureCancelWaitResearch));
	}

	private void SureCancelWaitResearch(GameObject obj)
	{
		TechnologyManager.instance.CancelWaitResearch(this.now_wait_unit.nID1);
	}

	private void SpeedUp()
	{
		// When OpenWindow returns null, nothing happens; otherwise the accelerate window gets the
		// stored event's times and ID tagged as a research event.
		GameObject accelerate_win = AccelerateWin.OpenWindow();
		if (accelerate_win != null)
		{
			accelerate_win.GetComponent<AccelerateWin>().InitialData(this.now_time_event.nLeftTime4, this.now_time_event.nTotalTime5, this.now_time_event.nEventID1, (uint)CMNCMD.TIME_EVENT.te_type_research);
		}
	}
}
