/*
 * Shows the detail view for researching one technology level and sends the research requests.
 * RevealPanel hides the tech list and swaps tech_panel for research_tech_panel. It then fills the
 * name, description, cost and time labels and enables or greys out the two action buttons.
 * RefreshResource compares each cost with the player's current university level and resources,
 * sets an icon per row and reports whether every requirement is met. RevealPanel sets now_info and
 * university_info, and RefreshData, ResearchTech, SureInstantResearch and RefreshResource all
 * depend on those values being set first.
 */
using UnityEngine;

public class ResearchTechPanel : MonoBehaviour
{
	public UniversityWin university_win;

	public GameObject tech_panel;

	public GameObject research_tech_panel;

	public UISprite tech_icon;

	public UILabel tech_name;

	public UILabel tech_desc;

	public UILabel need_university_level_label;

	public UILabel now_university_level_label;

	public UISprite university_level_accord_icon;

	public UILabel need_gold_label;

	public UILabel now_gold_label;

	public UISprite gold_accord_icon;

	public UILabel need_iron_label;

	public UILabel now_iron_label;

	public UISprite iron_accord_icon;

	public UILabel need_oil_label;

	public UILabel now_oil_label;

	public UISprite oil_accord_icon;

	public UILabel need_silicon_label;

	public UILabel now_silicon_label;

	public UISprite silicon_accord_icon;

	public UILabel time_label;

	public UILabel diamond_label;

	public UIImageButton button_1;

	public UIImageButton button_2;

	public GameObject develop_point_obj;

	public UILabel develop_point_label;

	/// <summary>
	/// Set from the current university level at each RevealPanel call; RefreshResource reads its
	/// ResearchAcc, so RevealPanel assigns it before calling RefreshResource.
	/// </summary>
	private UniversityInfo university_info;

	private TechInfo now_info;

	public void RevealPanel(TechInfo info)
	{
		this.university_win.HideTechListPanel();
		// The develop point row is optional; when present it shows the info's DevelopPoint only
		// while the event has started and its research type is open, and is hidden otherwise.
		if (this.develop_point_obj != null)
		{
			if (RiseofEmpireManager.Instance.start_event && U3dCmn.IsEventOpenOfRiseofEmpire(CMNCMD.RISEOFEMPIRE_EVENT_TYPE.RESEARCH))
			{
				this.develop_point_obj.SetActive(true);
				this.develop_point_label.text = "+" + info.DevelopPoint;
			}
			else
			{
				this.develop_point_obj.SetActive(false);
			}
		}
		NewbieQuestManager.Instance.GuideTechBtn();
		this.university_info = U3dCmn.GetUniversityInfo(BuildingManager.UniversityLevel);
		this.now_info = info;
		this.tech_panel.gameObject.SetActive(false);
		this.research_tech_panel.gameObject.SetActive(true);
		this.research_tech_panel.GetComponent<UITweener>().Play(true);
		this.tech_icon.spriteName = U3dCmn.GetTechDescFromMb(info.ExcelID).IconName;
		TechDesc desc_info = U3dCmn.GetTechDescFromMb(info.ExcelID);
		// A description with ExcelID 0 means no entry was found, so the name and description are
		// cleared rather than built from empty data.
		if (desc_info.ExcelID == 0u)
		{
			this.tech_name.text = string.Empty;
			this.tech_desc.text = string.Empty;
		}
		else
		{
			// A nonzero TechLevel is the level being researched, so the name shows the level
			// before it: TechLevel 3 gives "Lv2"; otherwise the current level comes from
			// GetTopTech.
			if (info.TechLevel > 0u)
			{
				this.tech_name.text = desc_info.Name + " Lv" + (info.TechLevel - 1u);
			}
			else
			{
				GAMECMD.TechnologyUnit topTech = TechnologyManager.instance.GetTopTech(info.ExcelID);
				this.tech_name.text = desc_info.Name + " Lv" + topTech.nLevel2;
			}
			// Effect is scaled by 100 into the description's placeholder, so an Effect of 0.05
			// prints as 5.
			this.tech_desc.text = string.Format(desc_info.Desc, info.Effect * 100f);
		}
		// RefreshResource is the left operand, so it always runs and fills every cost row even
		// when TechLevel is 0; button_1 is clickable only if all costs are met and TechLevel is
		// nonzero, and disabling the collider is what blocks clicks.
		if (!this.RefreshResource(info) || this.now_info.TechLevel == 0u)
		{
			this.button_1.GetComponent<Collider>().enabled = false;
			this.button_1.target.spriteName = "button_disable";
		}
		else
		{
			this.button_1.GetComponent<Collider>().enabled = true;
			this.button_1.target.spriteName = "button1";
		}
		// button_2 ignores resource costs and needs only the university level and a nonzero
		// TechLevel.
		if (BuildingManager.UniversityLevel < this.now_info.UniversityLevel || this.now_info.TechLevel == 0u)
		{
			this.button_2.GetComponent<Collider>().enabled = false;
			this.button_2.target.spriteName = "button_disable";
		}
		else
		{
			this.button_2.GetComponent<Collider>().enabled = true;
			this.button_2.target.spriteName = "button2";
		}
	}

	public void RefreshData()
	{
		// Rebuilds the panel for the level after the current top level, so once a level finishes
		// the view moves on to the next one.
		GAMECMD.TechnologyUnit topTech = TechnologyManager.instance.GetTopTech(this.now_info.ExcelID);
		TechInfo info = U3dCmn.GetTechInfoFromMb(topTech.nExcelID1, topTech.nLevel2 + 1u);
		this.RevealPanel(info);
	}

	public void CloseResearchTechWin()
	{
		UniversityWin.ShowResarchTechUI = false;
		this.university_win.RefreshData();
		NewbieQuestManager.Instance.HideUIPromptArrow();
	}

	public void ResearchTech()
	{
		TechnologyManager.instance.ReqResearchTech(this.now_info.ExcelID);
	}

	public void InstantResearch()
	{
		// Research does not start here; it starts only from the confirmation callback
		// SureInstantResearch.
		string warnErrTipFromMB = U3dCmn.GetWarnErrTipFromMB(478);
		PopConfirmWin.instance.ShowPopWin(warnErrTipFromMB, new UIEventListener.VoidDelegate(this.SureInstantResearch));
	}

	public void SureInstantResearch(GameObject obj)
	{
		TechnologyManager.instance.InstantResearchTech(this.now_info.ExcelID);
	}

	private bool RefreshResource(TechInfo info)
	{
		bool result = true;
		this.diamond_label.text = info.Diamond.ToString();
		// Research time is divided by 1 plus the university's ResearchAcc and then truncated, so
		// 600 seconds with ResearchAcc 0.2 shows 500 seconds.
		int sec = (int)((float)info.ResearchTime / (1f + this.university_info.ResearchAcc));
		this.time_label.text = U3dCmn.GetFullTimeStrFromSec(sec);
		uint now_num = 0u;
		uint need_num = 0u;
		// The university level row is optional; without its label the level is not part of this
		// result.
		if (this.need_university_level_label != null)
		{
			now_num = BuildingManager.UniversityLevel;
			need_num = info.UniversityLevel;
			this.now_university_level_label.text = "Lv" + now_num;
			this.need_university_level_label.text = "Lv" + need_num;
			// Each row is ANDed into result instead of returning early, so every row's labels and
			// icon are still updated after a requirement fails.
			result = (now_num >= need_num && result);
			U3dCmn.ShowIsOkIcon(this.university_level_accord_icon, now_num >= need_num);
		}
		now_num = CommonData.player_online_info.Gold;
		need_num = info.Gold;
		this.now_gold_label.text = U3dCmn.GetNumStr(now_num);
		this.need_gold_label.text = U3dCmn.GetNumStr(need_num);
		result = (now_num >= need_num && result);
		U3dCmn.ShowIsOkIcon(this.gold_accord_icon, now_num >= need_num);
		now_num = CommonData.player_online_info.Iron;
		need_num = info.Iron;
		this.now_iron_label.text = U3dCmn.GetNumStr(now_num);
		this.need_iron_label.text = U3dCmn.GetNumStr(need_num);
		result = (now_num >= need_num && result);
		U3dCmn.ShowIsOkIcon(this.iron_accord_icon, now_num >= need_num);
		now_num = CommonData.player_online_info.Oil;
		need_num = info.Oil;
		this.now_oil_label.text = U3dCmn.GetNumStr(now_num);
		this.need_oil_label.text = U3dCmn.GetNumStr(need_num);
		result = (now_num >= need_num && result);
		U3dCmn.ShowIsOkIcon(this.oil_accord_icon, now_num >= need_num);
		now_num = CommonData.player_online_info.Silicon;
		need_num = info.Silicon;
		this.now_silicon_label.text = U3dCmn.GetNumStr(now_num);
		this.need_silicon_label.text = U3dCmn.GetNumStr(need_num);
		result = (now_num >= need_num && result);
		U3dCmn.ShowIsOkIcon(this.silicon_accord_icon, now_num >= need_num);
		// An info with ExcelID 0 can never be researched, whatever the costs.
		if (info.ExcelID == 0u)
		{
			result = false;
		}
		return result;
	}
}
