/*
 * Shows one guild technology row: icon, name with current level, and contribution progress toward
 * the next level. The stored record is passed to GuildDonateWin for donating or to
 * DonateTechIntroWin for the description.
 */
using UnityEngine;

public class GuildTechItem : MonoBehaviour {

	public GuildDonateWin guild_donate_win;
	public UISprite tech_icon;
	public UILabel tech_label;
	public UILabel tech_dev_label;
	public UISlider tech_dev_progress;
	
	private GAMECMD.GuildTechUnit now_tech_unit;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InitialData(GAMECMD.GuildTechUnit tech_unit)
	{
		now_tech_unit = tech_unit;
		tech_icon.spriteName = U3dCmn.GetPropertyIconName(tech_unit.nExcelID1);
		
		// The name comes from the level-1 entry, but the target comes from level nLevel2 + 1. For
		// example, at level 3 with 150 of 600 the label reads "150/600" and the slider 0.25.
		GuildTechInfo level1_info = U3dCmn.GetGuildTechInfo(tech_unit.nExcelID1, 1);
		GuildTechInfo tech_info = U3dCmn.GetGuildTechInfo(tech_unit.nExcelID1, tech_unit.nLevel2 + 1);
		tech_label.text = level1_info.TechName + " Lv." + tech_unit.nLevel2;
		tech_dev_label.text = tech_unit.nDev3 + "/" + tech_info.Dev;
		float progress_value = 0.0f;
		// A target of 0 keeps the slider at 0 instead of dividing.
		if (tech_info.Dev > 0)
		{
			progress_value = ((float)(tech_unit.nDev3)) / (tech_info.Dev);
		}
		tech_dev_progress.sliderValue = progress_value;
	}
	
	public void DonateRes()
	{
		guild_donate_win.DonateGuildTech(now_tech_unit);
	}	
	
	public void OpenTechIntroWin()
	{
		GameObject win_obj = DonateTechIntroWin.OpenWindow();
		if (win_obj != null)
		{
			win_obj.GetComponent<DonateTechIntroWin>().InitialTechData(now_tech_unit);
		}
	}
}
