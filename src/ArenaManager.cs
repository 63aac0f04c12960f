/*
 * Keeps the client's copy of arena state and runs each request/reply exchange with the game server
 * for it. Each send method fills a command struct with the activity command set and a command id,
 * sends it through TcpMsger, and then registers the id with LoadingManager or shows loading. The
 * matching ...Rst method reads a fixed-size header struct from the front of the raw reply and
 * checks its result code. On success it copies header fields into the public fields and decodes
 * the bytes after the header into a record list. It then messages "Arena/ArenaWin" or
 * "Arena/ChallengeLogWin" to run InitialData, which reads these fields directly; some replies also
 * send a follow-up request.
 */
using System;
using System.Collections.Generic;
using GAMECMD;
using CMNCMD;
using UnityEngine;

public class ArenaManager : MonoBehaviour
{
    #region 逢쇳봺Instance

    /// <summary>
    /// Cached singleton; the getter below fills it lazily.
    /// </summary>
    static private ArenaManager mInst = null;

    /// <summary>
    /// Resolves the shared instance in three steps: the cached one, then one already in the loaded
    /// scene, and only if neither exists a new GameObject kept across scene loads. Every caller
    /// therefore reads and writes the same lists and counters.
    /// </summary>
    static public ArenaManager instance
    {
        get
        {
            if (mInst == null)
            {
                mInst = FindObjectOfType(typeof(ArenaManager)) as ArenaManager;

                if (mInst == null)
                {
                    GameObject go = new GameObject("ArenaManager");
                    DontDestroyOnLoad(go);
                    mInst = go.AddComponent<ArenaManager>();
                }
            }
            return mInst;
        }
    }

    # endregion

    /// 逢쇳봺UnitList
    public List<ArenaUnit> arena_list = new List<ArenaUnit>();
    /// 쭬쮕Unit
    public List<ArmyDeploy> mirror_list = new List<ArmyDeploy>();
    /// 쭍쒎±
    public List<ArenaUnit> rank_list = new List<ArenaUnit>();
    /// 逢쇳봺놮
    public List<ArenaCombatLog> challenge_log_list = new List<ArenaCombatLog>();
    /// 弱両
    public static int item_num_max = 10;

    /// 巭쐑썭쌔큶
    public uint total_rank_num = 0;
    /// 쟽썭쌔큶
    public bool upload_troops = false;
    /// My썭쐑
    public uint my_rank = 0;
    /// 쐑쟁쫞욂
    public uint total_challenge_times = 0;
    /// 쮇얜니쪊
    public uint left_challenge_times = 0;
    /// 쨬쟥얜니쪊
    public uint buy_challenge_times = 0;
    /// 췕쫞oý
    public uint challenge_left_time = 0;
    /// CDmm
    public uint challenge_cd = 0;
    /// CD膓찛
    public uint challenge_cd_end = 0;
    /// 퉬쀚캵쫞
    public uint challenge_multiple = 0;
    /// 맡쪏
    public byte event_open = 0;

    #region 萇Event

    void Start()
    {
    }

    void Update()
    {
    }

    #endregion

    # region 逢쇳봺U3d->Logic

    //Send CS_GAMECMD_GET_ARENA_INFO_T 
    public void GetChallengeData()
    {
        // The command is a value struct filled field by field; nCmd1 selects the activity command
        // set and nGameCmd2 the specific request.
        CTS_GAMECMD_GET_ARENA_INFO_T cmd;
        cmd.nCmd1 = (byte)CMDSET.CMD_GAMECMD_ACTIVITY;
        cmd.nGameCmd2 = (uint)GAMECMDID.ID_CTS_GAMECMD_GET_ARENA_INFO;

        TcpMsger.SendLogicData<CTS_GAMECMD_GET_ARENA_INFO_T>(cmd);

        // The id is registered with LoadingManager, as most requests here do; ChallengeTarget
        // calls ShowLoading instead.
        LoadingManager.instance.AddLoadingCmd((uint)GAMECMDID.ID_CTS_GAMECMD_GET_ARENA_INFO);
    }

    //Rcv STC_GAMECMD_GET_ARENA_INFO_T 
    public void GetChallengeDataRst(byte[] buff)
    {
        // Reads the fixed-size header from the start of the buffer; any variable-length records
        // follow it.
        var rsp = DataConvert.ByteToStruct<STC_GAMECMD_GET_ARENA_INFO_T>(buff);
        //逢쇳봺놃썭
        if (rsp.nRst1 == 0)
        {
            // A zero result marks the player's troops as uploaded, which ArenaWin requires before
            // it will show the challenge tab.
            upload_troops = true;

            my_rank = rsp.nRank2;
            left_challenge_times = rsp.nLeftFightTimes4;
            buy_challenge_times = rsp.nBuyFightTimes5;
            // The total adds purchased challenges to ChallengeNum from CommonMB.Arena_Info; for
            // example, 5 plus 2 bought gives 7.
            total_challenge_times = buy_challenge_times + CommonMB.Arena_Info.ChallengeNum;
            challenge_left_time = rsp.nFightLeftTime6;
            challenge_cd = rsp.nFightCD7;
            event_open = rsp.EventOpen8;
            challenge_multiple = rsp.Multiple9;
            // Turns the relative seconds left into an absolute end time so that later code can
            // measure what remains against the clock. For example, now 1000 plus 300 left gives an
            // end of 1300, which AccCD and AccCDRst use.
            challenge_cd_end = (uint)DataConvert.DateTimeToInt(DateTime.Now) + challenge_left_time;

            //쉪좧썭뉩돿뼎궻썦룓
            int size = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_GET_ARENA_INFO_T>();
            // The bytes after the header hold rsp.nNum10 ArenaUnit records; for example, a 40-byte
            // header in a 200-byte reply leaves 160 bytes to decode.
            int count = buff.Length - size;
            byte[] tempbyte = new byte[count]; //닯媛Troops data
            Array.Copy(buff, size, tempbyte, 0, (int)(count));

            // Clearing first makes each reply replace the opponent list instead of appending to
            // it.
            arena_list.Clear();
            ArenaUnit[] temp_array = DataConvert.ByteToStructArray<ArenaUnit>(tempbyte, (int)rsp.nNum10);
            for (int i = 0; i < temp_array.Length; i++)
            {
                arena_list.Add(temp_array[i]);
            }

            // The window rebuilds itself by reading these fields, not from arguments.
            U3dCmn.SendMessage("Arena/ArenaWin", "InitialData");
        }
        else if (rsp.nRst1 == -1) //닋쌔큶 -초퉬쀚윧늄썭쌔큶
        {
            upload_troops = false;

            U3dCmn.SendMessage("Arena/ArenaWin", "InitialData");
        }
    }

    #endregion

    # region 썭윳윟U3d->Logic

    //Send CS_GAMECMD_GET_ARENA_LIST_T 
    public void GetRankData(uint page_num, uint page_size)
    {
        CTS_GAMECMD_GET_ARENA_LIST_T cmd;
        cmd.nCmd1 = (byte)CMDSET.CMD_GAMECMD_ACTIVITY;
        cmd.nGameCmd2 = (uint)GAMECMDID.ID_CTS_GAMECMD_GET_ARENA_LIST;
        // The page index is zero-based: ArenaWin sends now_page_num - 1, so its page 1 requests
        // page 0.
        cmd.nPage3 = page_num;
        cmd.nPageSize4 = page_size;

        TcpMsger.SendLogicData<CTS_GAMECMD_GET_ARENA_LIST_T>(cmd);

        LoadingManager.instance.AddLoadingCmd((uint)GAMECMDID.ID_CTS_GAMECMD_GET_ARENA_LIST);
    }

    //Rcv STC_GAMECMD_GET_ARENA_LIST_T 
    public void GetRankDataRst(byte[] buff)
    {
        var rsp = DataConvert.ByteToStruct<STC_GAMECMD_GET_ARENA_LIST_T>(buff);
        //썭
        if (rsp.nRst1 == 0)
        {
            // This total drives ArenaWin's page count; for example, 25 entries at page size 10
            // make 3 pages.
            total_rank_num = rsp.TotalNum2;

            //Payload
            int size = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_GET_ARENA_LIST_T>();
            int count = buff.Length - size;
            byte[] tempbyte = new byte[count]; //닯媛Troops data
            Array.Copy(buff, size, tempbyte, 0, (int)(count));
            // Decodes rsp.nNum3 rank entries from the trailing bytes and then replaces rank_list.
            // A failed reply keeps the old page and total and sends no refresh.
            ArenaUnit[] temp_array = DataConvert.ByteToStructArray<ArenaUnit>(tempbyte, (int)rsp.nNum3);
            rank_list.Clear();
            for (int i = 0; i < temp_array.Length; i++)
            {
                rank_list.Add(temp_array[i]);
            }

            U3dCmn.SendMessage("Arena/ArenaWin", "InitialData");
        }
    }

    #endregion

    # region 쭬쮕

    //Send CS_GAMECMD_GET_ARENA_ARMY_DEPLOY_T 
    public void GetMirrorData()
    {
        CTS_GAMECMD_GET_ARENA_ARMY_DEPLOY_T cmd;
        cmd.nCmd1 = (byte)CMDSET.CMD_GAMECMD_ACTIVITY;
        cmd.nGameCmd2 = (uint)GAMECMDID.ID_CTS_GAMECMD_GET_ARENA_ARMY_DEPLOY;

        TcpMsger.SendLogicData<CTS_GAMECMD_GET_ARENA_ARMY_DEPLOY_T>(cmd);

        LoadingManager.instance.AddLoadingCmd((uint)GAMECMDID.ID_CTS_GAMECMD_GET_ARENA_ARMY_DEPLOY);
    }

    //Rcv STC_GAMECMD_GET_ARENA_ARMY_DEPLOY_T
    public void GetMirrorDataRst(byte[] buff)
    {
        var rsp = DataConvert.ByteToStruct<STC_GAMECMD_GET_ARENA_ARMY_DEPLOY_T>(buff);
        //쭬쮕놃썭
        if (rsp.nRst1 == 0)
        {
            //Payload
            int size = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_GET_ARENA_ARMY_DEPLOY_T>();
            int count = buff.Length - size;
            byte[] tempbyte = new byte[count]; //닯媛Troops data
            Array.Copy(buff, size, tempbyte, 0, (int)(count));
            // The trailing bytes hold rsp.nNum2 ArmyDeploy records, each carrying the row and
            // column that ArenaWin uses to place it in a slot.
            ArmyDeploy[] temp_array = DataConvert.ByteToStructArray<ArmyDeploy>(tempbyte, (int)rsp.nNum2);
            mirror_list.Clear();
            for (int i = 0; i < temp_array.Length; i++)
            {
                mirror_list.Add(temp_array[i]);
            }

            U3dCmn.SendMessage("Arena/ArenaWin", "InitialData");
        }
        else if (rsp.nRst1 == -1)
        {
            // Result -1 empties the stored layout, so the deploy tab shows empty slots instead of
            // an older layout.
            mirror_list.Clear();

            U3dCmn.SendMessage("Arena/ArenaWin", "InitialData");
        }
    }

    //Send CS_GAMECMD_UPLOAD_ARENA_T 
    public void UploadMirrorData(ArmyDeploy[] army_array)
    {
        CTS_GAMECMD_UPLOAD_ARENA_T cmd;
        cmd.nCmd1 = (byte)CMDSET.CMD_GAMECMD_ACTIVITY;
        cmd.nGameCmd2 = (uint)GAMECMDID.ID_CTS_GAMECMD_UPLOAD_ARENA;

        // The deployment records are serialized into one byte array, and its length is sent in
        // nSize3 next to the data.
        byte[] temp_array = DataConvert.StructArrayToByte(army_array);
        cmd.nSize3 = temp_array.Length;
        cmd.nArmyData4 = temp_array;

        TcpMsger.SendLogicData<CTS_GAMECMD_UPLOAD_ARENA_T>(cmd);

        LoadingManager.instance.AddLoadingCmd((uint)GAMECMDID.ID_CTS_GAMECMD_UPLOAD_ARENA);
    }

    //Rcv STC_GAMECMD_UPLOAD_ARENA_T 
    public void UploadMirrorDataRst(byte[] buff)
    {
        var rsp = DataConvert.ByteToStruct<STC_GAMECMD_UPLOAD_ARENA_T>(buff);

        //썭씁맟唿뙡
        if (rsp.nRst1 == 0)
        {
            // After a successful upload the window returns to mirror view and the challenge tab is
            // unlocked. The stored layout is then re-requested so the deploy tab shows what the
            // server now holds; prompt texts come from the message table by id.
            ArenaWin.is_mirror = true;
            upload_troops = true;
            GetMirrorData();
            U3dCmn.ShowPromptWindow(true, U3dCmn.GetWarnErrTipFromMB(296));
        }
        else if (rsp.nRst1 == -3) //썭굊
        {
            U3dCmn.ShowPromptWindow(false, U3dCmn.GetWarnErrTipFromMB(219));
        }
    }

    #endregion

    #region y

    //Send CS_GAMECMD_START_COMBAT_ARENA_T 
    public void ChallengeTarget(ulong account_id)
    {
        CTS_GAMECMD_START_COMBAT_ARENA_T cmd;
        cmd.nCmd1 = (byte)CMDSET.CMD_GAMECMD_ACTIVITY;
        cmd.nGameCmd2 = (uint)GAMECMDID.ID_CTS_GAMECMD_START_COMBAT_ARENA;
        // The opponent is identified by its account id.
        cmd.nObjID3 = account_id;

        TcpMsger.SendLogicData<CTS_GAMECMD_START_COMBAT_ARENA_T>(cmd);

        // Loading is shown directly rather than registered by id, and it stays up until
        // ChallengeTargetRst reports a failure or ComplexCombatLogRst hides it.
        LoadingManager.instance.ShowLoading();
    }

    //Rcv STC_GAMECMD_START_COMBAT_ARENA_T 
    public void ChallengeTargetRst(byte[] buff)
    {
        var rsp = DataConvert.ByteToStruct<STC_GAMECMD_START_COMBAT_ARENA_T>(buff);
        // A failed start only hides the loading. Success re-requests arena info so that remaining
        // counts and the cooldown refresh, and the loading stays up for the combat result.
        if (rsp.nRst1 != 0)
        {
            LoadingManager.instance.HideLoading();
        }
        else //逢쇳봺놃썭
        {
            GetChallengeData();
        }
    }

    //Rcv STC_GAMECMD_COMBAT_RESULT_ARENA_T
    public void ComplexCombatLogRst(byte[] buff)
    {
        var rsp = DataConvert.ByteToStruct<STC_GAMECMD_COMBAT_RESULT_ARENA_T>(buff);

        // BattleManager converts the combat payload and opens the arena battle window; then the
        // loading shown by ChallengeTarget is hidden.
        CombatData combat_data = BattleManager.Instance.CombatDataConvert(rsp.Data2);
        BattleManager.Instance.LaunchArenaBattleWin(combat_data);
        LoadingManager.instance.HideLoading();
    }
    #endregion

    #region 궸쳄CD

    //궸쳄CD
    public void AccCD()
    {
        GameObject win = AccelerateWin.OpenWindow();
        if (win != null)
        {
            // Passes the absolute cooldown end, the cooldown length, the player's account id and
            // the arena speed-up type to the acceleration window.
            win.GetComponent<AccelerateWin>().InitialData(challenge_cd_end, challenge_cd, CommonData.player_online_info.AccountID, (uint)ASPEEDCT.ASC_ARENA);
        }
    }

    //찑昔궸쳄CD
    public void AccCDRst(uint sub_time)
    {
        // Recomputes the remaining seconds from the stored end time, subtracts sub_time and floors
        // the result at zero. For example, end 1300 at time 1100 leaves 200; subtracting 50 gives
        // 150, while subtracting 250 gives 0.
        int left_time = (int)challenge_cd_end - DataConvert.DateTimeToInt(DateTime.Now);
        if (left_time > sub_time)
        {
            challenge_left_time = (uint)(left_time - sub_time);
        }
        else
        {
            challenge_left_time = 0;
        }
        // The end time is rebuilt from the new remainder so that a later AccCD call or countdown
        // sees the shortened cooldown.
        challenge_cd_end = (uint)DataConvert.DateTimeToInt(DateTime.Now) + challenge_left_time;

        U3dCmn.SendMessage("Arena/ArenaWin", "InitialData");
    }

    //쟻
    public void InstanceAcc()
    {
        // Ends the cooldown locally: no time is left, and the end time becomes now.
        challenge_left_time = 0;
        challenge_cd_end = (uint)DataConvert.DateTimeToInt(DateTime.Now) + challenge_left_time;

        U3dCmn.SendMessage("Arena/ArenaWin", "InitialData");
    }

    #endregion

    #region 逢쇳봺놮

    //Send CS_GAMECMD_GET_ARENA_COMBAT_LOG_ALL_T 
    public void GetChallengeLog()
    {
        CTS_GAMECMD_GET_ARENA_COMBAT_LOG_ALL_T cmd;
        cmd.nCmd1 = (byte)CMDSET.CMD_GAMECMD_ACTIVITY;
        cmd.nGameCmd2 = (uint)GAMECMDID.ID_CTS_GAMECMD_GET_ARENA_COMBAT_LOG_ALL;

        TcpMsger.SendLogicData<CTS_GAMECMD_GET_ARENA_COMBAT_LOG_ALL_T>(cmd);
        LoadingManager.instance.AddLoadingCmd((uint)GAMECMDID.ID_CTS_GAMECMD_GET_ARENA_COMBAT_LOG_ALL);
    }

    //Rcv STC_GAMECMD_GET_ARENA_COMBAT_LOG_ALL_T 
    public void GetChallengeLogRst(byte[] buff)
    {
        var rsp = DataConvert.ByteToStruct<STC_GAMECMD_GET_ARENA_COMBAT_LOG_ALL_T>(buff);

        //썭
        if (rsp.nRst1 == 0)
        {
            //쉪좧썭뉩돿뼎궻썦룓
            int size = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_GET_ARENA_COMBAT_LOG_ALL_T>();
            int count = buff.Length - size;
            byte[] tempbyte = new byte[count]; //닯媛Troops data
            Array.Copy(buff, size, tempbyte, 0, (int)(count));

            // Decodes rsp.nNum2 combat log records from the bytes after the header and replaces
            // the stored log list.
            ArenaCombatLog[] temp_array = DataConvert.ByteToStructArray<ArenaCombatLog>(tempbyte, (int)rsp.nNum2);

            challenge_log_list.Clear();
            for (int i = 0; i < temp_array.Length; i++)
            {
                challenge_log_list.Add(temp_array[i]);
            }

            // This reply refreshes the log window, not the arena window.
            U3dCmn.SendMessage("Arena/ChallengeLogWin", "InitialData");
        }
    }

    #endregion

    #region 퉬얜니콾

    //Send CS_GAMECMD_BUY_ARENA_FIGHT_T 
    public void BuyChallengeTime()
    {
        CTS_GAMECMD_BUY_ARENA_FIGHT_T cmd;
        cmd.nCmd1 = (byte)CMDSET.CMD_GAMECMD_ACTIVITY;
        cmd.nGameCmd2 = (uint)GAMECMDID.ID_CTS_GAMECMD_BUY_ARENA_FIGHT;

        TcpMsger.SendLogicData<CTS_GAMECMD_BUY_ARENA_FIGHT_T>(cmd);

        LoadingManager.instance.AddLoadingCmd((uint)GAMECMDID.ID_CTS_GAMECMD_BUY_ARENA_FIGHT);
    }

    //Rcv STC_GAMECMD_BUY_ARENA_FIGHT_T
    public void BuyChallengeTimeRst(byte[] buff)
    {
        var rsp = DataConvert.ByteToStruct<STC_GAMECMD_BUY_ARENA_FIGHT_T>(buff);

        if (rsp.nRst1 == 0)
        {
            // Deducts the diamond cost reported by the server, then re-requests arena info so
            // purchased counts and totals update.
            PlayerInfoManager.instance.SubDiamonds(rsp.nDiamond2);
            GetChallengeData();
        }
        else if (rsp.nRst1 == -10)
        {
            // Result -10 opens the recharge prompt; other failures are silent.
            U3dCmn.ShowRechargePromptWindow();
        }
    }

    #endregion
}
