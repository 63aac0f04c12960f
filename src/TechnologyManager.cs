using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 科技管理: the learned techs, the researching queue (end times) and the wait queue of the
/// university. UniversityWin reads the two static maps and refreshes through RefreshData.
/// </summary>
public class TechnologyManager : MonoBehaviour
{
	/// <summary>
	/// Keyed by event id. nLeftTime4 holds an absolute end time, as TechItem's countdown expects.
	/// </summary>
	public static Hashtable ResearchingTechMap = new Hashtable();
	/// <summary>
	/// Keyed by wait queue id.
	/// </summary>
	public static Hashtable ResearchWaitTechMap = new Hashtable();
	/// <summary>
	/// Keyed by tech Excel ID; a tech never learned has no entry.
	/// </summary>
	public Hashtable TechMap = new Hashtable();

	private static TechnologyManager mInst = null;
	public static TechnologyManager instance
	{
		get {
			if (mInst == null) {
				mInst = FindObjectOfType(typeof(TechnologyManager)) as TechnologyManager;
				if (mInst == null) {
					GameObject go = new GameObject ("TechnologyManager");
					DontDestroyOnLoad (go);
					mInst = go.AddComponent<TechnologyManager> ();
				}
			}
			return mInst;
		}
	}

	void Start ()
	{
		GetTechInfo();
		GetResearchingTech();
	}

	/// <summary>
	/// 获取已研究的科技
	/// </summary>
	public void GetTechInfo()
	{
		GAMECMD.CTS_GAMECMD_GET_TECHNOLOGY_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 9001;
		TcpMsger.SendLogicData(req);
	}

	public void GetTechInfoRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_GET_TECHNOLOGY_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_TECHNOLOGY_T>(buff);
		if (rst.nRst1 == 0)
		{
			int head_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_TECHNOLOGY_T>();
			byte[] data = new byte[buff.Length - head_size];
			Array.Copy(buff, head_size, data, 0, data.Length);
			GAMECMD.TechnologyUnit[] array = DataConvert.ByteToStructArray<GAMECMD.TechnologyUnit>(data, rst.nNum2);
			TechMap.Clear();
			for (int i = 0; i < array.Length; i++)
			{
				TechMap[array[i].nExcelID1] = array[i];
			}
			U3dCmn.SendMessage("Technology/UniversityWin", "RefreshData", null);
		}
	}

	/// <summary>
	/// 获取正在研究和等待中的科技
	/// </summary>
	public void GetResearchingTech()
	{
		GAMECMD.CTS_GAMECMD_GET_RESEARCH_TE_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 9002;
		TcpMsger.SendLogicData(req);
	}

	public void GetResearchingTechRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_GET_RESEARCH_TE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_RESEARCH_TE_T>(buff);
		if (rst.nRst1 == 0)
		{
			// The researching records come first, then the wait records.
			int head_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_RESEARCH_TE_T>();
			int te_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.ResearchTimeEvent>() * rst.nResearchingNum2;
			GAMECMD.ResearchTimeEvent[] te_array = DataConvert.ByteToStructArrayByOffset<GAMECMD.ResearchTimeEvent>(buff, rst.nResearchingNum2, head_size);
			GAMECMD.ResearchWaitUnit[] wait_array = DataConvert.ByteToStructArrayByOffset<GAMECMD.ResearchWaitUnit>(buff, rst.nWaitNum3, head_size + te_size);
			ResearchingTechMap.Clear();
			for (int i = 0; i < te_array.Length; i++)
			{
				// The server sends seconds left; they are kept as an end time.
				te_array[i].nLeftTime4 += (uint)DataConvert.DateTimeToInt(DateTime.Now);
				ResearchingTechMap[te_array[i].nEventID1] = te_array[i];
			}
			ResearchWaitTechMap.Clear();
			for (int i = 0; i < wait_array.Length; i++)
			{
				ResearchWaitTechMap[wait_array[i].nID1] = wait_array[i];
			}
			U3dCmn.SendMessage("Technology/UniversityWin", "RefreshData", null);
		}
	}

	/// <summary>
	/// 研究科技
	/// </summary>
	public void ReqResearchTech(uint excel_id)
	{
		GAMECMD.CTS_GAMECMD_RESEARCH_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 9003;
		req.nExcelID3 = excel_id;
		TcpMsger.SendLogicData(req);
		LoadingManager.instance.AddLoadingCmd(9003);
	}

	public void ReqResearchTechRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_RESEARCH_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_RESEARCH_T>(buff);
		if (rst.nRst1 == 0)
		{
			CommonData.player_online_info.Iron -= rst.nIron7;
			CommonData.player_online_info.Oil -= rst.nOil8;
			CommonData.player_online_info.Silicon -= rst.nSilicon9;
			CommonData.player_online_info.Gold -= rst.nGold10;
			PlayerInfoManager.instance.RefreshPlayerDataUI();

			// An event id of zero means the tech went into the wait queue.
			if (rst.nEventID2 > 0)
			{
				AddResearching(rst.nEventID2, rst.nExcelID4, rst.nLevel5, rst.nTime6);
			}
			else
			{
				GAMECMD.ResearchWaitUnit wait_unit = new GAMECMD.ResearchWaitUnit();
				wait_unit.nID1 = rst.nQueueID3;
				wait_unit.nExcelID2 = rst.nExcelID4;
				wait_unit.nLevel3 = rst.nLevel5;
				ResearchWaitTechMap[wait_unit.nID1] = wait_unit;
			}
			// Back to the tech list, which now shows the new entry.
			UniversityWin.ShowResarchTechUI = false;
			U3dCmn.SendMessage("Technology/UniversityWin", "RefreshData", null);
			NewbieQuestManager.Instance.WhetherCompleteNowQuest();
			NewbieQuestManager.Instance.GuildeCloseWindow();
		}
		else if (rst.nRst1 == -10)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(159));
		}
		else if (rst.nRst1 == -20)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(58));
		}
	}

	/// <summary>
	/// 直接完成研究 (the panel has asked for confirmation)
	/// </summary>
	public void InstantResearchTech(uint excel_id)
	{
		GAMECMD.CTS_GAMECMD_DIRECT_RESEARCH_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 9007;
		req.nExcelID3 = excel_id;
		TcpMsger.SendLogicData(req);
		LoadingManager.instance.AddLoadingCmd(9007);
	}

	public void InstantResearchTechRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_DIRECT_RESEARCH_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_DIRECT_RESEARCH_T>(buff);
		if (rst.nRst1 == 0)
		{
			PlayerInfoManager.instance.SubDiamonds(rst.nDiamond4);
			ResearchFinished(rst.nExcelID2, rst.nLevel3);
		}
		else if (rst.nRst1 == -10)
		{
			U3dCmn.ShowRechargePromptWindow();
		}
	}

	/// <summary>
	/// 科技研究完成(推送)。 The next waiting tech, if any, starts in the freed slot.
	/// </summary>
	public void ResearchEnd(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_RESEARCH_TE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_RESEARCH_TE_T>(buff);
		ResearchingTechMap.Remove(rst.nEventID1);
		if (rst.nNewEventID4 > 0)
		{
			ResearchWaitTechMap.Remove(rst.nNewQueueID5);
			AddResearching(rst.nNewEventID4, rst.nNewExcelID7, rst.nNewLevel8, rst.nNewTime6);
		}
		ResearchFinished(rst.nExcelID2, rst.nLevel3);
	}

	/// <summary>
	/// 取消研究。 The refund is not in the reply, so the resources are fetched again.
	/// </summary>
	public void CancelResearchTech(ulong event_id)
	{
		GAMECMD.CTS_GAMECMD_CANCEL_TE_RESEARCH_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 9005;
		req.nEventID3 = event_id;
		TcpMsger.SendLogicData(req);
		LoadingManager.instance.AddLoadingCmd(9005);
	}

	public void CancelResearchTechRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_CANCEL_TE_RESEARCH_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CANCEL_TE_RESEARCH_T>(buff);
		if (rst.nRst1 == 0)
		{
			ResearchingTechMap.Remove(rst.nEventID2);
			if (rst.nNewEventID3 > 0)
			{
				ResearchWaitTechMap.Remove(rst.nNewQueueID4);
				AddResearching(rst.nNewEventID3, rst.nNewExcelID6, rst.nNewLevel7, rst.nNewTime5);
			}
			PlayerInfoManager.instance.GetPlayerSmpInfo();
			U3dCmn.SendMessage("Technology/UniversityWin", "RefreshData", null);
		}
	}

	/// <summary>
	/// 取消等待队列中的研究
	/// </summary>
	public void CancelWaitResearch(uint queue_id)
	{
		GAMECMD.CTS_GAMECMD_CANCEL_RESEARCH_WAIT_QUEUE_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 9006;
		req.nQueueID3 = queue_id;
		TcpMsger.SendLogicData(req);
		LoadingManager.instance.AddLoadingCmd(9006);
	}

	public void CancelWaitResearchRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_CANCEL_RESEARCH_WAIT_QUEUE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CANCEL_RESEARCH_WAIT_QUEUE_T>(buff);
		if (rst.nRst1 == 0)
		{
			ResearchWaitTechMap.Remove(rst.nQueueID2);
			PlayerInfoManager.instance.GetPlayerSmpInfo();
			U3dCmn.SendMessage("Technology/UniversityWin", "RefreshData", null);
		}
	}

	/// <summary>
	/// Speed-up moves the stored end time earlier by the seconds saved.
	/// </summary>
	public void AccRearchRst(ulong event_id, uint time)
	{
		if (ResearchingTechMap.Contains(event_id))
		{
			GAMECMD.ResearchTimeEvent tech = (GAMECMD.ResearchTimeEvent)ResearchingTechMap[event_id];
			tech.nLeftTime4 -= time;
			ResearchingTechMap[event_id] = tech;
		}
		U3dCmn.SendMessage("Technology/UniversityWin", "RefreshData", null);
	}

	/// <summary>
	/// The learned level of a tech; Excel ID and level are 0 when it was never learned.
	/// </summary>
	public GAMECMD.TechnologyUnit GetTopTech(uint excel_id)
	{
		GAMECMD.TechnologyUnit tech = new GAMECMD.TechnologyUnit();
		if (TechMap.Contains(excel_id))
		{
			tech = (GAMECMD.TechnologyUnit)TechMap[excel_id];
		}
		return tech;
	}

	/// <summary>
	/// Bonus of a tech at its learned level as a fraction (0.15 = 15%); 0 when not learned. Each
	/// tech id is one effect: 1-4 resource production, 5 storage protection, 6 building, 7 march
	/// speed, 8 gathering.
	/// </summary>
	public float GetTechAddRate(uint tech_id)
	{
		GAMECMD.TechnologyUnit tech = GetTopTech(tech_id);
		if (tech.nLevel2 == 0)
		{
			return 0;
		}
		return U3dCmn.GetTechInfoFromMb(tech_id, tech.nLevel2).Effect;
	}

	/// <summary>
	/// Newbie quest 8: the iron tech (1) is learned or under research.
	/// </summary>
	public bool CheckIronTech()
	{
		if (GetTopTech(1).nLevel2 > 0)
		{
			return true;
		}
		foreach (DictionaryEntry item in ResearchingTechMap)
		{
			if (((GAMECMD.ResearchTimeEvent)item.Value).nExcelID2 == 1)
			{
				return true;
			}
		}
		foreach (DictionaryEntry item in ResearchWaitTechMap)
		{
			if (((GAMECMD.ResearchWaitUnit)item.Value).nExcelID2 == 1)
			{
				return true;
			}
		}
		return false;
	}

	void AddResearching(ulong event_id, uint excel_id, uint level, uint time)
	{
		GAMECMD.ResearchTimeEvent te = new GAMECMD.ResearchTimeEvent();
		te.nEventID1 = event_id;
		te.nExcelID2 = excel_id;
		te.nLevel3 = level;
		te.nLeftTime4 = time + (uint)DataConvert.DateTimeToInt(DateTime.Now);
		te.nTotalTime5 = time;
		ResearchingTechMap[event_id] = te;
	}

	void ResearchFinished(uint excel_id, uint level)
	{
		GAMECMD.TechnologyUnit tech = new GAMECMD.TechnologyUnit();
		tech.nExcelID1 = excel_id;
		tech.nLevel2 = level;
		TechMap[excel_id] = tech;
		U3dCmn.SendMessage("Technology/UniversityWin", "RefreshData", null);
		string tech_name = U3dCmn.GetTechDescFromMb(excel_id).Name;
		U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(240), level, tech_name));
	}
}
