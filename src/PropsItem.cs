/*
 * Fills one workshop list entry in one of three modes: item, crystal or an equipment star group.
 * It remembers what it showed so the open methods can pass it to the make panels. The item and
 * crystal initialisers each replace the other's stored info with a new instance. OpenMakePropsWin
 * checks the item ID first, then the crystal ID.
 */
using UnityEngine; using System; using System.Collections; using System.Collections.Generic;

public class PropsItem : MonoBehaviour
{
	public MakePropsPanel make_props_panel;
	public MakeEquipPanel make_equips_panel;
	public UISprite props_icon;
	public UILabel props_name;
	public UILabel props_desc;
	public UILabel props_num;
	public UILabel equip_desc;
	public GameObject lock_icon;
	public GameObject star_obj;
	public GameObject star_item;
	private WorkShopItem now_item_info;
	private WorkShopCrystalItem now_crystal_info;
	private List<EquipMakeInfo> now_equip_list;
	private void Start() {}

	public void InitialItemData(WorkShopItem item_info)
	{
		// A non-positive ID leaves the entry and its stored info unchanged.
		if (item_info.ExcelID > 0)
		{
			now_crystal_info = new WorkShopCrystalItem();
			now_item_info = item_info;
			ItemInfo one_item = U3dCmn.GetItemInfo(item_info.ExcelID);
			props_icon.spriteName = one_item.IconName;
			props_name.text = one_item.Name;
			props_desc.text = one_item.ItemDesc;
			GAMECMD.ItemUnit hold_item = ItemsManager.instance.GetItem(item_info.ExcelID);
			props_num.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), hold_item.nNum2);
		}
	}


	public void InitialEquipData(uint star, List<EquipMakeInfo> equip_list)
	{
		if (star > 0)
		{
			now_equip_list = equip_list;
			// The first entry of the list supplies both the icon and the workshop level needed, so
			// the list must hold at least one entry.
			props_icon.spriteName = equip_list[0].IconName;
			uint lv = equip_list[0].WorkShopLevel;
			if (BuildingManager.WorkShopLevel >= lv)
			{
				props_desc.text = string.Empty;
				// Star values are shown halved, so star 5 reads as 2.5. Below the needed workshop
				// level, the lock icon and the required level are shown instead.
				float f_star = (float) star / 2;
				equip_desc.text = String.Format(U3dCmn.GetWarnErrTipFromMB(321), f_star);
				lock_icon.SetActive(false);
			}
			else
			{
				props_desc.text = string.Format(U3dCmn.GetWarnErrTipFromMB(320), equip_list[0].WorkShopLevel);
				lock_icon.SetActive(true);
			}

			U3dCmn.ShowEquipStar(star_obj, star_item, (int) star);
		}
	}


	public void InitialCrystalData(WorkShopCrystalItem item_info)
	{
		if (item_info.CrystalID > 0)
		{
			now_item_info = new WorkShopItem();
			now_crystal_info = item_info;
			ItemInfo one_item = U3dCmn.GetItemInfo(item_info.CrystalID);
			props_icon.spriteName = U3dCmn.GetDiamondIconName();
			props_name.text = U3dCmn.GetWarnErrTipFromMB(29);
			props_desc.text = U3dCmn.GetWarnErrTipFromMB(379);
			props_num.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35), CommonData.player_online_info.Diamond);
		}
	}


	private void OpenMakePropsWin()
	{
		if (now_item_info.ExcelID > 0)
		{
			make_props_panel.RevealPanel(now_item_info);
		}
		else if (now_crystal_info.CrystalID > 0)
		{
			make_props_panel.RevealPanel(now_crystal_info);
		}
	}


	private void OpenMakeEquipWin()
	{
		make_equips_panel.RevealPanel(now_equip_list);
	}
}
