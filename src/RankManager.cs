/*
 * Keeps the client's ranking data: champions, army force (current and historical), victor-path
 * stars and killed army force for all time, last week and this week. Each ranking has a request
 * method that sends a logic command through TcpMsger and registers the command with
 * LoadingManager. Each has a matching Rst method that decodes the reply. On a zero result code,
 * that method copies the bytes after the reply header, parses the announced number of records and
 * replaces the cached list. It caps the total at max_num, splits off the player's own record and
 * tells the Rank/RankWin object to redraw. The two army-force rankings share froce_total_num and
 * my_force_rank_data. The three killed-army-force rankings share TroopKillRankList,
 * my_troop_kill_data and troop_kill_total_num, so each reply overwrites the previous one.
 */
using UnityEngine;
using System.Collections.Generic;
using DataCenter;

public class RankManager : MonoBehaviour {

    private static RankManager mInstance = null;
    public static RankManager Instance
    {
        get
        {
            // Created lazily on first access. An instance already in the scene is reused;
            // otherwise a new GameObject is made and marked DontDestroyOnLoad so the cached
            // rankings survive scene changes.
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(RankManager)) as RankManager;
                if (mInstance == null)
                {
                    GameObject obj = new GameObject("RankManager");
                    DontDestroyOnLoad(obj);
                    mInstance = obj.AddComponent<RankManager>();
                }
            }
            return mInstance;
        }
    }

    /// <summary>
    /// 王者排行所有数据
    /// </summary>
    public List<GAMECMD.RankChampion> RankChampionList = new List<GAMECMD.RankChampion>();

    /// <summary>
    /// 军力排行总数据
    /// </summary>
    public List<GAMECMD.RankArmyForceUnit> TotalForceRankList = new List<GAMECMD.RankArmyForceUnit>();

    /// <summary>
    /// 军力排行历史数据
    /// </summary>
    public List<GAMECMD.RankArmyForceUnit> MaxForceRankList = new List<GAMECMD.RankArmyForceUnit>();
    /// <summary>
    /// 自己的军力信息
    /// </summary>
    public GAMECMD.RankArmyForceUnit my_force_rank_data = new GAMECMD.RankArmyForceUnit();

    /// <summary>
    /// 积分排行榜
    /// </summary>
    public List<GAMECMD.RankVictorPathStarUnit> VpRankList = new List<GAMECMD.RankVictorPathStarUnit>();

    /// <summary>
    /// 剿匪排行榜
    /// </summary>
    public List<GAMECMD.RankKilledArmyForceUnit> TroopKillRankList = new List<GAMECMD.RankKilledArmyForceUnit>();

    /// <summary>
    /// Holds the first record of the latest victor-path reply, which the reply handler treats as
    /// the player's own row.
    /// </summary>
    public GAMECMD.RankVictorPathStarUnit my_vp_rank_data;
    public GAMECMD.RankKilledArmyForceUnit my_troop_kill_data = new GAMECMD.RankKilledArmyForceUnit();

    /// <summary>
    /// Written by both the max-force and total-force replies, so it reflects whichever of the two
    /// arrived last.
    /// </summary>
    public uint froce_total_num = 0;
    /// <summary>
    /// Holds the capped total from the latest victor-path reply.
    /// </summary>
    public uint vp_total_num = 0;
    /// <summary>
    /// Holds the capped total from the latest killed-army-force reply of any of the three kinds.
    /// </summary>
    public uint troop_kill_total_num = 0;

    public uint my_rank = 0;

    /// <summary>
    /// Caps the stored totals. A server total of 350 is stored as 200, while 120 stays 120.
    /// </summary>
    public const int max_num = 200;//显示排行的最大值

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Opening the window is separate from requesting data. Each ranking is filled only after its
    /// own request is answered.
    /// </summary>
    public void OpenRankWin()
    {
        RankWin.OpenWindow();
    }

    /// <summary>
    /// 刷新王者排行数据
    /// </summary>
    public void GetCampaignForRank()
    {

        // The request carries only the module and command id. The struct is declared without an
        // initializer, so every field has to be assigned before it is sent.
        GAMECMD.CTS_GAMECMD_GET_RANK_ALL_CHAMPION_T cts;
        cts.nCmd1 = CMNCMD.CMD_MODULE_TYPE.CMD_MODULE_LOGIC;
        cts.nGameCmd2 = (uint)GAMECMD.GameLogicCmd.GET_RANK_ALL_CHAMPION;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_RANK_ALL_CHAMPION_T>(cts);
        // Registers the same command id that was sent, so the loading state is tied to this
        // request.
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GameLogicCmd.GET_RANK_ALL_CHAMPION);

     }
  
    public void GetCampaignForRankRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_RANK_ALL_CHAMPION_T champion_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_RANK_ALL_CHAMPION_T>(buff);
        // A nonzero nRst1 leaves the cached list and the window untouched.
        if (champion_rst.nRst1 == 0)
        {
            
            // The records start right after the fixed-size reply header. With a 100-byte buffer
            // and a 12-byte header, 88 bytes are copied out for parsing.
            int offset = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_RANK_ALL_CHAMPION_T>();
            int data_length = buff.Length - offset;
            byte[] data_buff = new byte[data_length];
            
            System.Array.Copy(buff, offset, data_buff, 0, data_length);
            // nNum2 records are parsed from the copied bytes.
            GAMECMD.RankChampion[] champion_list = DataConvert.ByteToStructArray<GAMECMD.RankChampion>(data_buff, champion_rst.nNum2);
            RankChampionList.Clear();
            for(int i=0; i< champion_list.Length; i++)
            {
                // The list is cleared above, so each successful reply replaces what was
                // cached before.
                RankChampionList.Add(champion_list[i]);
            }
            // The window is told to rebuild through "InitialCampaignData", not the "InitialData"
            // that every other ranking uses.
            U3dCmn.SendMessage("Rank/RankWin", "InitialCampaignData", null);
        }
    }

    /// <summary>
    /// The page number and page size are passed to the server unchanged; nothing here limits them.
    /// </summary>
    public void GetMaxForceRankInfo(uint page_num, uint page_size)
    {
        GAMECMD.CTS_GAMECMD_GET_RANK_ARMY_FORCE_T cts;
        cts.nCmd1 = CMNCMD.CMD_MODULE_TYPE.CMD_MODULE_LOGIC;
        cts.nGameCmd2 = (uint)GAMECMD.GameLogicCmd.GET_RANK_ARMY_FORCE;
        cts.nPage3 = page_num;
        cts.nPageSize4 = page_size;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_RANK_ARMY_FORCE_T>(cts);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GameLogicCmd.GET_RANK_ARMY_FORCE);
    }

    public void GetMaxForceRankInfoRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_RANK_ARMY_FORCE_T rank_info_message = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_RANK_ARMY_FORCE_T>(buff);
        if (rank_info_message.nRst1 == 0)
        {
            // Cleared first so rows from an earlier page or ranking do not stay in the list.
            MaxForceRankList.Clear();
            // Only the stored total is capped at max_num. The records actually parsed follow
            // nNum3.
            if (rank_info_message.nTotalNum2 > max_num)
            {
                froce_total_num = max_num;
            }
            else
            {
                froce_total_num = rank_info_message.nTotalNum2;
            }

            // The records follow the reply header, so the header size is the offset into the
            // buffer.
            int offset = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_RANK_ARMY_FORCE_T>();
            int data_length = buff.Length - offset;
            byte[] data_buff = new byte[data_length];
            System.Array.Copy(buff, offset, data_buff, 0, data_length);
            GAMECMD.RankArmyForceUnit[] data_list = DataConvert.ByteToStructArray<GAMECMD.RankArmyForceUnit>(data_buff, (int)(rank_info_message.nNum3));
           
            // The first record is taken as the player's own row, and only the records after it
            // become list rows. With nNum3 = 11, that gives the player's record plus 10 rows. With
            // no records, my_force_rank_data keeps its previous value.
            if (data_list.Length > 0)
            {
                my_force_rank_data = data_list[0];
            }
            for (int i = 1; i < data_list.Length; i++)
            {
                MaxForceRankList.Add(data_list[i]);
            }
            // Sent only after the list and total are updated, so the window reads the new data.
            U3dCmn.SendMessage("Rank/RankWin", "InitialData", null);
        }
    }

    /// <summary>
    /// 刷新总军力排行数据
    /// </summary>
    /// <param name="page_num"></param>
    /// <param name="page_size"></param>
    public void GetTotalForceRankInfo(uint page_num, uint page_size)
    {
        GAMECMD.CTS_GAMECMD_GET_RANK_TOTAL_ARMY_FORCE_T cts;
        cts.nCmd1 = CMNCMD.CMD_MODULE_TYPE.CMD_MODULE_LOGIC;
        cts.nGameCmd2 = (uint)GAMECMD.GameLogicCmd.GET_RANK_TOTAL_ARMY_FORCE;
        cts.nPage3 = page_num;
        cts.nPageSize4 = page_size;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_RANK_TOTAL_ARMY_FORCE_T>(cts);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GameLogicCmd.GET_RANK_TOTAL_ARMY_FORCE);
    }

    public void GetTotalForceRankInfoRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_RANK_TOTAL_ARMY_FORCE_T rank_info_message = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_RANK_TOTAL_ARMY_FORCE_T>(buff);
        if (rank_info_message.nRst1 == 0)
        {
            // Fills TotalForceRankList, but writes the same total and own-record fields that
            // GetMaxForceRankInfoRst writes.
            TotalForceRankList.Clear();
            if (rank_info_message.nTotalNum2 > max_num)
            {
                froce_total_num = max_num;
            }
            else
            {
                froce_total_num = rank_info_message.nTotalNum2;
            }

            // The record offset is taken from the size of STC_GAMECMD_GET_RANK_ARMY_FORCE_T, the
            // max-force reply header.
            int offset = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_RANK_ARMY_FORCE_T>();
            int data_length = buff.Length - offset;
            byte[] data_buff = new byte[data_length];
            System.Array.Copy(buff, offset, data_buff, 0, data_length);
            GAMECMD.RankArmyForceUnit[] data_list = DataConvert.ByteToStructArray<GAMECMD.RankArmyForceUnit>(data_buff, (int)(rank_info_message.nNum3));

            // As with the max-force reply, the first record always becomes the player's own row,
            // and the rest fill the list.
            if (data_list.Length > 0)
            {
                my_force_rank_data = data_list[0];
            }
            for (int i = 1; i < data_list.Length; i++)
            {
                TotalForceRankList.Add(data_list[i]);
            }
            U3dCmn.SendMessage("Rank/RankWin", "InitialData", null);
        }
    }

    /// <summary>
    /// 刷新积分排行数据
    /// </summary>
    /// <param name="page_num"></param>
    /// <param name="page_size"></param>
    public void GetVPRankInfo(uint page_num, uint page_size)
    {
        GAMECMD.CTS_GAMECMD_GET_RANK_VICTOR_PATH_STAR_T cts;
        cts.nCmd1 = CMNCMD.CMD_MODULE_TYPE.CMD_MODULE_LOGIC;
        cts.nGameCmd2 = (uint)GAMECMD.GameLogicCmd.GET_RANK_VICTOR_PATH_STAR;
        cts.nPage3 = page_num;
        cts.nPageSize4 = page_size;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_RANK_VICTOR_PATH_STAR_T>(cts);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GameLogicCmd.GET_RANK_VICTOR_PATH_STAR);
    }

    public void GetVPRankInfoRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_RANK_VICTOR_PATH_STAR_T rank_info_message = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_RANK_VICTOR_PATH_STAR_T>(buff);
        if (rank_info_message.nRst1 == 0)
        {
            // The victor-path ranking keeps its own total and list, separate from the army-force
            // rankings.
            VpRankList.Clear();
            if (rank_info_message.nTotalNum2 > max_num)
            {
                vp_total_num = max_num;
            }
            else
            {
                vp_total_num = rank_info_message.nTotalNum2;
            }

            int offset = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_RANK_VICTOR_PATH_STAR_T>();
            int data_length = buff.Length - offset;
            byte[] data_buff = new byte[data_length];
            System.Array.Copy(buff, offset, data_buff, 0, data_length);
            GAMECMD.RankVictorPathStarUnit[] data_list = DataConvert.ByteToStructArray<GAMECMD.RankVictorPathStarUnit>(data_buff, (int)(rank_info_message.nNum3));

            // The first record becomes my_vp_rank_data. With an empty reply the previous value
            // stays.
            if (data_list.Length > 0)
            {
                my_vp_rank_data = data_list[0];
            }
            for (int i = 1; i < data_list.Length; i++)
            {
                VpRankList.Add(data_list[i]);
            }
            U3dCmn.SendMessage("Rank/RankWin", "InitialData", null);
        }
    }

    /// <summary>
    /// 获取历史剿匪排行榜
    /// </summary>
    /// <param name="page_num"></param>
    /// <param name="page_size"></param>
    public void GetHistoryTroopKillRank(uint page_num, uint page_size)
    {
        GAMECMD.CTS_GAMECMD_GET_RANK_KILLED_FORCE_ALL_T cts;
        cts.nCmd1 = CMNCMD.CMD_MODULE_TYPE.CMD_MODULE_LOGIC;
        cts.nGameCmd2 = (uint)GAMECMD.GameLogicCmd.GET_RANK_KILLED_FORCE_ALL;
        cts.nPage3 = page_num;
        cts.nPageSize4 = page_size;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_RANK_KILLED_FORCE_ALL_T>(cts);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GameLogicCmd.GET_RANK_KILLED_FORCE_ALL);
    }

    public void GetHistoryTroopKillRankRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_RANK_KILLED_FORCE_ALL_T troop_kill_message = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_RANK_KILLED_FORCE_ALL_T>(buff);
        if (troop_kill_message.nRst1 == 0)
        {
            //如果榜单没有自己，则显示自己相关信息
            my_troop_kill_data = new GAMECMD.RankKilledArmyForceUnit();
            my_troop_kill_data.nRank1 = 0;
            // AccountID is stored in nCharID8, the field the match below compares and the field
            // ForceRankItem uses to open the player card.
            my_troop_kill_data.nCharID8 = CommonData.player_online_info.AccountID;
            my_troop_kill_data.nLevel6 = CommonData.player_online_info.Level;
            my_troop_kill_data.szName3 = DataConvert.StrToBytes(CommonData.player_online_info.CharName);
            my_troop_kill_data.szGuildName5 = DataConvert.StrToBytes(CommonData.player_online_info.AllianceName);


            // Each of the three killed-army-force replies clears this shared list, so only the
            // latest one is kept.
            TroopKillRankList.Clear();
            if (troop_kill_message.nTotalNum2 > max_num)
            {
                troop_kill_total_num = max_num;
            }
            else
            {
                troop_kill_total_num = troop_kill_message.nTotalNum2;
            }

            int offset = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_RANK_KILLED_FORCE_ALL_T>();
            int data_length = buff.Length - offset;
            byte[] data_buff = new byte[data_length];
            System.Array.Copy(buff, offset, data_buff, 0, data_length);
            GAMECMD.RankKilledArmyForceUnit[] data_list = DataConvert.ByteToStructArray<GAMECMD.RankKilledArmyForceUnit>(data_buff, (int)(troop_kill_message.nNum3));

            int pos_index = 0;
            // Unlike the force and victor-path replies, the first record counts as the player's
            // own only when its nCharID8 matches AccountID. With 5 records and a match, 4 rows are
            // listed; without a match, all 5 are listed and the rank-0 placeholder stays.
            if (data_list.Length > 0 && data_list[0].nCharID8 == CommonData.player_online_info.AccountID)
            {
                my_troop_kill_data = data_list[0];
                pos_index++;
            }
            for (int i = pos_index; i < data_list.Length; i++)
            {
                TroopKillRankList.Add(data_list[i]);
            }
            U3dCmn.SendMessage("Rank/RankWin", "InitialData", null);
        }
    }

    /// <summary>
    /// Same request shape as the all-time version, with the last-week command id.
    /// </summary>
    public void GetLastWeekTroopKillRank(uint page_num, uint page_size)
    {
        GAMECMD.CTS_GAMECMD_GET_RANK_KILLED_FORCE_LAST_WEEK_T cts;
        cts.nCmd1 = CMNCMD.CMD_MODULE_TYPE.CMD_MODULE_LOGIC;
        cts.nGameCmd2 = (uint)GAMECMD.GameLogicCmd.GET_RANK_KILLED_FORCE_LAST_WEEK;
        cts.nPage3 = page_num;
        cts.nPageSize4 = page_size;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_RANK_KILLED_FORCE_LAST_WEEK_T>(cts);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GameLogicCmd.GET_RANK_KILLED_FORCE_LAST_WEEK);
    }

    public void GetLastWeekTroopKillRankRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_RANK_KILLED_FORCE_LAST_WEEK_T troop_kill_message = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_RANK_KILLED_FORCE_LAST_WEEK_T>(buff);
        if (troop_kill_message.nRst1 == 0)
        {
            //如果榜单没有自己，则显示自己相关信息
            TroopKillRankList.Clear();
            my_troop_kill_data = new GAMECMD.RankKilledArmyForceUnit();
            my_troop_kill_data.nRank1 = 0;
            my_troop_kill_data.nCharID8 = CommonData.player_online_info.AccountID;
            my_troop_kill_data.nLevel6 = CommonData.player_online_info.Level;
            my_troop_kill_data.szName3 = DataConvert.StrToBytes(CommonData.player_online_info.CharName);
            my_troop_kill_data.szGuildName5 = DataConvert.StrToBytes(CommonData.player_online_info.AllianceName);
            if (troop_kill_message.nTotalNum2 > max_num)
            {
                troop_kill_total_num = max_num;
            }
            else
            {
                troop_kill_total_num = troop_kill_message.nTotalNum2;
            }

            int offset = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_RANK_KILLED_FORCE_LAST_WEEK_T>();
            int data_length = buff.Length - offset;
            byte[] data_buff = new byte[data_length];
            System.Array.Copy(buff, offset, data_buff, 0, data_length);
            GAMECMD.RankKilledArmyForceUnit[] data_list = DataConvert.ByteToStructArray<GAMECMD.RankKilledArmyForceUnit>(data_buff, (int)(troop_kill_message.nNum3));

            int pos_index = 0;
            // The same own-record match as the all-time reply: the first record is split off only
            // when it carries the player's AccountID.
            if (data_list.Length > 0 && data_list[0].nCharID8 == CommonData.player_online_info.AccountID)
            {
                my_troop_kill_data = data_list[0];
                pos_index++;
            }
            for (int i = pos_index; i < data_list.Length; i++)
            {
                TroopKillRankList.Add(data_list[i]);
            }
            // Last-week and all-time results share one list, so the window shows whichever reply
            // arrived last.
            U3dCmn.SendMessage("Rank/RankWin", "InitialData", null);
        }
    }

    /// <summary>
    /// 世界排行榜：本周剿匪数量排行榜
    /// </summary>
    /// <param name="page_num"></param>
    /// <param name="page_size"></param>
    public void GetThisWeekTroopKillRank(uint page_num, uint page_size)
    {
        // Same request shape as the other killed-army-force rankings, with the this-week command
        // id.
        GAMECMD.CTS_GAMECMD_GET_RANK_KILLED_FORCE_THIS_WEEK_T cts;
        cts.nCmd1 = CMNCMD.CMD_MODULE_TYPE.CMD_MODULE_LOGIC;
        cts.nGameCmd2 = (uint)GAMECMD.GameLogicCmd.GET_RANK_KILLED_FORCE_THIS_WEEK;
        cts.nPage3 = page_num;
        cts.nPageSize4 = page_size;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_RANK_KILLED_FORCE_THIS_WEEK_T>(cts);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GameLogicCmd.GET_RANK_KILLED_FORCE_THIS_WEEK);
    }

    public void GetThisWeekTroopKillRankRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_RANK_KILLED_FORCE_THIS_WEEK_T troop_kill_message = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_RANK_KILLED_FORCE_THIS_WEEK_T>(buff);
        if (troop_kill_message.nRst1 == 0)
        {
            //如果榜单没有自己，则显示自己相关信息
            TroopKillRankList.Clear();
            my_troop_kill_data = new GAMECMD.RankKilledArmyForceUnit();
            my_troop_kill_data.nRank1 = 0;
            my_troop_kill_data.nCharID8 = CommonData.player_online_info.AccountID;
            my_troop_kill_data.nLevel6 = CommonData.player_online_info.Level;
            my_troop_kill_data.szName3 = DataConvert.StrToBytes(CommonData.player_online_info.CharName);
            my_troop_kill_data.szGuildName5 = DataConvert.StrToBytes(CommonData.player_online_info.AllianceName);
            if (troop_kill_message.nTotalNum2 > max_num)
            {
                troop_kill_total_num = max_num;
            }
            else
            {
                troop_kill_total_num = troop_kill_message.nTotalNum2;
            }

            int offset = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_RANK_KILLED_FORCE_THIS_WEEK_T>();
            int data_length = buff.Length - offset;
            byte[] data_buff = new byte[data_length];
            System.Array.Copy(buff, offset, data_buff, 0, data_length);
            GAMECMD.RankKilledArmyForceUnit[] data_list = DataConvert.ByteToStructArray<GAMECMD.RankKilledArmyForceUnit>(data_buff, (int)(troop_kill_message.nNum3));

            int pos_index = 0;
            // The same own-record rule applies. Otherwise the player keeps the rank-0 placeholder
            // built from the online player info.
            if (data_list.Length > 0 && data_list[0].nCharID8 == CommonData.player_online_info.AccountID)
            {
                my_troop_kill_data = data_list[0];
                pos_index++;
            }
            for (int i = pos_index; i < data_list.Length; i++)
            {
                TroopKillRankList.Add(data_list[i]);
            }
            // Like the other killed-army-force handlers, the window is signalled only after the
            // shared list, total and own row are all replaced.
            U3dCmn.SendMessage("Rank/RankWin", "InitialData", null);
        }
    }
}
