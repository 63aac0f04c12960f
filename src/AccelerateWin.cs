/*
 * Runs the acceleration popup for one timed event. OpenWindow instantiates the prefab, and
 * InitialData must then be called to store the event, restart the Countdown coroutine and rebuild
 * the item list. Countdown refreshes the time, progress bar and instant-accelerate cost once a
 * second, and closes the window when time runs out. Results from AccelerateManager come back
 * through InstantAccRst, which closes the window, or AccUseItemRst, which shortens the end time
 * and rebuilds everything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AccelerateWin : MonoBehaviour {

    // ui control
    public GameObject acc_item;
    public UIDraggablePanel acc_panel;
    public UIGrid acc_grid;
    public UILabel time_label;
    public UISlider time_slider;
    public UILabel diamond_label;
    public UILabel instant_diamond_label;

    // data
    private uint now_end_time;
    private uint now_total_time;
    /// <summary>
    /// Static so AccItem rows can read the current event; a later InitialData call overwrites it
    /// for all rows.
    /// </summary>
    public static ulong now_event_id = 0;
    public static uint now_event_type = 0;



    // Use this for initialization
    void Awake () {
        // Any device type other than iPhone or iPad keeps the prefab's own scale.
        if (U3dCmn.GetDeviceType()==CMNCMD.DEVICE_TYPE.IPHONE) {
            transform.localScale = CommonData.iphonescale;
        }else if (U3dCmn.GetDeviceType()==CMNCMD.DEVICE_TYPE.IPAD) {
            transform.localScale = CommonData.ipadscale;
        }
	}

    void Start()
    {

    }

    public static GameObject OpenWindow()
    {
        GameObject win_go = U3dCmn.GetObjFromPrefab("AccelerateWin/AccelerateWin");
        if (win_go != null) {
            // The z depth taken from CommonData here is given back by DismissPanel through
            // SubDepth, so every open must end in a dismiss.
            win_go.transform.localPosition=new Vector3(0f,0f,CommonData.GetDepth());
        }
        return win_go;
    }

    void DismissPanel()
    {
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(gameObject);
    }
    // action
    public void InitialData(uint end_time, uint total_time, ulong event_id,uint event_type)
    {
        diamond_label.text=CommonData.player_online_info.Diamond.ToString();
        now_end_time = end_time;
        now_event_id = event_id;
        now_total_time = total_time;
        now_event_type = event_type;
        // Stopping by name first keeps repeated InitialData calls from running two countdowns at
        // once.
        StopCoroutine("Countdown");
        StartCoroutine("Countdown");
        // Old rows are cleared so that a repeat call, such as one from AccUseItemRst, shows fresh
        // owned counts.
        U3dCmn.DeleteChildObj(acc_grid.gameObject);
        int item_order = 0;
        List<GAMECMD.ItemUnit> have_item_data = new List<GAMECMD.ItemUnit>();
        List<ItemInfo> not_have_item_data = new List<ItemInfo>();
        // Owned items and unowned shop items come back in separate lists. Each list is sorted by
        // ascending id, and the owned list is laid out first.
        ItemsManager.instance.GetItemBySort(1, ref have_item_data, ref not_have_item_data);
        have_item_data.Sort(SortItemUnit);
        not_have_item_data.Sort(SortItemInfo);
        for (int i = 0, count = have_item_data.Count; i < count; ++i)
        {
            // The counter runs on across both loops, so names are zero-padded in list order, for
            // example 3 gives "item03".
            string itemName = string.Format("item{0:D2}", item_order);
            GameObject itemgo = NGUITools.AddChild(acc_grid.gameObject, acc_item);
            itemgo.name = itemName;
            itemgo.GetComponent<AccItem>().InitialHaveItem(have_item_data[i]);
            item_order++;
        }
        for (int i = 0, count = not_have_item_data.Count; i < count; ++i)
        {
            string itemName = string.Format("item{0:D2}", item_order);
            GameObject itemgo = NGUITools.AddChild(acc_grid.gameObject, acc_item);
            itemgo.name = itemName;
            itemgo.GetComponent<AccItem>().InitialNotHaveItem(not_have_item_data[i]);
            item_order++;
        }
        acc_grid.Reposition();
    }

    IEnumerator Countdown()
    {
        // This value is the seconds left; if it is already 0 or less, the loop is skipped and the
        // window closes at once.
        int sec=(int)(now_end_time - DataConvert.DateTimeToInt(System.DateTime.Now));
        while (sec>0)
        {
            sec = (int)(now_end_time - DataConvert.DateTimeToInt(System.DateTime.Now));

            time_label.text = U3dCmn.GetTimeStrFromSec(sec);
            // The cost is a count of UnitTime blocks times UnitCost, and that total is then passed
            // through the discount before it is shown.
            int acc_diamond=Mathf.CeilToInt(sec / CommonMB.Accelerate_Info.UnitTime) * CommonMB.Accelerate_Info.UnitCost;
            instant_diamond_label.text = U3dCmn.GetAccelerateDiscount(acc_diamond).ToString();
            float progress = 1f;
            if (now_total_time!=0) {
                // The bar shows the elapsed fraction; for example, a total of 100 with 25 seconds
                // left gives 0.75.
                progress = 1f - sec / (float)now_total_time;
            }
            time_slider.sliderValue = progress;
            yield return new WaitForSeconds(1.0f);
        }
        time_slider.sliderValue = 1;
        time_label.text=string.Empty;
        DismissPanel();
    }

    // BUTTON

    public void InstantAcc()
    {
        AccelerateManager.Instance.InstantAcc(now_event_id, now_event_type);
    }

    // action result
    public void InstantAccRst()
    {
        time_slider.sliderValue = 1;
        time_label.text = string.Empty;
        DismissPanel();
    }

    public void AccUseItemRst(uint acc_time)
    {
        now_end_time -= acc_time;
        // Re-entering InitialData restarts the countdown from the shortened end time and reloads
        // the item rows.
        InitialData(now_end_time, now_total_time,now_event_id,now_event_type);
    }


    /// <summary>
    /// Comparer for ascending id order: it returns -1, 1, or 0 when the ids are equal.
    /// </summary>
    public int SortItemUnit(GAMECMD.ItemUnit data1, GAMECMD.ItemUnit data2) {
        int sort = 0;

        if (data1.nExcelID1 < data2.nExcelID1)
        {
            sort = -1;
        }
        else if (data1.nExcelID1 > data2.nExcelID1)
        {
            sort = 1;
        }
        return sort;

    }

    /// <summary>
    /// Same ascending id comparison as SortItemUnit, applied to the unowned shop items.
    /// </summary>
    public int SortItemInfo(ItemInfo data1, ItemInfo data2)
    {
        int sort = 0;

        if (data1.ExcelID < data2.ExcelID)
        {
            sort = -1;
        }
        else if (data1.ExcelID > data2.ExcelID)
        {
            sort = 1;
        }
        return sort;
    }
}
