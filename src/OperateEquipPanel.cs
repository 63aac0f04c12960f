/*
 * Fills the equip panel for one slot passed in by AircraftCarrierWin and picks one of three
 * actions for the single operate button. An empty slot offers the best owned piece for that slot,
 * if any; a worn piece with a higher-quality owned alternative offers a swap; otherwise every
 * owned piece of that slot is listed as synthesis material. dress_equip and synth_equip hold the
 * targets the button handlers send to EquipManager, and synthed_equip_list holds the chosen
 * material entries whose synth_exp RefreshExp totals and whose ids SynthEquip sends. RefreshData
 * repeats InitialData for the last slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OperateEquipPanel : MonoBehaviour 
{
	public AircraftCarrierWin aircraftcarrier_win;
	public GameObject property_panel;
	public GameObject operate_equip_panel;
	public GameObject self_equip_obj;	
	public UISprite self_equip_icon;
	public UILabel self_equip_name;
	public GameObject self_equip_item1;
	public GameObject self_equip_item2;
	public GameObject self_equip_item3;
	public GameObject high_equip_item1;
	public GameObject high_equip_item2;
	public GameObject high_equip_item3;
	public UILabel self_equip_upgrade_title;
	public UISlider self_equip_exp_slider;
	public UILabel self_exp_label;
	public GameObject self_equip_star;
	public UILabel max_level_label;

	public GameObject another_equip_obj;
	public UISprite another_equip_icon;
	public UILabel another_equip_name;
	public GameObject another_equip_item1;
	public GameObject another_equip_item2;
	public GameObject another_equip_item3;
	public GameObject another_equip_star;

	public UILabel no_equip_label;

	public UIDraggablePanel synth_equip_panel;
	public UIGrid synth_equip_grid;
	public GameObject synth_equip_item;
	public UILabel total_synth_exp_label;
	public GameObject operate_btn;
	public GameObject star_item;

	/// <summary>
	/// Candidate to wear, set by InitialData through GetTopEquipBySlot and read by both DressEquip
	/// and ChangeEquip.
	/// </summary>
	GAMECMD.EquipUnit dress_equip;
	/// <summary>
	/// Worn piece that receives the material; it is only set on the synthesis branch.
	/// </summary>
	GAMECMD.CharEquip synth_equip;
	HeroEquipItem now_equip_item = new HeroEquipItem();	
	
	/// <summary>
	/// Cleared at each InitialSynthEquipPanel, so selections never carry over between rebuilds.
	/// </summary>
	public List<SynthEquipItem> synthed_equip_list = new List<SynthEquipItem>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitialData(HeroEquipItem equip_item)
	{
		synth_equip_panel.gameObject.SetActive(true);
		now_equip_item = equip_item;
		// Resets the button and labels first; InitialSelfEquip may then disable the button again
		// for a maxed piece.
		operate_btn.GetComponent<Collider>().enabled = true;
		no_equip_label.text = string.Empty;
		total_synth_exp_label.text = string.Empty;
		if(equip_item.equip_unit.nEquipID1 == 0)
		{
			self_equip_obj.SetActive(false);
			// Quality 0 lets any owned piece of this slot with a quality above 0 qualify.
			dress_equip = GetTopEquipBySlot((uint)equip_item.slot_id, 0);
			if(dress_equip.nEquipID1 > 0)
			{
				another_equip_obj.SetActive(true);
				InitialAnotherEquip(dress_equip);
				operate_btn.SetActive(true);
				operate_btn.GetComponentInChildren<UILabel>().text = U3dCmn.GetWarnErrTipFromMB(124);
				UIEventListener.Get(operate_btn).onClick = DressEquip;
			}else
			{
				another_equip_obj.SetActive(false);
				operate_btn.gameObject.SetActive(false);
				no_equip_label.text = U3dCmn.GetWarnErrTipFromMB(276);
			}
			synth_equip_panel.gameObject.SetActive(false);
		}else
		{
			self_equip_obj.SetActive(true);
			// Only a strictly higher quality than the worn piece counts as a replacement, so an
			// equal quality falls through to the synthesis branch.
			dress_equip = GetTopEquipBySlot((uint)equip_item.slot_id, U3dCmn.GetEquipInfo(equip_item.equip_unit.nExcelID3, equip_item.equip_unit.nLevel4).Quality);
			InitialSelfEquip(equip_item.equip_unit ,dress_equip);
			if(dress_equip.nEquipID1 > 0)
			{
				synth_equip_panel.gameObject.SetActive(false);
				another_equip_obj.SetActive(true);
				InitialAnotherEquip(dress_equip);
				operate_btn.gameObject.SetActive(true);
				operate_btn.GetComponentInChildren<UILabel>().text = U3dCmn.GetWarnErrTipFromMB(125);
				// onClick is assigned, not added, so only the handler for the current case fires.
				UIEventListener.Get(operate_btn).onClick = ChangeEquip;
				
			}else
			{
				synth_equip = equip_item.equip_unit;
				// The count of listed materials decides the case: zero hides the list and shows
				// the no-equipment tip instead of a button.
				if(InitialSynthEquipPanel((uint)equip_item.slot_id) > 0)
				{
					synth_equip_panel.gameObject.SetActive(true);
					another_equip_obj.SetActive(false);
					operate_btn.gameObject.SetActive(true);
					operate_btn.GetComponentInChildren<UILabel>().text = U3dCmn.GetWarnErrTipFromMB(126);
					UIEventListener.Get(operate_btn).onClick = SynthEquip;
					//New quest system
					AircraftCarrierWin.open_synth_equip_panel = true;
				}else
				{
					synth_equip_panel.gameObject.SetActive(false);
					another_equip_obj.SetActive(false);
					no_equip_label.text = U3dCmn.GetWarnErrTipFromMB(276);
					operate_btn.gameObject.SetActive(false);
				}
			}
		}
	}

	public void RefreshData()
	{
		// Reuses the slot item stored by the last InitialData, whose equip_unit AircraftCarrierWin
		// refreshes just before calling this.
		InitialData(now_equip_item);
	}

	void CloseEquipPanel()
	{
		//New quest system
		AircraftCarrierWin.open_synth_equip_panel = false;

		// Clearing the flag first makes the parent's InitialData return to the property panel and
		// hide this one.
		aircraftcarrier_win.InitialData();
	}

	public void InitialSelfEquip(GAMECMD.CharEquip equip_unit, GAMECMD.EquipUnit high_equip)
	{
		// Current-level info drives name, stars and property rows; the next-level info below
		// decides between the max-level and the progress display.
		EquipInfo equip_info = U3dCmn.GetEquipInfo(equip_unit.nExcelID3, equip_unit.nLevel4);
		EquipDescInfo equip_desc = U3dCmn.GetEquipDesc(equip_unit.nExcelID3);
		self_equip_icon.spriteName = equip_desc.IconName;
		self_equip_name.text = equip_info.Name;
		self_equip_exp_slider.gameObject.SetActive(true);
		self_equip_exp_slider.GetComponentInChildren<UILabel>().text = "Lv."+equip_unit.nLevel4;
		U3dCmn.ShowEquipStar(self_equip_star, star_item, (int)equip_info.Quality);
		EquipInfo high_equip_info = U3dCmn.GetEquipInfo(equip_unit.nExcelID3, equip_unit.nLevel4+1);

		List<CMNCMD.PropertyIconInfo> self = U3dCmn.GetEquipValidProperty(equip_info);
		// Property rows are shown only when exactly three valid properties come back; any other
		// count hides all three.
		if(self.Count == 3)
		{
			self_equip_item1.SetActive(true);
			self_equip_item2.SetActive(true);
			self_equip_item3.SetActive(true);
			self_equip_item1.GetComponentInChildren<UISprite>().spriteName = self[0].icon_name;
			U3dCmn.GetChildObjByName(self_equip_item1, "Name").GetComponent<UILabel>().text = self[0].title;
			U3dCmn.GetChildObjByName(self_equip_item1, "Num").GetComponent<UILabel>().text = "+"+self[0].num+"%";
			self_equip_item2.GetComponentInChildren<UISprite>().spriteName = self[1].icon_name;
			U3dCmn.GetChildObjByName(self_equip_item2, "Name").GetComponent<UILabel>().text = self[1].title;
			U3dCmn.GetChildObjByName(self_equip_item2, "Num").GetComponent<UILabel>().text = "+"+self[1].num+"%";
			self_equip_item3.GetComponentInChildren<UISprite>().spriteName = self[2].icon_name;
			U3dCmn.GetChildObjByName(self_equip_item3, "Name").GetComponent<UILabel>().text = self[2].title;
			U3dCmn.GetChildObjByName(self_equip_item3, "Num").GetComponent<UILabel>().text = "+"+self[2].num+"%";
		}else
		{
			self_equip_item1.SetActive(false);
			self_equip_item2.SetActive(false);
			self_equip_item3.SetActive(false);
		}
		// ExcelID 0 for the next level means the piece is already at max level.
		if(high_equip_info.ExcelID == 0)
		{
			self_equip_upgrade_title.text = string.Empty;
			self_exp_label.text = string.Empty;
			high_equip_item1.SetActive(false);
			high_equip_item2.SetActive(false);
			high_equip_item3.SetActive(false);
			self_equip_exp_slider.sliderValue = 1;
			max_level_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(162), equip_unit.nLevel4);
			self_equip_exp_slider.gameObject.SetActive(false);
			// At max level the button stays usable only when a higher-quality replacement exists,
			// since it then swaps; with none it is disabled and greyed.
			if(high_equip.nExcelID2 == 0)
			{
				operate_btn.GetComponent<Collider>().enabled = false;
				operate_btn.GetComponent<UIImageButton>().target.spriteName = "button_disable";
			}else
			{
				operate_btn.GetComponent<Collider>().enabled = true;
				operate_btn.GetComponent<UIImageButton>().target.spriteName = "button1";
			}
		}else
		{
			self_equip_upgrade_title.text = "Lv."+equip_unit.nLevel4+"->Lv."+(equip_unit.nLevel4+1);
			self_equip_exp_slider.gameObject.SetActive(true);
			// Progress toward the next level, e.g. nExp5 30 with a required Exp of 120 gives a
			// slider of 0.25 and the label "30/120".
			float f = ((float)equip_unit.nExp5/(float)high_equip_info.Exp);
			self_equip_exp_slider.sliderValue = f;
			self_exp_label.text = equip_unit.nExp5+"/"+high_equip_info.Exp;
			max_level_label.text = string.Empty;
			operate_btn.GetComponent<Collider>().enabled = true;
			operate_btn.GetComponent<UIImageButton>().target.spriteName = "button1";

			// The preview rows show the next level's properties under the same three-only rule.
			List<CMNCMD.PropertyIconInfo> list = U3dCmn.GetEquipValidProperty(high_equip_info);
			if(list.Count == 3)
			{
				high_equip_item1.SetActive(true);
				high_equip_item2.SetActive(true);
				high_equip_item3.SetActive(true);
				high_equip_item1.GetComponentInChildren<UISprite>().spriteName = list[0].icon_name;
				U3dCmn.GetChildObjByName(high_equip_item1, "Name").GetComponent<UILabel>().text = list[0].title;
				U3dCmn.GetChildObjByName(high_equip_item1, "Num").GetComponent<UILabel>().text = "+"+list[0].num+"%";
				high_equip_item2.GetComponentInChildren<UISprite>().spriteName = list[1].icon_name;
				U3dCmn.GetChildObjByName(high_equip_item2, "Name").GetComponent<UILabel>().text = list[1].title;
				U3dCmn.GetChildObjByName(high_equip_item2, "Num").GetComponent<UILabel>().text = "+"+list[1].num+"%";
				high_equip_item3.GetComponentInChildren<UISprite>().spriteName = list[2].icon_name;
				U3dCmn.GetChildObjByName(high_equip_item3, "Name").GetComponent<UILabel>().text = list[2].title;
				U3dCmn.GetChildObjByName(high_equip_item3, "Num").GetComponent<UILabel>().text = "+"+list[2].num+"%";
			}else
			{
				high_equip_item1.SetActive(false);
				high_equip_item2.SetActive(false);
				high_equip_item3.SetActive(false);
			}
		}
	}

	public void InitialAnotherEquip(GAMECMD.EquipUnit equip_unit)
	{
		// Same layout as for the worn piece, but EquipUnit carries its ids in nExcelID2 and
		// nLevel3 rather than CharEquip's nExcelID3 and nLevel4.
		EquipInfo equip_info = U3dCmn.GetEquipInfo(equip_unit.nExcelID2, equip_unit.nLevel3);
		EquipDescInfo equip_desc = U3dCmn.GetEquipDesc(equip_unit.nExcelID2);
		another_equip_icon.spriteName = equip_desc.IconName;
		another_equip_name.text = equip_info.Name;		
		U3dCmn.ShowEquipStar(another_equip_star, star_item, (int)equip_info.Quality);

		List<CMNCMD.PropertyIconInfo> list = U3dCmn.GetEquipValidProperty(equip_info);
		if(list.Count == 3)
		{
			another_equip_item1.SetActive(true);
			another_equip_item2.SetActive(true);
			another_equip_item3.SetActive(true);
			another_equip_item1.GetComponentInChildren<UISprite>().spriteName = list[0].icon_name;
			U3dCmn.GetChildObjByName(another_equip_item1, "Name").GetComponent<UILabel>().text = list[0].title;
			U3dCmn.GetChildObjByName(another_equip_item1, "Num").GetComponent<UILabel>().text = "+"+list[0].num+"%";
			another_equip_item2.GetComponentInChildren<UISprite>().spriteName = list[1].icon_name;
			U3dCmn.GetChildObjByName(another_equip_item2, "Name").GetComponent<UILabel>().text = list[1].title;
			U3dCmn.GetChildObjByName(another_equip_item2, "Num").GetComponent<UILabel>().text = "+"+list[1].num+"%";
			another_equip_item3.GetComponentInChildren<UISprite>().spriteName = list[2].icon_name;
			U3dCmn.GetChildObjByName(another_equip_item3, "Name").GetComponent<UILabel>().text = list[2].title;
			U3dCmn.GetChildObjByName(another_equip_item3, "Num").GetComponent<UILabel>().text = "+"+list[2].num+"%";
		}else
		{
			another_equip_item1.SetActive(false);
			another_equip_item2.SetActive(false);
			another_equip_item3.SetActive(false);
		}
	}

	/// <summary>
	/// Rebuilds the material grid from scratch and returns how many entries it added for the slot.
	/// </summary>
	public int InitialSynthEquipPanel(uint slot)
	{
		int count = 0;

		synthed_equip_list.Clear();
		total_synth_exp_label.text = string.Empty;
		U3dCmn.DeleteChildObj(synth_equip_grid.gameObject);
		// Keys are copied into an ArrayList and sorted with EquipCompare, so entries appear in
		// that order rather than the map's enumeration order.
		ArrayList list = new ArrayList(ItemsManager.EquipMap.Keys);
		EquipCompare compare = new EquipCompare();
		list.Sort(compare);
		for(int i = 0, cnt = list.Count; i < cnt; i++) 
		{
			GAMECMD.EquipUnit equip_unit = (GAMECMD.EquipUnit)ItemsManager.EquipMap[list[i]];
			// Filters by the slot recorded in the item's info table entry for its id and level.
			if(U3dCmn.GetEquipInfo(equip_unit.nExcelID2, equip_unit.nLevel3).Slot == slot)
			{
				// Names are zero-padded from the running count, e.g. item00, item01, item10, so up
				// to 100 names sort alphabetically in the order they were added.
				string itemName = string.Format("item{0:D2}", count);
				GameObject build_item = NGUITools.AddChild(synth_equip_grid.gameObject, synth_equip_item);
				build_item.name = itemName;
				build_item.GetComponent<SynthEquipItem>().InitialData(equip_unit);

				count++;
			}
		}
		// Lays out the grid and resets the scroll view only after all children exist, so the new
		// entries are positioned together.
		synth_equip_grid.Reposition();
		synth_equip_panel.ResetPosition();
		return count;
	}

	/// <summary>
	/// Returns the owned piece with the highest quality for the slot only when that quality is
	/// strictly above the given one, else a new default EquipUnit; e.g. worn quality 2 with a top
	/// of 3 returns the top piece, and a top of 2 returns the default.
	/// </summary>
	public GAMECMD.EquipUnit GetTopEquipBySlot(uint slot, uint quality)
	{
		GAMECMD.EquipUnit equip_unit = new GAMECMD.EquipUnit();
		uint top_quality = 0;
		GAMECMD.EquipUnit top_equip = ItemsManager.instance.GetTopEquip(slot, ref top_quality);

		if(top_quality > quality)
		{
			equip_unit = top_equip;
		}
		
		return equip_unit;
	}

	void DressEquip(GameObject obj)
	{
		EquipManager.Instance.DressEquip(dress_equip);
	}

	void ChangeEquip(GameObject obj)
	{
		EquipManager.Instance.DressEquip(dress_equip);
	}

	public void RefreshExp()
	{
		// Sums every selected material's synth_exp as uint; a total of 0, including an empty list,
		// blanks the label.
		uint total_exp = 0;
		for(int i = 0, cnt = synthed_equip_list.Count; i < cnt; i++) 
		{
			SynthEquipItem item = synthed_equip_list[i];
			total_exp += item.synth_exp;
		}
		if(total_exp == 0)
		{
			total_synth_exp_label.text = string.Empty;
		}else
		{
			total_synth_exp_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(277), total_exp);
		}
	}

	void SynthEquip(GameObject obj)
	{
		// Orders the selected materials by synth_exp, highest first, so their ids are sent in that
		// order.
		synthed_equip_list.Sort(SortSynthEquipList);

		ulong[] synth_arr = new ulong[synthed_equip_list.Count];
		for(int i = 0, cnt = synth_arr.Length; i < cnt; i++) 
		{
			synth_arr[i] = synthed_equip_list[i].now_equip_unit.nEquipID1;
		}
		EquipManager.Instance.SynthEquip(synth_equip, synth_arr);
	}

	/// <summary>
	/// Comparator for List.Sort giving descending synth_exp, e.g. 10, 40, 20 becomes 40, 20, 10;
	/// ties return 0, so their relative order is not fixed.
	/// </summary>
	public int SortSynthEquipList(SynthEquipItem equip1, SynthEquipItem equip2)
	{
		int result = 0;
		if(equip1.synth_exp > equip2.synth_exp)
		{
			result = -1;
		}else if(equip1.synth_exp < equip2.synth_exp)
		{
			result = 1;
		}else
		{
			result = 0;
		}
		
		return result;
	} 
}
