/*
 * Hosts the buried-treasure battle window with fixed pools of level slots and member rows, created
 * once in Awake and reused. Start asks BTManager for team and level data. InitialLevelData,
 * InitialRewardData and InitialTeamData then fill the pools from BTManager's loot_list,
 * level_status and member_list. StartBattle and BattleEnd pass battle state on to every member
 * row. OpenWindow takes a depth from CommonData, and DismissPanel gives it back before destroying
 * the window.
 */
using UnityEngine;
using System;
using ProtoBuf;

public class BTBattleWin : MonoBehaviour {
	public const string WindowDir = "BT/BTBattleWin";
	/// <summary>
	/// level_array and member_array are sized from these when the window is built, and every loop
	/// below runs up to these limits.
	/// </summary>
	public static int item_num_max = 5;
	public static int level_num_max = 5;


	public GameObject level_obj;
	public UIGrid level_grid;
	public UIDraggablePanel level_panel;
	public GameObject level_item;

	public GameObject battle_member_obj;
	public UIGrid battle_member_grid;
	public UIDraggablePanel battle_member_panel;
	public GameObject battle_member_item;

	private GameObject[] level_array = new GameObject[level_num_max];
	private GameObject[] member_array = new GameObject[item_num_max];

	/// <summary>
	/// Scaling and pool creation happen here; both panels stay hidden until one of the fill methods
	/// switches them on.
	/// </summary>
	void Awake()
	{
		if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}
		InitialUI();

		level_obj.SetActive(false);
		battle_member_obj.SetActive(false);
	}
	
	void Start () {
		
		// These requests fill nothing here; the pools stay hidden until InitialTeamData or
		// InitialLevelData runs.
		BTManager.instance.ReqTeamInfo(false, BTManager.instance.bt_status.nInstanceID2, false);
		BTManager.instance.ReqLevelData();
	}
	
	// Update is called once per frame
	void Update () {


	}

	public static GameObject OpenWindow()
	{
		GameObject window = U3dCmn.GetObjFromPrefab("BT/BTBattleWin");
		if (window != null)
		{
			window.transform.localPosition = new Vector3(0,0,CommonData.GetDepth());
		}
		return window;
	}
	
	void DismissPanel ()
	{
		// Gives back the depth taken in OpenWindow using the window's z position, so the window
		// must still be at that z when it is dismissed.
		CommonData.SubDepth(transform.localPosition.z);
		Destroy (this.gameObject);
	}

	public void InitialUI()
	{
		// Old children are deleted first so repeated calls do not stack extra slots; each slot is
		// created inactive and named item00, item01 and so on.
		U3dCmn.DeleteChildObj(level_grid.gameObject);
		for (int i = 0; i < level_num_max; i ++)
		{
			GameObject new_obj = NGUITools.AddChild(level_grid.gameObject, level_item);
			new_obj.name = string.Format("item{0:D2}",i);
			new_obj.SetActive(false);
			level_array[i] = new_obj;
		}
		level_grid.Reposition();
		
		U3dCmn.DeleteChildObj(battle_member_grid.gameObject);
		for (int n = 0; n < item_num_max; n ++)
		{
			GameObject new_obj = NGUITools.AddChild(battle_member_grid.gameObject, battle_member_item);
			new_obj.name = string.Format("item{0:D2}",n);
			new_obj.SetActive(false);
			member_array[n] = new_obj;
		}
		battle_member_grid.Reposition();	
	}

	public void InitialLevelData()
	{
		level_obj.SetActive(true);

		// k carries over between the two loops: the first loot_list.Count slots show rewards
		// already earned, and the rest show upcoming levels by zero-based index. With two loot
		// entries, slots 0 and 1 show rewards and slots 2 to 4 show levels 2 to 4.
		int k = 0;
		for (; k < BTManager.instance.loot_list.Count; k ++)
		{
			GAMECMD.BuriedTreasureLoot data = BTManager.instance.loot_list[k];
			level_array[k].SetActive(true);
			level_array[k].GetComponent<BTLevelItem>().InitialRewardData(data);
		}
		for (; k < level_num_max; k++)
		{
			level_array[k].SetActive(true);
			level_array[k].GetComponent<BTLevelItem>().InitialLevelData((UInt32)k);
		}
		
		// nLevel4 is one-based, so level L overwrites slot L-1 with the ready or in-battle view;
		// for example, level 3 ready replaces slot 2.
		if (BTManager.instance.level_status.nInstanceStatus3 == (int)GAMECMD.EM_LEVEL_STATUS.EMLEVEL_STATUS_READY)
		{
			int level = (int)BTManager.instance.level_status.nLevel4;
			level_array[level-1].SetActive(true);
			level_array[level-1].GetComponent<BTLevelItem>().InitialReadyData((uint)level,
			                                                                  BTManager.instance.level_status.nLeftArmyForce5);
		}
		else if (BTManager.instance.level_status.nInstanceStatus3 == (int)GAMECMD.EM_LEVEL_STATUS.EMLEVEL_STATUS_CHALLENGED)
		{
			int level = (int)BTManager.instance.level_status.nLevel4;
			level_array[level-1].SetActive(true);
			level_array[level-1].GetComponent<BTLevelItem>().InitialBattleLevel(BTManager.instance.level_status.nMarchBackLeftTime2,
			                                                                     (uint)level);
		}
	}
	
	/// <summary>
	/// Refreshes only the reward slots; the other slots keep what they showed before.
	/// </summary>
	public void InitialRewardData()
	{

		level_obj.SetActive(true);
		
		for (int k = 0; k < BTManager.instance.loot_list.Count; k ++)
		{
			GAMECMD.BuriedTreasureLoot data = BTManager.instance.loot_list[k];
			level_array[k].SetActive(true);
			level_array[k].GetComponent<BTLevelItem>().InitialRewardData(data);
		}
		
	}

	public void InitialTeamData()
	{
		battle_member_obj.SetActive(true);
		int i = 0;
		// limit is the smaller of the pool size and the member count, so members past the fifth
		// are not shown.
		int limit = item_num_max > BTManager.instance.member_list.Count ? BTManager.instance.member_list.Count : item_num_max;
		
		for (; i < limit; i++)
		{
			GAMECMD.BuriedTreasureTeam data = BTManager.instance.member_list[i];
			member_array[i].SetActive(true);
			member_array[i].GetComponent<BTBattleMemberItem>().InitialData(data);
		}
		for (; i < item_num_max; i++)
		{
			// Unused rows get an empty record so they no longer hold a previous member's data when
			// StartBattle or BattleEnd visits them.
			member_array[i].GetComponent<BTBattleMemberItem>().now_data = new GAMECMD.BuriedTreasureTeam();
			member_array[i].SetActive(false);
		}

		battle_member_grid.Reposition();	
		battle_member_panel.ResetPosition();
	}

	public void BattleEnd()
	{
		// Visits the whole pool, hidden rows included; each row resets to rest status and redraws
		// itself through InitialData.
		for (int i = 0; i < member_array.Length; i++)
		{
			member_array[i].GetComponent<BTBattleMemberItem>().EndBattleStatus();
		}
	}

	public void StartBattle(UInt64 account_id)
	{
		for (int i = 0; i < member_array.Length; i++)
		{
			member_array[i].GetComponent<BTBattleMemberItem>().StartBattleStatus(account_id);
		}
	}
	
	public void OpenLootWin()
	{
		GameObject window = BTLootInfoWin.OpenWindow();
        if (window != null)
            window.GetComponent<BTLootInfoWin>().InitialData(BTManager.instance.now_stage);
	}

	/// <summary>
	/// Quitting needs confirmation; SureQuitBT runs only as the popup's callback.
	/// </summary>
	public void QuitBT()
	{
		string warn_tip = U3dCmn.GetWarnErrTipFromMB(314);
		PopConfirmWin.instance.ShowPopWin(warn_tip, SureQuitBT);
	}

	void SureQuitBT(GameObject obj)
	{
		BTManager.instance.QuitBT(BTQuitType.BT_QUIT_SELF);		
	}
	
}
