/*
 * Shows a popup that lists the soldier stacks still free for one deploy slot, lets the player pick
 * a stack and a count, and returns the choice through a static callback. The opener calls
 * OpenWindow, then one of the Initial*Data methods, then sets FinishSelectCallBack. Each
 * initializer clones SoldierManager's map into own_soldier_map, may merge in troops already placed
 * in a defense, BT or alliance-crystal setup, subtracts troops already chosen for other slots, and
 * builds a sorted grid of items. Picking an item sets max_soldier_num, and OnSliderChange and
 * InPutChange keep the slider and the text box in step. FinishSelectSoldier calls the callback
 * only for a positive count and a nonzero soldier id, and closes the window in both cases.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GAMEPROTO;
using GAMECMD;
using P31RestKit;
using CMNCMD;
using GAMEDEFINE;

public class SelectSoldierWin : MonoBehaviour 
{
	/// <summary>
	/// Receives the slot index given to the initializer, the chosen soldier unit and the chosen
	/// count.
	/// </summary>
	public delegate void FinishSelectDelegate(int positon, ArmyUnit soldier, uint num);

	public GameObject		soldier_panel;
	public UILabel			com_label;
	public GameObject		soldier_item;
	public UISlider			num_slider;
	public UIInput			select_num_input;

	/// <summary>
	/// Grid items in display order, kept so SelectSoldier can deselect every item except the
	/// clicked one.
	/// </summary>
	private List<SelectSoldierItem> 			item_list = new List<SelectSoldierItem>();
	/// <summary>
	/// Keyed by "ExcelID_Level" strings built from nExcelID1 and nLevel2, holding the counts this
	/// window may offer.
	/// </summary>
	private Hashtable 		own_soldier_map = new Hashtable();
	
	/// <summary>
	/// Upper bound for the slider and the input: the smaller of the stack's count and the command
	/// value. It stays 0 until SelectSoldier runs.
	/// </summary>
	private int 			max_soldier_num = 0;
	private ArmyUnit 		select_soldier;
	private int				position = 0;
	/// <summary>
	/// Static, so only the most recently assigned handler is called. DismissPanel clears it, so
	/// each new window needs its opener to set it again.
	/// </summary>
	public  static FinishSelectDelegate 		FinishSelectCallBack = null;//完成回调方法

	// Use this for initialization
	void Awake()
	{
		// Other device types keep the prefab's own scale.
		if(U3dCmn.GetDeviceType() == DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if(U3dCmn.GetDeviceType() == DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Places the new window at the depth from CommonData.GetDepth. The result is null when the
	/// prefab could not be created.
	/// </summary>
	public static GameObject OpenWindow()
	{
		GameObject win_obj = U3dCmn.GetObjFromPrefab("Army/SelectSoldierWin");

		if(win_obj != null)
			win_obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());

		return win_obj;
	}

	//销毁自身
	private void DismissPanel()
	{
		// The callback is cleared and the depth returned before the object is destroyed, so a
		// later window starts with no handler and a free depth slot.
		FinishSelectCallBack = null;
		CommonData.SubDepth(this.transform.localPosition.z);
		GameObject.Destroy(this.gameObject);
	}

	/// <summary>
	/// The map is cloned before anything is subtracted, so removing or replacing entries here
	/// leaves SoldierManager's own table unchanged. SubSelectSoldier must run before the grid is
	/// built so stacks already used in other slots are shown reduced or left out.
	/// </summary>
	public void InitialData(int pos, Hashtable select_soldier_map)
	{
		position = pos;
		own_soldier_map = (Hashtable)SoldierManager.instance.SoldierMap.Clone();

		SubSelectSoldier(select_soldier_map);

		// The available command is the character's command plus the added command. SelectSoldier
		// uses the same sum as a cap.
		com_label.text = (U3dCmn.GetComOfChar() + U3dCmn.GetAddCom()).ToString();

		select_soldier = new ArmyUnit();

		ArrayList valuelist = new ArrayList(own_soldier_map.Values);
		SoldierCompare sort = new SoldierCompare();
		// SoldierCompare orders the stacks from the highest level down, then by higher ExcelID.
		valuelist.Sort(sort);

		item_list.Clear();
		int point = 0;
		for(int i = 0, max = valuelist.Count; i < max; i++)
		{
			ArmyUnit soldier_info = (ArmyUnit)valuelist[i];

			// Stacks with no soldiers left after subtraction get no grid item.
			if(soldier_info.nNum3 <= 0)
				continue;

			string unit_name = string.Format("Soldier{0}", point);
			GameObject new_item = NGUITools.AddChild(soldier_panel, soldier_item.gameObject);
			new_item.name = unit_name;

			// Items fill rows of four, 80 units apart. Here "column" holds the grid row and "row"
			// holds the grid column; for example, point 5 gives column 1 and row 1, which places
			// the item at (80, -80).
			int column = point / 4;
			int row	= point % 4;
			new_item.transform.localPosition = new Vector3(row * 80,-column * 80,0);

			SelectSoldierItem unit_item = new_item.GetComponent<SelectSoldierItem>();
			unit_item.InitialData(soldier_info);
			// The first item shown is selected at once, with the slider at full.
			if(point == 0)
			{
				unit_item.SelectSoldier();
				num_slider.sliderValue = 1;
			}

			item_list.Add(unit_item);

			point ++;
		}
	}

	/// <summary>
	/// Works like InitialData, but first adds the units on defense from DefenseManager, so the
	/// offered counts include them before the chosen troops are subtracted.
	/// </summary>
	public void InitialDefenseData(int pos, Hashtable select_soldier_map)
	{
		position = pos;
		own_soldier_map = (Hashtable)SoldierManager.instance.SoldierMap.Clone();

		AddDefenseSoldier();
		SubSelectSoldier(select_soldier_map);
		
		com_label.text = (U3dCmn.GetComOfChar() + U3dCmn.GetAddCom()).ToString();
		
		select_soldier = new ArmyUnit();
		
		ArrayList valuelist = new ArrayList(own_soldier_map.Values);
		SoldierCompare sort = new SoldierCompare();
		valuelist.Sort(sort);
		
		item_list.Clear();
		int point = 0;
		for(int i = 0, max = valuelist.Count; i < max; i++)
		{
			ArmyUnit soldier_info = (ArmyUnit)valuelist[i];
			
			if(soldier_info.nNum3 <= 0)
				continue;
			
			string unit_name = string.Format("Soldier{0}", point);
			GameObject new_item = NGUITools.AddChild(soldier_panel, soldier_item.gameObject);
			new_item.name = unit_name;
			
			int column = point / 4;
			int row	= point % 4;
			new_item.transform.localPosition = new Vector3(row * 80,-column * 80,0);
			
			SelectSoldierItem unit_item = new_item.GetComponent<SelectSoldierItem>();
			unit_item.InitialData(soldier_info);
			if(point == 0)
			{
				unit_item.SelectSoldier();
				num_slider.sliderValue = 1;
			}
			
			item_list.Add(unit_item);
			
			point ++;
		}
	}

	/// <summary>
	/// Works like InitialData, but first merges BTManager's current deploy entries into the cloned
	/// map, and only then subtracts the chosen troops.
	/// </summary>
	public void InitialBTData(int pos, Hashtable select_soldier_map)
	{
		position = pos;
		own_soldier_map = (Hashtable)SoldierManager.instance.SoldierMap.Clone();

		AddBTDeploySoldier();
		SubSelectSoldier(select_soldier_map);
		
		com_label.text = (U3dCmn.GetComOfChar() + U3dCmn.GetAddCom()).ToString();
		
		select_soldier = new ArmyUnit();
		
		ArrayList valuelist = new ArrayList(own_soldier_map.Values);
		SoldierCompare sort = new SoldierCompare();
		valuelist.Sort(sort);
		
		item_list.Clear();
		int point = 0;
		for(int i = 0, max = valuelist.Count; i < max; i++)
		{
			ArmyUnit soldier_info = (ArmyUnit)valuelist[i];
			
			if(soldier_info.nNum3 <= 0)
				continue;
			
			string unit_name = string.Format("Soldier{0}", point);
			GameObject new_item = NGUITools.AddChild(soldier_panel, soldier_item.gameObject);
			new_item.name = unit_name;
			
			int column = point / 4;
			int row	= point % 4;
			new_item.transform.localPosition = new Vector3(row * 80,-column * 80,0);
			
			SelectSoldierItem unit_item = new_item.GetComponent<SelectSoldierItem>();
			unit_item.InitialData(soldier_info);
			if(point == 0)
			{
				unit_item.SelectSoldier();
				num_slider.sliderValue = 1;
			}
			
			item_list.Add(unit_item);
			
			point ++;
		}
	}

	/// <summary>
	/// Works like InitialData, but first merges AllianceCrystalManager's current deploy entries
	/// into the cloned map, and only then subtracts the chosen troops.
	/// </summary>
	public void InitialAllianceCrystalData(int pos, Hashtable select_soldier_map)
	{
		position = pos;
		own_soldier_map = (Hashtable)SoldierManager.instance.SoldierMap.Clone();

		AddAllianceCrystalSoldier();
		SubSelectSoldier(select_soldier_map);
		
		com_label.text = (U3dCmn.GetComOfChar() + U3dCmn.GetAddCom()).ToString();
		
		select_soldier = new ArmyUnit();
		
		ArrayList valuelist = new ArrayList(own_soldier_map.Values);
		SoldierCompare sort = new SoldierCompare();
		valuelist.Sort(sort);
		
		item_list.Clear();
		int point = 0;
		for(int i = 0, max = valuelist.Count; i < max; i++)
		{
			ArmyUnit soldier_info = (ArmyUnit)valuelist[i];
			
			if(soldier_info.nNum3 <= 0)
				continue;
			
			string unit_name = string.Format("Soldier{0}", point);
			GameObject new_item = NGUITools.AddChild(soldier_panel, soldier_item.gameObject);
			new_item.name = unit_name;
			
			int column = point / 4;
			int row	= point % 4;
			new_item.transform.localPosition = new Vector3(row * 80,-column * 80,0);
			
			SelectSoldierItem unit_item = new_item.GetComponent<SelectSoldierItem>();
			unit_item.InitialData(soldier_info);
			if(point == 0)
			{
				unit_item.SelectSoldier();
				num_slider.sliderValue = 1;
			}
			
			item_list.Add(unit_item);
			
			point ++;
		}
	}

	/// <summary>
	/// Called with the clicked item's object. Every other item in item_list is deselected.
	/// </summary>
	public void SelectSoldier(GameObject obj, ArmyUnit soldier_unit)
	{
		for(int i = 0, max = item_list.Count; i < max; i++)
		{
			SelectSoldierItem unit_item = item_list[i];

			if(unit_item.gameObject != obj)
			{
				unit_item.SetUnSelect();
			}
		}

		int own_num = (int)soldier_unit.nNum3;
		int  free_troop_num =   (int)(U3dCmn.GetComOfChar() + U3dCmn.GetAddCom());
		// Example: with 500 owned and a command of 300, max_soldier_num becomes 300, and a full
		// slider then writes "300" into the input.
		max_soldier_num = (int)(own_num > free_troop_num ? free_troop_num : own_num );
		select_soldier = soldier_unit;

		num_slider.sliderValue = 1;
		OnSliderChange();
	}

	/// <summary>
	/// The count is cut down to a whole number: a slider at 0.5 with a maximum of 301 shows 150.
	/// </summary>
	void OnSliderChange()
	{
		int now_num = (int)(num_slider.sliderValue * max_soldier_num);
		select_num_input.text = now_num.ToString();
	}

	void InPutChange()
	{
		// Non-numeric text, or no stack selected yet (maximum 0), resets both the input and the
		// slider to 0, which also avoids dividing by zero below.
		if(!U3dCmn.IsNumeric(select_num_input.text) || (max_soldier_num == 0))
		{
			select_num_input.text = "0";
			num_slider.sliderValue = 0;
		}
		else
		{
			int to_num = int.Parse(select_num_input.text);
			// Typed values above the maximum are clamped, and the slider follows. With a maximum
			// of 300, typing 450 gives "300" and a slider value of 1.
			if(to_num > max_soldier_num)
				to_num = max_soldier_num;

			float slider_value = (float)to_num / (float)max_soldier_num;
			num_slider.sliderValue = slider_value;
			select_num_input.text = to_num.ToString();

		}
	}

	/// <summary>
	/// A count of 0, or a unit whose nExcelID1 is 0, only closes the window. The callback must run
	/// before DismissPanel, because DismissPanel sets FinishSelectCallBack to null.
	/// </summary>
	void FinishSelectSoldier()
	{
		uint select_num = 0;

		if(U3dCmn.IsNumeric(select_num_input.text) && uint.Parse(select_num_input.text) > 0)
		{
			select_num = uint.Parse(select_num_input.text);
		}

		if (select_num <= 0 || select_soldier.nExcelID1 == 0) {
			DismissPanel ();
		} else {
			if (FinishSelectCallBack != null) {
				FinishSelectCallBack (position, select_soldier, select_num);
			}
			
			DismissPanel ();
		}
	}

	/**
	 * 去掉可选择部队中已选部队
	 * */
	public void SubSelectSoldier(Hashtable select_soldier_map)
	{
		// Matches each chosen unit by its "ExcelID_Level" key. If more are owned than chosen, the
		// chosen count is subtracted; otherwise the entry is removed. For example, 100 owned with
		// 40 chosen leaves 60, while 100 chosen removes the stack. Chosen units with no matching
		// key are ignored.
		foreach(DictionaryEntry item in select_soldier_map)
		{
			ArmyUnit soldier_item = (ArmyUnit)item.Value;
			string key = soldier_item.nExcelID1+"_"+soldier_item.nLevel2;
			if(own_soldier_map.Contains(key))
			{
				ArmyUnit select_soldier = (ArmyUnit)own_soldier_map[key];
				if(select_soldier.nNum3 > soldier_item.nNum3)
				{
					select_soldier.nNum3 -= soldier_item.nNum3;
					own_soldier_map[key] = select_soldier;
				}
				else
				{
					own_soldier_map.Remove(key);
				}
			}
		}
	}

	/// <summary>
	/// Merges the defense map into own_soldier_map: counts are added to a matching key, and any
	/// other unit is added as a new entry.
	/// </summary>
	public void AddDefenseSoldier()
	{
		foreach(DictionaryEntry item in DefenseManager.Instance.defense_soldier_map)
		{
			ArmyUnit soldier_item = (ArmyUnit)item.Value;
			string key = soldier_item.nExcelID1+"_"+soldier_item.nLevel2;

			if(own_soldier_map.Contains(key))
			{
				ArmyUnit unit_soldier = (ArmyUnit)own_soldier_map[key];
				unit_soldier.nNum3 += soldier_item.nNum3;
				own_soldier_map[key] = unit_soldier;
			}
			else
				own_soldier_map.Add(key,soldier_item);
		}
	}

	/// <summary>
	/// Builds an ArmyUnit from each BT deploy entry's nExcelID3, nLevel4 and nNum5, then merges it
	/// by key, as AddDefenseSoldier does.
	/// </summary>
	public void AddBTDeploySoldier()
	{
		for(int i = 0; i < BTManager.instance.my_deploy_array.Length; i++)
		{
			ArmyUnit soldier_unit = new ArmyUnit();
			soldier_unit.nExcelID1 = BTManager.instance.my_deploy_array[i].nExcelID3;
			soldier_unit.nLevel2 = BTManager.instance.my_deploy_array[i].nLevel4;
			soldier_unit.nNum3 = BTManager.instance.my_deploy_array[i].nNum5;

			string key = soldier_unit.nExcelID1+"_"+soldier_unit.nLevel2;
			
			if(own_soldier_map.Contains(key))
			{
				ArmyUnit unit_soldier = (ArmyUnit)own_soldier_map[key];
				unit_soldier.nNum3 += soldier_unit.nNum3;
				own_soldier_map[key] = unit_soldier;
			}
			else
				own_soldier_map.Add(key,soldier_unit);
		}
	}

	/// <summary>
	/// Does the same as AddBTDeploySoldier, but for AllianceCrystalManager's deploy entries.
	/// </summary>
	public void AddAllianceCrystalSoldier()
	{
		for(int i = 0; i < AllianceCrystalManager.Instance.my_deploy_array.Length; i++)
		{
			ArmyUnit soldier_unit = new ArmyUnit();
			soldier_unit.nExcelID1 = AllianceCrystalManager.Instance.my_deploy_array[i].nExcelID3;
			soldier_unit.nLevel2 = AllianceCrystalManager.Instance.my_deploy_array[i].nLevel4;
			soldier_unit.nNum3 = AllianceCrystalManager.Instance.my_deploy_array[i].nNum5;
			
			string key = soldier_unit.nExcelID1+"_"+soldier_unit.nLevel2;
			
			if(own_soldier_map.Contains(key))
			{
				ArmyUnit unit_soldier = (ArmyUnit)own_soldier_map[key];
				unit_soldier.nNum3 += soldier_unit.nNum3;
				own_soldier_map[key] = unit_soldier;
			}
			else
				own_soldier_map.Add(key,soldier_unit);
		}
	}
}
