/*
 * Drives the workshop's equipment-crafting view. MakeEquipPanel.RevealPanel swaps the list panel
 * for the crafting panel, builds one MakeEquipItem row per recipe sorted by ExcelID, and selects
 * the first row. A row's Select calls back into SelectEquip, which parses the recipe's material
 * string, rebuilds the material row and recomputes the craftable maximum through InitialData. The
 * slider and the text input stay in step through OnSliderChange and InPutChange. Each change goes
 * through RefreshResourceUI, which redraws needed and owned resources, material counts and build
 * time, and ReqMakeProps sends the chosen count to WorkshopManager.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One recipe row in the list; make_equip_panel must reference the owning panel before Select runs.
/// </summary>
public class MakeEquipItem : MonoBehaviour {
	
	public UISprite equip_icon;
	public UILabel name_label;
	public UILabel own_label;
	public EquipMakeInfo now_equip_info;
	public MakeEquipPanel make_equip_panel;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Icon and name come from the equipment description for the recipe's ExcelID; the owned count
	/// goes through a format string fetched by id.
	/// </summary>
	public void InitialData(EquipMakeInfo equip_info)
	{
		this.now_equip_info = equip_info;
		EquipDescInfo equip_desc = U3dCmn.GetEquipDesc(equip_info.ExcelID);
		this.equip_icon.spriteName = equip_desc.IconName;
		this.name_label.text = equip_desc.Name;
		uint num = ItemsManager.instance.GetEquipNum(equip_info.ExcelID);
		this.own_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35),num);
		UnSelect();
	}
	/// <summary>
	/// Clears every row through the panel first, then makes this recipe current, which rebuilds its
	/// materials and limits.
	/// </summary>
	public void Select()
	{
		make_equip_panel.UnSelectEquip();
		make_equip_panel.SelectEquip(now_equip_info);
	}
	public void UnSelect()
	{
		
	}
}
public class MakeEquipPanel : MonoBehaviour {
	
	public GameObject tab_obj;
	public WorkshopWin shop_win;
	public GameObject equip_panel;
	public GameObject make_equip_panel;
	
	public GameObject equip_root;
	public GameObject equip_item;
	
	public GameObject material_root;
	public GameObject material_item;
	
	public GameObject property_obj;
	
	public UISlider num_slider;
	public UIInput make_num_input;	
	public UILabel make_time_label;
	public UIImageButton make_btn;
	public UILabel need_iron_label;
	public UILabel have_iron_label;
	public UILabel need_silicon_label;
	public UILabel have_silicon_label;
	public UILabel need_gold_label;
	public UILabel have_gold_label;
	
	public UILabel need_medal_label;
	public UILabel have_medal_label;
	
	private List<GameObject> equip_obj_list = new List<GameObject>();
	private List<GameObject> material_obj_list = new List<GameObject>();
	private List<EquipMakeInfo> now_equip_list;
	
	/// <summary>
	/// Medal cost per unit, pulled out of the recipe's item string by SelectEquip instead of being
	/// listed as a material.
	/// </summary>
	private uint medal_price;
	
	private List<GAMECMD.ItemUnit> material_list = new List<GAMECMD.ItemUnit>();
	
	/// <summary>
	/// Range the slider maps onto; InitialData sets it to 1 when nothing can be made, so it is
	/// never 0 after a selection.
	/// </summary>
	private int max_make_num;
	private EquipMakeInfo now_equip_info;
	private WorkShopInfo workshop_info;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Expects a non-empty list, because the first entry's workshop level sets the button state
	/// before any row is chosen. workshop_info is loaded first because RefreshResourceUI, reached
	/// through InitialEquipData, divides by 1 + its Acc.
	/// </summary>
	public void RevealPanel(List<EquipMakeInfo> equip_list)
	{	
		workshop_info = U3dCmn.GetWorkshopInfo(BuildingManager.WorkShopLevel);
		now_equip_list = equip_list;
		WorkshopWin.ShowMakingEquipUI = true;
		equip_panel.gameObject.SetActive(false);
		tab_obj.gameObject.SetActive(false);
		make_equip_panel.gameObject.SetActive(true);
		make_equip_panel.GetComponent<UITweener>().Play(true);
		
		now_equip_info = new EquipMakeInfo();
		
		
		U3dCmn.DeleteChildObj(material_root);
		this.material_obj_list.Clear();
		
		num_slider.sliderValue = 0; 
		make_num_input.text = "0";
		
		max_make_num = 0;
		medal_price = 0;
		if(BuildingManager.WorkShopLevel >= now_equip_list[0].WorkShopLevel)
		{
			make_btn.GetComponent<Collider>().enabled = true;
			make_btn.target.spriteName = "button1";
		}
		else
		{
			make_btn.GetComponent<Collider>().enabled = false;
			make_btn.target.spriteName = "button_disable";
		}
		InitialEquipData();
	}
	
	/// <summary>
	/// When at least one unit can be made, the button follows the recipe's workshop level and the
	/// count resets to 0. Otherwise the button is disabled and the count is forced to 1, so the
	/// labels show the cost of a single unit.
	/// </summary>
	public void InitialData()
	{
		max_make_num = GetMaxMakeNum();
		if(max_make_num > 0)
		{
			if(BuildingManager.WorkShopLevel >= now_equip_info.WorkShopLevel)
			{
				make_btn.GetComponent<Collider>().enabled = true;
				make_btn.target.spriteName = "button1";
			}
			else
			{
				make_btn.GetComponent<Collider>().enabled = false;
				make_btn.target.spriteName = "button_disable";
			}
			num_slider.sliderValue = 0; 
			make_num_input.text = "0";
			RefreshResourceUI();
		}
		else
		{
			make_btn.GetComponent<Collider>().enabled = false;
			make_btn.target.spriteName = "button_disable";
			max_make_num = 1;
			num_slider.sliderValue = 1; 
			make_num_input.text = "1";
			RefreshResourceUI();
		}
		
	}
	
	/// <summary>
	/// Sorting happens in place, so the caller's list is reordered too. Rows are stacked 46 units
	/// apart downward, so row 3 sits at y = -138. Checking and selecting row 0 makes it the current
	/// recipe.
	/// </summary>
	private void InitialEquipData()
	{
		equip_obj_list.Clear();
		U3dCmn.DeleteChildObj(equip_root);
		now_equip_list.Sort(SortEquip);
		for(int i  = 0;i<now_equip_list.Count;i++)
		{
			string name = string.Format("item{0:D2}",i);
    		GameObject item = NGUITools.AddChild(equip_root,equip_item);
			item.name = name;
			int y = i*-46;
			item.transform.localPosition = new Vector3(0,y,0);
			MakeEquipItem item_detail = item.GetComponent<MakeEquipItem>();
			item_detail.InitialData(now_equip_list[i]);
			if(i == 0)
			{
				item.GetComponentInChildren<UICheckbox>().isChecked = true;
				item_detail.Select();
			}
			
			equip_obj_list.Add(item);
		}
	}
	
	/// <summary>
	/// Rebuilds the material row 58 units apart (item 2 at x = 116) for the current count; text
	/// that is non-numeric or 0 counts as 0.
	/// </summary>
	public void InitialMaterial()
	{
		uint num = 0;
		if(U3dCmn.IsNumeric(this.make_num_input.text) && uint.Parse(this.make_num_input.text) > 0)
		{
			num = uint.Parse(this.make_num_input.text);
		}
		material_obj_list.Clear();
		U3dCmn.DeleteChildObj(material_root);
		for(int i = 0;i<material_list.Count;i++)
		{
			string name = string.Format("item{0:D2}",i);
    		GameObject item = NGUITools.AddChild(material_root,material_item);
			item.name = name;
			int x = i*58;
			item.transform.localPosition = new Vector3(x,0,0);
			
			MaterialItem item_detail = item.GetComponent<MaterialItem>();
			item_detail.InitialData(material_list[i],num);
			material_obj_list.Add(item);
		}
	}
	
	/// <summary>
	/// Updates the rows built by the last InitialMaterial without recreating them.
	/// </summary>
	public void RefreshMaterial()
	{
		uint num = 0;
		if(U3dCmn.IsNumeric(this.make_num_input.text) && uint.Parse(this.make_num_input.text) > 0)
		{
			num = uint.Parse(this.make_num_input.text);
		}
		//ItemUnit
		for(int i = 0;i<this.material_obj_list.Count;i++)
		{
			GameObject item_obj = material_obj_list[i];
			item_obj.GetComponent<MaterialItem>().Refresh(num);
		}
	}
	
	public void UnSelectEquip()
	{
		for(int i = 0;i<this.equip_obj_list.Count;i++)
		{
			this.equip_obj_list[i].GetComponent<MakeEquipItem>().UnSelect();
		}
	}
	/// <summary>
	/// The item string alternates id and count, separated by '*', so "5*2*7*3" gives id 5 ×2 and id
	/// 7 ×3; integer halving drops an odd trailing entry. A medal entry sets medal_price, and the
	/// last one wins if it repeats. InitialMaterial must run before InitialData, whose refresh
	/// updates the rows that InitialMaterial builds.
	/// </summary>
	public void SelectEquip(EquipMakeInfo equip_info)
	{
		ShowEquipProperty(equip_info);
		now_equip_info = equip_info;
		this.medal_price = 0;
		material_list.Clear();
		if(equip_info.ItemStr != string.Empty && equip_info.ItemStr != null)
		{
			string[] temp = equip_info.ItemStr.Split(new char[]{'*'});
			int num = temp.Length/2;
			for(int i = 0;i<num;i++)
			{
				uint item_id = uint.Parse(U3dCmn.CheckNullStr(temp[i*2]));
				uint item_num = uint.Parse(U3dCmn.CheckNullStr(temp[i*2+1]));
				if(item_id == (uint)CMNCMD.ItemExcelID.MEDAL)
				{
					this.medal_price = item_num;
				}
                else
                {
                    GAMECMD.ItemUnit item_unit = new GAMECMD.ItemUnit();
                    item_unit.nExcelID1 = item_id;
                    item_unit.nNum2 = item_num;
                    material_list.Add(item_unit);
                }
			}
		}
		
		InitialMaterial();
		InitialData();	
	}
	/// <summary>
	/// Returns the smallest limit across all resources; (uint)int.MaxValue stands for no limit so
	/// the casts to int stay positive. For example, 1000 iron at 300 each allows 3 and 10 of a
	/// material at 4 each allows 2, so the result is 2.
	/// </summary>
	private int GetMaxMakeNum()
	{
		// A zero iron, silicon, gold or medal price sets no limit, so it is never divided by. The
		// material divisions have no such check.
		uint max_iron = now_equip_info.Iron == 0 ? (uint)int.MaxValue : CommonData.player_online_info.Iron/now_equip_info.Iron;
		uint max_silicon = now_equip_info.Silicon == 0 ? (uint)int.MaxValue : CommonData.player_online_info.Silicon/now_equip_info.Silicon;
		uint max_gold = now_equip_info.Gold == 0 ? (uint)int.MaxValue : CommonData.player_online_info.Gold/now_equip_info.Gold;
		
		//medal
		uint max_medal = 0;
		max_medal = medal_price == 0 ? (uint)int.MaxValue : ItemsManager.instance.GetItem((uint)CMNCMD.ItemExcelID.MEDAL).nNum2/medal_price;
		uint max_combine = (uint)int.MaxValue;
		// Without materials, max_combine sets no limit.
		if(material_list.Count > 0)
		{
			max_combine = ItemsManager.instance.GetItem(material_list[0].nExcelID1).nNum2/material_list[0].nNum2;
			for(int i = 1;i<material_list.Count;i++)
			{
				GAMECMD.ItemUnit temp_unit = material_list[i];
				uint temp_num = ItemsManager.instance.GetItem(temp_unit.nExcelID1).nNum2/temp_unit.nNum2;
				if(temp_num < max_combine)
				{
					max_combine = temp_num;
				}
			}
		}
		int max_num = Mathf.Min((int)max_gold,Mathf.Min((int)max_iron,(int)max_silicon));
		max_num = Mathf.Min((int)max_combine,Mathf.Min((int)max_medal,max_num));
		return max_num;
	}
	#region------------------------------------------------
	/// <summary>
	/// Restores the tabs and the list panel, asks the WorkshopWin object found by path to refresh
	/// its top resources, and reloads the workshop window data.
	/// </summary>
	private void CloseMakePropsWin()
	{
		ShowResourceUI();
		WorkshopWin.ShowMakingEquipUI = false;
		tab_obj.SetActive(true);
		U3dCmn.SendMessage("Workshop/WorkshopWin","RefreshTopRes",null);
		equip_panel.gameObject.SetActive(true);
		shop_win.RefreshData();
	}
	/// <summary>
	/// Truncates toward zero: a slider value of 0.5 with a maximum of 7 gives 3.
	/// </summary>
	private void OnSliderChange()
	{
		int num = (int)(num_slider.sliderValue * this.max_make_num);
		make_num_input.text = num.ToString();
		RefreshResourceUI();
	}
	/// <summary>
	/// Non-numeric text resets both controls to 0 and skips the refresh. Otherwise the slider is
	/// set to the clamped ratio, so typing 12 with a maximum of 5 puts it at 1.
	/// </summary>
	private void InPutChange()
	{
		if(!U3dCmn.IsNumeric(this.make_num_input.text) || max_make_num == 0)
		{
			this.make_num_input.text = "0";
			this.num_slider.sliderValue = 0;
		}
		else
		{
			int input_temp = int.Parse(this.make_num_input.text);
			//大于最大可制造的数量时按最大算
			if(input_temp > this.max_make_num)
			{
				input_temp = max_make_num;
			}
			float slider_persent = (float)input_temp / (float) max_make_num;
			this.num_slider.sliderValue = slider_persent;
			make_num_input.text = input_temp.ToString();
			RefreshResourceUI();
		}
	}
	#endregion
	//显示资源
	private void ShowResourceUI()
	{
	}
	
	/// <summary>
	/// Each need is the unit price times the count. Owned iron, silicon and gold get color markup
	/// when the need exceeds them, and the medal label shows owned/needed the same way. Build time
	/// divides the unit time × count by 1 + Acc: 60 s × 3 with an Acc of 0.5 gives 120 s.
	/// </summary>
	private void RefreshResourceUI()
	{
		uint num = 0;
		if(U3dCmn.IsNumeric(make_num_input.text) && uint.Parse(make_num_input.text) > 0)
		{
			num = uint.Parse(make_num_input.text);
		}
		
		uint need_iron = now_equip_info.Iron * num;
		uint need_silicon = now_equip_info.Silicon * num;
		uint need_gold = now_equip_info.Gold * num;
		uint need_medal = medal_price * num;
      	uint have_medal = ItemsManager.instance.GetItem((uint)CMNCMD.ItemExcelID.MEDAL).nNum2;
		
		need_iron_label.text = U3dCmn.GetNumStr(need_iron);
		need_silicon_label.text = U3dCmn.GetNumStr(need_silicon);
		need_gold_label.text = U3dCmn.GetNumStr(need_gold);

        have_iron_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Iron);
        have_silicon_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Silicon);
        have_gold_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Gold);

		if(need_iron > CommonData.player_online_info.Iron)
		{
            have_iron_label.text = "[FF0000]" + U3dCmn.GetNumStr(CommonData.player_online_info.Iron) + "[-]";
		} 
		if(need_silicon > CommonData.player_online_info.Silicon)
		{
            have_silicon_label.text = "[FF0000]" + U3dCmn.GetNumStr(CommonData.player_online_info.Silicon) + "[-]";
		} 
		if(need_gold > CommonData.player_online_info.Gold)
		{
            have_gold_label.text = "[FF0000]" + U3dCmn.GetNumStr(CommonData.player_online_info.Gold) + "[-]";
		}

        if (need_medal > have_medal)
        {
            have_medal_label.text = "[FF0000]" + U3dCmn.GetNumStr(have_medal) + "[-]/" + need_medal;
        }
        else
        {
            have_medal_label.text = U3dCmn.GetNumStr(have_medal) + "/" + need_medal;
        }

		RefreshMaterial();
		uint total_time = now_equip_info.MakeTime * num;
		total_time = (uint)((float)total_time/(1+workshop_info.Acc));
		make_time_label.text = U3dCmn.GetTimeStrFromSec((int)total_time);
	}
	#region-----------------请求制造材料--------
	/// <summary>
	/// A count of 0 or unreadable text shows a warning fetched by id and sends nothing.
	/// </summary>
	private void ReqMakeProps()
	{
		uint num = 0;
		if(U3dCmn.IsNumeric(this.make_num_input.text) && uint.Parse(this.make_num_input.text) > 0)
		{
			num = uint.Parse(this.make_num_input.text);
		}
		if(num <= 0)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(79));
			return;
		}
		WorkshopManager.instance.ReqMakeEquip(now_equip_info.ExcelID,num);
	}
	#endregion
	
	/// <summary>
	/// Orders by ascending ExcelID; equal ids compare as 0, and List.Sort does not keep their input
	/// order.
	/// </summary>
	public int SortEquip(EquipMakeInfo data1,EquipMakeInfo data2)
	{
		int result = 0;
		if(data1.ExcelID < data2.ExcelID)
		{
			result =  -1;
		}
		else if(data1.ExcelID > data2.ExcelID)
		{
			result =  1;
		}
		return result;
	}
	/// <summary>
	/// Uses the level-1 stats of the equipment. Filled slots, found by the names Property1 onward,
	/// get an icon and a value, and the rest up to Property4 are hidden: two properties show
	/// Property1 and Property2 and hide 3 and 4.
	/// </summary>
	public void ShowEquipProperty(EquipMakeInfo equip_unit)
	{
		EquipInfo equip_info = U3dCmn.GetEquipInfo(equip_unit.ExcelID,1);
		
		List<CMNCMD.PropertyIconInfo> temp_list = U3dCmn.GetEquipValidProperty(equip_info);
		int count = 0;
		for(count = 0;count<temp_list.Count;count++)
		{
			GameObject property = U3dCmn.GetChildObjByName(this.property_obj,"Property" + (count+1));
			if(property != null)
			{
				property.SetActive(true);
				property.GetComponentInChildren<UISprite>().spriteName = temp_list[count].icon_name;
				property.GetComponentInChildren<UILabel>().text = "+" + temp_list[count].num;
			}
		}
		while(count < 4)
		{
			GameObject property = U3dCmn.GetChildObjByName(this.property_obj,"Property" + (count+1));
			if(property != null)
			{
				property.SetActive(false);
			}
			count ++;
		}
	}
	public void ShowMaterialHelp()
	{
		EquipMaterialHelpWin.OpenWindow();
	}
}
