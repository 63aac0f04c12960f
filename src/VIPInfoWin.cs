/*
 * A VIP window with two tabs: a level track and a privileges table. Awake scales it for iPhone or
 * iPad, then builds one track marker per entry of CommonMB.VipRightInfo_Map, sorted by key.
 * OpenWindow creates the window from a prefab at the next depth and calls InitialData.
 * InitialData, also reached through ChangePanel, fills only the checked tab. The level tab places
 * the player's progress on the track, and the description tab rebuilds one VIPDescItem column per
 * level. DismissPanel gives the depth back and destroys the window.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// VIP 等级经验信息
/// </summary>
public class VIPInfoWin : MonoBehaviour
{
    /// <summary>
    /// vip等级页签
    /// </summary>
    public UICheckbox vip_tab;

    /// <summary>
    /// vip等级对象整体容器
    /// </summary>
    public GameObject vip_level_obj;

    /// <summary>
    /// vip等级占位
    /// </summary>
    public GameObject vip_level_item;

    /// <summary>
    /// vip当前经验
    /// </summary>
    public GameObject vip_now_exp;

    /// <summary>
    /// 连续登陆
    /// </summary>
    public UILabel continuous_login_label;

    /// <summary>
    /// 下次登陆获得
    /// </summary>
    public UILabel next_login_exp_label;

    /// <summary>
    /// vip当前经验进度
    /// </summary>
    public UISlider vip_exp_slider;
    
    /// <summary>
    /// vip描述页签
    /// </summary>
    public UICheckbox desc_tab;

    /// <summary>
    /// vip描述整体容器
    /// </summary>
    public GameObject vip_desc_obj;

    /// <summary>
    /// vip描述子项
    /// </summary>
    public GameObject vip_desc_item;

    /// <summary>
    /// Total points of the last level in sorted key order, set in InitialVipLevelData.
    /// </summary>
    private int top_vip_exp;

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
        // The track markers are built once here, whereas InitialData rebuilds the description
        // columns on every call.
        InitialVipLevelData();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public static GameObject OpenWindow()
    {
        GameObject win_obj = U3dCmn.GetObjFromPrefab("VIP/VIPInfoWin");
        if (win_obj != null)
        {
            // The z value comes from CommonData.GetDepth. DismissPanel hands the same z back
            // through SubDepth.
            win_obj.transform.localPosition = new Vector3(0f, 0f, CommonData.GetDepth());
            win_obj.GetComponent<VIPInfoWin>().InitialData();
        }
        return win_obj;
    }

    void DismissPanel()
    {
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(gameObject);
    }

    void InitialVipLevelData()
    {
        // Keys are sorted so the markers run left to right in ascending key order. Item names use
        // the index i, while the Name label shows vip_info.VipLevel.
        ArrayList vip_key_list = new ArrayList(CommonMB.VipRightInfo_Map.Keys);
        vip_key_list.Sort();
        for (int i = 0, count = vip_key_list.Count; i < count; ++i)
        {
            VipRightInfo vip_info = (VipRightInfo)CommonMB.VipRightInfo_Map[vip_key_list[i]];
            string name = string.Format("VIP{0}", i);
            GameObject item_obj = NGUITools.AddChild(vip_level_obj, vip_level_item);
            item_obj.name = name;
            // Markers sit 36 units apart, so index 3 lands at x = 108.
            item_obj.transform.localPosition = new Vector3(i * 36, 0f, 0f);            
            U3dCmn.GetChildObjByName(item_obj, "Name").GetComponent<UILabel>().text = "VIP" + vip_info.VipLevel;
            U3dCmn.GetChildObjByName(item_obj, "Exp").GetComponent<UILabel>().text = "(" + U3dCmn.GetNumStr((uint)vip_info.TotalVipCount) + ")";
            // After sorting, the last entry holds the top level's total.
            if (i == count - 1)
            {
                top_vip_exp = vip_info.TotalVipCount;
            }
        }
    }

    public void ChangePanel()
    {
        InitialData();
    }

    public void InitialData()
    {
        // Only the checked tab is filled. If neither tab is checked, nothing changes.
        if (vip_tab.isChecked)
        {
            float vip = CalculateVIP(CommonData.player_online_info.VipPoint);
            vip_exp_slider.sliderValue = vip;
            // The marker uses the slider's value times 360, so 0.25 puts it at x = 90.
            vip_now_exp.transform.localPosition = new Vector3(vip * 360f, 0f, 0f);
            U3dCmn.GetChildObjByName(vip_now_exp, "Exp").GetComponent<UILabel>().text = CommonData.player_online_info.VipPoint.ToString();
            continuous_login_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(213), CommonData.player_online_info.ContinuesLoginDay);
            // Looks up the reward for the next consecutive day. For example, a player on a 4-day
            // streak sees the reward for day 5.
            ContinuesLoginReward next_reward = U3dCmn.GetNextDayReward((CommonData.player_online_info.ContinuesLoginDay + 1));
            next_login_exp_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(281), next_reward.VipPoint);
        }
        else if (desc_tab.isChecked)
        {
            ArrayList vip_key_list = new ArrayList(CommonMB.VipRightInfo_Map.Keys);
            vip_key_list.Sort();
            // Old columns are removed first, so repeated calls don't stack duplicate items.
            U3dCmn.DeleteChildObj(vip_desc_obj);
            for (int i = 0, count = vip_key_list.Count; i < count; ++i)
            {
                GameObject item_obj = NGUITools.AddChild(vip_desc_obj, vip_desc_item);
                // D2 pads the index to two digits, giving item00, item01 and so on up to item10.
                item_obj.name = string.Format("item{0:D2}", i);
                item_obj.transform.localPosition = new Vector3(i * 30, 0f, 0f);
                VipRightInfo vip_info = (VipRightInfo)CommonMB.VipRightInfo_Map[vip_key_list[i]];
                item_obj.GetComponent<VIPDescItem>().InitialData(vip_info);
            }
        }
    }

    void UprageVIP()
    {
        RechargeWinApple.OpenWindow();
    }

    /// <summary>
    /// Maps progress onto a 0..1 track where each level takes a tenth. The result reaches 1.0 at
    /// level 10. The value is computed from player_online_info.VipPoint.
    /// </summary>
    public float CalculateVIP(uint point)
    {
        float load_vip = CommonData.player_online_info.Vip / 10.0f;
        int now_vip_exp = U3dCmn.GetVipInfo((int)CommonData.player_online_info.Vip).TotalVipCount;
        int next_vip_exp = U3dCmn.GetVipInfo((int)CommonData.player_online_info.Vip + 1).TotalVipCount;
        // When the next level's TotalVipCount is 0, there is no band above, so the result stays
        // at the current level.
        if (next_vip_exp == 0)
        {
            return load_vip;
        }
        // Worked example: Vip 2, current total 100, next total 300 and 200 points. That gives 0.2
        // + (200 - 100) / (300 - 100) * 0.1 = 0.25.
        float add_exp = (float)(CommonData.player_online_info.VipPoint - now_vip_exp) / (float)(next_vip_exp - now_vip_exp) * 0.1f;

        return load_vip + add_exp;
    }
}
