/*
 * Drives a championship event window with four tabs: event details with a live countdown and a
 * per-unit score grid, personal and alliance reward tables, and paged personal and alliance
 * rankings. Start builds two pools of ten hidden rank rows once, and the rank tabs reuse them
 * rather than creating rows for each page. Switching to a rank tab or turning a page hides the
 * rank views and asks ChampionManager for one page, choosing live or history data by whether the
 * event end time is still ahead. InitialData's rank branches then fill the pooled rows from
 * ChampionManager's lists and show them again. now_page_num is shared by both rank tabs and is
 * reset to 1 on every tab change.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ChampionWin : MonoBehaviour {
	public const int item_num_max = 10;				// 排行榜每页最大显示数
	public UICheckbox detail_tab;				// 标签切换
	public UICheckbox reward_tab;
	public UICheckbox personal_tab;
	public UICheckbox alliance_tab;

	public UIDraggablePanel score_panel;		// 得分面板
	public GameObject score_item;
	public UILabel left_time;					// 剩余时间
	public UILabel score_label;					// 我方得分
	public UILabel rule_desc;					// 规则说明
	public UILabel score_desc;					// 得分说明
	public UILabel event_end_desc;				// 活动已结束提示
	public GameObject status_obj;				// 当前状态

	public UIDraggablePanel personal_reward;	// 个人奖励面板
	public UIDraggablePanel alliance_reward;	// 联盟奖励面板
	public GameObject reward_line;				// 奖励条目
	public GameObject reward_item;				// 奖励物品

	public UILabel personal_rank_desc;			// 个人排行描述
	public GameObject personal_obj;				// 个人排行 - 对象
	public UIDraggablePanel personal_rank_panel;// 个人排行 - 面板
	public UIGrid personal_grid;				// 个人排行 - 自动排序
	public GameObject personal_rank_item;		// 个人排行 - 条目
	public GameObject my_personal_rank;			// 个人排行 - 我的排行
	public UILabel alliance_rank_desc;			// 联盟排行描述
	public GameObject alliance_obj;				// 联盟排行 - 对象
	public UIDraggablePanel alliance_rank_panel;// 联盟排行 - 面板
	public UIGrid alliance_grid;				// 联盟排行 - 自动排序
	public GameObject alliance_rank_item;		// 联盟排行 - 条目
	public GameObject my_alliance_rank;			// 联盟排行 - 我的排行
	public GameObject turn_page_obj;			// 翻页对象
	public UILabel page_num;					// 页码
	/// <summary>
	/// Fixed pool of item_num_max personal rows created in Start; InitialData shows one row per
	/// entry of PersonalRankList and hides the rest.
	/// </summary>
	private GameObject[] personal_rank_array = new GameObject[item_num_max];
	private GameObject[] alliance_rank_array = new GameObject[item_num_max];
	/// <summary>
	/// 1-based page shared by both rank tabs; requests pass it as now_page_num - 1, so page 1 asks
	/// for index 0.
	/// </summary>
	private int now_page_num;					// 当前页码

	/// <summary>
	/// Only iPhone and iPad get a shared preset scale; any other device keeps the prefab's own
	/// scale.
	/// </summary>
	void Awake() {
		if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPHONE) {
			this.transform.localScale = CommonData.iphonescale;
		} else if (U3dCmn.GetDeviceType () == CMNCMD.DEVICE_TYPE.IPAD) {
			this.transform.localScale = CommonData.ipadscale;
		}
	}

	// Use this for initialization
	void Start () {
		// The status block stays hidden until the details tab finds the event still running, and
		// the page controls stay hidden until a rank tab is shown.
		status_obj.SetActive (false);
		turn_page_obj.SetActive (false);

		// 初始化个人排行
		for (int i = 0; i < item_num_max; i++) {
			// Rows are made once here and the rank tabs only toggle and refill them, so a page can
			// show at most item_num_max rows.
			GameObject obj = NGUITools.AddChild(personal_grid.gameObject, personal_rank_item);
			// Zero-padded names (item00 to item09) sort in the same order as their pool index.
			obj.name = string.Format("item{0:D2}", i);
			obj.SetActive(false);
			personal_rank_array[i] = obj;
		}
		personal_grid.Reposition();

		// 初始化联盟排行
		for (int i = 0; i < item_num_max; i++) {
			GameObject obj = NGUITools.AddChild(alliance_grid.gameObject, alliance_rank_item);
			obj.name = string.Format("item{0:D2}", i);
			obj.SetActive(false);
			alliance_rank_array[i] = obj;
		}
		alliance_grid.Reposition();

		// Rank requests begin at the first page.
		now_page_num = 1;
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// 打开面板
	/// </summary>
	/// <returns>面板</returns>
	public static GameObject OpenWindow() {
		// Instantiates the prefab; on success the window is moved to the next UI depth and a
		// status request goes to ChampionManager.
		GameObject win = U3dCmn.GetObjFromPrefab ("Champion/ChampionWin");
		if (win != null) {
			// The z taken from GetDepth is handed back through SubDepth in DismissPanel, so the
			// two calls must stay paired.
			win.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
			ChampionManager.Instance.GetStatus();
		}
		return win;
	}

	private void DismissPanel() {
		// Returns this window's depth slot, read from the z set in OpenWindow, before the object
		// is destroyed.
		CommonData.SubDepth(transform.localPosition.z);
		Destroy (gameObject);
	}

	/// <summary>
	/// 切换面板
	/// </summary>
	public void ChangePanel() {
		// Any tab switch restarts paging at page 1.
		now_page_num = 1;
		// The details and reward tabs are built from local data, while the rank tabs need a page
		// from ChampionManager first.
		if (detail_tab.isChecked || reward_tab.isChecked) {
			InitialData();
		} else {
			// 刷新排行数据
			personal_obj.SetActive(false);
			alliance_obj.SetActive(false);
			turn_page_obj.SetActive(false);
			GetRankData();
		}
	}

	/// <summary>
	/// 获取排行数据
	/// </summary>
	private void GetRankData() {
		// Only the checked rank tab sends a request; with neither rank tab checked this does
		// nothing.
		if (personal_tab.isChecked) {
			// Seconds until the event ends; a positive value asks for the live ranking, otherwise
			// the history ranking, each with a different tip text and a page size of item_num_max,
			// e.g. page 3 asks for index 2.
			int left_sec = ChampionManager.Instance.endtime - DataConvert.DateTimeToInt(System.DateTime.Now);
			if (left_sec > 0) {
				personal_rank_desc.text = U3dCmn.GetWarnErrTipFromMB(344);
				ChampionManager.Instance.GetCurrentPersonalRank((uint)(now_page_num - 1), (uint)item_num_max);
			} else {
				personal_rank_desc.text = U3dCmn.GetWarnErrTipFromMB(345);
				ChampionManager.Instance.GetHistoryPersonalRank((uint)(now_page_num - 1), (uint)item_num_max);
			}
		} else if (alliance_tab.isChecked) {
			// Same live-or-history choice as the personal branch, for alliances.
			int left_sec = ChampionManager.Instance.endtime - DataConvert.DateTimeToInt(System.DateTime.Now);
			if (left_sec > 0) {
				alliance_rank_desc.text = U3dCmn.GetWarnErrTipFromMB(344);
				ChampionManager.Instance.GetCurrentAllianceRank((uint)(now_page_num - 1), (uint)item_num_max);
			} else {
				alliance_rank_desc.text = U3dCmn.GetWarnErrTipFromMB(345);
				ChampionManager.Instance.GetHistoryAllianceRank((uint)(now_page_num - 1), (uint)item_num_max);
			}
		}
	}

	/// <summary>
	/// 初始化数据
	/// </summary>
	public void InitialData() {
		// Each branch fills only the checked tab; the page controls are shown only on the rank
		// tabs.
		if (detail_tab.isChecked) {
			turn_page_obj.SetActive(false);
			// 活动时间
			int left_sec = ChampionManager.Instance.endtime - DataConvert.DateTimeToInt(System.DateTime.Now);
			// A running event shows the status block and clears the ended message; otherwise the
			// status block is hidden and the ended tip text is shown.
			if (left_sec > 0) {
				status_obj.SetActive(true);
				event_end_desc.text = string.Empty;
			} else {
				status_obj.SetActive(false);
				event_end_desc.text = U3dCmn.GetWarnErrTipFromMB(346);
			}

			// 我方得分
			score_label.text = ChampionManager.Instance.score.ToString();
			// Stopping by name first keeps a single countdown running when InitialData is called
			// again; the string form of StartCoroutine is what lets StopCoroutine find it.
			StopCoroutine("Countdown");
			StartCoroutine("Countdown", ChampionManager.Instance.endtime);

			// 规则说明
			if (CommonMB.ChampionDesc_Map.Contains((int)CMNCMD.CHAMPION_DESC.RULE)) {
				ChampionDesc rule_mb = (ChampionDesc)CommonMB.ChampionDesc_Map[(int)CMNCMD.CHAMPION_DESC.RULE];
				rule_desc.text = rule_mb.DescText;
			}
			if (CommonMB.ChampionDesc_Map.Contains((int)CMNCMD.CHAMPION_DESC.SCORE)) {
				ChampionDesc score_mb = (ChampionDesc)CommonMB.ChampionDesc_Map[(int)CMNCMD.CHAMPION_DESC.SCORE];
				// 重新计算占领得分
				ServerEventInfo event_unit = EventManager.Instance.GetServerEventInfo((uint)EventManager.SERVER_EVENT_TYPE.CHAMPIONSHIP);
				// The server event's EventNum fills the score text's placeholder when nonzero;
				// zero falls back to the configured OccupiedLostScore.
				if (event_unit.EventNum != 0) {
					score_desc.text = string.Format(score_mb.DescText, event_unit.EventNum);
				} else {
					score_desc.text = string.Format(score_mb.DescText, CommonMB.Champion_Cfg.OccupiedLostScore);
				}	
			}
			// Score icons are laid out four per row, 70 apart horizontally and 25 down per row;
			// e.g. index 5 gives row 1, column 1, position (70, -25).
			int xDis = 70, yDis = 25;
			// 生成兵种得分
			U3dCmn.DeleteChildObj(score_panel.gameObject);
			int score_count = CommonMB.ChampionSoldierScoreList.Count;
			for (int i = 0; i < score_count; i++) {
				int row = i / 4;
				int col = i % 4;
				ChampionSoldierScore score = CommonMB.ChampionSoldierScoreList[i];
				GameObject obj = NGUITools.AddChild(score_panel.gameObject, score_item);
				obj.transform.localPosition = new Vector3(col * xDis, -row * yDis, 0);
				obj.name = string.Format("item{0:D2}", i);
				obj.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetIconFromSoldierID(score.ExcelID, score.Level);
				obj.GetComponentInChildren<UILabel>().text = "+" + score.Score;
			}
			// Resets the scroll position after the content changed.
			score_panel.ResetPosition();

		} else if (reward_tab.isChecked) {
			turn_page_obj.SetActive(false);
			// 生成个人奖励信息
			int xDis = 60, yDis = -20;
			U3dCmn.DeleteChildObj(personal_reward.gameObject);
			ServerEventInfo event_unit = EventManager.Instance.GetServerEventInfo((uint)EventManager.SERVER_EVENT_TYPE.CHAMPIONSHIP);
			List<UniversalPersonalReward> personal_reward_list = U3dCmn.GetUniversalPersonalRewardList(event_unit.PersonalRewardID);
			int personal_reward_count = personal_reward_list.Count;
			for (int i = 0; i < personal_reward_count; i++) {
				GameObject obj = NGUITools.AddChild(personal_reward.gameObject, reward_line);
				obj.transform.localPosition = new Vector3(0, i * yDis, 0);
				obj.name = string.Format("line{0:D2}", i);
				UniversalPersonalReward reward_unit = personal_reward_list[i];
				// A single-rank bracket shows as a three-digit rank, e.g. 5 becomes 005; a range
				// shows as begin~end, e.g. 4~10.
				if (reward_unit.RankBegin == reward_unit.RankEnd) {
					obj.GetComponentInChildren<UILabel>().text = string.Format("{0:D3}", reward_unit.RankBegin);
				} else {
					obj.GetComponentInChildren<UILabel>().text = reward_unit.RankBegin + "~" + reward_unit.RankEnd;
				}
				
				// RewardStr holds comma-separated type*count*id entries; an entry without exactly
				// three parts is skipped but j still advances, so a bad second entry leaves a gap
				// and the third item sits at x = 190.
				string[] reward_array = reward_unit.RewardStr.Split(',');
				int reward_count = reward_array.Length;
				for (int j = 0; j < reward_count; j++) {
					string[] str_array = reward_array[j].Split('*');
					if (str_array.Length != 3) continue;
					// uint.Parse throws a FormatException on a non-numeric part, which ends this
					// rebuild partway through.
					uint type_id = uint.Parse(str_array[0]);
					uint reward_num = uint.Parse(str_array[1]);
					uint excel_id = uint.Parse(str_array[2]);
					GameObject reward_obj = NGUITools.AddChild(obj, reward_item);
					reward_obj.transform.localPosition = new Vector3(j * xDis + 70, 0, 0);
					reward_obj.name = string.Format("item{0:D2}", j);
					reward_obj.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetIconNameByTypeID(type_id, excel_id);
					reward_obj.GetComponentInChildren<UILabel>().text = "+" + reward_num;
				}
			}
			personal_reward.ResetPosition();

			// 生成联盟奖励信息
			U3dCmn.DeleteChildObj(alliance_reward.gameObject);
			// Alliance rewards use the same line layout and entry parsing as personal rewards,
			// taken from the alliance reward table ID.
			event_unit = EventManager.Instance.GetServerEventInfo((uint)EventManager.SERVER_EVENT_TYPE.CHAMPIONSHIP);
			List<UniversalAllianceReward> alliance_reward_list = U3dCmn.GetUniversalAllianceRewardList(event_unit.AllianceRewardID);
			personal_reward_count = alliance_reward_list.Count;
			for (int i = 0; i < personal_reward_count; i++) {
				GameObject obj = NGUITools.AddChild(alliance_reward.gameObject, reward_line);
				obj.transform.localPosition = new Vector3(0, i * yDis, 0);
				obj.name = string.Format("line{0:D2}", i);
				UniversalAllianceReward reward_unit = alliance_reward_list[i];
				if (reward_unit.RankBegin == reward_unit.RankEnd) {
					obj.GetComponentInChildren<UILabel>().text = string.Format("{0:D3}", reward_unit.RankBegin);
				} else {
					obj.GetComponentInChildren<UILabel>().text = reward_unit.RankBegin + "~" + reward_unit.RankEnd;
				}
				
				string[] reward_array = reward_unit.RewardStr.Split(',');
				int reward_count = reward_array.Length;
				for (int j = 0; j < reward_count; j++) {
					string[] str_array = reward_array[j].Split('*');
					if (str_array.Length != 3) continue;
					uint type_id = uint.Parse(str_array[0]);
					uint reward_num = uint.Parse(str_array[1]);
					uint excel_id = uint.Parse(str_array[2]);
					GameObject reward_obj = NGUITools.AddChild(obj, reward_item);
					reward_obj.transform.localPosition = new Vector3(j * xDis + 70, 0, 0);
					reward_obj.name = string.Format("item{0:D2}", j);
					reward_obj.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetIconNameByTypeID(type_id, excel_id);
					reward_obj.GetComponentInChildren<UILabel>().text = "+" + reward_num;
				}
			}
			alliance_reward.ResetPosition();

		} else if (personal_tab.isChecked) {
			// 排行榜 - 个人
			personal_obj.SetActive(true);
			turn_page_obj.SetActive(true);

			// Clamp the page when the total has shrunk below it; e.g. 25 entries give 3 pages, so
			// page 4 falls back to 3.
			if (now_page_num > GetPageNum((int)ChampionManager.Instance.personal_total_num)) {
				now_page_num = GetPageNum((int)ChampionManager.Instance.personal_total_num);	
			}

			// 刷新个人排行
			my_personal_rank.GetComponent<PersonalRankItem>().InitialData(ChampionManager.Instance.my_rank_data);
			// 生成玩家排行
			int i = 0;
			for (int j = i; j < ChampionManager.Instance.PersonalRankList.Count; j++) {
				GAMECMD.ChampionshipRankPlayer unit = ChampionManager.Instance.PersonalRankList[j];
				personal_rank_array[i].SetActive(true);				
				personal_rank_array[i].GetComponent<PersonalRankItem>().InitialData(unit);
				i++;
			}
			for (; i < item_num_max; i++) {
				personal_rank_array[i].SetActive(false);
			}

			// Lays out the rows now active, then scrolls the panel back to its start.
			personal_grid.Reposition();
			personal_rank_panel.ResetPosition();
			// Shown as current/total, e.g. 2/3.
			page_num.text = now_page_num + "/" + GetPageNum((int)ChampionManager.Instance.personal_total_num);

		} else if (alliance_tab.isChecked) {
			// 排行榜 - 联盟
			alliance_obj.SetActive(true);
			turn_page_obj.SetActive(true);

			// Same page clamp, checked against the alliance total.
			if (now_page_num > GetPageNum((int)ChampionManager.Instance.alliance_total_num)) {
				now_page_num = GetPageNum((int)ChampionManager.Instance.alliance_total_num);	
			}

			// 刷新联盟排行
			my_alliance_rank.GetComponent<AllianceRankItem>().InitialData(ChampionManager.Instance.my_alliance_rank_data);
			// 生成联盟玩家排行
			int i = 0;
			for (int j = i; j < ChampionManager.Instance.AllianceRankList.Count; j++) {
				GAMECMD.ChampionshipRankGuild unit = ChampionManager.Instance.AllianceRankList[j];
				alliance_rank_array[i].SetActive(true);
				alliance_rank_array[i].GetComponent<AllianceRankItem>().InitialData(unit);
				i++;
			}
			for (; i < item_num_max; i++) {
				alliance_rank_array[i].SetActive(false);
			}

			alliance_grid.Reposition();
			alliance_rank_panel.ResetPosition();
			page_num.text = now_page_num + "/" + GetPageNum((int)ChampionManager.Instance.alliance_total_num);
		}
	}

	/// <summary>
	/// 打开城池攻防介绍
	/// </summary>
	private void OpenChampionHelp() {
		// The help window opens only when the score description exists, and EventIntroWin receives
		// that text after opening.
		if (CommonMB.ChampionDesc_Map.Contains((int)CMNCMD.CHAMPION_DESC.GETSCORE)) {
			ChampionDesc get_score_mb = (ChampionDesc)CommonMB.ChampionDesc_Map[(int)CMNCMD.CHAMPION_DESC.GETSCORE];
			GameObject win = EventIntroWin.OpenWindow();
			if (win != null) {
				win.GetComponent<EventIntroWin>().InitialData(get_score_mb.DescText);
			}
		}
	}

	/// <summary>
	/// 下一页
	/// </summary>
	private void NextPage() {
		// Advances only while below the checked tab's page count, then requests the new page; on
		// the last page nothing happens.
		if (personal_tab.isChecked) {
			if (now_page_num < GetPageNum((int)ChampionManager.Instance.personal_total_num)) {
				now_page_num++;
				GetRankData();
			}
		} else if (alliance_tab.isChecked) {
			if (now_page_num < GetPageNum((int)ChampionManager.Instance.alliance_total_num)) {
				now_page_num++;
				GetRankData();
			}
		}
	}

	/// <summary>
	/// 上一页
	/// </summary>
	private void PrevPage() {
		// Goes back only while above page 1, then requests that page.
		if (personal_tab.isChecked) {
			if (now_page_num > 1) {
				now_page_num--;
				GetRankData();
			}
		} else if (alliance_tab.isChecked) {
			if (now_page_num > 1) {
				now_page_num--;
				GetRankData();
			}
		}
	}

	/// <summary>
	/// 获取页码
	/// </summary>
	/// <param name="num">需要显示的个数</param>
	/// <returns></returns>
	int GetPageNum(int num) {
		// Ceiling division by item_num_max with at least one page: 0 gives 1, 10 gives 1, 11 gives
		// 2, 25 gives 3.
		int page_num = 1;
		if (num > 0) {
			page_num = (num - 1) / item_num_max + 1;
		}
		return page_num;
	}

	/// <summary>
	/// 倒计时
	/// </summary>
	/// <param name="end_time">结束时间</param>
	/// <returns></returns>
	IEnumerator Countdown(int end_time) {
		// Remaining time is recomputed from the clock on every tick rather than counted down, so a
		// late tick does not drift; a negative value is shown as 0 and ends the loop, and an end
		// time already past leaves the label untouched.
		int sec = end_time - DataConvert.DateTimeToInt (System.DateTime.Now);
		float interval = 1f;
		while (sec > 0) {
			sec = end_time - DataConvert.DateTimeToInt (System.DateTime.Now);
			if (sec < 0) {
				sec = 0;
			}
			left_time.text = U3dCmn.GetTimeStrFromSec(sec);			
			yield return new WaitForSeconds (interval);
		}
	}
}
