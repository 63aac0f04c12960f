/*
 * Shows one soldier type in the training list with its icon, name, description and owned count. It
 * locks the row when the required barrack level is above BuildingManager.BarrackLevel.
 * OpenTrainSoldierWin passes the stored info to train_soldier_panel only when the row is unlocked.
 */
using System;
using UnityEngine;
using GAMEAPP;
using GAMECMD;
using CMNCMD;

public class SoldierClass : MonoBehaviour {

	public TrainSoldierPanel train_soldier_panel;
	
	private SoldierMBInfo now_info;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	public UISprite soldier_icon;
	public UILabel soldier_name;
	public UILabel soldier_desc;
	public UILabel soldier_num;
	public GameObject lock_icon;
	public UILabel unlock_label;
	
	private bool can_train = true;
	
	public void InitialData(SoldierMBInfo soldier_info)
	{
		// Records with a non-positive ID or level skip this block, so now_info and the labels keep
		// earlier values, but the lock check below still runs.
		if(soldier_info.ExcelID > 0 && soldier_info.Level > 0)
		{
			now_info = soldier_info;
			soldier_icon.spriteName = U3dCmn.GetIconFromSoldierID(soldier_info.ExcelID, soldier_info.Level);
			soldier_name.text = soldier_info.Name;
			SoldierDescInfo desc_info = U3dCmn.GetSoldierDescFromMb(soldier_info.ExcelID, soldier_info.Level);
			soldier_desc.text = desc_info.Desc;
			string key = soldier_info.ExcelID + "_" + soldier_info.Level;
			// The count stays 0 when the player holds none of this ID and level.
			uint num = 0;
			if (SoldierManager.instance.SoldierMap.Contains(key))
			{
				num =((ArmyUnit)SoldierManager.instance.SoldierMap[key]).nNum3;
			}
			soldier_num.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), num);
		}
		
		// For example, a requirement of 4 with the barrack at 3 locks the row and clears the
		// description, while a barrack at 4 leaves it open.
		if (soldier_info.BarrackLevel > BuildingManager.BarrackLevel)
		{
			lock_icon.SetActive(true);
			can_train = false;
			unlock_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(156), soldier_info.BarrackLevel);
			soldier_desc.text = string.Empty;
		}
		else
		{
			lock_icon.SetActive(false);
			can_train = true;
			unlock_label.text = string.Empty;
		}
	}
	
	private void OpenTrainSoldierWin()
	{
		if (can_train)
		{
			train_soldier_panel.RevealPanel(now_info);
		}
	}
}
