/*
 * Fills one row of the event list from a client event record and its server status, and opens the
 * matching detail window when the row is used. InitialData keeps both values for
 * OpenEventDetailPanel, picks label texts from TimeLimit and nStatus2, and may start a one-second
 * countdown coroutine. When a countdown reaches zero it calls
 * EventManager.GetEventStatusArray(false). That reply refreshes the status map and sends
 * InitialData to the open EventWin, which destroys and rebuilds every row, this one included.
 */
using UnityEngine;
using System.Collections;

public class EventItem : MonoBehaviour {
    public UISprite event_bg;
    public UISprite event_icon;
    public UILabel evetn_desc;
    public UILabel event_time;
    public UILabel event_time_title;
    public UILabel event_status;
    public UILabel wait_time_label;
    /// <summary>
    /// Set only in InitialData and read by OpenEventDetailPanel, which passes them on to the
    /// achievement and generic windows.
    /// </summary>
    private EventInfo now_event;

    private GAMECMD.ActivityStatus now_status;

    // Use this for initialization
    void Start () {}

    // Update is called once per frame
    void Update () {}

    /// <summary>
    /// TimeLimit 0 means an untimed event: it shows the configured status text and clears all timer
    /// labels. TimeLimit 1 branches on nStatus2. Any other TimeLimit value sets only the
    /// background, icon and title.
    /// </summary>
    public void InitialData(EventInfo info, GAMECMD.ActivityStatus status)
    {
        now_event = info;
        now_status = status;
        event_bg.spriteName = info.BgName;

        // An empty IconName is replaced by the sprite name from U3dCmn.GetTransparentPic, so the
        // icon sprite is never given an empty name.
        if (info.IconName == string.Empty) {
            event_icon.spriteName = U3dCmn.GetTransparentPic();
        } else {
            event_icon.spriteName = info.IconName;
        }

        evetn_desc.text = info.EventTitle;
        if (info.TimeLimit == 0) {
            event_status.text = info.EventStatus;
            wait_time_label.text = string.Empty;
            event_time.text = string.Empty;
            event_time_title.text = string.Empty;
        }
        else if (info.TimeLimit == 1) {
            // Type 6 treats status 1 like other types, but for status 2 it shows the same end text
            // as status 3 and starts no wait countdown.
            if (info.Eventtype == 6) {
                //成就隐藏2,3的情况
                if (status.nStatus2 == 1) {
                    event_time_title.text = U3dCmn.GetWarnErrTipFromMB(347);
                    // nLeftTime3 is turned into an absolute end time. For example, if now is 1000
                    // and nLeftTime3 is 90, the end is 1090 and 1091 is passed. Stopping by name
                    // first keeps repeated InitialData calls from running two countdowns on one
                    // label.
                    int end_time = DataConvert.DateTimeToInt(System.DateTime.Now) + (int)status.nLeftTime3;
                    StopCoroutine("EndCountdown");
                    StartCoroutine("EndCountdown", end_time + 1);
                    wait_time_label.text = string.Empty;
                }
                else if (status.nStatus2 == 2 || status.nStatus2 == 3) {
                    event_status.text = U3dCmn.GetWarnErrTipFromMB(351);
                    event_time.text = string.Empty;
                    event_time_title.text = string.Empty;
                    wait_time_label.text = string.Empty;
                }
            }
            else {
                if (status.nStatus2 == 1) //进行时
                {
                    event_time_title.text = U3dCmn.GetWarnErrTipFromMB(347);
                    int end_time = DataConvert.DateTimeToInt(System.DateTime.Now) + (int)status.nLeftTime3;
                    StopCoroutine("EndCountdown");
                    StartCoroutine("EndCountdown", end_time + 1);
                    wait_time_label.text = string.Empty;
                }
                else if (status.nStatus2 == 2) //等待时
                {
                    event_status.text = U3dCmn.GetWarnErrTipFromMB(351);
                    int end_time = DataConvert.DateTimeToInt(System.DateTime.Now) + (int)status.nLeftTime3;
                    StopCoroutine("WaitCountdown");
                    // Five extra seconds are added here (one for the running countdown), so the
                    // status re-request fires about five seconds after the wait is due to end.
                    StartCoroutine("WaitCountdown", end_time + 5);
                    event_time.text = string.Empty;
                    event_time_title.text = string.Empty;
                }
                else if (status.nStatus2 == 3) {
                    //已结束
                    event_status.text = U3dCmn.GetWarnErrTipFromMB(351);
                    event_time.text = string.Empty;
                    event_time_title.text = string.Empty;
                    wait_time_label.text = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Chooses a window by Eventtype. Types 6 and 7 receive the stored data. Type 10 opens the
    /// crystal cave only while nStatus2 is 1 and shows prompt 406 otherwise. Unlisted types, such
    /// as 5, do nothing.
    /// </summary>
    public void OpenEventDetailPanel()
    {
        if (now_event.Eventtype == 1) {
            FirstBuyWin.OpenWindow();
        }
        else if(now_event.Eventtype == 2) {
            TotalBuyWin.OpenWindow();
        }
        else if(now_event.Eventtype == 4) {
            ArenaEventWin.OpenWindow();
        }
        else if(now_event.Eventtype == 3) {
            ChampionWin.OpenWindow();
        }
        else if(now_event.Eventtype == 6) {
            GameObject child = AchievementWin.OpenWindow();
            child.GetComponent<AchievementWin>().InitialData(now_event, now_status);
        }
        else if(now_event.Eventtype == 8) {
            HolyGrailWarWin.OpenWindow();
        }
        else if(now_event.Eventtype == 9) {
            RiseofEmpireWin.OpenWindow();
        }
        else if(now_event.Eventtype == 10) {
            if (now_status.nStatus2 != 1) {
                U3dCmn.ShowPromptWindow(false, U3dCmn.GetWarnErrTipFromMB(406));
            }
            else
            {
                AllianceCrystalManager.Instance.GetCrystalCave(true);
            }
        }
        else if (now_event.Eventtype == 11) {
            DragonTamerWin.OpenWindow();
        }
        else if (now_event.Eventtype == 12) {
            DragonSummonWin.OpenWindow();
        }
        else if (now_event.Eventtype == 7) {
            GameObject child = UniversalEventWin.OpenWindow();
            child.GetComponent<UniversalEventWin>().InitialData(now_event);
        }
    }

    // 活动倒计时
    private IEnumerator EndCountdown(int end_time)
    {
        // The remaining time is recomputed from the clock on each tick instead of being
        // decremented, so a late frame does not make it drift. For example, with end 1091 starting
        // at 1089 it shows 2, 1 and 0, then exits. If the end has already passed, the loop is
        // skipped and the refresh is requested at once.
        int sec = end_time - DataConvert.DateTimeToInt(System.DateTime.Now);
        while(sec > 0) {
            sec = end_time - DataConvert.DateTimeToInt(System.DateTime.Now);
            if(sec < 0) {
                sec = 0;
            }
            event_time.text = U3dCmn.GetTimeStrFromSec(sec);
            yield return new WaitForSeconds(1.0f);
        }
        // The reply to this request rebuilds the open list, which destroys this row and its
        // coroutine.
        EventManager.Instance.GetEventStatusArray(false);
    }

    // 等待时间倒计时
    private IEnumerator WaitCountdown(int end_time)
    {
        // Tip 348 is used as a format string, with {0} replaced by the remaining time text.
        string wait_str = U3dCmn.GetWarnErrTipFromMB(348);
        int sec = end_time - DataConvert.DateTimeToInt(System.DateTime.Now);
        while(sec > 0) {
            sec = end_time - DataConvert.DateTimeToInt(System.DateTime.Now);
            if(sec < 0) {
                sec = 0;
            }
            wait_time_label.text = string.Format(wait_str, U3dCmn.GetTimeStrFromSec(sec));
            yield return new WaitForSeconds(1.0f);
        }
        EventManager.Instance.GetEventStatusArray(false);
    }
}
