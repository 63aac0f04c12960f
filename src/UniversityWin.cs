/*
 * Runs the university building window, with a building-details tab and a technology tab.
 * OpenWindow builds the prefab at a new UI depth, and the caller then passes the building to
 * InitialData. The next Update draws the window through ChangePanel and RefreshData. The details
 * tab points the static callbacks of BuildingManager and BuildingInfoPanel at this window's
 * handlers, and DismissPanel clears them again before the object is destroyed. The static flags
 * ShowTechPanel and ShowResarchTechUI carry tab and sub-panel state across instances.
 */
using UnityEngine;
using System.Collections;

public class UniversityWin : MonoBehaviour
{
    public UILabel title_label;
	public UICheckbox detail_tab;
	public UICheckbox tech_tab;
	public UICheckbox research_tab;
	public UnityEngine.GameObject tab_obj;
	public UnityEngine.GameObject tech_item;
	public UIDraggablePanel tech_panel;
	public UIGrid tech_grid;
	/// <summary>
	/// One-shot request, handled in Update: it checks the tech tab and then clears itself.
	/// </summary>
	public static bool ShowTechPanel = false;//回到panel的過渡
	
	public UnityEngine.GameObject research_tech_panel;//選擇科技面板
	public ResearchTechPanel research_panel;//科技研究詳細資料
	/// <summary>
	/// While true, the tech tab refreshes only the research detail panel and does not rebuild the
	/// list; HideTechListPanel sets it, and the details tab and DismissPanel clear it.
	/// </summary>
	public static bool ShowResarchTechUI = false;
	
	public UILabel diamond_label;
	
	public BuildingInfoPanel building_info_panel;
	
	private BuildingManager.BuildingStateInfo now_unit;
	/// <summary>
	/// Set by InitialData so that the first draw happens in the next Update rather than during the
	/// call.
	/// </summary>
	private bool initial_ui = false;
	
	private void Awake()
    {
    	// Only phones and tablets get a device scale; any other device keeps the prefab's scale.
    	if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}
    }

	void Start ()
	{
	}
	// Update is called once per frame
	void Update ()
	{
		if(ShowTechPanel)
		{
			tech_tab.isChecked=true;
			ShowTechPanel=false;
		}
		if(initial_ui)
		{
			ChangePanel();
			initial_ui=false;
		}
	}
	public static GameObject OpenWindow()
	{
		GameObject window=U3dCmn.GetObjFromPrefab("Technology/UniversityWin");
			
		if(window != null)
		{
			// This z depth is returned to CommonData by SubDepth in DismissPanel, using the same
			// value.
			window.transform.localPosition = new Vector3(0,0,CommonData.GetDepth());
		}
		NewbieQuestManager.Instance.HidePromptArrow((int)NewbieQuestManager.HelpWindowType.UnitBlock);
		NewbieQuestManager.Instance.GuideTechTab();
		return window;
	}
	
	void DismissPanel()
	{
		// These static callbacks point at this instance, so they are cleared before Destroy so
		// that no later event reaches a destroyed window.
		BuildingManager.BuildFinishCallBack=null;
		BuildingInfoPanel.UpgradeCallBack=null;
		BuildingInfoPanel.InstantUpgradeCallBack=null;
		BuildingInfoPanel.CancelsUpgradeCallBack=null;
		BuildingInfoPanel.SpeedUpCallBack=null;
		// Undoes the subscription made in InitialData.
		PlayerInfoManager.instance.RefreshPlayerDataCallBack-=RefreshTopRes;
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(this.gameObject);
		
		NewbieQuestManager.Instance.HideUIPromptArrow();
		
		//reset 
		ShowResarchTechUI = false;
	}
	
	/// <summary>
	/// Call this after OpenWindow; the panel is filled on the next frame.
	/// </summary>
	public void InitialData(BuildingManager.BuildingStateInfo unit)
	{
		now_unit = unit;
    	initial_ui = true;
    	PlayerInfoManager.instance.RefreshPlayerDataCallBack += RefreshTopRes;
	}
	
	void ChangePanel()
	{
		RefreshData();
		if(tech_tab.isChecked)
		{
			tech_panel.ResetPosition();
		}
	}
	
	public void RefreshData()
	{
		// Title text comes from tip 62 and is formatted with the building's level.
		title_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(62),now_unit.Level);
		if(detail_tab.isChecked)
		{
			ShowResarchTechUI=false;
			BuildingManager.BuildFinishCallBack=BuildFinish;
			BuildingInfoPanel.UpgradeCallBack=UpgradeBuilding;
			BuildingInfoPanel.InstantUpgradeCallBack=InstantUpgradeBuilding;
			BuildingInfoPanel.CancelsUpgradeCallBack=CancelUpgrade;
			BuildingInfoPanel.SpeedUpCallBack=SpeedUp;
			building_info_panel.InitialBuildingData(now_unit);
		}
		else if(tech_tab.isChecked)
		{		
			// A technology is open in the research panel, so only that panel and the diamond count
			// are refreshed.
			if(ShowResarchTechUI==true)
			{
				research_panel.RefreshData();
				RefreshTopRes();
				
				return;
			}
			else
			{
				tab_obj.SetActive(true);
				tech_panel.gameObject.SetActive(true);
				
				//init
				research_panel.GetComponent<UITweener>().Reset();
				research_panel.gameObject.SetActive(false);
				
				// The list is rebuilt from scratch each time, and id keeps counting across all
				// three groups below.
				U3dCmn.DeleteChildObj(tech_grid.gameObject);
				// The table is cloned so the removals below leave the shared table unchanged; each
				// researching or waiting tech is removed so it is listed only once.
				Hashtable techs = (Hashtable)CommonMB.TechDesc_Map.Clone(); 
				int id=0;
				
				ArrayList keys = new ArrayList(TechnologyManager.ResearchingTechMap.Keys);
				keys.Sort();
				for(int i=0;i<keys.Count;++i)
				{	
					string item_name=string.Format("item{0:D2}",id);
					GameObject tech_obj=NGUITools.AddChild(tech_grid.gameObject,tech_item);
					
					tech_obj.name=item_name;
					
					GAMECMD.ResearchTimeEvent unit = (GAMECMD.ResearchTimeEvent)TechnologyManager.ResearchingTechMap[keys[i]];
					techs.Remove(unit.nExcelID2);
					tech_obj.GetComponent<TechItem>().InitialResearchingData(unit);
					id++;
				}
				keys = new ArrayList(TechnologyManager.ResearchWaitTechMap.Keys);
				keys.Sort();
				for(int i=0;i<keys.Count;++i)
				{	
					string item_name=string.Format("item{0:D2}",id);
					GameObject tech_obj=NGUITools.AddChild(tech_grid.gameObject,tech_item);
					
					tech_obj.name=item_name;
					
					GAMECMD.ResearchWaitUnit unit = (GAMECMD.ResearchWaitUnit)TechnologyManager.ResearchWaitTechMap[keys[i]];
					techs.Remove(unit.nExcelID2);
					tech_obj.GetComponent<TechItem>().InitialResearchWaitData(unit);
					id++;
				}
				
				// Techs that are not yet in progress come last, ordered by TechCompare.
				keys = new ArrayList(techs.Keys);
				TechCompare comp = new TechCompare();
				
				keys.Sort(comp);
				for(int i=0;i<keys.Count;++i)
				{	
					
					string item_name=string.Format("item{0:D2}",id);	
					GameObject tech_obj=NGUITools.AddChild(tech_grid.gameObject,tech_item);
					
					tech_obj.name=item_name;
					tech_obj.GetComponent<TechItem>().InitialTechData((TechDesc)techs[keys[i]]);
					id++;
				}
				
				tech_grid.Reposition();
				
				NewbieQuestManager.Instance.GuideSelectTech();
				
			}
		}
		
		RefreshTopRes();
	}
	
	public void HideTechListPanel()
	{
		// Makes later RefreshData calls on the tech tab refresh only the research panel.
		ShowResarchTechUI = true;
		tab_obj.SetActive(false);
	}
	
	void RefreshTechPanel()
	{
		RefreshData();
		research_tech_panel.GetComponent<ResearchTechPanel>().RefreshData();
	}

	void UpgradeBuilding()
	{
		BuildingManager.instance.ReqBuild(now_unit.ExcelID,now_unit.AutoID);
		// A normal upgrade closes the window; an instant upgrade keeps it open and waits for
		// BuildFinish.
		DismissPanel();
	}
	void InstantUpgradeBuilding()
	{
		BuildingManager.instance.ReqInstantBuild(now_unit.ExcelID,now_unit.AutoID);
	}
	
	public void BuildFinish(uint AutoID)
	{
		// Reacts only to the building shown here and updates the local copy, for example Level 4
		// becomes 5 before the redraw.
		if(now_unit.AutoID == AutoID)
		{
			now_unit.BuildState = (uint)CMNCMD.BuildState.BUILD_COMPLETED;
			now_unit.Level += 1;
			RefreshData();
		}
	}
	
	void CancelUpgrade()
	{
		string szTips = U3dCmn.GetWarnErrTipFromMB(136);
		// The upgrade is cancelled only when the player confirms, through SureCancelUpgrade.
		PopConfirmWin.instance.ShowPopWin(szTips,SureCancelUpgrade);
	}
	void SureCancelUpgrade(GameObject obj)
	{
		BuildingManager.instance.CancelBuild((uint)now_unit.EventID);
		DismissPanel();
	}
	void SpeedUp()
	{
		GameObject window = AccelerateWin.OpenWindow();
		if(window != null)
		{
			window.GetComponent<AccelerateWin>().InitialData((uint)now_unit.BuildEndTime, (uint)now_unit.BuildTotalTime, (uint)now_unit.EventID,(uint)CMNCMD.TIME_EVENT.te_type_building);
		}
	}
	
	void RefreshTopRes()
	{
		diamond_label.text = CommonData.player_online_info.Diamond.ToString();
	}
	
	//==================================================
	// Other Common Function
	//==================================================

	public static bool CheckStatus(uint tech_id)
	{
		// Looks up the tech's next level; an ExcelID of 0 means no level exists beyond the current
		// one.
		GAMECMD.TechnologyUnit tu = TechnologyManager.instance.GetTopTech( tech_id );
		TechInfo next_ti = U3dCmn.GetTechInfoFromMb( tech_id, (uint)(tu.nLevel2+1) );
		if(next_ti.ExcelID == 0) // no more tech
		{
			return false;
		}
		
		if(next_ti.UniversityLevel > BuildingManager.UniversityLevel)
		{
			return false;
		}
		
		bool can_research = true;
			
		uint cur = 0;
		uint limit = 0;
		
		cur = BuildingManager.UniversityLevel;
		limit = next_ti.UniversityLevel;
		
		// Every requirement must be met. For example, with Gold 500 against a limit of 600, the
		// result is false even if the other resources are enough.
		can_research &= cur >= limit;
		
		cur = CommonData.player_online_info.Gold;
		limit = next_ti.Gold;
		
		can_research &= cur >= limit;
		
		cur = CommonData.player_online_info.Iron;
		limit = next_ti.Iron;
		
		can_research &= cur >= limit;
		
		cur = CommonData.player_online_info.Oil;
		limit = next_ti.Oil;
		
		can_research &= cur >= limit;
		
		cur = CommonData.player_online_info.Silicon;
		limit = next_ti.Silicon;
		
		can_research &= cur >= limit;

		return can_research;
	}
	

	
	public void OpenRechargeWin()
	{
		RechargeWinApple.OpenWindow();
	}
	
}


/// <summary>
/// Orders tech IDs for the list: techs whose next level can be researched now come first, then each
/// group is ordered by ascending ID.
/// </summary>
public class TechCompare: MonoBehaviour, System.Collections.IComparer
{

	public int Compare(System.Object a, System.Object b)
	{
		// Keys must be boxed uint values, or these casts throw.
		uint tech_a = (uint) a;
		uint tech_b = (uint)b;

		bool a_ready = UniversityWin.CheckStatus(tech_a);
		bool b_ready = UniversityWin.CheckStatus(tech_b);

		int result = 0; 
		
		// Readiness outranks ID: a ready tech 5 sorts before a not-ready tech 3, giving -1.
		if(a_ready && !b_ready)
		{
			result = -1;
		}
		else if(!a_ready && b_ready)
		{
			result = 1;
		}
		else
		{		
			if(tech_a < tech_b )
			{	
				result = -1;
				
			}
			else if(tech_a > tech_b )
			{	
				result = 1;
			}
			else
			{
				result = 0;
			}
		}
		return result;
	}
}
