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
		GameObject objFromPrefab = U3dCmn.GetObjFromPrefab("VIP/LoginRewardWin");
		if (objFromPrefab != null)
		{
			objFromPrefab.transform.localPosition = new Vector3(0f, 0f, -8f);
		}
		return objFromPrefab;
	}

	private void DismissPanel()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// Deletes the old rows first, so calling this again does not add duplicate rows. Row i shows
	/// day i+1.
	/// </summary>
	public void InitialReward()
	{
		U3dCmn.DeleteChildObj(this.RewardGrid.gameObject);
		int i = 0;
		int count = CommonMB.ContinuesLoginReward_List.Count;
		while (i < count)
		{
			ContinuesLoginReward continuesLoginReward = CommonMB.ContinuesLoginReward_List[i];
			GameObject gameObject = NGUITools.AddChild(this.RewardGrid.gameObject, this.RewarLine);
			gameObject.name = "reward" + i;
			uint num = this.CheckClaim(i + 1);
			gameObject.GetComponent<LoginRewardLine>().InitialData(continuesLoginReward.VipPoint, (uint)(i + 1), num);
			GameObject childObjByName = U3dCmn.GetChildObjByName(gameObject, "Reward");
			LoginReward data = new LoginReward();
			// ItemStr holds id*count pairs. For example, "101*2*205*1" gives item 101 x2 and item
			// 205 x1. An odd trailing value is dropped by the halving.
			string[] array = continuesLoginReward.ItemStr.Split(new char[]
			{
				'*'
			});
			int num2 = array.Length / 2;
			int num3 = 0;
			while (num3 < num2)
			{
				uint excelId = uint.Parse(array[num3 * 2]);
				uint num5 = uint.Parse(array[num3 * 2 + 1]);
				GameObject gameObject2 = NGUITools.AddChild(childObjByName, this.RewardItem);
				// Icons sit 42 units apart. The gem icon takes the next free slot, so two items at
				// 0 and 42 put gems at 84.
				gameObject2.transform.localPosition = new Vector3((float)(num3 * 42), 0f, 0f);
				data.ExcelId = excelId;
				data.Num = num5;
				gameObject2.GetComponent<LoginRewardItem>().InitialData(data);
				num3++;
			}
			if (continuesLoginReward.GemReward > 0u)
			{
				GameObject gameObject3 = NGUITools.AddChild(childObjByName, this.RewardItem);
				gameObject3.transform.localPosition = new Vector3((float)(num3 * 42), 0f, 0f);
				gameObject3.GetComponent<LoginRewardItem>().InitialGemData(continuesLoginReward.GemReward);
			}
			i++;
		}
		this.RewardGrid.Reposition();
	}

	/// <summary>
	/// Returns 2 for days past the streak in nVal2 and 1 for days listed in LoginQuestRewardList.
	/// Otherwise it returns 0. A listed day gives 1 even if it is past the streak.
	/// </summary>
	private uint CheckClaim(int ComplexIndex)
	{
		uint result = 0u;
		if ((long)((ulong)QuestManager.Instance.LoginQuestStatus.nVal2) < (long)ComplexIndex)
		{
			result = 2u;
		}
		int i = 0;
		int count = QuestManager.Instance.LoginQuestRewardList.Count;
		while (i < count)
		{
			if (ComplexIndex == (long)((ulong)QuestManager.Instance.LoginQuestRewardList[i].nVal2))
			{
				result = 1u;
			}
			i++;
		}
		return result;
	}
}
