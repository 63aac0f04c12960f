/*
 * Popup showing one tech skill's name, current effect and the requirements for its next level,
 * opened and closed with tweens. OpenWindow only plays the open tweens, so the caller must then
 * call InitialData with the skill to show. DestroyWin flips open_win, so starting from false the
 * window is destroyed on every second call.
 */
using UnityEngine;

public class CharSkillInfoWin : MonoBehaviour {
	public TweenPosition tween_position;				// 打开面板动画
	public TweenScale tween_scale;						// 打开面板动画
	public UILabel tech_name;
	public UILabel effect_label;
	public UILabel char_need_label;
	public UILabel medal_need_label;

	public bool open_win;								// 窗口是否打开
	
	void Awake() {
		if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPHONE) {
			this.transform.localScale = CommonData.iphonescale;
		} else if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPAD) {
			this.transform.localScale = CommonData.ipadscale;
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// 打开面板
	/// </summary>
	/// <returns>面板</returns>
	public static GameObject OpenWindow() {
		GameObject win = U3dCmn.GetObjFromPrefab ("CharInfo/CharSkillInfoWin");
		if (win != null) {
			win.GetComponent<CharSkillInfoWin>().tween_position.Play(true);
			win.GetComponent<CharSkillInfoWin>().tween_scale.Play(true);
		}
		return win;
	}

	/// <summary>
	/// 关闭面板
	/// </summary>
	private void DismissPanel() {
		tween_position.Play(false);
		tween_scale.Play(false);
	}

	/// <summary>
	/// 删除窗口
	/// </summary>
	private void DestroyWin() {
		open_win = !open_win;
		if (!open_win) {
			Destroy(gameObject);;
		}
	}

	/// <summary>
	/// 初始化科技信息
	/// </summary>
	/// <param name="skill_desc"></param>
	public void InitialData(SkillDesc skill_desc) {
		GAMECMD.SkillUnit skill_unit = SkillManager.instance.GetSkillInfo(skill_desc.SkillID);
		// The current level gives the effect text; level + 1 gives the requirements.
		SkillInfo cur_skill_info = U3dCmn.GetSkillInfoFromMb(skill_desc.SkillID, skill_unit.nLevel2);
		SkillInfo next_skill_info = U3dCmn.GetSkillInfoFromMb(skill_desc.SkillID, skill_unit.nLevel2 + 1);
		
		tech_name.text = skill_desc.Name  + " Lv." + skill_unit.nLevel2;
		// Effect is a fraction turned into a whole percent for the description's placeholder, e.g.
		// 0.15 gives 15.
		effect_label.text = string.Format(skill_desc.Desc, System.Convert.ToInt32(cur_skill_info.Effect * 100));
		
		char_need_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(133), next_skill_info.CharLevel);
		// A requirement turns red with NGUI colour tags when the player's level is below it or the
		// held item count is less than needed.
		if (next_skill_info.CharLevel > CommonData.player_online_info.Level) {
			char_need_label.text = "[ff0000]" + char_need_label.text + "[-]" ;
		}
		medal_need_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(134), next_skill_info.ItemNum);
		if (next_skill_info.ItemNum > ItemsManager.instance.GetItem(next_skill_info.ItemID).nNum2) {
			medal_need_label.text = "[ff0000]" + medal_need_label.text + "[-]" ;
		}
	}
}
