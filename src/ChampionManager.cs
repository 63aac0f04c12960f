/*
 * Holds championship state and the current page of personal and alliance rankings for the
 * Champion/ChampionWin window, reached through the static Instance. Each request method fills a
 * struct with command 6 and its game command (24001 current alliance, 24002 current personal,
 * 24003 previous alliance, 24004 previous personal, 24005 status), sends it through TcpMsger and
 * registers that id with LoadingManager. The matching Rst method parses the reply and, only when
 * nRst1 is 0, updates the shared fields and sends InitialData to the window. Current and previous
 * rankings of a kind write the same list and own-entry field, so whichever reply is handled last
 * decides what the window shows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ChampionManager : MonoBehaviour {
	private static ChampionManager _instance;
	/// <summary>
	/// Ranking entries of the last handled personal reply, without a leading entry that belongs to
	/// the player's own account.
	/// </summary>
	public List<GAMECMD.ChampionshipRankPlayer> PersonalRankList = new List<GAMECMD.ChampionshipRankPlayer>();
	/// <summary>
	/// Reset to a default entry on every successful personal reply, and set only when the first
	/// record is the player's own account.
	/// </summary>
	public GAMECMD.ChampionshipRankPlayer my_rank_data;
	public uint personal_total_num;
	//联盟排行
	public List<GAMECMD.ChampionshipRankGuild> AllianceRankList = new List<GAMECMD.ChampionshipRankGuild>();
	public GAMECMD.ChampionshipRankGuild my_alliance_rank_data;
	public uint alliance_total_num;

	public uint score;
	/// <summary>
	/// Absolute end time: the server's remaining time added to the current time from
	/// DataConvert.DateTimeToInt.
	/// </summary>
	public int endtime;
	private ChampionManager()
	{ 
		
	}
	
	static ChampionManager()
	{ 
		_instance = new ChampionManager(); 
	}
	
	public static ChampionManager Instance
	{
		get 
		{ 
			return _instance; 
		}
	}

	void Start () {
	
	}
	
	void Update () {
	
	}

	//get status
	public void GetStatus()
	{
		GAMECMD.CTS_GAMECMD_CHAMPIONSHIP_GET_STATUS_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 24005;
		
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_CHAMPIONSHIP_GET_STATUS_T>(req);
		LoadingManager.instance.AddLoadingCmd(24005);
	}
	
	public void GetStatusRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_CHAMPIONSHIP_GET_STATUS_T info = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CHAMPIONSHIP_GET_STATUS_T>(buff);
		
		if (info.nRst1 == 0)
		{
			score = info.nScore2;
			// Example: a remaining time of 3600 with DateTimeToInt(DateTime.Now) returning 1000000
			// stores 1003600. A failed reply changes neither score nor endtime.
			endtime = (int)info.nEndLeftTime3 + DataConvert.DateTimeToInt(DateTime.Now);
			U3dCmn.SendMessage("Champion/ChampionWin", "InitialData", null);
		}
	}

	//个人排行
	public void GetCurrentPersonalRank(uint page_num, uint page_size)
	{
		GAMECMD.CTS_GAMECMD_CHAMPIONSHIP_GET_RANK_PLAYER_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 24002;
		req.nPage3 = page_num;
		req.nPageSize4 = page_size;
		
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_CHAMPIONSHIP_GET_RANK_PLAYER_T>(req);
		LoadingManager.instance.AddLoadingCmd(24002);
	}
	
	public void GetCurrentPersonalRankRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_CHAMPIONSHIP_GET_RANK_PLAYER_T info = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CHAMPIONSHIP_GET_RANK_PLAYER_T>(buff);
		
		if (info.nRst1 == 0)
		{
			PersonalRankList.Clear();
			my_rank_data = new GAMECMD.ChampionshipRankPlayer(); 
			personal_total_num = info.nTotalNum2;
			// The reply is a fixed header struct followed by nNum3 ranking records; the header's
			// size is skipped and the rest is copied out. Example: a 16-byte header and three
			// records make a buffer of 16 plus three record sizes, of which only the records go to
			// ByteToStructArray.
			int length = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_CHAMPIONSHIP_GET_RANK_PLAYER_T>();
			int bufflen = buff.Length - length;
			byte[] buffer = new byte[bufflen];
			Array.Copy(buff, length, buffer, 0, bufflen);
			GAMECMD.ChampionshipRankPlayer[] arr = DataConvert.ByteToStructArray<GAMECMD.ChampionshipRankPlayer>(buffer, (int)info.nNum3);
			int index = 0;
			// The player's own entry is recognised only in the first slot; it moves to
			// my_rank_data and the loop starts after it. Otherwise every record goes to the list
			// and my_rank_data stays default. An empty array leaves the list empty.
			if (arr.Length > 0 && arr[0].nAccountID2 == CommonData.player_online_info.AccountID)
			{
				index++;
				my_rank_data = arr[0];
			}
			
			for (; index < arr.Length; index++)
			{
				PersonalRankList.Add(arr[index]);
			}
			
			U3dCmn.SendMessage("Champion/ChampionWin", "InitialData", null);
		}
	}

	//上一期个人排行
	public void GetHistoryPersonalRank(uint page_num, uint page_size)
	{
		GAMECMD.CTS_GAMECMD_CHAMPIONSHIP_GET_RANK_PLAYER_LAST_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 24004;
		req.nPage3 = page_num;
		req.nPageSize4 = page_size;
		
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_CHAMPIONSHIP_GET_RANK_PLAYER_LAST_T>(req);
		LoadingManager.instance.AddLoadingCmd(24004);
	}
	
	public void GetHistoryPersonalRankRst(byte[] buff)
	{
		// Same layout and handling as the current personal reply, only with the previous-period
		// header type, and it writes the same fields.
		GAMECMD.STC_GAMECMD_CHAMPIONSHIP_GET_RANK_PLAYER_LAST_T info = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CHAMPIONSHIP_GET_RANK_PLAYER_LAST_T>(buff);
		
		if (info.nRst1 == 0)
		{
			PersonalRankList.Clear();
			my_rank_data = new GAMECMD.ChampionshipRankPlayer();
			personal_total_num = info.nTotalNum2;
			int length = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_CHAMPIONSHIP_GET_RANK_PLAYER_LAST_T>();
			int bufflen = buff.Length - length;
			byte[] buffer = new byte[bufflen];
			Array.Copy(buff, length, buffer, 0, bufflen);
			GAMECMD.ChampionshipRankPlayer[] arr = DataConvert.ByteToStructArray<GAMECMD.ChampionshipRankPlayer>(buffer, (int)info.nNum3);
			int index = 0;
			if (arr.Length > 0 && arr[0].nAccountID2 == CommonData.player_online_info.AccountID)
			{
				index++;
				my_rank_data = arr[0];
			}
			
			for (; index < arr.Length; index++)
			{
				PersonalRankList.Add(arr[index]);
			}
			
			U3dCmn.SendMessage("Champion/ChampionWin", "InitialData", null);
		}
	}

	//联盟排行
	public void GetCurrentAllianceRank(uint page_num, uint page_size)
	{
		GAMECMD.CTS_GAMECMD_CHAMPIONSHIP_GET_RANK_GUILD_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 24001;
		req.nPage3 = page_num;
		req.nPageSize4 = page_size;
		
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_CHAMPIONSHIP_GET_RANK_GUILD_T>(req);
		LoadingManager.instance.AddLoadingCmd(24001);
	}
	
	public void GetCurrentAllianceRankRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_CHAMPIONSHIP_GET_RANK_GUILD_T info = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CHAMPIONSHIP_GET_RANK_GUILD_T>(buff);
		
		if (info.nRst1 == 0)
		{
			// Alliance replies clear AllianceRankList and my_alliance_rank_data, then take the
			// total from the header.
			AllianceRankList.Clear();
			my_alliance_rank_data = new GAMECMD.ChampionshipRankGuild(); 
			alliance_total_num = info.nTotalNum2;
			int length = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_CHAMPIONSHIP_GET_RANK_GUILD_T>();
			int bufflen = buff.Length - length;
			byte[] buffer = new byte[bufflen];
			Array.Copy(buff, length, buffer, 0, bufflen);
			GAMECMD.ChampionshipRankGuild[] arr = DataConvert.ByteToStructArray<GAMECMD.ChampionshipRankGuild>(buffer, (int)info.nNum3);
			int index = 0;
			// The first record is treated as the player's own alliance when its guild ID equals
			// the player's AllianceID; it is then kept out of AllianceRankList.
			if (arr.Length > 0 && arr[0].nGuildID2 == CommonData.player_online_info.AllianceID)
			{
				index++;
				my_alliance_rank_data = arr[0];
			}
			
			for (; index < arr.Length; index++)
			{
				AllianceRankList.Add(arr[index]);
			}
			
			U3dCmn.SendMessage("Champion/ChampionWin", "InitialData", null);
		}
	}
	
	//上一期联盟排行
	public void GetHistoryAllianceRank(uint page_num, uint page_size)
	{
		GAMECMD.CTS_GAMECMD_CHAMPIONSHIP_GET_RANK_GUILD_LAST_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 24003;
		req.nPage3 = page_num;
		req.nPageSize4 = page_size;
		
		TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_CHAMPIONSHIP_GET_RANK_GUILD_LAST_T>(req);
		LoadingManager.instance.AddLoadingCmd(24003);
	}
	
	public void GetHistoryAllianceRankRst(byte[] buff)
	{
		// Parsed with the previous-period header type, but it writes the same alliance fields as
		// the current-period reply.
		GAMECMD.STC_GAMECMD_CHAMPIONSHIP_GET_RANK_GUILD_LAST_T info = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CHAMPIONSHIP_GET_RANK_GUILD_LAST_T>(buff);
		
		if (info.nRst1 == 0)
		{
			AllianceRankList.Clear();
			my_alliance_rank_data = new GAMECMD.ChampionshipRankGuild();
			alliance_total_num = info.nTotalNum2;
			int length = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_CHAMPIONSHIP_GET_RANK_GUILD_LAST_T>();
			int bufflen = buff.Length - length;
			byte[] buffer = new byte[bufflen];
			Array.Copy(buff, length, buffer, 0, bufflen);
			GAMECMD.ChampionshipRankGuild[] arr = DataConvert.ByteToStructArray<GAMECMD.ChampionshipRankGuild>(buffer, (int)info.nNum3);
			int index = 0;
			if (arr.Length > 0 && arr[0].nGuildID2 == CommonData.player_online_info.AllianceID)
			{
				index++;
				my_alliance_rank_data = arr[0];
			}
			
			for (; index < arr.Length; index++)
			{
				AllianceRankList.Add(arr[index]);
			}
			
			U3dCmn.SendMessage("Champion/ChampionWin", "InitialData", null);
		}
	}
}
