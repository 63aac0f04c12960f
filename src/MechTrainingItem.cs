/*
 * Shows one entry of the mech training queue as a row with an icon, a name, owned and queued
 * counts, and a countdown with a progress bar. InitialTrainData copies the entry and restarts the
 * Countdown coroutine against the stored end time. Cancelling goes through a confirmation pop-up
 * to MechManager.CancelTrainMech, and speeding up opens the acceleration window for the mech
 * event.
 */
using CMNCMD;
using GAMECMD;
using System;
using System.Collections;
using UnityEngine;

//训练中的机甲类变量
public class MechTrainingItem : MonoBehaviour {

    public UISprite soldier_icon;                   
    public UILabel soldier_name;
    public UILabel have_num_label;                  //拥有数量
    public UILabel train_num_label;                 //训练数量
    public UILabel train_time_label;                //训练时间
    public UISlider train_time_slider;              //训练时间的进度条
    public UIImageButton speed_up_btn;              //加速按钮
    public GameObject cancel_btn;                            //取消按钮

    private TEHatchArmyUnit now_train_unit;

    void Start()
    {

    }
	void Update ()
    {
	
	}
    //初始化机甲训练队列
    public void InitialTrainData(TEHatchArmyUnit train_unit)
    {
        now_train_unit = train_unit;
        SoldierMBInfo mb_info = U3dCmn.GetSoldierInfoFromMb((int)train_unit.nExcelID2, (int)train_unit.nLevel3);
        ArmyUnit soldier_info = SoldierManager.instance.GetMySoldierInfo(train_unit.nExcelID2, train_unit.nLevel3);
        soldier_icon.spriteName = U3dCmn.GetIconFromSoldierID((int)train_unit.nExcelID2, (int)train_unit.nLevel3);
        soldier_name.text = mb_info.Name;
        have_num_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), soldier_info.nNum3);
        train_num_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(36), train_unit.nNum4);

        // Stopping by name first keeps only one countdown running when a row is given new data.
        StopCoroutine("Countdown");
        StartCoroutine("Countdown", (int)train_unit.nLeftTime5);

        //启用加速按钮de碰撞器
        speed_up_btn.GetComponent<Collider>().enabled = true;
        //将按钮还原
        speed_up_btn.target.spriteName = "button2";
        //添加取消委托
        UIEventListener.Get(cancel_btn).onClick = CancelTrain;

    }
    /// <summary>
    /// Recomputes the seconds left from the clock once a second, so the display stays correct after
    /// pauses, and stops at zero. For example, end 1300, total 300 and now 1100 give 200 seconds
    /// left and progress of 1 - 200/300, about 0.33.
    /// </summary>
    IEnumerator Countdown(int EndTimeSec)//EndTimeSec 终止时间（s)
    {
        int sec = EndTimeSec - DataConvert.DateTimeToInt(DateTime.Now);
        //处理服务器延时
        if (sec < 0)
        {
            // If the clock is already past the end time, the value is clamped to 0, the loop is
            // skipped and the row shows full progress straight away.
            sec = 0;
        }

        while (sec != 0)
        {
            sec = EndTimeSec - DataConvert.DateTimeToInt(DateTime.Now);
            //处理服务器延时
            if (sec < 0)
            {
                sec = 0;
            }
            train_time_label.text = U3dCmn.GetFullTimeStrFromSec(sec);
            float progress = 1.0f;

            //防止被零除
            if (now_train_unit.nTotalTime6 != 0)
            {
                // With a total of 0 the bar stays at 1.
                progress = 1.0f - (((float)(sec)) / ((float)now_train_unit.nTotalTime6));
            }
            
            train_time_slider.sliderValue = progress;
            yield return new WaitForSeconds(1f);
        }
        train_time_slider.sliderValue = 1.0f;
        train_time_label.text = "00:00:00";

    }
    //取消训练
    void CancelTrain(GameObject obj)
    {        
        string tips = U3dCmn.GetWarnErrTipFromMB(47);
        PopConfirmWin.instance.ShowPopWin(tips, SureCancelTrain);
    }
    //确定取消训练
    void SureCancelTrain(GameObject obj)
    {
        // The row's entry is removed only when the reply reaches MechManager.CancelTrainMechRst.
        MechManager.Instance.CancelTrainMech(now_train_unit.nEventID1);
    }

    //加速
    void SpeedUp()
    {
        GameObject win = AccelerateWin.OpenWindow();
        if (null != win)
        {
            // nLeftTime5 is passed as the stored end time, not as remaining seconds.
            win.GetComponent<AccelerateWin>().InitialData(now_train_unit.nLeftTime5,
                now_train_unit.nTotalTime6, now_train_unit.nEventID1, (uint)CMNCMD.TIME_EVENT.te_type_mech);
        }
    }
}
