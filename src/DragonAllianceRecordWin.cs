using UnityEngine;

/// <summary>
/// The player's alliance members' scores against one dragon (DragonInfoWin opens it; the list
/// comes from GetRankForAllianceMemberRst).
/// </summary>
public class DragonAllianceRecordWin : MonoBehaviour
{
	public UIDraggablePanel rank_panel;
	public UIGrid rank_grid;
	public GameObject rank_item;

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

	public static GameObject OpenWindow()
	{
		GameObject obj = U3dCmn.GetObjFromPrefab("DragonTamer/DragonAllianceRecordWin");
		if (null != obj)
		{
			obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
		}
		return obj;
	}

	void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}

	/// <summary>
	/// One row per member, numbered in the order received: number, name and score.
	/// </summary>
	public void InitialData()
	{
		U3dCmn.DeleteChildObj(rank_grid.gameObject);
		for (int i = 0, imax = DragonTamerManager.Instance.AllianceMemberRankList.Count; i < imax; i++)
		{
			GAMECMD.WorldBossCityRankGuildMember unit = DragonTamerManager.Instance.AllianceMemberRankList[i];
			GameObject item = NGUITools.AddChild(rank_grid.gameObject, rank_item);
			item.name = string.Format("item{0:D2}", i);
			item.GetComponentInChildren<UILabel>().text = string.Format("{0:D2}  {1}  {2}", i + 1, DataConvert.BytesToStr(unit.szName4), unit.nScore2);
		}
		rank_grid.Reposition();
		rank_panel.ResetPosition();
	}
}
