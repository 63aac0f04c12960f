/*
 * Keeps client-side state for the Rise of Empire activity. Each request method sends a command
 * over TcpMsger and registers it with LoadingManager. The matching *Rst method decodes the raw
 * reply bytes, updates the score, the end time or the rank list, and then tells RiseofEmpireWin to
 * redraw through U3dCmn.SendMessage. A reply with a nonzero result code changes nothing. GetStatus
 * stores a flag that the next GetStatusRst reads.
 */
using UnityEngine;
using GAMECMD;
using System.Collections.Generic;

public class RiseofEmpireManager : MonoBehaviour
{
	/// <summary>
	/// The single instance is built by the static constructor, and the private constructor blocks
	/// any other instance.
	/// </summary>
	private static RiseofEmpireManager _instance;
	/// <summary>
	/// Holds ranking records, minus the player's own record when the server sends it first.
	/// </summary>
	public List<GAMECMD.ActivityDevelopRankPlayer> RankList = new List<GAMECMD.ActivityDevelopRankPlayer> ();
	public GAMECMD.ActivityDevelopRankPlayer my_rank_data;
	
	/// <summary>
	/// Score from the last successful status reply; AchieveRewardItem and RiseofEmpireRankItem read
	/// it.
	/// </summary>
	public uint point_num;
	/// <summary>
	/// Absolute end time on the DataConvert.DateTimeToInt scale, so callers get the remaining
	/// seconds as endtime minus now.
	/// </summary>
	public int endtime;
	public bool start_event = false;
	/// <summary>
	/// Remembers the flag from the last GetStatus call until its reply arrives.
	/// </summary>
	private bool show_win;
	private RiseofEmpireManager()
	{
	}
	static RiseofEmpireManager()
	{
		_instance = new RiseofEmpireManager();
	}
	public static RiseofEmpireManager Instance
	{
		get
		{
			return _instance;
		}
	}
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	/// <summary>
	/// Passing show as true makes the reply refresh the open window; false only updates
	/// start_event.
	/// </summary>
	public void GetStatus(bool show)
	{
		CTS_GAMECMD_ACTIVITY_DEVELOP_GET_STATUS_T send_info;
		
		send_info.nCmd1 = (byte)GameCmdType.CMD_ACTIVITY_REQUEST;
		send_info.nGameCmd2 = (uint)ACTIVITY_GAMECMD.GAMECMD_ACTIVITY_DEVELOP_GET_STATUS_C;
		
		TcpMsger.SendLogicData<CTS_GAMECMD_ACTIVITY_DEVELOP_GET_STATUS_T> (send_info);
		LoadingManager.instance.AddLoadingCmd((int)ACTIVITY_GAMECMD.GAMECMD_ACTIVITY_DEVELOP_GET_STATUS_C);
		show_win = show;
	}
	
	public void GetStatusRst(byte[] buff)
	{
		STC_GAMECMD_ACTIVITY_DEVELOP_GET_STATUS_T rev_info = DataConvert.ByteToStruct<STC_GAMECMD_ACTIVITY_DEVELOP_GET_STATUS_T> (buff);
		if (rev_info.nRst1 == 0) {
			point_num = rev_info.nScore2;
			// The server sends remaining seconds, which are turned into an absolute time against
			// the local clock: 3600 left at local time T gives endtime T+3600.
			endtime = (int)rev_info.nEndLeftTime3+DataConvert.DateTimeToInt(System.DateTime.Now);
			// When the window asked for status, start_event is left as it was.
			if (show_win) {
				U3dCmn.SendMessage ("RiseofEmpire/RiseofEmpireWin", "InitialData", null);
			} else if(rev_info.nEndLeftTime3 > 0){
				start_event = true;
			} else {
				start_event = false;
			}
		}
	}
	
	public void GetCurrentRank(uint page, uint pagesize)
	{
		CTS_GAMECMD_ACTIVITY_DEVELOP_GET_RANK_PLAYER_T send_info;
		
		send_info.nCmd1 = (byte)GameCmdType.CMD_ACTIVITY_REQUEST;
		send_info.nGameCmd2 = (uint)ACTIVITY_GAMECMD.GAMECMD_ACTIVITY_DEVELOP_GET_RANK_PLAYER_C;
		send_info.nPage3 = page;
		send_info.nPageSize4 = pagesize;
		
		TcpMsger.SendLogicData<CTS_GAMECMD_ACTIVITY_DEVELOP_GET_RANK_PLAYER_T> (send_info);
		LoadingManager.instance.AddLoadingCmd((int)ACTIVITY_GAMECMD.GAMECMD_ACTIVITY_DEVELOP_GET_RANK_PLAYER_C);
	}
	
	/// <summary>
	/// The reply is a fixed header struct followed by nNum3 ActivityDevelopRankPlayer records. The
	/// header size is measured so the records can be sliced off and decoded as an array.
	/// </summary>
	public void GetCurrentRankRst(byte[] buff)
	{
		STC_GAMECMD_ACTIVITY_DEVELOP_GET_RANK_PLAYER_T rev_info = DataConvert.ByteToStruct<STC_GAMECMD_ACTIVITY_DEVELOP_GET_RANK_PLAYER_T> (buff);
		if (rev_info.nRst1 == 0) {
			RankList.Clear ();
			my_rank_data = new ActivityDevelopRankPlayer();
			
			int head_sugar = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_ACTIVITY_DEVELOP_GET_RANK_PLAYER_T>();
			// For example, a 112-byte buffer with a 12-byte header gives 100 bytes of records.
			int single_size = buff.Length - head_sugar;
			byte[] temp_buff = new byte[single_size];
			System.Array.Copy (buff, head_sugar, temp_buff, 0, single_size);
			ActivityDevelopRankPlayer[] unit_array = DataConvert.ByteToStructArray<ActivityDevelopRankPlayer>(temp_buff, (int)rev_info.nNum3);
			int start_index = 0;
			// The first record counts as the player's own only when its account ID matches.
			// Otherwise my_rank_data stays a default record with nRank1 of 0, which
			// RiseofEmpireRankItem draws from local player data.
			if(unit_array.Length > 0){
				if(unit_array[0].nAccountID2 == CommonData.player_online_info.AccountID){
					start_index ++;
					my_rank_data = unit_array[0];
				}
			}
			// Starts after the player's own record when it was taken, so that record is not listed
			// twice.
			for(; start_index < unit_array.Length; start_index ++){
				RankList.Add(unit_array[start_index]);
			}
			U3dCmn.SendMessage ("RiseofEmpire/RiseofEmpireWin", "InitialData", null);
		}
	}
	
	
	/// <summary>
	/// Same request as GetCurrentRank, but for the last finished event; RiseofEmpireWin picks it
	/// once endtime has passed.
	/// </summary>
	public void GetHistoryRank(uint page, uint pagesize)
	{
		CTS_GAMECMD_ACTIVITY_DEVELOP_GET_RANK_PLAYER_LAST_T send_info;
		
		send_info.nCmd1 = (byte)GameCmdType.CMD_ACTIVITY_REQUEST;
		send_info.nGameCmd2 = (uint)ACTIVITY_GAMECMD.GAMECMD_ACTIVITY_DEVELOP_GET_RANK_PLAYER_LAST_C;
		send_info.nPage3 = page;
		send_info.nPageSize4 = pagesize;
		
		TcpMsger.SendLogicData<CTS_GAMECMD_ACTIVITY_DEVELOP_GET_RANK_PLAYER_LAST_T> (send_info);
		LoadingManager.instance.AddLoadingCmd((int)ACTIVITY_GAMECMD.GAMECMD_ACTIVITY_DEVELOP_GET_RANK_PLAYER_LAST_C);
	}
	/// <summary>
	/// Same parsing as GetCurrentRankRst, using the header struct of the last-event reply.
	/// </summary>
	public void GetHistoryRankRst(byte[] buff)
	{
		STC_GAMECMD_ACTIVITY_DEVELOP_GET_RANK_PLAYER_LAST_T rev_info = DataConvert.ByteToStruct<STC_GAMECMD_ACTIVITY_DEVELOP_GET_RANK_PLAYER_LAST_T> (buff);
		if (rev_info.nRst1 == 0) {
			RankList.Clear ();
			my_rank_data = new ActivityDevelopRankPlayer();
			
			int head_sugar = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_ACTIVITY_DEVELOP_GET_RANK_PLAYER_LAST_T>();
			int single_size = buff.Length - head_sugar;
			byte[] temp_buff = new byte[single_size];
			System.Array.Copy (buff, head_sugar, temp_buff, 0, single_size);
			ActivityDevelopRankPlayer[] unit_array = DataConvert.ByteToStructArray<ActivityDevelopRankPlayer>(temp_buff, (int)rev_info.nNum3);
			int start_index = 0;
			if(unit_array.Length > 0){
				if(unit_array[0].nAccountID2 == CommonData.player_online_info.AccountID){
					start_index ++;
					my_rank_data = unit_array[0];
				}
			}
			for(; start_index < unit_array.Length; start_index ++){
				RankList.Add(unit_array[start_index]);
			}
			U3dCmn.SendMessage ("RiseofEmpire/RiseofEmpireWin", "InitialData", null);
		}
	}
}
