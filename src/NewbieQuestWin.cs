/*
 * Shows the current newbie quest, NewbieGuideStep + 1: its title, numbered objective lines, reward
 * icons, and either a claim button or a start button. Start builds it through NextStep, and
 * NextStep runs again through a message after a successful claim. When the map has no entry for
 * the next ID, the window closes and opens NewbieGuideWin at its last step. StartQuest points the
 * city map at the quest target and closes, while FinishQuest only sends the claim. The newbie icon
 * is hidden while the window is open.
 */
using System;
using UnityEngine;

public class NewbieQuestWin : MonoBehaviour
{
	public UILabel title_label;
	public GameObject quest_content;
	public GameObject quest_item;

	public GameObject reward_obj;
	public GameObject reward_item;
	public UILabel reward_label;

	public UIImageButton start_btn;
	public UIImageButton claim_btn;

	public int quest_id;

	//# OBJECT METHODS #########################################################

	// 유니티 이벤트
	void Awake()
	{
		U3dCmn.ScaleScreen(this.transform);
		if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD) {
			transform.localPosition += new Vector3(0, -0.08f, 0f);
		}
	}
	void Start()
	{
		NextStep();
		TaskManager.instance.ShowNewBieIcon(false);
	}
	void Update()
	{
	}

	void DismissPanel()
	{
		Destroy(this.gameObject);
		TaskManager.instance.ShowNewBieIcon(true);
	}

	//# CUSTOM METHODS #########################################################

	public void NextStep()
	{
		int labelId = CommonData.player_online_info.NewbieGuideStep + 1;

		if (CommonMB.NewBieQuestInfo_Map.Contains(labelId)) {
			// Old objective rows are cleared first so that repeated NextStep calls do not pile up
			// items.
			U3dCmn.DeleteChildObj(quest_content);

			var quest_info = (NewBieQuestInfo)CommonMB.NewBieQuestInfo_Map[labelId];

			title_label.text = quest_info.Title;

			var descs = quest_info.Desc.Split ('|');

			bool complete = true;
			for (int i = 0, cnt = descs.Length; i < cnt; i ++) {
				var new_quest_item = NGUITools.AddChild(quest_content, quest_item);

				// Rows sit 21 units apart and are numbered, so three lines land at y 0, -21 and
				// -42 as "1. ", "2. " and "3. ". A single line gets no number and y -9.
				string quest_num = (i + 1) + ". ";
				int label_y = -i * 21;
				if (cnt == 1) {
					quest_num = string.Empty;
					label_y = -9;
				}
				new_quest_item.transform.localPosition = new Vector3(0, label_y, 0f);
				var quest_label = new_quest_item.GetComponentInChildren<UILabel>();
				quest_label.text = quest_num + descs[i];
				// CheckFinishQuest ignores the sub index, so every row gets the same result.
				if (NewbieQuestManager.Instance.CheckFinishQuest(labelId, i + 1)) {
					quest_label.color = new Color(0.0f, 1.0f, 0.0f);
					// Finished rows turn green and show their child sprite; unfinished rows hide
					// it and clear complete.
					new_quest_item.GetComponentInChildren<UISprite>().gameObject.SetActive(true);
				} else {
					complete = false;
					new_quest_item.GetComponentInChildren<UISprite>().gameObject.SetActive(false);
				}
			}

			// Claiming is offered only when every row is complete; otherwise the start button
			// shows and an arrow points at the quest target.
			if (complete) {
				claim_btn.gameObject.SetActive(true);
				start_btn.gameObject.SetActive(false);
			} else {
				claim_btn.gameObject.SetActive(false);
				start_btn.gameObject.SetActive(true);

				LocateArrow(NewbieQuestManager.Instance.GetLocateType(labelId));
			}

			InitialRewardUI(quest_info);
		} else {
			// Past the final quest, this window closes and the guide window opens straight at
			// LastStep, skipping its earlier steps.
			DismissPanel();

			var guide_obj = U3dCmn.GetObjFromPrefab("NewbieGuideWin");
			var guide_scr = guide_obj.GetComponent<NewbieGuideWin>();
			if (guide_scr != null) {
				guide_scr.LastStep(null);
			}
		}
	}

	public void StartQuest()
	{
		int labelId = CommonData.player_online_info.NewbieGuideStep + 1;
		// The same locate type as the arrow is sent as a LocatePosition message to CityMap before
		// the window closes.
		LocatePosition(NewbieQuestManager.Instance.GetLocateType(labelId));

		DismissPanel();
	}

	//初始化奖励ui
	public void InitialRewardUI(NewBieQuestInfo quest_info)
	{

		// Reward icons are cleared before rebuilding, just like the objective rows.
		U3dCmn.DeleteChildObj(reward_obj);

		// Each reward present takes the next slot, 50 units apart starting at 50; for example, exp
		// and gold alone land at 50 and 100.
		int x_intv = 50;
		int x_pos = x_intv;

		if (quest_info.CharExp > 0)
		{
			GameObject new_item = NGUITools.AddChild(reward_obj, reward_item);
			    new_item.transform.localPosition = new Vector3(x_pos, 4, 0);
            UISprite icon_ui = new_item.GetComponentInChildren<UISprite>();
            // Only the exp icon gets a fixed 25 by 25 scale.
            icon_ui.transform.localScale = new Vector3(25,25,1);
            icon_ui.spriteName = U3dCmn.GetExpIconName();
			    new_item.GetComponentInChildren<UILabel>().text = quest_info.CharExp.ToString();

			x_pos += x_intv;
		}

		if (quest_info.Iron > 0)
		{
			GameObject new_item = NGUITools.AddChild(reward_obj, reward_item);
			    new_item.transform.localPosition = new Vector3(x_pos, 4, 0);
			    new_item.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetIronIconName();
			    // Resource amounts go through GetNumStr after a uint cast, while exp and diamonds
			    // use plain ToString.
			    new_item.GetComponentInChildren<UILabel>().text = U3dCmn.GetNumStr((uint)quest_info.Iron);
			    x_pos += x_intv;
		}

		if (quest_info.Oil > 0) {
			GameObject new_item = NGUITools.AddChild(reward_obj, reward_item);
			new_item.transform.localPosition = new Vector3(x_pos, 4, 0);
			new_item.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetOilIconName();
			new_item.GetComponentInChildren<UILabel>().text = U3dCmn.GetNumStr((uint)quest_info.Oil);
			x_pos += x_intv;
		}

		if (quest_info.Silicon > 0)
		{
			GameObject new_item = NGUITools.AddChild(reward_obj, reward_item);
			    new_item.transform.localPosition = new Vector3(x_pos, 4, 0);
			    new_item.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetSiliconIconName();
			    new_item.GetComponentInChildren<UILabel>().text = U3dCmn.GetNumStr((uint)quest_info.Silicon);
			    x_pos += x_intv;
		}

		if (quest_info.Gold > 0)
		{
			GameObject new_item = NGUITools.AddChild(reward_obj, reward_item);
			    new_item.transform.localPosition = new Vector3(x_pos, 4, 0);
			    new_item.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetGoldIconName();
			    new_item.GetComponentInChildren<UILabel>().text = U3dCmn.GetNumStr((uint)quest_info.Gold);
			    x_pos += x_intv;
		}

		if (quest_info.Diamond > 0)
		{
			GameObject new_item = NGUITools.AddChild(reward_obj, reward_item);
			    new_item.transform.localPosition = new Vector3(x_pos, 4, 0);
			    new_item.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetDiamondIconName();
			    new_item.GetComponentInChildren<UILabel>().text = quest_info.Diamond.ToString();
			    x_pos += x_intv;
		}

		// ItemStr holds id*count pairs; for example, "5*2*8*1" gives two icons. A trailing
		// unpaired element is dropped by the integer division, and uint.Parse throws on
		// non-numeric text.
		if (quest_info.ItemStr != string.Empty) {
			var items = quest_info.ItemStr.Split('*');
			int cnt = items.Length / 2;
			for (int i = 0; i < cnt; i ++) {
				var item_id_str = U3dCmn.CheckNullStr(items[i * 2]);
				var item_cnt_str = U3dCmn.CheckNullStr(items[i * 2 + 1]);
				uint item_id = uint.Parse(item_id_str);
				uint item_count = uint.Parse(item_cnt_str);

				GameObject new_item = NGUITools.AddChild(reward_obj, reward_item);
				new_item.transform.localPosition = new Vector3(x_pos, 4, 0);
				new_item.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetItemInfo(item_id).IconName;
				new_item.GetComponentInChildren<UILabel>().text = item_count.ToString();
				x_pos += x_intv;
			}
		}

		// Equipment uses the same id*count pair format as items.
		if (quest_info.EquipStr != string.Empty) {
			var equips = quest_info.EquipStr.Split('*');
			int cnt = equips.Length / 2;
			for (int i = 0; i < cnt; i ++) {
				var equip_id_str = U3dCmn.CheckNullStr(equips[i * 2]);
				var equip_cnt_str = U3dCmn.CheckNullStr(equips[i * 2 + 1]);
				uint equip_id = uint.Parse(equip_id_str);
				uint equip_count = uint.Parse(equip_cnt_str);

				GameObject new_item = NGUITools.AddChild(reward_obj, reward_item);
				new_item.transform.localPosition = new Vector3(x_pos, 4, 0);
				new_item.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetEquipDesc(equip_id).IconName;
				new_item.GetComponentInChildren<UILabel>().text = equip_count.ToString();
				x_pos += x_intv;
			}
		}
	}

	public void LocateArrow(int type)
	{
		U3dCmn.SendMessage("CityMap", "LocateArrow", type);
	}

	public void LocatePosition(int type)
	{
		U3dCmn.SendMessage("CityMap", "LocatePosition", type);
	}

	#region UI Button Operation
	void FinishQuest()
	{
        // Only the claim is sent here; the window refreshes when ClaimRewardRst succeeds and sends
        // NextStep.
        NewbieQuestManager.Instance.ClaimReward();
	}
	#endregion
}
