/*
 * Drives the character window: a property tab with name, level, command, experience, energy and
 * equipment bonuses, and a tech tab that lists skills and offers a reset. OpenWindow sets
 * initial_ui so the first Update fills the checked tab. The static show_skill_panel lets other
 * code force the tech tab: Update checks it each frame and the tech branch clears it after
 * resetting the scroll. The static open_synth_equip_panel keeps the property panel from being
 * reactivated while true; OpenWindow and the tech tab clear it. Energy shows a one-second
 * countdown that RefreshEnergy restarts.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CharInfoWin : MonoBehaviour {
	public UICheckbox property_tab;			// 属性标签
	public UICheckbox tech_tab;
	public GameObject property_panel;		// 属性面板
	public UILabel char_name;				// 玩家姓名
	public UILabel level_label;				// 等级
	public UILabel com_label;				// 指挥力
	public UILabel com_level_label;			// 指挥力等级
	public UILabel atk_label;				// 攻击
	public UILabel def_label;				// 防御
	public UILabel accurate_label;			// 命中
	public UILabel resist_label;			// 抵抗
	public UILabel crit_label;				// 会心
	public UILabel avoid_label;				// 闪避
	public UISlider exp_slider;				// 经验进度条
	public UILabel exp_label;				// 经验值
	public UILabel energy_label;			// 行动力值
	public UISlider energy_slider;			// 行动力进度条
	public UISprite char_bg;				// 头像图标背景

	public UIDraggablePanel tech_panel;		// 科技面板
	public GameObject tech_item;			// 科技条目
	public UILabel diamond_label;			// 钻石数量
	public UILabel medal_label;				// 勋章数量
	public UILabel reset_skill_diamond_label;// 重置科技消耗钻石
	/// <summary>
	/// Set by OpenWindow; Update runs InitialData once on the next frame and then clears it.
	/// </summary>
	public bool initial_ui;
	/// <summary>
	/// Read every frame by Update to check the tech tab; cleared in the tech branch of InitialData.
	/// </summary>
	public static bool show_skill_panel = false;	// 切换到科技面板

	void Awake() {
		if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPHONE) {
			this.transform.localScale = CommonData.iphonescale;
		} else if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPAD) {
			this.transform.localScale = CommonData.ipadscale;
		}
		// The head icon is set once, on wake, from the player's head ID.
		char_bg.spriteName = U3dCmn.GetCharPicName(CommonData.player_online_info.nHeadID);	
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (show_skill_panel) {
			tech_tab.isChecked = true;
		}
		if (initial_ui) {
			InitialData();
			initial_ui = false;
		}
	}

	/// <summary>
	/// 打开面板
	/// </summary>
	/// <returns>面板</returns>
	public static GameObject OpenWindow() {
		GameObject win = U3dCmn.GetObjFromPrefab ("CharInfo/CharInfoWin");
		if (win != null) {
			win.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
			win.GetComponent<CharInfoWin>().initial_ui = true;

			// 关闭合成面板
			open_synth_equip_panel = false;
			open_synth_equip_panel = false;
			
		}
		// The newbie arrow is hidden and the skill-tab guide runs even when the prefab failed to
		// load.
		NewbieQuestManager.Instance.HideUIPromptArrow();
		NewbieQuestManager.Instance.GuideSkillTab();
		return win;
	}

	private void DismissPanel() {
		// Returns the depth slot taken in OpenWindow before the window is destroyed.
		CommonData.SubDepth(transform.localPosition.z);
		Destroy (gameObject);
		NewbieQuestManager.Instance.HideUIPromptArrow();
	}

	/// <summary>
	/// 切换面板
	/// </summary>
	public void ChangePanel() {
		NewbieQuestManager.Instance.HideUIPromptArrow();
		InitialData();
		if (tech_tab.isChecked) {
			tech_panel.ResetPosition();
		}
	}
	
	/// <summary>
	/// 初始化数据 
	/// </summary>
	public void InitialData() {
		if (property_tab.isChecked) {
			// 角色信息
			if (!open_synth_equip_panel) {
				property_panel.gameObject.SetActive(true);	
			}

			char_name.text = string.Format(U3dCmn.GetWarnErrTipFromMB(123), CommonData.player_online_info.CharName);
			level_label.text = "Lv." + CommonData.player_online_info.Level;
			// The base command value followed by the bonus in green NGUI colour tags, e.g.
			// 100[00FF00]+20[-].
			com_label.text = U3dCmn.GetComOfChar() + "[00FF00]" + "+" + U3dCmn.GetAddCom() + "[-]";	
			com_level_label.text = "Lv." + SkillManager.instance.GetSkillInfo((uint)CMNCMD.SKILL_ID.COM).nLevel2;		
			// Experience needed for the next level comes from the table; when the next level has
			// no entry, the current Exp is used, so the bar reads full.
			uint upgrade_exp = CommonData.player_online_info.Exp;
			if (CommonMB.CharLevelExp_Map.Contains(CommonData.player_online_info.Level + 1)) {
				upgrade_exp = (uint)((CharLevelExp)CommonMB.CharLevelExp_Map[CommonData.player_online_info.Level + 1]).Exp;
			} 
			// A zero requirement would divide by zero, so the bar is shown full with no text;
			// otherwise e.g. 300 of 1000 gives 0.3 and the label 300/1000.
			if (upgrade_exp == 0) {
				exp_slider.sliderValue = 1;
				exp_label.text = string.Empty;
			} else {
				float value = (float)CommonData.player_online_info.Exp / (float)upgrade_exp;
				exp_slider.sliderValue = value;
				exp_label.text = CommonData.player_online_info.Exp + "/" + upgrade_exp;
			}

			// Restarts the energy countdown each time the property tab is drawn.
			RefreshEnergy();
			// 我的装备信息
			InitialEquip();
			// 装备的属性提升 
			InitialEquipAdd();
		} else if (tech_tab.isChecked) {
			// 科技界面
			// 关闭合成面板
			CharInfoWin.open_synth_equip_panel = false;
			diamond_label.text = CommonData.player_online_info.Diamond.ToString();
			medal_label.text = U3dCmn.GetMedalNum().ToString();
			reset_skill_diamond_label.text 	= CommonMB.ResetSkillDiamond.ToString();
		
			// Old tech rows are cleared before rebuilding.
			U3dCmn.DeleteChildObj(tech_panel.gameObject);
			int seq = 0;
			// Skill keys are sorted so rows follow ascending key order.
			ArrayList skill_array = new ArrayList(CommonMB.SkillDesc_Map.Keys);
			skill_array.Sort();
			for (int i = 0; i < skill_array.Count; i++) {
				SkillDesc skill = (SkillDesc)CommonMB.SkillDesc_Map[skill_array[i]];
				if (skill.SkillID >= 100) {
					// 以 1 开头 为抗性科技 不显示
					continue;
				}
				string obj_name = string.Format("Tech{0:D2}", i);
				GameObject obj = NGUITools.AddChild(tech_panel.gameObject, tech_item);
				obj.name = obj_name;

				// seq counts only shown skills and drives a two-column grid, 205 apart and 48 down
				// per row, e.g. seq 3 gives (205, -49); names use the key index i, so they can
				// skip numbers.
				int cur = seq / 2;
				int yu = seq % 2;
				obj.transform.localPosition = new Vector3(yu * 205, -cur * 48 - 1, 0);
				CharSkillItem script = obj.GetComponent<CharSkillItem>();
				script.InitialData(skill);

				seq++;
			}

			// 显示科技面板
			if (show_skill_panel) {
				tech_panel.ResetPosition();
				show_skill_panel = false;
			}

			NewbieQuestManager.Instance.GuideSkillBtn();
		}
	}
	
	/// <summary>
	/// 我的装备信息
	/// </summary>
	private void InitialEquip() {
	}

	/// <summary>
	/// 装备的属性提升 
	/// </summary>
	private void InitialEquipAdd() {
		// CalcEquipAdd gives a fraction, shown as a whole percent rounded by Convert.ToInt32, e.g.
		// 0.15 gives +15%.
		atk_label.text 			= "+" + System.Convert.ToInt32(U3dCmn.CalcEquipAdd(CMNCMD.PropertyType.ATK) * 100) + "%";
		def_label.text 			= "+" + System.Convert.ToInt32(U3dCmn.CalcEquipAdd(CMNCMD.PropertyType.DEF) * 100) + "%";
		crit_label.text 		= "+" + System.Convert.ToInt32(U3dCmn.CalcEquipAdd(CMNCMD.PropertyType.CRIT) * 100) + "%";
		resist_label.text 		= "+" + System.Convert.ToInt32(U3dCmn.CalcEquipAdd(CMNCMD.PropertyType.RESIST) * 100) + "%";
		avoid_label.text 		= "+" + System.Convert.ToInt32(U3dCmn.CalcEquipAdd(CMNCMD.PropertyType.AVOID) * 100) + "%";
		accurate_label.text 	= "+" + System.Convert.ToInt32(U3dCmn.CalcEquipAdd(CMNCMD.PropertyType.ACCURATE) * 100) + "%";		
	}

	/// <summary>
	/// 打开我的装备详细
	/// </summary>
	/// <param name="obj"></param>
	private void OpenMyEquipInfo(GameObject obj) {
		HeroEquipItem script = obj.GetComponent<HeroEquipItem>();

		// 隐藏属性面板
		property_panel.gameObject.SetActive(false);
	}

	/// <summary>
	/// 重置科技
	/// </summary>
	private void ResetTech() {
		// The confirmation text carries the reset cost; SureResetTech runs only if the player
		// confirms.
		string warn_text = string.Format(U3dCmn.GetWarnErrTipFromMB(137), CommonMB.ResetSkillDiamond);
		PopConfirmWin.instance.ShowPopWin(warn_text, SureResetTech);
	}
	/// <summary>
	/// 确定重置科技
	/// </summary>
	/// <param name="obj"></param>
	private void SureResetTech(GameObject obj) {
		// Too few diamonds opens the recharge prompt instead of sending the reset.
		if (CommonData.player_online_info.Diamond < CommonMB.ResetSkillDiamond) {
			U3dCmn.ShowRechargePromptWindow();
			return;
		}
		SkillManager.instance.ResetTech();
	}

	/// <summary>
	/// 增加指挥官
	/// </summary>
	private void AddCom() {
		SkillManager.instance.OpenAddComWin();
	}

	/// <summary>
	/// 增加经验
	/// </summary>
	private void AddExp() {
		// The static flag is set before OpenWindow so the new window can read it.
		KingdomStatusWin.show_exp_status_panel = true;
		KingdomStatusWin.OpenWindow();
	}

	/// <summary>
	/// 打开指挥官介绍窗口
	/// </summary>
	private void OpenComIntroWin() {
		CharComIntroWin.OpenWindow();
	}

	/// <summary>
	/// 刷新体力
	/// </summary>
	public void RefreshEnergy() {
		// Energy is shown against a fixed 20, and the slider is energy / 20, e.g. 10 gives 0.5.
		energy_label.text = CommonData.player_online_info.Energy + "/" + 20;
		float value = (float)CommonData.player_online_info.Energy / 20;
		energy_slider.sliderValue = value;
		// Stopped by name first so only one countdown updates the label.
		StopCoroutine("EnergyCountdown");
		StartCoroutine("EnergyCountdown", CommonData.player_online_info.EnergyEndTime);
	}
	/// <summary>
	/// 体力倒计时
	/// </summary>
	/// <param name="end_time">结束时间</param>
	/// <returns></returns>
	IEnumerator EnergyCountdown(int end_time) {
		int sec = end_time - DataConvert.DateTimeToInt (System.DateTime.Now);
		float interval = 1f;
		// Each second the label shows energy with the remaining time in brackets; once time runs
		// out, or if it already had, the label falls back to plain energy/20.
		while (sec > 0) {
			sec = end_time - DataConvert.DateTimeToInt (System.DateTime.Now);
			if (sec < 0) {
				sec = 0;
			}
			if (sec == 0) {
				energy_label.text = CommonData.player_online_info.Energy + "/" + 20;
			} else {
				energy_label.text = CommonData.player_online_info.Energy + "/" + 20 + " (" + U3dCmn.GetTimeStrFromSec(sec) + ")";
			}
			
			yield return new WaitForSeconds (interval);
		}
		energy_label.text = CommonData.player_online_info.Energy + "/" + 20;
	}

	/// <summary>
	/// 增加体力
	/// </summary>
	public void AddEnergy() {
		// Switches the item window to its energy mode when it loads.
		GameObject win = UseItemWin.OpenWindow();
		if (win != null) {
			win.GetComponent<UseItemWin>().InitialEnergyData();
		}
	}

	public static bool open_synth_equip_panel = false;		// 打开合成装备面板
}
