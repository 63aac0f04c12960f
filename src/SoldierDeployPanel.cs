/*
 * Fills the deploy panel of a SoldierDeployWin. It builds a grid of numbered slot items and,
 * depending on the combat type, sets the target, march time and march count labels. Clicking a
 * slot opens SelectSoldierWin with the initializer chosen by deploy_win.now_combat_type and sends
 * the result to deploy_win.FinishSelectSoldier. Unselecting a slot re-initializes the whole deploy
 * window.
 */
using UnityEngine;
using GAMEPROTO;
using GAMECMD;
using P31RestKit;
using CMNCMD;
using GAMEDEFINE;

public class SoldierDeployPanel : MonoBehaviour 
{
	public SoldierDeployWin	deploy_win;

	public UILabel 		march_label;
	public UILabel		com_label;
	public GameObject	transport_obj;
	public UILabel		transport_label;
	public UILabel 		march_time_label;
	public GameObject	target_obj;
	public UILabel		target_label;
	public GameObject	position_obj;
	public GameObject	soldier_item;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void InitialData(uint combat_type)
	{
		U3dCmn.DeleteChildObj(position_obj);

		
		// Each slot gets its index i. Columns are i / MAX_COLUMN, stepping left by 110 from x 115,
		// and rows step down by 55.
		for(int i = 0; i < SoldierManager.MaxTroopNum; i++)
		{
			string name = string.Format("Pos{0}", i);
			GameObject new_item = NGUITools.AddChild(position_obj, soldier_item);
			new_item.name = name;
			
			int column = i / BattleLogicManager.MAX_COLUMN;
			int row	= i % BattleLogicManager.MAX_COLUMN;
			new_item.transform.localPosition = new Vector3(-column * 110 + 115,-row * 55,0);
			
			new_item.GetComponent<SoldierPositionItem>().InitialData(i);
		}

		// These combat types show the target coordinates, the transport label and the march time.
		if(combat_type == 1 || 
		   combat_type == 2 || 
		   combat_type == 6 ||
		   combat_type == 108)
		{
			target_obj.SetActive(true);
			target_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(120), "[" + deploy_win.now_posx + "," + deploy_win.now_posy + "]");
			
			transport_obj.SetActive(true);
			transport_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(121), string.Empty);
			
			float now_speed = U3dCmn.GetCmnDefNum((uint)(CMNCMD.CMNDEF.MarchArmySpeed));
			float distance = Mathf.Sqrt ((CommonData.player_online_info.PosX - deploy_win.now_posx) * 
			                             (CommonData.player_online_info.PosX - deploy_win.now_posx) + 
			                             (CommonData.player_online_info.PosY - deploy_win.now_posy) * 
			                             (CommonData.player_online_info.PosY - deploy_win.now_posy));
			
			float march_status_addrate = KingdomStatusManager.Instance.GetStatusAddRate((uint)CMNCMD.STAT.MarshalSpeedup);
			float march_tech_addrate = TechnologyManager.instance.GetTechAddRate ((uint)CMNCMD.TECH_EFFECT_TYPE.MarchSpeed);
			
			// The base speed times the distance is divided by both speed-up rates. For example,
			// speed 10, distance 50, status rate 0.25 and tech rate 0.2 give 500 / 1.5 = 333.3,
			// rounded up to 334 seconds.
			int march_time = Mathf.CeilToInt (now_speed * distance / ((1 + march_status_addrate) * (1 + march_tech_addrate)));
			string march_time_string = U3dCmn.GetTimeStrFromSec (march_time);
			// Times of an hour or more are wrapped in NGUI red colour tags.
			if(march_time >= 60 * 60)
				march_time_string = "[FF0000]" + march_time_string + "[-]";
			march_time_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(122), march_time_string);
			
			// Active marches, collections and sent assists together are shown against the VIP
			// level's MarchNum.
			int now_march_num = MarchManager.instance.MarchMap.Count + MarchManager.instance.CollectMap.Count + MarchManager.instance.SentAssistMap.Count;
			march_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(98), now_march_num, U3dCmn.GetVipInfo((int)CommonData.player_online_info.Vip).MarchNum);
		}
		else if(combat_type == 106 ||
		        combat_type == 105)
		{
			// For these types the target and transport objects are hidden, and the march time is
			// written to transport_label instead of march_time_label.
			target_obj.SetActive(false);
			transport_obj.SetActive(false);
			target_label.text = string.Empty;
			transport_label.text = string.Empty;
			march_time_label.text = string.Empty;

			float now_speed = U3dCmn.GetCmnDefNum((uint)(CMNCMD.CMNDEF.MarchArmySpeed));
			float distance = Mathf.Sqrt ((CommonData.player_online_info.PosX - deploy_win.now_posx) * 
			                             (CommonData.player_online_info.PosX - deploy_win.now_posx) + 
			                             (CommonData.player_online_info.PosY - deploy_win.now_posy) * 
			                             (CommonData.player_online_info.PosY - deploy_win.now_posy));
			
			float march_status_addrate = KingdomStatusManager.Instance.GetStatusAddRate((uint)CMNCMD.STAT.MarshalSpeedup);
			float march_tech_addrate = TechnologyManager.instance.GetTechAddRate ((uint)CMNCMD.TECH_EFFECT_TYPE.MarchSpeed);

			int march_time = Mathf.CeilToInt (now_speed * distance / ((1 + march_status_addrate) * (1 + march_tech_addrate)));
			string march_time_string = U3dCmn.GetTimeStrFromSec (march_time);
			if(march_time >= 60 * 60)
				march_time_string = "[FF0000]" + march_time_string + "[-]";
			transport_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(122), march_time_string);

			int now_march_num = MarchManager.instance.MarchMap.Count + MarchManager.instance.CollectMap.Count + MarchManager.instance.SentAssistMap.Count;
			march_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(98), now_march_num, U3dCmn.GetVipInfo((int)CommonData.player_online_info.Vip).MarchNum);
		}
		else
		{
			// Any other combat type clears every label, including the march count.
			target_obj.SetActive(false);
			transport_obj.SetActive(false);
			target_label.text = string.Empty;
			transport_label.text = string.Empty;
			march_time_label.text = string.Empty;
			march_label.text = string.Empty;
		}
	}

	/**
	 * 打开选择部队界面
	 **/
	public void OpenSelectSoldierWin(int position)
	{
		// Type 103 uses the BT initializer, type 300 uses the alliance crystal initializer, and
		// every other type uses the plain one. Each gets the shared select_soldier_map so troops
		// in other slots are subtracted. The callback is assigned after initialization.
		GameObject win_obj = SelectSoldierWin.OpenWindow();
		if(deploy_win.now_combat_type == 103)
		{
			win_obj.GetComponent<SelectSoldierWin>().InitialBTData(position, SoldierDeployWin.select_soldier_map);
		}
		else if(deploy_win.now_combat_type == 300)
		{
			win_obj.GetComponent<SelectSoldierWin>().InitialAllianceCrystalData(position, SoldierDeployWin.select_soldier_map);
		}
		else
		{
			win_obj.GetComponent<SelectSoldierWin>().InitialData(position, SoldierDeployWin.select_soldier_map);
		}
		SelectSoldierWin.FinishSelectCallBack = deploy_win.FinishSelectSoldier;
	}

	/**
	 * 取消选择
	 **/
	public void UnSelectSoldier(int position)
	{
		// The position is not used: the whole deploy window is rebuilt.
		deploy_win.InitialData();
	}
}
