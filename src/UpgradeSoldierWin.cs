/*
 * Runs a window that upgrades a chosen number of soldiers from their level to the next. OpenWindow
 * instantiates the prefab at the next UI depth, and DismissPanel hands that depth back and
 * destroys the window. InitialData must be called next: it loads the current and next level data,
 * fills the labels, and caps the count by both affordability and owned soldiers. The slider and
 * the text input are kept in step by OnSliderChange and InPutChange, and each calls
 * RefreshResourceUI to reprice the count. UpgradeSoldier and InstantUpgradeSoldier read the same
 * count and send the request through SoldierManager.
 */
using System;
using UnityEngine;

public class UpgradeSoldierWin : MonoBehaviour
{
    public UILabel need_iron_label;
    public UILabel now_iron_label;
    public UILabel need_oil_label;
    public UILabel now_oil_label;
    public UILabel need_silicon_label;
    public UILabel now_silicon_label;
    public UILabel need_gold_label;
    public UILabel now_gold_label;
    public UILabel diamond_label;
    public UILabel have_soldier_num;
    public UILabel next_have_soldier_num;
    public UILabel from_soldier_label;
    public UILabel to_soldier_label;
    public UILabel time_label;
    public UILabel instant_diamond_label;
    public UISprite from_soldier_icon;
    public UISprite to_soldier_icon;
    public UISlider num_slider;
    public UILabel train_time_label;
    public UIInput updgrade_num_input;
    public UIImageButton upgrade_btn;
    public GameObject develop_point_obj;
    public UILabel develop_point_label;

    /// <summary>
    /// Upper bound of the selectable count; the slider's 0..1 range is scaled by it. When nothing
    /// can be upgraded it is forced to 1.
    /// </summary>
    uint max_soldier_num;
    SoldierMBInfo now_soldier_info = new SoldierMBInfo();
    SoldierMBInfo next_soldier_info = new SoldierMBInfo();
    BarrackInfo now_barrack_info;

    /// <summary>
    /// Only iPhone and iPad get a device-specific scale; any other device keeps the prefab's scale.
    /// </summary>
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

        GameObject obj = U3dCmn.GetObjFromPrefab("Army/UpgradeSoldierWin");

        if (obj != null)
        {
            // The z depth comes from CommonData.GetDepth, and DismissPanel returns that same z
            // through SubDepth.
            obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }
        return obj;
    }

    void DismissPanel()
    {
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(gameObject);
    }

    public void InitialData(SoldierMBInfo soldier_info)
    {
        // The barrack at BuildingManager.BarrackLevel supplies TrainAcc, which RefreshResourceUI
        // uses to shorten the training time.
        now_barrack_info = U3dCmn.GetBarrackInfo(BuildingManager.BarrackLevel);
        now_soldier_info = soldier_info;
        next_soldier_info = U3dCmn.GetSoldierInfoFromMb(soldier_info.ExcelID, soldier_info.Level + 1);

        GAMECMD.ArmyUnit now_soldier = SoldierManager.instance.GetMySoldierInfo((uint)soldier_info.ExcelID, (uint)soldier_info.Level);
        GAMECMD.ArmyUnit next_soldier = SoldierManager.instance.GetMySoldierInfo((uint)next_soldier_info.ExcelID, (uint)next_soldier_info.Level);

        from_soldier_icon.spriteName = U3dCmn.GetIconFromSoldierID(soldier_info.ExcelID, soldier_info.Level);
        from_soldier_label.text = soldier_info.Name;
        to_soldier_label.text = next_soldier_info.Name;
        to_soldier_icon.spriteName = U3dCmn.GetIconFromSoldierID(next_soldier_info.ExcelID, next_soldier_info.Level);
        have_soldier_num.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), now_soldier.nNum3);
        next_have_soldier_num.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), next_soldier.nNum3);
        num_slider.sliderValue = 0;
        updgrade_num_input.text = "0";
        instant_diamond_label.text = "0"; ;
        time_label.text = "00:00:00";
        diamond_label.text = CommonData.player_online_info.Diamond.ToString();
        now_iron_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Iron);
        now_oil_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Oil);
        now_silicon_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Silicon);
        now_gold_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Gold);


        max_soldier_num = GetMaxTrainNum();
        // The count is the smaller of what resources allow and what is owned: if resources allow 6
        // but nNum3 is 4, max_soldier_num becomes 4.
        max_soldier_num = max_soldier_num < now_soldier.nNum3 ? max_soldier_num : now_soldier.nNum3;
        if (max_soldier_num > 0)
        {
            upgrade_btn.GetComponent<Collider>().enabled = true;
            upgrade_btn.target.spriteName = "button1";
            num_slider.sliderValue = 0;
            updgrade_num_input.text = "0";
        }
        else
        {
            // With nothing upgradeable the button is disabled, but max is set to 1 and the input
            // to 1 so the refresh below still shows the price of a single soldier.
            upgrade_btn.GetComponent<Collider>().enabled = false;
            upgrade_btn.target.spriteName = "button_disable";
            max_soldier_num = 1;
            updgrade_num_input.text = "1";
            num_slider.sliderValue = 1;
            RefreshResourceUI();


        }

    }

    void OnSliderChange()
    {
        // The product is truncated: a slider value of 0.5 with max 7 gives 3.5, which becomes 3.
        int num = (int)(num_slider.sliderValue * max_soldier_num);
        updgrade_num_input.text = num.ToString();
        RefreshResourceUI();
    }

    void InPutChange()
    {
        // Non-numeric text, or a max of zero, resets both controls to 0 without repricing.
        if (!U3dCmn.IsNumeric(updgrade_num_input.text) || max_soldier_num == 0)
        {
            updgrade_num_input.text = "0";
            num_slider.sliderValue = 0;
            return;
        }
        uint num = uint.Parse(updgrade_num_input.text);
        // Entries over the cap are clamped: typing 12 with max 6 leaves 6 in the box and sets the
        // slider to 1.0.
        if (num > max_soldier_num)
        {
            num = max_soldier_num;
        }
        float slider_value = (float)num / (float)max_soldier_num;
        num_slider.sliderValue = slider_value;
        updgrade_num_input.text = num.ToString();
        RefreshResourceUI();

    }

    uint GetMaxTrainNum()
    {
        // The per-soldier cost of each resource is the next level's cost minus the current level's
        // cost.
        uint need_iron = (uint)(next_soldier_info.Iron - now_soldier_info.Iron);
        uint need_oil = (uint)(next_soldier_info.Oil - now_soldier_info.Oil);
        uint need_silicon = (uint)(next_soldier_info.Silicon - now_soldier_info.Silicon);
        uint need_gold = (uint)(next_soldier_info.Gold - now_soldier_info.Gold);

        // A resource whose step is zero does not limit the count, and is never divided by.
        uint max_iron = need_iron == 0 ? uint.MaxValue : CommonData.player_online_info.Iron / need_iron;
        uint max_oil = need_oil == 0 ? uint.MaxValue : CommonData.player_online_info.Oil / need_oil;
        uint max_silicon = need_silicon == 0 ? uint.MaxValue : CommonData.player_online_info.Silicon / need_silicon;
        uint max_gold = need_gold == 0 ? uint.MaxValue : CommonData.player_online_info.Gold / need_gold;
        // The result is the count the scarcest resource allows. For example, a step of 40 iron
        // with 250 iron gives 6, and if oil allows only 3 the result is 3.
        uint num = Math.Min(Math.Min(Math.Min(max_iron, max_oil), max_silicon), max_gold);

        return num;
    }

    void RefreshResourceUI()
    {
        uint num = 0;
        uint need_iron = (uint)(next_soldier_info.Iron - now_soldier_info.Iron);
        uint need_oil = (uint)(next_soldier_info.Oil - now_soldier_info.Oil);
        uint need_silicon = (uint)(next_soldier_info.Silicon - now_soldier_info.Silicon);
        uint need_gold = (uint)(next_soldier_info.Gold - now_soldier_info.Gold);
        uint need_time = (uint)(next_soldier_info.TrainTime - now_soldier_info.TrainTime);
        // Looks up the next level again by ExcelID and Level + 1; its InstantTrainDiamond and
        // DevelopPoint are the values the diamond and develop-point steps below subtract from.
        SoldierMBInfo now_mb_info = U3dCmn.GetSoldierInfoFromMb(now_soldier_info.ExcelID, now_soldier_info.Level + 1);
        float need_diamond = 0;
        if (next_soldier_info.InstantTrainDiamond > 0) //升级需要钻石大于0 ，则说明可以用钻石直接升级
        {
            need_diamond = (now_mb_info.InstantTrainDiamond - now_soldier_info.InstantTrainDiamond);
        }
        // The count is 0 unless the input parses to a positive number, so the totals then show
        // zero.
        if (U3dCmn.IsNumeric(updgrade_num_input.text) && uint.Parse(updgrade_num_input.text) > 0)
        {
            num = uint.Parse(updgrade_num_input.text);
        }
        uint total_iron = need_iron * num;
        uint total_oil = need_oil * num;
        uint total_silicon = need_silicon * num;
        uint total_gold = need_gold * num;
        // The affordability check uses one more than the selected count: with a step of 40, a
        // count of 6 and 250 iron, 280 exceeds 250 and iron is shown in red.
        uint next_num_iron = need_iron * (num + 1);
        uint next_num_oil = need_oil * (num + 1);
        uint next_num_silicon = need_silicon * (num + 1);
        uint next_num_gold = need_gold * (num + 1);

        diamond_label.text = CommonData.player_online_info.Diamond.ToString(); ;
        need_iron_label.text = U3dCmn.GetNumStr(total_iron);
        need_oil_label.text = U3dCmn.GetNumStr(total_oil);
        need_silicon_label.text = U3dCmn.GetNumStr(total_silicon);
        need_gold_label.text = U3dCmn.GetNumStr(total_gold);
        if (next_num_iron <= CommonData.player_online_info.Iron)
        {
            now_iron_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Iron);
        }
        else
        {
            // NGUI color markup wraps the amount the player holds, and [-] ends the color.
            now_iron_label.text = "[FF0000]" + U3dCmn.GetNumStr(CommonData.player_online_info.Iron) + "[-]";
        }
        if (next_num_oil <= CommonData.player_online_info.Oil)
        {
            now_oil_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Oil);
        }
        else
        {
            now_oil_label.text = "[FF0000]" + U3dCmn.GetNumStr(CommonData.player_online_info.Oil) + "[-]";
        }
        if (next_num_silicon <= CommonData.player_online_info.Silicon)
        {
            now_silicon_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Silicon);
        }
        else
        {
            now_silicon_label.text = "[FF0000]" + U3dCmn.GetNumStr(CommonData.player_online_info.Silicon) + "[-]";
        }
        if (next_num_gold <= CommonData.player_online_info.Gold)
        {
            now_gold_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Gold);
        }
        else
        {
            now_gold_label.text = "[FF0000]" + U3dCmn.GetNumStr(CommonData.player_online_info.Gold) + "[-]";
        }

        // Time is the per-soldier difference divided by (1 + TrainAcc) and then times the count,
        // rounded up; a difference of 30 with TrainAcc 1 and a count of 3 gives 45 seconds.
        int train_time = Mathf.CeilToInt(1.0f * need_time / (1 + now_barrack_info.TrainAcc) * num);
        train_time_label.text = U3dCmn.GetTimeStrFromSec(train_time);

        float cost_diamond = need_diamond * num;
        // CeilToInt rounds any fractional total up, so 7.5 would show as 8.
        int round_cost_diamond = Mathf.CeilToInt(cost_diamond);
        instant_diamond_label.text = round_cost_diamond.ToString();

        //主公发展
        if (develop_point_obj != null)
        {
            // The develop-point badge appears only while the event manager has started and the
            // TRAINTROOPS event is open; its value is the count times the per-level DevelopPoint
            // difference, rounded down.
            if (RiseofEmpireManager.Instance.start_event && U3dCmn.IsEventOpenOfRiseofEmpire(CMNCMD.RISEOFEMPIRE_EVENT_TYPE.TRAINTROOPS))
            {
                develop_point_obj.SetActive(true);
                develop_point_label.text = "+" + Mathf.FloorToInt(num * (now_mb_info.DevelopPoint - now_soldier_info.DevelopPoint));
            }
            else
            {
                develop_point_obj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The count is read the same way RefreshResourceUI reads it; a zero count shows message 154
    /// and sends nothing. Otherwise the request names the type, BarrackWin.AutoID, the current
    /// level, the next level and the count.
    /// </summary>
    void UpgradeSoldier()
    {
        uint num = 0;
        if (U3dCmn.IsNumeric(updgrade_num_input.text) && uint.Parse(updgrade_num_input.text) > 0)
        {
            num = uint.Parse(updgrade_num_input.text);
        }
        if (num <= 0)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(154));
            return;
        }
        SoldierManager.instance.UpgradeSoldier((uint)(now_soldier_info.ExcelID), BarrackWin.AutoID, (uint)now_soldier_info.Level, (uint)(now_soldier_info.Level + 1), num);
    }

    /// <summary>
    /// Follows the same count and warning path as UpgradeSoldier, but the instant request passes
    /// only the current level.
    /// </summary>
    void InstantUpgradeSoldier()
    {
        uint num = 0;
        if (U3dCmn.IsNumeric(updgrade_num_input.text) && uint.Parse(updgrade_num_input.text) > 0)
        {
            num = uint.Parse(updgrade_num_input.text);
        }
        if (num <= 0)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(154));
            return;
        }
        SoldierManager.instance.InstantUpgradeSoldier((uint)(now_soldier_info.ExcelID), BarrackWin.AutoID, (uint)now_soldier_info.Level, num);
    }


}
