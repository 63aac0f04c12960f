/*
 * Shows one material needed for a build as held/needed, where the amount needed scales with how
 * many units are being made.
 */
using UnityEngine; using System; using System.Collections;

public class MaterialItem : MonoBehaviour
{
	public UISprite material_icon;
	public UILabel num_label;
	public UILabel name_label;
	private GAMECMD.ItemUnit now_unit;
	private void Start() {}

	private void Update() {}

	public void InitialData(GAMECMD.ItemUnit unit, uint make_num)
	{
		now_unit = unit;
		ItemInfo make_info = U3dCmn.GetItemInfo(unit.nExcelID1);
		GAMECMD.ItemUnit hold_item_unit = ItemsManager.instance.GetItem(unit.nExcelID1);
		material_icon.spriteName = make_info.IconName;
		name_label.text = make_info.Name;
		// For example, 3 per unit for 4 builds needs 12. Holding 10 shows the held 10 in red
		// through the label's colour tags.
		uint need_num = unit.nNum2 * make_num;
		if (need_num > hold_item_unit.nNum2)
		{
			num_label.text = "[FF0000]" + hold_item_unit.nNum2 + "[-]/" + need_num;
		}
		else
		{
			num_label.text = hold_item_unit.nNum2 + "/" + need_num;
		}
	}


	public void Refresh(uint make_num)
	{
		InitialData(now_unit, make_num);
	}
}
