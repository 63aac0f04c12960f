/*
 * Keeps the arena event's state from the server and connects network replies to the arena window.
 * Each request method sends a command struct through TcpMsger and registers the same command id
 * with LoadingManager. The matching *Rst method turns the reply bytes into a struct and updates
 * the fields only when nRst1 is 0. It then sends InitialData to the Arena/ArenaEventWin object.
 * Current and past rankings share one reply layout: a header struct followed by nNum3 rank
 * entries. The player's own entry is taken out when it comes first.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

public class ArenaEventManager : MonoBehaviour
{
    /////////////////////////////////////////////////////////////////////////
    //Singleton
    /////////////////////////////////////////////////////////////////////////
    static ArenaEventManager _instance;

    public static ArenaEventManager Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// The static constructor creates the one instance; the private constructor keeps other code
    /// from creating more.
    /// </summary>
    static ArenaEventManager()
    {
        _instance = new ArenaEventManager();
    }

    private ArenaEventManager()
    {
    }

    /// <summary>
    /// The player's own row. It is reset to a default value on each rank reply, so it keeps nRank1
    /// 0 unless the player's entry leads the page.
    /// </summary>
    public GAMECMD.ActivityArenaRankPlayer my_rank_data;
    public List<GAMECMD.ActivityArenaRankPlayer> RankList = new List<GAMECMD.ActivityArenaRankPlayer>();
    /// <summary>
    /// Total ranked entries across all pages; ArenaEventWin derives its page count from this.
    /// </summary>
    public uint rank_total_num = 0;
    public uint score = 0;
    /// <summary>
    /// Absolute end time on the DataConvert.DateTimeToInt scale, built from the server's remaining
    /// seconds.
    /// </summary>
    public int endtime = 0;

    void Start()
    {

    }

    void Update()
    {

    }

    public void GetStatus()
    {
        GAMECMD.CTS_GAMECMD_ACTIVITY_ARENA_GET_STATUS_T tmp;
        tmp.nCmd1 = (byte)GAMECMD.CTS_GAMECMD_T.CTS_GAMECMD_OTHER;
        tmp.nGameCmd2 = (uint)GAMECMD.CTS_GAMECMD_OTHER_T.CTS_GAMECMD_ACTIVITY_ARENA_GET_STATUS;
        TcpMsger.SendLogicData(tmp);
        // Registers the command with LoadingManager under the same id that was sent.
        LoadingManager.instance.AddLoadingCmd((uint)GAMECMD.CTS_GAMECMD_OTHER_T.CTS_GAMECMD_ACTIVITY_ARENA_GET_STATUS);
    }

    public void GetStatusRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_ACTIVITY_ARENA_GET_STATUS_T stc_struct = DataConvert.ByteToStruct
            <GAMECMD.STC_GAMECMD_ACTIVITY_ARENA_GET_STATUS_T>(buff);
        if (stc_struct.nRst1 == 0)
        {
            score = stc_struct.nScore2;
            // The server sends seconds left, so adding the local now gives an end time. For
            // example, 3600 left at time T gives T+3600.
            endtime = (int)stc_struct.nEndLeftTime3 + DataConvert.DateTimeToInt(DateTime.Now);
            U3dCmn.SendMessage("Arena/ArenaEventWin", "InitialData", null);
        }
    }

    /// <summary>
    /// page_num is zero-based: ArenaEventWin passes its page number minus one.
    /// </summary>
    public void GetCurrentRank(uint page_num, uint page_size)
    {
        GAMECMD.CTS_GAMECMD_ACTIVITY_ARENA_GET_RANK_PLAYER_T tmp;
        tmp.nCmd1 = (byte)GAMECMD.CTS_GAMECMD_T.CTS_GAMECMD_OTHER;
        tmp.nGameCmd2 = (uint)GAMECMD.CTS_GAMECMD_OTHER_T.CTS_GAMECMD_ACTIVITY_ARENA_GET_RANK_PLAYER;
        tmp.nPage3 = page_num;
        tmp.nPageSize4 = page_size;
        TcpMsger.SendLogicData(tmp);
        LoadingManager.instance.AddLoadingCmd((uint)GAMECMD.CTS_GAMECMD_OTHER_T.CTS_GAMECMD_ACTIVITY_ARENA_GET_RANK_PLAYER);
    }

    public void GetCurrentRankRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_ACTIVITY_ARENA_GET_RANK_PLAYER_T stc_struct = DataConvert.ByteToStruct
            <GAMECMD.STC_GAMECMD_ACTIVITY_ARENA_GET_RANK_PLAYER_T>(buff);
        if (stc_struct.nRst1 == 0)
        {
            RankList.Clear();
            // Cleared so a page without the player's entry does not show the row from an earlier
            // page.
            my_rank_data = new GAMECMD.ActivityArenaRankPlayer();
            rank_total_num = stc_struct.nTotalNum2;
            // The rank entries start right after the header struct. A reply of header size plus N
            // bytes passes N bytes to ByteToStructArray, which reads nNum3 entries.
            int hdr_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_ACTIVITY_ARENA_GET_RANK_PLAYER_T>();
            int buff_len = buff.Length - hdr_size;
            byte[] bytes = new byte[buff_len];
            Array.Copy(buff, hdr_size, bytes, 0, buff_len);
            GAMECMD.ActivityArenaRankPlayer[] array = DataConvert.ByteToStructArray
                <GAMECMD.ActivityArenaRankPlayer>(bytes, (int)stc_struct.nNum3);
            int i = 0;
            // Only the first entry is checked. If it is the player's own account, it becomes
            // my_rank_data and is left out of RankList, so the list can hold nNum3 - 1 rows.
            if (array.Length > 0 && array[0].nAccountID2 == CommonData.player_online_info.AccountID)
            {
                i++;
                my_rank_data = array[0];
            }
            for (; i < array.Length; i++)
            {
                RankList.Add(array[i]);
            }
            // The window redraws from RankList and my_rank_data only after they are filled.
            U3dCmn.SendMessage("Arena/ArenaEventWin", "InitialData", null);
        }
    }

    public void GetHistoryRank(uint page_num, uint page_size)
    {
        GAMECMD.CTS_GAMECMD_ACTIVITY_ARENA_GET_RANK_PLAYER_LAST_T tmp;
        tmp.nCmd1 = (byte)GAMECMD.CTS_GAMECMD_T.CTS_GAMECMD_OTHER;
        tmp.nGameCmd2 = (uint)GAMECMD.CTS_GAMECMD_OTHER_T.CTS_GAMECMD_ACTIVITY_ARENA_GET_RANK_PLAYER_LAST;
        tmp.nPage3 = page_num;
        tmp.nPageSize4 = page_size;
        TcpMsger.SendLogicData(tmp);
        LoadingManager.instance.AddLoadingCmd((uint)GAMECMD.CTS_GAMECMD_OTHER_T.CTS_GAMECMD_ACTIVITY_ARENA_GET_RANK_PLAYER_LAST);
    }

    public void GetHistoryRankRst(byte[] buff)
    {
        // Same parsing as GetCurrentRankRst, using the header struct of the past-ranking reply.
        GAMECMD.STC_GAMECMD_ACTIVITY_ARENA_GET_RANK_PLAYER_LAST_T stc_struct = DataConvert.ByteToStruct
            <GAMECMD.STC_GAMECMD_ACTIVITY_ARENA_GET_RANK_PLAYER_LAST_T>(buff);
        if (stc_struct.nRst1 == 0)
        {
            RankList.Clear();
            my_rank_data = new GAMECMD.ActivityArenaRankPlayer();
            rank_total_num = stc_struct.nTotalNum2;
            int hdr_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_ACTIVITY_ARENA_GET_RANK_PLAYER_LAST_T>();
            int buff_len = buff.Length - hdr_size;
            byte[] bytes = new byte[buff_len];
            Array.Copy(buff, hdr_size, bytes, 0, buff_len);
            GAMECMD.ActivityArenaRankPlayer[] array = DataConvert.ByteToStructArray
                <GAMECMD.ActivityArenaRankPlayer>(bytes, (int)stc_struct.nNum3);
            int i = 0;
            // As with the current ranking, the player's entry is split out only when it is first
            // in the array.
            if (array.Length > 0 && array[0].nAccountID2 == CommonData.player_online_info.AccountID)
            {
                i++;
                my_rank_data = array[0];
            }
            for (; i < array.Length; i++)
            {
                RankList.Add(array[i]);
            }
            U3dCmn.SendMessage("Arena/ArenaEventWin", "InitialData", null);
        }
    }
}
