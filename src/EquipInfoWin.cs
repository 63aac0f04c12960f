/*
 * Shows one equipment entry: its name with level, its icon, its experience toward the next level
 * and up to four property rows. The synth button opens AircraftCarrierWin and closes this window.
 */
using UnityEngine;
using System.Collections.Generic;

using CMNCMD;
using GAMECMD;

public class EquipInfoWin : MonoBehaviour {
	// Use this for initialization
	void Awake() {
		if (U3dCmn.GetDeviceType() == DEVICE_TYPE.IPHONE) {
			transform.localScale = CommonData.iphonescale;
		} else if (U3dCmn.GetDeviceType() == DEVICE_TYPE.IPAD) {
			transform.localScale = CommonData.ipadscale;
		}
	}

	void Start() {}

	void Update() {}

    public static GameObject OpenWindow()
    {
		GameObject win_obj = U3dCmn.GetObjFromPrefab("Equip/EquipInfoWin");
		if (win_obj != null) {
			win_obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
		}
		return win_obj;
	}
	
	void DismissPanel() {
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}

	public void InitialData(EquipUnit unit) {
		EquipInfo equip = U3dCmn.GetEquipInfo(unit.nExcelID2, unit.nLevel3);
		// The next level's info is looked up to get the experience needed to reach it.
		EquipInfo next_equip = U3dCmn.GetEquipInfo(unit.nExcelID2, unit.nLevel3 + 1);
		EquipDescInfo desc = U3dCmn.GetEquipDesc(unit.nExcelID2);
		name_label.text = equip.Name + "(Lv" + unit.nLevel3 + ")";
		equip_icon.spriteName = desc.IconName;
		// An Exp of 0 for the next level is treated as having no next level, so the label is
		// emptied and the bar is shown full.
		if (next_equip.Exp == 0) {
			exp_label.text = string.Empty;
			exp_slider.sliderValue = 1.0f;
		} else {
			// The bar shows the fraction of the next level's Exp gained so far. For example, 30
			// out of 120 gives 0.25.
			float process = (float)unit.nExp4 / next_equip.Exp;
			exp_label.text = unit.nExp4 + "/" + next_equip.Exp;
			exp_slider.sliderValue = process;			
		}
		List<PropertyIconInfo> property_list = U3dCmn.GetEquipValidProperty(equip);
		int index = 0;
		// Rows Property1 through PropertyN receive the N valid properties, matched by child name;
		// a missing child is skipped.
		for (int i = property_list.Count; index < i; index ++) {
			GameObject child_obj = U3dCmn.GetChildObjByName(property_obj, "Property" + (index + 1));
			if (child_obj != null) {
				child_obj.GetComponentInChildren<UISprite>().spriteName = property_list[index].icon_name;
				child_obj.GetComponentInChildren<UILabel>().text = "+" + property_list[index].num;
			}
		}
		// The remaining rows up to four are hidden. For example, 2 properties hide Property3 and
		// Property4.
		for (; index < MAX_EQUIP_PROPERTY_NUM; index ++) {
			GameObject child_obj = U3dCmn.GetChildObjByName(property_obj, "Property" + (index + 1));
			if (child_obj != null) {
				child_obj.SetActive(false);
			}
		}
	}

	public void SynthEquip() {
		SoundManager.PlayClickSound();
		AircraftCarrierWin.OpenWindow();
		// The synth window opens first, and then this window releases its depth and is destroyed.
		DismissPanel();
	}
	
	const int MAX_EQUIP_PROPERTY_NUM = 4;
	public UISprite equip_icon;		//装备图片
	public UILabel name_label;		//装备名称
	public GameObject property_obj;
	public UISlider exp_slider;
	public UILabel exp_label;
	public UIImageButton synth_btn;
	public UIImageButton trade_btn;
}
