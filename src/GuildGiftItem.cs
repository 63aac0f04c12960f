/*
 * One gift row. It counts down the gift's remaining time and, when the time runs out, asks
 * GuildManager to fetch the gift list again. The open button claims the gift by the event id
 * stored in InitialData.
 */
using UnityEngine;
using System.Collections;

public class GuildGiftItem : MonoBehaviour
{
    public UISprite box_icon;
    public UILabel time_label;
    public UIImageButton open_btn;

    GAMECMD.RechargeGuildAward now_data;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitialData(GAMECMD.RechargeGuildAward data)
    {
        now_data = data;
        // Any running countdown is stopped first, so calling InitialData again does not leave two
        // timers writing the label. Stopping by name works here because the coroutine is started
        // with its name as a string.
        StopCoroutine("Countdown");
        StartCoroutine("Countdown", (int)data.nLeftTime2);
    }
    IEnumerator Countdown(int left_time)
    {
        // The end time is fixed once, and each tick recomputes what is left from the clock, so
        // slow frames do not add drift. For example, with 90 seconds left the label reads about 89
        // one second later.
        int end_time = DataConvert.DateTimeToInt(System.DateTime.Now) + left_time;
        int sec = left_time;
        while (sec > 0)
        {
            sec = end_time - DataConvert.DateTimeToInt(System.DateTime.Now);
            // A negative remainder is not shown; the loop ends once it reaches 0 or below. A
            // starting time of 0 skips the loop and refreshes at once.
            if (sec >= 0)
            {
                time_label.text = U3dCmn.GetTimeStrFromSec( sec );
            }
            yield return new WaitForSeconds(1.0f);
        }
        time_label.text = string.Empty;
        GuildManager.instance.GetGiftList( false );
    }

    public void OpenGift()
    {
        GuildManager.instance.ClaimAllianceGift(now_data.nEventID1);
    }
}
