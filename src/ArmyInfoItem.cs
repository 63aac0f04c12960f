/*
 * Shows one soldier unit as a row with its name, icon and count (nNum3). ShowDetailInfo opens
 * ArmyDetailInfoWin and fills it from the unit that InitialData stored.
 */
using UnityEngine;

public class ArmyInfoItem : MonoBehaviour {
	public UISprite soldier_icon;
	public UISprite soldier_bg;
	public UILabel soldier_name;
	public UILabel soldier_num;
	
	public GAMECMD.ArmyUnit now_unit;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void InitialData(GAMECMD.ArmyUnit soldier_unit)
	{
		now_unit=soldier_unit;
		SoldierMBInfo info=U3dCmn.GetSoldierInfoFromMb((int)soldier_unit.nExcelID1,(int)soldier_unit.nLevel2);
		soldier_name.text =info.Name;
		soldier_icon.spriteName=U3dCmn.GetIconFromSoldierID(info.ExcelID,info.Level);
		soldier_num.text=soldier_unit.nNum3.ToString();
	}
	
	public void ShowDetailInfo()
	{
		GameObject detail_info_obj= ArmyDetailInfoWin.OpenWindow();
		if (detail_info_obj!=null)
		{
			// The detail window is filled with now_unit, which is only set after InitialData has
			// run.
			detail_info_obj.GetComponent<ArmyDetailInfoWin>().InitialData(now_unit);
		}
	}
}
