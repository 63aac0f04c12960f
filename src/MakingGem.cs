/*
 * Works like the equipment build row, but for a gem build. The icon and name are the fixed diamond
 * ones rather than a table lookup, and only the count comes from the unit. Countdown turns the
 * stored end time into seconds left and a fill fraction each second. Cancel and speed-up both
 * reuse the stored unit's event ID.
 */
using UnityEngine; using System; using System.Collections;

public class MakingGem : MonoBehaviour
{
	public UISprite props_icon;
	public UILabel props_name;
	public UILabel make_num_label;
	public UILabel make_time_label;
	public UISlider make_time_slider;
	public GameObject cancel_btn;
	private GAMECMD.TEMakeDiamondUnit now_make_unit;

	private void Start() {}

	private void Update() {}

	public void InitialMakeData(GAMECMD.TEMakeDiamondUnit make_unit)
	{
		now_make_unit = make_unit;
		props_icon.spriteName = U3dCmn.GetDiamondIconName();
		props_name.text = U3dCmn.GetWarnErrTipFromMB(29);
		make_num_label.text = make_unit.nNum2.ToString();
		StopCoroutine("Countdown");
		StartCoroutine("Countdown", (int) make_unit.nLeftTime3);
		// Assigning onClick replaces any earlier handler, so repeated initialisation never stacks
		// cancel callbacks.
		UIEventListener.Get(cancel_btn).onClick = this.CancelMake;
	}


	IEnumerator Countdown(int EndTimeSec)
	{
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
			if (now_make_unit.nTotalTime4 != 0)
			{
				progress = 1 - sec / Convert.ToSingle(now_make_unit.nTotalTime4);
			}

			make_time_slider.sliderValue = progress;
			yield return new WaitForSeconds(1f);
		}

		make_time_slider.sliderValue = 1;
		make_time_label.text = "00:00:00";
	}


	private void CancelMake(GameObject obj)
	{
		string str_tip = U3dCmn.GetWarnErrTipFromMB(378);
		// The cancel request is only sent from the popup's confirm callback, using the event ID
		// saved at initialisation.
		PopConfirmWin.instance.ShowPopWin(str_tip, SureCancelMake);
	}


	private void SureCancelMake(GameObject obj)
	{
		WorkshopManager.instance.CancelMakeGem(now_make_unit.nEventID1);
	}


	public void AccMakeGem()
	{
		GameObject acc_obj = AccelerateWin.OpenWindow();
		if (acc_obj != null)
		{
			acc_obj.GetComponent<AccelerateWin>().InitialData(now_make_unit.nLeftTime3, now_make_unit.nTotalTime4,
				now_make_unit.nEventID1, (uint)CMNCMD.TIME_EVENT.te_type_make_diamond);
		}
	}
}
