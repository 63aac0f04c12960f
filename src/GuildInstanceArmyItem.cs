/*
 * Fills one soldier row of the guild instance army list with name, icon, rounded attack and
 * defence, and remaining over starting count.
 */
using UnityEngine;

public class GuildInstanceArmyItem : MonoBehaviour {

	public UISprite soldier_icon;
	public UILabel soldier_name_label;
	public UILabel atk_label;
	public UILabel def_label;
	public UILabel soldier_num_label;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// The count shows nNum7 over original_num, so 120 and 300 give "120/300". Convert.ToInt32
	/// rounds attack and defence to the nearest whole number, with halves going to even.
	/// </summary>
	public void InitialData(uint original_num, GAMECMD.CombatArmyUnit unit)
	{
		SoldierMBInfo info = U3dCmn.GetSoldierInfoFromMb((int)unit.nExcelID3, (int)unit.nLevel4);
		
		atk_label.text = System.Convert.ToInt32(unit.fAtk5).ToString();
		def_label.text = System.Convert.ToInt32(unit.fDef6).ToString();
		soldier_name_label.text = info.Name;
		soldier_num_label.text = unit.nNum7 + "/" + original_num;
		soldier_icon.spriteName = U3dCmn.GetIconFromSoldierID(info.ExcelID, info.Level);
	}
}
