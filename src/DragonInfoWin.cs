using UnityEngine;

/// <summary>
/// One dragon of the Dragon Tamer event (world boss city): its details from GetDragonInfoRst, its
/// top alliances from GetRankForDragonRst (InitialRankData), the attack and the alliance members'
/// record. MarchManager closes it when an attack on it fails.
/// </summary>
public class DragonInfoWin : MonoBehaviour
{
	public UILabel name_label;
	public UILabel level_label;
	public UILabel pos_label;
	public UILabel force_label;
	public UISlider force_slider;
	public UIGrid rank_grid;
	public GameObject rank_item;

	private GAMECMD.WorldBossCityDetail now_info;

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
		GameObject obj = U3dCmn.GetObjFromPrefab("DragonTamer/DragonInfoWin");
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

	public void InitialData(GAMECMD.WorldBossCityDetail info)
	{
		now_info = info;
		name_label.text = DataConvert.BytesToStr(info.szName2);
		level_label.text = "Lv." + info.nLevel5;
		pos_label.text = info.nPosX3 + "," + info.nPosY4;
		force_label.text = U3dCmn.GetNumStr(info.nArmyForce6) + "/" + U3dCmn.GetNumStr(info.nTotalArmyForce7);
		force_slider.sliderValue = info.nTotalArmyForce7 == 0 ? 0f : (float)info.nArmyForce6 / info.nTotalArmyForce7;
	}

	/// <summary>
	/// One row per alliance: rank, name and score.
	/// </summary>
	public void InitialRankData()
	{
		U3dCmn.DeleteChildObj(rank_grid.gameObject);
		for (int i = 0, imax = DragonTamerManager.Instance.DragonRankList.Count; i < imax; i++)
		{
			GAMECMD.WorldBossCityRankGuild unit = DragonTamerManager.Instance.DragonRankList[i];
			GameObject item = NGUITools.AddChild(rank_grid.gameObject, rank_item);
			item.name = string.Format("item{0:D2}", i);
			item.GetComponentInChildren<UILabel>().text = string.Format("{0:D2}  {1}  {2}", unit.nRank1, DataConvert.BytesToStr(unit.szName5), unit.nScore3);
		}
		rank_grid.Reposition();
	}

	/// <summary>
	/// Deploys troops against this dragon: SoldierDeployWin's combat type 130 starts the world boss march.
	/// </summary>
	void AttackDragon()
	{
		GameObject obj = SoldierDeployWin.OpenWindow();
		if (null != obj)
		{
			obj.GetComponent<SoldierDeployWin>().InitialDragonData(now_info.nPosX3, now_info.nPosY4, 130);
		}
	}

	void OpenAllianceRecord()
	{
		if (DragonAllianceRecordWin.OpenWindow() != null)
		{
			DragonTamerManager.Instance.GetRankForAllianceMember(now_info.nPosX3, now_info.nPosY4);
		}
	}
}
