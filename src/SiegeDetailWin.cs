/*
 * Shows one siege the player is running: resources gathered so far, the hourly rate, the time
 * left, and a grid of the troops deployed in it. The opener must set the static siege_data before
 * calling InitialData with the deployed army. RecallTroops shows a confirmation, and its accept
 * handler asks MarchManager to recall the army for siege_data.nCharID1.
 */
using UnityEngine;
using System.Collections.Generic;
using GAMEPROTO;
using GAMECMD;
using P31RestKit;
using CMNCMD;
using GAMEDEFINE;

public class SiegeDetailWin : MonoBehaviour 
{
	public GameObject	position_obj;
	public GameObject	soldier_item;
	public UILabel		speed_label;
	public UILabel		time_label;
	public UILabel		iron_label;
	public UILabel		oil_label;
	public UILabel		silicon_label;
	public UILabel		gold_label;

	/// <summary>
	/// Read by InitialData and SureRecallTroops, so it must be set before either one runs.
	/// </summary>
	public static SelfOccupy siege_data;
	public static float		 time_unit;

	public List<GameObject> soldier_list = new List<GameObject>();
	public ulong now_event_id = 0;

	// Use this for initialization
	void Awake()
	{
		if(U3dCmn.GetDeviceType() == DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if(U3dCmn.GetDeviceType() == DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public static GameObject OpenWindow()
	{
		GameObject win_obj = U3dCmn.GetObjFromPrefab("March/SiegeDetailWin");
		
		if(win_obj != null)
			win_obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
		
		return win_obj;
	}
	
	//销毁自身
	private void DismissPanel()
	{
		CommonData.SubDepth(this.transform.localPosition.z);
		GameObject.Destroy(this.gameObject);
	}

	public void InitialData(ArmyDeploy[] army_array)
	{
		// nLeftTime11 is used as an end time: subtracting the current time gives the seconds left.
		int                 ltime = (int)siege_data.nLeftTime11 - DataConvert.DateTimeToInt(System.DateTime.Now);
		float				actual_unit =(float)siege_data.nIronProduce7 / MarchManager.instance.siege_time_unit;
		// Elapsed seconds are the total time minus the time left, multiplied by the per-second
		// yield. With a total of 7200, 1800 left and a yield of 0.5, this gives 2700, and the
		// hourly figure below shows 1800.
		uint                total_num = (uint)Mathf.FloorToInt(((long)siege_data.nTotalTime12 - ltime) * actual_unit);

		// All four resource labels show the same total, which comes from the iron production
		// value.
		iron_label.text = U3dCmn.GetNumStr(total_num);
		oil_label.text = U3dCmn.GetNumStr(total_num);
		silicon_label.text = U3dCmn.GetNumStr(total_num);
		gold_label.text = U3dCmn.GetNumStr(total_num);

		speed_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(418), U3dCmn.GetNumStr((uint)(Mathf.FloorToInt(actual_unit * 3600))), U3dCmn.GetSmpTimeStrFromSec(ltime));

		// Rebuilds the slot grid on every call, so repeated calls do not stack items.
		U3dCmn.DeleteChildObj(position_obj);

		soldier_list.Clear();
		for(int i = 0; i < SoldierManager.MaxTroopNum; i++)
		{
			string name = string.Format("Pos{0}", i);
			GameObject new_item = NGUITools.AddChild(position_obj, soldier_item);
			new_item.name = name;

			// Slot i sits in column i / MAX_COLUMN and row i % MAX_COLUMN. Columns step left by
			// 145 from x 183, and rows step down by 55 from y 10. Icons stay hidden until a unit
			// fills the slot.
			int column = i / BattleLogicManager.MAX_COLUMN;
			int row	= i % BattleLogicManager.MAX_COLUMN;
			new_item.transform.localPosition = new Vector3(-column * 145 + 183,-row * 55 + 10,0);

			GameObject icon_obj = U3dCmn.GetChildObjByName(new_item, "SoldierIcon");

			icon_obj.SetActive(false);

			soldier_list.Add(new_item);
		}
		for(int i = 0, max = army_array.Length; i < max; i++)
		{
			ArmyDeploy soldier = army_array[i];
			
			// Turns the unit's row and column into the same slot numbering as the grid above, so
			// the index must be below MaxTroopNum.
			int index = (int) soldier.nRow1 * BattleLogicManager.MAX_COLUMN + (int) soldier.nCol2;
			GameObject soldier_obj = soldier_list[index];
			
			SoldierMBInfo soldier_info = U3dCmn.GetSoldierInfoFromMb((int)soldier.nExcelID3, (int)soldier.nLevel4);
			
			UISprite icon_sprite = U3dCmn.GetChildObjByName(soldier_obj, "SoldierIcon").GetComponent<UISprite> ();
			
			icon_sprite.gameObject.SetActive(true);
			
			UILabel                 label = U3dCmn.GetChildObjByName (soldier_obj, "SoldierName").GetComponent<UILabel> ();
			UILabel                 num_label = U3dCmn.GetChildObjByName(soldier_obj, "Num").GetComponent<UILabel> ();
			label.text = soldier_info.Name;
			num_label.text = soldier.nNum5.ToString();
			icon_sprite.spriteName = U3dCmn.GetIconFromSoldierID(soldier_info.ExcelID,soldier_info.Level);
		}
	}

	public void RecallTroops()
	{
		// The number read from common definition 31 is formatted into confirmation tip 386.
		int need_num = U3dCmn.GetCmnDefNum (31);

		string tip = string.Format(U3dCmn.GetWarnErrTipFromMB (386), need_num);

		PopConfirmWin.instance.ShowPopWin(tip, SureRecallTroops);
	}

	private void SureRecallTroops(GameObject obj)
	{
		MarchManager.instance.RecallSiegeArmy(siege_data.nCharID1);
	}
}
