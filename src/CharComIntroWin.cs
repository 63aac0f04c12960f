/*
 * Shows a popup about the next command skill level: OpenWindow plays the open tweens forward and
 * fills the labels from SkillManager's current level and the skill table's next level. Closing
 * plays the tweens back, and DestroyWin toggles open_win so the object is destroyed on every
 * second call.
 */
using UnityEngine;

public class CharComIntroWin : MonoBehaviour {
	public TweenPosition tween_position;				// 打开面板动画
	public TweenScale tween_scale;						// 打开面板动画
	public UILabel desc_label;
	public UILabel next_level_label;
	public UILabel char_need_label;
	public UILabel item_need_label;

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
		GameObject win = U3dCmn.GetObjFromPrefab ("CharInfo/CharComIntroWin");
		if (win != null) {
			CharComIntroWin script = win.GetComponent<CharComIntroWin>();
			script.tween_position.Play(true);
			script.tween_scale.Play(true);

			script.InitialData();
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
		// Starting from false, the first call only sets open_win and the next call destroys the
		// window.
		open_win = !open_win;
		if (!open_win) {
			Destroy(gameObject);;
		}
	}

	/// <summary>
	/// 初始化提示窗口
	/// </summary>
	public void InitialData() {
		GAMECMD.SkillUnit skill_unit = SkillManager.instance.GetSkillInfo((uint)CMNCMD.SKILL_ID.COM);
		SkillInfo cur_com_info = U3dCmn.GetSkillInfoFromMb((uint)CMNCMD.SKILL_ID.COM, skill_unit.nLevel2);
		SkillInfo next_com_info = U3dCmn.GetSkillInfoFromMb((uint)CMNCMD.SKILL_ID.COM, skill_unit.nLevel2 + 1);

		desc_label.text = U3dCmn.GetWarnErrTipFromMB(225);			
		// The gain shown is the next level's Effect minus the current one's, e.g. 12 and 15 give
		// 3.
		next_level_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(226), next_com_info.SkillLevel, next_com_info.Effect - cur_com_info.Effect);				
		char_need_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(227), next_com_info.CharLevel);		
		// Cost line: the TECH item's name followed by the count the next level needs.
		item_need_label.text = U3dCmn.GetItemInfo((uint)CMNCMD.ITEM_WRITE_TABLE.TECH).Name + " x " + next_com_info.ItemNum;		
	}
}
