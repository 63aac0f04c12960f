/*
 * Renders one row of the barracks training queue, either as an active training entry via
 * InitialTrainData or as a waiting entry via InitialWaitTrainData. The active form runs a
 * once-per-second Countdown coroutine that drives the time label and progress slider, enables
 * speed-up, and binds cancel to a confirmed cancel of the training event. The waiting form shows a
 * fixed label and empty progress, disables speed-up, and binds cancel to a confirmed cancel of the
 * waiting entry. The handlers use whichever unit was stored by the last matching initialiser.
 */
using UnityEngine;
using System.Collections;

public class TrainingItem : MonoBehaviour
{
	public UISprite                 soldier_icon;
	public UILabel                  soldier_name;
    public UILabel                  have_num_label;
    public UILabel                  train_num_label;
	public UILabel                  train_time_label;
	public UISlider                 train_time_slider;
	public GameObject               cancel_btn;
	public UIImageButton            speed_up_btn;
	
	private GAMECMD.ArmyTrainingUnit now_train_unit;
	private GAMECMD.ArmyWaitUnit     now_wait_unit;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void InitialTrainData(GAMECMD.ArmyTrainingUnit train_unit)
	{
		now_train_unit = train_unit;
		// 获取士兵MB信息
        SoldierMBInfo soldier_info = U3dCmn.GetSoldierInfoFromMb((int)train_unit.nExcelID5, (int)train_unit.nLevel6);
        GAMECMD.ArmyUnit my_info = SoldierManager.instance.GetMySoldierInfo(train_unit.nExcelID5, train_unit.nLevel6);

		// 显示士兵信息
		soldier_icon.spriteName = U3dCmn.GetIconFromSoldierID((int)train_unit.nExcelID5, (int)train_unit.nLevel6);
        soldier_name.text = soldier_info.Name;
        have_num_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), my_info.nNum3);
        train_num_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(36), train_unit.nNum7);

		// 开启倒计时
		StopCoroutine("Countdown");
		StartCoroutine("Countdown", (int)train_unit.nLeftTime3);

		speed_up_btn.GetComponent<Collider>().enabled = true;
		speed_up_btn.target.spriteName = "button2";
		// Replacing onClick means a reused row cancels the correct kind of entry;
		// InitialWaitTrainData swaps in CancelWaitTrain.
		UIEventListener.Get(cancel_btn).onClick = CancelTrain;
	}

    public void InitialWaitTrainData(GAMECMD.ArmyWaitUnit wait_unit)
    {
        now_wait_unit = wait_unit;
        // 获取士兵MB信息
        SoldierMBInfo soldier_info = U3dCmn.GetSoldierInfoFromMb((int)wait_unit.nExcelID3, (int)wait_unit.nLevel4);
        GAMECMD.ArmyUnit my_info = SoldierManager.instance.GetMySoldierInfo(wait_unit.nExcelID3, wait_unit.nLevel4);

        // 显示士兵信息
        soldier_icon.spriteName = U3dCmn.GetIconFromSoldierID((int)wait_unit.nExcelID3, (int)wait_unit.nLevel4);
        soldier_name.text = soldier_info.Name;
        have_num_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), my_info.nNum3);
        train_num_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(36), wait_unit.nNum5);

        // Waiting entries have no progress, so the slider is emptied and the label holds a fixed
        // tip.
        train_time_slider.sliderValue = 0f;
        train_time_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(41));

        speed_up_btn.GetComponent<Collider>().enabled = false;
        speed_up_btn.target.spriteName = "button_disable";
        UIEventListener.Get(cancel_btn.gameObject).onClick = CancelWaitTrain;
    }

	// 倒计时
	private IEnumerator Countdown(int EndTimeSec)
	{
		// 开始时间
		int sec = EndTimeSec - DataConvert.DateTimeToInt(System.DateTime.Now);
		if (sec < 0)
			sec = 0;

		while (sec != 0)
		{
			sec = EndTimeSec - DataConvert.DateTimeToInt(System.DateTime.Now);
			if (sec < 0)
				sec = 0;

			// UI 显示
			train_time_label.text = U3dCmn.GetFullTimeStrFromSec(sec);

			float progress = 1;
			// Progress is one minus remaining over total: 25 left of 100 gives 0.75; a zero total
			// shows full to avoid dividing by zero.
			if (now_train_unit.nTotalTime4 != 0)
				progress = 1 - (sec / (float)now_train_unit.nTotalTime4);
            train_time_slider.sliderValue = progress;

			yield return new WaitForSeconds(1);
		}

		// 时间到
		train_time_slider.sliderValue = 1;
		train_time_label.text = "00:00:00";
	}

	private void CancelTrain(GameObject obj)
	{
        string str = U3dCmn.GetWarnErrTipFromMB(47);
        // The cancel request is sent only when the confirm window calls back SureCancelTrain.
        PopConfirmWin.instance.ShowPopWin(str, SureCancelTrain);
	}

    private void SureCancelTrain(GameObject obj)
    {
        SoldierManager.instance.CancelTrainSoldier(now_train_unit.nEventID1);
    }

    private void CancelWaitTrain(GameObject obj)
    {
        string str = U3dCmn.GetWarnErrTipFromMB(48);
        PopConfirmWin.instance.ShowPopWin(str, SureCancelWaitTrain);
    }

    private void SureCancelWaitTrain(GameObject obj)
    {
        // Waiting entries are cancelled by the barrack's AutoID and the entry's nID1 rather than
        // by an event ID.
        SoldierManager.instance.CancelWaitTrainSoldier(BarrackWin.AutoID, now_wait_unit.nID1);
    }

	private void SpeedUp()
	{
		GameObject accelerateWin = AccelerateWin.OpenWindow();
		if (accelerateWin != null)
		{
			// Passes the times and event ID stored when the row was filled; they are not refreshed
			// by Countdown.
			accelerateWin.GetComponent<AccelerateWin>().InitialData(now_train_unit.nLeftTime3, now_train_unit.nTotalTime4,
                                now_train_unit.nEventID1, (uint)CMNCMD.TIME_EVENT.te_type_train_army);
		}
	}
}
