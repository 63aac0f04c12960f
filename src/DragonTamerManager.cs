/*
 * Sends world-boss requests to the game server and turns each reply into shared state that the
 * dragon tamer windows read. Each request method fills a command struct, sends it through
 * TcpMsger.SendLogicData and registers the same command id with LoadingManager. The matching
 * ...Rst method decodes a fixed header with DataConvert.ByteToStruct, and when nRst1 is zero it
 * decodes the units that follow and notifies a window by path through U3dCmn.SendMessage. A city
 * detail reply opens DragonInfoWin and then chains a guild rank request. Windows reach this state
 * through the static Instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DragonTamerManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Creates the shared instance when the type is first used, so Instance is set before any
    /// window calls it.
    /// </summary>
    static DragonTamerManager()
    {
        _instance = new DragonTamerManager();
    }

    public void GetStatus()
    {
        // The command id written into the struct is also handed to LoadingManager, so one number
        // identifies both the request and its loading entry; every request method below follows
        // this pattern.
        GAMECMD.CTS_GAMECMD_WORLD_BOSS_GET_STATUS_T data;
        data.nCmd1 = (byte)6;
        data.nGameCmd2 = 34603;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_WORLD_BOSS_GET_STATUS_T>(data);
        LoadingManager.instance.AddLoadingCmd(34603);
    }

    /// <summary>
    /// Handles the status reply; a nonzero nRst1 leaves medal_num and endtime unchanged and sends
    /// no notification.
    /// </summary>
    public void GetStatusRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_WORLD_BOSS_GET_STATUS_T rev = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_WORLD_BOSS_GET_STATUS_T>(buff);
        if (rev.nRst1 == 0)
        {
            medal_num = rev.nScore2;
            // The server sends seconds left, which becomes an absolute end time on the
            // DateTimeToInt scale: 3600 seconds left at local time T gives endtime T + 3600.
            // Windows later compare endtime with the current time to decide whether the event is
            // still running.
            endtime = (int)rev.nEndLeftTime3 + DataConvert.DateTimeToInt(System.DateTime.Now);
            U3dCmn.SendMessage("DragonTamer/DragonTamerWin", "InitialData", null);
        }
    }

    /// <summary>
    /// page is zero-based here; DragonTamerWin passes its one-based page number minus one.
    /// </summary>
    public void GetDragonList(uint page, uint pagesize)
    {
        GAMECMD.CTS_GAMECMD_WORLD_BOSS_GET_CITY_LIST_T data;
        data.nCmd1 = (byte)6;
        data.nGameCmd2 = 34604;
        data.nPage3 = page;
        data.nPageSize4 = pagesize;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_WORLD_BOSS_GET_CITY_LIST_T>(data);
        LoadingManager.instance.AddLoadingCmd(34604);
    }

    public void GetDragonListRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_WORLD_BOSS_GET_CITY_LIST_T rev = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_WORLD_BOSS_GET_CITY_LIST_T>(buff);
        if (rev.nRst1 == 0)
        {
            // The list is replaced, not appended, so it holds only the page from the latest reply.
            DragonList.Clear();
            dragon_total_num = rev.nTotalNum2;
            // The header size is the offset of the first unit; an empty payload leaves body_size at
            // zero.
            int head_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_WORLD_BOSS_GET_CITY_LIST_T>();
            int body_size = buff.Length - head_size;
            byte[] body = new byte[body_size];
            System.Array.Copy(buff, head_size, body, 0, body_size);
            // nNum3 from the header gives how many city units follow; they are decoded from the
            // bytes after the header.
            GAMECMD.WorldBossCityListUnit[] units = DataConvert.ByteToStructArray<GAMECMD.WorldBossCityListUnit>(body, (int)rev.nNum3);
            for (int i = 0, imax = units.Length; i < imax; i++)
            {
                DragonList.Add(units[i]);
            }
            U3dCmn.SendMessage("DragonTamer/DragonTamerWin", "InitialData", null);
        }
    }

    public void GetCurrentRank(uint page, uint pagesize)
    {
        GAMECMD.CTS_GAMECMD_WORLD_BOSS_GET_RANK_PLAYER_T data;
        data.nCmd1 = (byte)6;
        data.nGameCmd2 = 34601;
        data.nPage3 = page;
        data.nPageSize4 = pagesize;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_WORLD_BOSS_GET_RANK_PLAYER_T>(data);
        LoadingManager.instance.AddLoadingCmd(34601);
    }

    /// <summary>
    /// Handles the current ranking reply; GetHistoryRankRst does the same work for the reply to
    /// GetHistoryRank.
    /// </summary>
    public void GetCurrentRankRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_WORLD_BOSS_GET_RANK_PLAYER_T rev = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_WORLD_BOSS_GET_RANK_PLAYER_T>(buff);
        if (rev.nRst1 == 0)
        {
            RankList.Clear();
            // Reset to a default struct, whose nRank1 is zero, so when the local player is not
            // first in the reply DragonTamerRankItem shows the player's own name and medal_num
            // rather than stale data.
            my_rank_data = new GAMECMD.WorldBossRankPlayer();
            int head_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_WORLD_BOSS_GET_RANK_PLAYER_T>();
            int body_size = buff.Length - head_size;
            byte[] body = new byte[body_size];
            System.Array.Copy(buff, head_size, body, 0, body_size);
            GAMECMD.WorldBossRankPlayer[] units = DataConvert.ByteToStructArray<GAMECMD.WorldBossRankPlayer>(body, (int)rev.nNum3);
            int index = 0;
            // When the first unit belongs to the logged-in account it becomes my_rank_data and is
            // left out of RankList; three units with the player first give one my_rank_data and
            // two list rows. Only the first unit is checked.
            if (units.Length > 0 && units[0].nCharID2 == CommonData.player_online_info.AccountID)
            {
                index++;
                my_rank_data = units[0];
            }
            for (; index < units.Length; index++)
            {
                RankList.Add(units[index]);
            }
            U3dCmn.SendMessage("DragonTamer/DragonTamerWin", "InitialData", null);
        }
    }

    public void GetHistoryRank(uint page, uint pagesize)
    {
        GAMECMD.CTS_GAMECMD_WORLD_BOSS_GET_RANK_PLAYER_LAST_T data;
        data.nCmd1 = (byte)6;
        data.nGameCmd2 = 34602;
        data.nPage3 = page;
        data.nPageSize4 = pagesize;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_WORLD_BOSS_GET_RANK_PLAYER_LAST_T>(data);
        LoadingManager.instance.AddLoadingCmd(34602);
    }

    /// <summary>
    /// Writes the same RankList and my_rank_data as GetCurrentRankRst, so whichever reply arrives
    /// last is what the rank tab shows.
    /// </summary>
    public void GetHistoryRankRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_WORLD_BOSS_GET_RANK_PLAYER_LAST_T rev = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_WORLD_BOSS_GET_RANK_PLAYER_LAST_T>(buff);
        if (rev.nRst1 == 0)
        {
            RankList.Clear();
            my_rank_data = new GAMECMD.WorldBossRankPlayer();
            int head_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_WORLD_BOSS_GET_RANK_PLAYER_LAST_T>();
            int body_size = buff.Length - head_size;
            byte[] body = new byte[body_size];
            System.Array.Copy(buff, head_size, body, 0, body_size);
            GAMECMD.WorldBossRankPlayer[] units = DataConvert.ByteToStructArray<GAMECMD.WorldBossRankPlayer>(body, (int)rev.nNum3);
            int index = 0;
            if (units.Length > 0 && units[0].nCharID2 == CommonData.player_online_info.AccountID)
            {
                index++;
                my_rank_data = units[0];
            }
            for (; index < units.Length; index++)
            {
                RankList.Add(units[index]);
            }
            U3dCmn.SendMessage("DragonTamer/DragonTamerWin", "InitialData", null);
        }
    }

    public void GetDragonInfo(uint posx, uint posy)
    {
        GAMECMD.CTS_GAMECMD_WORLD_BOSS_GET_CITY_T data;
        data.nCmd1 = (byte)6;
        data.nGameCmd2 = 34605;
        data.nPosX3 = posx;
        data.nPosY4 = posy;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_WORLD_BOSS_GET_CITY_T>(data);
        LoadingManager.instance.AddLoadingCmd(34605);
    }

    /// <summary>
    /// The city detail struct follows the header; the detail window is opened and filled, then the
    /// guild ranking for the same coordinates is requested.
    /// </summary>
    public void GetDragonInfoRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_WORLD_BOSS_GET_CITY_T rev = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_WORLD_BOSS_GET_CITY_T>(buff);
        if (rev.nRst1 == 0)
        {
            int head_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_WORLD_BOSS_GET_CITY_T>();
            int body_size = buff.Length - head_size;
            byte[] body = new byte[body_size];
            System.Array.Copy(buff, head_size, body, 0, body_size);
            GAMECMD.WorldBossCityDetail struct_city_detail = DataConvert.ByteToStruct<GAMECMD.WorldBossCityDetail>(body);
            GameObject window = DragonInfoWin.OpenWindow();
            if (window != null)
            {
                window.GetComponent<DragonInfoWin>().InitialData(struct_city_detail);
            }
            // Requested only after the window exists, because the reply to GetRankForDragon
            // notifies DragonInfoWin to draw its rank data.
            GetRankForDragon(struct_city_detail.nPosX3, struct_city_detail.nPosY4);
        }
        else
        {
            // On failure no window is opened; the tiled map cache is asked to refresh all its
            // units instead.
            TiledStorgeCacheData.instance.GPSRefreshAllUnit();
        }
    }

    public void GetRankForDragon(uint posx, uint posy)
    {
        GAMECMD.CTS_GAMECMD_WORLD_BOSS_CITY_GET_RANK_GUILD_T data;
        data.nCmd1 = (byte)6;
        data.nGameCmd2 = 34606;
        data.nPosX3 = posx;
        data.nPosY4 = posy;
        data.nNum5 = 3;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_WORLD_BOSS_CITY_GET_RANK_GUILD_T>(data);
        LoadingManager.instance.AddLoadingCmd(34606);
    }

    public void GetRankForDragonRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_WORLD_BOSS_CITY_GET_RANK_GUILD_T rev = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_WORLD_BOSS_CITY_GET_RANK_GUILD_T>(buff);
        if (rev.nRst1 == 0)
        {
            int head_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_WORLD_BOSS_CITY_GET_RANK_GUILD_T>();
            int body_size = buff.Length - head_size;
            byte[] body = new byte[body_size];
            System.Array.Copy(buff, head_size, body, 0, body_size);
            GAMECMD.WorldBossCityRankGuild[] units = DataConvert.ByteToStructArray<GAMECMD.WorldBossCityRankGuild>(body, (int)rev.nNum2);
            // Cleared after decoding and refilled from this reply only.
            DragonRankList.Clear();
            for (int i = 0; i < units.Length; i++)
            {
                DragonRankList.Add(units[i]);
            }
            U3dCmn.SendMessage("DragonTamer/DragonInfoWin", "InitialRankData", null);
        }
    }

    public void HatchDragonEgg(uint excel_id, uint num)
    {
        GAMECMD.CTS_GAMECMD_USE_ITEM_ARMY_WITH_COST_T data;
        data.nCmd1 = (byte)6;
        data.nGameCmd2 = 5112;
        data.nExcelID3 = excel_id;
        data.nNum4 = num;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_USE_ITEM_ARMY_WITH_COST_T>(data);
        LoadingManager.instance.AddLoadingCmd(5112);
    }

    /// <summary>
    /// The reply names the egg item and count used, plus nExtCostItemUnitNum4 extra cost units
    /// after the header. Each is subtracted from ItemsManager before the items window is refreshed,
    /// the egg window dismissed and a prompt shown.
    /// </summary>
    public void HatchDragonEggRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_USE_ITEM_ARMY_WITH_COST_T rev = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_USE_ITEM_ARMY_WITH_COST_T>(buff);
        if (rev.nRst1 == 0)
        {
            ItemsManager.instance.SubItem(rev.nExcelID2, rev.nNum3);

            int head_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_USE_ITEM_ARMY_WITH_COST_T>();
            int body_size = buff.Length - head_size;
            byte[] body = new byte[body_size];
            System.Array.Copy(buff, head_size, body, 0, body_size);
            GAMECMD.ItemUnit[] units = DataConvert.ByteToStructArray<GAMECMD.ItemUnit>(body, (int)rev.nExtCostItemUnitNum4);
            for (int i = 0, imax = units.Length; i < imax; i++)
            {
                ItemsManager.instance.SubItem(units[i].nExcelID1, units[i].nNum2);
            }
            U3dCmn.SendMessage("Items/ItemsWin", "InitialData", null);
            U3dCmn.SendMessage("Items/UseDragonEggWin", "DismissPanel", null);
            U3dCmn.ShowPromptWindow(false, U3dCmn.GetWarnErrTipFromMB(444));
        }
    }

    public void GetRankForAllianceMember(uint posx, uint posy)
    {
        GAMECMD.CTS_GAMECMD_WORLD_BOSS_CITY_GET_RANK_GUILD_MEMBER_T data;
        data.nCmd1 = (byte)6;
        data.nGameCmd2 = 34607;
        data.nPosX3 = posx;
        data.nPosY4 = posy;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_WORLD_BOSS_CITY_GET_RANK_GUILD_MEMBER_T>(data);
        LoadingManager.instance.AddLoadingCmd(34607);
    }

    public void GetRankForAllianceMemberRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_WORLD_BOSS_CITY_GET_RANK_GUILD_MEMBER_T rev = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_WORLD_BOSS_CITY_GET_RANK_GUILD_MEMBER_T>(buff);
        if (rev.nRst1 == 0)
        {
            int head_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_WORLD_BOSS_CITY_GET_RANK_GUILD_MEMBER_T>();
            int body_size = buff.Length - head_size;
            byte[] body = new byte[body_size];
            System.Array.Copy(buff, head_size, body, 0, body_size);
            GAMECMD.WorldBossCityRankGuildMember[] units = DataConvert.ByteToStructArray<GAMECMD.WorldBossCityRankGuildMember>(body, rev.nNum2);
            // Replaced with this reply's members before DragonAllianceRecordWin is told to redraw.
            AllianceMemberRankList.Clear();
            for (int i = 0; i < units.Length; i++)
            {
                AllianceMemberRankList.Add(units[i]);
            }
            U3dCmn.SendMessage("DragonTamer/DragonAllianceRecordWin", "InitialData", null);
        }
    }

    /// <summary>
    /// Total city count from the latest list reply; DragonTamerWin divides it into pages of
    /// item_num_max.
    /// </summary>
    public uint dragon_total_num;

    /// <summary>
    /// The local player's own row from the latest rank reply, or a default struct with nRank1 zero
    /// when the player was not first in it.
    /// </summary>
    public GAMECMD.WorldBossRankPlayer my_rank_data;

    /// <summary>
    /// Score from the status reply, shown on the detail and achievement tabs and used for the
    /// achievement progress bar.
    /// </summary>
    public uint medal_num = 0;

    /// <summary>
    /// Absolute end time in DateTimeToInt seconds; zero until the first successful status reply.
    /// </summary>
    public int endtime = 0;

    /// <summary>
    /// Each of these lists holds only the units from the most recent successful reply of its kind.
    /// </summary>
    public List<GAMECMD.WorldBossCityListUnit> DragonList = new List<GAMECMD.WorldBossCityListUnit>();

    public List<GAMECMD.WorldBossRankPlayer> RankList = new List<GAMECMD.WorldBossRankPlayer>();

    public List<GAMECMD.WorldBossCityRankGuild> DragonRankList = new List<GAMECMD.WorldBossCityRankGuild>();

    public List<GAMECMD.WorldBossCityRankGuildMember> AllianceMemberRankList = new List<GAMECMD.WorldBossCityRankGuildMember>();

    /// <summary>
    /// Returns the instance created by the static constructor; nothing else assigns it.
    /// </summary>
    public static DragonTamerManager Instance
    {
        get
        {
            return _instance;
        }
    }

    private DragonTamerManager()
    {

    }

    void Update()
    {

    }

    private static DragonTamerManager _instance;
}
