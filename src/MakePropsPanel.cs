/*
 * Drives the workshop's item-crafting panel in two modes: one RevealPanel overload handles a
 * gold-and-medal item and the other a crystal recipe. Each overload shows its own resource group
 * and replaces the other mode's info with a new object. RefreshResourceUI and ReqMakeProps then
 * pick the mode by which info has a nonzero id, checking the item first. The slider and the text
 * input stay in step through OnSliderChange and InPutChange, and CloseMakePropsWin hands control
 * back to the item list.
 */
using UnityEngine;

public class MakePropsPanel : MonoBehaviour {
	
	public GameObject tab_obj;
	public GameObject props_panel;
	public GameObject make_props_panel;
	
	public UISprite props_icon;
	public UILabel props_name;
	public UILabel have_props_label;
	public UILabel props_desc;
	
	public UISlider num_slider;
	public UIInput make_num_input;	
	public UILabel make_time_label;
	public UIImageButton make_btn;
	
	public GameObject gold_obj;
	public UILabel need_gold_label;
	public UILabel have_gold_label;
	
	public GameObject medal_obj;
	public UILabel need_medal_label;
	public UILabel have_medal_label;
	
	//晶体制造信息
	public GameObject crystal_obj;
	public UILabel need_crystal_label;
	public UILabel have_crystal_label;
	
	private int make_num;
	/// <summary>
	/// Range the slider maps onto; both RevealPanel overloads set it to 1 when nothing is
	/// affordable, so the view shows a single unit.
	/// </summary>
	private uint max_make_num;
	private WorkShopItem now_info;
	private WorkShopCrystalItem now_crystal_info;
	private WorkShopInfo workshop_info;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	//弹出设施制造界面
	public void RevealPanel(WorkShopItem item_info)
	{
		// Header data comes from the item's info and its owned count. workshop_info is not loaded
		// here, and the item branch of RefreshResourceUI never reads it.
		WorkshopWin.ShowMakingPropsUI = true;
		this.now_info = item_info;
		this.now_crystal_info = new WorkShopCrystalItem();
		this.crystal_obj.SetActive(false);
		this.gold_obj.SetActive(true);
		this.medal_obj.SetActive(true);
		props_panel.gameObject.SetActive(false);
		tab_obj.SetActive(false);
		make_props_panel.gameObject.SetActive(true);
		make_props_panel.GetComponent<UITweener>().Play(true);
		
		ItemInfo temp_props = U3dCmn.GetItemInfo(item_info.ExcelID);
		props_icon.spriteName = temp_props.IconName;
		props_name.text = temp_props.Name;
        GAMECMD.ItemUnit held_item = ItemsManager.instance.GetItem(item_info.ExcelID);
		have_props_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35),held_item.nNum2);
		props_desc.text = temp_props.ItemDesc;
		max_make_num = GetMaxMakeNum(item_info);
		if(max_make_num > 0)
		{
			make_btn.GetComponent<Collider>().enabled = true;
			make_btn.target.spriteName = "button1";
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
	//弹出晶体制造界面
	public void RevealPanel(WorkShopCrystalItem item_info)
	{
		// Only this overload loads workshop_info, which the crystal branch of RefreshResourceUI
		// divides by. The header shows the player's Diamond count and texts fetched by id, not the
		// crystal item's own info.
		workshop_info = U3dCmn.GetWorkshopInfo(BuildingManager.WorkShopLevel);
		WorkshopWin.ShowMakingPropsUI = true;
		this.now_crystal_info = item_info;
		this.now_info = new WorkShopItem();
		this.crystal_obj.SetActive(true);
		this.gold_obj.SetActive(false);
		this.medal_obj.SetActive(false);
		props_panel.gameObject.SetActive(false);
		tab_obj.SetActive(false);
		make_props_panel.gameObject.SetActive(true);
		make_props_panel.GetComponent<UITweener>().Play(true);
		
		ItemInfo temp_props = U3dCmn.GetItemInfo(item_info.CrystalID);
		props_icon.spriteName = U3dCmn.GetDiamondIconName();
		props_name.text = U3dCmn.GetWarnErrTipFromMB(29);
        GAMECMD.ItemUnit temp_num = ItemsManager.instance.GetItem(item_info.CrystalID);
		have_props_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(35),CommonData.player_online_info.Diamond);
		props_desc.text = U3dCmn.GetWarnErrTipFromMB(379);
		max_make_num = GetMaxMakeNum(item_info);
		if(max_make_num > 0)
		{
			make_btn.GetComponent<Collider>().enabled = true;
			make_btn.target.spriteName = "button1";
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
	/// Result is the smaller quotient: 250 gold at 100 each and 9 medals at 2 each give min(2, 4) =
	/// 2.
	/// </summary>
	private uint GetMaxMakeNum(WorkShopItem props_info)
	{
		uint max_gold = props_info.Gold == 0 ? uint.MaxValue : CommonData.player_online_info.Gold/props_info.Gold;
        // Divides by the item's gold and medal prices; a zero price puts no limit on the count.
        uint max_medal = props_info.Medal == 0 ? uint.MaxValue : ItemsManager.instance.GetItem((uint)CMNCMD.ItemExcelID.MEDAL).nNum2 / props_info.Medal;
		return System.Math.Min(max_gold,max_medal);
	}
	/// <summary>
	/// Whole units covered by the owned CrystalID count: 25 owned at 10 each gives 2.
	/// </summary>
	private uint GetMaxMakeNum(WorkShopCrystalItem props_info)
	{
		return ItemsManager.instance.GetItem(props_info.CrystalID).nNum2/props_info.CrystalNum;
	}
	
	private void CloseMakePropsWin()
	{
		WorkshopWin.ShowMakingPropsUI = false;
		tab_obj.SetActive(true);
		U3dCmn.SendMessage("Workshop/WorkshopWin","RefreshTopRes",null);
		props_panel.gameObject.SetActive(true);
		// The tween is reset before hiding, so the next RevealPanel's Play(true) starts from its
		// beginning.
		make_props_panel.GetComponent<UITweener>().Reset();
		make_props_panel.gameObject.SetActive(false);
	}
	private void OnSliderChange()
	{
		// The float product is truncated: a slider value of 0.4 with a maximum of 6 gives 2.
		int num = (int)(num_slider.sliderValue * (float)max_make_num);
		make_num_input.text = num.ToString();
		RefreshResourceUI();
	}
	private void InPutChange()
	{
		// Non-numeric text resets both controls and skips the refresh; otherwise the slider shows
		// the clamped count's share of the maximum.
		if(!U3dCmn.IsNumeric(this.make_num_input.text) || max_make_num == 0)
		{
			this.make_num_input.text = "0";
			this.num_slider.sliderValue = 0;
		}
		else
		{
			uint input_temp = uint.Parse(this.make_num_input.text);
			//大于最大可制造的数量时按最大算
			if(input_temp > this.max_make_num)
			{
				input_temp = max_make_num;
			}
			float slider_persent = (float)input_temp / (float)max_make_num;
			this.num_slider.sliderValue = slider_persent;
			make_num_input.text = input_temp.ToString();
			RefreshResourceUI();
		}
	}
	//显示资源
	private void ShowResourceUI()
	{
		have_gold_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Gold);
        have_medal_label.text = ItemsManager.instance.GetItem((uint)CMNCMD.ItemExcelID.MEDAL).nNum2.ToString();
	}
	/// <summary>
	/// Owned amounts are flagged when one more unit would exceed them, not only the current need.
	/// For example, 250 gold at 100 each with a count of 2 checks 300 and is flagged. Gold and
	/// medal change the label color, while crystal uses color markup in the text.
	/// </summary>
	private void RefreshResourceUI()
	{
		uint num = 0;
		if(U3dCmn.IsNumeric(make_num_input.text) && uint.Parse(make_num_input.text) > 0)
		{
			num = uint.Parse(make_num_input.text);
		}
		if(now_info.ExcelID != 0)
		{
			uint need_gold = now_info.Gold * num;
			uint need_medal = now_info.Medal * num;
			//------gold
			uint gold_next_num = now_info.Gold * (num+1);
			need_gold_label.text = U3dCmn.GetNumStr(need_gold);
			have_gold_label.text = U3dCmn.GetNumStr(CommonData.player_online_info.Gold);
			if(gold_next_num > CommonData.player_online_info.Gold)
			{
				have_gold_label.color = new Color(1,0,0);
			}
			else
			{
				have_gold_label.color = need_gold_label.color;
			}
			//--------medal
            uint medal_next_num = now_info.Medal * (num + 1);
            uint player_medal_num = ItemsManager.instance.GetItem((uint)CMNCMD.ItemExcelID.MEDAL).nNum2;
			need_medal_label.text = U3dCmn.GetNumStr(need_medal);
			have_medal_label.text = U3dCmn.GetNumStr(player_medal_num);
			if(medal_next_num > player_medal_num)
			{
				have_medal_label.color = new Color(1,0,0);
			}
			else
			{
				have_medal_label.color = need_medal_label.color;
			}
			
			// Item build time is unit time × count with no Acc factor; the crystal time below is
			// divided by 1 + Acc.
			int temp_time = now_info.MakeTime*(int)num;
			make_time_label.text = U3dCmn.GetTimeStrFromSec(temp_time);
		}
		else if(now_crystal_info.CrystalID != 0)
		{
			uint need_crystal = now_crystal_info.CrystalNum * num;
            uint player_crystal_num = ItemsManager.instance.GetItem((uint)CMNCMD.ItemExcelID.CRYSTAL).nNum2;
			uint crystal_next_num = now_crystal_info.CrystalNum * (num+1);
			need_crystal_label.text = U3dCmn.GetNumStr(need_crystal);
			if(crystal_next_num > player_crystal_num)
			{
				have_crystal_label.text = "[FF0000]" + U3dCmn.GetNumStr(player_crystal_num) + "[-]";
			}
			else
			{
				have_crystal_label.text = U3dCmn.GetNumStr(player_crystal_num);
			}
			int temp_time = now_crystal_info.MakeTime*(int)num;
			temp_time = (int)(temp_time/(1+workshop_info.Acc));
			make_time_label.text = U3dCmn.GetTimeStrFromSec(temp_time);
		}
	}
	//请求制造材料
	private void ReqMakeProps()
	{
		// For a count of at least 1, an item is requested by its ExcelID; a crystal recipe sends a
		// gem request carrying only the count.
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
		if(now_info.ExcelID != 0)
		{
			WorkshopManager.instance.ReqMakeProps(now_info.ExcelID,num);
		}
		else if(now_crystal_info.CrystalID != 0)
		{
			WorkshopManager.instance.ReqMakeGem(num);
		}
	}
}
