/*
 * Shows one mech entry in the training list: its soldier icon, name, description and how many
 * units the player owns. Entries whose required plant level exceeds BuildingManager.MechPlantLevel
 * are locked, and clicking them does nothing.
 */
using UnityEngine;
using GAMEDATA;

public class MechClass : MonoBehaviour {
	public TrainMechPanel train_mech_panel;

	private MechMBInfo now_mech_info;
	private SoldierMBInfo now_army_info;
	public UISprite soldier_icon;
	public UILabel soldier_name;
	public UILabel soldier_desc;
	public UILabel soldier_num;

	public GameObject lock_icon;
	public UILabel unlock_label;
	private bool can_train = true;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Fills the display only when ExcelID and Level are both above 0; the lock check below runs
	/// either way.
	/// </summary>
	public void InitialData(MechMBInfo mech_info)
	{
		if(mech_info.ExcelID > 0 && mech_info.Level > 0)
		{
			now_mech_info = mech_info;
			SoldierMBInfo soldier_info = U3dCmn.GetSoldierInfoFromMb(mech_info.ExcelID, mech_info.Level);
			soldier_icon.spriteName = U3dCmn.GetIconFromSoldierID(soldier_info.ExcelID, soldier_info.Level);
			soldier_name.text = soldier_info.Name;
			soldier_desc.text = U3dCmn.GetSoldierDescFromMb(soldier_info.ExcelID, soldier_info.Level).Desc;
			// The soldier map is keyed as "ExcelID_Level", for example "12_3". The count stays 0
			// if the key is absent.
			string key = soldier_info.ExcelID + "_" + soldier_info.Level;
			uint num = 0;
			if(SoldierManager.instance.SoldierMap.Contains(key))
			{
				num = ((GAMECMD.ArmyUnit)SoldierManager.instance.SoldierMap[key]).nNum3;
			}
			soldier_num.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), num);
		}

		// A locked entry shows the required plant level and clears the description.
		if(mech_info.MechPlantLevel > BuildingManager.MechPlantLevel)
		{
			lock_icon.SetActive(true);
			can_train = false;
			unlock_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(484), mech_info.MechPlantLevel);
			soldier_desc.text = string.Empty;
		}
		else
		{
			lock_icon.SetActive(false);
			can_train = true;
			unlock_label.text = string.Empty;
		}
	}
	
	/// <summary>
	/// Passes the stored mech info to the training panel. If InitialData skipped the fill, that
	/// info is whatever was stored before.
	/// </summary>
	private void OpenTrainSoldierWin()
	{
		if(can_train)
		{
			train_mech_panel.RevealPanel(now_mech_info);
		}
	}
}
