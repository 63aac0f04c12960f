/*
 * Window for one boss city. InitialData shows its medals, army force bar, position, estimated
 * march time and favorite mark, and keeps the record for later actions. InitialRankData builds a
 * ranking page from DragonSummonManager's DragonRankList and pulls the player's own entry into a
 * separate my_rank row. The page buttons change now_page_num and request that page through
 * GetRankData. AttackDragon opens the soldier deploy window and closes this window through a
 * static callback.
 */
using UnityEngine;

public class DragonInfoSummonWin : MonoBehaviour {
	public const int item_num_max = 10;		//记录每页显示的条数

	public UIDraggablePanel rank_panel;
	public UIGrid rank_grid;
	public GameObject my_rank; 				//我的排名
	public GameObject rank_item; 			//list item
	public UISlider force_slider;
	public UILabel pos_label;
	public UILabel arrival_time_label;
	public GameObject collect_ok_btn;
	
	public GameObject turn_page_obj;
	public UILabel page_num;

	public UILabel medal_label;
	
	/// <summary>
	/// This is the 1-based current page, which Awake sets to 1.
	/// </summary>
	private int now_page_num;
	/// <summary>
	/// Set by InitialData. GetRankData, FavoritePos and AttackDragon read it, so InitialData must
	/// run before them.
	/// </summary>
	private GAMECMD.CallBossCityDetail now_info;
	
	// Use this for initialization
	void Awake () 
	{
		if(U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if(U3dCmn.GetDeviceType() ==CMNCMD.DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}

		// The page controls stay hidden until InitialRankData finds at least one ranking entry.
		turn_page_obj.SetActive(false);

		now_page_num = 1;
	}
	
	void Start () 
	{
	
	}
	
	void Update () 
	{

	}
	
	public static GameObject OpenWindow()
	{
		GameObject obj = U3dCmn.GetObjFromPrefab("DragonSummon/DragonInfoSummonWin");
		if(null != obj)
		{
			obj.transform.localPosition = new Vector3(0,0,CommonData.GetDepth());
		}
		return obj;
	}
	
	void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}

	public void InitialData(GAMECMD.CallBossCityDetail info)
	{
		now_info = info;
		medal_label.text = U3dCmn.GetNumStr(info.nLeftScore8);
		//显示进度条
		float percent = (float)info.nArmyForce6/(float)info.nTotalArmyForce7;
		force_slider.sliderValue = percent;
		//显示目的地
		pos_label.text = info.nPosX3+","+info.nPosY4;
		//显示行军时间
		float speed = U3dCmn.GetCmnDefNum((uint)(CMNCMD.CMNDEF.MarchArmySpeed));
		// Straight-line distance between the player's position and the target city.
		float len = Mathf.Sqrt((CommonData.player_online_info.PosX-info.nPosX3)*(CommonData.player_online_info.PosX-info.nPosX3)+(CommonData.player_online_info.PosY-info.nPosY4)*(CommonData.player_online_info.PosY-info.nPosY4));
		float speed_add = KingdomStatusManager.Instance.GetStatusAddRate((uint)CMNCMD.STAT.MarshalSpeedup);
		float tech_add = TechnologyManager.instance.GetTechAddRate((uint)CMNCMD.TECH_EFFECT_TYPE.MarchSpeed);
		// Distance times the base march speed value, divided by both bonus factors. For example,
		// speed 10, distance 30, and bonuses 0.2 and 0.25 give ceil(300/1.5) = 200 seconds.
		int time_value = Mathf.CeilToInt((speed * len)/((1.0f+speed_add) * (1.0f+tech_add)));
		
		string time_str = U3dCmn.GetTimeStrFromSec(time_value);
		//60分钟及以上才能到达的显示为红色
		if(time_value>=60*60)
			time_str = "[FF0000]"+time_str+"[-]";
		// Tip 122 is a format string whose {0} receives the time string, colour tags included.
		arrival_time_label.text = string.Format(U3dCmn.GetWarnErrTipFromMB(122),time_str);

		//标记收藏的按钮
		if(FavoriteManager.instance.CheckCollectPos(info.nPosX3,info.nPosY4))
		{
			collect_ok_btn.SetActive(true);
		}
		else
		{
			collect_ok_btn.SetActive(false);
		}
	}

	public void InitialRankData()
	{
		U3dCmn.DeleteChildObj(rank_grid.gameObject);

		// Only the first entry whose nCharID2 matches the player's AccountID goes to my_rank. Any
		// later match is added to the grid as a normal row.
		bool find_self = false;
		int total_num = DragonSummonManager.Instance.DragonRankList.Count;
		if(total_num>0)
		{
			turn_page_obj.SetActive(true);
		}
		else
		{
			turn_page_obj.SetActive(false);
		}
		for(int i=0;i<total_num;++i)
		{
			GAMECMD.CallBossCityRankPlayer rank_obj = DragonSummonManager.Instance.DragonRankList[i];
			//如果已经找到自己的数据,或这个数据不是自己的将这些添加
			if(find_self || rank_obj.nCharID2 != CommonData.player_online_info.AccountID)
			{
				GameObject add_obj = NGUITools.AddChild(rank_grid.gameObject, rank_item);
				add_obj.name = string.Format("item{0:D2}", i);
				DragonRecordRankItem script_obj = add_obj.GetComponent<DragonRecordRankItem>();
				script_obj.InitialData(rank_obj);
			}
			else
			{
				//先显示第玩家自己的排名
				find_self = true;
				my_rank.GetComponent<DragonRecordRankItem>().InitialData(rank_obj);
			}
		}
		rank_grid.Reposition();
		rank_panel.ResetPosition();
		//玩家没有上榜需要单独处理
		if(!find_self)
		{
			// When the player is not in the list, my_rank gets a new record with only the player's
			// name and alliance name filled in.
			GAMECMD.CallBossCityRankPlayer no_rank_info = new GAMECMD.CallBossCityRankPlayer();
			no_rank_info.szName5 = DataConvert.StrToBytes(CommonData.player_online_info.CharName);
			no_rank_info.szGuildName7 = DataConvert.StrToBytes(CommonData.player_online_info.AllianceName);
			my_rank.GetComponent<DragonRecordRankItem>().InitialData(no_rank_info);
		}

		// The page count comes from dragon_record_total_num, not from the list size.
		page_num.text = now_page_num +"/"+GetPageNum((int)DragonSummonManager.Instance.dragon_record_total_num);
	}

	private void GetRankData()
	{
		// Requests page now_page_num-1 with item_num_max entries for the city at now_info's
		// position. This method does not redraw the rows itself.
		DragonSummonManager.Instance.GetRankForDragon(now_info.nPosX3,now_info.nPosY4,(uint)(now_page_num-1),(uint)item_num_max);
	}

	void FavoritePos()
	{
		SoundManager.PlayClickSound();

		GameObject obj = CollectPosWin.OpenWindow();
		if(null != obj)
		{
			obj.GetComponent<CollectPosWin>().InitialData(now_info.nPosX3,now_info.nPosY4,DataConvert.BytesToStr(now_info.szName2));
		}
	}	
	
	public void AttackDragon()
	{
		GameObject obj = SoldierDeployWin.OpenWindow();
		if(null != obj)
		{
			obj.GetComponent<SoldierDeployWin>().InitialDragonData(now_info.nPosX3,now_info.nPosY4,(uint)CMNCMD.ACTION_TYPE.BossCity);
			// The static callback lets SoldierDeployWin close this window once the battle starts.
			SoldierDeployWin.StartBattleCallBack = AttackTargetRst;
		}
	}

	void AttackTargetRst()
	{
		// Cleared before dismissing so the static field no longer points at this window's method.
		SoldierDeployWin.StartBattleCallBack = null;
		DismissPanel();
	}

	void NextPage()
	{
		// NextPage and PrevPage keep now_page_num within 1 to the page count, and request data
		// only when the page changes.
		if(now_page_num<GetPageNum((int)DragonSummonManager.Instance.dragon_record_total_num))
		{
			now_page_num++;
			GetRankData();
		}
	}

	void PrevPage()
	{
		if(now_page_num>1)
		{
			now_page_num--;
			GetRankData();
		}
	}
	
	int GetPageNum(int num)
	{
		int page_num_cal = 1;
		if(num > 0)
		{
			// Ceiling division: 25 records at 10 per page give (25-1)/10+1 = 3 pages. A count of 0
			// or less still yields one page.
			page_num_cal = (num-1)/item_num_max+1;
		}
		return page_num_cal;
	}
}
