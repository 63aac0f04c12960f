/*
 * Shows an achievement event's rewards and winners in a window. OpenWindow builds the prefab at
 * the depth CommonData hands out, and DismissPanel returns that depth before destroying the
 * window. InitialData fills the labels from the EventInfo and from the server's reward string,
 * adding one icon per reward entry whose type is not 1. It then either shows fixed winner text or
 * asks EventManager for the winner list, leaving the result label blank. RefreshWinnerData writes
 * the names from EventManager.winner_array into that label.
 */
using UnityEngine;
using System;
public class AchievementWin : MonoBehaviour {
	public UILabel gem_title_label;
	public UILabel reward_gem_label;
	public UILabel gem_desc_label;
	public UILabel item_desc_label;
	public UILabel winner_title_label;
	public UILabel winner_result_label;
	public GameObject reward_root;
	public GameObject reward_item;
	/// <summary>
	/// Scales the window by device type; devices that are neither iPhone nor iPad keep the prefab's
	/// own scale.
	/// </summary>
	void Awake()
	{
		if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}
	}
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	public static GameObject OpenWindow()
	{
		GameObject obj = U3dCmn.GetObjFromPrefab("Event/AchievementWin");
		if (obj != null)
		{
			obj.transform.localPosition = new Vector3(0f, 0f,CommonData.GetDepth());
		}
		
		return obj;
	}
	
	void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}

	public void InitialData(EventInfo info, GAMECMD.ActivityStatus status)
	{
		gem_title_label.text = U3dCmn.GetWarnErrTipFromMB(339);

		ServerEventInfo serverinfo = EventManager.Instance.GetServerEventInfo(info.ExcelID);
		gem_desc_label.text = info.EventDesc;
		item_desc_label.text = U3dCmn.GetWarnErrTipFromMB(341);
		// RewardStr holds comma-separated entries, each "type*count*resource"; entries without
		// exactly three parts are skipped. Example: "1*50*0,3*2*7" sets the gem label to "+50",
		// then places one icon for type 3 and resource 7 at x 0 with count text "x" plus
		// GetNumStr(2).
		string[] reward_array = serverinfo.RewardStr.Split(',');
		int index = 0;
		// Icons sit 55 units apart, and only icon entries advance index, so type-1 entries leave
		// no gaps in the row.
		int xDis = 55;
		for (int i = 0, j = reward_array.Length; i < j; i++)
		{
			string[] rewarditem = reward_array[i].Split('*');
			if (rewarditem.Length != 3)
			{
				continue;
			}

			uint TypeID = UInt32.Parse(rewarditem[0]);
			uint rewardNum = UInt32.Parse(rewarditem[1]);
			uint ResID = UInt32.Parse(rewarditem[2]);
			if (TypeID != 1)
			{
				int x_pos = index * xDis;
				GameObject rewardUnit = NGUITools.AddChild(reward_root, reward_item);
				rewardUnit.transform.localPosition = new Vector3(x_pos, 0, 0);
				rewardUnit.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetIconNameByTypeID(TypeID, ResID);
				U3dCmn.GetChildObjByName(rewardUnit, "Num").GetComponent<UILabel>().text = "x" + U3dCmn.GetNumStr(rewardNum);
				index++;
			}
			else
			{
				reward_gem_label.text = "+" + rewardNum;
			}
		}
		
		if (status.nStatus2 == 1)
		{
			winner_title_label.text = U3dCmn.GetWarnErrTipFromMB(349);
			winner_result_label.text = U3dCmn.GetWarnErrTipFromMB(350);
		}
		else
		{
			// The request goes out and the result label stays empty until RefreshWinnerData fills
			// it.
			EventManager.Instance.GetEventWinner(info.ExcelID);
			winner_title_label.text = U3dCmn.GetWarnErrTipFromMB(349);
			winner_result_label.text = string.Empty;
		}
	}

	public void RefreshWinnerData()
	{
		string winnerStr = string.Empty;
		// Joins the names with commas and no trailing comma; an empty winner_array leaves the
		// label empty.
		for (int i = 0, j = EventManager.Instance.winner_array.Length; i < j; i++)
		{
			winnerStr += DataConvert.BytesToStr(EventManager.Instance.winner_array[i].szName3);

			if (i + 1 != j)
			{
				winnerStr += ",";
			}
		}
		winner_result_label.text = winnerStr;
	}
}
