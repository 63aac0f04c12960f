/*
 * Builds the continuous-login reward window from the CommonMB reward table. Each table entry
 * becomes a row whose claim state comes from QuestManager. Its reward strip gets one icon per item
 * pair and one more for gems. OpenWindow creates the window from its prefab, InitialReward fills
 * it, and DismissPanel destroys it.
 */
using System;
using GAMECMD;
using UnityEngine;
public class LoginRewardWin : MonoBehaviour
{
	public UIGrid RewardGrid;

	public GameObject RewarLine;

	public GameObject RewardItem;

	private GAMECMD.OnlineQuestRecord[] now_quest_record;

	private void Awake()
	{
		if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			base.transform.localScale = CommonData.iphonescale;
		}
		else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			base.transform.localScale = CommonData.ipadscale;
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public static GameObject OpenWindow()
	{
		GameObject win_obj = U3dCmn.GetObjFromPrefab("VIP/LoginRewardWin");
		if (win_obj != null)
		{
			// A z of -8 places the window in front of other UI at the same depth.
			win_obj.transform.localPosition = new Vector3(0f, 0f, -8f);
		}
		return win_obj;
	}

	private void DismissPanel()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void InitialReward()
	{
		// Old rows are cleared first, so calling InitialReward again rebuilds the list and does
		// not append to it.
		U3dCmn.DeleteChildObj(this.RewardGrid.gameObject);
		int i = 0;
		int count = CommonMB.ContinuesLoginReward_List.Count;
		while (i < count)
		{
			ContinuesLoginReward continuesLoginReward = CommonMB.ContinuesLoginReward_List[i];
			GameObject line_obj = NGUITools.AddChild(this.RewardGrid.gameObject, this.RewarLine);
			line_obj.name = "reward" + i;
			// Days are 1-based, so table index 0 is day 1.
			uint claim_state = this.CheckClaim(i + 1);
			line_obj.GetComponent<LoginRewardLine>().InitialData(continuesLoginReward.VipPoint, (uint)(i + 1), claim_state);
			GameObject reward_root = U3dCmn.GetChildObjByName(line_obj, "Reward");
			LoginReward data = new LoginReward();
			string[] item_fields = continuesLoginReward.ItemStr.Split(new char[]
			{
				'*'
			});
			// ItemStr holds id and count pairs separated by '*'. For example, "101*2*205*1" gives
			// two icons at x 0 and 42. An odd trailing field is dropped by the integer division,
			// and a field that is not a number makes uint.Parse throw.
			int pair_count = item_fields.Length / 2;
			int slot = 0;
			while (slot < pair_count)
			{
				uint excelId = uint.Parse(item_fields[slot * 2]);
				uint item_count = uint.Parse(item_fields[slot * 2 + 1]);
				GameObject item_obj = NGUITools.AddChild(reward_root, this.RewardItem);
				item_obj.transform.localPosition = new Vector3(slot * 42, 0f, 0f);
				data.ExcelId = excelId;
				data.Num = item_count;
				item_obj.GetComponent<LoginRewardItem>().InitialData(data);
				slot++;
			}
			if (continuesLoginReward.GemReward > 0u)
			{
				GameObject gem_obj = NGUITools.AddChild(reward_root, this.RewardItem);
				// The gem icon takes the next slot after the items, so with two items it sits at x
				// 84.
				gem_obj.transform.localPosition = new Vector3(slot * 42, 0f, 0f);
				gem_obj.GetComponent<LoginRewardItem>().InitialGemData(continuesLoginReward.GemReward);
			}
			i++;
		}
		// Reposition lays out the new rows in the grid.
		this.RewardGrid.Reposition();
	}

	/// <summary>
	/// Returns 2 when the player's login count is below the day. If the day appears in the reward
	/// list, it returns 1, and that beats the 2. Otherwise it returns 0. For example, with a count
	/// of 3, day 5 gives 2 unless it is listed, and day 2 gives 0 unless it is listed.
	/// </summary>
	private uint CheckClaim(int day)
	{
		uint result = 0u;
		if ((long)QuestManager.Instance.LoginQuestStatus.nVal2 < day)
		{
			result = 2u;
		}
		int i = 0;
		int count = QuestManager.Instance.LoginQuestRewardList.Count;
		while (i < count)
		{
			if (day == (long)QuestManager.Instance.LoginQuestRewardList[i].nVal2)
			{
				result = 1u;
			}
			i++;
		}
		return result;
	}
}
