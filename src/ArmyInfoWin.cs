/*
 * Runs the army window with three tabs: defense, situation and treatment. OpenWindow clears the
 * static selection map, snapshots the owned soldiers, and sets initial_ui so that the next Update
 * rebuilds the checked tab through InitialData. The defense tab starts the attack and defense
 * status countdowns and loads the defense panel. The situation tab lists battle, crystal, defense,
 * assist, siege, collect and march entries. The treatment tab lists wounded soldiers and totals
 * their gold and diamond costs. LoadFormation, called by message from ArmyFormationWin, checks the
 * defense selection against the soldiers that are available.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArmyInfoWin : MonoBehaviour {
	public const string WindowDir = "March/ArmyInfoWin";
	public UICheckbox defense_tab;
	public UILabel com_label;
	public UICheckbox situation_tab;
	public UILabel march_label;
	public UISprite march_icon;
	public UICheckbox treat_tab;
	public UISprite treat_icon;
	//condition
	public CityDefensePanel defense_panel;
	public UILabel atk_status_label;
	public UILabel def_status_label;

	//situation
	public GameObject situation_item;
	public UIGrid situation_grid;
	public UIDraggablePanel situation_panel;

	//treat
	public GameObject treat_item;
	public UIGrid treat_grid;
	public UIDraggablePanel treat_panel;
	public UILabel gold_treat_label;
	public UILabel diamond_treat_label;
	public UILabel diamond_label;
	public UILabel gold_label;

	/// <summary>
	/// Only OpenWindow sets this flag. Update runs InitialData once on the next frame and then
	/// clears it.
	/// </summary>
	bool initial_ui=false;
	/// <summary>
	/// StartBattle invokes this with select_soldier_map; when the callback is null, StartBattle
	/// only closes the window.
	/// </summary>
	public static StartBattleDelegate StartBattleCallBack;
	public static Hashtable select_soldier_map=new System.Collections.Hashtable();
	/// <summary>
	/// Maps "excelID_level" keys to ArmyUnit values, as LoadFormation builds them. OpenWindow and
	/// LoadFormation each replace it with a fresh clone of SoldierMap.
	/// </summary>
	public static Hashtable own_soldier_map=new Hashtable();

	public delegate void StartBattleDelegate( Hashtable soldier_data);

	/// <summary>
	/// Holds the treatment rows in display order. The cost and treatment methods read each row's
	/// treat_input text.
	/// </summary>
	public List<TreatSoldierItem> treat_item_list=new List<TreatSoldierItem>();


	// Use this for initialization
	void Awake () {
		if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale=CommonData.iphonescale;
		}else if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPAD)
		{
			transform.localScale=CommonData.ipadscale;
		}
		// Both warning icons start hidden, and RereshWarnUI decides whether to show them.
		march_icon.gameObject.SetActive(false);
		treat_icon.gameObject.SetActive(false);
	}

	void Start () {
	}

	void Update () {
		if (initial_ui)
		{
			InitialData();
			initial_ui=false;
		}
	}
	
	public static GameObject OpenWindow()
	{
		GameObject win_obj=U3dCmn.GetObjFromPrefab("March/ArmyInfoWin");
		if (win_obj!=null)
		{
			win_obj.transform.localPosition=new Vector3(0,0,CommonData.GetDepth());
			ArmyInfoWin army_win=win_obj.GetComponent<ArmyInfoWin>();
			if (army_win!=null)
			{
				army_win.initial_ui=true;
			}
			select_soldier_map.Clear();
			// Hashtable.Clone is a shallow copy, so keys and entries match SoldierMap at the
			// moment the window opens.
			own_soldier_map=(Hashtable)SoldierManager.instance.SoldierMap.Clone();
		}
		return win_obj;
	}
	
	void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}
	
	private void InitialData()
	{
		// Only the checked tab is rebuilt. If no tab is checked, only the warning icons are
		// refreshed.
		if (defense_tab.isChecked)
		{
			InitialEnhanceStatus();
			defense_panel.InitialDefenseData();
		}else if (situation_tab.isChecked)
		{
			// situation info
			int total_num=MarchManager.instance.MarchMap.Count+MarchManager.instance.CollectMap.Count+MarchManager.instance.SentAssistMap.Count+MarchManager.instance.SiegeMap.Count;

			// The count sums four maps and is shown against the VIP march limit in tip 98.
			march_label.text=string.Format(U3dCmn.GetWarnErrTipFromMB(98),total_num,U3dCmn.GetVipInfo((int)CommonData.player_online_info.Vip).MarchNum);
			U3dCmn.DeleteChildObj(situation_grid.gameObject);
			
			// Child names are zero-padded with D2, for example count 7 gives "item07". This keeps
			// name order the same as insertion order up to item99.
			int count=0;

			//BT
			if (BTManager.instance.bt_status.nStatus4==1||BTManager.instance.bt_status.nStatus4==2||BTManager.instance.bt_status.nStatus4==3)
			{
				string game_object_index=string.Format("item{0:D2}",count);
				GameObject item_obj= NGUITools.AddChild(situation_grid.gameObject, situation_item);
				item_obj.name=game_object_index;
				item_obj.GetComponent<MarchSituationItem>().InitialBTData();
				count++;
			}

			//alliance crystal
			if (AllianceCrystalManager.Instance.occupy_cave_id>0)
			{
				string game_object_index=string.Format("item{0:D2}",count);
				GameObject item_obj= NGUITools.AddChild(situation_grid.gameObject, situation_item);
				item_obj.name=game_object_index;
				item_obj.GetComponent<MarchSituationItem>().InitialAllianceCrystalData((uint)AllianceCrystalManager.Instance.occupy_cave_id);
				count++;
			}

			//tower
			if (DefenseManager.Instance.defense_soldier_map.Count>0)
			{
				string game_object_index=string.Format("item{0:D2}",count);
				GameObject item_obj= NGUITools.AddChild(situation_grid.gameObject, situation_item);
				item_obj.name=game_object_index;
				item_obj.GetComponent<MarchSituationItem>().InitialDefenseData();
				count++;
			}

			//sent_assist
			ArrayList sorted_assist_keys= new ArrayList(MarchManager.instance.SentAssistMap.Keys); 
			sorted_assist_keys.Sort();
			for (int i=0,j=MarchManager.instance.SentAssistMap.Count;i<j;i++)
			{
				string game_object_index=string.Format("item{0:D2}",count);
				GameObject item_obj= NGUITools.AddChild(situation_grid.gameObject, situation_item);
				item_obj.name=game_object_index;
				item_obj.GetComponent<MarchSituationItem>().InitialAssistData((GAMECMD.SentAssistDefender)MarchManager.instance.SentAssistMap[sorted_assist_keys[i]]);
				count++;
			}
			sorted_assist_keys= new ArrayList(MarchManager.instance.SiegeMap.Keys); 
			sorted_assist_keys.Sort();
			for (int i=0,j=MarchManager.instance.SiegeMap.Count;i<j;i++)
			{
				string game_object_index=string.Format("item{0:D2}",count);
				GameObject item_obj= NGUITools.AddChild(situation_grid.gameObject, situation_item);
				item_obj.name=game_object_index;
				item_obj.GetComponent<MarchSituationItem>().InitialSiegeData((GAMECMD.SelfOccupy)MarchManager.instance.SiegeMap[sorted_assist_keys[i]]);
				count++;
			}
			sorted_assist_keys= new ArrayList(MarchManager.instance.CollectMap.Keys); 
			sorted_assist_keys.Sort();
			for (int i=0,j=MarchManager.instance.CollectMap.Count;i<j;i++)
			{
				string game_object_index=string.Format("item{0:D2}",count);
				GameObject item_obj= NGUITools.AddChild(situation_grid.gameObject, situation_item);
				item_obj.name=game_object_index;
				item_obj.GetComponent<MarchSituationItem>().InitialCollectData((GAMECMD.CollectMarchStatus)MarchManager.instance.CollectMap[sorted_assist_keys[i]]);
				count++;
			}
			sorted_assist_keys= new ArrayList(MarchManager.instance.MarchMap.Keys); 
			sorted_assist_keys.Sort();
			for (int i=0,j=MarchManager.instance.MarchMap.Count;i<j;i++)
			{
				string game_object_index=string.Format("item{0:D2}",count);
				GameObject item_obj= NGUITools.AddChild(situation_grid.gameObject, situation_item);
				item_obj.name=game_object_index;
				item_obj.GetComponent<MarchSituationItem>().InitialMarchData((GAMECMD.AttackMarchStatus)MarchManager.instance.MarchMap[sorted_assist_keys[i]]);
				count++;
			}
			situation_grid.Reposition();
		}else if (treat_tab.isChecked)
		{
			int count=0;
			ArrayList sorted_key= new ArrayList(SoldierManager.instance.HurtSoldierMap.Keys); 
			sorted_key.Sort();
			U3dCmn.DeleteChildObj(treat_grid.gameObject);
			treat_item_list.Clear();
			for (int i=0,j=sorted_key.Count;i<j;i++)
			{
				string game_object_index=string.Format("item{0:D2}",count);
				GameObject item_obj= NGUITools.AddChild(treat_grid.gameObject, treat_item);
				item_obj.name=game_object_index;
				TreatSoldierItem item=item_obj.GetComponent<TreatSoldierItem>();
				treat_item_list.Add(item);
				// The index Count-i-1 walks the sorted keys backwards, so rows appear in
				// descending key order: keys [1, 4, 9] produce rows for 9, 4 and 1.
				item.InitialTreatData((GAMECMD.HurtArmyUnit)SoldierManager.instance.HurtSoldierMap[sorted_key[(sorted_key.Count-i-1)]]);
				count++;
			}
			diamond_label.text=CommonData.player_online_info.Diamond.ToString();
			gold_label.text=U3dCmn.GetNumStr(CommonData.player_online_info.Gold);
			treat_grid.Reposition();
			// Costs are recomputed from whatever each new row's input holds right after it is
			// initialised.
			RefreshTreaGoldAndDiamond();
		}

		// The warning icons are refreshed whichever tab was built.
		RereshWarnUI();
	}

	public void StartBattle()
	{
		if (StartBattleCallBack!=null)
		{
			// The callback receives the static map itself rather than a copy.
			StartBattleCallBack(select_soldier_map);
		}
		DismissPanel();
	}

	/// <summary>
	/// Input that is not numeric, or not positive, counts as 0. Gold is count × TreatGold; diamonds
	/// are rounded up per row. For example, 3 soldiers at 0.4 give ceil(1.2) = 2, so summed rows
	/// can exceed the rounded total.
	/// </summary>
	public void RefreshTreaGoldAndDiamond()
	{
		int gold_num=0;
		int diamond_num=0;
		for (int i=0,j=treat_item_list.Count;i<j;i++)
		{
			TreatSoldierItem item=treat_item_list[i];
			int count=0;
			if (U3dCmn.IsNumeric(item.treat_input.text)&&int.Parse(item.treat_input.text)>0)
			{
				count=int.Parse(item.treat_input.text);
			}
			SoldierMBInfo info=U3dCmn.GetSoldierInfoFromMb((int)item.now_unit.nExcelID1,(int)item.now_unit.nLevel2);
			gold_num+=count*info.TreatGold;
			diamond_num+=Mathf.CeilToInt((count)*info.TreatDiamond);
		}
		gold_treat_label.text=U3dCmn.GetNumStr((uint)gold_num);
		diamond_treat_label.text=diamond_num.ToString();
	}

	public void GoldTreatSoldier()
	{
		for (int i=0,j=treat_item_list.Count;i<j;i++)
		{
			TreatSoldierItem item=treat_item_list[i];
			int count=0;
			if (U3dCmn.IsNumeric(item.treat_input.text)&&int.Parse(item.treat_input.text)>0)
			{
				count=int.Parse(item.treat_input.text);
			}
			if (count>0)
			{
				// Sends one request per row with a positive count; the last argument is 0 here and
				// 1 in DiamondTreatSoldier. Neither method refreshes the window itself.
				SoldierManager.instance.TreatSoldier(item.now_unit.nExcelID1,item.now_unit.nLevel2,(uint)count,0);
			}
		}
	}

	public void DiamondTreatSoldier()
	{
		for (int i=0,j=treat_item_list.Count;i<j;i++)
		{
			TreatSoldierItem item=treat_item_list[i];
			int count=0;
			if (U3dCmn.IsNumeric(item.treat_input.text)&&int.Parse(item.treat_input.text)>0)
			{
				count=int.Parse(item.treat_input.text);
			}
			if (count>0)
			{
				SoldierManager.instance.TreatSoldier(item.now_unit.nExcelID1,item.now_unit.nLevel2,(uint)count,1);
			}
		}
	}

	void RereshWarnUI()
	{
		bool situation_warn=false;
		if (MarchManager.instance.MarchMap.Count>0)
		{
			situation_warn=true;
		}
		if (MarchManager.instance.SiegeMap.Count>0)
		{
			situation_warn=true;
		}
		if (MarchManager.instance.CollectMap.Count>0)
		{
			situation_warn=true;
		}
		if (MarchManager.instance.SentAssistMap.Count>0)
		{
			situation_warn=true;
		}
		if (situation_warn)
		{
			march_icon.gameObject.SetActive(true);
		}else{
			march_icon.gameObject.SetActive(false);
		}
		if (SoldierManager.instance.HurtSoldierMap.Count>0)
		{
			treat_icon.gameObject.SetActive(true);
		}else{
			treat_icon.gameObject.SetActive(false);
		}
	}


	void InitialEnhanceStatus()
	{
		atk_status_label.text="00:00";
		def_status_label.text="00:00";
		GAMECMD.StatusUnit status= KingdomStatusManager.Instance.GetStatus((uint)CMNCMD.StatusType.ATTACK);
		// Each countdown is stopped by name before it is restarted, so a repeated build never runs
		// two countdowns on one label.
		StopCoroutine("AtkCountdown");
		// nLeftTime3 is passed as the end time, which the coroutine compares against
		// DateTimeToInt(now).
		StartCoroutine("AtkCountdown",(int)status.nLeftTime3);
		GAMECMD.StatusUnit def_status= KingdomStatusManager.Instance.GetStatus((uint)CMNCMD.StatusType.DEFENSE);
		StopCoroutine("DefCountdown");
		StartCoroutine("DefCountdown",(int)def_status.nLeftTime3);
	}

	void OpenEnhanceAtkPanel()
	{
		KingdomStatusWin.show_atk_status_panel=true;
		KingdomStatusWin.OpenWindow();
	}

	void OpenEnhanceDefPanel()
	{
		KingdomStatusWin.show_def_status_panel=true;
		KingdomStatusWin.OpenWindow();
	}

	void AddCom()
	{
		SkillManager.instance.OpenAddComWin();
	}

	IEnumerator AtkCountdown(int end_time)
	{
		// With end 1000 and now 940, the label shows the time for 60 seconds and is updated once a
		// second. Once no time remains, it is set to "00:00".
		int sec=end_time-DataConvert.DateTimeToInt(System.DateTime.Now);
		while (sec>0)
		{
			sec=end_time-DataConvert.DateTimeToInt(System.DateTime.Now);
			atk_status_label.text=U3dCmn.GetSmpTimeStrFromSec(sec);
			yield return new WaitForSeconds (1.0f);
		}
		atk_status_label.text="00:00";
	}

	IEnumerator DefCountdown(int end_time)
	{
		int sec=end_time-DataConvert.DateTimeToInt(System.DateTime.Now);
		while (sec>0)
		{
			sec=end_time-DataConvert.DateTimeToInt(System.DateTime.Now);
			def_status_label.text=U3dCmn.GetSmpTimeStrFromSec(sec);
			yield return new WaitForSeconds (1.0f);
		}
		def_status_label.text="00:00";
	}

	public void LoadFormation()
	{
		bool insufficient=false;
		// Recomputed from SoldierManager on every call, which overrides the snapshot taken by
		// OpenWindow.
		own_soldier_map=(Hashtable)SoldierManager.instance.SoldierMap.Clone();
		//送防守兵
		foreach (DictionaryEntry item in DefenseManager.Instance.defense_soldier_map)
		{
			GAMECMD.ArmyUnit uint_info=(GAMECMD.ArmyUnit)item.Value;
			string soldier_key=uint_info.nExcelID1+"_"+uint_info.nLevel2;
			if (own_soldier_map.Contains(soldier_key))
			{
				GAMECMD.ArmyUnit temp_unit=(GAMECMD.ArmyUnit)own_soldier_map[soldier_key];
				temp_unit.nNum3+=uint_info.nNum3;
				own_soldier_map[soldier_key]=temp_unit;
			}else{
				own_soldier_map.Add(soldier_key,uint_info);
			}
		}
		//扣防守兵个数
		Hashtable temp_map=(Hashtable)DefenseManager.Instance.select_soldier_map.Clone();
		int count=0;
		foreach (DictionaryEntry item in temp_map)
		{
			int deploy=(int)item.Key;
			GAMECMD.ArmyUnit unit=(GAMECMD.ArmyUnit)item.Value;
			string soldier_key=unit.nExcelID1+"_"+unit.nLevel2;
			print(soldier_key);
			// Suppose 100 owned plus 20 already on defense makes 120. A slot asking for 80 leaves
			// 40. A slot asking for 60 is cut to 40 and the key is removed. A later slot of the
			// same type then finds no key and is set to 0.
			if (own_soldier_map.Contains(soldier_key))
			{
				GAMECMD.ArmyUnit temp_unit=(GAMECMD.ArmyUnit)own_soldier_map[soldier_key];
				if (temp_unit.nNum3>=unit.nNum3)
				{
					temp_unit.nNum3-=unit.nNum3;
					own_soldier_map[soldier_key]=temp_unit;
				}else{
					insufficient=true;

					unit.nNum3=temp_unit.nNum3;
					DefenseManager.Instance.select_soldier_map[deploy]=unit;
					own_soldier_map.Remove(soldier_key);
				}
			}else{
				insufficient=true;

				unit.nNum3=0;
				DefenseManager.Instance.select_soldier_map[deploy]=unit;
			}
			count++;
		}
		// Any cut or zeroed slot leads to tip 397. The defense panel is refreshed either way.
		if (insufficient)
		{
			U3dCmn.ShowPromptWindow(false,U3dCmn.GetWarnErrTipFromMB(397));
		}
		defense_panel.RefreshData();
	}

	public void OpenFormationWin()
	{
		GameObject win_obj= ArmyFormationWin.OpenWindow();
		// Opens the formation window in defense mode; loading a formation there calls back into
		// this window's LoadFormation.
		win_obj.GetComponent<ArmyFormationWin>().InitialData(CMNCMD.FormationType.DEFENSE);
	}
}
