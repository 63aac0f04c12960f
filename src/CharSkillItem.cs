/*
 * Fills one skill row from a SkillDesc and the player's current level of that skill in
 * SkillManager. The add button is enabled only when a next level exists, the player level is high
 * enough, and enough of the needed item is owned. The two button handlers act on the skill stored
 * by InitialData, so InitialData must run first.
 */
using UnityEngine;
using GAMECMD;
using CMNCMD;
using DataTable;
using System;
public class CharSkillItem : MonoBehaviour {
	public UISprite		tech_icon;
	public UILabel		tech_name;
	public UILabel		effect_label;
	public UILabel		tech_level_label;
	public UISprite		add_btn;

	/// <summary>
	/// Set by InitialData and used later by AddTechPoint and OpenInfoWin.
	/// </summary>
	private SkillDesc	now_skill_desc;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void InitialData(SkillDesc skill_desc) {
		now_skill_desc = skill_desc;
		SkillUnit skill_uint = SkillManager.instance.GetSkillInfo(skill_desc.SkillID);
		SkillInfo cur_skill_info = U3dCmn.GetSkillInfoFromMb(skill_desc.SkillID, skill_uint.nLevel2); 
		SkillInfo next_skill_info = U3dCmn.GetSkillInfoFromMb(skill_desc.SkillID, skill_uint.nLevel2 + 1u);
		tech_icon.spriteName = skill_desc.IconName;
		tech_name.text = skill_desc.Name;
		// Effect is scaled to a whole percentage before formatting, so 0.15 becomes 15.
		effect_label.text = String.Format(skill_desc.Desc, Convert.ToInt32(cur_skill_info.Effect * 100));
		tech_level_label.text = "Lv." + skill_uint.nLevel2;
		// A next-level row with ExcelID 0 counts as no further level. A character level or item
		// count that is too low also greys the button and disables its collider, so it cannot be
		// clicked.
		if(next_skill_info.ExcelID == 0 || next_skill_info.CharLevel > CommonData.player_online_info.Level
			|| next_skill_info.ItemNum > ItemsManager.instance.GetItem(next_skill_info.ItemID).nNum2) {
			add_btn.spriteName = "add_black";
			add_btn.GetComponent<Collider>().enabled = false;
		} else {
			add_btn.spriteName = "add";
			add_btn.GetComponent<Collider>().enabled = true;
		}
	}

	void AddTechPoint() {
		SkillManager.instance.UpgradeSkill(now_skill_desc.SkillID, 0);
		NewbieQuestManager.Instance.HideUIPromptArrow();
	}

	void OpenInfoWin() {
		GameObject	obj = CharSkillInfoWin.OpenWindow();
		if(obj != null) {
			obj.GetComponent<CharSkillInfoWin>().InitialData(now_skill_desc);
		}
	}
}
