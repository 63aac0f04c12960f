/*
 * Displays one item build row in one of two modes. A running build gets a per-second countdown and
 * a cancel that targets its event ID. A queued build gets an empty bar, a fixed waiting text and a
 * cancel that targets its queue ID. Whichever initialiser ran last decides which unit and cancel
 * handler the button uses.
 */
using UnityEngine; using System; using System.Collections;

public class MakingItem : MonoBehaviour
{
	public UISprite props_icon;
	public UILabel props_name;
	public UILabel make_num_label;
	public UILabel make_time_label;
	public UISlider make_time_slider;
	public GameObject cancel_btn;
	private GAMECMD.TEMakeItemUnit now_make_unit;
	/// <summary>
	/// Set only by InitialWaitMakeData; the queued-build cancel reads its queue ID.
	/// </summary>
	private GAMECMD.MakeItemWaitQueueUnit now_wait_unit;

	private void Start() {}

	private void Update() {}

	public void InitialMakeData(GAMECMD.TEMakeItemUnit make_unit)
	{
		now_make_unit = make_unit;
		ItemInfo make_item_info = U3dCmn.GetItemInfo(make_unit.nExcelID2);
		props_icon.spriteName = make_item_info.IconName;
		props_name.text = make_item_info.Name;
		make_num_label.text = make_unit.nNum3.ToString();
		StopCoroutine("Countdown");
		StartCoroutine("Countdown", (int) make_unit.nLeftTime4);
		UIEventListener.Get(cancel_btn).onClick = this.CancelMake;
	}


	public void InitialWaitMakeData(GAMECMD.MakeItemWaitQueueUnit wait_unit)
	{
		now_wait_unit = wait_unit;
		ItemInfo make_item_info = U3dCmn.GetItemInfo(wait_unit.nExcelID2);
		props_icon.spriteName = make_item_info.IconName;
		props_name.text = make_item_info.Name;
		make_num_label.text = wait_unit.nNum3.ToString();
		// A queued build has not started, so the bar is set empty and no countdown is started.
		make_time_slider.sliderValue = 0f;
		make_time_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(41));
		UIEventListener.Get(cancel_btn.gameObject).onClick = this.CancelWaitMake;
	}


	IEnumerator Countdown(int EndTimeSec)
	{
		int sec = EndTimeSec - DataConvert.DateTimeToInt(DateTime.Now);
		if (sec < 0)
		{
			sec = 0;
		}

		// Each pass recomputes the seconds left from the clock instead of decrementing a counter.
		// The loop ends once the end time is reached.
		while (sec != 0)
		{
			sec = EndTimeSec - DataConvert.DateTimeToInt(DateTime.Now);
			if (sec < 0)
			{
				sec = 0;
			}

			make_time_label.text = U3dCmn.GetFullTimeStrFromSec(sec);
			float progress = 1;
			if (now_make_unit.nTotalTime5 != 0)
			{
				progress = 1 - sec / (float) now_make_unit.nTotalTime5;
			}

			make_time_slider.sliderValue = progress;
			yield return new WaitForSeconds(1f);
		}

		make_time_slider.sliderValue = 1;
		make_time_label.text = "00:00:00";
	}


	private void CancelMake(GameObject obj)
	{
		string str_tip = U3dCmn.GetWarnErrTipFromMB(47);
		PopConfirmWin.instance.ShowPopWin(str_tip, SureCancelMake);
	}


	private void SureCancelMake(GameObject obj)
	{
		WorkshopManager.instance.CancelMakeProps(now_make_unit.nEventID1);
	}


	private void CancelWaitMake(GameObject obj)
	{
		string str_tip = U3dCmn.GetWarnErrTipFromMB(48);
		PopConfirmWin.instance.ShowPopWin(str_tip, SureCancelWaitMake);
	}


	private void SureCancelWaitMake(GameObject obj)
	{
		WorkshopManager.instance.CancelWaitMakeProps(now_wait_unit.nQueueID1);
	}
}
