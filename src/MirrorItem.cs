/*
 * Drives one slot of the arena lineup. InitialMirrorData fills the slot from an ArmyDeploy record.
 * InitialSoldierData fills it from ArenaWin's static select_soldier_map at the given position and
 * wires the icon button to pick or clear that slot. Clearing returns the soldiers to
 * SoldierDeployWin's static own_soldier_map and then notifies arena_win. Both picking and clearing
 * do nothing while ArenaWin.is_mirror is set.
 */
using System;
using UnityEngine;
using GAMEAPP;
using System.Collections.Generic;
using GAMECMD;
using CMNCMD;

public class MirrorItem : MonoBehaviour {

	public ArenaWin arena_win;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public UISprite soldier_icon;
	public UISprite clear_icon;
	public UILabel soldier_name;
	public UILabel soldier_num;
	public GameObject icon_btn;
	public GameObject cancel_icon;
	
	private int now_pos;

	public void InitialMirrorData(ArmyDeploy unit)
	{
		// An ID of zero marks an empty slot; the empty branch leaves the button handler and
		// cancel_icon as they were.
		if (unit.nExcelID3 > 0)
		{
			soldier_icon.gameObject.SetActive(true);
			soldier_icon.spriteName = U3dCmn.GetIconFromSoldierID((int)unit.nExcelID3, (int)unit.nLevel4);
			soldier_name.text = U3dCmn.GetSoldierInfoFromMb((int)unit.nExcelID3, (int)unit.nLevel4).Name;
			soldier_num.text = unit.nNum5.ToString();
			clear_icon.gameObject.SetActive(true);
			cancel_icon.SetActive(false);
			UIEventListener.Get(icon_btn).onClick = UnSelectSoldier;
		}
		else
		{
			soldier_icon.gameObject.SetActive(false);
			clear_icon.gameObject.SetActive(false);
			soldier_name.text = string.Empty;
			soldier_num.text = string.Empty;
		}
	}
	
	public void InitialSoldierData(int position)
	{
		// The position is kept because SelectSoldier and UnSelectSoldier read it later, when the
		// button is clicked.
		now_pos = position;
		if (ArenaWin.select_soldier_map.Contains(position))
		{
			ArmyUnit unit = (ArmyUnit)ArenaWin.select_soldier_map[position];
			soldier_icon.gameObject.SetActive(true);
			soldier_icon.spriteName = U3dCmn.GetIconFromSoldierID((int)unit.nExcelID1, (int)unit.nLevel2);
			soldier_name.text = U3dCmn.GetSoldierInfoFromMb((int)unit.nExcelID1, (int)unit.nLevel2).Name;
			soldier_num.text = unit.nNum3.ToString();
			clear_icon.gameObject.SetActive(true);
			UIEventListener.Get(icon_btn).onClick = UnSelectSoldier;
		}
		else
		{
			soldier_icon.gameObject.SetActive(false);
			clear_icon.gameObject.SetActive(false);
			soldier_name.text = string.Empty;
			soldier_num.text = string.Empty;
			UIEventListener.Get(icon_btn).onClick = SelectSoldier;
		}
	}

	public void SelectSoldier(GameObject obj)
	{
		if (!ArenaWin.is_mirror)
		{
			arena_win.OpenSelectSoldierWin(now_pos);
		}
	}
	
	public void UnSelectSoldier(GameObject obj)
	{
		if (!ArenaWin.is_mirror)
		{
			soldier_icon.gameObject.SetActive(false);
			clear_icon.gameObject.SetActive(false);
			soldier_name.text = string.Empty;
			soldier_num.text = string.Empty;
			UIEventListener.Get(icon_btn).onClick = SelectSoldier;
			ArmyUnit remove_soldier = (ArmyUnit)ArenaWin.select_soldier_map[now_pos];
			ArenaWin.select_soldier_map.Remove(now_pos);
			// Return the soldiers to own soldier
			string own_key = remove_soldier.nExcelID1 + "_" + remove_soldier.nLevel2;
			if (SoldierDeployWin.own_soldier_map.Contains(own_key))
			{
				ArmyUnit ori_soldier = (ArmyUnit)SoldierDeployWin.own_soldier_map[own_key];
				// Removed soldiers are added to existing stock, e.g. 40 held plus 10 removed gives
				// 50. The result is written back to the map, so the sum is kept whether the cast
				// gave a copy or the same object.
				ori_soldier.nNum3 = ori_soldier.nNum3 + remove_soldier.nNum3;
				SoldierDeployWin.own_soldier_map[own_key] = ori_soldier;
			}
			else
			{
				// With no stock of that kind, the removed unit is stored as the entry unchanged.
				SoldierDeployWin.own_soldier_map[own_key] = remove_soldier;
			}
			arena_win.UnSelectSoldier(now_pos);
		}
	}
}
