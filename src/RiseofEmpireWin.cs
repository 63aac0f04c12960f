/*
 * Three-tab window for the Rise of Empire activity. OpenWindow calls GetStatus(true), and the
 * status reply calls InitialData, which redraws whichever tab is checked. ChangePanel redraws the
 * detail and achievement tabs straight from cached manager data. For the rank tab it only requests
 * a rank page; that reply calls InitialData again, which then fills the rank list. A Countdown
 * coroutine rewrites left_time every second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GAMECMD;
public class RiseofEmpireWin : MonoBehaviour{
	public UICheckbox detail_tab;
	public UICheckbox achieve_tab;
	public UICheckbox rank_tab;
	
	
	
	// desc
	public UIDraggablePanel chanel_panel;
	public UIGrid chanel_grid;
	public GameObject chanel_item;
	public UILabel left_time;
	public UILabel point_label;
	public UILabel rule_desc;
	
	
	public GameObject status_obj;
	public UILabel event_end_desc;
	// Achieve
	public UIGrid achieve_reward_grid;
	public GameObject achieve_reward_item;
	
	public UISlider point_progress;
	public GameObject arrow_obj;
	public GameObject arrow_item;
	public UILabel achieve_event_end_desc;
	// Rank
	public GameObject rank_obj;
	public UIDraggablePanel rank_panel;
	public UIGrid rank_grid;
	public GameObject rank_item;
	public GameObject my_rank;
	
	public UIDraggablePanel reward_panel;
	public GameObject reward_line;
	public GameObject reward_item;
	public UILabel rank_reward_title;
	
	
	public GameObject turn_page_obj;
	public UILabel page_num;
	private int now_page_num;

	
	/// <summary>
	/// Fallback page size, used when shared setting 61 is not positive.
	/// </summary>
	public const int item_num_max = 10;
	// Use this for initialization
	void Awake()
	{
		if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE) {
			transform.localScale = CommonData.iphonescale;
		} else if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPAD) {
			transform.localScale = CommonData.ipadscale;
		}
		
	}
	
	void Start()
	{
		// Kept hidden until InitialData decides from the remaining time whether to show it.
		status_obj.SetActive(false);
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	/// <summary>
	/// The depth taken here must be returned by DismissPanel. GetStatus(true) makes the status
	/// reply call InitialData on this window.
	/// </summary>
	public static GameObject OpenWindow()
	{
		GameObject obj = U3dCmn.GetObjFromPrefab("RiseofEmpire/RiseofEmpireWin");
		if(obj != null)
		{
			obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
			RiseofEmpireManager.Instance.GetStatus(true);
		}
		return obj;
	}
	
	void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Object.Destroy(this.gameObject);
	}
	
	/// <summary>
	/// The rank tab needs fresh server data, so this only sends a request; the rank list is drawn
	/// when the reply calls InitialData.
	/// </summary>
	public void ChangePanel()
	{
		if(detail_tab.isChecked == true || achieve_tab.isChecked == true)
		{
			InitialData();
		}
		else
		{
			rank_reward_title.text = U3dCmn.GetWarnErrTipFromMB(395);
			status_obj.SetActive(false);
			GetRankData();
		}
	}
	
	/// <summary>
	/// Picks the current or the last ranking by remaining time: endtime minus now equal to 0
	/// already asks for history. The first page is always requested.
	/// </summary>
	public void GetRankData(){
		int sec = RiseofEmpireManager.Instance.endtime - DataConvert.DateTimeToInt(System.DateTime.Now);
		int page_size = U3dCmn.GetCmnDefNum(61);
		if(page_size <= 0){
			page_size = item_num_max;
		}
		
		if(sec > 0){
			RiseofEmpireManager.Instance.GetCurrentRank(0, (uint)page_size);
		}else{
			RiseofEmpireManager.Instance.GetHistoryRank(0, (uint)page_size);
		}
	}
	
	
	/// <summary>
	/// Every tab deletes its previous children before building new ones, so repeated calls from
	/// replies or tab switches do not pile up rows.
	/// </summary>
	public void InitialData()
	{
		if(detail_tab.isChecked == true)// 活动详情
		{
			int remain_sec = RiseofEmpireManager.Instance.endtime - DataConvert.DateTimeToInt(System.DateTime.Now);
			if(remain_sec > 0){
				status_obj.SetActive(true);
				event_end_desc.text = string.Empty;
			}else{
				status_obj.SetActive(false);
				event_end_desc.text = U3dCmn.GetWarnErrTipFromMB(346);
			}
			point_label.text = RiseofEmpireManager.Instance.point_num.ToString();
			// Stopping by name before starting keeps a single Countdown running across repeated
			// redraws; stopping by name only works because the coroutine is started by its string
			// name.
			StopCoroutine("Countdown");
			StartCoroutine("Countdown", RiseofEmpireManager.Instance.endtime);
			
			RiseofEmpireDesc desc_info;
			// The rule text changes only when entry 1 exists; otherwise the previous text stays.
			if (CommonMB.RiseofEmpireDesc_Map.Contains (1) == true) {
				desc_info = (RiseofEmpireDesc)CommonMB.RiseofEmpireDesc_Map[1];
				rule_desc.text = desc_info.DescText;
			}
			
			ServerEventInfo info = EventManager.Instance.GetServerEventInfo((uint)SERVERACTIVITY.SERVERACTIVITY_DEVELOP);
			
			// EventStr is a '*'-separated list of channel IDs, and an empty or non-numeric part
			// makes uint.Parse throw.
			string[] channel_ids = info.EventStr.Split(new char[]{'*'});
			U3dCmn.DeleteChildObj(chanel_grid.gameObject);
			for(int i = 0; i < channel_ids.Length; i++)
			{
				uint channel_id = uint.Parse(channel_ids[i]);
				if(channel_id == 6){//6内政包括阻止移动和搬迁,这两个都是能关掉不统计的,这段的意思是如果内政是被关掉的,就不统计
					uint stop_move = U3dCmn.GetServerControl((uint)ServerClose.CLOSEREVEAL_STOPMOVE).Value;
					if(stop_move == 0){
						continue;
					}
				}
				DevelopPointDesc point_desc = U3dCmn.GetDevelopPointDesc(channel_id);
				
				GameObject bg = NGUITools.AddChild(chanel_grid.gameObject, chanel_item);
				// Names use i, so a skipped channel leaves a gap in the names; Reposition still
				// lays out the remaining children.
				bg.name = string.Format("item{0:D2}",i);
				U3dCmn.GetChildObjByName(bg, "Desc").GetComponent<UILabel>().text = point_desc.DescText;
			}
			chanel_grid.Reposition();
		}
		else if(achieve_tab.isChecked == true)
		{
			int remain_sec = RiseofEmpireManager.Instance.endtime - DataConvert.DateTimeToInt(System.DateTime.Now);
			if(remain_sec > 0){
				status_obj.SetActive(true);
				achieve_event_end_desc.text = string.Empty;
			}else{
				status_obj.SetActive(false);
				achieve_event_end_desc.text = U3dCmn.GetWarnErrTipFromMB(346);
			}
			point_label.text = RiseofEmpireManager.Instance.point_num.ToString();
			StopCoroutine("Countdown");
			StartCoroutine("Countdown", RiseofEmpireManager.Instance.endtime);
			U3dCmn.DeleteChildObj(achieve_reward_grid.gameObject);
			U3dCmn.DeleteChildObj(arrow_obj);
			
			ServerEventInfo info = EventManager.Instance.GetServerEventInfo((uint)SERVERACTIVITY.SERVERACTIVITY_DEVELOP);
			List<AchieveReward> info_list =  U3dCmn.GetAchieveRewardList(info.AchieveRewardID);
			// With no tiers the method returns early, and the progress slider keeps its previous
			// value.
			if(info_list.Count == 0){
				return;
			}
			// The last tier's points are treated as the maximum, which assumes the list is
			// ascending. A score of 1500 out of 3000 gives 0.5, and a score above the last tier
			// gives a value over 1.
			uint total_point = info_list[info_list.Count-1].Points;
			float progress_value = (float)RiseofEmpireManager.Instance.point_num / (float)total_point;
			point_progress.sliderValue = progress_value;
			for(int i = 0; i < info_list.Count; i ++){
				AchieveReward unit = info_list[i];
				
				GameObject item = NGUITools.AddChild(achieve_reward_grid.gameObject, achieve_reward_item);
				item.name = string.Format("item{0:D2}",i);
				item.GetComponent<AchieveRewardItem>().InitiaRiseofEmpireData(unit);
				
				item = NGUITools.AddChild(arrow_obj, arrow_item);
				item.GetComponentInChildren<UILabel>().text = U3dCmn.GetNumStr(unit.Points);
				// Tier markers are spread over 545 units: 1500 of 3000 gives 272.5, which the cast
				// truncates to 272.
				uint pos_x = (uint)((float)unit.Points / (float)total_point * 545);
				item.transform.localPosition = new Vector3(pos_x, 0, 0);
			}
			achieve_reward_grid.Reposition();
		}
		else if(rank_tab.isChecked == true)// 排名领取, 功勋榜
		{
			status_obj.SetActive(false);
			// If the player's record was not returned first, this draws the default record, so the
			// row shows local data with rank 00.
			my_rank.GetComponent<RiseofEmpireRankItem>().InitialData(RiseofEmpireManager.Instance.my_rank_data);
			U3dCmn.DeleteChildObj(rank_grid.gameObject);
			for(int i = 0; i < RiseofEmpireManager.Instance.RankList.Count; i ++){
				GameObject bg = NGUITools.AddChild(rank_grid.gameObject, rank_item);
				bg.name = string.Format("item{0:D2}",i);
				bg.GetComponent<RiseofEmpireRankItem>().InitialData(RiseofEmpireManager.Instance.RankList[i]);
			}
			rank_grid.Reposition();
			
			// Reward lines step 20 units down per rank, and reward icons sit 60 apart starting at
			// x=70; the third icon (j=2) lands at 190.
			int interval = 60;
			int line_height = -20;
			U3dCmn.DeleteChildObj(reward_panel.gameObject);
			ServerEventInfo info = EventManager.Instance.GetServerEventInfo((uint)SERVERACTIVITY.SERVERACTIVITY_DEVELOP);
			List<UniversalPersonalReward> reward_list = U3dCmn.GetUniversalPersonalRewardList(info.PersonalRewardID);
			for(int i = 0; i < reward_list.Count; i ++){
				GameObject line = NGUITools.AddChild(reward_panel.gameObject, reward_line);
				line.transform.localPosition = new Vector3(0, i * line_height, 0);
				line.name = string.Format("line{0:D2}",i);
				UniversalPersonalReward line_unit = reward_list[i];
				// Labels the line i+1, so the first line reads "01"; this assumes reward_list is
				// in rank order.
				line.GetComponentInChildren<UILabel>().text = string.Format("{0:D2}", i+1);
				string reward_str = line_unit.RewardStr;
				string[] reward_ary = reward_str.Split(new char[]{','});
				for (int j = 0; j < reward_ary.Length; j++)
				{
					string[] reward_unit = reward_ary[j].Split(new char[]{'*'});
					if(reward_unit.Length != 3)
					{
						continue;
					}
					uint TypeID = uint.Parse(reward_unit[0]);
					uint reward_num = uint.Parse(reward_unit[1]);
					uint IconID = uint.Parse(reward_unit[2]);
					
					GameObject bg = NGUITools.AddChild(line, reward_item);
					bg.transform.localPosition = new Vector3 (j * interval + 70, 0, 0);
					bg.name = string.Format("item{0:D2}",j);
					
					bg.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetIconNameByTypeID (TypeID, IconID);
					bg.GetComponentInChildren<UILabel>().text = "+" + U3dCmn.GetNumStr(reward_num);
				}
			}
			// Scroll positions are reset after the rebuild so both lists start at the top.
			rank_panel.ResetPosition();
			reward_panel.ResetPosition();
		}
	}
	
	void OpenRiseofEmpireHelp()
	{
		SettingWin.OpenRiseofEmpire = true;
		SettingWin.OpenWindow();
	}
	
	/// <summary>
	/// The remaining time is recomputed from the clock on every tick rather than decremented, so a
	/// late WaitForSeconds does not add drift. The value is clamped at 0 and the loop stops after
	/// showing it. If the event has already ended on entry, the loop never runs and the label is
	/// left untouched.
	/// </summary>
	IEnumerator Countdown(int end_time)
	{
		int sec = end_time - DataConvert.DateTimeToInt(System.DateTime.Now);
		while (sec > 0)
		{
			sec = end_time - DataConvert.DateTimeToInt(System.DateTime.Now);
			if(sec < 0)
			{
				sec = 0;
			}
			left_time.text = U3dCmn.GetTimeStrFromSec(sec);
			yield return new WaitForSeconds(1);
		}
	}
}
