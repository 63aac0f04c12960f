/*
 * Shows the details of one crystal mine tile on the world map and lets the player detect, attack
 * or bookmark it. OpenWindow creates the window from its prefab at a depth taken from CommonData.
 * The caller must then pass the tile to InitialData, which fills the labels, works out the march
 * time and sets which buttons can be pressed. The button handlers read the stored entry. Attacking
 * and bookmarking close the window through DismissPanel.
 */
using System;
using UnityEngine;

public class WorldCrystalMineInfoWin : MonoBehaviour
{
	public UILabel production_label;

	public UILabel title_label;

	public UILabel position_label;

	public UILabel capacity_label;

	public UILabel desc_label;

	public UILabel arrival_time_label;

	public UIImageButton detect_btn;

	public UIImageButton attack_btn;

	public GameObject collect_ok_btn;

	/// <summary>
	/// Set by InitialData, and every handler reads coordinates or level from it, so InitialData
	/// must run before any button is used.
	/// </summary>
	private TiledOtherEntry now_entry;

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
		GameObject win_obj = U3dCmn.GetObjFromPrefab("WorldMap/WorldCrystalMineInfoWin");
		if (win_obj != null)
		{
			win_obj.transform.localPosition = new Vector3(0f, 0f, CommonData.GetDepth());
		}
		return win_obj;
	}

	private void DismissPanel()
	{
		// Gives back the depth that OpenWindow reserved with CommonData.GetDepth, so the depth is
		// released when the window goes away.
		CommonData.SubDepth(base.transform.localPosition.z);
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void InitialData(TiledOtherEntry crystal_card)
	{
		now_entry = crystal_card;
		// Only type 4 gets a title; for any other type the prefab's title text stays as it is.
		if (crystal_card.nType == 4u)
		{
			title_label.text = U3dCmn.GetWarnErrTipFromMB(364) + "(Lv " + now_entry.nExtData1 + ")";
		}
		position_label.text = now_entry.nPosX + "," + now_entry.nPosY;
		CrystalMineInfo crystalMineInfo = U3dCmn.GetCrystalMineInfo(now_entry.nExtData1);
		string production_str = U3dCmn.GetNumStr(crystalMineInfo.Production);
		production_label.text = U3dCmn.GetWarnErrTipFromMB(372) + " " + string.Format(U3dCmn.GetWarnErrTipFromMB(367), production_str);
		capacity_label.text = U3dCmn.GetNumStr(crystalMineInfo.Capcity);
		float march_speed = U3dCmn.GetCmnDefNum(3u);
		// Straight-line distance in tiles from the player's city, e.g. player at (0,0) and mine at
		// (3,4) gives 5.
		float distance = Mathf.Sqrt((CommonData.player_online_info.PosX - crystal_card.nPosX) * (CommonData.player_online_info.PosX - crystal_card.nPosX) + (CommonData.player_online_info.PosY - crystal_card.nPosY) * (CommonData.player_online_info.PosY - crystal_card.nPosY));
		float statusAddRate = KingdomStatusManager.Instance.GetStatusAddRate(9u);
		float techAddRate = TechnologyManager.instance.GetTechAddRate(7u);
		// Example: speed 60 and distance 5 with rates 0.2 and 0.25 gives 300 / (1.2 × 1.25) = 200
		// seconds; the ceiling rounds any fraction up.
		int march_time = Mathf.CeilToInt(march_speed * distance / ((1f + statusAddRate) * (1f + techAddRate)));
		string march_time_str = U3dCmn.GetTimeStrFromSec(march_time);
		if (march_time >= 3600)
		{
			// NGUI colour tags show marches of an hour or more in red, and "[-]" ends the colour.
			march_time_str = "[FF0000]" + march_time_str + "[-]";
		}
		arrival_time_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(122), march_time_str);
		// When nExtData2 is 1, detect and attack are both blocked: the disabled collider stops
		// clicks and the sprite greys the button.
		if (now_entry.nExtData2 == 1)
		{
			detect_btn.GetComponent<Collider>().enabled = false;
			detect_btn.target.spriteName = "button_disable";
			attack_btn.GetComponent<Collider>().enabled = false;
			attack_btn.target.spriteName = "button_disable";
			desc_label.text = U3dCmn.GetWarnErrTipFromMB(376);
		}
		else
		{
			detect_btn.GetComponent<Collider>().enabled = true;
			detect_btn.target.spriteName = "button1";
			attack_btn.GetComponent<Collider>().enabled = true;
			attack_btn.target.spriteName = "button1";
			desc_label.text = U3dCmn.GetWarnErrTipFromMB(365);
		}
		if (FavoriteManager.instance.CheckCollectPos(now_entry.nPosX, now_entry.nPosY))
		{
			collect_ok_btn.SetActive(true);
		}
		else
		{
			collect_ok_btn.SetActive(false);
		}
	}

	private void AttackMine()
	{
		SoundManager.PlayClickSound();
		// Unity destroys the object at the end of the frame, so now_entry can still be read below.
		DismissPanel();
		GameObject deploy_win = SoldierDeployWin.OpenWindow();
		if (deploy_win != null)
		{
			deploy_win.GetComponent<SoldierDeployWin>().InitialMarchData(now_entry.nPosX, now_entry.nPosY, 106u);
			SoldierDeployWin.StartBattleCallBack = StartBattleRst;
		}
	}

	public void StartBattleRst()
	{
		// Clears the static callback so the deploy window no longer calls back into this window.
		SoldierDeployWin.StartBattleCallBack = null;
	}

	private void FavoritePos()
	{
		SoundManager.PlayClickSound();
		GameObject collect_win = CollectPosWin.OpenWindow();
		if (collect_win != null)
		{
			collect_win.GetComponent<CollectPosWin>().InitialData(now_entry.nPosX, now_entry.nPosY, title_label.text);
		}
		DismissPanel();
	}

	private void DetectRes()
	{
		uint detectGold = U3dCmn.GetCrystalMineInfo(now_entry.nExtData1).DetectGold;
		// If the player lacks the gold for detection, a warning is shown and nothing is sent.
		if (detectGold > CommonData.player_online_info.Gold)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(33));
			return;
		}
		string tip = string.Format(U3dCmn.GetWarnErrTipFromMB(149), detectGold);
		// The detect request goes out only after the player confirms, through SureDetectRes.
		PopConfirmWin.instance.ShowPopWin(tip, SureDetectRes);
	}

	private void SureDetectRes(GameObject obj)
	{
		MarchManager.instance.DetectCrystalMine(now_entry.nPosX, now_entry.nPosY);
	}
}
