/*
 * Client side of the dragon summon activity. Each request method fills a fixed command struct,
 * sends it with TcpMsger and registers its command id with LoadingManager. The matching ...Rst
 * method decodes the reply bytes, stores the data in the shared public fields and tells a
 * DragonSummon window to redraw. Variable-length replies are a fixed header struct followed by
 * nNum records. Some replies start further requests: a donation result can re-fetch status, and a
 * city detail reply asks for that city's player ranking.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GAMECMD;

/// <summary>
/// Holds the latest decoded reply data, which windows read back after they are told to refresh.
/// </summary>
public class DragonSummonManager : MonoBehaviour
{
	/// <summary>
	/// Replaced as a whole by GetDragonStatusRst, but DonateResourceRst overwrites only its current
	/// and maximum resource counts when no boss was generated.
	/// </summary>
	public STC_GAMECMD_CALL_BOSS_GET_GUILD_STATUS_T status;

	/// <summary>
	/// Reset to an empty value on every successful personal rank reply, and filled only when the
	/// first record belongs to the logged-in account.
	/// </summary>
	public CallBossRankPlayer my_rank_data;
	/// <summary>
	/// Never holds the player's own record when the server sent it first, because that record goes
	/// into my_rank_data.
	/// </summary>
	public List<CallBossRankPlayer> PersonalRankList = new List<CallBossRankPlayer>();
	/// <summary>
	/// The total the server reports, which can be larger than the count of entries in
	/// PersonalRankList for one page.
	/// </summary>
	public uint personal_total_num;

	public CallBossRankGuild my_alliance_rank_data;
	public List<CallBossRankGuild> AllianceRankList = new List<CallBossRankGuild> ();
	public uint alliance_total_num;

	/// <summary>
	/// Set from the nScore fields of both the status and the donation replies.
	/// </summary>
	public uint medal_num;
	
	/// <summary>
	/// An absolute end time: the remaining time from the reply plus the current time from
	/// DataConvert.DateTimeToInt. For example, 3600 left at a current value of 1000000 gives
	/// 1003600.
	/// </summary>
	public int endtime;

	public List<CallBossDonationRank> DragonDonationList = new List<CallBossDonationRank> ();
	public List<CallBossCityRankPlayer> DragonRankList = new List <CallBossCityRankPlayer> ();
	public uint dragon_record_total_num ;
	
	/// <summary>
	/// Created once by the static constructor, so Instance returns that object and not a component
	/// found in a scene.
	/// </summary>
	private static DragonSummonManager _instance;
		
	private DragonSummonManager()
	{
		
	}
	
	static DragonSummonManager()
	{
		_instance = new DragonSummonManager();
	}
	
	public static DragonSummonManager Instance
	{
		get
		{
			return _instance;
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
	
	/// <summary>
	/// Only sends the request. Nothing here waits for the reply, which GetStatusRst decodes.
	/// </summary>
	public void GetStatus()
	{
		CTS_GAMECMD_CALL_BOSS_GET_STATUS_T cmd;
		cmd.nCmd1 = (byte)CMDGame._CMD_BASE_ACTIVITY_;
		cmd.nGameCmd2 = (uint)CMDGameActivity.CMD_ACTIVITY_CALL_BOSS_GET_STATUS;

		TcpMsger.SendLogicData(cmd);
		LoadingManager.instance.AddLoadingCmd((int)CMDGameActivity.CMD_ACTIVITY_CALL_BOSS_GET_STATUS);

	}

	public void GetStatusRst(byte[] buff)
	{

		STC_GAMECMD_CALL_BOSS_GET_STATUS_T result = DataConvert.ByteToStruct<STC_GAMECMD_CALL_BOSS_GET_STATUS_T>(buff);

		// When nRst1 is not 0, the fields keep their old values and no window is told to redraw.
		if (result.nRst1 == 0) {

			medal_num=result.nScore2;
			endtime=(int)result.nEndLeftTime3+DataConvert.DateTimeToInt(DateTime.Now) ;
			
			U3dCmn.SendMessage("DragonSummon/DragonSummonWin","InitialData",null);
		
		}
	
	}
	


	public void GetDragonStatus()
	{
		CTS_GAMECMD_CALL_BOSS_GET_GUILD_STATUS_T cmd;
		cmd.nCmd1 = (byte)CMDGame._CMD_BASE_ACTIVITY_;
		cmd.nGameCmd2 = (uint)CMDGameActivity.CMD_ACTIVITY_CALL_BOSS_GET_GUILD_STATUS;

		TcpMsger.SendLogicData(cmd);
		LoadingManager.instance.AddLoadingCmd((int)CMDGameActivity.CMD_ACTIVITY_CALL_BOSS_GET_GUILD_STATUS);

	}

	public void GetDragonStatusRst(byte[] buff)
	{

		
		STC_GAMECMD_CALL_BOSS_GET_GUILD_STATUS_T result = DataConvert.ByteToStruct<STC_GAMECMD_CALL_BOSS_GET_GUILD_STATUS_T>(buff);
		// Stored without checking any result code, so a failed reply still overwrites status
		// before the window redraws.
		status = result;
		U3dCmn.SendMessage("DragonSummon/DragonSummonWin","InitialData",null);
			
	}
	/// <summary>
	/// Sends res_type and num exactly as given, with no checks on the client.
	/// </summary>
	public void DonateResource (uint res_type, uint num)
	{
		CTS_GAMECMD_CALL_BOSS_DONATE_T cmd ;
		cmd.nCmd1 = (byte)CMDGame._CMD_BASE_ACTIVITY_;
		cmd.nGameCmd2 = (uint)CMDGameActivity.CMD_ACTIVITY_CALL_BOSS_DONATE;
		cmd.nResType3 = res_type ;
		cmd.nResNum4 = num ; 
	
		TcpMsger.SendLogicData(cmd) ;
		LoadingManager.instance.AddLoadingCmd((int)CMDGameActivity.CMD_ACTIVITY_CALL_BOSS_DONATE);
	}
	
	public void DonateResourceRst(byte[] buff)
	{
	
		STC_GAMECMD_CALL_BOSS_DONATE_T result = DataConvert.ByteToStruct<STC_GAMECMD_CALL_BOSS_DONATE_T>(buff);
		
		if (result.nRst1 == 0)
		{
			U3dCmn.SendMessage("DragonSummon/DragonSummonDonateWin", "DismissPanel", null);
			// When bIsBossGen2 is 1, the donation completed the boss, so the full guild status is
			// fetched again instead of patching the counts.
			if(result.bIsBossGen2 == 1)
			{
				medal_num = result.nScore3;
				GetDragonStatus();
			}
			else
			{
				// Only the current and maximum resource fields are patched. The rest of status
				// keeps its value from the last GetDragonStatusRst.
				status.nCurResNum8 = result.nCurResNum4;
				status.nMaxResNum7 = result.nMaxResNum5;
				medal_num = result.nScore3;
				U3dCmn.SendMessage("DragonSummon/DragonSummonWin", "InitialData", null);
			}
		}
		else if (result.nRst1 == -10 || result.nRst1 == -4) 
		{
			// 贡献已满，或相差值小于一个
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(464));
			// Codes -10 and -4 show a warning and then reload the guild status, so the window
			// shows the server's real counts.
			GetDragonStatus();
		}
		else
		{
			// Any other failure reloads both the personal and the guild status to get back in step
			// with the server.
			GetStatus();
			GetDragonStatus();
		}
	}


	public void GetDragonInfo(uint posx, uint posy)
	{
		CTS_GAMECMD_CALL_BOSS_GET_CITY_T cmd ;
		cmd.nCmd1 = (byte)CMDGame._CMD_BASE_ACTIVITY_;
		cmd.nGameCmd2 = (uint)CMDGameActivity.CMD_ACTIVITY_CALL_BOSS_GET_CITY;
		cmd.nPosX3 = posx ;
		cmd.nPosY4 = posy ;
	
		TcpMsger.SendLogicData(cmd) ;
		LoadingManager.instance.AddLoadingCmd((int)CMDGameActivity.CMD_ACTIVITY_CALL_BOSS_GET_CITY);
	}
	
	public void GetDragonInfoRst(byte[] buff)
	{
	
		STC_GAMECMD_CALL_BOSS_GET_CITY_T result = DataConvert.ByteToStruct<STC_GAMECMD_CALL_BOSS_GET_CITY_T>(buff);
		
		if (result.nRst1 == 0)

		{
			// The reply is a header struct followed by a payload. For example, a 100-byte buffer
			// with a 40-byte header leaves a 60-byte payload, which is copied out and decoded
			// here.
			int base_len = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_CALL_BOSS_GET_CITY_T>();
			int destlen = buff.Length-base_len;
			byte[] dest = new byte[destlen] ;
			
			Array.Copy(buff,base_len, dest,0, destlen);

			CallBossCityDetail city_detail = DataConvert.ByteToStruct<CallBossCityDetail> (dest) ;

			GameObject win = DragonInfoSummonWin.OpenWindow();
			if (win != null)
			{
				win.GetComponent<DragonInfoSummonWin>().InitialData(city_detail);
			}

			// Asks for page 0 with 10 entries of this city's player ranking. It uses the
			// coordinates from the decoded detail, not the ones passed to GetDragonInfo.
			GetRankForDragon(city_detail.nPosX3,city_detail.nPosY4,0,10);
		}else{
			// On failure, no window opens and the tiled map cache refreshes all its units instead.
			TiledStorgeCacheData.instance.GPSRefreshAllUnit();
		}
	}


	public void GetDragonDonationRecord ()
	{
		CTS_GAMECMD_CALL_BOSS_GET_DONATION_RANK_T cmd ;
		cmd.nCmd1 = (byte)CMDGame._CMD_BASE_ACTIVITY_;
		cmd.nGameCmd2 = (uint)CMDGameActivity.CMD_ACTIVITY_CALL_BOSS_GET_DONATION_RANK;
	
		
		TcpMsger.SendLogicData(cmd) ;
		LoadingManager.instance.AddLoadingCmd((int)CMDGameActivity.CMD_ACTIVITY_CALL_BOSS_GET_DONATION_RANK);
	}
	
	public void GetDragonDonationRecordRst(byte[] buff)
	{
	
		STC_GAMECMD_CALL_BOSS_GET_DONATION_RANK_T result = DataConvert.ByteToStruct<STC_GAMECMD_CALL_BOSS_GET_DONATION_RANK_T>(buff);
		
		if (result.nRst1 == 0)

		{
			int base_len = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_CALL_BOSS_GET_DONATION_RANK_T>();
			int destlen = buff.Length-base_len;
			byte[] dest = new byte[destlen] ;
			
			Array.Copy(buff,base_len, dest,0, destlen);

			// Decodes nNum2 records from the payload, so the list length follows the header count
			// and not the buffer size.
			CallBossDonationRank[] donation_ranks = DataConvert.ByteToStructArray<CallBossDonationRank> (dest,(int)result.nNum2) ;


			// The list is rebuilt on each reply instead of appended, so DragonDonationRecordWin
			// always sees only the latest result.
			DragonDonationList.Clear();
			for(int i=0;i<donation_ranks.Length;i++){
				DragonDonationList.Add(donation_ranks[i]);

			}
			
			GameObject win = DragonDonationRecordWin.OpenWindow();
			if(win != null)
			{
				win.GetComponent<DragonDonationRecordWin>().InitialData();
			}


		}
	}

	public void GetRankForDragon (uint posx, uint posy, uint page, uint page_size)
	{
		CTS_GAMECMD_CALL_BOSS_CITY_GET_RANK_PLAYER_T cmd ;
		cmd.nCmd1 = (byte)CMDGame._CMD_BASE_ACTIVITY_;
		cmd.nGameCmd2 = (uint)CMDGameActivity.CMD_ACTIVITY_CALL_BOSS_CITY_GET_RANK_PLAYER;
		cmd.nPosX3 = posx;
		cmd.nPosY4 = posy;
		cmd.nPage5 = page ;
		cmd.nPageSize6 = page_size ;
		TcpMsger.SendLogicData(cmd) ;
		LoadingManager.instance.AddLoadingCmd((int)CMDGameActivity.CMD_ACTIVITY_CALL_BOSS_CITY_GET_RANK_PLAYER);
	}

	public void GetRankForDragonRst(byte[] buff)
	{

	
		STC_GAMECMD_CALL_BOSS_CITY_GET_RANK_PLAYER_T result = DataConvert.ByteToStruct<STC_GAMECMD_CALL_BOSS_CITY_GET_RANK_PLAYER_T>(buff);
		
		if (result.nRst1 == 0)

		{
			int base_len = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_CALL_BOSS_CITY_GET_RANK_PLAYER_T>();
			int destlen = buff.Length-base_len;
			byte[] dest = new byte[destlen] ;
			
			Array.Copy(buff,base_len, dest,0, destlen);

			// The header gives nNum3 records on this page, while nTotalNum2 gives the full count
			// used for paging.
			CallBossCityRankPlayer[] rank_players = DataConvert.ByteToStructArray<CallBossCityRankPlayer> (dest,(int)result.nNum3) ;



			DragonRankList.Clear () ;

			for(int i=0;i<rank_players.Length; i++)
			{
				DragonRankList.Add (rank_players[i]) ;
			}
			// The total is stored after the list is filled and before DragonInfoSummonWin is told
			// to redraw.
			dragon_record_total_num = result.nTotalNum2 ;


			U3dCmn.SendMessage("DragonSummon/DragonInfoSummonWin","InitialRankData",null);

			
		}
	}


	// 获取当前巨龙押宝的个人伤害排名

	public void GetCurrentPersonalRank (uint page_num, uint page_size)
	{
		CTS_GAMECMD_CALL_BOSS_GET_RANK_PLAYER_T cmd;
		cmd.nCmd1 = (byte)CMDGame._CMD_BASE_ACTIVITY_;
		cmd.nGameCmd2 = (uint)CMDGameActivity.CMD_ACTIVITY_CALL_BOSS_GET_RANK_PLAYER;
		cmd.nPage3 = page_num;
		cmd.nPageSize4 = page_size;
		TcpMsger.SendLogicData(cmd);
		LoadingManager.instance.AddLoadingCmd((int)CMDGameActivity.CMD_ACTIVITY_CALL_BOSS_GET_RANK_PLAYER);
	}

	public void GetCurrentPersonalRankRst(byte[] buff)
	{

	
		STC_GAMECMD_CALL_BOSS_GET_RANK_PLAYER_T result = DataConvert.ByteToStruct<STC_GAMECMD_CALL_BOSS_GET_RANK_PLAYER_T>(buff);
		
		if (result.nRst1 == 0)

		{
			PersonalRankList.Clear ();
			my_rank_data = new CallBossRankPlayer();

			personal_total_num = result.nTotalNum2;
			int base_len = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_CALL_BOSS_GET_RANK_PLAYER_T>();
			int destlen = buff.Length-base_len;
			byte[] dest = new byte[destlen];
			
			Array.Copy(buff,base_len, dest,0, destlen);

			CallBossRankPlayer[] rank_list_data = DataConvert.ByteToStructArray<CallBossRankPlayer> (dest,(int)result.nNum3) ;

			// The server can put the player's own entry first. If record 0 matches AccountID, it
			// goes into my_rank_data and copying starts at index 1. With 11 records and a match,
			// the list gets 10. Without a match, it gets all 11.
			int j = 0 ;
			if (rank_list_data.Length > 0) {
				if(rank_list_data[0].nCharID2==CommonData.player_online_info.AccountID){ 
					j++;
					my_rank_data = rank_list_data[0];
				}

			}

			for(;j<rank_list_data.Length;j++){

				PersonalRankList.Add(rank_list_data[j]);
			}

			U3dCmn.SendMessage("DragonSummon/DragonSummonWin","InitialData",null);
		}
	}


	// 历史排名 查看巨龙押宝之王历史排名
	public void GetHistoryPersonalRank (uint page_num, uint page_size)
	{
		CTS_GAMECMD_CALL_BOSS_GET_RANK_PLAYER_LAST_T cmd;
		cmd.nCmd1 = (byte)CMDGame._CMD_BASE_ACTIVITY_;
		cmd.nGameCmd2 = (uint)CMDGameActivity.CMD_ACTIVITY_CALL_BOSS_GET_RANK_PLAYER_LAST;
		cmd.nPage3 = page_num;
		cmd.nPageSize4 = page_size;
		TcpMsger.SendLogicData(cmd);
		LoadingManager.instance.AddLoadingCmd((int)CMDGameActivity.CMD_ACTIVITY_CALL_BOSS_GET_RANK_PLAYER_LAST);
	}

	/// <summary>
	/// Uses the same layout and the same fields as the current ranking, so the window shows
	/// whichever of the two replies arrived last.
	/// </summary>
	public void GetHistoryPersonalRankRst(byte[] buff)
	{

		STC_GAMECMD_CALL_BOSS_GET_RANK_PLAYER_LAST_T result = DataConvert.ByteToStruct<STC_GAMECMD_CALL_BOSS_GET_RANK_PLAYER_LAST_T>(buff);
		
		if (result.nRst1 == 0)

		{


			// Cleared before decoding, so a later failure in parsing leaves an empty list rather
			// than the previous page.
			PersonalRankList.Clear ();
			my_rank_data = new CallBossRankPlayer();

			personal_total_num = result.nTotalNum2;
			int base_len = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_CALL_BOSS_GET_RANK_PLAYER_LAST_T>();
			int destlen = buff.Length-base_len;
			byte[] dest = new byte[destlen];
			
			Array.Copy(buff,base_len, dest,0, destlen);
			
			CallBossRankPlayer[] rank_list_data = DataConvert.ByteToStructArray<CallBossRankPlayer> (dest,(int)result.nNum3) ;
			
			int j = 0 ;
			if (rank_list_data.Length > 0) {
				if(rank_list_data[0].nCharID2==CommonData.player_online_info.AccountID){ 
					j++;
					my_rank_data = rank_list_data[0];
				}
				
			}
			
			for(;j<rank_list_data.Length;j++){
				
				PersonalRankList.Add(rank_list_data[j]);
			}
			
			U3dCmn.SendMessage("DragonSummon/DragonSummonWin","InitialData",null);
			
		}
	}


	// 获取当前巨龙押宝的同盟伤害排名
	public void GetCurrentAllianceRank (uint page_num, uint page_size)
	{
		CTS_GAMECMD_CALL_BOSS_GET_RANK_GUILD_T cmd;
		cmd.nCmd1 = (byte)CMDGame._CMD_BASE_ACTIVITY_;
		cmd.nGameCmd2 = (uint)CMDGameActivity.CMD_ACTIVITY_CALL_BOSS_GET_RANK_GUILD;
		cmd.nPage3 = page_num;
		cmd.nPageSize4 = page_size;
		TcpMsger.SendLogicData(cmd);
		LoadingManager.instance.AddLoadingCmd((int)CMDGameActivity.CMD_ACTIVITY_CALL_BOSS_GET_RANK_GUILD);
	}

	public void GetCurrentAllianceRankRst(byte[] buff)
	{

	
		STC_GAMECMD_CALL_BOSS_GET_RANK_GUILD_T result = DataConvert.ByteToStruct<STC_GAMECMD_CALL_BOSS_GET_RANK_GUILD_T>(buff);
		
		if (result.nRst1 == 0)

		{
			// Works like the personal ranking, but fills the alliance fields and
			// alliance_total_num.
			AllianceRankList.Clear ();
			my_alliance_rank_data = new CallBossRankGuild();

			alliance_total_num = result.nTotalNum2;
			int base_len = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_CALL_BOSS_GET_RANK_GUILD_T>();
			int destlen = buff.Length-base_len;
			byte[] dest = new byte[destlen];
			
			Array.Copy(buff,base_len, dest,0, destlen);

			CallBossRankGuild[] rank_list_data = DataConvert.ByteToStructArray<CallBossRankGuild> (dest,(int)result.nNum3) ;

			int j = 0 ;
			if (rank_list_data.Length > 0) {
				// The own-entry check compares the guild id with the player's AllianceID instead
				// of the account id.
				if(rank_list_data[0].nGuildID2==CommonData.player_online_info.AllianceID){ 
					j++;
					my_alliance_rank_data = rank_list_data[0];
				}

			}

			for(;j<rank_list_data.Length;j++){

				AllianceRankList.Add(rank_list_data[j]);
			}
			
			U3dCmn.SendMessage("DragonSummon/DragonSummonWin","InitialData",null);

		}
	}


	// 历史排名 查看巨龙押宝之王历史排名
	public void GetHistoryAllianceRank (uint page_num, uint page_size)
	{
		CTS_GAMECMD_CALL_BOSS_GET_RANK_GUILD_LAST_T cmd;
		cmd.nCmd1 = (byte)CMDGame._CMD_BASE_ACTIVITY_;
		cmd.nGameCmd2 = (uint)CMDGameActivity.CMD_ACTIVITY_CALL_BOSS_GET_RANK_GUILD_LAST;
		cmd.nPage3 = page_num;
		cmd.nPageSize4 = page_size;
		TcpMsger.SendLogicData(cmd);
		LoadingManager.instance.AddLoadingCmd((int)CMDGameActivity.CMD_ACTIVITY_CALL_BOSS_GET_RANK_GUILD_LAST);
	}

	/// <summary>
	/// Historical alliance ranking. It overwrites the same alliance fields as
	/// GetCurrentAllianceRankRst.
	/// </summary>
	public void GetHistoryAllianceRankRst(byte[] buff)
	{

		STC_GAMECMD_CALL_BOSS_GET_RANK_GUILD_LAST_T result = DataConvert.ByteToStruct<STC_GAMECMD_CALL_BOSS_GET_RANK_GUILD_LAST_T>(buff);
		
		if (result.nRst1 == 0)

		{
			AllianceRankList.Clear ();
			my_alliance_rank_data = new CallBossRankGuild();

			alliance_total_num = result.nTotalNum2;
			int base_len = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_CALL_BOSS_GET_RANK_GUILD_LAST_T>();
			int destlen = buff.Length-base_len;
			byte[] dest = new byte[destlen];
			
			Array.Copy(buff,base_len, dest,0, destlen);
			
			CallBossRankGuild[] rank_list_data = DataConvert.ByteToStructArray<CallBossRankGuild> (dest,(int)result.nNum3) ;
			
			int j = 0 ;
			if (rank_list_data.Length > 0) {
				// As in the current ranking, a leading record for the player's own alliance goes
				// into my_alliance_rank_data and is left out of AllianceRankList.
				if(rank_list_data[0].nGuildID2==CommonData.player_online_info.AllianceID){ 
					j++;
					my_alliance_rank_data = rank_list_data[0];
				}
				
			}
			
			for(;j<rank_list_data.Length;j++){
				
				AllianceRankList.Add(rank_list_data[j]);
			}
			
			U3dCmn.SendMessage("DragonSummon/DragonSummonWin","InitialData",null);
			
		}
	}
	
}
