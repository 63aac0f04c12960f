/*
 * Shows one team member's deployed army in a popup window and offers either a quit or a kick
 * button. OpenWindow creates the prefab at the next depth from CommonData, and the caller then
 * calls InitialData, which rebuilds the slot grid and fills the occupied slots. The player id
 * saved by InitialData is what FireMember later sends to BTManager. DismissPanel hands the
 * window's z depth back to CommonData.SubDepth and destroys the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class BTArmyInfoWin : MonoBehaviour
{
	public const string WindowDir = "BT/BTArmyInfoWin";
	public GameObject position_obj;
	public GameObject soldier_item;
	public UILabel name_label;//总兵力
	public GameObject quit_btn;
	public GameObject fire_btn;
	
	/// <summary>
	/// Player whose army is shown. InitialData sets it and FireMember reads it, so InitialData must
	/// run before the kick button is used.
	/// </summary>
	private ulong now_account_id;

	public List<GameObject> soldier_list = new List<GameObject>();
	// Use this for initialization
	private void Awake()
	{
		// Scales the window by device class; any other device keeps the prefab scale.
		if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}
	}
	private void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public static GameObject OpenWindow()
	{
		GameObject win_obj = U3dCmn.GetObjFromPrefab("BT/BTArmyInfoWin");
		if(win_obj != null)
		{
			win_obj.transform.localPosition = new Vector3(0f,0f,CommonData.GetDepth());
		}
		return win_obj;
	}

	private void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}

	public void InitialData(string name,ulong player_id,uint force,GAMECMD.ArmyDeploy[] army_array)
	{
		now_account_id = player_id;
		name_label.text = name + "(" + U3dCmn.GetNumStr(force) + ")";
		// Removes the previous slots so that a repeated call does not stack a second grid.
		U3dCmn.DeleteChildObj(position_obj);
		soldier_list.Clear();
		for( int i = 0; i < SoldierManager.MaxTroopNum; i++)
		{
			string obj_name = string.Format("Pos{0}",i);
			GameObject soldier_obj = NGUITools.AddChild(position_obj,soldier_item);
			soldier_obj.name = obj_name;
			// Slot i sits at row i/MAX_COLUMN and column i%MAX_COLUMN. Rows step 145 left from
			// x=183 and columns step 55 down from y=10, so i = MAX_COLUMN+1 lands at (38,-45).
			int row_num = i/BattleLogicManager.MAX_COLUMN;
			int col_num = i%BattleLogicManager.MAX_COLUMN;
			soldier_obj.transform.localPosition = new Vector3(-row_num*145+183,-col_num*55+10,0);
			GameObject soldier_icon = U3dCmn.GetChildObjByName(soldier_obj,"SoldierIcon");
			soldier_icon.SetActive(false);
			soldier_list.Add(soldier_obj);
		}

		for(int i = 0, count = army_array.Length; i < count; i++)
		{
			GAMECMD.ArmyDeploy army_deploy = army_array[i];
			// Uses the same index scheme as the slot grid. A row or column outside MaxTroopNum
			// slots makes the list indexer throw.
			int pos_code = (int)(army_deploy.nRow1 * BattleLogicManager.MAX_COLUMN + army_deploy.nCol2);  
			GameObject soldier_obj = soldier_list[pos_code];
			SoldierMBInfo soldier_info = U3dCmn.GetSoldierInfoFromMb((int)army_deploy.nExcelID3,(int)army_deploy.nLevel4);
			UISprite soldier_icon = U3dCmn.GetChildObjByName(soldier_obj,"SoldierIcon").GetComponent<UISprite>();
			soldier_icon.gameObject.SetActive(true);
			UILabel soldier_name_label = U3dCmn.GetChildObjByName(soldier_obj,"SoldierName").GetComponent<UILabel>();
			UILabel num_label = U3dCmn.GetChildObjByName(soldier_obj,"Num").GetComponent<UILabel>();
			soldier_name_label.text = soldier_info.Name;
			num_label.text = army_deploy.nNum5.ToString();
			soldier_icon.spriteName = U3dCmn.GetIconFromSoldierID(soldier_info.ExcelID, soldier_info.Level);
		}

		// The kick button appears only when the viewer created the team, the army is someone
		// else's, and nInstanceStatus9 is 0. Viewing one's own army always shows only quit.
		if(BTManager.instance.bt_status.nCreatorID10 == CommonData.player_online_info.AccountID)//如果队长是自己,显示剔除按钮
		{
			if(player_id == CommonData.player_online_info.AccountID)//自己
			{
				quit_btn.SetActive(true);
				fire_btn.SetActive(false);
			}
			else
			{
				quit_btn.SetActive(false);
				MonoBehaviour.print("BTManager.instance.bt_status.nInstanceStatus" + BTManager.instance.bt_status.nInstanceStatus9);
				if(BTManager.instance.bt_status.nInstanceStatus9 == 0)
				{
					fire_btn.SetActive(true);
				}
				else
				{
					fire_btn.SetActive(false);
				}
			}
		}
		else
		{
			if(player_id == CommonData.player_online_info.AccountID)//自己
			{
				quit_btn.SetActive(true);
				fire_btn.SetActive(false);
			}
			else
			{
				quit_btn.SetActive(false);
				fire_btn.SetActive(false);
			}
		}
	}

	public void QuitBT()
	{
		string com_desc = U3dCmn.GetWarnErrTipFromMB(314);
		
		// SureQuitBT runs only if the player confirms the popup.
		PopConfirmWin.instance.ShowPopWin(com_desc,SureQuitBT);
	}

	private void SureQuitBT(GameObject obj)
	{
		BTManager.instance.QuitBT(BTQuitType.BT_QUIT_SELF);
	}

	public void FireMember()//踢人
	{
		BTManager.instance.FireMember(now_account_id);
	}
}
