/*
 * Detail window for one holy city in the grail war. InitialData fills the name, force ratio and
 * coordinates, estimates march time from the player's position and shows whether the spot is
 * already saved. It then builds the reward row, lays out the troop slots and places each defending
 * army into its slot. AttackTarget opens SoldierDeployWin and registers AttackTargetRst as its
 * static StartBattleCallBack. OpenWindow and DismissPanel share CommonData's depth counter.
 */
using UnityEngine;
using System.Collections.Generic;

public class HolyCityWin : MonoBehaviour {

	public UILabel city_label;	
	public GameObject troops_obj;
	public GameObject soldier_item;
	public GameObject reward_obj;
	public GameObject reward_item;
	public UISlider force_slider;
	public UILabel force_label;
	public UILabel pos_label;
	public UILabel arrival_time_label;
	public GameObject collect_ok_btn;
	
	private GAMECMD.STC_GAMECMD_CUP_WAR_GET_CITY_T now_info;
	/// <summary>
	/// Slot i corresponds to row * MAX_COLUMN + col, the same index used when placing army units.
	/// </summary>
	public List<GameObject> soldier_list = new List<GameObject>();
	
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
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static GameObject OpenWindow()
	{//解决当资源异常的情况下，无法显示窗体问题
		GameObject win_obj = U3dCmn.GetObjFromPrefab("HolyGrailWar/HolyCityWin");
		if (win_obj != null)
		{
			win_obj.transform.localPosition = new Vector3(0.0f, 0.0f, CommonData.GetDepth());		
		}
		return win_obj;		
	}	
	
	private void DismissPanel()
	{		
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(this.gameObject);
	}

	public void InitialData(GAMECMD.STC_GAMECMD_CUP_WAR_GET_CITY_T info, GAMECMD.CombatArmyUnit[] army_array)
	{
		now_info = info;
		
		city_label.text = DataConvert.BytesToStr(info.szName3);
		
		float percent = ((float)(info.nArmyForce7)) / ((float)(info.nTotalForce8));
		force_label.text = U3dCmn.GetNumStr(info.nArmyForce7) + "/" + U3dCmn.GetNumStr(info.nTotalForce8);
		force_slider.sliderValue = percent;
		
		pos_label.text = info.nPosX4 + "," + info.nPosY5;
		
		float march_speed = U3dCmn.GetCmnDefNum((uint)(CMNCMD.CMNDEF.MarchArmySpeed));
		// This is the straight-line distance between the player's tile and the city's tile.
		float march_dis = Mathf.Sqrt((CommonData.player_online_info.PosX - info.nPosX4) * (CommonData.player_online_info.PosX - info.nPosX4) + 
			(CommonData.player_online_info.PosY - info.nPosY5) * (CommonData.player_online_info.PosY - info.nPosY5));
		float status_rate_num = KingdomStatusManager.Instance.GetStatusAddRate((uint)CMNCMD.STAT.MarshalSpeedup);
		float tech_rate_num = TechnologyManager.instance.GetTechAddRate((uint)CMNCMD.TECH_EFFECT_TYPE.MarchSpeed);
		// Time is speed times distance, divided by the product of both bonuses, rounded up. For
		// example, speed 10, distance 50 and bonuses 0.2 and 0.5 give 500 / 1.8 = 277.8, so 278
		// seconds.
		int march_time = Mathf.CeilToInt((march_speed * march_dis) / ((1 + status_rate_num) * (1 + tech_rate_num)));
		string time_str = U3dCmn.GetTimeStrFromSec(march_time);
		// Times of an hour or more are wrapped in NGUI colour tags so they show in red.
		if (march_time >= 3600 )
		{
			time_str = "[FF0000]" + time_str + "[-]";
		}					
		arrival_time_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(122), time_str);
		
		if (FavoriteManager.instance.CheckCollectPos(info.nPosX4, info.nPosY5))
		{
			collect_ok_btn.SetActive(true);
		}
		else 
		{
			collect_ok_btn.SetActive(false);
		}
        
		HolyCityInfo city_info = U3dCmn.GetHolyCityInfo(info.nLevel6);
		
		// RewardStr holds comma-separated type*count*icon triples; entries without exactly three
		// parts are skipped. The grail reward always takes slot 0, so parsed rewards start at slot
		// 1, and slot n sits at x = n * 50 + 100.
		string[] awards_array = city_info.RewardStr.Split(',');
		int item_cnt = 0;
		int icon_width = 50;
		GameObject new_item = NGUITools.AddChild(reward_obj, reward_item);
		new_item.transform.localPosition = new Vector3(item_cnt * icon_width + 100, 0.0f, 0.0f);
		new_item.name = string.Format("item{0:D2}", item_cnt);
        
		UISprite icon = new_item.GetComponentInChildren<UISprite>();
		icon.spriteName = U3dCmn.GetHolyGrailIcon();
        
		UILabel num = new_item.GetComponentInChildren<UILabel>();
		num.text = city_info.GrailNum.ToString();
		item_cnt++;
		
		for (int i = 0, max_count = awards_array.Length; i < max_count; i ++)
		{
			string[] single_array = awards_array[i].Split('*');
			if (single_array.Length != 3)
			{
				continue;				
			}
			
			uint dtype_id = uint.Parse(single_array[0]);
			uint req_count = uint.Parse(single_array[1]);
			uint head_id = uint.Parse(single_array[2]);
			
			new_item = NGUITools.AddChild(reward_obj, reward_item);
			new_item.transform.localPosition = new Vector3(item_cnt * icon_width + 100, 0.0f, 0.0f);
			new_item.name = string.Format("item{0:D2}", item_cnt);
			
			icon = new_item.GetComponentInChildren<UISprite>();
			icon.spriteName = U3dCmn.GetIconNameByTypeID(dtype_id, head_id);
			
			num = new_item.GetComponentInChildren<UILabel>();
			num.text = U3dCmn.GetNumStr(req_count);
			
			item_cnt++;
		}
		
		for (int i = 0; i < SoldierManager.MaxTroopNum; i++)
		{
			string soldier_name = string.Format("Pos{0}", i);
			new_item = NGUITools.AddChild(troops_obj, soldier_item);
			new_item.name = soldier_name;
			// The row index sets x in steps of 145 and the column sets y in steps of 51.5
			// downward, so slot 0 sits at (32.5, 2.5).
			int row = i / BattleLogicManager.MAX_COLUMN;
			int col = (i) % BattleLogicManager.MAX_COLUMN;
			new_item.transform.localPosition = new Vector3(row * 145 + 32.5f, -col * 51.5f + 2.5f, 0.0f);
			
			soldier_list.Add(new_item);
		}	
		
		for (int i = 0, max_count = army_array.Length; i < max_count; i ++)
		{
			GAMECMD.CombatArmyUnit army = army_array[i];		
			
			int pos_index = (int)(army.nRow1 * BattleLogicManager.MAX_COLUMN + army.nCol2);		
			GameObject soldier_obj = soldier_list[pos_index];
			
			// ArmyLevelNumStr is read in pairs per slot, and the second element of each pair is
			// that slot's count. For example, slot 2 reads element 5.
			string[] level_array = city_info.ArmyLevelNumStr.Split('*');
			int index = (int)(army.nRow1 * BattleLogicManager.MAX_COLUMN + army.nCol2);
			uint army_num = uint.Parse(level_array[index * 2 + 1]);
			soldier_obj.GetComponent<GuildInstanceArmyItem>().InitialData(army_num, army);			
		}
	}
	
	private void FavoritePos()
	{
		SoundManager.PlayClickSound();
		GameObject win_obj = CollectPosWin.OpenWindow();
		if (win_obj != null)
		{
			win_obj.GetComponent<CollectPosWin>().InitialData(now_info.nPosX4, now_info.nPosY5, DataConvert.BytesToStr(now_info.szName3));
		}
	}
	
	public void AttackTarget()
	{
		GameObject win_obj = SoldierDeployWin.OpenWindow();
		if (win_obj != null)
		{
			win_obj.GetComponent<SoldierDeployWin>().InitialHolyGrailWarData(now_info.nPosX4, now_info.nPosY5, 105u);
			SoldierDeployWin.StartBattleCallBack = AttackTargetRst;
		}
	}
	
	private void AttackTargetRst()
	{
		// The callback is static, so it is cleared before closing to keep it from pointing at this
		// destroyed window on later battles.
		SoldierDeployWin.StartBattleCallBack = null;
		DismissPanel();
	}
}
