/*
 * Shows an enemy formation as a grid of soldier slots, for either a buried-treasure level or a
 * victor-path stage. Each Initial method first creates SoldierManager.MaxTroopNum slots, places
 * them by row and column, and appends them to soldier_list. It then puts each CombatArmyUnit into
 * the slot at its row and column. The two methods differ only in the title and in where each
 * slot's troop count comes from.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BTLevelTroopWin : MonoBehaviour {

	public GameObject troops_obj;
	public GameObject soldier_item; 
	public UILabel title_label;

	/// <summary>
	/// Slots are only appended and never cleared, so a second Initial call would add a second set
	/// while position lookups still reach the first set.
	/// </summary>
	public List<GameObject> soldier_list = new List<GameObject>();

	void Awake()
	{
		if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public static GameObject OpenWindow()
	{
		GameObject window = U3dCmn.GetObjFromPrefab("BT/BTLevelTroopWin");
		if (window != null)
		{
			window.transform.localPosition = new Vector3(0,0,CommonData.GetDepth());
		}
		return window;
	}
	
	void DismissPanel ()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy (this.gameObject);
	}

	public void InitialBTArmy(UInt32 level, GAMECMD.CombatArmyUnit[] army_array)
	{
		title_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(285), level);
		for (int i = 0;i< SoldierManager.MaxTroopNum; i++)
		{
			string item_name = string.Format("Pos{0}",i);
			GameObject solider = NGUITools.AddChild(troops_obj,soldier_item);
			solider.name = item_name;
			// Slot i goes to row i / MAX_COLUMN and column i % MAX_COLUMN; rows step 155 units
			// right and columns step 53 units down. If MAX_COLUMN were 3, slot 4 would be row 1,
			// column 1, at (183, -47).
			int row = i / BattleLogicManager.MAX_COLUMN ;
			int col = i % BattleLogicManager.MAX_COLUMN ;
			solider.transform.localPosition = new Vector3(row * 155 + 28f,(-col )* 53 + 6f,0f);
			soldier_list.Add(solider);
		}
		
		for (int i = 0, imax = army_array.Length ;i< imax; i++)
		{
			GAMECMD.CombatArmyUnit army_item = army_array[i];
			// Uses the same row * MAX_COLUMN + col index as the layout loop, so each unit lands in
			// the slot made for its position.
			int pos = (int)(army_item.nRow1 * BattleLogicManager.MAX_COLUMN + army_item.nCol2);
			GameObject solider = soldier_list[pos];
			BTMBInfo level_info = U3dCmn.GetBTLevelInfoFromMb(BTManager.instance.bt_status.nStage7, level);
			int num_pos = (int)(army_item.nRow1 * BattleLogicManager.MAX_COLUMN + army_item.nCol2);
			// For treasure levels the troop count comes from the level's table data at that
			// position, not from the unit record.
			UInt32 num = level_info.ArmyNumList[num_pos];
			solider.GetComponent<GuildInstanceArmyItem>().InitialData(num, army_item);
		}
	}

	public void InitialVPArmy(VictorPathInfo vp_info, GAMECMD.CombatArmyUnit[] army_array)
	{
		title_label.text = vp_info.Name + "(Lv" + vp_info.Level + ")";
		for (int i = 0;i< SoldierManager.MaxTroopNum; i++)
		{
			string item_name = string.Format("Pos{0}",i);
			GameObject solider = NGUITools.AddChild(troops_obj,soldier_item);
			solider.name = item_name;
			int row = i / BattleLogicManager.MAX_COLUMN ;
			int col = i % BattleLogicManager.MAX_COLUMN ;
			solider.transform.localPosition = new Vector3(row * 155 + 28f,(-col )* 53 + 6f,0f);
			soldier_list.Add(solider);
		}
		
		for (int i = 0, imax = army_array.Length ;i< imax; i++)
		{
			GAMECMD.CombatArmyUnit army_item = army_array[i];
			int pos = (int)(army_item.nRow1 * BattleLogicManager.MAX_COLUMN + army_item.nCol2);
			GameObject solider = soldier_list[pos];
			// Victor-path units carry their own troop count.
			UInt32 num = army_item.nNum7;
			solider.GetComponent<GuildInstanceArmyItem>().InitialData(num, army_item);
		}
	}
}
