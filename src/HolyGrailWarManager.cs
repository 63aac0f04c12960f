/*
 * Holds the client-side state of the grail war event and runs its request and reply exchanges with
 * the game server. Each request method fills a command struct, sends it through TcpMsger and
 * registers the command with LoadingManager. The matching Rst method parses the reply bytes: first
 * a fixed header struct, then for list replies the array of records that follows it. It stores the
 * results in the public fields, which the window reads when it redraws. A reply with a nonzero
 * nRst1 leaves every stored field unchanged. Current and history rank replies write the same
 * lists, so whichever reply arrives last is what the window shows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HolyGrailWarManager : MonoBehaviour {

    /// <summary>
    /// Created once by the static constructor and handed out by Instance.
    /// </summary>
    private static HolyGrailWarManager _instance;
    /// <summary>
    /// Total city count reported by the server, used by the window to work out the page count.
    /// CupWarCityList holds only the page most recently received.
    /// </summary>
    public uint city_total_num = 0;
    public List<GAMECMD.CupWarCityListUnit> CupWarCityList = new List<GAMECMD.CupWarCityListUnit>();
    /// <summary>
    /// The player's own entry, split off the front of a rank reply. It is reset to a default record
    /// (rank 0) on every successful personal rank reply, so it stays default when the reply does
    /// not start with the player.
    /// </summary>
    public GAMECMD.CupWarRankPlayer my_rank_data = new GAMECMD.CupWarRankPlayer();
    public List<GAMECMD.CupWarRankPlayer> PersonalRankList = new List<GAMECMD.CupWarRankPlayer>();
    public uint personal_total_num = 0;
    public GAMECMD.CupWarRankGuild my_alliance_rank_data = new GAMECMD.CupWarRankGuild();
    public List<GAMECMD.CupWarRankGuild> AllianceRankList = new List<GAMECMD.CupWarRankGuild>();
    public uint alliance_total_num = 0;
    /// <summary>
    /// Score value copied from the status reply and shown as the grail count.
    /// </summary>
    public uint grail_num = 0;
    /// <summary>
    /// Absolute end moment in DataConvert.DateTimeToInt units, not a remaining time. Readers
    /// subtract the current DateTimeToInt value to get the seconds left; zero or less means the
    /// event is over.
    /// </summary>
    public int endtime = 0;

	private HolyGrailWarManager()
	{
	}

	/// <summary>
	/// The only place _instance is assigned, so Instance never returns null.
	/// </summary>
	static HolyGrailWarManager()
	{
		_instance = new HolyGrailWarManager();
	}

	public static HolyGrailWarManager Instance
	{
		get
		{
			return _instance;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Asks the server for event status; the reply bytes are meant for GetStatusRst.
    /// </summary>
    public void GetStatus()
    {
        GAMECMD.CTS_GAMECMD_CUP_WAR_GET_STATUS_T arg_data = new GAMECMD.CTS_GAMECMD_CUP_WAR_GET_STATUS_T();
        arg_data.nCmd1 = (int)CMDGameMBCMD.CMDGameMBCMD_GAMECMD;
        arg_data.nGameCmd2 = (uint)GAMECMD.GameCmd.CMD_GAMECMD_CUP_WAR_GET_STATUS;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_CUP_WAR_GET_STATUS_T>(arg_data);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.CMD_GAMECMD_CUP_WAR_GET_STATUS);
    }
    /// <summary>
    /// On success stores the score and end time, then tells the open window to redraw.
    /// </summary>
    public void GetStatusRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CUP_WAR_GET_STATUS_T data = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CUP_WAR_GET_STATUS_T>(buff);
        if (data.nRst1 == 0)
        {
            grail_num = data.nScore2;
            // Turns the server's seconds-left into an absolute time so it stays valid as time
            // passes. Example: 3600 seconds left at a moment that converts to 1000000 gives
            // endtime 1003600.
            endtime = (int)data.nEndLeftTime3 + DataConvert.DateTimeToInt(DateTime.Now);
            // Delivers InitialData to the window object by path; the window redraws whichever tab
            // is checked.
            U3dCmn.SendMessage("HolyGrailWar/HolyGrailWarWin", "InitialData", null);
        }
    }

    /// <summary>
    /// page is zero-based; the window passes its one-based page number minus one.
    /// </summary>
    public void GetGrailList(uint page, uint pagesize)
    {
        GAMECMD.CTS_GAMECMD_CUP_WAR_GET_CITY_LIST_T arg_data = new GAMECMD.CTS_GAMECMD_CUP_WAR_GET_CITY_LIST_T();
        arg_data.nCmd1 = (int)CMDGameMBCMD.CMDGameMBCMD_GAMECMD;
        arg_data.nGameCmd2 = (uint)GAMECMD.GameCmd.CMD_GAMECMD_CUP_WAR_GET_CITY_LIST;
        arg_data.nPage3 = page;
        arg_data.nPageSize4 = pagesize;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_CUP_WAR_GET_CITY_LIST_T>(arg_data);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.CMD_GAMECMD_CUP_WAR_GET_CITY_LIST);
    }
    public void GetGrailListRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CUP_WAR_GET_CITY_LIST_T data = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CUP_WAR_GET_CITY_LIST_T>(buff);
        // The whole block is skipped on failure, so the previous page of cities stays in place.
        if (data.nRst1 == 0)
        {
            // Cleared before refilling so the list holds exactly the records of this reply.
            CupWarCityList.Clear();
            city_total_num = data.nTotalNum2;
            // Header size in bytes. The city records start right after the header. Example: with a
            // 20-byte header and a 140-byte buffer, the last 120 bytes are copied out and parsed
            // as nNum3 records.
            int offset = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_CUP_WAR_GET_CITY_LIST_T>();
            int data_len = buff.Length - offset;
            byte[] rev_data = new byte[data_len];
            Array.Copy(buff, offset, rev_data, 0, data_len);
            // nNum3 is the record count in this reply; nTotalNum2 is the total across all pages.
            GAMECMD.CupWarCityListUnit[] city_data = DataConvert.ByteToStructArray<GAMECMD.CupWarCityListUnit>(rev_data, (int)data.nNum3);
            for (int n = 0, max = city_data.Length; n < max; ++n)
            {
                CupWarCityList.Add(city_data[n]);
            }
            // The city list refreshes the grail war window, as the status reply does.
            U3dCmn.SendMessage("HolyGrailWar/HolyGrailWarWin", "InitialData", null);
        }
    }

    public void GetHolyCityDetailInfo(uint posx, uint posy)
    {
        GAMECMD.CTS_GAMECMD_CUP_WAR_GET_CITY_T arg_data = new GAMECMD.CTS_GAMECMD_CUP_WAR_GET_CITY_T();
        arg_data.nCmd1 = (int)CMDGameMBCMD.CMDGameMBCMD_GAMECMD;
        arg_data.nGameCmd2 = (uint)GAMECMD.GameCmd.CMD_GAMECMD_CUP_WAR_GET_CITY;
        arg_data.nPosX3 = posx;
        arg_data.nPosY4 = posy;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_CUP_WAR_GET_CITY_T>(arg_data);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.CMD_GAMECMD_CUP_WAR_GET_CITY);
    }
    /// <summary>
    /// Parses the city header plus nArmyDeployNum9 army units from the tail and opens HolyCityWin
    /// with both. On a failure code it opens nothing and refreshes the map units through
    /// TiledStorgeCacheData instead.
    /// </summary>
    public void GetHolyCityDetailInfoRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CUP_WAR_GET_CITY_T data = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CUP_WAR_GET_CITY_T>(buff);
        if (data.nRst1 == 0)
        {
            int offset = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_CUP_WAR_GET_CITY_T>();
            int data_len = buff.Length - offset;
            byte[] rev_data = new byte[data_len];
            Array.Copy(buff, offset, rev_data, 0, data_len);
            GAMECMD.CombatArmyUnit[] army_data = DataConvert.ByteToStructArray<GAMECMD.CombatArmyUnit>(rev_data, (int)data.nArmyDeployNum9);
            // OpenWindow may return null, in which case the parsed data is dropped.
            GameObject obj = HolyCityWin.OpenWindow();
            if (obj != null)
            {
                obj.GetComponent<HolyCityWin>().InitialData(data, army_data);
            }
        }
        else
        {
            TiledStorgeCacheData.instance.GPSRefreshAllUnit();
        }
    }

    /// <summary>
    /// Requests one page of the live personal ranking; the reply is handled by
    /// GetCurrentPersonalRankRst.
    /// </summary>
    public void GetCurrentPersonalRank(uint page_num, uint page_size)
    {
        GAMECMD.CTS_GAMECMD_CUP_WAR_GET_RANK_PLAYER_T arg_data = new GAMECMD.CTS_GAMECMD_CUP_WAR_GET_RANK_PLAYER_T();
        arg_data.nCmd1 = (int)CMDGameMBCMD.CMDGameMBCMD_GAMECMD;
        arg_data.nGameCmd2 = (uint)GAMECMD.GameCmd.CMD_GAMECMD_CUP_WAR_GET_RANK_PLAYER;
        arg_data.nPage3 = page_num;
        arg_data.nPageSize4 = page_size;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_CUP_WAR_GET_RANK_PLAYER_T>(arg_data);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.CMD_GAMECMD_CUP_WAR_GET_RANK_PLAYER);
    }
    /// <summary>
    /// Fills PersonalRankList and my_rank_data from the reply, then makes the window redraw.
    /// </summary>
    public void GetCurrentPersonalRankRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CUP_WAR_GET_RANK_PLAYER_T data = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CUP_WAR_GET_RANK_PLAYER_T>(buff);
        if (data.nRst1 == 0)
        {
            PersonalRankList.Clear();
            // Resetting here means a reply without the player's own entry shows the default rank-0
            // record as the player's row.
            my_rank_data = new GAMECMD.CupWarRankPlayer();
            personal_total_num = data.nTotalNum2;
            int offset = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_CUP_WAR_GET_RANK_PLAYER_T>();
            int data_len = buff.Length - offset;
            byte[] rev_data = new byte[data_len];
            Array.Copy(buff, offset, rev_data, 0, data_len);
            GAMECMD.CupWarRankPlayer[] one_data = DataConvert.ByteToStructArray<GAMECMD.CupWarRankPlayer>(rev_data, data.nNum3);
            int cur_index = 0;
            // A first record whose account ID matches the logged-in player is the player's own
            // entry. It is kept apart and left out of the list. Example: 11 records with the
            // player's first gives my_rank_data = record 0 and 10 list rows; 10 records led by
            // someone else gives 10 rows and a default own entry.
            if (one_data.Length > 0 && one_data[0].nAccountID2 == CommonData.player_online_info.AccountID)
            {
                ++cur_index;
                my_rank_data = one_data[0];
            }
            for (; cur_index < one_data.Length; ++cur_index)
            {
                PersonalRankList.Add(one_data[cur_index]);
            }
            U3dCmn.SendMessage("HolyGrailWar/HolyGrailWarWin", "InitialData", null);
        }
    }

    public void GetHistoryPersonalRank(uint page_num, uint page_size)
    {
        GAMECMD.CTS_GAMECMD_CUP_WAR_GET_RANK_PLAYER_LAST_T arg_data = new GAMECMD.CTS_GAMECMD_CUP_WAR_GET_RANK_PLAYER_LAST_T();
        arg_data.nCmd1 = (int)CMDGameMBCMD.CMDGameMBCMD_GAMECMD;
        arg_data.nGameCmd2 = (uint)GAMECMD.GameCmd.CMD_GAMECMD_CUP_WAR_GET_RANK_PLAYER_LAST;
        arg_data.nPage3 = page_num;
        arg_data.nPageSize4 = page_size;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_CUP_WAR_GET_RANK_PLAYER_LAST_T>(arg_data);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.CMD_GAMECMD_CUP_WAR_GET_RANK_PLAYER_LAST);
    }
    /// <summary>
    /// Same parsing as the current personal reply but for the last finished event; it writes the
    /// same fields.
    /// </summary>
    public void GetHistoryPersonalRankRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CUP_WAR_GET_RANK_PLAYER_LAST_T data = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CUP_WAR_GET_RANK_PLAYER_LAST_T>(buff);
        if (data.nRst1 == 0)
        {
            PersonalRankList.Clear();
            my_rank_data = new GAMECMD.CupWarRankPlayer();
            personal_total_num = data.nTotalNum2;
            int offset = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_CUP_WAR_GET_RANK_PLAYER_LAST_T>();
            int data_len = buff.Length - offset;
            byte[] rev_data = new byte[data_len];
            Array.Copy(buff, offset, rev_data, 0, data_len);
            GAMECMD.CupWarRankPlayer[] one_data = DataConvert.ByteToStructArray<GAMECMD.CupWarRankPlayer>(rev_data, data.nNum3);
            int cur_index = 0;
            if (one_data.Length > 0 && one_data[0].nAccountID2 == CommonData.player_online_info.AccountID)
            {
                ++cur_index;
                my_rank_data = one_data[0];
            }
            for (; cur_index < one_data.Length; ++cur_index)
            {
                PersonalRankList.Add(one_data[cur_index]);
            }
            U3dCmn.SendMessage("HolyGrailWar/HolyGrailWarWin", "InitialData", null);
        }
    }

    /// <summary>
    /// Requests one page of the live alliance ranking; the reply is handled by
    /// GetCurrentAllianceRankRst.
    /// </summary>
    public void GetCurrentAllianceRank(uint page_num, uint page_size)
    {
        GAMECMD.CTS_GAMECMD_CUP_WAR_GET_RANK_GUILD_T arg_data = new GAMECMD.CTS_GAMECMD_CUP_WAR_GET_RANK_GUILD_T();
        arg_data.nCmd1 = (int)CMDGameMBCMD.CMDGameMBCMD_GAMECMD;
        arg_data.nGameCmd2 = (uint)GAMECMD.GameCmd.CMD_GAMECMD_CUP_WAR_GET_RANK_GUILD;
        arg_data.nPage3 = page_num;
        arg_data.nPageSize4 = page_size;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_CUP_WAR_GET_RANK_GUILD_T>(arg_data);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.CMD_GAMECMD_CUP_WAR_GET_RANK_GUILD);
    }
    /// <summary>
    /// Alliance version of the rank parsing, with AllianceRankList and my_alliance_rank_data as
    /// targets.
    /// </summary>
    public void GetCurrentAllianceRankRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CUP_WAR_GET_RANK_GUILD_T data = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CUP_WAR_GET_RANK_GUILD_T>(buff);
        if (data.nRst1 == 0)
        {
            AllianceRankList.Clear();
            my_alliance_rank_data = new GAMECMD.CupWarRankGuild();
            alliance_total_num = data.nTotalNum2;
            int offset = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_CUP_WAR_GET_RANK_GUILD_T>();
            int data_len = buff.Length - offset;
            byte[] rev_data = new byte[data_len];
            Array.Copy(buff, offset, rev_data, 0, data_len);
            GAMECMD.CupWarRankGuild[] one_data = DataConvert.ByteToStructArray<GAMECMD.CupWarRankGuild>(rev_data, data.nNum3);
            int cur_index = 0;
            // A leading record whose guild ID equals the player's AllianceID is taken as the
            // player's alliance and kept out of the list.
            if (one_data.Length > 0 && one_data[0].nGuildID2 == CommonData.player_online_info.AllianceID)
            {
                ++cur_index;
                my_alliance_rank_data = one_data[0];
            }
            for (; cur_index < one_data.Length; ++cur_index)
            {
                AllianceRankList.Add(one_data[cur_index]);
            }
            U3dCmn.SendMessage("HolyGrailWar/HolyGrailWarWin", "InitialData", null);
        }
    }

    public void GetHistoryAllianceRank(uint page_num, uint page_size)
    {
        GAMECMD.CTS_GAMECMD_CUP_WAR_GET_RANK_GUILD_LAST_T arg_data = new GAMECMD.CTS_GAMECMD_CUP_WAR_GET_RANK_GUILD_LAST_T();
        arg_data.nCmd1 = (int)CMDGameMBCMD.CMDGameMBCMD_GAMECMD;
        arg_data.nGameCmd2 = (uint)GAMECMD.GameCmd.CMD_GAMECMD_CUP_WAR_GET_RANK_GUILD_LAST;
        arg_data.nPage3 = page_num;
        arg_data.nPageSize4 = page_size;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_CUP_WAR_GET_RANK_GUILD_LAST_T>(arg_data);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.CMD_GAMECMD_CUP_WAR_GET_RANK_GUILD_LAST);
    }
    /// <summary>
    /// Same as GetCurrentAllianceRankRst for the last finished event; it writes the same alliance
    /// fields.
    /// </summary>
    public void GetHistoryAllianceRankRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CUP_WAR_GET_RANK_GUILD_LAST_T data = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CUP_WAR_GET_RANK_GUILD_LAST_T>(buff);
        if (data.nRst1 == 0)
        {
            AllianceRankList.Clear();
            my_alliance_rank_data = new GAMECMD.CupWarRankGuild();
            alliance_total_num = data.nTotalNum2;
            int offset = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_CUP_WAR_GET_RANK_GUILD_LAST_T>();
            int data_len = buff.Length - offset;
            byte[] rev_data = new byte[data_len];
            Array.Copy(buff, offset, rev_data, 0, data_len);
            GAMECMD.CupWarRankGuild[] one_data = DataConvert.ByteToStructArray<GAMECMD.CupWarRankGuild>(rev_data, data.nNum3);
            int cur_index = 0;
            if (one_data.Length > 0 && one_data[0].nGuildID2 == CommonData.player_online_info.AllianceID)
            {
                ++cur_index;
                my_alliance_rank_data = one_data[0];
            }
            for (; cur_index < one_data.Length; ++cur_index)
            {
                AllianceRankList.Add(one_data[cur_index]);
            }
            U3dCmn.SendMessage("HolyGrailWar/HolyGrailWarWin", "InitialData", null);
        }
    }
}
