/*
 * Handles the window that requests upgrading owned mechs to the table entry at Level + 5.
 * OpenWindow instantiates the prefab at a depth taken from CommonData, and DismissPanel gives that
 * depth back and destroys the window. InitialData must be called before the slider or input
 * handlers, because it loads the current and next mech rows, the upgrade cost row and the plant
 * row they read. The slider and input work as in TrainMechPanel, but the maximum is also capped by
 * how many of the current mech the player owns. RefreshResourceUI marks shortages with colour
 * markup in the label text rather than by changing the label colour.
 */
using UnityEngine;
using GAMEAPP;
using GAMECMD;
using CMNCMD;
using ERROR;
using SIMPLEGAMELIB;

public class UpgradeMechWin : MonoBehaviour
{
    public UISlider num_slider;
    public UIInput upgrade_num_input;
    public UILabel upgrade_time_label;

    public UIImageButton upgrade_btn;

    //资源大类数值
    public UILabel diamond_label;

    public UILabel need_iron_label;
    public UILabel now_iron_label;

    public UILabel need_oil_label;
    public UILabel now_oil_label;

    public UILabel need_silicon_label;
    public UILabel now_silicon_label;

    public UILabel need_gold_label;
    public UILabel now_gold_label;

    public UILabel now_medal_label;

    public UILabel cube_label;
    public UILabel now_cube_label;
    public UISprite cube_sprite;

    public UILabel have_mech_num;
    public UILabel next_have_mech_num;
    public UILabel from_mech_label;
    public UILabel to_mech_label;
    public UILabel time_label;
    public UISprite from_mech_icon;
    public UISprite to_mech_icon;

    public GameObject develop_point_obj;
    public UILabel develop_point_label;

    private MechPlantInfo now_mechplant_info;
    private int soldier_num = 0;
    /// <summary>
    /// Upper bound for the slider and input: the smaller of the affordable count and the owned
    /// count, or 1 when that is 0.
    /// </summary>
    private uint max_soldier_num = 0;

    private MechMBInfo now_mech_info;
    private MechMBInfo next_mech_info;
    /// <summary>
    /// Upgrade cost row for the Level + 5 entry. It supplies every per-unit cost, the cube item and
    /// UpgradeTime.
    /// </summary>
    private UpgradeMechInfo upgrade_mech_info;
    private SoldierMBInfo now_army_info = null;
    /// <summary>
    /// Together with now_army_info, used to show the development point gain as the difference
    /// between the two levels.
    /// </summary>
    private SoldierMBInfo next_army_info = null;
    void Awake()
    {
        // Scales the window from CommonData for each device type. Other device types keep the
        // prefab scale.
        if (U3dCmn.GetDeviceType() == DEVICE_TYPE.IPHONE)
        {
            transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == DEVICE_TYPE.IPAD)
        {
            transform.localScale = CommonData.ipadscale;
        }
        now_army_info = new SoldierMBInfo();
        next_army_info = new SoldierMBInfo();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Instantiates the prefab and places it at the depth handed out by CommonData.GetDepth.
    /// Callers must check for null, then call InitialData.
    /// </summary>
    public static GameObject OpenWindow()
    {
        GameObject win = U3dCmn.GetObjFromPrefab("Mech/UpgradeMechWin");
        if (win != null)
        {
            win.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
        }

        return win;
    }

    /// <summary>
    /// Returns this window's z depth to CommonData, which pairs with GetDepth in OpenWindow, and
    /// then destroys the window.
    /// </summary>
    void DismissPanel()
    {
        CommonData.SubDepth(transform.localPosition.z);
        Destroy(gameObject);
    }

    /// <summary>
    /// Loads every table row for the current mech and its Level + 5 target, then fills the names,
    /// icons, owned counts, stock and cube labels.
    /// </summary>
    public void InitialData(MechMBInfo mech_info)
    {
        now_mech_info = mech_info;
        now_mechplant_info = U3dCmn.GetMechPlantInfo(BuildingManager.MechPlantLevel);
        next_mech_info = U3dCmn.GetMechInfo(mech_info.ExcelID, mech_info.Level + 5);
        upgrade_mech_info = U3dCmn.GetUpgradeMechInfo(mech_info.ExcelID, mech_info.Level + 5);


        ArmyUnit now_soldier_info = SoldierManager.instance.GetMySoldierInfo((uint)mech_info.ExcelID, (uint)mech_info.Level);
        // The owned count of the target mech is shown next to the current one.
        ArmyUnit next_soldier_info = SoldierManager.instance.GetMySoldierInfo((uint)next_mech_info.ExcelID, (uint)next_mech_info.Level);

        SoldierDescInfo now_soldier_desc = U3dCmn.GetSoldierDescFromMb(mech_info.ExcelID, mech_info.Level);
        SoldierDescInfo next_soldier_desc = U3dCmn.GetSoldierDescFromMb(next_mech_info.ExcelID, next_mech_info.Level);

        now_army_info = U3dCmn.GetSoldierInfoFromMb(mech_info.ExcelID, mech_info.Level);
        next_army_info = U3dCmn.GetSoldierInfoFromMb(next_mech_info.ExcelID, next_mech_info.Level);

        from_mech_icon.spriteName = U3dCmn.GetIconFromSoldierID(mech_info.ExcelID, mech_info.Level);
        from_mech_label.text = now_soldier_desc.Name;
        to_mech_label.text = next_soldier_desc.Name;
        to_mech_icon.spriteName = U3dCmn.GetIconFromSoldierID(next_mech_info.ExcelID, next_mech_info.Level);

        have_mech_num.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), now_soldier_info.nNum3);
        next_have_mech_num.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), next_soldier_info.nNum3);

        num_slider.sliderValue = 0;
        upgrade_num_input.text = "0";
        // This label is set once here and is not updated by RefreshResourceUI.
        time_label.text = "00:00:00";

        diamond_label.text = System.Convert.ToString(CommonData.player_online_info.Diamond);
        now_iron_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Iron);
        now_oil_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Oil);
        now_silicon_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Silicon);
        now_gold_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Gold);

        // The cube item comes from the upgrade row, not the mech row.
        ItemInfo item_info = U3dCmn.GetItemInfo(this.upgrade_mech_info.CubeID);
        cube_sprite.spriteName = item_info.IconName;
        cube_label.text = item_info.Name;

        //计算最大机兵数
        max_soldier_num = GetMaxTrainNum();
        // Caps the affordable count by the owned count. For example, if 20 are affordable but 7
        // are owned, the max is 7.
        max_soldier_num = max_soldier_num < now_soldier_info.nNum3 ? max_soldier_num : now_soldier_info.nNum3;

        if (max_soldier_num > 0)
        {
            upgrade_btn.GetComponent<Collider>().enabled = true;
            upgrade_btn.target.spriteName = "button1";
            num_slider.sliderValue = 0;
            upgrade_num_input.text = "0";
        }
        else
        {
            // Nothing can be upgraded, so the button is disabled and the controls are forced to 1.
            // This shows the cost of a single upgrade with its shortages.
            upgrade_btn.GetComponent<Collider>().enabled = false;
            upgrade_btn.target.spriteName = "button_disable";
            max_soldier_num = 1;
            upgrade_num_input.text = "1";
            num_slider.sliderValue = 1;
            RefreshResourceUI();
        }
    }

    //on slider change
    void OnSliderChange()
    {
        // The slider fraction times the max is truncated, as in TrainMechPanel.
        int num = (int)(num_slider.sliderValue * max_soldier_num);
        upgrade_num_input.text = num.ToString();

        RefreshResourceUI();
    }

    //on input change
    void InPutChange()
    {
        if (!U3dCmn.IsNumeric(upgrade_num_input.text) || max_soldier_num == 0)
        {
            upgrade_num_input.text = "0";
            num_slider.sliderValue = 0;
        }
        else
        {
            // Typed counts above the max are clamped, and the slider is moved to match.
            uint num = System.UInt32.Parse(upgrade_num_input.text);
            if (num > max_soldier_num)
            {
                num = max_soldier_num;
            }
            float rate = (float)num / (float)max_soldier_num;
            num_slider.sliderValue = rate;
            upgrade_num_input.text = num.ToString();
            RefreshResourceUI();
        }
    }

    //计算当前最大机兵数
    uint GetMaxTrainNum()
    {
        //计算最大机兵数
        uint need_iron = upgrade_mech_info.Iron;
        uint need_oil = upgrade_mech_info.Oil;
        uint need_silicon = upgrade_mech_info.Silicon;
        uint need_gold = upgrade_mech_info.Gold;

        // A zero resource cost does not limit the count. Medal and CubeNum are divided without
        // this guard, so they must be nonzero.
        uint maxIron = need_iron == 0 ? uint.MaxValue : CommonData.player_online_info.Iron / need_iron;
        uint maxOil = need_oil == 0 ? uint.MaxValue : CommonData.player_online_info.Oil / need_oil;
        uint maxSilicon = need_silicon == 0 ? uint.MaxValue : CommonData.player_online_info.Silicon / need_silicon;
        uint maxGold = need_gold == 0 ? uint.MaxValue : CommonData.player_online_info.Gold / need_gold;

        //计算奖章及机甲件
        uint need_medal = upgrade_mech_info.Medal;
        uint nMedal = ItemsManager.instance.GetItem((uint)ItemExcelID.MEDAL).nNum2;
        // For example, 10 medals at 3 each allow 3 upgrades.
        uint max_medal = nMedal / need_medal;

        uint need_cube = upgrade_mech_info.CubeNum;
        uint nHaveCube = ItemsManager.instance.GetItem((uint)upgrade_mech_info.CubeID).nNum2;
        uint cube_num = nHaveCube / need_cube;

        // The smallest of the six limits. InitialData then applies the owned-count cap.
        uint max_num = (uint)System.Math.Min(System.Math.Min(System.Math.Min(System.Math.Min(System.Math.Min(maxIron, maxOil), maxSilicon), maxGold), max_medal), cube_num);

        return max_num;
    }

    //刷新各种资源需求及剩余
    //刷新训练时长
    void RefreshResourceUI()
    {
        // The count stays 0 for non-numeric or zero input.
        uint num = 0;
        uint need_iron = upgrade_mech_info.Iron;
        uint need_oil = upgrade_mech_info.Oil;
        uint need_silicon = upgrade_mech_info.Silicon;
        uint need_gold = upgrade_mech_info.Gold;
        uint need_medal = upgrade_mech_info.Medal;
        uint need_machine_case = upgrade_mech_info.CubeNum;
        uint upgrade_time = upgrade_mech_info.UpgradeTime;

        if (U3dCmn.IsNumeric(upgrade_num_input.text))
        {
            if (System.UInt32.Parse(upgrade_num_input.text) > 0)
            {
                num = System.UInt32.Parse(upgrade_num_input.text);
            }
        }

        uint total_need_iron = need_iron * num;
        uint total_need_oil = need_oil * num;
        uint total_need_silicon = need_silicon * num;
        uint total_need_gold = need_gold * num;
        uint total_need_medal = need_medal * num;
        uint total_need_machine_case = need_machine_case * num;

        // The cost of one upgrade more than entered. Stock that cannot cover num + 1 upgrades is
        // shown in red.
        uint after_iron = need_iron * (num + 1);
        uint after_oil = need_oil * (num + 1);
        uint after_silicon = need_silicon * (num + 1);
        uint after_gold = need_gold * (num + 1);
        uint after_medal = need_medal * (num + 1);
        uint after_machine_case = need_machine_case * (num + 1);

        diamond_label.text = System.Convert.ToString(CommonData.player_online_info.Diamond);
        need_iron_label.text = U3dCmn.GetNumStr(total_need_iron);
        need_oil_label.text = U3dCmn.GetNumStr(total_need_oil);
        need_silicon_label.text = U3dCmn.GetNumStr(total_need_silicon);
        need_gold_label.text = U3dCmn.GetNumStr(total_need_gold);

        // Shortage is shown by wrapping the stock text in [FF0000]…[-], not by setting the label
        // colour. For example, with 500 iron at 100 each, num 4 needs 500 and stays plain, while
        // num 5 needs 600 and turns red.
        if (after_iron <= CommonData.player_online_info.Iron)
        {
            now_iron_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Iron);
        }
        else
        {
            now_iron_label.text = "[FF0000]" + U3dCmn.GetNumStr(CommonData.player_online_info.Iron) + "[-]";
        }
        if (after_oil <= CommonData.player_online_info.Oil)
        {
            now_oil_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Oil);
        }
        else
        {
            now_oil_label.text = "[FF0000]" + U3dCmn.GetNumStr(CommonData.player_online_info.Oil) + "[-]";
        }
        if (after_silicon <= CommonData.player_online_info.Silicon)
        {
            now_silicon_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Silicon);
        }
        else
        {
            now_silicon_label.text = "[FF0000]" + U3dCmn.GetNumStr(CommonData.player_online_info.Silicon) + "[-]";
        }
        if (after_gold <= CommonData.player_online_info.Gold)
        {
            now_gold_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Gold);
        }
        else
        {
            now_gold_label.text = "[FF0000]" + U3dCmn.GetNumStr(CommonData.player_online_info.Gold) + "[-]";
        }


        uint nMedal = ItemsManager.instance.GetItem((uint)ItemExcelID.MEDAL).nNum2;
        if (after_medal > nMedal)
        {
            now_medal_label.text = "[FF0000]" + nMedal + "[-]/" + total_need_medal;
        }
        else
        {
            now_medal_label.text = nMedal + "[-]/" + total_need_medal;
        }

        uint nHaveCube = ItemsManager.instance.GetItem((uint)upgrade_mech_info.CubeID).nNum2;
        if (after_machine_case > nHaveCube)
        {
            now_cube_label.text = "[FF0000]" + nHaveCube + "[-]/" + total_need_machine_case;
        }
        else
        {
            now_cube_label.text = nHaveCube + "[-]/" + total_need_machine_case;
        }

        //计算训练时间
        int need_time = (int)(upgrade_time * num);
        // The per-unit UpgradeTime is divided by 1 plus TrainAcc, multiplied by the count, and
        // then rounded up. For example, 90 / 1.5 × 2 = 120 seconds.
        need_time = Mathf.CeilToInt((float)upgrade_mech_info.UpgradeTime / (1 + now_mechplant_info.TrainAcc) * num);
        upgrade_time_label.text = U3dCmn.GetTimeStrFromSec(need_time);

        if(null != develop_point_obj)
        {
            // This window checks the TRAINTROOPS event type. The gain is floor(count × (next
            // DevelopPoint − current DevelopPoint)), so 4 × (5 − 3) shows +8.
            if (RiseofEmpireManager.Instance.start_event && U3dCmn.IsEventOpenOfRiseofEmpire(RISEOFEMPIRE_EVENT_TYPE.TRAINTROOPS))
            {
                develop_point_obj.SetActive(true);
                develop_point_label.text = "+" + Mathf.FloorToInt((float)num * (next_army_info.DevelopPoint - now_army_info.DevelopPoint));
            }
            else
            {
                develop_point_obj.SetActive(false);
            }
        }

    }

    //升级兵种
    void UpgradeMech()
    {
        // Reads the count the same way RefreshResourceUI does. Zero or invalid input shows warning
        // tip 154.
        uint num = 0;
        if (U3dCmn.IsNumeric(upgrade_num_input.text))
        {
            if (System.UInt32.Parse(upgrade_num_input.text) > 0)
            {
                num = System.UInt32.Parse(upgrade_num_input.text);
            }
        }

        if (num <= 0)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(154));
            return;
        }
        // Sends the target row's ExcelID and Level, not the current mech's.
        MechManager.Instance.UpgradeMech((uint)next_mech_info.ExcelID, (uint)next_mech_info.Level, num);
    }
}
