/*
 * Shows the alliance crystal caves as a scrollable list, with a reset countdown, a buff countdown
 * and an event description. InitialData takes the description from entry 1 of
 * CommonMB.AllianceCrystalCaveDesc_Map and restarts both countdowns from
 * AllianceCrystalManager.Instance. It picks the buff text from the first cave's attack or defense
 * buff. It then rebuilds the grid with one item per cave. When either countdown reaches zero, it
 * asks the manager for the cave list again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AllianceCrystalWin : MonoBehaviour
{
    public UIDraggablePanel cave_panel;
    public UIGrid cave_grid;
    public GameObject cave_item;
    public UILabel cave_reset_label;
    public UILabel buff_time_label;
    public UILabel event_desc_label;
    /// <summary>
    /// The buff as a whole percent, e.g. a buff of 0.25 is stored as 25.
    /// </summary>
    public uint buff_value = 0;
    /// <summary>
    /// Format with buff_value as argument 0 and the time text as argument 1; set only when the cave
    /// list is non-empty.
    /// </summary>
    private string buff_time_str;

    void Awake()
    {
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            transform.localScale = CommonData.ipadscale;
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
        GameObject pWinObj = U3dCmn.GetObjFromPrefab("AllianceCrystal/AllianceCrystalWin");
        if (pWinObj != null)
        {
            pWinObj.transform.localPosition = new Vector3(0f, 0f, CommonData.GetDepth());
        }

        return pWinObj;
    }

    private void DismissPanel()
    {
        CommonData.SubDepth(this.transform.localPosition.z);
        GameObject.Destroy(this.gameObject);
    }

    public void InitialData()
    {
        // If key 1 is missing, the description label keeps its previous text.
        if (CommonMB.AllianceCrystalCaveDesc_Map.Contains(1))
        {
            AllianceCrystalCaveDesc acd = (AllianceCrystalCaveDesc)CommonMB.AllianceCrystalCaveDesc_Map[1];
            event_desc_label.text = acd.EventDesc;
        }
        // Both loops were started by name, so these string stops end any earlier run before a new
        // one starts.
        StopCoroutine("ResetCountdown");
        StopCoroutine("BuffCountdown");
        StartCoroutine("ResetCountdown", AllianceCrystalManager.Instance.reset_time);
        if (AllianceCrystalManager.Instance.CrystalCaveList.Count > 0)
        {
            // The attack buff takes priority; the defense buff is used only when the attack value
            // is not positive.
            if (AllianceCrystalManager.Instance.CrystalCaveList[0].fAtkBuf5 > 0)
            {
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
                // With no buff, the countdown writes empty text.
                buff_time_str = "";
            }
            StartCoroutine("BuffCountdown", AllianceCrystalManager.Instance.buff_time);
        }

        //list
        U3dCmn.DeleteChildObj(cave_grid.gameObject);
        int page_index = 0;
        int array_num = AllianceCrystalManager.Instance.CrystalCaveList.Count;
        for (int i = 0; i < array_num; i++)
        {
            GameObject newItem = NGUITools.AddChild(cave_grid.gameObject, cave_item);
            // page_index always equals i, so items are named item00, item01 and so on.
            newItem.name = string.Format("item{0:D2}", page_index);
            newItem.GetComponent<AllianceCrystalCave>().InitialData(
                AllianceCrystalManager.Instance.CrystalCaveList[i]);
            page_index++;
        }
        // Reposition lays out the new children; ResetPosition scrolls the panel back to its start
        // now that the content has changed.
        cave_grid.Reposition();
        cave_panel.ResetPosition();
    }

    IEnumerator ResetCountdown(int end_time)
    {
        string cave_reset_str = U3dCmn.GetWarnErrTipFromMB(405);
        cave_reset_label.text = string.Format(cave_reset_str, string.Empty);
        // Remaining seconds are recomputed from the clock each tick; an end time already past
        // skips straight to 0s and the refetch.
        int sec = end_time - DataConvert.DateTimeToInt(DateTime.Now);
        while (sec > 0)
        {
            sec = end_time - DataConvert.DateTimeToInt(DateTime.Now);
            if (sec < 0)
            {
                sec = 0;
            }
            cave_reset_label.text = string.Format(cave_reset_str, U3dCmn.GetTimeStrFromSec(sec));
            yield return new WaitForSeconds(1.0f);
        }
        cave_reset_label.text = string.Format(cave_reset_str, "0s");
        // Requests the cave list again once the reset time is reached.
        AllianceCrystalManager.Instance.GetCrystalCave(false);
    }

    IEnumerator BuffCountdown(int end_time)
    {
        buff_time_label.text = string.Empty;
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
        // The buff countdown also requests the cave list when it ends, separately from the reset
        // countdown.
        AllianceCrystalManager.Instance.GetCrystalCave(false);
    }
}
