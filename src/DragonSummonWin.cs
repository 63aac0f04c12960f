/*
 * Opens the Dragon Summon window and keeps it in step with DragonSummonManager. OpenWindow places
 * the prefab at a fresh depth and asks for the guild status and the dragon status. The detail tab
 * draws from the manager's cached status, while the two rank tabs ask for one page at a time
 * through GetRankData and rebuild the grid from the manager's lists. now_page_num is shared by the
 * tab switch, the paging buttons and the request, and the end-time countdown is restarted on every
 * redraw.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The Dragon Summon event (event type 12): the alliance's summon progress and its dragon, the
/// player's medals, and the personal and alliance rankings. Every DragonSummonManager reply calls
/// InitialData, which redraws the tab that is checked.
/// </summary>
public class DragonSummonWin : MonoBehaviour
{
	/// <summary>
	/// Page size: it is sent with every rank request and also used by GetPageNum to count pages, so
	/// 25 entries make 3 pages.
	/// </summary>
	public const int item_num_max = 10;

	public UICheckbox detail_tab;
	public UICheckbox personal_tab;
	public UICheckbox alliance_tab;
	public UILabel left_time;
	public UILabel point_label;

	public UISlider res_progress_slider;
	public UILabel res_progress_label;
	public GameObject donate_btn;
	public GameObject dragon_obj;
	public UILabel dragon_pos_label;
	public UISlider dragon_force_slider;

	public UIDraggablePanel rank_panel;
	public UIGrid rank_grid;
	public GameObject personal_item;
	public GameObject alliance_item;
	public UILabel my_rank_label;
	public GameObject my_alliance_rank;
	public UILabel page_num;

	/// <summary>
	/// One-based for the label, but GetRankData sends it minus one. ChangePanel resets it to 1 on
	/// every tab switch.
	/// </summary>
	private int now_page_num = 1;

	void Awake()
	{
		// Only iPhone and iPad get a scale from CommonData; any other device keeps the prefab's
		// own scale.
		if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}
	}

	public static GameObject OpenWindow()
	{
		GameObject obj = U3dCmn.GetObjFromPrefab("DragonSummon/DragonSummonWin");
		if (null != obj)
		{
			// The z taken from GetDepth is handed back by DismissPanel through SubDepth, so the
			// window has to close through DismissPanel to release its depth.
			obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
			// Both status requests go out only when the prefab produced an object; a null result
			// sends nothing.
			DragonSummonManager.Instance.GetStatus();
			DragonSummonManager.Instance.GetDragonStatus();
		}
		return obj;
	}

	void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}

	/// <summary>
	/// The detail tab redraws from the cached status; a rank tab asks for its first page again.
	/// </summary>
	public void ChangePanel()
	{
		now_page_num = 1;
		if (detail_tab.isChecked)
		{
			InitialData();
		}
		else
		{
			GetRankData();
		}
	}

	/// <summary>
	/// While the event runs the current ranking is asked for, otherwise the last event's.
	/// </summary>
	void GetRankData()
	{
		// Converts the one-based page to the request's page index, so page 1 is sent as 0.
		uint page = (uint)(now_page_num - 1);
		// An end time equal to the current second already counts as ended, so the history ranking
		// is asked for.
		bool running = DragonSummonManager.Instance.endtime > DataConvert.DateTimeToInt(DateTime.Now);
		// When the detail tab is checked, neither branch matches and no request is sent.
		if (personal_tab.isChecked)
		{
			if (running)
				DragonSummonManager.Instance.GetCurrentPersonalRank(page, item_num_max);
			else
				DragonSummonManager.Instance.GetHistoryPersonalRank(page, item_num_max);
		}
		else if (alliance_tab.isChecked)
		{
			if (running)
				DragonSummonManager.Instance.GetCurrentAllianceRank(page, item_num_max);
			else
				DragonSummonManager.Instance.GetHistoryAllianceRank(page, item_num_max);
		}
	}

	public void InitialData()
	{
		DragonSummonManager manager = DragonSummonManager.Instance;
		point_label.text = manager.medal_num.ToString();
		// Coroutines started by name can only be stopped by name, so this stops the previous
		// countdown before a new one starts and keeps only one of them writing left_time.
		StopCoroutine("Countdown");
		StartCoroutine("Countdown", manager.endtime);
		if (detail_tab.isChecked)
		{
			GAMECMD.STC_GAMECMD_CALL_BOSS_GET_GUILD_STATUS_T status = manager.status;
			// The cast to float comes before the division to avoid integer division; 300 of 1200
			// gives 0.25. A zero maximum gives an empty slider instead of dividing by zero.
			res_progress_slider.sliderValue = status.nMaxResNum7 == 0 ? 0f : (float)status.nCurResNum8 / status.nMaxResNum7;
			res_progress_label.text = U3dCmn.GetNumStr(status.nCurResNum8) + "/" + U3dCmn.GetNumStr(status.nMaxResNum7);
			// Donations summon the dragon; once it is there, the window shows it instead.
			donate_btn.SetActive(status.nRst1 == 0 && status.bIsBossGen9 == 0);
			// When nRst1 is not zero, both the donate button and the dragon stay hidden.
			dragon_obj.SetActive(status.nRst1 == 0 && status.bIsBossGen9 == 1);
			dragon_pos_label.text = status.nPosX2 + "," + status.nPosY3;
			// The dragon's remaining force as a fraction of its total, with the same zero guard as
			// the resource bar.
			dragon_force_slider.sliderValue = status.nTotalArmyForce6 == 0 ? 0f : (float)status.nArmyForce5 / status.nTotalArmyForce6;
			// Returning here leaves the rank grid and page label as they are while the detail tab
			// is shown.
			return;
		}
		// The old rows are destroyed first, so changing page does not stack the new rows onto the
		// old ones.
		U3dCmn.DeleteChildObj(rank_grid.gameObject);
		uint total_num = 0;
		if (personal_tab.isChecked)
		{
			total_num = manager.personal_total_num;
			// An all-zero record (rank 0) means the player is not on this page.
			GAMECMD.CallBossRankPlayer me = manager.my_rank_data;
			// The D2 format writes rank 0 as "00", followed by the player's own name, alliance and
			// medal count.
			my_rank_label.text = me.nRank1 == 0
				? string.Format("{0:D2}  {1}  {2}  {3}", 0, CommonData.player_online_info.CharName, CommonData.player_online_info.AllianceName, manager.medal_num)
				: PersonalRow(me);
			for (int i = 0, imax = manager.PersonalRankList.Count; i < imax; i++)
			{
				GameObject item = NGUITools.AddChild(rank_grid.gameObject, personal_item);
				// Zero-padded names such as item00 and item01 compare in row order as strings for
				// up to 100 rows.
				item.name = string.Format("item{0:D2}", i);
				item.GetComponentInChildren<UILabel>().text = PersonalRow(manager.PersonalRankList[i]);
			}
		}
		else if (alliance_tab.isChecked)
		{
			total_num = manager.alliance_total_num;
			my_alliance_rank.GetComponent<AllianceDragonMedalRankItem>().InitialData(manager.my_alliance_rank_data);
			for (int i = 0, imax = manager.AllianceRankList.Count; i < imax; i++)
			{
				GameObject item = NGUITools.AddChild(rank_grid.gameObject, alliance_item);
				item.name = string.Format("item{0:D2}", i);
				item.GetComponent<AllianceDragonMedalRankItem>().InitialData(manager.AllianceRankList[i]);
			}
		}
		rank_grid.Reposition();
		rank_panel.ResetPosition();
		// With page 2 and 25 entries the label reads "2/3"; with no entries it reads "1/1".
		page_num.text = now_page_num + "/" + GetPageNum((int)total_num);
	}

	static string PersonalRow(GAMECMD.CallBossRankPlayer unit)
	{
		// D2 pads the rank to two digits, so rank 7 prints as "07". The names come from their
		// fixed byte arrays.
		return string.Format("{0:D2}  {1}  {2}  {3}", unit.nRank1, DataConvert.BytesToStr(unit.szName5), DataConvert.BytesToStr(unit.szGuildName7), unit.nScore3);
	}

	void NextPage()
	{
		// Uses the personal total when that tab is checked; on any other tab it uses the alliance
		// total.
		uint total_num = personal_tab.isChecked ? DragonSummonManager.Instance.personal_total_num : DragonSummonManager.Instance.alliance_total_num;
		// Only the page number changes here; the grid is redrawn when the rank reply arrives. With
		// 25 entries, page 3 asks for nothing more.
		if (now_page_num < GetPageNum((int)total_num))
		{
			now_page_num++;
			GetRankData();
		}
	}

	void PrevPage()
	{
		// Keeps the page at 1 or above.
		if (now_page_num > 1)
		{
			now_page_num--;
			GetRankData();
		}
	}

	int GetPageNum(int num)
	{
		// Rounds up: 20 entries give 2 pages and 21 give 3. Zero or a negative count gives 1, so
		// the label never shows zero pages.
		return num > 0 ? (num - 1) / item_num_max + 1 : 1;
	}

	void OpenDonateWin()
	{
		DragonSummonDonateWin.OpenWindow();
	}

	void OpenDonationRecord()
	{
		DragonSummonManager.Instance.GetDragonDonationRecord();
	}

	void OpenDragonInfo()
	{
		// Asks about the dragon at the coordinates from the last cached status reply.
		DragonSummonManager.Instance.GetDragonInfo(DragonSummonManager.Instance.status.nPosX2, DragonSummonManager.Instance.status.nPosY3);
	}

	IEnumerator Countdown(int end_time)
	{
		// If the event has already ended, the loop body never runs and left_time is not written.
		int sec = end_time - DataConvert.DateTimeToInt(DateTime.Now);
		while (sec > 0)
		{
			sec = end_time - DataConvert.DateTimeToInt(DateTime.Now);
			// Clamping to zero makes the label show zero, and the loop then ends after one more
			// wait.
			if (sec < 0)
				sec = 0;
			left_time.text = U3dCmn.GetTimeStrFromSec(sec);
			// Each pass recomputes the remaining time from the clock, so the one-second waits do
			// not let the label drift.
			yield return new WaitForSeconds(1f);
		}
	}
}
