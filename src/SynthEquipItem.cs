/*
 * Shows one equipment piece as food for synthesis. InitialData computes and shows the experience
 * it would give. SelectEquip toggles the checkbox and adds this item to, or removes it from, the
 * owning panel's list, so equip_panel must be set first.
 */
using UnityEngine;

public class SynthEquipItem : MonoBehaviour
{
	public UISprite icon;
	public UILabel equip_name;
	public UILabel exp_label;
	public UICheckbox select_checkbox;
	
	public OperateEquipPanel equip_panel;
	public GameObject star_obj;
	public GameObject star_item;
	
	public uint synth_exp;
	
	public GAMECMD.EquipUnit now_equip_unit;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	//初始化装备数据
	public void InitialData(GAMECMD.EquipUnit equip_unit)
	{
		now_equip_unit = equip_unit;
		
		EquipInfo equip_info = U3dCmn.GetEquipInfo(equip_unit.nExcelID2,1);
		EquipDescInfo _desc_info = U3dCmn.GetEquipDesc(equip_unit.nExcelID2);
		
		
		//设置装备的图片
		icon.spriteName = _desc_info.IconName;
		
		//设置装备的名称
		equip_name.text = _desc_info.Name;
		
		
		//设置装备经验值
		synth_exp = U3dCmn.GetEquipSynthExp(equip_unit.nExcelID2,equip_unit.nLevel3);
		// Adds the piece's stored exp to its base synth exp, e.g. base 50 plus 20 stored shows
		// "+70".
		synth_exp += equip_unit.nExp4;
		exp_label.text = "+" + synth_exp;
		
		//设置装备品质
		U3dCmn.ShowEquipStar(star_obj,star_item,(int)equip_info.Quality);

	}
	
	public void SelectEquip()
	{
		if(select_checkbox.isChecked)
		{
			select_checkbox.isChecked = false;
			equip_panel.synthed_equip_list.Remove(this);
		}
		else
		{
			select_checkbox.isChecked = true;
			equip_panel.synthed_equip_list.Add(this);
		}
		// Makes the panel recompute totals from the updated list.
		equip_panel.RefreshExp();
	}
}
