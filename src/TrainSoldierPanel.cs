/*
 * Shows the training screen for one soldier kind inside the barracks window. RevealPanel swaps the
 * soldier list and tabs for this panel, caches the soldier's table data in now_info and the
 * barrack data, fills stats, counters and upgrade availability, and computes max_soldier_num from
 * the player's resources. The slider and the numeric input are kept in step through
 * max_soldier_num, and each change runs RefreshResourceUI to recompute cost, time and diamonds for
 * the chosen count. The train, instant-train, upgrade and detail actions read the count from the
 * input text and the kind from now_info. CloseTrainSoldierWin reverses the swap.
 */
using UnityEngine;

public class TrainSoldierPanel : MonoBehaviour
{
	public GameObject soldier_panel;
	public GameObject train_soldier_panel;
	public GameObject tab_obj;
	public GameObject defender_obj;

	public UILabel have_soldier_label;
    public UILabel load_label;
    public UILabel death_rate_label;
	public UILabel weak_label;
	public UILabel strong_label;
	public UILabel soldier_talent_label; //兵种特色	
    public UILabel soldier_atk;
    public UILabel soldier_def;

	//UI 基本信息
	public UISprite soldier_icon;
	public UILabel  soldier_name;

	//UI 训练选择
	public UISlider num_slider;
	public UIInput train_num_input;

	public UILabel train_time_label;
	public UILabel instant_diamond_label;
	public UIImageButton  train_btn;
    public UIImageButton upgrade_btn;

	//UI 资源信息		
	public UILabel diamond_label;

	public UILabel need_iron_label;
	public UILabel now_iron_label;

	public UILabel need_oil_label;
	public UILabel now_oil_label;

	public UILabel need_silicon_label;
	public UILabel now_silicon_label;

	public UILabel need_gold_label;
	public UILabel now_gold_label;

    // 发展点
    public GameObject develop_point_obj;
    public UILabel develop_point_label;

	//外部数据
	private BarrackInfo             now_barrack_info;

	private int                 soldier_num;
	/// <summary>
	/// Upper bound for the slider and input; the slider maps 0..1 onto 0..max_soldier_num.
	/// </summary>
	private uint                max_soldier_num;

	//缓存
    private SoldierMBInfo now_info;

	void Awake()
	{
        // Gives now_info an object before the first RevealPanel call replaces it.
        now_info = new SoldierMBInfo();
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	// 显示
    public void RevealPanel(SoldierMBInfo soldier_info)
	{
        // Looked up by the current barrack level; its TrainAcc shortens the per-unit train time in
        // RefreshResourceUI.
        now_barrack_info = U3dCmn.GetBarrackInfo(BuildingManager.BarrackLevel);

        SoldierDescInfo soldier_desc_info = U3dCmn.GetSoldierDescFromMb(soldier_info.ExcelID, soldier_info.Level);

		// Set here and cleared in CloseTrainSoldierWin, so it is true only while this panel is
		// showing.
		BarrackWin.ShowTrainSoldierUI = true;
        now_info = soldier_info; 

        GAMECMD.ArmyUnit my_info = SoldierManager.instance.GetMySoldierInfo((uint)soldier_info.ExcelID, (uint)soldier_info.Level);

		//UI切换
		soldier_panel.gameObject.SetActive(false);
		tab_obj.SetActive(false);

		train_soldier_panel.gameObject.SetActive(true);
        // Plays the open tween forward; CloseTrainSoldierWin resets it so the next open starts
        // from the beginning.
        train_soldier_panel.GetComponent<UITweener>().Play(true);

		soldier_icon.spriteName = U3dCmn.GetIconFromSoldierID(soldier_info.ExcelID, soldier_info.Level);
		soldier_name.text = soldier_info.Name;
        
		//总共拥有
        have_soldier_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), my_info.nNum3);
        
		//获取最大训练士兵数目
		max_soldier_num = GetMaxTrainNum(soldier_info);

        int weak_id = 0;
        int strong_id = 0;
        U3dCmn.GetCounterSoldier(soldier_info.ExcelID, ref weak_id, ref strong_id);

        //克制关系
        strong_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(140), U3dCmn.GetSoldierDescFromMb(strong_id, 1).Title);
        weak_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(141), U3dCmn.GetSoldierDescFromMb(weak_id, 1).Title);

		float dead_rate = U3dCmn.GetSoldierDeathRateFromMb(soldier_info.ExcelID, soldier_info.Level, 1).DeathRate;
		// Convert.ToInt32 rounds rather than truncates, so a rate of 0.149 shows as 15.
		int deadrate = System.Convert.ToInt32(dead_rate * 100);
        //负重
        load_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(121), soldier_info.Traffic);
        //死亡率
        death_rate_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(445), deadrate);
        //兵种特色
        soldier_talent_label.text = U3dCmn.GetSoldierTalentStr(soldier_info);
        //攻击、防御
        soldier_atk.text = U3dCmn.GetWarnErrTipFromMB(127) + ":" + soldier_info.ATK.ToString();
        soldier_def.text = U3dCmn.GetWarnErrTipFromMB(128) + ":" + soldier_info.DEF.ToString();


        // Upgrade is blocked when there is no next level (ExcelID 0), when the next level needs a
        // higher barrack, or when the server control value is positive and below the next level;
        // with a value of 5, level 6 is blocked, and a value of 0 applies no cap.
        SoldierMBInfo next_info = U3dCmn.GetSoldierInfoFromMb(soldier_info.ExcelID, soldier_info.Level + 1);
        ServerControl control = U3dCmn.GetServerControl(3u);
        if (next_info.ExcelID == 0 || next_info.BarrackLevel > BuildingManager.BarrackLevel || (control.Value > 0 && next_info.Level > control.Value))
        {
            // Disabling the collider is what blocks clicks; the sprite swap only changes the look.
            upgrade_btn.GetComponent<Collider>().enabled = false;
			upgrade_btn.target.spriteName="button_disable";
        }
        else
        {
            upgrade_btn.GetComponent<Collider>().enabled = true;
			upgrade_btn.target.spriteName="button1";
        }
			

		//显示攻防关系
		ShowAttackView(soldier_info.ExcelID );

		//资源框
		ShowResourceUI();

		//重置
		if (max_soldier_num > 0)
		{
			train_btn.GetComponent<Collider>().enabled = true;
			train_btn.target.spriteName="button1";
			num_slider.sliderValue = 0;
			train_num_input.text = "0";
		}
		else
		{
			train_btn.GetComponent<Collider>().enabled = false;
			train_btn.target.spriteName="button_disable";
			max_soldier_num = 1;
			train_num_input.text = "1";
			num_slider.sliderValue = 1;
			RefreshResourceUI();
		}

		if (NewbieQuestManager.Instance.IsTrainSoldier())
		{
			// During the newbie quest the slider starts at 10% of the maximum instead of zero.
			num_slider.sliderValue = 0.1f;
			NewbieQuestManager.Instance.GuideTrainSoldierBtn();
		}
	}
	
    public void RefreshUI()
    {
        // Rebuilds the whole panel from the cached soldier, recomputing the maximum from current
        // resources.
        RevealPanel(now_info);
    }

	//获取最大训练数目
	private uint GetMaxTrainNum(SoldierMBInfo soldier_info)
	{
		// Integer division gives how many units each resource alone can pay for, e.g. 1000 iron at
		// 300 each gives 3; the result is the smallest of the four, so iron 3, oil 10, silicon 7,
		// gold 5 gives 3.
		uint iron   = CommonData.player_online_info.Iron / (uint)soldier_info.Iron;
		uint oil    = CommonData.player_online_info.Oil / (uint)soldier_info.Oil;
		uint silicon= CommonData.player_online_info.Silicon / (uint)soldier_info.Silicon;
		uint gold   = CommonData.player_online_info.Gold / (uint)soldier_info.Gold;

		uint max_train_num = System.Math.Min(System.Math.Min(System.Math.Min( iron, oil), silicon), gold);
		return max_train_num;
	}

	private void CloseTrainSoldierWin()
	{
		BarrackWin.ShowTrainSoldierUI = false;

		//UI切换
		tab_obj.SetActive(true);
        soldier_panel.gameObject.SetActive(true);

        // Reset before deactivating so the tween does not resume mid-way on the next RevealPanel.
        train_soldier_panel.GetComponent<UITweener>().Reset();

        train_soldier_panel.gameObject.SetActive(false);

		U3dCmn.SendMessage("Army/BarrackWin", "RefreshData", null);

		NewbieQuestManager.Instance.HideUIPromptArrow();
	}

	//滑动条调节
	private void OnSliderChange()
	{
		// The slider fraction is scaled and truncated: 0.37 of a maximum of 20 is 7.4, shown as 7.
		int num = ( int )(num_slider.sliderValue * max_soldier_num);
		train_num_input.text = num.ToString();

		RefreshResourceUI();
	}

	//名称输入更改
	private void InPutChange()
	{
		// Non-numeric text or a zero maximum resets both controls to zero; this path does not
		// refresh the cost labels.
		if (!U3dCmn.IsNumeric(train_num_input.text) || max_soldier_num == 0)
		{
			train_num_input.text = "0";
			num_slider.sliderValue = 0;
		}
		else
		{
			uint num = uint.Parse(train_num_input.text);
			// Typed counts above the maximum are clamped and written back, so typing 50 with a
			// maximum of 20 shows 20 with the slider full.
			if (num > max_soldier_num)
				num = max_soldier_num;

			float value = num / ( float )max_soldier_num;
			num_slider.sliderValue = value;
			train_num_input.text = num.ToString();

			RefreshResourceUI();
		}
	}

	//资源框显示
	private void ShowResourceUI()
	{
		diamond_label.text = CommonData.player_online_info.Diamond.ToString();

		now_iron_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Iron);
		now_oil_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Oil);
		now_silicon_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Silicon);
		now_gold_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Gold);
	}

	//刷新资源框 点击和输入框改变时
	private void RefreshResourceUI()
	{
		uint num = 0;

		// Non-numeric or zero text counts as zero, so every cost label then shows nothing needed.
		if (U3dCmn.IsNumeric(train_num_input.text) && uint.Parse(train_num_input.text) > 0)
			num = uint.Parse(train_num_input.text);

		uint need_iron = (uint)now_info.Iron * num;
		uint need_oil =(uint)now_info.Oil * num;
		uint need_silicon = (uint)now_info.Silicon * num;
		uint need_gold = (uint)now_info.Gold * num;

		// Cost of one more unit than chosen; a resource label turns red when that next unit is
		// unaffordable, e.g. iron 100 each, 4 chosen and 480 held gives 500 > 480, red. At the
		// maximum count the limiting resource is therefore always red.
		uint eve_need_iron = (uint)now_info.Iron * (num+1);
		uint eve_need_oil =(uint)now_info.Oil * (num+1);
		uint eve_need_silicon = (uint)now_info.Silicon * (num+1);
		uint eve_need_gold = (uint)now_info.Gold * (num+1);

		//所需钻石
		diamond_label.text = CommonData.player_online_info.Diamond.ToString();

		//资源
		need_iron_label.text   = U3dCmn.GetNumStr(need_iron);
		need_oil_label.text    = U3dCmn.GetNumStr(need_oil);
		need_silicon_label.text= U3dCmn.GetNumStr(need_silicon);
		need_gold_label.text   = U3dCmn.GetNumStr(need_gold);

		if (eve_need_iron > CommonData.player_online_info.Iron)
			now_iron_label.color= new Color(1.0f, 0.0f, 0.0f);
		else
			now_iron_label.color = need_iron_label.color;
		
		if (eve_need_oil > CommonData.player_online_info.Oil)
			now_oil_label.color = new Color(1.0f, 0.0f, 0.0f);
		else
			now_oil_label.color = need_oil_label.color;
		
		if (eve_need_silicon > CommonData.player_online_info.Silicon)
			now_silicon_label.color = new Color(1.0f, 0.0f, 0.0f);
		else
			now_silicon_label.color = need_silicon_label.color;
		
		if (eve_need_gold > CommonData.player_online_info.Gold)
			now_gold_label.color = new Color(1.0f, 0.0f, 0.0f);
		else
			now_gold_label.color = need_gold_label.color;
		

		//所需时间
		int sec = Mathf.CeilToInt((now_info.TrainTime / (1 + now_barrack_info.TrainAcc)) * num);
		train_time_label.text = U3dCmn.GetTimeStrFromSec(sec);
		

		//立刻训练所需钻石
		int diamond = Mathf.CeilToInt((now_info.InstantTrainDiamond) * num );
		instant_diamond_label.text = diamond.ToString();

        // 发展点
        if (develop_point_obj != null)
        {
            // Shown only while the event is running and its train-troops type is open; points are
            // floored, so 7 units at 1.5 each show "+10".
            if (RiseofEmpireManager.Instance.start_event && U3dCmn.IsEventOpenOfRiseofEmpire(CMNCMD.RISEOFEMPIRE_EVENT_TYPE.TRAINTROOPS))
            {
                develop_point_obj.SetActive(true);
                develop_point_label.text = "+" + Mathf.FloorToInt(num * now_info.DevelopPoint);
            }
            else
            {
                develop_point_obj.SetActive(false);
            }
        }
	}	

	private void ShowAttackView( int soldier_type)
	{
		// Every sprite under defender_obj is recoloured by its GameObject name; SetSoldierIcon
		// changes only spriteName, so the names stay stable across calls.
		UISprite[] soldier_view_icon_list = defender_obj.GetComponentsInChildren<UISprite>();

		// Called with the soldier's ExcelID; only 1 to 4 have branches, and any other value leaves
		// the sprites as they were.
		if ( soldier_type == 1)  //步兵 蓝色图标显示在[步兵] 红色图标显示其余
		{
			for ( int i=0; i<soldier_view_icon_list.Length;i++)
			{
				UISprite icon = soldier_view_icon_list[ i];

				if ( icon.name == "defender2")   // 步兵 蓝色
					SetSoldierIcon( icon, true);
				else                             // 其余 红色
					SetSoldierIcon( icon, false);
			}
		}
		else if ( soldier_type == 2)  //骑兵 蓝色图标显示在[步兵][骑兵][飞机] 红色图标显示其余
		{
			for ( int i=0; i<soldier_view_icon_list.Length;i++)
			{
				UISprite icon = soldier_view_icon_list[ i];
				
				if (  icon.name == "defender1" || icon.name == "defender2" || icon.name == "defender3" )   // 蓝色
					SetSoldierIcon( icon, true);
				else                             // 其余 红色
					SetSoldierIcon( icon, false);
			}
		}
		else if ( soldier_type == 3 ) //车兵 蓝色图标显示在[步兵][装甲] 红色图标显示其余
		{
			for ( int i=0; i<soldier_view_icon_list.Length;i++)
			{
				UISprite icon = soldier_view_icon_list[ i];
				
				if ( icon.name == "defender2" || icon.name == "defender5")   // 蓝色
					SetSoldierIcon( icon, true);
				else                             // 其余 红色
					SetSoldierIcon( icon, false);
			}
		}
		else if ( soldier_type == 4) // 空兵 全部蓝色
		{
			for ( int i=0; i<soldier_view_icon_list.Length;i++)
			{
				UISprite icon = soldier_view_icon_list[ i];
				
				SetSoldierIcon( icon, true);										
			}
		}
	}
	
	/// <summary>
	/// Maps the flag onto one of two sprite names; the same names are used as object names in
	/// ShowAttackView, but only spriteName is changed here.
	/// </summary>
	private void SetSoldierIcon( UISprite icon, bool defender)
	{
		if ( defender)    //是蓝色
		{
			icon.spriteName="defender2";
		}
		else              //是红色
		{
			icon.spriteName="defender1";
		}
	}

	//训练
	private void TrainSoldier()
	{
		// The count is parsed from the input text rather than the slider; a zero or non-numeric
		// count shows a warning and sends nothing.
		uint num = 0;
		if (U3dCmn.IsNumeric(train_num_input.text) && uint.Parse(train_num_input.text) > 0)
			num = uint.Parse(train_num_input.text);

		if (num <= 0)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(49));
			return;
		}

		// The request carries the soldier's ID and level, the current barrack's AutoID and the
		// count.
		SoldierManager.instance.TrainSoldier((uint)now_info.ExcelID, 
           BarrackWin.AutoID, (uint)now_info.Level, num);

        NewbieQuestManager.Instance.HideUIPromptArrow();
    }

	//立刻训练
	private void InstantTrainSoldier()
	{
		// Same validation as TrainSoldier; only the manager call differs.
		uint num = 0;
		if (U3dCmn.IsNumeric(train_num_input.text) && uint.Parse(train_num_input.text) > 0)
			num = uint.Parse(train_num_input.text);

		if (num <= 0)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(49));
			return;
		}

		SoldierManager.instance.InstantTrainSoldier((uint)now_info.ExcelID, 
            BarrackWin.AutoID, (uint)now_info.Level, num);

        NewbieQuestManager.Instance.HideUIPromptArrow();
    }

    private void UpgradeSoldier()
    {
        GameObject upgrade_soldier_win = UpgradeSoldierWin.OpenWindow();
        // The detail window is filled only when OpenWindow returns an object.
        if (upgrade_soldier_win != null)
        {
            upgrade_soldier_win.GetComponent<UpgradeSoldierWin>().InitialData(now_info);
        }
    }

    // 打开士兵详情窗口
    private void OpenSoldierDetailWin()
    {
        // Only ID and level are set; the remaining fields keep their defaults.
        GAMECMD.ArmyUnit unit;
        unit = new GAMECMD.ArmyUnit();
        unit.nExcelID1 = (uint)now_info.ExcelID;
        unit.nLevel2 = (uint)now_info.Level;

        GameObject army_detail_info_win = ArmyDetailInfoWin.OpenWindow();
        if (army_detail_info_win != null)
        {
            army_detail_info_win.GetComponent<ArmyDetailInfoWin>().InitialData(unit);
        }
    }	
}
