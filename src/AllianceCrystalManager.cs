/*
 * Client-side logic for the alliance crystal mine (cave) mode. Each feature has a request method
 * that fills a command struct and sends it through TcpMsger, and a matching *Rst handler that
 * decodes the reply bytes. Every handler that reads a list parses a fixed header struct first,
 * then the trailing records. The shared state (occupied cave id, defender map, countdown
 * deadlines, the cave last attacked) is kept up to date by these replies and read by the crystal
 * windows. Most failure replies recover by requesting the cave list again, and the defender list
 * too where a cave is known.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

///////////////////////////////////////////
///管理联盟水晶联盟副本相关数据
///////////////////////////////////////////
public class AllianceCrystalManager : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance; it is filled lazily on first access.
    /// </summary>
    private static AllianceCrystalManager _instance;
    private int cmd_num;
    public static uint STAGE_MAX = 10;

    /// <summary>
    /// The three timers hold absolute times, not remaining seconds: server seconds left plus
    /// DataConvert.DateTimeToInt(DateTime.Now) when the reply arrived. For example, 300 seconds
    /// left received at clock value T is stored as T + 300.
    /// </summary>
    public int reset_time;//矿洞刷新时间
    public int buff_time;//矿洞buff刷新时间
    public int reward_time;//奖励倒记时
    public List<GAMECMD.GlobalMine> CrystalCaveList = new List<GAMECMD.GlobalMine>();//矿洞列表
    /// <summary>
    /// Maps a defender slot (the record's nPosition5) to its GlobalMinePlayer record for the cave
    /// last listed. It is cleared and rebuilt on each successful defender list reply, and
    /// DefendArmy reads it to choose between a new deployment and a change.
    /// </summary>
    public Hashtable CaveDefenderMap = new Hashtable();
    public uint defender_postion;
    /// <summary>
    /// Deploy data of the slot last inspected through GetDefenderDeployRst; it holds an empty array
    /// until then.
    /// </summary>
    public GAMECMD.ArmyDeploy[] my_deploy_array = new GAMECMD.ArmyDeploy[0];
    /// <summary>
    /// Name and id of the alliance holding the cave last listed; GetCrystalCave resets them and
    /// GetCaveDefenderListRst sets them.
    /// </summary>
    public string now_alliance_name = string.Empty;
    public ulong now_alliance_id;
    /// <summary>
    /// Id of the cave the local player holds, or 0 when none is known. It is reset by list
    /// refreshes, a successful recall, a battle notice and the end notice.
    /// </summary>
    public uint occupy_cave_id;
    public bool occupy_this_cave;//是否我正在占领的矿洞
    /// <summary>
    /// Written only by StartCombat, then used by the later combat and defend reply handlers to pick
    /// which cave's defender list to refresh.
    /// </summary>
    private uint now_cave_id;//发起战斗的矿洞id

    public static AllianceCrystalManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Reuses a component already present in the scene before creating a new one.
                _instance = FindObjectOfType(typeof(AllianceCrystalManager)) as AllianceCrystalManager;
                if (_instance == null)
                {
                    // The fallback object persists across scene loads, so later calls return this
                    // same component.
                    GameObject go = new GameObject("BTManager");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<AllianceCrystalManager>();
                }
            }
            return _instance;
        }
    }

	// Use this for initialization
	void Start () 
    {
        // Asks for the status once when the component starts.
        GetStatus();
	}
	
	// Update is called once per frame
	void Update () 
    {

	}

    //获取联盟水晶文明副本状态
    public void GetStatus()
    {
        // Only the occupied cave id is taken from this request's reply, in GetStatusRst.
        GAMECMD.CTS_GAMECMD_GLOBAL_MINE_GET_STATUS_T Tmp;
        Tmp.nCmd1 = (byte)CommonData.MODULEID;
        Tmp.nGameCmd2 = (uint)GAMECMD.UI_GAMECMD_COMMAND_DEF.UI_GAMECMD_GLOBAL_MINE_GET_STATUS;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GLOBAL_MINE_GET_STATUS_T>(Tmp);
    }

    /// <summary>
    /// On a non-success result occupy_cave_id keeps whatever value it had.
    /// </summary>
    public void GetStatusRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GLOBAL_MINE_GET_STATUS_T StcTmp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GLOBAL_MINE_GET_STATUS_T>(buff);
        if (StcTmp.nRst1 == (int)GAMECMD.UI_RESULT_CODE.UI_RESULT_CODE_SUCCESSED)
        {
            occupy_cave_id = StcTmp.nID3;//正在占领的矿洞ID
        }
    }


    //获取矿洞列表
    public void GetCrystalCave(bool show_loading)
    {
        // A status request goes out first, then the cached alliance and occupancy values are
        // cleared before the list request. Until the replies arrive, readers see empty or zero
        // values. The status reply may set occupy_cave_id again.
        GetStatus();
        now_alliance_name = string.Empty;//刷新清空占领矿的联盟名字
        now_alliance_id = 0;//刷新清空占领矿的联盟ID
        occupy_cave_id = 0;//刷新清空占领的矿洞ID
        GAMECMD.CTS_GAMECMD_GLOBAL_MINE_GET_LIST_T Tmp;
        Tmp.nCmd1 = (byte)CommonData.MODULEID;
        Tmp.nGameCmd2 = (uint)GAMECMD.UI_GAMECMD_COMMAND_DEF.UI_GAMECMD_GLOBAL_MINE_GET_LIST;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GLOBAL_MINE_GET_LIST_T>(Tmp);
        if (show_loading)
        {
            // Internal refreshes pass false, so only a user-initiated fetch registers a loading
            // entry for this command.
            LoadingManager.instance.AddLoadingCmd((int)GAMECMD.UI_GAMECMD_COMMAND_DEF.UI_GAMECMD_GLOBAL_MINE_GET_LIST);
        }
       
    }

    public void GetCrystalCaveRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GLOBAL_MINE_GET_LIST_T StcTmp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GLOBAL_MINE_GET_LIST_T>(buff);
        if (StcTmp.nRst1 == (int)GAMECMD.UI_RESULT_CODE.UI_RESULT_CODE_SUCCESSED)
        {
            // Both deadlines are recomputed from the same clock reading pattern on every
            // successful list reply.
            reset_time = (int)StcTmp.nRegenMineLeftTime2 + DataConvert.DateTimeToInt(DateTime.Now);//矿洞重置倒计时
            buff_time = (int)StcTmp.nRefreshBufLeftTime3 + DataConvert.DateTimeToInt(DateTime.Now);//矿洞buff倒计时
            CrystalCaveList.Clear();
            // The cave records follow the header struct. With a header of H bytes and a buffer of
            // H + 3 record sizes, resLen is 3 record sizes, and nNum4 tells the converter how many
            // records to read.
            int head = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GLOBAL_MINE_GET_LIST_T>();
            int resLen = buff.Length - head;
            byte[] cave_array = new byte[resLen];
            Array.Copy(buff, head, cave_array, 0, resLen);
            GAMECMD.GlobalMine[] tmpArr = DataConvert.ByteToStructArray<GAMECMD.GlobalMine>(cave_array,(int)StcTmp.nNum4);
            for (int i = 0; i < tmpArr.Length; i++)
            {
                CrystalCaveList.Add(tmpArr[i]);
            }

            // If the scene window already exists it is refreshed through SendMessage. Otherwise it
            // is opened and initialised directly, which makes it read the list just filled.
            GameObject go = GameObject.Find("AllianceCrystal/AllianceCrystalScene");
            if (go == null)
            {
                go = AllianceCrystalScene.OpenWindow();
                go.GetComponent<AllianceCrystalScene>().InitialData();
            }
            else
            {
                go.SendMessage("InitialData",null);
            }
        }
        else
        {
            // On failure a tip is shown and all three crystal windows are closed.
            U3dCmn.ShowPromptWindow(false,U3dCmn.GetWarnErrTipFromMB(406));
            U3dCmn.SendMessage("AllianceCrystal/AllianceCaveDefenderWin", "DismissPanel", null);
            U3dCmn.SendMessage("AllianceCrystal/AllianceCaveNPCWin", "DismissPanel", null);
            U3dCmn.SendMessage("AllianceCrystal/AllianceCrystalScene", "DismissPanel", null);
        }
      
    }

    //获取指定矿洞防守列表
    public void GetCaveDefenderList(uint cave_id)
    {
        GAMECMD.CTS_GAMECMD_GLOBAL_MINE_GET_DEFENDER_LIST_T Tmp;
        Tmp.nCmd1 = (byte)CommonData.MODULEID;
        Tmp.nGameCmd2 = (uint)GAMECMD.UI_GAMECMD_COMMAND_DEF.UI_GAMECMD_GLOBAL_MINE_GET_DEFENDER_LIST;
        Tmp.nID3 = cave_id;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GLOBAL_MINE_GET_DEFENDER_LIST_T>(Tmp);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.UI_GAMECMD_COMMAND_DEF.UI_GAMECMD_GLOBAL_MINE_GET_DEFENDER_LIST);
    }

    public void GetCaveDefenderListRst(byte[] buff)
    {
        // Reset before parsing so that a failed reply, or one without the local player, leaves the
        // flag false.
        occupy_this_cave = false;
        GAMECMD.STC_GAMECMD_GLOBAL_MINE_GET_DEFENDER_LIST_T StcTmp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GLOBAL_MINE_GET_DEFENDER_LIST_T>(buff);
        if (StcTmp.nRst1 == (int)GAMECMD.UI_RESULT_CODE.UI_RESULT_CODE_SUCCESSED)
        {
            now_alliance_name = DataConvert.BytesToStr(StcTmp.szGuildName6);
            now_alliance_id = StcTmp.nGuildID4;
            reward_time = (int)StcTmp.nAwardLeftTime3 + DataConvert.DateTimeToInt(DateTime.Now);

            CaveDefenderMap.Clear();
            int head = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GLOBAL_MINE_GET_DEFENDER_LIST_T>();
            int resLen = buff.Length - head;
            byte[] cave_array = new byte[resLen];
            Array.Copy(buff, head, cave_array, 0, resLen);
            GAMECMD.GlobalMinePlayer[] tmpArr = DataConvert.ByteToStructArray<GAMECMD.GlobalMinePlayer>(cave_array, (int)StcTmp.nNum8);
            for (int i = 0; i < tmpArr.Length; i++)
            {
                // A record belonging to the local account marks this cave as occupied and stores
                // the slot it holds. If there is no such record, occupy_cave_id is left as it was.
                if (tmpArr[i].nCharID1 == CommonData.player_online_info.AccountID)
                 {
                     occupy_cave_id = (uint)StcTmp.nID2;//正在占领的矿洞
                     defender_postion = tmpArr[i].nPosition5;
                     occupy_this_cave = true;
                 }
                // Slot positions in one reply must be distinct, because Hashtable.Add throws on a
                // repeated key.
                CaveDefenderMap.Add(tmpArr[i].nPosition5, tmpArr[i]);
            }
            // An empty defender list triggers a silent refresh of the cave list. The defender
            // window is still told to initialise afterwards.
            if (tmpArr.Length == 0)
            {
                GetCrystalCave(false);
            }
            U3dCmn.SendMessage("AllianceCrystal/AllianceCaveDefenderWin", "InitialData", null);
        }
        else
        {
            // Any failure falls back to refreshing the cave list only.
            GetCrystalCave(false);
        }
    }

    //矿洞中弱势队列
    public void GetCaveNPC(uint cave_id)
    {
        // The reply arrives in GetCaveNPCRst, which opens the NPC window with the decoded deploys.
        GAMECMD.CTS_GAMECMD_GLOBAL_MINE_GET_ARMY_DEPLOY_NPC_T Tmp;
        Tmp.nCmd1 = (byte)CommonData.MODULEID;
        Tmp.nGameCmd2 = (uint)GAMECMD.UI_GAMECMD_COMMAND_DEF.UI_GAMECMD_GET_ARMY_DEPLOY_NPC;
        Tmp.nID3 = cave_id;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GLOBAL_MINE_GET_ARMY_DEPLOY_NPC_T>(Tmp);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.UI_GAMECMD_COMMAND_DEF.UI_GAMECMD_GET_ARMY_DEPLOY_NPC);
    }

    public void GetCaveNPCRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GLOBAL_MINE_GET_ARMY_DEPLOY_NPC_T StcTmp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GLOBAL_MINE_GET_ARMY_DEPLOY_NPC_T>(buff);
        if (StcTmp.nRst1 == (int)GAMECMD.UI_RESULT_CODE.UI_RESULT_CODE_SUCCESSED)
        {
            int head = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GLOBAL_MINE_GET_ARMY_DEPLOY_NPC_T>();
            int resLen = buff.Length - head;
            byte[] cave_array = new byte[resLen];
            Array.Copy(buff, head, cave_array, 0, resLen);
            GAMECMD.ArmyDeploy[] tmpArr = DataConvert.ByteToStructArray<GAMECMD.ArmyDeploy>(cave_array, (int)StcTmp.nNum4);
            // The window receives the decoded ArmyDeploy array directly; nothing from this reply
            // is cached on the manager.
            GameObject go = AllianceCaveNPCWin.OpenWindow();
            if (go != null)
            {
                AllianceCaveNPCWin win = go.GetComponent<AllianceCaveNPCWin>();
                win.InitialData(tmpArr);
            }
        }
        else
        {
            // Failure refreshes the cave list silently, without a tip.
            GetCrystalCave(false);
        }
    }

    //发起 矿洞战斗
    public void StartCombat(uint cave_id, GAMECMD.ArmyDeploy[] army_array)
    {
        // The army array is serialised to bytes, and nSize4 carries that byte length. The loading
        // panel is shown directly instead of through AddLoadingCmd; StartBattleRst hides it on
        // failure and ComplexCombatLogRst hides it once the combat reply arrives.
        GAMECMD.CTS_GAMECMD_START_COMBAT_GLOBAL_MINE_T Tmp;
        Tmp.nCmd1 = (byte)CommonData.MODULEID;
        Tmp.nGameCmd2 = (uint)GAMECMD.UI_GAMECMD_COMMAND_DEF.UI_GAMECMD_START_COMBAT_GLOBAL_MINE;
        Tmp.nID3 = cave_id;
        byte[] troops = DataConvert.StructArrayToByte(army_array);
        Tmp.nSize4 = troops.Length;
        Tmp.nArmyData5 = troops;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_START_COMBAT_GLOBAL_MINE_T>(Tmp);
        LoadingManager.instance.ShowLoading();
        // Recorded so the combat and defend handlers can refresh this cave's defenders later.
        now_cave_id = cave_id;
    }

    public void StartBattleRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_START_COMBAT_GLOBAL_MINE_T StcTmp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_START_COMBAT_GLOBAL_MINE_T>(buff);
        // A successful start does nothing here, because the outcome arrives separately in
        // ComplexCombatLogRst.
        if (StcTmp.nRst1 != (int)GAMECMD.UI_RESULT_CODE.UI_RESULT_CODE_SUCCESSED)
        {
            LoadingManager.instance.HideLoading();

            if (StcTmp.nRst1 == (int)GAMECMD.UI_RESULT_CODE.UI_RESULT_CODE_ARMY_EMPTY)
            {
                U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(408));//部队数为空提示
            }
            else if (StcTmp.nRst1 == -20)
            {
                // Result -20 shows tip 409 and closes the NPC and defender windows without
                // refreshing.
                U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(409));
                U3dCmn.SendMessage("AllianceCrystal/AllianceCaveNPCWin", "DismissPanel", null);
                U3dCmn.SendMessage("AllianceCrystal/AllianceCaveDefenderWin", "DismissPanel", null);
            }
            else
            {
                // Any other failure refreshes both the cave list and the defenders of the cave
                // attacked last.
                Instance.GetCrystalCave(false);
                Instance.GetCaveDefenderList(now_cave_id);
            }
        }
    }

    //播放战斗log
    public void ComplexCombatLogRst(byte[] buff)
    {
        // Hidden first, so the loading panel from StartCombat closes on every outcome.
        LoadingManager.instance.HideLoading();
        GAMECMD.STC_GAMECMD_COMBAT_RESULT_GLOBAL_MINE_T StcTmp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_COMBAT_RESULT_GLOBAL_MINE_T>(buff);
        if (StcTmp.nNoCombatReason1 == (int)GAMECMD.UI_RESULT_CODE.UI_RESULT_CODE_SUCCESSED)
        {
            // The bytes after the header form the combat record. BattleManager converts it to
            // CombatData and opens the battle window with it.
            int head = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_COMBAT_RESULT_GLOBAL_MINE_T>();
            byte[] combat_bytes = new byte[buff.Length - head];
            System.Array.Copy(buff, head, combat_bytes, 0, combat_bytes.Length);


            CombatData combatData = BattleManager.Instance.CombatDataConvert(combat_bytes);

            BattleManager.Instance.LaunchAllianceCrystalBattleWin(combatData);
            // After the battle window opens, the defender list of the attacked cave is requested
            // again.
            Instance.GetCaveDefenderList(now_cave_id);//刷新防守矿洞队列
        }
        //部队数为0 进攻中断
        else if (StcTmp.nNoCombatReason1 == 2)
        {
            // Only a tip is shown in this case; no window is closed and nothing is refreshed.
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(408));
        }
        else
        {
            // Any other reason closes both windows and refreshes the cave list and the defenders
            // of the attacked cave.
            U3dCmn.SendMessage("AllianceCrystal/AllianceCaveNPCWin", "DismissPanel", null);
            U3dCmn.SendMessage("AllianceCrystal/AllianceCaveDefenderWin", "DismissPanel", null);
            Instance.GetCrystalCave(false);
            Instance.GetCaveDefenderList(now_cave_id);
        }
    }

    //收回某个矿洞中某个位置的队列
    public void RecallArmy(uint cave_id,uint position)
    {
        // The result is handled in RecallArmyRst.
        GAMECMD.CTS_GAMECMD_RECALL_ARMY_GLOBAL_MINE_T Tmp;
        Tmp.nCmd1 = (byte)CommonData.MODULEID;
        Tmp.nGameCmd2 = (uint)GAMECMD.UI_GAMECMD_COMMAND_DEF.UI_GAMECMD_RECALL_ARMY_GLOBAL_MINE;
        Tmp.nID3 = cave_id;
        Tmp.nPosition4 = position;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_RECALL_ARMY_GLOBAL_MINE_T>(Tmp);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.UI_GAMECMD_COMMAND_DEF.UI_GAMECMD_RECALL_ARMY_GLOBAL_MINE);
    }

    //关闭占领矿的防守界面
    public void RecallArmyRst(byte[] buff)
    {
        // Only a success reply changes state; a failure is ignored without a tip.
        GAMECMD.STC_GAMECMD_RECALL_ARMY_GLOBAL_MINE_T StcTmp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_RECALL_ARMY_GLOBAL_MINE_T>(buff);
        if (StcTmp.nRst1 == (int)GAMECMD.UI_RESULT_CODE.UI_RESULT_CODE_SUCCESSED)
        {
            // The recalled slot leaves the local map at once. The cave list is then refreshed, the
            // defender window closed, and the two march windows reinitialised.
            occupy_cave_id = 0;//刷新占领矿ID
            CaveDefenderMap.Remove(StcTmp.nPosition3);
            Instance.GetCrystalCave(false);
            U3dCmn.SendMessage("AllianceCrystal/AllianceCaveDefenderWin", "DismissPanel", null);
            U3dCmn.SendMessage("March/SoldierDeployWin", "InitialData", null);
            U3dCmn.SendMessage("March/ArmyInfoWin", "InitialData", null);
        }
    }

    //防守矿洞
    public void DefendArmy(uint cave_id, uint position, GAMECMD.ArmyDeploy[] army_array)
    {
        //是否原有的防守队列
        if (CaveDefenderMap.Contains(position))
        {
            //只修改自己部署
            if (((GAMECMD.GlobalMinePlayer)CaveDefenderMap[position]).nCharID1 == CommonData.player_online_info.AccountID)
            {
                // This change-deploy branch runs only when the slot already exists and belongs to
                // the local account; it sends the change request and returns. An empty slot, or
                // one held by another player, falls through to a new defend request.
                GAMECMD.CTS_GAMECMD_CHANGE_ARMY_DEPLOY_GLOBAL_MINE_T Tmp;
                Tmp.nCmd1 = (byte)CommonData.MODULEID;
                Tmp.nGameCmd2 = (uint)GAMECMD.UI_GAMECMD_COMMAND_DEF.UI_GAMECMD_CHANGE_ARMY_DEPLOY_GLOBAL_MINE;
                Tmp.nID3 = cave_id;
                Tmp.nPosition4 = position;
                byte[] troops = DataConvert.StructArrayToByte(army_array);
                Tmp.nSize5 = troops.Length;
                Tmp.nArmyData6 = troops;
                TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_CHANGE_ARMY_DEPLOY_GLOBAL_MINE_T>(Tmp);
                LoadingManager.instance.AddLoadingCmd((int)GAMECMD.UI_GAMECMD_COMMAND_DEF.UI_GAMECMD_CHANGE_ARMY_DEPLOY_GLOBAL_MINE);
                return;
            }
        }

        //防守矿洞
        GAMECMD.CTS_GAMECMD_DEFEND_GLOBAL_MINE_T Tmp2;
        // Same layout as the change request, but with the defend command id; the result goes to
        // DefendArmyRst.
        Tmp2.nCmd1 = (byte)CommonData.MODULEID;
        Tmp2.nGameCmd2 = (uint)GAMECMD.UI_GAMECMD_COMMAND_DEF.UI_GAMECMD_DEFEND_GLOBAL_MINE;
        Tmp2.nID3 = cave_id;
        Tmp2.nPosition4 = position;
        byte[] troops2 = DataConvert.StructArrayToByte(army_array);
        Tmp2.nSize5 = troops2.Length;
        Tmp2.nArmyData6 = troops2;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_DEFEND_GLOBAL_MINE_T>(Tmp2);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.UI_GAMECMD_COMMAND_DEF.UI_GAMECMD_DEFEND_GLOBAL_MINE);
    }

    public void DefendArmyRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_DEFEND_GLOBAL_MINE_T StcTmp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_DEFEND_GLOBAL_MINE_T>(buff);
        if (StcTmp.nRst1 == (int)GAMECMD.UI_RESULT_CODE.UI_RESULT_CODE_SUCCESSED)
        {
            // On success the reply's cave id becomes the occupied cave, and that cave's defender
            // list is fetched.
            occupy_cave_id = StcTmp.nID2;//刷新占领矿洞
            Instance.GetCaveDefenderList(StcTmp.nID2);
        }
        else if (StcTmp.nRst1 == -11)
        {
            // Result -11 shows tip 409 and makes no refresh.
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(409));
        }
        else
        {
            // Other failures refresh using now_cave_id, the cave of the last StartCombat, not the
            // cave passed to DefendArmy.
            Instance.GetCrystalCave(false);
            Instance.GetCaveDefenderList(now_cave_id);
        }
    }

    public void ChangeDefendArmyRst(byte[] buff)
    {
        // Only a success triggers a defender list refresh, for the cave id in the reply; failures
        // are ignored.
        GAMECMD.STC_GAMECMD_CHANGE_ARMY_DEPLOY_GLOBAL_MINE_T StcTmp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CHANGE_ARMY_DEPLOY_GLOBAL_MINE_T>(buff);
        if (StcTmp.nRst1 == (int)GAMECMD.UI_RESULT_CODE.UI_RESULT_CODE_SUCCESSED)
        {
            Instance.GetCaveDefenderList(StcTmp.nID2);
        }
    }

    //查看防守队列
    public void GetDefenderDeploy(uint cave_id,uint position)
    {
        // The result is handled in GetDefenderDeployRst, which opens an editable or a read-only
        // view.
        GAMECMD.CTS_GAMECMD_GLOBAL_MINE_GET_ARMY_DEPLOY_T Tmp;
        Tmp.nCmd1 = (byte)CommonData.MODULEID;
        Tmp.nGameCmd2 = (uint)GAMECMD.UI_GAMECMD_COMMAND_DEF.UI_GAMECMD_GLOBAL_MINE_GET_ARMY_DEPLOY;
        Tmp.nID3 = cave_id;
        Tmp.nPosition4 = position;
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GLOBAL_MINE_GET_ARMY_DEPLOY_T>(Tmp);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.UI_GAMECMD_COMMAND_DEF.UI_GAMECMD_GLOBAL_MINE_GET_ARMY_DEPLOY);
    }

    public void GetDefenderDeployRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GLOBAL_MINE_GET_ARMY_DEPLOY_T StcTmp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GLOBAL_MINE_GET_ARMY_DEPLOY_T>(buff);
        if (StcTmp.nRst1 == (int)GAMECMD.UI_RESULT_CODE.UI_RESULT_CODE_SUCCESSED)
        {
            int head = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GLOBAL_MINE_GET_ARMY_DEPLOY_T>();
            int resLen = buff.Length - head;
            byte[] cave_array = new byte[resLen];
            Array.Copy(buff, head, cave_array, 0, resLen);
            // nNum8 gives the record count. The decoded array is cached in my_deploy_array whoever
            // owns the slot.
            GAMECMD.ArmyDeploy[] tmpArr = DataConvert.ByteToStructArray<GAMECMD.ArmyDeploy>(cave_array, (int)StcTmp.nNum8);
            my_deploy_array = tmpArr;
            // For the local account's own slot, the editable deploy window opens with the cave,
            // slot and mine message type. For another player's slot, a read-only march detail
            // opens, titled with that player's name.
            if (StcTmp.nCharID4 == CommonData.player_online_info.AccountID)
            {
                GameObject go = SoldierDeployWin.OpenWindow();
                if (go != null)
                {
                    SoldierDeployWin win = go.GetComponent<SoldierDeployWin>();
                    win.InitialAllianceCrystalDeployData(StcTmp.nID2, StcTmp.nPosition3, (uint)GAMECMD.UI_MSG_TYPE_ENUM.UI_MSG_TYPE_GLOBAL_MINE, tmpArr);
                    // Registers DeployTroopsRst as the deploy window's callback; it only clears
                    // the callback again.
                    SoldierDeployWin.StartBattleCallBack = DeployTroopsRst;
                }
            }
            else
            {
                // Set before the window opens, so the window sees the mine combat type.
                MarchDetailWin.combat_type = (uint)GAMECMD.UI_MSG_TYPE_ENUM.UI_MSG_TYPE_GLOBAL_MINE;
                GameObject go = MarchDetailWin.OpenWindow();
                if (go != null)
                {
                    MarchDetailWin win = go.GetComponent<MarchDetailWin>();
                    win.march_status_title.text = U3dCmn.GetWarnErrTipFromMB(104) + " " + DataConvert.BytesToStr(StcTmp.szName7);//XXX的部队
                    win.InitialData(tmpArr);
                }
            }
        }
    }

    public void DeployTroopsRst()
    {
        // Clearing the static callback stops it from firing again for later, unrelated uses of the
        // deploy window.
        SoldierDeployWin.StartBattleCallBack = null;
    }

    //服务器战报通知返回
    public void BattleNotify(byte[] buff)
    {
        //收到通知 不刷新防守界面 刷新矿洞界面
        GAMECMD.STC_GAMECMD_COMBAT_RESULT_NOTIFY_GLOBAL_MINE_T StcTmp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_COMBAT_RESULT_NOTIFY_GLOBAL_MINE_T>(buff);
        //是否发生了战斗
        if (StcTmp.nCombatResult1 == 1)
        {
            // Only a notice with nCombatResult1 == 1 acts. It clears the occupied cave, refreshes
            // the list silently and closes the defender window.
            occupy_cave_id = 0;
            GetCrystalCave(false);
            U3dCmn.SendMessage("AllianceCrystal/AllianceCaveDefenderWin", "DismissPanel", null);
        }
    }

    //副本关闭通知返回
    public void EventOverNotify(byte[] buff)
    {
         // GetCrystalCave sends its own status request as well, so this sends two status requests,
         // followed by one list request.
         occupy_cave_id = 0;
         GetStatus();
         GetCrystalCave(false);
    }
}
