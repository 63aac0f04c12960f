/*
 * Shows one equipment build in progress. InitialMakeData fills the row and starts the Countdown
 * coroutine, which redraws the time and progress once a second. The stored unit later supplies the
 * event ID for cancelling, after a confirmation popup, and supplies the times for the acceleration
 * window.
 */
using UnityEngine; using System; using System.Collections;

public class MakingEquip : MonoBehaviour
{
	public UISprite equip_icon;
	public UILabel equip_name;
	public UILabel make_num_label;
	public UILabel make_time_label;
	public UISlider make_time_slider;
	public GameObject cancel_btn;
	public GameObject speedup_btn;
	private GAMECMD.TEMakeEquipUnit now_make_unit;

	private void Start() {}

	private void Update() {}

	public void InitialMakeData(GAMECMD.TEMakeEquipUnit make_unit)
	{
		now_make_unit = make_unit;
		EquipDescInfo make_equip_info = U3dCmn.GetEquipDesc(make_unit.nExcelID2);
		equip_icon.spriteName = make_equip_info.IconName;
		equip_name.text = make_equip_info.Name;
		make_num_label.text = make_unit.nNum3.ToString();
		// Stopping the coroutine by name first keeps re-initialisation from leaving two countdowns
		// writing to the same label.
		StopCoroutine("Countdown");
		StartCoroutine("Countdown", (int) make_unit.nLeftTime4);
		UIEventListener.Get(cancel_btn).onClick = CancelMake;
	}


	IEnumerator Countdown(int EndTimeSec)
	{
		// The argument is treated as an absolute end time: its gap to now is the seconds left,
		// clamped at zero. If that gap is already zero, the loop is skipped and the finished state
		// is shown at once.
		int sec = EndTimeSec - DataConvert.DateTimeToInt(DateTime.Now);
		if (sec < 0)
		{
			sec = 0;
		}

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
				// For example, 150 seconds left of a 600-second total gives 1 - 0.25 = 0.75. A
				// zero total leaves the bar full.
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
		WorkshopManager.instance.CancelMakeEquip(now_make_unit.nEventID1);
	}


	public void AccMakeEquip()
	{
		GameObject acc_obj = AccelerateWin.OpenWindow();
		if (acc_obj != null)
		{
			acc_obj.GetComponent<AccelerateWin>().InitialData(now_make_unit.nLeftTime4, now_make_unit.nTotalTime5,
				now_make_unit.nEventID1, (uint)CMNCMD.TIME_EVENT.te_type_make_equipment);
		}
	}
}
