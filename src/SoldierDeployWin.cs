/*
 * Drives the troop deployment window: it gathers a soldier selection for one of many combat types,
 * shows the march situation and wounded-soldier treatment tabs, and sends the chosen army to the
 * matching manager. A caller opens the window through OpenWindow and then calls one Initial*Data
 * method to store the target and combat type. The first Update after that builds the checked tab
 * through InitialData. The static select_soldier_map holds the chosen units keyed by grid slot.
 * The static own_soldier_map holds a copy of the player's soldiers keyed "excelId_level", and
 * selected counts are deducted from it. StartBattle checks the selection and may ask for
 * confirmation; SureStartBattle then dispatches on now_combat_type and destroys the window.
 */
using UnityEngine;
using System.Collections;
using CMNCMD;
using GAMECMD;
using System.Collections.Generic;

/// <summary>
/// Awake, InitialData and the Initial*Data setters dereference the inspector-assigned UI references
/// below without null checks, so each must be set on the prefab.
/// </summary>
public class SoldierDeployWin : MonoBehaviour {
  public const string WindowDir = "March/SoldierDeployWin";
  public delegate void StartBattleDelegate();
  /// <summary>
  /// SureStartBattle invokes this after sending the army request and before dismissing the window;
  /// because it is static it outlives the window and nothing here clears it.
  /// </summary>
  public static StartBattleDelegate StartBattleCallBack;
  public UICheckbox deploy_tab;
  public UILabel com_label;
  public UICheckbox situation_tab;
  public UILabel march_label;
  public UISprite march_icon;
  public UICheckbox treat_tab;
  public UISprite treat_icon;
  public SoldierDeployPanel deploy_panel;
  public GameObject max_force_obj;
  public GameObject march_obj;
  public GameObject formation_obj;
  public UILabel atk_status_label;
  public UILabel def_status_label;
  public UILabel march_btn;
  public GameObject enemy_obj;
  public GameObject situation_item;
  public UIGrid situation_grid;
  public UIDraggablePanel situation_panel;
  public GameObject treat_item;
  public UIGrid treat_grid;
  public UIDraggablePanel treat_panel;
  public UILabel gold_treat_label;
  public UILabel diamond_treat_label;
  public UILabel diamond_label;
  public UILabel gold_label;
  public UILabel transport_label;
  /// <summary>
  /// OpenWindow sets this so that the next Update builds the UI exactly once and then clears it.
  /// </summary>
  private bool initial_ui;
  /// <summary>
  /// Rows of the treat tab, rebuilt by InitialData and read by the cost and treat methods; their
  /// order follows the descending key order of HurtSoldierMap.
  /// </summary>
  public List<TreatSoldierItem> treat_item_list = new List<TreatSoldierItem>();
  
  void Awake()
  {
    // Scales the whole window for the detected device; any other device type keeps the prefab
    // scale.
    if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
      transform.localScale = CommonData.iphonescale ;
    else if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
      transform.localScale = CommonData.ipadscale ;
    // Both alert icons start hidden; RereshWarnUI shows them later from manager state.
    march_icon.gameObject.SetActive(false);
    treat_icon.gameObject.SetActive(false);
  }
  /// <summary>
  /// Target map coordinates for the map-based combat types; the VP, WC, guild instance, BT and
  /// crystal initializers leave them at zero.
  /// </summary>
  public uint now_posx ;
  public uint now_posy ;
  /// <summary>
  /// Set only by the rescue and assist initializers, and sent only for combat types 109 and 108.
  /// </summary>
  public ulong now_account_id ;
  public uint wc_stage ;
  public uint vp_stage ;
  public uint vp_level ;
  public uint guild_instance_stage ;
  public uint alliance_crystal_cave_id ;
  public uint alliance_crystal_postion_id ;
  /// <summary>
  /// The selection is static, so it is shared between window instances. OpenWindow clears it, while
  /// InitialBTData and InitialAllianceCrystalDeployData refill it. Keys are grid slots computed as
  /// row*3+col.
  /// </summary>
  public static Hashtable select_soldier_map = new Hashtable();
  /// <summary>
  /// Pool of soldiers still available to pick, keyed by strings such as "12_3" for excel id 12 at
  /// level 3. OpenWindow replaces it with a shallow Hashtable clone, so removing keys here leaves
  /// SoldierManager's key set intact.
  /// </summary>
  public static Hashtable own_soldier_map = new Hashtable();
  /// <summary>
  /// Chooses both the layout details in InitialData and the request that SureStartBattle sends.
  /// </summary>
  public uint now_combat_type ;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	  // The build is deferred to a later frame, so code that calls OpenWindow and then an
	  // Initial*Data setter in one go has already stored the combat type before the tab is built.
	  if(initial_ui)
	  {
	    InitialData();  
	    initial_ui = false;
	  }
	}
	static public GameObject OpenWindow()
	{
    GameObject obj = U3dCmn.GetObjFromPrefab("March/SoldierDeployWin");
    if(obj != null)
    {
      // Takes the next depth slot from CommonData; DismissPanel hands the same z back through
      // SubDepth.
      obj.transform.localPosition = new Vector3(0f, 0f, CommonData.GetDepth());
      SoldierDeployWin win = obj.GetComponent<SoldierDeployWin>();
      if(win != null)
      {
        win.initial_ui = true;
      }
      // Both maps are static and would otherwise carry over from the previous window, so the
      // selection is emptied and the pool restarts from the full soldier map.
      select_soldier_map.Clear();
      own_soldier_map = (Hashtable)SoldierManager.instance.SoldierMap.Clone();
    }
    return obj; 
	}

  private void DismissPanel()
  {
    // Coroutines started by name can only be stopped by name, so these strings must match the ones
    // used in InitialEnhanceStatus.
    StopCoroutine("AtkCountdown");
    StopCoroutine("DefCountdown");
    CommonData.SubDepth(transform.localPosition.z) ;
    Destroy(gameObject);
    NewbieQuestManager.Instance.HideUIPromptArrow();
  }

  /// <summary>
  /// Stores the target only; the march button keeps the text it has in the prefab.
  /// </summary>
  public void InitialMarchData(uint PosX, uint PosY, uint CombatType)
  {
    now_posx = PosX;
    now_posy = PosY;
    now_combat_type = CombatType;
  }
  
  public void InitialSiegeData(uint PosX, uint PosY, uint CombatType)
  {
    now_posx = PosX;
    now_posy = PosY;
    now_combat_type = CombatType;
    // Relabels the march button with a message-table entry; the rescue, assist, BT and crystal
    // defend/deploy initializers do the same with their own entries.
    march_btn.text = U3dCmn.GetWarnErrTipFromMB(415);
  }
  public void InitialRescueData(uint PosX, uint PosY, ulong AccountID, uint CombatType)
  {
    now_posx = PosX;
    now_posy = PosY;
    now_account_id = AccountID;
    now_combat_type = CombatType;
    march_btn.text = U3dCmn.GetWarnErrTipFromMB(420);
    
  }
  

  public void InitialBeatBackSiegeData(uint PosX, uint PosY, uint CombatType)
  {
    now_posx = PosX;
    now_posy = PosY;
    now_combat_type = CombatType;
  }
  
  public void InitialAssistData(uint PosX, uint PosY, ulong AccountID, uint CombatType)
  {
    now_posx = PosX;
    now_posy = PosY;
    now_account_id = AccountID;
    now_combat_type = CombatType;
    march_btn.text = U3dCmn.GetWarnErrTipFromMB(385);
  }

  /// <summary>
  /// Besides storing the stage, this advances the newbie max-force guide and moves the formation,
  /// max-force and march buttons into a fixed column with 35 units between them.
  /// </summary>
  public void InitialVPData(uint stage, uint level, uint CombatType)
  {
    vp_stage = stage;
    vp_level = level;
    now_combat_type = CombatType;
    NewbieQuestManager.Instance.GuideMarchMaxForce();
    formation_obj.transform.localPosition = new Vector3(113f, -74f, 0f);
    max_force_obj.transform.localPosition = new Vector3(113f, -109f, 0f);
    march_obj.transform.localPosition = new Vector3(113f, -144f, 0f);
  }
  
  public void InitialWCData(uint stage, uint CombatType)
  {
    wc_stage = stage;
    now_combat_type = CombatType;
    formation_obj.transform.localPosition = new Vector3(113f, -74f, 0f);
    max_force_obj.transform.localPosition = new Vector3(113f, -109f, 0f);
    march_obj.transform.localPosition = new Vector3(113f, -144f, 0f);
  }
  public void InitialGuildInstanceData(uint stage, uint CombatType)
  {
    guild_instance_stage = stage;
    now_combat_type = CombatType;
    formation_obj.transform.localPosition = new Vector3(113f, -74f, 0f);
    max_force_obj.transform.localPosition = new Vector3(113f, -109f, 0f);
    march_obj.transform.localPosition = new Vector3(113f, -144f, 0f);
  }	
  
  public void InitialHolyGrailWarData(uint PosX, uint PosY, uint CombatType)
  {
    now_posx = PosX;
    now_posy = PosY;
    now_combat_type = CombatType;
  }
  
  public void InitialDragonData(uint PosX, uint PosY, uint CombatType)
  {
    now_posx = PosX;
    now_posy = PosY;
    now_combat_type = CombatType;
  }

  /// <summary>
  /// Preloads an existing deployment into the selection. Each ArmyDeploy's row and column become
  /// slot row*3+col, so row 1, col 2 gives slot 5. Hashtable.Add throws if two entries share a
  /// slot.
  /// </summary>
  public void InitialBTData(uint CombatType, ArmyDeploy[] army_array)
  {
    now_combat_type = CombatType;
    formation_obj.transform.localPosition = new Vector3(113f, -74f, 0f);
    max_force_obj.transform.localPosition = new Vector3(113f, -109f, 0f);
    march_obj.transform.localPosition = new Vector3(113f, -144f, 0f);
    march_btn.text = U3dCmn.GetWarnErrTipFromMB(306);
    select_soldier_map.Clear();
    for(int i = 0; i < army_array.Length; i++)
    {
      ArmyUnit unit = new ArmyUnit();
      unit.nExcelID1 = army_array[i].nExcelID3;
      unit.nLevel2 = army_array[i].nLevel4;
      unit.nNum3 = army_array[i].nNum5;
      int position = (int)army_array[i].nRow1 * 3 + (int)army_array[i].nCol2;
      select_soldier_map.Add(position, unit);
    }   
  }
  public void InitialAllianceCrystalAttackData(uint CaveID, uint CombatType)
  {
    alliance_crystal_cave_id = CaveID;
    now_combat_type = CombatType;
    formation_obj.transform.localPosition = new Vector3(113f, -74f, 0f);
    max_force_obj.transform.localPosition = new Vector3(113f, -109f, 0f);
    march_obj.transform.localPosition = new Vector3(113f, -144f, 0f);
  }
  
  public void InitialAllianceCrystalDefendData(uint CaveID, uint Position, uint CombatType)
  {
    alliance_crystal_cave_id = CaveID;
    alliance_crystal_postion_id = Position;
    now_combat_type = CombatType;
    march_btn.text = U3dCmn.GetWarnErrTipFromMB(306);
    formation_obj.transform.localPosition = new Vector3(113f, -74f, 0f);
    max_force_obj.transform.localPosition = new Vector3(113f, -109f, 0f);
    march_obj.transform.localPosition = new Vector3(113f, -144f, 0f);
  }
  
  /// <summary>
  /// Performs the same preload as InitialBTData and also stores the cave and the position that
  /// SureStartBattle sends for combat type 300.
  /// </summary>
  public void InitialAllianceCrystalDeployData(uint CaveID, uint Position, uint CombatType, ArmyDeploy[] army_array)
  {
    alliance_crystal_cave_id = CaveID;
    alliance_crystal_postion_id = Position;
    now_combat_type = CombatType;
    march_btn.text = U3dCmn.GetWarnErrTipFromMB(306);
    formation_obj.transform.localPosition = new Vector3(113f, -74f, 0f);
    max_force_obj.transform.localPosition = new Vector3(113f, -109f, 0f);
    march_obj.transform.localPosition = new Vector3(113f, -144f, 0f);
    select_soldier_map.Clear();
    for(int i = 0; i < army_array.Length; i++)
    {
      ArmyUnit unit = new ArmyUnit();
      unit.nExcelID1 = army_array[i].nExcelID3;
      unit.nLevel2 = army_array[i].nLevel4;
      unit.nNum3 = army_array[i].nNum5;
      int position = (int)army_array[i].nRow1 * 3 + (int)army_array[i].nCol2;
      select_soldier_map.Add(position, unit);
    }  
  }
  
  /// <summary>
  /// Rebuilds only the checked tab, refreshing the buff timers first and the alert icons last. It
  /// runs again after every slot pick, max-force fill and formation load, so each branch deletes
  /// and recreates its rows instead of updating them.
  /// </summary>
  public void InitialData()
  {
    InitialEnhanceStatus();
    if(deploy_tab.isChecked)
    {
      deploy_panel.InitialData(now_combat_type);
      // Command is shown as the character's base value plus the bonus value.
      com_label.text = (U3dCmn.GetComOfChar() + U3dCmn.GetAddCom()).ToString();
      // Transport is the sum of Traffic times count over the selected slots; 20 soldiers with
      // Traffic 5 plus 10 with Traffic 3 give 130.
      int total_traffic = 0;
      if(select_soldier_map.Count > 0)
      {
        foreach(DictionaryEntry de in select_soldier_map)
        {
          ArmyUnit unit = (ArmyUnit)de.Value;
          total_traffic += (int)(U3dCmn.GetSoldierInfoFromMb((int)unit.nExcelID1, (int)unit.nLevel2).Traffic * unit.nNum3);
        }
        // The label is written only for combat types 1, 2 and 6 and only when the selection is
        // non-empty; otherwise it keeps its previous text.
        if(now_combat_type == 1
           || now_combat_type == 2
           || now_combat_type == 6)
        {
          transport_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(121), U3dCmn.GetNumStr((uint)total_traffic));
        }
      }
      // The enemy preview appears only for combat type 100, the type SureStartBattle routes to
      // VPManager.
      if(now_combat_type == 100)
      {
        enemy_obj.SetActive(true);
      }
      else
      {
        enemy_obj.SetActive(false);
      }
    }
    else if(situation_tab.isChecked)
    {
      // The counter adds marches, collections and sent assists and shows them against the VIP
      // march limit; siege entries are listed below but not counted here.
      int total_num = MarchManager.instance.MarchMap.Count + MarchManager.instance.CollectMap.Count + MarchManager.instance.SentAssistMap.Count;
      march_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(98), total_num, U3dCmn.GetVipInfo((int)CommonData.player_online_info.Vip).MarchNum);
      U3dCmn.DeleteChildObj(situation_grid.gameObject);
      // temp_index numbers rows across all sections, so names run item00, item01 and so on in the
      // order added; from the hundredth row the number widens to three digits.
      int temp_index = 0;
      // Up to three fixed rows come first: BT, crystal cave and defense, each added only when its
      // condition holds. After them come the assist, siege, collect and march rows.
      if(BTManager.instance.bt_status.nInstanceStatus9 == (uint)BOSS_TYPE.BOSS_TYPE_BT_DEFENCE||
         BTManager.instance.bt_status.nInstanceStatus9 == (uint)BOSS_TYPE.BOSS_TYPE_BT_ATTACK)
      {
        string obj_name = string.Format("item{0:D2}", temp_index);
        GameObject obj = NGUITools.AddChild(situation_grid.gameObject, situation_item);
        obj.name = obj_name;
        MarchSituationItem item = obj.GetComponent<MarchSituationItem>();
        item.InitialBTData();
        temp_index ++;
      }
      
      if(AllianceCrystalManager.Instance.occupy_cave_id > 0)
      {
        string obj_name = string.Format("item{0:D2}", temp_index);
        GameObject obj = NGUITools.AddChild(situation_grid.gameObject, situation_item);
        obj.name = obj_name;
        MarchSituationItem item = obj.GetComponent<MarchSituationItem>();
        item.InitialAllianceCrystalData(AllianceCrystalManager.Instance.occupy_cave_id);
        temp_index ++;
      }
      
      if(DefenseManager.Instance.defense_soldier_map.Count > 0)
      {
        string obj_name = string.Format("item{0:D2}", temp_index);
        GameObject obj = NGUITools.AddChild(situation_grid.gameObject, situation_item);
        obj.name = obj_name;
        MarchSituationItem item = obj.GetComponent<MarchSituationItem>();
        item.InitialDefenseData();
        temp_index ++;
      }   
      // Keys are copied and sorted so that each group lists in ascending key order rather than in
      // Hashtable enumeration order.
      ArrayList key_arr = new ArrayList(MarchManager.instance.SentAssistMap.Keys);
      key_arr.Sort();   
      for(int i = 0; i < MarchManager.instance.SentAssistMap.Count; i++)
      {
        string obj_name = string.Format("item{0:D2}", temp_index);
        GameObject obj = NGUITools.AddChild(situation_grid.gameObject, situation_item);
        obj.name = obj_name;
        MarchSituationItem item = obj.GetComponent<MarchSituationItem>();
        item.InitialAssistData((SentAssistDefender)MarchManager.instance.SentAssistMap[key_arr[i]]);
        temp_index ++;
      }

      key_arr = new ArrayList(MarchManager.instance.SiegeMap.Keys);
      key_arr.Sort();
      for(int i = 0; i < MarchManager.instance.SiegeMap.Count; i++)
      {
        string obj_name = string.Format("item{0:D2}", temp_index);
        GameObject obj = NGUITools.AddChild(situation_grid.gameObject, situation_item);
        obj.name = obj_name;
        MarchSituationItem item = obj.GetComponent<MarchSituationItem>();
        item.InitialSiegeData((SelfOccupy)MarchManager.instance.SiegeMap[key_arr[i]]);
        temp_index ++;
      }

      key_arr = new ArrayList(MarchManager.instance.CollectMap.Keys);
      key_arr.Sort();
      for(int i = 0; i < MarchManager.instance.CollectMap.Count; i++)
      {
        // Collection rows follow the same sorted pattern, continuing the shared item numbering.
        string obj_name = string.Format("item{0:D2}", temp_index);        GameObject obj = NGUITools.AddChild(situation_grid.gameObject, situation_item);
        obj.name = obj_name;
        MarchSituationItem item = obj.GetComponent<MarchSituationItem>();
        item.InitialCollectData((CollectMarchStatus)MarchManager.instance.CollectMap[key_arr[i]]);
        temp_index ++;
      }

      key_arr = new ArrayList(MarchManager.instance.MarchMap.Keys);
      key_arr.Sort();
      for(int i = 0; i < MarchManager.instance.MarchMap.Count; i++)
      {
        string obj_name = string.Format("item{0:D2}", temp_index);
        GameObject obj = NGUITools.AddChild(situation_grid.gameObject, situation_item);
        obj.name = obj_name;
        MarchSituationItem item = obj.GetComponent<MarchSituationItem>();
        item.InitialMarchData((AttackMarchStatus)MarchManager.instance.MarchMap[key_arr[i]]);
        temp_index ++;
      }
      situation_grid.Reposition();
    }
    else if(treat_tab.isChecked)
    {
      int i = 0;      
      // Wounded units are listed in descending key order: m = 0 takes the last sorted key, so keys
      // 1, 4 and 7 produce rows for 7, 4 and 1.
      ArrayList key_arr = new ArrayList(SoldierManager.instance.HurtSoldierMap.Keys);
      key_arr.Sort();
      U3dCmn.DeleteChildObj(treat_grid.gameObject);
      // The list is cleared together with the row objects so that RefreshTreaGoldAndDiamond and
      // the treat methods only reach rows that exist now.
      treat_item_list.Clear();
      for(int m = 0; m < key_arr.Count; m++)
      {
        string obj_name = string.Format("item{0:D2}", i);
        GameObject obj = NGUITools.AddChild(treat_grid.gameObject, treat_item);
        obj.name = obj_name;
        TreatSoldierItem item = obj.GetComponent<TreatSoldierItem>();
        treat_item_list.Add(item);
        item.InitialTreatData((HurtArmyUnit)SoldierManager.instance.HurtSoldierMap[key_arr[key_arr.Count - m- 1]]);
        i ++;
      }
      diamond_label.text = CommonData.player_online_info.Diamond.ToString();
      gold_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Gold);
      treat_grid.Reposition();
      // Costs are totaled only after the rows exist, from their current input text.
      RefreshTreaGoldAndDiamond();
    }
    RereshWarnUI();
  }
  
  /// <summary>
  /// Puts the picked unit into a slot with soldier_num as its count, then lowers the pool entry
  /// with the same excel id and level by that count. The entry is removed when the count would
  /// reach zero or less: 50 owned and 20 chosen leaves 30, while 50 chosen removes it. If the pool
  /// has no entry for that id, it is left unchanged.
  /// </summary>
  public void FinishSelectSoldier(int position, ArmyUnit select_soldier, uint soldier_num)
  {
    if(select_soldier_map.Contains(position))
    {
      // nNum3 is overwritten in both branches, so soldier_num always replaces whatever count the
      // caller set on the unit.
      select_soldier.nNum3 = soldier_num;
      select_soldier_map[position] = select_soldier;
    }
    else
    {
      select_soldier.nNum3 = soldier_num;
      select_soldier_map.Add(position, select_soldier);
    }
    string id = select_soldier.nExcelID1.ToString() + "_" + select_soldier.nLevel2.ToString();
    if(own_soldier_map.Contains(id))
    {
      ArmyUnit unit = (ArmyUnit)own_soldier_map[id];
      if(unit.nNum3 > select_soldier.nNum3)
      {
        unit.nNum3 -= select_soldier.nNum3;
        own_soldier_map[id] = unit;
      }
      else
      {
        own_soldier_map.Remove(id);
      }
    }
    InitialData();
  }
  /// <summary>
  /// Refuses an empty or all-zero selection with a warning. When protection status is active and
  /// the type is one CheckPvp accepts, SureStartBattle runs only after the player confirms the
  /// popup. Otherwise it is called directly with null, since it never reads its argument.
  /// </summary>
  public void StartBattle()
  {
    if(!CheckMarchTroops())
    {
      U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(219));
      return;
    }
    if(KingdomStatusManager.Instance.GetProtectStatus() > 0 && CheckPvp())
    {
      string sz = U3dCmn.GetWarnErrTipFromMB(434);
      PopConfirmWin.instance.ShowPopWin(sz, SureStartBattle);                   
    }
    else
    {
      SureStartBattle(null);
    }
  }

  /// <summary>
  /// Only combat types 1, 6 and 109 trigger the protection confirmation.
  /// </summary>
  private bool CheckPvp()
  {
    bool ret = false;
    if(now_combat_type == 1
       || now_combat_type == 6
      || now_combat_type == 109)
    {
      ret = true;
    }
    return ret;
  }
  /// <summary>
  /// Converts the selection into an ArmyDeploy array and sends it to the manager for the stored
  /// combat type. The checks are separate ifs, but the values differ, so at most one fires. An
  /// unmatched type sends nothing and still runs the callback and closes the window.
  /// </summary>
  private void SureStartBattle(GameObject obj)
  {    
    if(now_combat_type == 1)
    {
      ArmyDeploy[] army = SoldierManager.instance.ArmyUnitToDeploy(select_soldier_map);
      MarchManager.instance.StartPvpMarch(PVP_TYPE.combat_pvp_mode_loot, now_posx, now_posy, army);
    }
    if(now_combat_type == 6)
    {
      ArmyDeploy[] army = SoldierManager.instance.ArmyUnitToDeploy(select_soldier_map);
      MarchManager.instance.StartPvpMarch(PVP_TYPE.combat_pvp_mode_occupy, now_posx, now_posy, army);
    }
    if(now_combat_type == 109)
    {
      ArmyDeploy[] army = SoldierManager.instance.ArmyUnitToDeploy(select_soldier_map);
      MarchManager.instance.StartRescueMarch(now_posx, now_posy, now_account_id, army);
    }
    if(now_combat_type == 10)
    {
      ArmyDeploy[] army = SoldierManager.instance.ArmyUnitToDeploy(select_soldier_map);
      // Counter-siege passes 0, 0 instead of the stored coordinates.
      MarchManager.instance.CounterSiege(0, 0, army);
    }
    if(now_combat_type == 2)
    {
      ArmyDeploy[] army = SoldierManager.instance.ArmyUnitToDeploy(select_soldier_map);
      MarchManager.instance.StartResMarch(now_posx, now_posy, army);
    }    
    if(now_combat_type == 100)
    {
      ArmyDeploy[] army = SoldierManager.instance.ArmyUnitToDeploy(select_soldier_map);
      VPManager.Instance.StartCombat(vp_stage, vp_level, army);
    }
    if(now_combat_type == 102)
    {
      ArmyDeploy[] army = SoldierManager.instance.ArmyUnitToDeploy(select_soldier_map);
      GuildInstanceManager.Instance.StartCombat(guild_instance_stage, army);    
    }
    if(now_combat_type == 103)
    {
      ArmyDeploy[] army = SoldierManager.instance.ArmyUnitToDeploy(select_soldier_map);
      BTManager.instance.ReqDeployTroops(army);    
    }
    if(now_combat_type == 105)
    {
      ArmyDeploy[] army = SoldierManager.instance.ArmyUnitToDeploy(select_soldier_map);
      MarchManager.instance.StartHolyCityMarch(now_posx, now_posy, army);    
    }
    if(now_combat_type == 106)
    {
      ArmyDeploy[] army = SoldierManager.instance.ArmyUnitToDeploy(select_soldier_map);
      MarchManager.instance.StartCrystalMineMarch(now_posx, now_posy, army);    
    }
    if(now_combat_type == 108)
    {
      ArmyDeploy[] army = SoldierManager.instance.ArmyUnitToDeploy(select_soldier_map);
      MarchManager.instance.StartAssistMarch(now_posx, now_posy, now_account_id, army);    
    }
    if(now_combat_type == 120)
    {
      ArmyDeploy[] army = SoldierManager.instance.ArmyUnitToDeploy(select_soldier_map);
      AllianceCrystalManager.Instance.StartCombat(alliance_crystal_cave_id, army);
    }
    if(now_combat_type == 300)
    {
      ArmyDeploy[] army = SoldierManager.instance.ArmyUnitToDeploy(select_soldier_map);
      // Only this branch sends the stored crystal position together with the cave id.
      AllianceCrystalManager.Instance.DefendArmy(alliance_crystal_cave_id, alliance_crystal_postion_id, army);
    }
    if(now_combat_type == 130)
    {
      ArmyDeploy[] army = SoldierManager.instance.ArmyUnitToDeploy(select_soldier_map);
      MarchManager.instance.StartDragonMarch(now_posx, now_posy, army);
    }
    if(now_combat_type == 131)
    {
      ArmyDeploy[] army = SoldierManager.instance.ArmyUnitToDeploy(select_soldier_map);
      MarchManager.instance.StartDragonSummonMarch(now_posx, now_posy, army);
    }
    if(StartBattleCallBack != null)
    {
      StartBattleCallBack();
    }
    // The window is dismissed last, so StartBattleCallBack runs while the window still exists.
    DismissPanel();
  }

  /// <summary>
  /// Types 103 and 300 take their fill from dedicated SoldierManager methods and leave
  /// own_soldier_map unchanged. Every other type restarts the pool from the full soldier map, takes
  /// the general max selection, and deducts it slot by slot, using the same rule as
  /// FinishSelectSoldier.
  /// </summary>
  public void MaxForce()
  {
    if(now_combat_type == 103)
    {
      select_soldier_map =  SoldierManager.instance.MaxForceBTDefense();
      InitialData();
    }
    else if(now_combat_type == 300)
    {
      select_soldier_map =  SoldierManager.instance.MaxForceAllianceCrystal();
      InitialData();
    }
    else
    {
      own_soldier_map = (Hashtable)SoldierManager.instance.SoldierMap.Clone();
      select_soldier_map =  SoldierManager.instance.MaxForce();
      foreach(DictionaryEntry de in select_soldier_map)
      {
        ArmyUnit unit = (ArmyUnit)de.Value;
        string id = unit.nExcelID1.ToString() + "_" + unit.nLevel2.ToString();
        if(own_soldier_map.Contains(id))
        {
          ArmyUnit u = (ArmyUnit)own_soldier_map[id];
          if(u.nNum3 > unit.nNum3)
          {
            u.nNum3 -= unit.nNum3;
            own_soldier_map[id] = u;
          }
          else
          {
            own_soldier_map.Remove(id);
          }
        }
      }
      // An empty fill shows a prompt, but the tab is still rebuilt.
      if(select_soldier_map.Count <= 0)
      {
        U3dCmn.ShowPromptWindow(false, U3dCmn.GetWarnErrTipFromMB(270));
      }
      InitialData();
      // For type 100 the newbie guide moves on to its march-start step after the fill.
      if(now_combat_type == 100)
      {
        NewbieQuestManager.Instance.GuideMarchStart();
      }
    }
  }
  /// <summary>
  /// Rechecks the current selection against a fresh pool. It iterates a clone so that slots can be
  /// rewritten during the loop, deducts each slot's count, and trims any slot to what is available.
  /// Wanting 25 with 10 owned sets the slot to 10 and drops that type from the pool. A type not
  /// owned at all sets the slot to 0. Any trim shows one prompt after the loop.
  /// </summary>
  public void LoadFormation()
  {
    bool have_null = false;
    own_soldier_map = (Hashtable)SoldierManager.instance.SoldierMap.Clone();
    Hashtable temp_map = (Hashtable)select_soldier_map.Clone();
    int i = 0;
    foreach(DictionaryEntry de in temp_map)
    {
      int key = (int)de.Key;
      ArmyUnit unit = (ArmyUnit)de.Value;
      string id = unit.nExcelID1.ToString() + "_" + unit.nLevel2.ToString();
      if(own_soldier_map.Contains(id))
      {
        ArmyUnit u = (ArmyUnit)own_soldier_map[id];
        // Uses >=, so an exact match leaves the pool entry in place at zero instead of removing
        // it.
        if(u.nNum3 >= unit.nNum3)
        {
          u.nNum3 -= unit.nNum3;
          own_soldier_map[id] = u;
        }
        else
        {
          have_null = true;
          unit.nNum3 = u.nNum3;
          select_soldier_map[key] = unit;
          own_soldier_map.Remove(id);
        }
      }
      else
      {
        have_null = true;
        unit.nNum3 = 0;
        select_soldier_map[key] = unit;
      }
      i ++;
    }
    if(have_null)
    {
      U3dCmn.ShowPromptWindow(false, U3dCmn.GetWarnErrTipFromMB(397));
    }
    InitialData();
  }
  
  /// <summary>
  /// For each row, text that is non-numeric or negative counts as 0. Gold adds count times
  /// TreatGold, and diamond adds count times TreatDiamond rounded up per row. With a fractional
  /// per-soldier diamond cost, two rows costing 1.5 each total 4, not 3.
  /// </summary>
  public void RefreshTreaGoldAndDiamond()
  {
    int total_gold = 0;
    int total_diamond = 0;
    for(int i = 0; i < treat_item_list.Count; i++)
    {
      TreatSoldierItem item = treat_item_list[i];
      int now_num_treat = 0;
      if(U3dCmn.IsNumeric(item.treat_input.text) && int.Parse(item.treat_input.text) >= 0)
      {
        now_num_treat = int.Parse(item.treat_input.text);
      }
      SoldierMBInfo info = U3dCmn.GetSoldierInfoFromMb((int)item.now_unit.nExcelID1, (int)item.now_unit.nLevel2);
      total_gold += now_num_treat * info.TreatGold;
      total_diamond += Mathf.CeilToInt(now_num_treat * info.TreatDiamond);
    }
    gold_treat_label.text = U3dCmn.GetNumStr((uint)total_gold);
    diamond_treat_label.text = total_diamond.ToString();
  }
  
  /// <summary>
  /// Sends one treat request for each row with a positive count; the last argument is 0 here and 1
  /// in DiamondTreatSoldier, which is the only difference between the two. Neither method rebuilds
  /// the tab afterwards.
  /// </summary>
  public void GoldTreatSoldier()
  {
    for(int i = 0; i < treat_item_list.Count; i++)
    {
      TreatSoldierItem item = treat_item_list[i];
      int now_num_treat = 0;
      if(U3dCmn.IsNumeric(item.treat_input.text) && int.Parse(item.treat_input.text) >= 0)
      {
        now_num_treat = int.Parse(item.treat_input.text);
      }
      if(now_num_treat > 0)
      {
        SoldierManager.instance.TreatSoldier(item.now_unit.nExcelID1, item.now_unit.nLevel2, (uint)now_num_treat, 0);
      }
    }
  }
  
  public void DiamondTreatSoldier()
  {
    for(int i = 0; i < treat_item_list.Count; i++)
    {
      TreatSoldierItem item = treat_item_list[i];
      int now_num_treat = 0;
      if(U3dCmn.IsNumeric(item.treat_input.text) && int.Parse(item.treat_input.text) >= 0)
      {
        now_num_treat = int.Parse(item.treat_input.text);
      }
      if(now_num_treat > 0)
      {
        SoldierManager.instance.TreatSoldier(item.now_unit.nExcelID1, item.now_unit.nLevel2, (uint)now_num_treat, 1);
      }
    }
  }
  /// <summary>
  /// The march icon shows while any march, collection or sent assist exists; the treat icon shows
  /// while any wounded soldier exists.
  /// </summary>
  private void RereshWarnUI()
  {
    bool isMarch = false;
    if(MarchManager.instance.MarchMap.Count > 0)
    {
      isMarch = true;
    }
    if(MarchManager.instance.CollectMap.Count > 0)
    {
      isMarch = true;
    }
    if(MarchManager.instance.SentAssistMap.Count > 0)
    {
      isMarch = true;
    }
    if(isMarch)
    {
      march_icon.gameObject.SetActive(true);
    }
    else
    {
      march_icon.gameObject.SetActive(false);
    }
    if(SoldierManager.instance.HurtSoldierMap.Count > 0)
    {
      treat_icon.gameObject.SetActive(true);
    }
    else
    {
      treat_icon.gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// Restarts both buff countdowns on every InitialData call; stopping each one first keeps a
  /// single coroutine per label. nLeftTime3 is passed as the end time that the coroutines compare
  /// with the current time.
  /// </summary>
  private void InitialEnhanceStatus()
  {
    atk_status_label.text = "00:00";
    def_status_label.text = "00:00";
    StatusUnit atk_unit = KingdomStatusManager.Instance.GetStatus((uint)BonusType.BONUS_ATTACK_POWER);
    StopCoroutine("AtkCountdown");
    StartCoroutine("AtkCountdown", (int)atk_unit.nLeftTime3);
    StatusUnit def_unit = KingdomStatusManager.Instance.GetStatus((uint)BonusType.BONUS_DEFENCE_POWER);
    StopCoroutine("DefCountdown");
    StartCoroutine("DefCountdown", (int)def_unit.nLeftTime3);
  }

  /// <summary>
  /// Sets the static flag on KingdomStatusWin before opening it; the defense variant below does the
  /// same with its own flag.
  /// </summary>
  private void OpenEnhanceAtkPanel()
  {
    KingdomStatusWin.show_atk_status_panel = true;
    KingdomStatusWin.OpenWindow();
  }
  
  private void OpenEnhanceDefPanel()
  {
    KingdomStatusWin.show_def_status_panel = true;
    KingdomStatusWin.OpenWindow();
  }

  private void AddCom()
  {
    SkillManager.instance.OpenAddComWin();
  }

  /// <summary>
  /// The remaining time is end_time minus now. The label updates about once a second, and 00:00 is
  /// written when the loop ends. With end 1000 and now 940 the label reads 60 seconds, then about
  /// 59, 58 and so on; an end time already past skips the loop.
  /// </summary>
  IEnumerator AtkCountdown(int end_time)
  {
    int sec = end_time - DataConvert.DateTimeToInt(System.DateTime.Now);
    while(sec > 0)
    {
      sec = end_time - DataConvert.DateTimeToInt(System.DateTime.Now);
      atk_status_label.text = U3dCmn.GetSmpTimeStrFromSec(sec);      
      yield return new WaitForSeconds(1.0f);
    }
    atk_status_label.text = "00:00";
  }
  
  IEnumerator DefCountdown(int end_time)
  {
    int sec = end_time - DataConvert.DateTimeToInt(System.DateTime.Now);
    while(sec > 0)
    {
      sec = end_time - DataConvert.DateTimeToInt(System.DateTime.Now);
      def_status_label.text = U3dCmn.GetSmpTimeStrFromSec(sec);      
      yield return new WaitForSeconds(1.0f);
    }
    def_status_label.text = "00:00";
  }
  
  /// <summary>
  /// Builds the stage's enemy army for the detail window. List index i becomes row i/3 and column
  /// i%3, so index 4 gives row 1, column 1. Attack and defense are scaled by one plus the stage
  /// bonus, so ATK 100 with AtkAdd 0.2 gives 120. ArmyLevelList and ArmyNumList are read with the
  /// same index and must be at least as long as ArmyList.
  /// </summary>
  public void OpenVPTroopsDetailWin()
  {
    VictorPathInfo info = U3dCmn.GetVPInfoByID(vp_stage, vp_level);
    CombatArmyUnit[] temp_army = new CombatArmyUnit[info.ArmyList.Count];
    for(int i = 0; i < temp_army.Length; i ++)
    {
      temp_army[i].nRow1 = (uint)i / 3;
      temp_army[i].nCol2 = (uint)i % 3;
      temp_army[i].nExcelID3 = info.ArmyList[i];
      temp_army[i].nLevel4 = info.ArmyLevelList[i];
      SoldierMBInfo sol_info = U3dCmn.GetSoldierInfoFromMb((int)temp_army[i].nExcelID3, (int)temp_army[i].nLevel4);
      temp_army[i].fAtk5 =  sol_info.ATK * (1 + info.AtkAdd);
      temp_army[i].fDef6 =  sol_info.DEF * (1 + info.DefAdd);
      temp_army[i].nNum7 = info.ArmyNumList[i];
    }
    GameObject troop_detail_win = BTLevelTroopWin.OpenWindow();
    if(troop_detail_win != null)
    {
      troop_detail_win.GetComponent<BTLevelTroopWin>().InitialVPArmy(info, temp_army);
    }
  }

  /// <summary>
  /// Returns false for an empty selection and for one whose slots all hold zero, a state
  /// LoadFormation can produce.
  /// </summary>
  public bool CheckMarchTroops()
  {
    if(select_soldier_map.Count == 0)
    {
      return false;
    }
    foreach(DictionaryEntry de in select_soldier_map)
    {
      ArmyUnit unit = (ArmyUnit)de.Value;
      if(unit.nNum3 > 0)
      {
        return true;
      }
    }
    return false;
  }
  
  /// <summary>
  /// Opens the formation window in MARCH mode.
  /// </summary>
  public void OpenFormationWin()
  {
    GameObject win = ArmyFormationWin.OpenWindow();
    win.GetComponent<ArmyFormationWin>().InitialData(FormationType.MARCH);
  }
}
