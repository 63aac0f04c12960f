/*
 * Shows the alliance crystal caves as a fixed map of markers, with two countdowns: one until the
 * caves reset and one for the active buff. Awake scales the window and moves the close button and
 * bars for the device. It then creates one hidden marker per stage at a fixed position under
 * cave_root. InitialData must run after Awake. It reads AllianceCrystalManager.Instance, restarts
 * both countdowns and takes the buff text from the first cave. It then shows one marker per cave
 * in list order and hides the rest. When either countdown reaches zero, it asks the manager for
 * the cave list again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AllianceCrystalScene : MonoBehaviour
{
    //high level
    public Transform close_obj;
    public Transform top_bar;
    public Transform bottom_bar;

    //cave
    public GameObject cave_root;
    public GameObject cave_item;
    /// <summary>
    /// Ten slots, matching the ten positions in Awake; a STAGE_MAX above 10 would index past both
    /// arrays.
    /// </summary>
    private GameObject[] cave_array = new GameObject[10];

    public GameObject bg_obj;
    public UILabel cave_reset_label;
    public UILabel buff_time_label;
    private uint now_stage = 1;
    /// <summary>
    /// The buff as a whole percent: the cave's fractional buff times 100, so 0.15 becomes 15.
    /// </summary>
    public uint buff_value = 0;
    private string stage_str = "Stage";
    /// <summary>
    /// Composite format passed to string.Format with buff_value as argument 0 and the remaining
    /// time text as argument 1; set only by InitialData.
    /// </summary>
    private string buff_time_str;

    void Awake()
    {
        // Stays 0 except on iPad, where the top bar moves up by 20 and the bottom bar moves down
        // by 20.
        float scroll_y_offset = 0;
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            transform.localScale = CommonData.iphonescale;
            if (U3dCmn.GetIphoneType() == CMNCMD.IPHONE_TYPE.IPHONE5)
            {
                close_obj.transform.localPosition += new Vector3(44, 0, 0);
            }
            else if (U3dCmn.GetIphoneType() == CMNCMD.IPHONE_TYPE.IPHONEX)
            {
                // Only the background's x scale changes; with offset 44 the factor is 284/284 = 1,
                // and with offset 0 it is 240/284, about 0.845.
                float scale = (DeviceUtils.offset + 240.0f) / 284.0f;
                bg_obj.transform.localScale = new Vector3(bg_obj.transform.localScale.x * scale, bg_obj.transform.localScale.y, bg_obj.transform.localScale.z);
                close_obj.transform.localPosition += new Vector3(DeviceUtils.offset, 0, 0);
                // Within the IPHONEX branch, a device for which IsIphoneX is true gets a further
                // 15 units to the left, after the offset shift.
                if (U3dCmn.IsIphoneX())
                {
                    close_obj.transform.localPosition += new Vector3(-15, 0, 0);
                }
            }
            else if (U3dCmn.GetIphoneType() == CMNCMD.IPHONE_TYPE.ANDROIDPHONE)
            {
                close_obj.transform.localPosition += new Vector3(DeviceUtils.offset, 0, 0);
            }
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            transform.localScale = CommonData.ipadscale;
            scroll_y_offset = 20;
        }

        // Only top_bar is checked, so bottom_bar must be assigned whenever top_bar is.
        if (top_bar != null)
        {
            top_bar.localPosition += new Vector3(0, scroll_y_offset, 0);
            bottom_bar.transform.localPosition -= new Vector3(0, scroll_y_offset, 0);
        }

        //cave
        if (cave_item != null && cave_root != null)
        {
            // Local positions under cave_root, indexed by stage: the marker for stage index i goes
            // to pos[i].
            Vector3[] pos = new Vector3[]
            {
                new Vector3(-198.5f, -61.7f, 0),
                new Vector3(-74.1f, -81.9f, 0),
                new Vector3(80.3f, -68.4f, 0),
                new Vector3(198, -33.6f, 0),
                new Vector3(77, 13.6f, 0),
                new Vector3(-63, 37.3f, 0),
                new Vector3(-195.7f, 74, 0),
                new Vector3(-87.7f, 132, 0),
                new Vector3(31.9f, 114.5f, 0),
                new Vector3(159, 132.6f, 0),
            };
            for (int i = 0; i < AllianceCrystalManager.STAGE_MAX; i++)
            {
                GameObject newItem = NGUITools.AddChild(cave_root, cave_item);
                // D2 pads the index, giving item00, item01 and so on.
                newItem.name = string.Format("item{0:D2}", i);
                newItem.transform.localPosition = pos[i];
                // Stages are numbered from 1, so index 0 gets star level 1.
                newItem.GetComponent<AllianceCrystalCave>().InitialStar(i + 1);
                // Markers start hidden; InitialData shows only those that have a cave entry.
                newItem.SetActive(false);
                cave_array[i] = newItem;
            }
        }
    }

    void Start()
    {
    }

    /////////////////////////////////////////////////////////////////////////
    //OpenWindow
    /////////////////////////////////////////////////////////////////////////
    public static GameObject OpenWindow()
    {
        // The z position comes from CommonData.GetDepth so the window layers above earlier ones;
        // DismissPanel returns the same z to SubDepth.
        GameObject pWinObj = U3dCmn.GetObjFromPrefab("AllianceCrystal/AllianceCrystalScene");
        if (pWinObj != null)
        {
            pWinObj.transform.localPosition = new Vector3(0f, 0f, CommonData.GetDepth());
        }

        return pWinObj;
    }

    private void DismissPanel()
    {
        // Relies on z still holding the value OpenWindow set; the depth is released before the
        // object is destroyed.
        CommonData.SubDepth(this.transform.localPosition.z);
        GameObject.Destroy(this.gameObject);
    }

    public void InitialData()
    {
        // StopCoroutine with a string stops only coroutines started by that same string, which is
        // why both are started by name. Stopping first keeps a repeated InitialData from running
        // two loops that write the same label.
        StopCoroutine("ResetCountdown");
        StopCoroutine("BuffCountdown");
        StartCoroutine("ResetCountdown", AllianceCrystalManager.Instance.reset_time);
        // With an empty list, no buff countdown starts and the buff label keeps whatever it showed
        // before.
        if (AllianceCrystalManager.Instance.CrystalCaveList.Count > 0)
        {
            if (AllianceCrystalManager.Instance.CrystalCaveList[0].fAtkBuf5 > 0)
            {
                // Attack is checked before defense, so if both are positive only the attack buff
                // is shown. For example, fAtkBuf5 0.2 gives buff_value 20; Convert.ToUInt32 rounds
                // to the nearest integer.
                buff_value = Convert.ToUInt32(AllianceCrystalManager.Instance.CrystalCaveList[0].fAtkBuf5 * 100);
                buff_time_str = U3dCmn.GetWarnErrTipFromMB(403);
            }
            else if (AllianceCrystalManager.Instance.CrystalCaveList[0].fDefBuf6 > 0)
            {
                buff_value = Convert.ToUInt32(AllianceCrystalManager.Instance.CrystalCaveList[0].fDefBuf6 * 100);
                buff_time_str = U3dCmn.GetWarnErrTipFromMB(404);
            }
            else
            {
                // An empty format makes the countdown write empty text. buff_value keeps the value
                // from any earlier call.
                buff_time_str = "";
            }
            StartCoroutine("BuffCountdown", AllianceCrystalManager.Instance.buff_time);
        }

        //cave
        int page_index = 0;
        int array_num = AllianceCrystalManager.Instance.CrystalCaveList.Count;
        for (int i = 0; i < array_num; i++)
        {
            // Caves beyond STAGE_MAX have no marker and are skipped.
            if (page_index < AllianceCrystalManager.STAGE_MAX)
            {
                cave_array[page_index].SetActive(true);
                cave_array[page_index].GetComponent<AllianceCrystalCave>().InitialData(
                AllianceCrystalManager.Instance.CrystalCaveList[i]);
            }
            page_index++;
        }
        for (int i = page_index; i < AllianceCrystalManager.STAGE_MAX; i++)
        {
            cave_array[i].SetActive(false);
        }
    }

    /// <summary>
    /// end_time is an absolute time on the DataConvert.DateTimeToInt scale. The remaining seconds
    /// are recomputed from the clock on every tick instead of being decremented, so late frames do
    /// not make the display drift.
    /// </summary>
    IEnumerator ResetCountdown(int end_time)
    {
        string cave_reset_str = U3dCmn.GetWarnErrTipFromMB(405);
        cave_reset_label.text = string.Format(cave_reset_str, string.Empty);
        int sec = end_time - DataConvert.DateTimeToInt(DateTime.Now);
        // If end_time has already passed, the loop is skipped: the label shows 0s and the refetch
        // is sent in the same call.
        while (sec > 0)
        {
            sec = end_time - DataConvert.DateTimeToInt(DateTime.Now);
            if (sec < 0)
            {
                // Clamped so a tick that overshoots the end shows zero rather than a negative
                // time.
                sec = 0;
            }
            cave_reset_label.text = string.Format(cave_reset_str, U3dCmn.GetTimeStrFromSec(sec));
            yield return new WaitForSeconds(1.0f);
        }
        cave_reset_label.text = string.Format(cave_reset_str, "0s");
        // Asks the manager for the cave list again once the reset time is reached.
        AllianceCrystalManager.Instance.GetCrystalCave(false);
    }

    IEnumerator BuffCountdown(int end_time)
    {
        buff_time_label.text = string.Empty;
        // The same clock-based countdown as ResetCountdown, keyed to the manager's buff_time.
        int sec = end_time - DataConvert.DateTimeToInt(DateTime.Now);
        while (sec > 0)
        {
            sec = end_time - DataConvert.DateTimeToInt(DateTime.Now);
            if (sec < 0)
            {
                sec = 0;
            }
            buff_time_label.text = string.Format(buff_time_str, buff_value, U3dCmn.GetTimeStrFromSec(sec));
            yield return new WaitForSeconds(1.0f);
        }
        buff_time_label.text = string.Format(buff_time_str, buff_value, "0s");
        // Both countdowns request the cave list when they end, so each expiry sends its own
        // request.
        AllianceCrystalManager.Instance.GetCrystalCave(false);
    }

    /// <summary>
    /// The static flag is set before SettingWin.OpenWindow, so it is already true when that window
    /// is created.
    /// </summary>
    private void OpenHelpWin()
    {
        SettingWin.OpenAllianceCrystal = true;
        SettingWin.OpenWindow();
    }
}
