/*
 * Runs the mech training panel inside the mech plant window. RevealPanel hides the soldier list
 * and tab bar, shows and tweens in the training panel, and fills it from the static tables for the
 * chosen mech, its soldier entry and the current plant level. The slider and number input are kept
 * in step by OnSliderChange and InPutChange, which clamp the count to max_soldier_num and then
 * call RefreshResourceUI to recompute costs, shortage colouring, train time and development
 * points. TrainSoldier sends the entered count to MechManager, UpgradeMech opens UpgradeMechWin
 * for the same mech, and CloseTrainSoldierWin restores the list. RevealPanel must run before the
 * other handlers, because they all read the now_ fields it sets.
 */
using UnityEngine;
using GAMEAPP;
using GAMECMD;
using CMNCMD;
using ERROR;
using SIMPLEGAMELIB;

public class TrainMechPanel : MonoBehaviour
{
    public GameObject soldier_panel;
    public GameObject train_soldier_panel;

    public GameObject tab_obj;
    public GameObject defender_obj;

    public UILabel have_soldier_label;
    public UILabel load_label;
    public UILabel death_rate_label;
    public UILabel weak_label;                   //兵种克制
    public UILabel strong_label;                 //兵种被克制
    public UILabel soldier_talent_label;         //兵种天赋
    public UILabel soldier_atk;                  //攻击力
    public UILabel soldier_def;                  //防御力

    public UISprite soldier_icon;
    public UILabel soldier_name;
    public UISlider num_slider;
    public UIInput train_num_input;
    public UILabel train_time_label;
    public UIImageButton train_btn;
    public UIImageButton upgrade_btn;       //升级兵种按钮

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

    public GameObject develop_point_obj;
    public UILabel develop_point_label;

    /// <summary>
    /// Plant table row for the current BuildingManager.MechPlantLevel. RefreshResourceUI reads its
    /// TrainAcc to shorten the train time.
    /// </summary>
    private MechPlantInfo now_mechplant_info;
    private int soldier_num = 0;
    /// <summary>
    /// Upper bound for the slider and the input. If nothing can be afforded, RevealPanel sets it to
    /// 1 so that the slider can still show the cost of a single unit.
    /// </summary>
    private uint max_soldier_num = 0;

    /// <summary>
    /// Mech table row that supplies every per-unit cost, the cube item and the train time. The mech
    /// ExcelID and Level are also the keys used to look up the soldier, description and icon.
    /// </summary>
    private MechMBInfo now_mech_info;
    private SoldierMBInfo now_army_info = null;

    void Awake()
    {
        // Placeholder instance that RevealPanel later replaces with the table row.
        now_army_info = new SoldierMBInfo();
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
    /// Shows the panel for one mech and fills every label from the tables, the player's stock and
    /// the items they own. RefreshUI calls it again to rebuild the panel.
    /// </summary>
    public void RevealPanel(MechMBInfo mech_info)
    {
        // The Value of this server setting is compared with the mech level below to decide whether
        // the upgrade button appears at all.
        ServerControl server_control = U3dCmn.GetServerControl(8u);
        now_mech_info = mech_info;
        // The soldier row is fetched with the mech's ExcelID and Level, so the mech and soldier
        // tables must share these keys.
        now_army_info = U3dCmn.GetSoldierInfoFromMb(mech_info.ExcelID, mech_info.Level);
        now_mechplant_info = U3dCmn.GetMechPlantInfo(BuildingManager.MechPlantLevel);
        SoldierDescInfo soldier_desc = U3dCmn.GetSoldierDescFromMb(now_army_info.ExcelID, now_army_info.Level);

        // Set before the panels are swapped so the plant window knows this panel is the one
        // showing.
        MechPlantWin.ShowMakeMechUI = true;
        // nNum3 of this unit is shown as the number already owned.
        ArmyUnit soldier_info = SoldierManager.instance.GetMySoldierInfo((uint)now_army_info.ExcelID, (uint)now_army_info.Level);

        //MechPlantWin.ShowMakeMechUI 为真时，若兵种隐藏，则显生产兵UI
        soldier_panel.gameObject.SetActive(false);
        tab_obj.SetActive(false);
        train_soldier_panel.gameObject.SetActive(true);
        // Plays the panel's tween forward. CloseTrainSoldierWin resets it so that the next reveal
        // animates from the start.
        train_soldier_panel.GetComponent<UITweener>().Play(true);

        soldier_icon.spriteName = U3dCmn.GetIconFromSoldierID(now_army_info.ExcelID, now_army_info.Level);
        soldier_name.text = now_army_info.Name;
        // Tip 35 is a format template; its placeholder is filled with the owned count.
        have_soldier_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), soldier_info.nNum3);

        //计算最大机兵数
        max_soldier_num = GetMaxTrainNum(now_army_info);

        //克制兵种和被克制兵种
        int counter_type = 0;
        int counterd_type = 0;
        // Both type ids are filled by ref. Their titles are taken from the level 1 description
        // rows.
        U3dCmn.GetCounterSoldier(now_army_info.ExcelID, ref counter_type, ref counterd_type);
        strong_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(140), U3dCmn.GetSoldierDescFromMb(counterd_type, 1).Title);
        weak_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(141), U3dCmn.GetSoldierDescFromMb(counter_type, 1).Title);

        //前线
        float death_rate = U3dCmn.GetSoldierDeathRateFromMb(now_army_info.ExcelID, now_army_info.Level, 1).DeathRate;

        // Turns the fraction into a whole percentage, so a rate of 0.15 is shown as 15.
        int firstlinedeathrate = System.Convert.ToInt32(death_rate * 100);

        load_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(121), now_army_info.Traffic);
        death_rate_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(445), firstlinedeathrate);

        // The cube item comes from the mech row, and its icon and name label the cube cost line.
        ItemInfo item_info = U3dCmn.GetItemInfo(this.now_mech_info.CubeID); ;

        cube_sprite.spriteName = item_info.IconName;
        cube_label.text = item_info.Name;

        soldier_talent_label.text = U3dCmn.GetSoldierTalentStr(now_army_info);
        soldier_atk.text = U3dCmn.GetWarnErrTipFromMB(127) + ":" + now_army_info.ATK;
        soldier_def.text = U3dCmn.GetWarnErrTipFromMB(128) + ":" + now_army_info.DEF;

        // The upgrade button appears only while the server value is above the mech level. For
        // example, a value of 10 with level 5 shows it, but level 10 hides it.
        if (server_control.Value <= now_mech_info.Level)
        {
            upgrade_btn.gameObject.SetActive(false);
        }
        else
        {
            upgrade_btn.gameObject.SetActive(true);
            MechMBInfo nextMechInfo = U3dCmn.GetMechInfo(now_mech_info.ExcelID, now_mech_info.Level + 5);
            // The button stays visible but is greyed out and loses its collider when no row exists
            // at Level + 5 (ExcelID 0) or that row needs a higher plant level than the player has.
            // UpgradeMechWin.InitialData looks up the same Level + 5 row.
            if (
                (nextMechInfo.ExcelID == 0) ||
                (nextMechInfo.MechPlantLevel > BuildingManager.MechPlantLevel)
            )
            {
                upgrade_btn.GetComponent<Collider>().enabled = false;
                upgrade_btn.target.spriteName = "button_disable";
            }
            else
            {
                upgrade_btn.GetComponent<Collider>().enabled = true;
                upgrade_btn.target.spriteName = "button1";
            }
        }

        // The soldier ExcelID is passed in as the type that ShowAttackView switches on.
        ShowAttackView(now_army_info.ExcelID);

        ShowResourceUI();

        // If at least one unit is affordable, the count is reset to 0 and the train button is
        // enabled.
        if (max_soldier_num > 0)
        {
            train_btn.GetComponent<Collider>().enabled = true;
            train_btn.target.spriteName = "button1";
            num_slider.sliderValue = 0;
            train_num_input.text = "0";


            RefreshResourceUI();
        }
        else
        {
            // Otherwise the button is disabled, and the max, input and slider are all forced to 1.
            // RefreshResourceUI then shows the cost of one unit with the missing resources in red.
            train_btn.GetComponent<Collider>().enabled = false;
            train_btn.target.spriteName = "button_disable";
            max_soldier_num = 1;
            train_num_input.text = "1";
            num_slider.sliderValue = 1;
            RefreshResourceUI();
        }
    }

    /// <summary>
    /// Rebuilds the panel with the last mech, for example after the player's stock changes.
    /// RevealPanel must already have been called once.
    /// </summary>
    public void RefreshUI()
    {
        RevealPanel(now_mech_info);
    }

    /// <summary>
    /// Takes the smallest number of whole units that each cost allows. For example, iron 1000/200 =
    /// 5, oil 900/100 = 9, silicon and gold allow 6, medals 3/1 = 3 and cubes 8/2 = 4, so the
    /// result is 3.
    /// </summary>
    uint GetMaxTrainNum(SoldierMBInfo soldier_info)
    {

        uint maxIron = CommonData.player_online_info.Iron / (uint)now_mech_info.Iron;
        uint maxOil = CommonData.player_online_info.Oil / (uint)now_mech_info.Oil;
        uint maxSilicon = CommonData.player_online_info.Silicon / (uint)now_mech_info.Silicon;
        uint maxGold = CommonData.player_online_info.Gold / (uint)now_mech_info.Gold;

        uint max_num = (uint)System.Math.Min(System.Math.Min(System.Math.Min(maxIron, maxOil), maxSilicon), maxGold);

        uint nMedal = ItemsManager.instance.GetItem((uint)ItemExcelID.MEDAL).nNum2;
        uint nCubeNum = ItemsManager.instance.GetItem((uint)now_mech_info.CubeID).nNum2;

        uint my_max_medal = nMedal / (uint)now_mech_info.Medal;
        uint my_max_cube = nCubeNum / (uint)now_mech_info.CubeNum;

        max_num = (uint)System.Math.Min(System.Math.Min(my_max_medal, my_max_cube), max_num);

        return max_num;
    }

    /// <summary>
    /// Undoes RevealPanel. The tween is reset before deactivating so the next Play starts from the
    /// beginning, and the plant window is told to reload its data.
    /// </summary>
    void CloseTrainSoldierWin()
    {
        // Clears the flag that RevealPanel set, then reverses its visibility changes.
        MechPlantWin.ShowMakeMechUI = false;
        tab_obj.SetActive(true);
        soldier_panel.gameObject.SetActive(true);
        train_soldier_panel.GetComponent<UITweener>().Reset();
        train_soldier_panel.gameObject.SetActive(false);
        // Asks the plant window, found by its scene path, to reload its data.
        U3dCmn.SendMessage("Mech/MechPlantWin", "RefreshData", null);

        NewbieQuestManager.Instance.HideUIPromptArrow();
    }

    //on slider change
    void OnSliderChange()
    {
        // The slider fraction times the max is truncated. For example, 0.5 × 7 = 3.5 becomes 3,
        // and a full slider gives exactly the max.
        int num = (int)(num_slider.sliderValue * max_soldier_num);
        train_num_input.text = num.ToString();

        RefreshResourceUI();
    }

    //on input change
    void InPutChange()
    {

        // Non-numeric text, or a max of 0, resets both controls to 0 without refreshing the costs.
        if (!U3dCmn.IsNumeric(train_num_input.text) || max_soldier_num == 0)
        {
            train_num_input.text = "0";
            num_slider.sliderValue = 0;
        }
        else
        {
            // Typed counts above the max are clamped. For example, 50 with a max of 12 becomes 12,
            // and the slider moves to 1.0.
            uint num = System.UInt32.Parse(train_num_input.text);
            if (num > max_soldier_num)
            {
                num = max_soldier_num;
            }
            float rate = (float)num / (float)max_soldier_num;
            num_slider.sliderValue = rate;
            train_num_input.text = num.ToString();
            RefreshResourceUI();
        }
    }

    void ShowResourceUI()
    {
        // Writes the current stock once. After that, RefreshResourceUI only changes the colours of
        // these four labels.
        diamond_label.text = System.Convert.ToString(CommonData.player_online_info.Diamond);
        now_iron_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Iron);
        now_oil_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Oil);
        now_silicon_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Silicon);
        now_gold_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Gold);
    }

    //刷新各种资源需求及剩余
    //刷新训练时长
    void RefreshResourceUI()
    {
        // The count stays 0 for non-numeric or zero input, so all totals and the time show 0.
        uint num = 0;
        if (U3dCmn.IsNumeric(train_num_input.text))
        {
            if (System.UInt32.Parse(train_num_input.text) > 0)
            {
                num = System.UInt32.Parse(train_num_input.text);
            }
        }

        uint need_iron = (uint)now_mech_info.Iron * num;
        uint need_oil = (uint)now_mech_info.Oil * num;
        uint need_silicon = (uint)now_mech_info.Silicon * num;
        uint need_gold = (uint)now_mech_info.Gold * num;
        uint need_medal = (uint)now_mech_info.Medal * num;
        uint need_machine_case = (uint)now_mech_info.CubeNum * num;

        // The after_ values are the cost of one unit more than entered. A stock label turns red
        // when it cannot cover num + 1 units, so reaching the max turns the limiting resources
        // red. For example, with iron at 200 each and 1000 in stock, num 4 gives 1000 and stays
        // normal, while num 5 gives 1200 and turns red.
        uint after_iron = (uint)now_mech_info.Iron * (num + 1);
        uint after_oil = (uint)now_mech_info.Oil * (num + 1);
        uint after_silicon = (uint)now_mech_info.Silicon * (num + 1);
        uint after_gold = (uint)now_mech_info.Gold * (num + 1);
        uint after_medal = (uint)now_mech_info.Medal * (num + 1);
        uint after_machine_case = (uint)now_mech_info.CubeNum * (num + 1);

        diamond_label.text = System.Convert.ToString(CommonData.player_online_info.Diamond);
        need_iron_label.text = U3dCmn.GetNumStr(need_iron);
        need_oil_label.text = U3dCmn.GetNumStr(need_oil);
        need_silicon_label.text = U3dCmn.GetNumStr(need_silicon);
        need_gold_label.text = U3dCmn.GetNumStr(need_gold);

        if (after_iron > CommonData.player_online_info.Iron)
        {
            now_iron_label.color = new Color(1, 0, 0);
        }
        else
        {
            // Restores the normal colour by copying it from the need label.
            now_iron_label.color = need_iron_label.color;
        }
        if (after_oil > CommonData.player_online_info.Oil)
        {
            now_oil_label.color = new Color(1, 0, 0);
        }
        else
        {
            now_oil_label.color = need_oil_label.color;
        }
        if (after_silicon > CommonData.player_online_info.Silicon)
        {
            now_silicon_label.color = new Color(1, 0, 0);
        }
        else
        {
            now_silicon_label.color = need_silicon_label.color;
        }
        if (after_gold > CommonData.player_online_info.Gold)
        {
            now_gold_label.color = new Color(1, 0, 0);
        }
        else
        {
            now_gold_label.color = need_gold_label.color;
        }


        uint nMedal = ItemsManager.instance.GetItem((uint)ItemExcelID.MEDAL).nNum2;
        if (after_medal > nMedal)
        {
            // The [FF0000]…[-] markup turns only the owned count red. The text is the owned count,
            // a slash, then the total needed.
            now_medal_label.text = "[FF0000]" + nMedal + "[-]/" + need_medal;
        }
        else
        {
            now_medal_label.text = nMedal + "[-]/" + need_medal;
        }

        uint nCubeNum = ItemsManager.instance.GetItem((uint)now_mech_info.CubeID).nNum2;
        if (after_machine_case > nCubeNum)
        {
            now_cube_label.text = "[FF0000]" + nCubeNum + "[-]/" + need_machine_case;
        }
        else
        {
            now_cube_label.text = nCubeNum + "[-]/" + need_machine_case;
        }

        //计算训练时间
        int train_time = Mathf.CeilToInt(now_mech_info.TrainTime / (1 + now_mechplant_info.TrainAcc) * num);
        train_time_label.text = U3dCmn.GetTimeStrFromSec(train_time);

        // The object is optional in the prefab. The bonus appears only while the event is running
        // and its MECH_TROOPS part is open. It is floor(count × DevelopPoint), so 3 × 2.5 shows
        // +7.
        if(null != develop_point_obj)
        {
            if(RiseofEmpireManager.Instance.start_event && U3dCmn.IsEventOpenOfRiseofEmpire(RISEOFEMPIRE_EVENT_TYPE.MECH_TROOPS))
            {
                develop_point_obj.SetActive(true);
                develop_point_label.text = "+"+Mathf.FloorToInt((float)num*now_army_info.DevelopPoint);
            }
            else
            {
                develop_point_obj.SetActive(false);
            }
        }

    }

    //展示攻防值
    void ShowAttackView(int soldier_type)
    {
        // Sprites under defender_obj are matched by their names, defender1 to defender5. Types 1
        // to 4 choose which ones get the highlighted sprite, and the rest get the other one. Any
        // other type leaves every sprite unchanged.
        UISprite[] s = defender_obj.GetComponentsInChildren<UISprite>();

        //支援型
        if (soldier_type == 1)
        {
            for (int i = 0; i < s.Length; i++)
            {
                UISprite temp_sprite = s[i];
                if (temp_sprite.name == "defender2")
                {
                    SetSoldierIcon(temp_sprite, true);
                }
                else
                {
                    SetSoldierIcon(temp_sprite, false);
                }
            }
        }
        //防御型
        else if (soldier_type == 2)
        {
            for (int i = 0; i < s.Length; i++)
            {
                UISprite temp_sprite = s[i];
                if (temp_sprite.name == "defender1" || temp_sprite.name == "defender2" || temp_sprite.name == "defender3")
                {
                    SetSoldierIcon(temp_sprite, true);
                }
                else
                {
                    SetSoldierIcon(temp_sprite, false);
                }
            }
        }
        //特殊型
        else if (soldier_type == 3)
        {
            for (int i = 0; i < s.Length; i++)
            {
                UISprite temp_sprite = s[i];
                if (temp_sprite.name == "defender2" || temp_sprite.name == "defender5")
                {
                    SetSoldierIcon(temp_sprite, true);
                }
                else
                {
                    SetSoldierIcon(temp_sprite, false);
                }
            }
        }
        //特攻型
        else if (soldier_type == 4)
        {
            for (int i = 0; i < s.Length; i++)
            {
                UISprite temp_sprite = s[i];
                SetSoldierIcon(temp_sprite, true);
            }
        }
    }

    /// <summary>
    /// Only swaps between the two sprite names, so the sprite's own name, not its current image,
    /// drives ShowAttackView.
    /// </summary>
    void SetSoldierIcon(UISprite icon, bool defender)
    {
        if (defender)
        {
            icon.spriteName = "defender2";
        }
        else
        {
            icon.spriteName = "defender1";
        }
    }

    /// <summary>
    /// Reads the count the same way RefreshResourceUI does. Zero or invalid input shows warning tip
    /// 49 and sends nothing.
    /// </summary>
    void TrainSoldier()
    {
        uint num = 0;
        if (U3dCmn.IsNumeric(train_num_input.text))
        {
            if (System.UInt32.Parse(train_num_input.text) > 0)
            {
                num = System.UInt32.Parse(train_num_input.text);
            }
        }

        if (num <= 0)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(49));
            return;
        }

        // Only issues the request. The panel is not refreshed here.
        MechManager.Instance.TrainMech((uint)now_mech_info.ExcelID, (uint)now_mech_info.Level, num);
    }

    //打开升级界面
    void UpgradeMech()
    {
        GameObject upgrade_soldier_win_gobj = UpgradeMechWin.OpenWindow();
        if (upgrade_soldier_win_gobj != null)
        {
            upgrade_soldier_win_gobj.GetComponent<UpgradeMechWin>().InitialData(now_mech_info);
        }

    }

    void OpenSoldierDetailWin()
    {
        // A temporary unit carrying only the mech's ExcelID and Level, which is all the detail
        // window is given.
        ArmyUnit army_info_temp = new ArmyUnit();
        army_info_temp.nExcelID1 = (uint)now_mech_info.ExcelID;
        army_info_temp.nLevel2 = (uint)now_mech_info.Level;
        GameObject soldier_detail_window = ArmyDetailInfoWin.OpenWindow();
        if (soldier_detail_window != null)
        {
            soldier_detail_window.GetComponent<ArmyDetailInfoWin>().InitialData(army_info_temp);
        }
    }
}
