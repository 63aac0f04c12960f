/*
 * Keeps the client's record of every army the player has out or is facing, and runs the requests
 * and replies that keep that record current. Each Get..., Start..., Recall... or Req... method
 * builds a GAMECMD packet and sends it with TcpMsger.SendLogicData. The method that reads the
 * matching reply struct then parses the returned bytes into MarchMap, CollectMap, SentAssistMap,
 * SiegeMap, DefList, ReceivedAssistList or Besieged_Info. Remaining-time fields become absolute
 * end stamps when they arrive, so windows can count down without more traffic. After each change
 * the handlers tell UI windows to redraw through U3dCmn.SendMessage with a path, and recompute the
 * march and defense warning icons from the collection sizes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One component owns all march state and is reached through the static instance property. Handlers
/// often re-request a whole list after an event instead of editing it, so most maps are replaced
/// wholesale by their list replies.
/// </summary>
public class MarchManager : MonoBehaviour
{
    /// <summary>
    /// Outgoing marches, keyed by nEventID1 and holding AttackMarchStatus values. Their nMarchTime4
    /// is an absolute end stamp: the reply value plus DataConvert.DateTimeToInt at arrival.
    /// GetAtkWarSituationRst rebuilds it and the result and return handlers trim it. Its count
    /// feeds the march warning and the status counters at the end of the class.
    /// </summary>
    public Hashtable MarchMap = new Hashtable();
    /// <summary>
    /// Incoming marches aimed at this player, minus those from the player's own alliance or under
    /// the player's own name. GetDefWarSituationRst rebuilds it, and a non-empty list turns on the
    /// defense warning icon.
    /// </summary>
    public List<GAMECMD.DefendMarchStatus> DefList = new List<GAMECMD.DefendMarchStatus>();
    /// <summary>
    /// Collecting armies keyed by nEventID1, with nLeftTime6 held as an absolute end stamp.
    /// GetCollectEvent scans it by tile position, and both recall replies remove entries by event
    /// id.
    /// </summary>
    public Hashtable CollectMap = new Hashtable();
    /// <summary>
    /// Assist armies this player has sent, keyed by the string nAccountID1 + "-" + nID2. For
    /// example, account 12 with id 3 gives the key "12-3". RecallAssistArmyRst must build the same
    /// string for its removal to match.
    /// </summary>
    public Hashtable SentAssistMap = new Hashtable();
    /// <summary>
    /// Assist armies stationed with this player, kept in reply order. nLeftTime6 is an absolute end
    /// stamp, and ModifyAssistStatus rewrites nStatus10 on the entries.
    /// </summary>
    public List<GAMECMD.ReceivedAssistDefender> ReceivedAssistList = new List<GAMECMD.ReceivedAssistDefender>();
    /// <summary>
    /// Cities this player is occupying, keyed by nCharID1 with SelfOccupy values. The recall and
    /// counter-siege handlers read an entry's position to reset its map tile before they remove it.
    /// </summary>
    public Hashtable SiegeMap = new Hashtable();
    /// <summary>
    /// Who occupies the player's own city, filled by GetBesiegedSitutationRst. An EnemyID above
    /// zero is the only thing that shows the siege warning icon in RefreshDefenseWarn.
    /// </summary>
    public BesiegedInfo Besieged_Info;
    /// <summary>
    /// Copied from nProduceTimeUnit2 on each successful self-occupy reply.
    /// </summary>
    public uint siege_time_unit;
    /// <summary>
    /// Set when a start-march reply succeeds. The next GetAtkWarSituationRst then dismisses the
    /// deploy window, hides the loading overlay and clears the flag. This keeps the overlay shown
    /// by Start...March up until the refreshed march list has arrived.
    /// </summary>
    private bool refresh_march_ui = false;
    /// <summary>
    /// Army sent by the last Start...March or CounterSiege call. It is held until the reply so that
    /// a success can subtract those soldiers through SoldierManager.SubSoldier. Each start-march
    /// reply sets it back to null whatever the result.
    /// </summary>
    private GAMECMD.ArmyDeploy[] now_march_soldier;
    /// <summary>
    /// Turned on or off together with iphoneX_march_warn_icon by RefreshMarchWarn.
    /// </summary>
    public UISprite march_warn_icon;
    public UISprite iphoneX_march_warn_icon;
    /// <summary>
    /// The defense, assist and siege icons are placed right to left by RefreshDefenseWarn. Each
    /// matching *_anim object carries the TweenScale that pulses until the player opens that
    /// warning window.
    /// </summary>
    public GameObject defense_warn_icon;
    public GameObject defense_anim;
    public GameObject assist_warn_icon;
    public GameObject assist_anim;
    public GameObject siege_warn_icon;
    public GameObject siege_anim;
    /// <summary>
    /// Target tile of the last start-march call. The success branch of its reply formats it into
    /// the prompt text.
    /// </summary>
    private uint now_posx;
    private uint now_posy;
    private bool assist_set_defender;

    private static MarchManager mInst = null;

    /// <summary>
    /// Lazy accessor that first searches the scene for an existing MarchManager. Only if none
    /// exists does it create a GameObject named MarchManager, kept across scene loads with
    /// DontDestroyOnLoad. The found or created component is cached in mInst, so later calls skip
    /// the search.
    /// </summary>
    public static MarchManager instance
    {
        get
        {
            if (mInst == null)
            {
                mInst = FindObjectOfType(typeof(MarchManager)) as MarchManager;
                if (mInst == null)
                {
                    GameObject go = new GameObject("MarchManager");
                    DontDestroyOnLoad(go);
                    mInst = go.AddComponent<MarchManager>();
                }
            }
            return mInst;
        }
    }

    // Use this for initialization
    void Start () {
        // All seven status lists are requested at once so every map and icon fills on startup. The
        // replies come back independently, and each handler refreshes only the icons its own data
        // affects.
        GetAtkWarSituation();
        GetDefWarSituation();
        GetCollectSituation();
        GetSentAssistSituation();
        GetReceiveAssistSituation();
        GetSiegeSituation();
        GetBesiegedSitutation();

        // The three pulse flags start true so each warning icon pulses until its window is first
        // opened; the Open...WarnWin methods clear them again.
        show_defense_ainim = true;
        show_assist_ainim = true;
        show_siege_ainim = true;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void GetAtkWarSituation ()
    {
        // Asks for the full list of outgoing marches; GetAtkWarSituationRst replaces MarchMap with
        // the answer. Combat, recall and return handlers call this to resync rather than patching
        // MarchMap field by field.
        GAMECMD.CTS_GAMECMD_GET_ATTACK_MARCH_STATUS_T cmd;
        cmd.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        cmd.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_GET_ATTACK_MARCH_STATUS;
        TcpMsger.SendLogicData(cmd);
    }
    public void GetAtkWarSituationRst (byte[] buff) {
        GAMECMD.STC_GAMECMD_GET_ATTACK_MARCH_STATUS_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_ATTACK_MARCH_STATUS_T> (buff);
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK) {
            // The reply is a fixed header struct followed by nNum2 AttackMarchStatus records. The
            // bytes after the header are copied into buff2 and parsed as that many records. With a
            // 12-byte header in a 52-byte buffer, for example, 40 bytes are parsed.
            int header_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_ATTACK_MARCH_STATUS_T>();
            int data_size = buff.Length - header_size;
            byte[] buff2 = new byte[data_size];
            System.Array.Copy(buff, header_size, buff2, 0, data_size);
            GAMECMD.AttackMarchStatus[] array = DataConvert.ByteToStructArray<GAMECMD.AttackMarchStatus>(buff2, (int)rst.nNum2);
            
            // The map is cleared and rebuilt rather than merged, so any march absent from the
            // reply disappears. Hashtable.Add throws if one reply lists the same nEventID1 twice.
            MarchMap.Clear();
            for (int i = 0, max = array.Length; i < max; i++) {
                //  倒數計時
                array[i].nMarchTime4 = array[i].nMarchTime4 + (uint)DataConvert.DateTimeToInt(System.DateTime.Now);
                MarchMap.Add(array[i].nEventID1, array[i]);
            }

            U3dCmn.SendMessage("March/SoldierDeployWin", "InitialData");
            U3dCmn.SendMessage("March/ArmyInfoWin", "InitialData");
        }
        // This block sits outside the success test, so a pending start-march still closes its
        // deploy window and loading overlay even when this reply fails.
        if (refresh_march_ui) {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");           
            LoadingManager.instance.HideLoading();
            refresh_march_ui = false;
        }
        // The march icon is recomputed on every reply, from whatever the maps hold now.
        RefreshMarchWarn();
    }

    public void GetDefWarSituation ()
    {
        // Asks for the marches heading toward this player. Every attack notification calls this so
        // DefList and the defense icon stay current.
        GAMECMD.CTS_GAMECMD_GET_DEFEND_MARCH_STATUS_T cmd;
        cmd.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        cmd.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_GET_DEFEND_MARCH_STATUS;
        TcpMsger.SendLogicData(cmd);
    }
    public void GetDefWarSituationRst(byte[] buff) {
        GAMECMD.STC_GAMECMD_GET_DEFEND_MARCH_STATUS_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_DEFEND_MARCH_STATUS_T>(buff);
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK) {
            int header_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_DEFEND_MARCH_STATUS_T>();
            int data_size = buff.Length - header_size;
            byte[] buff2 = new byte[data_size];
            System.Array.Copy(buff, header_size, buff2, 0, data_size);
            // Same header-then-records layout as the attack list, with nNum2 DefendMarchStatus
            // records after the header.
            GAMECMD.DefendMarchStatus[] array = DataConvert.ByteToStructArray<GAMECMD.DefendMarchStatus>(buff2, (int)rst.nNum2);
            DefList.Clear();
            for (int i = 0, max = array.Length; i < max; i++) {
                // Marches from the player's own alliance (id 0 is none), or carrying the player's own
                // name, are skipped so they never raise the incoming-attack warning.
                if (array[i].nGuildID14 != 0 && array[i].nGuildID14 == CommonData.player_online_info.AllianceID ||
                    DataConvert.BytesToStr(array[i].szName11) == CommonData.player_online_info.CharName) {
                    continue;
                }
                // 倒數計時
                array[i].nMarchTime4 = array[i].nMarchTime4 + (uint)DataConvert.DateTimeToInt(System.DateTime.Now);
                DefList.Add(array[i]);
            }
        }
        // The icon and window refresh even on a failed reply, in which case DefList keeps its
        // previous contents.
        RefreshDefenseWarn();
        U3dCmn.SendMessage("March/DefenseWarnWin", "InitialData");
    }
    public void GetSentAssistSituation ()
    {
        // Requests the assist armies this player has sent out; the reply rebuilds SentAssistMap.
        GAMECMD.CTS_GAMECMD_GET_SENT_ASSIST_DEFENDER_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_GET_SENT_ASSIST_DEFENDER;
        TcpMsger.SendLogicData(packet);
    }
    public void GetSentAssistSituationRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_SENT_ASSIST_DEFENDER_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_SENT_ASSIST_DEFENDER_T>(buff);
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            int header_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_SENT_ASSIST_DEFENDER_T>();
            int data_size = buff.Length - header_size;
            byte[] buff2 = new byte[data_size];
            System.Array.Copy(buff, header_size, buff2, 0, data_size);
            GAMECMD.SentAssistDefender[] array = DataConvert.ByteToStructArray<GAMECMD.SentAssistDefender>(buff2, (int)rst.nNum2);

            SentAssistMap.Clear();
            for (int i = 0, max = array.Length; i < max; i++)
            {
                // Composite string key, because one account can hold several of this player's
                // assist groups told apart by nID2.
                SentAssistMap.Add(array[i].nAccountID1 + "-" + array[i].nID2, array[i]);
            }
            
            U3dCmn.SendMessage("March/SoldierDeployWin", "InitialData");
            U3dCmn.SendMessage("March/ArmyInfoWin", "InitialData");
        }
        // Runs whatever the result, since sent assists count toward the march warning.
        RefreshMarchWarn();
    }

    public void GetReceiveAssistSituation()
    {
        // Requests the assist armies stationed with this player; the reply rebuilds
        // ReceivedAssistList.
        GAMECMD.CTS_GAMECMD_GET_RECEIVED_ASSIST_DEFENDER_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_GET_RECEIVED_ASSIST_DEFENDER;
        TcpMsger.SendLogicData(packet);
    }
    public void GetReceiveAssistSituationRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_RECEIVED_ASSIST_DEFENDER_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_RECEIVED_ASSIST_DEFENDER_T>(buff);
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            int header_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_RECEIVED_ASSIST_DEFENDER_T>();
            int data_size = buff.Length - header_size;
            byte[] buff2 = new byte[data_size];
            System.Array.Copy(buff, header_size, buff2, 0, data_size);
            // The records follow the header, nNum2 of them; the list is cleared first, so the
            // reply is the complete set.
            GAMECMD.ReceivedAssistDefender[] array = DataConvert.ByteToStructArray<GAMECMD.ReceivedAssistDefender>(buff2, (int)rst.nNum2);

            ReceivedAssistList.Clear();
            for (int i = 0, max = array.Length; i < max; i++)
            {
                // 倒數計時
                array[i].nLeftTime6 += (uint)DataConvert.DateTimeToInt(System.DateTime.Now);
                ReceivedAssistList.Add(array[i]);
            }
        }
        // RefreshAssistWarn only reruns RefreshDefenseWarn. The three windows reinitialise even
        // after a failed reply and then draw from the unchanged list.
        RefreshAssistWarn();
        U3dCmn.SendMessage("March/AssistCounterSiegeWin", "InitialData");
        U3dCmn.SendMessage("March/AssistWarnWin", "InitialData");
        U3dCmn.SendMessage("March/BesiegedWarnWin", "InitialData");
    }

    public void GetSiegeSituation()
    {
        // Requests the cities this player currently occupies; the reply rebuilds SiegeMap and
        // marks their tiles.
        GAMECMD.CTS_GAMECMD_CITY_OCCUPY_GET_SELF_OCCUPY_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_CITY_OCCUPY_GET_SELF_OCCUPY;
        TcpMsger.SendLogicData(packet);
    }
    public void GetSiegeSituationRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CITY_OCCUPY_GET_SELF_OCCUPY_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CITY_OCCUPY_GET_SELF_OCCUPY_T>(buff);
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            // Stored before the records are parsed. This reply's header puts the record count in
            // nNum3, not nNum2.
            siege_time_unit = rst.nProduceTimeUnit2;

            int header_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_CITY_OCCUPY_GET_SELF_OCCUPY_T>();
            int data_size = buff.Length - header_size;
            byte[] buff2 = new byte[data_size];
            System.Array.Copy(buff, header_size, buff2, 0, data_size);
            GAMECMD.SelfOccupy[] array = DataConvert.ByteToStructArray<GAMECMD.SelfOccupy>(buff2, (int)rst.nNum3);

            SiegeMap.Clear();
            for (int i = 0, max = array.Length; i < max; i++)
            {
                // 倒數計時
                array[i].nLeftTime11 += (uint)DataConvert.DateTimeToInt(System.DateTime.Now);
                // Keyed by nCharID1, the same id that RecallSiegeArmy sends and that the recall
                // and counter-siege replies look up.
                SiegeMap.Add(array[i].nCharID1, array[i]);

                // 中立點作戰畫面
                TiledStorgeCacheData.instance.RefreshSiegeCity((int)array[i].nPosX4, (int)array[i].nPosY5, 1);
            }

            // Both march windows redraw, and the march icon refresh after the if runs regardless
            // of the result.
            U3dCmn.SendMessage("March/SoldierDeployWin", "InitialData");
            U3dCmn.SendMessage("March/ArmyInfoWin", "InitialData");
        }
        RefreshMarchWarn();
    }

    public void GetBesiegedSitutation()
    {
        // Asks whether the player's own city is occupied; the answer fills Besieged_Info and the
        // siege icon.
        GAMECMD.CTS_GAMECMD_CITY_OCCUPY_GET_OCCUPIED_STATUS_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_CITY_OCCUPY_GET_OCCUPIED_STATUS;
        TcpMsger.SendLogicData(packet);
    }
    public void GetBesiegedSitutationRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CITY_OCCUPY_GET_OCCUPIED_STATUS_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CITY_OCCUPY_GET_OCCUPIED_STATUS_T>(buff);
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            // All fields are copied even when nOccupierID2 is zero. In that case EnemyID 0 hides
            // the siege icon and the city tile below gets state 0.
            Besieged_Info.EnemyID = rst.nOccupierID2;
            Besieged_Info.PosX = rst.nPosX5;
            Besieged_Info.PosY = rst.nPosY6;
            Besieged_Info.EnemyName = DataConvert.BytesToStr(rst.szName4);
            Besieged_Info.ArmyForce = rst.nArmyForce7;
            Besieged_Info.GuildName = DataConvert.BytesToStr(rst.szGuildName9);
            // LeaveTime is an absolute end stamp: with 300 left and a current stamp of 5000 it
            // becomes 5300.
            Besieged_Info.LeaveTime = (int)rst.LeftTime10 + DataConvert.DateTimeToInt(System.DateTime.Now);
            // The player's own city tile is marked 1 while an occupier exists and reset to 0
            // otherwise.
            if (rst.nOccupierID2 > 0)
            {
                TiledStorgeCacheData.instance.RefreshSiegeCity((int)CommonData.player_online_info.PosX, (int)CommonData.player_online_info.PosY, 1);
            }
            else
            {
                TiledStorgeCacheData.instance.RefreshSiegeCity((int)CommonData.player_online_info.PosX, (int)CommonData.player_online_info.PosY, 0);
            }
        }
        // Runs on every reply, so the siege icon matches Besieged_Info even after a failed
        // request.
        RefreshDefenseWarn();
    }

    public void PVPAttackNotify (byte[] buff) {
        // The three attack notifications ignore their payload. Each re-requests the defend list
        // and re-arms the defense pulse, so a new attack pulses the icon even after the player had
        // opened the window. The pulse itself only starts once the reply reaches
        // RefreshDefenseWarn.
        GetDefWarSituation();
        show_defense_ainim = true;
    }

    public void WorldResAttackNotify(byte[] buff)
    {
        GetDefWarSituation();
        show_defense_ainim = true;
    }

    public void CrystalMineAttackNotify(byte[] buff)
    {
        GetDefWarSituation();
        show_defense_ainim = true;
    }
    public void GetCollectSituation ()
    {
        // Requests the collecting armies; the reply rebuilds CollectMap and marks their tiles on
        // the map cache.
        GAMECMD.CTS_GAMECMD_GET_COLLECT_MARCH_STATUS_T cmd;
        cmd.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        cmd.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_GET_COLLECT_MARCH_STATUS;
        TcpMsger.SendLogicData(cmd);
    }
    public void GetCollectSituationRst (byte[] buff) {
        GAMECMD.STC_GAMECMD_GET_COLLECT_MARCH_STATUS_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_COLLECT_MARCH_STATUS_T>(buff);
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK) {
            int header_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_COLLECT_MARCH_STATUS_T>();
            int data_size = buff.Length - header_size;
            byte[] buff2 = new byte[data_size];
            System.Array.Copy(buff, header_size, buff2, 0, data_size);
            GAMECMD.CollectMarchStatus[] array = DataConvert.ByteToStructArray<GAMECMD.CollectMarchStatus>(buff2, (int)rst.nNum2);

            CollectMap.Clear();
            for (int i = 0, max = array.Length; i < max; i++) {
                // Type 2 records mark a world-resource tile. Diamond-ore records rewrite
                // nTotalTime7 and mark an other-occupied tile. Records of any other type only get
                // the countdown conversion.
                if (array[i].nCombatType11 == 2) {
                    // 標記世界資源
                    TiledStorgeCacheData.instance.RefreshWorldRes((int)array[i].nPosX4, (int)array[i].nPosY5, 1);
                }else if (array[i].nCombatType11 == (int)PVE_TYPE.COMBAT_DIAMOND_ORE) {
                    // This runs before nLeftTime6 is shifted below, because it needs the raw
                    // remaining time. With total 600 and left 450, elapsed is 150 and 150 % 60 is
                    // 30. With now at 5000, nTotalTime7 becomes 4970, that is, now minus the part
                    // of the elapsed time past the last whole 60.
                    array[i].nTotalTime7 = (uint)DataConvert.DateTimeToInt(System.DateTime.Now) - ((array[i].nTotalTime7 - array[i].nLeftTime6) % 60);
                    // 鑽石礦
                    TiledStorgeCacheData.instance.RefreshOtherTileOccupy((int)array[i].nPosX4, (int)array[i].nPosY5, 1);
                }
                // 倒數計時
                array[i].nLeftTime6 += (uint)DataConvert.DateTimeToInt(System.DateTime.Now);
                // Keyed by event id; Hashtable.Add throws on a repeated id within one reply.
                CollectMap.Add(array[i].nEventID1, array[i]);
            }
            
            U3dCmn.SendMessage("March/SoldierDeployWin", "InitialData");
            U3dCmn.SendMessage("March/ArmyInfoWin", "InitialData");
            // Unlike the other list replies, this one refreshes the march warning only when the
            // reply succeeds.
            RefreshMarchWarn();
        }
    }

    public void StartPvpMarch (CMNCMD.PVP_TYPE type, uint PosX, uint PosY, GAMECMD.ArmyDeploy [] army_array) {
        // The army is kept for StartPvpMarchRst, which subtracts it from the player's soldiers
        // only if the server accepts the march.
        now_march_soldier = army_array;
        GAMECMD.CTS_GAMECMD_START_COMBAT_PVP_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_START_COMBAT_PVP;
        packet.nPosX3 = PosX;
        packet.nPosY4 = PosY;
        packet.nMode5 = (uint)type;
        // The army array is serialised into bytes, and nSize6 carries their length alongside the
        // data.
        byte[] army_buff = DataConvert.StructArrayToByte<GAMECMD.ArmyDeploy>(army_array);
        packet.nSize6 = army_buff.Length;
        packet.ArmyData7 = army_buff;
        TcpMsger.SendLogicData(packet);

        // The overlay shown here is hidden either by a failure branch of the reply or, on success,
        // by the next GetAtkWarSituationRst through refresh_march_ui.
        LoadingManager.instance.ShowLoading();
        now_posx = PosX;
        now_posy = PosY;
    }
    public void StartPvpMarchRst (byte [] buff) {
        GAMECMD.STC_GAMECMD_START_COMBAT_PVP_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_START_COMBAT_PVP_T>(buff);
        print(rst.nRst1);
        // On success the march list is re-requested with refresh_march_ui set, the sent soldiers
        // are subtracted, and message 243 is formatted with now_posx and now_posy. Each listed
        // failure code shows its own message and closes the deploy window and overlay.
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK) {
            GetAtkWarSituation();
            refresh_march_ui = true;
            if (now_march_soldier != null) {
                SoldierManager.instance.SubSoldier(now_march_soldier);
            }
            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(243), now_posx, now_posy));
        }
        else if (rst.nRst1 == -2) {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(303));
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
        }
        else if (rst.nRst1 == -4) {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            U3dCmn.ShowLackVipWin(U3dCmn.GetWarnErrTipFromMB(99));
        }
        else if (rst.nRst1 == -5) {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            // This code, like any unlisted code, also reloads every map unit before the warning
            // shows.
            TiledStorgeCacheData.instance.GPSRefreshAllUnit();
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(232));
        }
        else if (rst.nRst1 == -6) {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(287));
        }
        else if (rst.nRst1 == -9)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(423));
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
        }
        else if (rst.nRst1 == -8)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(422));
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
        }
        //  圍攻限制
        else if (rst.nRst1 == -99)
        {
            PopSiegeWarnWin.OpenWindow(U3dCmn.GetWarnErrTipFromMB(426));
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
        }
        else if (rst.nRst1 == -98)
        {
			PopSiegeWarnWin.OpenWindow(U3dCmn.GetWarnErrTipFromMB(442));
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
        }
        else if (rst.nRst1 == -100 ||
                    rst.nRst1 == -101)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(459));
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
        }
        else if (rst.nRst1 == -200) {
            // Here the deploy window stays open. A confirm popup is shown whose callback
            // AddEnergyWin opens the item window on energy data, and only the overlay is hidden.
            PopConfirmWin.instance.ShowPopWin(U3dCmn.GetWarnErrTipFromMB(473), AddEnergyWin);
            LoadingManager.instance.HideLoading();
        }
        else {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            TiledStorgeCacheData.instance.GPSRefreshAllUnit();
        }
        // Cleared on every path so a later reply cannot subtract the same army again.
        now_march_soldier = null;
    }
    public void PvpMarchResult (byte [] buff) {
        GAMECMD.STC_GAMECMD_COMBAT_RESULT_PVP_T combat_result = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_COMBAT_RESULT_PVP_T>(buff);
        // Splits on the player's role in the combat: attacker, defender that is not the object, or
        // object. Each role shows its own prompt or refreshes its own lists, and then all roles
        // share the cleanup at the end.
        if (combat_result.nAttackerID4 == CommonData.player_online_info.AccountID) {
            if (combat_result.nCombatResult2 == (uint)CMNCMD.COMBAT_RESULT.COMBAT_WIN)
            {
                // A win of combat type 6, 7 or 8 re-requests the self-occupy list before prompting
                // with message 441; other wins prompt with 440.
                if (combat_result.nCombatType7 == 6 || combat_result.nCombatType7 == 7 || combat_result.nCombatType7 == 8) {
                    GetSiegeSituation();
                    U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(441)));
                }
                else {
                    U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(440)));
                }
            }
            else if (combat_result.nCombatResult2 == (uint)CMNCMD.COMBAT_RESULT.COMBAT_DRAW)
            {
                U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(393)));
            }
            else {
                U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(247)));
            }
        }
        else if (combat_result.nDefenderID5 == CommonData.player_online_info.AccountID &&
            combat_result.nObjID6 != CommonData.player_online_info.AccountID) {
            // 被駐防
            if (combat_result.nCombatType7 == 4 || combat_result.nCombatType7 == 7 || combat_result.nCombatType7 == 11) {
                if (combat_result.nCombatResult2 == (uint)CMNCMD.COMBAT_RESULT.COMBAT_WIN)
                {
                    GetSentAssistSituation();
                }
            }
            //  被派遣
            else if (combat_result.nCombatType7 == 8 || combat_result.nCombatType7 == 5) {
                if (combat_result.nCombatResult2 == (uint)CMNCMD.COMBAT_RESULT.COMBAT_WIN)
                {
                    GetSiegeSituation();
                }
            }
        } 
        else if (combat_result.nObjID6 == CommonData.player_online_info.AccountID) {
            // 收到駐防
            if (combat_result.nCombatType7 == 4 || combat_result.nCombatType7 == 7 || combat_result.nCombatType7 == 11) {
                if (combat_result.nCombatResult2 == (uint)CMNCMD.COMBAT_RESULT.COMBAT_WIN)
                {
                    show_siege_ainim = true;
                    GetReceiveAssistSituation();
                }
            }
            // 收到圍攻
            else if (combat_result.nCombatType7 == 6) {
                if (combat_result.nCombatResult2 == (uint)CMNCMD.COMBAT_RESULT.COMBAT_WIN)
                {
                    show_siege_ainim = true;
                    GetBesiegedSitutation();
                    // The own city tile is marked at once instead of waiting for the besieged
                    // reply, which marks it again.
                    TiledStorgeCacheData.instance.RefreshSiegeCity((int)CommonData.player_online_info.PosX, (int)CommonData.player_online_info.PosY, 1);
                }
            }
            //  收到占領
            else if (combat_result.nCombatType7 == 8 || combat_result.nCombatType7 == 5) {
                if (combat_result.nCombatResult2 == (uint)CMNCMD.COMBAT_RESULT.COMBAT_WIN) {
                    if (combat_result.nCombatType7 == 8)
                    {
                        show_siege_ainim = true;
                    }
                    GetBesiegedSitutation();
                }
            }
            // Only the object branch reloads the defense data.
            DefenseManager.Instance.GetDefenseData(false);
        }

        // Whatever the role, the event leaves MarchMap and both march lists are re-requested.
        // Hashtable.Remove does nothing for an absent key, so results about other players' marches
        // pass through harmlessly.
        MarchMap.Remove(combat_result.nEventID1);
        RefreshMarchWarn();
        GetAtkWarSituation();
        GetDefWarSituation();

        // Each combat-end handler calls UploadArmyShadow after the lists are re-requested.
        SoldierManager.instance.UploadArmyShadow();
    }
    public void BesiegeMarchResult(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_COMBAT_RESULT_COUNTER_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_COMBAT_RESULT_COUNTER_T>(buff);
        // Only the defend list and army shadow are refreshed; the parsed reply is not read
        // further.
        GetDefWarSituation();

        SoldierManager.instance.UploadArmyShadow();
    }
    public void PvpMarchReturnCity (byte[] buff) {
        GAMECMD.STC_GAMECMD_MARCH_BACK_PVP_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_MARCH_BACK_PVP_T>(buff);
        // The returned march is removed at once instead of waiting for a list refresh. The return
        // prompt shows only when this player was the attacker.
        MarchMap.Remove(rst.nEventID1);
        RefreshMarchWarn();
        U3dCmn.SendMessage("March/SoldierDeployWin", "InitialData");
        U3dCmn.SendMessage("March/ArmyInfoWin", "InitialData");
        if (rst.nAttackerID2 == CommonData.player_online_info.AccountID) {
            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(245)));
        }       
    }

    public void StartResMarch(uint PosX, uint PosY, GAMECMD.ArmyDeploy[] army_array)
    {
        // Same pattern as StartPvpMarch without a mode. The army is held for the reply, and the
        // target tile is kept for the prompt.
        now_march_soldier = army_array;
        GAMECMD.CTS_GAMECMD_START_COMBAT_WORLDRES_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_START_COMBAT_WORLDRES;
        packet.nPosX3 = PosX;
        packet.nPosY4 = PosY;
        byte[] army_buff = DataConvert.StructArrayToByte<GAMECMD.ArmyDeploy>(army_array);
        packet.nSize5 = army_buff.Length;
        packet.ArmyData6 = army_buff;
        TcpMsger.SendLogicData(packet);
        LoadingManager.instance.ShowLoading();
        now_posx = PosX;
        now_posy = PosY;
    }
    public void StartResMarchRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_START_COMBAT_WORLDRES_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_START_COMBAT_WORLDRES_T>(buff);
        // Success follows the same path as the PVP reply. -98 shows message 483 here, and any
        // unlisted code closes the deploy window without reloading map units.
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            GetAtkWarSituation();
            refresh_march_ui = true;
            if (now_march_soldier != null)
            {
                SoldierManager.instance.SubSoldier(now_march_soldier);
            }
            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(243), now_posx, now_posy));
        }
        else if (rst.nRst1 == -4)
        {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            U3dCmn.ShowLackVipWin(U3dCmn.GetWarnErrTipFromMB(99));
        }
        else if (rst.nRst1 == -99)
        {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            PopSiegeWarnWin.OpenWindow(U3dCmn.GetWarnErrTipFromMB(426));
        }
        else if (rst.nRst1 == -200)
        {
            PopConfirmWin.instance.ShowPopWin(U3dCmn.GetWarnErrTipFromMB(473), AddEnergyWin);
            LoadingManager.instance.HideLoading();
        }
		else if (rst.nRst1 == -98)
		{
			U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
			LoadingManager.instance.HideLoading();
			PopSiegeWarnWin.OpenWindow(U3dCmn.GetWarnErrTipFromMB(483));
		}
        else
        {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
        }
        now_march_soldier = null;
    }

    public void ResMarchResult(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_COMBAT_RESULT_WORLDRES_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_COMBAT_RESULT_WORLDRES_T>(buff);
        // On a win the march is removed locally and the collect list is re-requested, because the
        // winning army turns into a collecting one.
        if (rst.nCombatResult2 == (uint)CMNCMD.COMBAT_RESULT.COMBAT_WIN)
        {
            MarchMap.Remove(rst.nEventID1);
            RefreshMarchWarn();
            GetCollectSituation();
            if (rst.nAttackerID4 == CommonData.player_online_info.AccountID)
            {
                U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(246)));
            }
            else {
                // When another player won the tile, its world-resource marking is cleared with
                // state 0.
                TiledStorgeCacheData.instance.RefreshWorldRes((int)rst.nPosX5, (int)rst.nPosY6, 0);
            }
        }
        else if (rst.nCombatResult2 == (uint)CMNCMD.COMBAT_RESULT.COMBAT_DRAW)
        {
            if (rst.nAttackerID4 == CommonData.player_online_info.AccountID)
            {
                U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(393)));
            }
            // On a draw or loss the march entry is left in place and the re-requested attack list
            // replaces it.
            GetAtkWarSituation();
        }
        else
        {
            if (rst.nAttackerID4 == CommonData.player_online_info.AccountID)
            {
                U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(247)));
            }
            GetAtkWarSituation();
        }
        // The defend list and army shadow are refreshed whatever the outcome.
        GetDefWarSituation();
        SoldierManager.instance.UploadArmyShadow();
    }
    public void ResMarchReturnCity(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_MARCH_BACK_WORLDRES_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_MARCH_BACK_WORLDRES_T>(buff);
        // Unlike PvpMarchReturnCity, the return prompt shows with no attacker check.
        MarchMap.Remove(rst.nEventID1);
        RefreshMarchWarn();
        U3dCmn.SendMessage("March/SoldierDeployWin", "InitialData");
        U3dCmn.SendMessage("March/ArmyInfoWin", "InitialData");
        U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(245)));
    }

    //  盟城踏青
    public void StartHolyCityMarch(uint PosX, uint PosY, GAMECMD.ArmyDeploy[] army_array)
    {
        // Cup-war march with the same army, loading and target handling as the other Start...March
        // methods; the army field name in this packet is nArmyData6.
        now_march_soldier = army_array;
        GAMECMD.CTS_GAMECMD_START_COMBAT_CUP_WAR_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_START_COMBAT_CUP_WAR;
        packet.nPosX3 = PosX;
        packet.nPosY4 = PosY;
        byte[] army_buff = DataConvert.StructArrayToByte<GAMECMD.ArmyDeploy>(army_array);
        packet.nSize5 = army_buff.Length;
        packet.nArmyData6 = army_buff;
        TcpMsger.SendLogicData(packet);
        LoadingManager.instance.ShowLoading();
        now_posx = PosX;
        now_posy = PosY;
    }
    public void StartHolyCityMarchRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_START_COMBAT_CUP_WAR_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_START_COMBAT_CUP_WAR_T>(buff);
        // Success re-requests marches with the deploy window kept until the list arrives; -4, -99
        // and -200 behave as in the other start replies.
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            GetAtkWarSituation();
            refresh_march_ui = true;
            if (now_march_soldier != null)
            {
                SoldierManager.instance.SubSoldier(now_march_soldier);
            }
            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(243), now_posx, now_posy));
        }
        else if (rst.nRst1 == -4)
        {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            U3dCmn.ShowLackVipWin(U3dCmn.GetWarnErrTipFromMB(99));
        }
        else if (rst.nRst1 == -99)
        {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            PopSiegeWarnWin.OpenWindow(U3dCmn.GetWarnErrTipFromMB(426));
        }
        else if (rst.nRst1 == -200)
        {
            PopConfirmWin.instance.ShowPopWin(U3dCmn.GetWarnErrTipFromMB(473), AddEnergyWin);
            LoadingManager.instance.HideLoading();
        }
        else
        {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            TiledStorgeCacheData.instance.GPSRefreshAllUnit();
        }
        now_march_soldier = null;
    }

    public void HolyCityMarchResult(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_COMBAT_RESULT_CUP_WAR_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_COMBAT_RESULT_CUP_WAR_T>(buff);
        // Only a win removes the march locally and reloads all map units; every outcome then
        // re-requests the attack list and uploads the army shadow.
        if (rst.nCombatResult2 == (uint)CMNCMD.COMBAT_RESULT.COMBAT_WIN)
        {
            MarchMap.Remove(rst.nEventID1);
            RefreshMarchWarn();

            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(440)));
            TiledStorgeCacheData.instance.GPSRefreshAllUnit();
        }
        else if (rst.nCombatResult2 == (uint)CMNCMD.COMBAT_RESULT.COMBAT_DRAW)
        {
            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(393)));
        }
        else
        {
            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(247)));
        }
        GetAtkWarSituation();
        SoldierManager.instance.UploadArmyShadow();
    }
    public void HolyCityMarchReturnCity(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_MARCH_BACK_CUP_WAR_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_MARCH_BACK_CUP_WAR_T>(buff);
        // The returned march leaves MarchMap right away, and the icon and both windows redraw from
        // it.
        MarchMap.Remove(rst.nEventID1);
        RefreshMarchWarn();
        U3dCmn.SendMessage("March/SoldierDeployWin", "InitialData");
        U3dCmn.SendMessage("March/ArmyInfoWin", "InitialData");
        U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(245)));
    }

    //  鑽石礦
    public void StartCrystalMineMarch(uint PosX, uint PosY, GAMECMD.ArmyDeploy[] army_array)
    {
        // Diamond-ore march, built and tracked like the world-resource march.
        now_march_soldier = army_array;
        GAMECMD.CTS_GAMECMD_START_COMBAT_DIAMOND_ORE_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_START_COMBAT_DIAMOND_ORE;
        packet.nPosX3 = PosX;
        packet.nPosY4 = PosY;
        byte[] army_buff = DataConvert.StructArrayToByte<GAMECMD.ArmyDeploy>(army_array);
        packet.nSize5 = army_buff.Length;
        packet.nArmyData6 = army_buff;
        TcpMsger.SendLogicData(packet);
        LoadingManager.instance.ShowLoading();
        now_posx = PosX;
        now_posy = PosY;
    }
    public void StartCrystalMineMarchRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_START_COMBAT_DIAMOND_ORE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_START_COMBAT_DIAMOND_ORE_T>(buff);
        // Same branch set as StartResMarchRst, except that unlisted codes also reload all map
        // units.
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            GetAtkWarSituation();
            refresh_march_ui = true;
            if (now_march_soldier != null)
            {
                SoldierManager.instance.SubSoldier(now_march_soldier);
            }
            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(243), now_posx, now_posy));
        }
        else if (rst.nRst1 == -4)
        {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            U3dCmn.ShowLackVipWin(U3dCmn.GetWarnErrTipFromMB(99));
        }
        else if (rst.nRst1 == -99)
        {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            PopSiegeWarnWin.OpenWindow(U3dCmn.GetWarnErrTipFromMB(426));
        }
        else if (rst.nRst1 == -200)
        {
            PopConfirmWin.instance.ShowPopWin(U3dCmn.GetWarnErrTipFromMB(473), AddEnergyWin);
            LoadingManager.instance.HideLoading();
        }
		else if (rst.nRst1 == -98)
		{
			U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
			LoadingManager.instance.HideLoading();
			PopSiegeWarnWin.OpenWindow(U3dCmn.GetWarnErrTipFromMB(483));
		}
        else
        {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            TiledStorgeCacheData.instance.GPSRefreshAllUnit();
        }
        now_march_soldier = null;
    }

    public void CrystalMineMarchResult(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_COMBAT_RESULT_DIAMOND_ORE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_COMBAT_RESULT_DIAMOND_ORE_T>(buff);
        // Same shape as ResMarchResult, but when another player won, the other-occupy tile marking
        // is cleared instead of the world-resource one.
        if (rst.nCombatResult2 == (uint)CMNCMD.COMBAT_RESULT.COMBAT_WIN)
        {
            MarchMap.Remove(rst.nEventID1);
            RefreshMarchWarn();
            GetCollectSituation();

            if (rst.nAttackerID4 == CommonData.player_online_info.AccountID)
            {
                U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(368)));
            }
            else {
                TiledStorgeCacheData.instance.RefreshOtherTileOccupy((int)rst.nPosX5, (int)rst.nPosY6, 0);
            }
        }
        else if (rst.nCombatResult2 == (uint)CMNCMD.COMBAT_RESULT.COMBAT_DRAW)
        {
            if (rst.nAttackerID4 == CommonData.player_online_info.AccountID)
            {
                U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(393)));
            }           
            GetAtkWarSituation();
        }
        else
        {
            if (rst.nAttackerID4 == CommonData.player_online_info.AccountID)
            {
                U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(247)));
            }
            GetAtkWarSituation();
        }
        GetDefWarSituation();
        SoldierManager.instance.UploadArmyShadow();
    }
    public void CrystalMineMarchReturnCity(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_MARCH_BACK_DIAMOND_ORE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_MARCH_BACK_DIAMOND_ORE_T>(buff);
        // The returned diamond-ore march is removed, and the return prompt shows unconditionally.
        MarchMap.Remove(rst.nEventID1);
        RefreshMarchWarn();
        U3dCmn.SendMessage("March/SoldierDeployWin", "InitialData");
        U3dCmn.SendMessage("March/ArmyInfoWin", "InitialData");
        U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(245)));
    }

    public void CrystalFinishCollectReturn(byte[] buff)
    {
        // The finished collection is dropped from CollectMap by event id, the map units reload,
        // and both march lists are re-requested so the returning army appears.
        GAMECMD.STC_GAMECMD_COMBAT_NOTIFY_DIAMOND_ORE_AUTO_RECALL_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_COMBAT_NOTIFY_DIAMOND_ORE_AUTO_RECALL_T>(buff);
        CollectMap.Remove(rst.nEventID1);
        TiledStorgeCacheData.instance.GPSRefreshAllUnit();
        GetAtkWarSituation();
        GetDefWarSituation();
    }

    public void StartAssistMarch(uint PosX, uint PosY, ulong account_id, GAMECMD.ArmyDeploy[] army_array)
    {
        // Only the target account id goes into the packet. PosX and PosY are kept just for the
        // success prompt.
        now_march_soldier = army_array;
        GAMECMD.CTS_GAMECMD_START_COMBAT_ASSIST_DEFENDER_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_START_COMBAT_ASSIST_DEFENDER;
        packet.nObjID3 = account_id;
        byte[] army_buff = DataConvert.StructArrayToByte<GAMECMD.ArmyDeploy>(army_array);
        packet.nSize4 = army_buff.Length;
        packet.nArmyData5 = army_buff;
        TcpMsger.SendLogicData(packet);
        LoadingManager.instance.ShowLoading();
        now_posx = PosX;
        now_posy = PosY;
    }
    public void StartAssistMarchRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_START_COMBAT_ASSIST_DEFENDER_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_START_COMBAT_ASSIST_DEFENDER_T>(buff);
        // Adds codes -20 and -21 with their own messages; otherwise the branches match the other
        // start replies.
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            GetAtkWarSituation();
            refresh_march_ui = true;
            if (now_march_soldier != null)
            {
                SoldierManager.instance.SubSoldier(now_march_soldier);
            }
            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(243), now_posx, now_posy));
        }
        else if (rst.nRst1 == -4)
        {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            U3dCmn.ShowLackVipWin(U3dCmn.GetWarnErrTipFromMB(99));
        }
        else if (rst.nRst1 == -20)
        {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(382));
        }
        else if (rst.nRst1 == -21)
        {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(383));
        }
        else if (rst.nRst1 == -99)
        {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            PopSiegeWarnWin.OpenWindow(U3dCmn.GetWarnErrTipFromMB(426));
        }
        else if (rst.nRst1 == -200)
        {
            PopConfirmWin.instance.ShowPopWin(U3dCmn.GetWarnErrTipFromMB(473), AddEnergyWin);
            LoadingManager.instance.HideLoading();
        }
        else
        {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            TiledStorgeCacheData.instance.GPSRefreshAllUnit();
        }
        now_march_soldier = null;
    }
    public void AssistMarchResult(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_COMBAT_RESULT_ASSIST_DEFENDER_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_COMBAT_RESULT_ASSIST_DEFENDER_T>(buff);
        // With bBack2 equal to 1 only the attack list is re-requested. Otherwise the sent-assist
        // and defend lists are also reloaded, since the army has settled at its target.
        if (rst.bBack2 == 1)
        {
            MarchMap.Remove(rst.nEventID1);
            GetAtkWarSituation();
        }
        else {
            MarchMap.Remove(rst.nEventID1);
            GetSentAssistSituation();
            GetDefWarSituation();
        }

        RefreshMarchWarn();
    }
    public void AssistMarchBack(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_MARCH_BACK_ASSIST_DEFENDER_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_MARCH_BACK_ASSIST_DEFENDER_T>(buff);
        // The assist march that came back is removed locally, and the march windows redraw.
        MarchMap.Remove(rst.nEventID1);
        RefreshMarchWarn();
        U3dCmn.SendMessage("March/SoldierDeployWin", "InitialData");
        U3dCmn.SendMessage("March/ArmyInfoWin", "InitialData");
        U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(245)));
    }

    public void SetAssistTroops(uint ID, byte is_defender)
    {
        GAMECMD.CTS_GAMECMD_ASSIST_DEFENDER_SET_STATUS_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_ASSIST_DEFENDER_SET_STATUS; // 13106
        packet.nID3 = ID;
        packet.nStatus4 = is_defender;
        TcpMsger.SendLogicData(packet);
        // The loading state is tied to the command id through AddLoadingCmd, rather than the
        // ShowLoading and HideLoading pair used by the start-march calls.
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_ASSIST_DEFENDER_SET_STATUS);
    }
    public void SetAssistTroopsRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_ASSIST_DEFENDER_SET_STATUS_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_ASSIST_DEFENDER_SET_STATUS_T>(buff);
        // On success the status is applied locally with ModifyAssistStatus, not by re-requesting
        // the received list; both outcomes close the detail window and redraw the assist window.
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            ModifyAssistStatus(rst.nID2, rst.nStatus3);
            U3dCmn.SendMessage("March/AssistTroopDetailWin", "DismissPanel");
            U3dCmn.SendMessage("March/AssistWarnWin", "InitialData");
        }
        else if (rst.nRst1 == -2)
        {
            PopSiegeWarnWin.OpenWindow(U3dCmn.GetWarnErrTipFromMB(427));
            U3dCmn.SendMessage("March/AssistTroopDetailWin", "DismissPanel");
            U3dCmn.SendMessage("March/AssistWarnWin", "InitialData");
        }
    }

    public void ModifyAssistStatus(uint ID, byte status)
    {
        // Gives the entry whose nID2 matches the new status and sets nStatus10 to 0 on every other
        // entry. After the call, only entries with that id can hold a non-zero status. Each
        // changed item is stored back into the list at index i.
        for (int i = 0, max = ReceivedAssistList.Count; i < max; i++) {
            GAMECMD.ReceivedAssistDefender assist_item = ReceivedAssistList[i];
            if (assist_item.nID2 == ID)
            {
                assist_item.nStatus10 = status;
                ReceivedAssistList[i] = assist_item;
            }
            else {
                assist_item.nStatus10 = 0;
                ReceivedAssistList[i] = assist_item;
            }
        }
    }

    public void ReturnAssistTroops(ulong account_id, uint ID)
    {
        // Sends back one assist group stationed with this player, identified by the sending
        // account and group id.
        GAMECMD.CTS_GAMECMD_RETURN_ARMY_ASSIST_DEFENDER_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_RETURN_ARMY_ASSIST_DEFENDER;
        packet.nDefenderID3 = account_id;
        packet.nID4 = ID;
        TcpMsger.SendLogicData(packet);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_RETURN_ARMY_ASSIST_DEFENDER);
    }
    public void ReturnAssistTroopsRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_RETURN_ARMY_ASSIST_DEFENDER_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_RETURN_ARMY_ASSIST_DEFENDER_T>(buff);
        // On success the group is removed locally, the warning icons are recomputed, and the
        // detail window closes while the assist windows redraw.
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            DeleteAssistTroops(rst.nDefenderID2, rst.nID3);
            RefreshAssistWarn();
            //  取消集結
            U3dCmn.SendMessage("March/AssistTroopDetailWin", "DismissPanel");
            U3dCmn.SendMessage("March/AssistWarnWin", "InitialData");
            U3dCmn.SendMessage("March/AssistCounterSiegeWin", "InitialData");
        }
    }

    public void DeleteAssistTroops(ulong account_id, uint ID)
    {
        // Removes only the first entry that matches both the account and the id, then returns. If
        // nothing matches, the list is left unchanged.
        for (int i = 0, max = ReceivedAssistList.Count; i < max; i++)
        {
            GAMECMD.ReceivedAssistDefender assist_item = ReceivedAssistList[i];
            if (assist_item.nAccountID1 == account_id && assist_item.nID2 == ID)
            {
                ReceivedAssistList.Remove(assist_item);
                return;
            }
        }
    }

    public void RecallCollectArmy (uint PosX, uint PosY) {
        // The recall names the collecting army by its tile position; the reply returns the event
        // id to drop.
        GAMECMD.CTS_GAMECMD_RECALL_ARMY_COLLECT_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_RECALL_ARMY_COLLECT;
        packet.nPosX3 = PosX;
        packet.nPosY4 = PosY;
        TcpMsger.SendLogicData(packet);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_RECALL_ARMY_COLLECT);
    }
    public void RecallCollectArmyRst(byte[] buff) {
        GAMECMD.STC_GAMECMD_RECALL_ARMY_COLLECT_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_RECALL_ARMY_COLLECT_T>(buff);
        // No result check: the entry is removed and the world-resource tile cleared on every reply
        // of this type.
        CollectMap.Remove(rst.nEventID4);
        // 移除世界資源
        TiledStorgeCacheData.instance.RefreshWorldRes((int)rst.PosX2, (int)rst.PosY3, 0);
        GetAtkWarSituation();
        GetDefWarSituation();
        U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(244)));
    }

    public void RecallCrystalCollectArmy(uint PosX, uint PosY)
    {
        GAMECMD.CTS_GAMECMD_RECALL_ARMY_COLLECT_DIAMOND_ORE_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_RECALL_ARMY_COLLECT_DIAMOND_ORE;
        packet.nPosX3 = PosX;
        packet.nPosY4 = PosY;
        TcpMsger.SendLogicData(packet);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_RECALL_ARMY_COLLECT_DIAMOND_ORE);
    }
    public void RecallCrystalCollectArmyRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_RECALL_ARMY_COLLECT_DIAMOND_ORE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_RECALL_ARMY_COLLECT_DIAMOND_ORE_T>(buff);
        // Diamond-ore recall reply; it reloads all map units rather than clearing one tile.
        CollectMap.Remove(rst.nEventID4);
        TiledStorgeCacheData.instance.GPSRefreshAllUnit();
        GetAtkWarSituation();
        GetDefWarSituation();
        U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(244)));
    }

    public void RecallAssistArmy(ulong account_id, uint id)
    {
        GAMECMD.CTS_GAMECMD_RECALL_ARMY_ASSIST_DEFENDER_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_RECALL_ARMY_ASSIST_DEFENDER;
        packet.nObjID3 = account_id;
        packet.nID4 = id;
        TcpMsger.SendLogicData(packet);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_RECALL_ARMY_ASSIST_DEFENDER);
    }
    public void RecallAssistArmyRst(byte[] buff)
    {
        // Recalls one sent assist group, identified by the target account and group id.
        GAMECMD.STC_GAMECMD_RECALL_ARMY_ASSIST_DEFENDER_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_RECALL_ARMY_ASSIST_DEFENDER_T>(buff);
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            // The key must match the "account-id" form built in GetSentAssistSituationRst, or
            // Remove finds nothing.
            SentAssistMap.Remove(rst.nObjID2 + "-" + rst.nID3);
            GetAtkWarSituation();
            GetDefWarSituation();
            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(244)));
        }
    }

    public void RecallSiegeArmy(ulong char_id)
    {
        // Recalls the army occupying the city of the given character id, the key used in SiegeMap.
        GAMECMD.CTS_GAMECMD_CITY_OCCUPY_RECALL_ARMY_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_CITY_OCCUPY_RECALL_ARMY;
        packet.nObjID3 = char_id;
        TcpMsger.SendLogicData(packet);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_CITY_OCCUPY_RECALL_ARMY);
    }
    public void RecallSiegeArmyRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CITY_OCCUPY_RECALL_ARMY_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CITY_OCCUPY_RECALL_ARMY_T>(buff);
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            // The occupied tile is reset to 0 before the entry leaves SiegeMap, because the
            // position is read from that entry.
            if (SiegeMap.Contains(rst.nObjID2))
            {
                GAMECMD.SelfOccupy self_occupy = (GAMECMD.SelfOccupy)SiegeMap[rst.nObjID2];
                // 中立點作戰畫面
                TiledStorgeCacheData.instance.RefreshSiegeCity((int)self_occupy.nPosX4, (int)self_occupy.nPosY5, 0);
                SiegeMap.Remove(rst.nObjID2);
            }
            GetAtkWarSituation();
            GetDefWarSituation();
            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(244)));
        }
    }
    public void SiegeArmyAutoBack(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CITY_OCCUPY_ARMY_AUTO_RECALL_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CITY_OCCUPY_ARMY_AUTO_RECALL_T>(buff);
        // Same cleanup as a manual recall, but for a server-initiated return, so there is no
        // result code to test.
        if (SiegeMap.Contains(rst.nObjID1))
        {
            GAMECMD.SelfOccupy self_occupy = (GAMECMD.SelfOccupy)SiegeMap[rst.nObjID1];
            // 中立點作戰畫面
            TiledStorgeCacheData.instance.RefreshSiegeCity((int)self_occupy.nPosX4, (int)self_occupy.nPosY5, 0);
            SiegeMap.Remove(rst.nObjID1);
        }
        GetAtkWarSituation();
        GetDefWarSituation();
        U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(244)));
    }

    public void RecallSiegeNotify(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CITY_OCCUPY_RECALL_ARMY_NOTIFY_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CITY_OCCUPY_RECALL_ARMY_NOTIFY_T>(buff);
        // Another player pulled their army out of this player's city, so the besieged status is
        // re-requested and the own city tile is unmarked at once.
        GetBesiegedSitutation();
        TiledStorgeCacheData.instance.RefreshSiegeCity((int)CommonData.player_online_info.PosX, (int)CommonData.player_online_info.PosY, 0);
    }

    public void CounterSiege(uint assist_id, ulong assist_char_id, GAMECMD.ArmyDeploy[] army_array)
    {
        now_march_soldier = army_array;
        GAMECMD.CTS_GAMECMD_START_COMBAT_COUNTER_T packet;
        // new gives every field a default value. This matters because the null-army branch never
        // assigns ArmyData6, and the packet is still sent.
        packet = new GAMECMD.CTS_GAMECMD_START_COMBAT_COUNTER_T();
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_START_COMBAT_COUNTER;
        packet.nID3 = assist_id;
        packet.nAssistID4 = assist_char_id;
        // A null army sends a zero-length army section.
        if (army_array == null)
        {
            packet.nSize5 = 0;
        }
        else {
            byte[] army_buff = DataConvert.StructArrayToByte<GAMECMD.ArmyDeploy>(army_array);
            packet.nSize5 = army_buff.Length;
            packet.ArmyData6 = army_buff;
        }
        TcpMsger.SendLogicData(packet);
        LoadingManager.instance.ShowLoading();
    }
    public void CounterSiegeRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_START_COMBAT_COUNTER_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_START_COMBAT_COUNTER_T>(buff);
        // Only failures hide the overlay here. On success it stays until CounterSiegeCombatLog
        // delivers the battle.
        if (rst.nRst1 != (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            LoadingManager.instance.HideLoading();
        }
    }
    public void CounterSiegeCombatLog(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_COMBAT_RESULT_COUNTER_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_COMBAT_RESULT_COUNTER_T>(buff);
        // A zero no-combat reason means a battle took place. Its bytes after the header are
        // converted into CombatData and shown in the counter-siege battle window.
        if (rst.nNoCombatReason1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            int header_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_COMBAT_RESULT_COUNTER_T>();
            int data_size = buff.Length - header_size;
            byte[] buff2 = new byte[data_size];
            System.Array.Copy(buff, header_size, buff2, 0, buff2.Length);
            CombatData combat = BattleManager.Instance.CombatDataConvert(buff2);
            BattleManager.Instance.LaunchCounterSiegeBattleWin(combat);

            LoadingManager.instance.HideLoading();
            // A non-zero assist id means an assist group took part, so the received-assist list is
            // reloaded.
            if (rst.nAssistID2 > 0)
            {
                GetReceiveAssistSituation();
            }
        }
        else
        {
            LoadingManager.instance.HideLoading();
        }
        // Runs after either branch.
        SoldierManager.instance.UploadArmyShadow();
    }

    //  協防反圍攻者回城
    public void AssistCounterSiegeBack(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_COMBAT_NOTIFY_COUNTER_ASSIST_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_COMBAT_NOTIFY_COUNTER_ASSIST_T>(buff);
        // An assist group that fought off an occupier returned, so the sent-assist list reloads.
        GetSentAssistSituation();
        SoldierManager.instance.UploadArmyShadow();
    }
    //  反圍攻成功
    public void CounterSiegeSuccessNotify(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_COMBAT_NOTIFY_COUNTER_OCCUPIER_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_COMBAT_NOTIFY_COUNTER_OCCUPIER_T>(buff);
        // Another player broke this player's occupation, so the entry and its tile marking are
        // removed the same way as a recall.
        if (SiegeMap.Contains(rst.nObjID1))
        {
            GAMECMD.SelfOccupy self_occupy = (GAMECMD.SelfOccupy)SiegeMap[rst.nObjID1];
            // 中立點作戰畫面
            TiledStorgeCacheData.instance.RefreshSiegeCity((int)self_occupy.nPosX4, (int)self_occupy.nPosY5, 0);
            SiegeMap.Remove(rst.nObjID1);
        }
        GetDefWarSituation();
        U3dCmn.SendMessage("March/SoldierDeployWin", "InitialData");
        U3dCmn.SendMessage("March/ArmyInfoWin", "InitialData");
        SoldierManager.instance.UploadArmyShadow();
    }

    public void RescueNotifyCity(byte[] buff)
    {
        // Both rescue notices ignore their payload; the city side reloads received assists and the
        // besieger side reloads the defend list.
        GetReceiveAssistSituation();
    }
    public void RescueNotifyBesieger(byte[] buff)
    {
        GetDefWarSituation();
    }

    //  解圍者戰鬥
    public void RescueBattleNotifyCity(byte[] buff)
    {
        // The own city tile is unmarked before the besieged and received-assist lists are
        // re-requested.
        TiledStorgeCacheData.instance.RefreshSiegeCity((int)CommonData.player_online_info.PosX, (int)CommonData.player_online_info.PosY, 0);
        GetBesiegedSitutation();
        GetReceiveAssistSituation();
    }
    //  解圍成功
    public void RescueSiegeSuccessNotify(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_MARCH_ADVANCE_NOTIFY_RESCUE_DEFEND_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_MARCH_ADVANCE_NOTIFY_RESCUE_DEFEND_T>(buff);
        // Re-requests the occupation and defend lists, shows message 247 and redraws the march
        // windows; the parsed struct is not read.
        GetSiegeSituation();
        GetDefWarSituation();
        U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(247)));
        U3dCmn.SendMessage("March/SoldierDeployWin", "InitialData");
        U3dCmn.SendMessage("March/ArmyInfoWin", "InitialData");
    }
    public void RecallArmyNotify(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_RECALL_ARMY_NOTIFY_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_RECALL_ARMY_NOTIFY_T>(buff);
        // Rescue-type recalls affect the assists stationed here; any other type affects incoming
        // marches.
        if (rst.nCombatType2 == (uint)CTOS_PVE_TYPE.COMBAT_RESCUE)
        {
            GetReceiveAssistSituation();
        }
        else {
            GetDefWarSituation();
        }
    }

    public void ReqMarchArmyInfo(ulong event_id)
    {
        // Requests the troop breakdown of one outgoing march; the reply opens MarchDetailWin.
        GAMECMD.CTS_GAMECMD_GET_ARMY_DEPLOY_IN_MARCH_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_GET_ARMY_DEPLOY_IN_MARCH;
        packet.nEventID3 = event_id;
        TcpMsger.SendLogicData(packet);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_GET_ARMY_DEPLOY_IN_MARCH);
    }
    public void ReqMarchArmyInfoRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_ARMY_DEPLOY_IN_MARCH_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_ARMY_DEPLOY_IN_MARCH_T>(buff);
        // The unit records follow the header, nNum3 of them. The detail window gets the event id
        // before InitialData, so it knows which march it shows.
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            int header_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_ARMY_DEPLOY_IN_MARCH_T>();
            int data_size = buff.Length - header_size;
            byte[] buff2 = new byte[data_size];
            System.Array.Copy(buff, header_size, buff2, 0, data_size);
            GAMECMD.ArmyDeploy[] array = DataConvert.ByteToStructArray<GAMECMD.ArmyDeploy>(buff2, (int)rst.nNum3);

            GameObject go = MarchDetailWin.OpenWindow();
            if (go != null)
            {
                MarchDetailWin win = go.GetComponent<MarchDetailWin>();
                win.now_event_id = rst.nEventID2;
                win.InitialData(array);
            }
        }
    }
    public void ReqCollectArmyInfo(uint posx, uint posy, uint combat_type)
    {
        // Requests the troops at a collect site, identified by its position and combat type.
        GAMECMD.CTS_GAMECMD_GET_ARMY_DEPLOY_IN_COLLECT_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_GET_ARMY_DEPLOY_IN_COLLECT;
        packet.nPosX3 = posx;
        packet.nPosY4 = posy;
        packet.nCombatType5 = combat_type;
        TcpMsger.SendLogicData(packet);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_GET_ARMY_DEPLOY_IN_COLLECT);
    }

    public void ReqCollectArmyInfoRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_ARMY_DEPLOY_IN_COLLECT_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_ARMY_DEPLOY_IN_COLLECT_T>(buff);
        // The unit count here is nNum4; no event id is passed to the window.
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            int header_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_ARMY_DEPLOY_IN_COLLECT_T>();
            int data_size = buff.Length - header_size;
            byte[] buff2 = new byte[data_size];
            System.Array.Copy(buff, header_size, buff2, 0, data_size);
            GAMECMD.ArmyDeploy[] array = DataConvert.ByteToStructArray<GAMECMD.ArmyDeploy>(buff2, (int)rst.nNum4);

            GameObject go = MarchDetailWin.OpenWindow();
            if (go != null)
            {
                go.GetComponent<MarchDetailWin>().InitialData(array);
            }
        }
    }

    // 派遣部隊詳細請求
    public void ReqAssistArmyInfo(ulong account_id, uint id)
    {
        // Requests the troop breakdown of one sent assist group; the reply opens MarchDetailWin.
        GAMECMD.CTS_GAMECMD_GET_SENT_ASSIST_DEFENDER_ARMY_DEPLOY_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_GET_SENT_ASSIST_DEFENDER_ARMY_DEPLOY;
        packet.nObjID3 = account_id;
        packet.nID4 = id;
        TcpMsger.SendLogicData(packet);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_GET_SENT_ASSIST_DEFENDER_ARMY_DEPLOY);
    }
    public void ReqAssistArmyInfoRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_SENT_ASSIST_DEFENDER_ARMY_DEPLOY_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_SENT_ASSIST_DEFENDER_ARMY_DEPLOY_T>(buff);
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            int header_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_SENT_ASSIST_DEFENDER_ARMY_DEPLOY_T>();
            int data_size = buff.Length - header_size;
            byte[] buff2 = new byte[data_size];
            System.Array.Copy(buff, header_size, buff2, 0, data_size);
            GAMECMD.ArmyDeploy[] array = DataConvert.ByteToStructArray<GAMECMD.ArmyDeploy>(buff2, (int)rst.nNum2);

            GameObject go = MarchDetailWin.OpenWindow();
            if (go != null)
            {
                go.GetComponent<MarchDetailWin>().InitialData(array);
            }
        }
    }

	// 派遣部隊詳細請求
	public void ReqReceiveAssistArmyInfo(ulong account_id, uint id)
	{
		// Requests the troop breakdown of one assist group stationed here; the reply opens
		// AssistTroopDetailWin instead of MarchDetailWin.
		GAMECMD.CTS_GAMECMD_GET_RECEIVED_ASSIST_DEFENDER_ARMY_DEPLOY_T packet;
		packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
		packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_GET_RECEIVED_ASSIST_DEFENDER_ARMY_DEPLOY;
		packet.nDefenderID3 = account_id;
		packet.nID4 = id;
		TcpMsger.SendLogicData(packet);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_GET_RECEIVED_ASSIST_DEFENDER_ARMY_DEPLOY);
    }
	public void ReqReceiveAssistArmyInfoRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_GET_RECEIVED_ASSIST_DEFENDER_ARMY_DEPLOY_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_RECEIVED_ASSIST_DEFENDER_ARMY_DEPLOY_T>(buff);
		if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
		{
			int header_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_RECEIVED_ASSIST_DEFENDER_ARMY_DEPLOY_T>();
			int data_size = buff.Length - header_size;
			byte[] buff2 = new byte[data_size];
			System.Array.Copy(buff, header_size, buff2, 0, data_size);
			GAMECMD.ArmyDeploy[] array = DataConvert.ByteToStructArray<GAMECMD.ArmyDeploy>(buff2, (int)rst.nNum2);

			GameObject go = AssistTroopDetailWin.OpenWindow();
			if (go != null)
			{
                go.GetComponent<AssistTroopDetailWin>().InitialData(array);
			}
		}
	}

    // 圍攻部隊詳細請求
    public void ReqSiegeArmyInfo(ulong char_id, bool self)
    {
        // Requests the troops in an occupied city. The self flag chooses the window that the reply
        // opens.
        GAMECMD.CTS_GAMECMD_CITY_OCCUPY_GET_ARMY_DEPLOY_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_CITY_OCCUPY_GET_ARMY_DEPLOY;
        packet.nObjID3 = char_id;
        TcpMsger.SendLogicData(packet);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_CITY_OCCUPY_GET_ARMY_DEPLOY);
        // Saved for ReqSiegeArmyInfoRst, so one pending request at a time decides the window; a
        // second call before the reply overwrites it.
        self_siege_deploy = self;
    }
    bool self_siege_deploy = false;
    /// <summary>
    /// A true flag opens SiegeDetailWin. Otherwise MarchDetailWin opens, with its static
    /// combat_type set to the occupy type before InitialData reads the data.
    /// </summary>
    public void ReqSiegeArmyInfoRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CITY_OCCUPY_GET_ARMY_DEPLOY_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CITY_OCCUPY_GET_ARMY_DEPLOY_T>(buff);
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            int header_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_CITY_OCCUPY_GET_ARMY_DEPLOY_T>();
            int data_size = buff.Length - header_size;
            byte[] buff2 = new byte[data_size];
            System.Array.Copy(buff, header_size, buff2, 0, data_size);
            GAMECMD.ArmyDeploy[] array = DataConvert.ByteToStructArray<GAMECMD.ArmyDeploy>(buff2, (int)rst.nNum3);
            
            if (self_siege_deploy)
            {
                GameObject go = SiegeDetailWin.OpenWindow();
                if (go != null)
                {
                    go.GetComponent<SiegeDetailWin>().InitialData(array);
                }
            }
            else {
                GameObject go = MarchDetailWin.OpenWindow();
                if (go != null)
                {
                    MarchDetailWin.combat_type = (uint)CTOS_PVE_TYPE.COMBAT_OCCUPY_CITY;
                    go.GetComponent<MarchDetailWin>().InitialData(array);
                }
            }      
        }
    }

    // 偵查
    public void DetectPlayer(uint posx, uint posy)
    {
        // Scouts a player's tile; the reply costs lumber and opens the scouting result window.
        GAMECMD.CTS_GAMECMD_SCOUT_PLAYER_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_SCOUT_PLAYER;
        packet.nPosX3 = posx;
        packet.nPosY4 = posy;
        TcpMsger.SendLogicData(packet);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_SCOUT_PLAYER);
    }

    public void DetectPlayerRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_SCOUT_PLAYER_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_SCOUT_PLAYER_T>(buff);
        // On success nGoldCost2 is deducted as lumber before the window opens; -2 and -3 show
        // their own warnings, and other codes show nothing.
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            // 扣除資源
            PlayerInfoManager.instance.SubRes((uint)GOLD_TYPE.GOLD_TYPE_LUMBER, (uint)rst.nGoldCost2);

            int header_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_SCOUT_PLAYER_T>();
            int data_size = buff.Length - header_size;
            byte[] buff2 = new byte[data_size];
            System.Array.Copy(buff, header_size, buff2, 0, data_size);
            // nNum20 is passed to the parser without a cast, unlike the other counts.
            GAMECMD.ArmyDeploy[] array = DataConvert.ByteToStructArray<GAMECMD.ArmyDeploy>(buff2, rst.nNum20);

            GameObject go = DetectResultWin.OpenWindow();
            if (go != null)
            {
                go.GetComponent<DetectResultWin>().InitialPlayerData(rst, array);
            }
        }
        else if (rst.nRst1 == -2)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(33));
        }
        else if (rst.nRst1 == -3)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(231));
        }
    }

    public void DetectWorldRes(uint posx, uint posy)
    {
        // Scouts a world-resource tile; the reply handling matches DetectPlayerRst but has no
        // failure messages.
        GAMECMD.CTS_GAMECMD_SCOUT_WORLDRES_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_SCOUT_WORLDRES;
        packet.nPosX3 = posx;
        packet.nPosY4 = posy;
        TcpMsger.SendLogicData(packet);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_SCOUT_WORLDRES);
    }

    public void DetectWorldResRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_SCOUT_WORLDRES_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_SCOUT_WORLDRES_T>(buff);
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            // 扣除資源
            PlayerInfoManager.instance.SubRes((uint)GOLD_TYPE.GOLD_TYPE_LUMBER, (uint)rst.nGoldCost2);

            int header_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_SCOUT_WORLDRES_T>();
            int data_size = buff.Length - header_size;
            byte[] buff2 = new byte[data_size];
            System.Array.Copy(buff, header_size, buff2, 0, data_size);
            GAMECMD.ArmyDeploy[] array = DataConvert.ByteToStructArray<GAMECMD.ArmyDeploy>(buff2, rst.nNum14);

            GameObject go = DetectResultWin.OpenWindow();
            if (go != null)
            {
                go.GetComponent<DetectResultWin>().InitialResData(rst, array);
            }
        }
    }

    // 偵查鑽石礦
    public void DetectCrystalMine(uint posx, uint posy)
    {
        // Scouts a diamond-ore tile; its reply fills the result window through InitialCrystalData.
        GAMECMD.CTS_GAMECMD_SCOUT_DIAMOND_ORE_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_SCOUT_DIAMOND_ORE;
        packet.nPosX3 = posx;
        packet.nPosY4 = posy;
        TcpMsger.SendLogicData(packet);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_SCOUT_DIAMOND_ORE);
    }

    public void DetectCrystalMineRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_SCOUT_DIAMOND_ORE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_SCOUT_DIAMOND_ORE_T>(buff);
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            // 扣除資源
            PlayerInfoManager.instance.SubRes((uint)GOLD_TYPE.GOLD_TYPE_LUMBER, (uint)rst.nGoldCost2);

            int header_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_SCOUT_DIAMOND_ORE_T>();
            int data_size = buff.Length - header_size;
            byte[] buff2 = new byte[data_size];
            System.Array.Copy(buff, header_size, buff2, 0, data_size);
            GAMECMD.ArmyDeploy[] array = DataConvert.ByteToStructArray<GAMECMD.ArmyDeploy>(buff2, rst.nNum14);

            GameObject go = DetectResultWin.OpenWindow();
            if (go != null)
            {
                go.GetComponent<DetectResultWin>().InitialCrystalData(rst, array);
            }
        }
    }

    /// <summary>
    /// Because MarchMap holds end stamps, subtracting the sped-up time brings the arrival forward:
    /// an end of 5120 sped up by 30 becomes 5090. An unknown event id changes nothing, but the
    /// windows still redraw.
    /// </summary>
    public void MarchAccRst(ulong event_id, uint time)
    {
        if (MarchMap.Contains(event_id)) {
            GAMECMD.AttackMarchStatus data = (GAMECMD.AttackMarchStatus)MarchMap[event_id];
            data.nMarchTime4 -= time;
            MarchMap[event_id] = data;
        }
        U3dCmn.SendMessage("March/SoldierDeployWin", "InitialData");
        U3dCmn.SendMessage("March/ArmyInfoWin", "InitialData");
    }

    public void RecallMarchTroops(ulong event_id)
    {
        // Asks to call back an outgoing march by event id.
        GAMECMD.CTS_GAMECMD_RECALL_ARMY_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_RECALL_ARMY;
        packet.nEventID3 = event_id;
        TcpMsger.SendLogicData(packet);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_RECALL_ARMY);
    }
    public void RecallMarchTroopsRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_RECALL_ARMY_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_RECALL_ARMY_T>(buff);
        // On success nDiamond4 diamonds are deducted, the windows redraw and the detail window
        // closes, and then the attack list is re-requested. -11 shows message 34.
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            // 扣除鑽石
            PlayerInfoManager.instance.SubDiamonds(rst.nDiamond4);

            U3dCmn.SendMessage("March/ArmyInfoWin", "InitialData");
            U3dCmn.SendMessage("March/SoldierDeployWin", "InitialData");
            U3dCmn.SendMessage("March/MarchDetailWin", "DismissPanel");
            GetAtkWarSituation();
        }
        else if (rst.nRst1 == -11) {
            //  不可召回時間
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(34));
        }
    }

    //  解圍出兵
    public void StartRescueMarch(uint PosX, uint PosY, ulong account_id, GAMECMD.ArmyDeploy[] army_array)
    {
        // Rescue march toward the besieged player given by account_id; the army and target are
        // held as in the other starts.
        now_march_soldier = army_array;
        GAMECMD.CTS_GAMECMD_START_COMBAT_RESCUE_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_START_COMBAT_RESCUE;
        packet.nPosX3 = PosX;
        packet.nPosY4 = PosY;
        packet.nObjID5 = account_id;
        byte[] army_buff = DataConvert.StructArrayToByte<GAMECMD.ArmyDeploy>(army_array);
        packet.nSize6 = army_buff.Length;
        packet.nArmyData7 = army_buff;
        TcpMsger.SendLogicData(packet);
        LoadingManager.instance.ShowLoading();
        now_posx = PosX;
        now_posy = PosY;
    }
    public void StartRescueMarchRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_START_COMBAT_RESCUE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_START_COMBAT_RESCUE_T>(buff);
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            GetAtkWarSituation();
            refresh_march_ui = true;
            if (now_march_soldier != null)
            {
                SoldierManager.instance.SubSoldier(now_march_soldier);
            }
            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(243), now_posx, now_posy));
        }
        else if (rst.nRst1 == -5)
        {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            U3dCmn.ShowLackVipWin(U3dCmn.GetWarnErrTipFromMB(99));
        }
        else if (rst.nRst1 == -200)
        {
            PopConfirmWin.instance.ShowPopWin(U3dCmn.GetWarnErrTipFromMB(473), AddEnergyWin);
            LoadingManager.instance.HideLoading();
        }
        else if (rst.nRst1 == -98)
        {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            PopSiegeWarnWin.OpenWindow(U3dCmn.GetWarnErrTipFromMB(482));
            LoadingManager.instance.HideLoading();
        }
        else
        {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            TiledStorgeCacheData.instance.GPSRefreshAllUnit();
        }
        now_march_soldier = null;
    }
    public void RescueMarchResult(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_COMBAT_RESULT_RESCUE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_COMBAT_RESULT_RESCUE_T>(buff);

        // Only a win prompts; every outcome re-requests the attack list and uploads the army
        // shadow.
        if (rst.nCombatResult2 == (uint)CMNCMD.COMBAT_RESULT.COMBAT_WIN)
        {
            U3dCmn.ShowPromptWindow(true, U3dCmn.GetWarnErrTipFromMB(440));
        }
        GetAtkWarSituation();

        SoldierManager.instance.UploadArmyShadow();
    }
    public void RescueMarchBack(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_MARCH_BACK_RESCUE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_MARCH_BACK_RESCUE_T>(buff);
        // The rescue march that came back is removed locally before the windows redraw.
        MarchMap.Remove(rst.nEventID1);
        RefreshMarchWarn();
        U3dCmn.SendMessage("March/SoldierDeployWin", "InitialData");
        U3dCmn.SendMessage("March/ArmyInfoWin", "InitialData");
        U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(245)));
    }

    //  打龍
    public void StartDragonMarch(uint PosX, uint PosY, GAMECMD.ArmyDeploy[] army_array)
    {
        // World-boss march, built and held like the other Start...March calls.
        now_march_soldier = army_array;
        GAMECMD.CTS_GAMECMD_START_COMBAT_WORLD_BOSS_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_START_COMBAT_WORLD_BOSS;
        packet.nPosX3 = PosX;
        packet.nPosY4 = PosY;
        byte[] army_buff = DataConvert.StructArrayToByte<GAMECMD.ArmyDeploy>(army_array);
        packet.nSize5 = army_buff.Length;
        packet.nArmyData6 = army_buff;
        TcpMsger.SendLogicData(packet);
        LoadingManager.instance.ShowLoading();
        now_posx = PosX;
        now_posy = PosY;
    }
    public void StartDragonMarchRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_START_COMBAT_WORLD_BOSS_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_START_COMBAT_WORLD_BOSS_T>(buff);
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            GetAtkWarSituation();
            refresh_march_ui = true;
            if (now_march_soldier != null)
            {
                SoldierManager.instance.SubSoldier(now_march_soldier);
            }
            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(243), now_posx, now_posy));
        }
        else if (rst.nRst1 == -4)
        {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            U3dCmn.ShowLackVipWin(U3dCmn.GetWarnErrTipFromMB(99));
        }
        else if (rst.nRst1 == -200)
        {
            PopConfirmWin.instance.ShowPopWin(U3dCmn.GetWarnErrTipFromMB(473), AddEnergyWin);
            LoadingManager.instance.HideLoading();
        }
        else
        {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            U3dCmn.SendMessage("DragonTamer/DragonInfoWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            TiledStorgeCacheData.instance.GPSRefreshAllUnit();
        }
        now_march_soldier = null;
    }
    public void StartDragonMarchResult(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_COMBAT_RESULT_WORLD_BOSS_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_COMBAT_RESULT_WORLD_BOSS_T>(buff);
        // Same outcome handling as HolyCityMarchResult.
        if (rst.nCombatResult2 == (uint)CMNCMD.COMBAT_RESULT.COMBAT_WIN)
        {
            MarchMap.Remove(rst.nEventID1);
            RefreshMarchWarn();
            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(440)));
            TiledStorgeCacheData.instance.GPSRefreshAllUnit();
        }
        else if (rst.nCombatResult2 == (uint)CMNCMD.COMBAT_RESULT.COMBAT_DRAW)
        {
            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(393)));
        }
        else
        {
            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(247)));
        }
        GetAtkWarSituation();
        SoldierManager.instance.UploadArmyShadow();
    }
    public void DragonMarchReturnCity(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_MARCH_BACK_WORLD_BOSS_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_MARCH_BACK_WORLD_BOSS_T>(buff);
        // Removes the returning world-boss march and redraws.
        MarchMap.Remove(rst.nEventID1);
        RefreshMarchWarn();
        U3dCmn.SendMessage("March/SoldierDeployWin", "InitialData");
        U3dCmn.SendMessage("March/ArmyInfoWin", "InitialData");
        U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(245)));
    }

    //  召喚神龍
    public void StartDragonSummonMarch(uint PosX, uint PosY, GAMECMD.ArmyDeploy[] army_array)
    {
        // Boss-summon march, built and held like the other starts.
        now_march_soldier = army_array;
        GAMECMD.CTS_GAMECMD_START_COMBAT_CALL_BOSS_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_START_COMBAT_CALL_BOSS;
        packet.nPosX3 = PosX;
        packet.nPosY4 = PosY;
        byte[] army_buff = DataConvert.StructArrayToByte<GAMECMD.ArmyDeploy>(army_array);
        packet.nSize5 = army_buff.Length;
        packet.nArmyData6 = army_buff;
        TcpMsger.SendLogicData(packet);
        LoadingManager.instance.ShowLoading();
        now_posx = PosX;
        now_posy = PosY;
    }
    public void StartDragonSummonMarchRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_START_COMBAT_CALL_BOSS_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_START_COMBAT_CALL_BOSS_T>(buff);
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            GetAtkWarSituation();
            refresh_march_ui = true;
            if (now_march_soldier != null)
            {
                SoldierManager.instance.SubSoldier(now_march_soldier);
            }
            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(243), now_posx, now_posy));
        }
        else if (rst.nRst1 == -4)
        {
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            U3dCmn.ShowLackVipWin(U3dCmn.GetWarnErrTipFromMB(99));
        }
        else if (rst.nRst1 == -200)
        {
            PopConfirmWin.instance.ShowPopWin(U3dCmn.GetWarnErrTipFromMB(473), AddEnergyWin);
            LoadingManager.instance.HideLoading();
        }
        else
        {
            // Unlisted codes also close the summon info window.
            U3dCmn.SendMessage("March/SoldierDeployWin", "DismissPanel");
            U3dCmn.SendMessage("DragonSummon/DragonInfoSummonWin", "DismissPanel");
            LoadingManager.instance.HideLoading();
            TiledStorgeCacheData.instance.GPSRefreshAllUnit();
        }
        now_march_soldier = null;
    }
    public void StartDragonSummonMarchResult(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_COMBAT_RESULT_CALL_BOSS_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_COMBAT_RESULT_CALL_BOSS_T>(buff);
        // Same outcome handling as the world-boss result.
        if (rst.nCombatResult2 == (uint)CMNCMD.COMBAT_RESULT.COMBAT_WIN)
        {
            MarchMap.Remove(rst.nEventID1);
            RefreshMarchWarn();
            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(440)));
            TiledStorgeCacheData.instance.GPSRefreshAllUnit();
        }
        else if (rst.nCombatResult2 == (uint)CMNCMD.COMBAT_RESULT.COMBAT_DRAW)
        {
            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(393)));
        }
        else
        {
            U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(247)));
        }
        GetAtkWarSituation();
        SoldierManager.instance.UploadArmyShadow();
    }
    public void DragonSummonMarchReturnCity(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_MARCH_BACK_CALL_BOSS_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_MARCH_BACK_CALL_BOSS_T>(buff);
        // Removes the returning summon march and redraws.
        MarchMap.Remove(rst.nEventID1);
        RefreshMarchWarn();
        U3dCmn.SendMessage("March/SoldierDeployWin", "InitialData");
        U3dCmn.SendMessage("March/ArmyInfoWin", "InitialData");
        U3dCmn.ShowPromptWindow(true, string.Format(U3dCmn.GetWarnErrTipFromMB(245)));
    }

    //  自動回城
    public void AutoRecallNotify(byte[] buff)
    {
        // The payload is ignored; the attack list is reloaded so the returning armies show their
        // new state.
        GetAtkWarSituation();
    }

    public void GetEnemyTroops(ulong event_id)
    {
        // Requests the troops of an incoming enemy march by its event id; the reply opens
        // EnemyTroopWin.
        GAMECMD.CTS_GAMECMD_GET_ATTACKER_ARMY_DEPLOY_IN_MARCH_T packet;
        packet.nCmd1 = (byte)CTOS_CMD.CTOS_CMD_GAME;
        packet.nGameCmd2 = (uint)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_GET_ATTACKER_ARMY_DEPLOY_IN_MARCH;
        packet.nEventID3 = event_id;
        TcpMsger.SendLogicData(packet);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAMECMD_ENUM.CTS_GAMECMD_GET_ATTACKER_ARMY_DEPLOY_IN_MARCH);
        
    }
    public void GetEnemyTroopsRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_ATTACKER_ARMY_DEPLOY_IN_MARCH_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_ATTACKER_ARMY_DEPLOY_IN_MARCH_T>(buff);
        // The unit records follow the header, nNum3 of them, and go straight into the enemy troop
        // window.
        if (rst.nRst1 == (uint)GAMECMD.RST_ID_ENUM.RST_OK)
        {
            int header_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_ATTACKER_ARMY_DEPLOY_IN_MARCH_T>();
            int data_size = buff.Length - header_size;
            byte[] buff2 = new byte[data_size];
            System.Array.Copy(buff, header_size, buff2, 0, data_size);
            GAMECMD.ArmyDeploy[] array = DataConvert.ByteToStructArray<GAMECMD.ArmyDeploy>(buff2, (int)rst.nNum3);
            GameObject go = EnemyTroopWin.OpenWindow();
            if (go != null)
            {
                go.GetComponent<EnemyTroopWin>().InitialData(array);
            }
        }
    }

    

    public void RefreshMarchWarn()
    {
        // The icon is on if any of MarchMap, SiegeMap, CollectMap, SentAssistMap or
        // SoldierManager's HurtSoldierMap has an entry. DefList and ReceivedAssistList do not
        // count here.
        bool show_warn = false;
        if (MarchMap.Count > 0)
        {
            show_warn = true;
        }
        if (SiegeMap.Count > 0)
        {
            show_warn = true;
        }
        if (CollectMap.Count > 0) {
            show_warn = true;
        }
        if (SentAssistMap.Count > 0)
        {
            show_warn = true;
        }
        if (SoldierManager.instance.HurtSoldierMap.Count > 0)
        {
            show_warn = true;
        }
        // Both icon variants switch together, so whichever layout is active shows the same state.
        if (show_warn)
        {
            march_warn_icon.gameObject.SetActive(true);
            iphoneX_march_warn_icon.gameObject.SetActive(true);
        }
        else {
            march_warn_icon.gameObject.SetActive(false);
            iphoneX_march_warn_icon.gameObject.SetActive(false);
        }
    }

    public void RefreshDefenseWarn()
    {
        // Visible icons are placed from x = 230 leftward in steps of 40, in the order assist,
        // defense, siege. With assist hidden and the other two shown, defense sits at 230 and
        // siege at 190; all three give 230, 190 and 150.
        int start = 230;
        if (ReceivedAssistList.Count > 0)
        {
            assist_warn_icon.SetActive(true);
            // The scale tween plays only while this flag is set; OpenAssistWarnWin clears it.
            if (show_assist_ainim)
            {
                assist_anim.GetComponent<TweenScale>().Play(true);
            }
            assist_warn_icon.transform.localPosition = new Vector3(start, assist_warn_icon.transform.localPosition.y, assist_warn_icon.transform.localPosition.z);
            start -= 40;
        }
        else
        {
            assist_warn_icon.SetActive(false);
        }
        if (DefList.Count > 0)
        {
            defense_warn_icon.SetActive(true);
            if (show_defense_ainim)
            {
                defense_anim.GetComponent<TweenScale>().Play(true);
            }
            defense_warn_icon.transform.localPosition = new Vector3(start, defense_warn_icon.transform.localPosition.y, defense_warn_icon.transform.localPosition.z);
            start -= 40;
        }
        else
        {
            defense_warn_icon.SetActive(false);
        }
        // The siege icon depends only on Besieged_Info, not on any list.
        if (Besieged_Info.EnemyID > 0)
        {
            siege_warn_icon.SetActive(true);
            if (show_siege_ainim)
            {
                siege_anim.GetComponent<TweenScale>().Play(true);
            }
            siege_warn_icon.transform.localPosition = new Vector3(start, siege_warn_icon.transform.localPosition.y, siege_warn_icon.transform.localPosition.z);
            start -= 40;
        }
        else
        {
            siege_warn_icon.SetActive(false);
        }
    }
    /// <summary>
    /// Pulse flag for the defense icon; the attack notifications set it and OpenDefenseWarnWin
    /// clears it.
    /// </summary>
    bool show_defense_ainim;
    public void OpenDefenseWarnWin()
    {
        // Stops the tween and resets the icon to a fixed scale of 32 before the flag clears, so
        // the icon stays still until a later event re-arms it.
        defense_anim.GetComponent<TweenScale>().enabled = false;
        defense_anim.transform.localScale = new Vector3(32, 32, 0);
        show_defense_ainim = false;
        DefenseWarnWin.OpenWindow();
    }

    bool show_assist_ainim;
    /// <summary>
    /// Set by Start and by the object-branch wins in PvpMarchResult, and cleared by
    /// OpenBesiegedWarnWin.
    /// </summary>
    bool show_siege_ainim;
    public void RefreshAssistWarn()
    {
        // Assist and defense share one layout, so both refresh together.
        RefreshDefenseWarn();
    }
    public void OpenAssistWarnWin()
    {
        // Stops the assist pulse and fixes its scale the same way as the defense icon.
        assist_anim.GetComponent<TweenScale>().enabled = false;
        assist_anim.transform.localScale = new Vector3(32, 32, 0);
        show_assist_ainim = false;
        AssistWarnWin.OpenWindow();
    }

    public void OpenBesiegedWarnWin()
    {
        // Stops the siege pulse and fixes its scale the same way as the defense icon.
        siege_anim.GetComponent<TweenScale>().enabled = false;
        siege_anim.transform.localScale = new Vector3(32, 32, 0);
        show_siege_ainim = false;
        BesiegedWarnWin.OpenWindow();
    }

    // 檢查是否有收集活動
    public ulong GetCollectEvent(uint posx, uint posy)
    {
        // Returns the event id of a collecting army at the given tile, or 0 when none is there.
        // Hashtable order is unspecified, so if two entries share a tile, either may be returned.
        ulong id = 0;

        foreach (DictionaryEntry kvp in CollectMap)
        {
            GAMECMD.CollectMarchStatus collect_item = (GAMECMD.CollectMarchStatus)kvp.Value;
            if (collect_item.nPosX4 == posx && collect_item.nPosY5 == posy) {
                id = collect_item.nEventID1;
                break;
            }
        }

        return id;
    }

    public uint GetPVPStatusNum()
    {
        // Counts the outgoing marches of PVP combat type.
        uint num = 0;

        foreach (DictionaryEntry kvp in MarchMap)
        {
            GAMECMD.AttackMarchStatus march_item = (GAMECMD.AttackMarchStatus)kvp.Value;
            if (march_item.nCombatType2 == (uint)CTOS_PVE_TYPE.COMBAT_PVP) {
                num += 1;
            }
        }

        return num;
    }

    //  已出征圍攻線上數
    public uint GetSiegeStatusNum ()
    {
        // Counts marches on their way to occupy a city and adds every city already held in
        // SiegeMap. For example, 2 such marches and 1 held city give 3.
        uint num = 0;

        foreach (DictionaryEntry kvp in MarchMap)
        {
            GAMECMD.AttackMarchStatus march_item = (GAMECMD.AttackMarchStatus)kvp.Value;
            if (march_item.nCombatType2 == (uint)CTOS_PVE_TYPE.COMBAT_OCCUPY_CITY)
            {
                num += 1;
            }
        }

        num += (uint)SiegeMap.Count;

        return num;
    }
    //  已出征解圍線上數
    public uint GetRescueStatusNum()
    {
        // Counts the outgoing marches of rescue type; occupied cities are not included.
        uint num = 0;

        foreach (DictionaryEntry kvp in MarchMap)
        {
            GAMECMD.AttackMarchStatus march_item = (GAMECMD.AttackMarchStatus)kvp.Value;
            if (march_item.nCombatType2 == (uint)CTOS_PVE_TYPE.COMBAT_RESCUE_CITY)
            {
                num += 1;
            }
        }

        return num;
    }
    //  圍攻出征佔領數(協防)
    public uint GetRecievedAssist ()
    {
        // Counts received assist entries of the agreed type with an nID2 above zero; zero-id
        // entries are skipped.
        uint num = 0;

        for (int i = 0, max = ReceivedAssistList.Count; i < max; i++)
        {
            if (ReceivedAssistList[i].nType11 == (int)GAMECMD.ReceivedAssistType.TROOP_REPORT_AGREE)
            {
                if (ReceivedAssistList[i].nID2 > 0)
                {
                    num += 1;
                }
            }
        }

        return num;
    }

    /// <summary>
    /// Callback for the energy confirm popup. The passed GameObject is not used; it opens the item
    /// window and loads its energy data.
    /// </summary>
    public void AddEnergyWin(GameObject obj)
    {
        GameObject go = UseItemWin.OpenWindow();
        if (go != null)
        {
            go.GetComponent<UseItemWin>().InitialEnergyData();
        }
    }

}
