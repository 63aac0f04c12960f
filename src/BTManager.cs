/*
 * Client-side controller for the buried-treasure feature. It sends request packets through
 * TcpMsger and receives the matching server replies through the *Rst methods. Most requests also
 * register a loading command under their own command id. Replies update shared cached state
 * (bt_status, member_list, team_list, loot_list, level_status, now_stage), then tell UI windows to
 * open, redraw or close. Windows are reached by directory and message name through
 * U3dCmn.SendMessage. The flags open_bt_win, open_room_win and check_or_deploy are set when a
 * request is sent and read when its reply arrives, so they carry what the caller wanted across the
 * round trip. Variable-length replies are a fixed-size struct followed by a count of records,
 * which are split off and converted separately.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//寻宝
public class BTManager : MonoBehaviour
{
    /// <summary>
    /// Team size treated as full. OpenBTStageWin and CheckPrompt compare member_list.Count against
    /// it. For example, 5 members with the player among them gives the "prompt_full" sprite.
    /// </summary>
    public static int item_num_max = 5;

    /// <summary>
    /// Backing field for the instance property; once set it is returned without another scene
    /// search.
    /// </summary>
    private static BTManager mInst;
    /// <summary>
    /// Whole status reply stored by ReqBTStatusRst. Many other replies then patch single fields
    /// (instance id, creator, status fields), so it reflects local edits until the next status
    /// request replaces it.
    /// </summary>
    public GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_STATUS_T bt_status;
    /// <summary>
    /// Rebuilt from scratch on every team-list reply; holds only the latest page the server sent.
    /// </summary>
    public List<GAMECMD.BuriedTreasureList> team_list = new List<GAMECMD.BuriedTreasureList>();
    /// <summary>
    /// Absolute end time: the server's remaining time plus DataConvert.DateTimeToInt(DateTime.Now).
    /// For example, 600 remaining at a current value of 1000 is stored as 1600.
    /// </summary>
    public int team_left_time;
    /// <summary>
    /// Set by OpenBTStageWin before the status reply arrives. ReqBTStatusRst opens a window only
    /// while it is true, then clears it. A status reply arriving while it is false only refreshes
    /// team data or closes the battle window.
    /// </summary>
    public bool open_bt_win = false;
    /// <summary>
    /// Stage number copied from the status reply when a window is opened. It is then sent with
    /// team-list and create requests, so those should follow a status reply.
    /// </summary>
    public uint now_stage = 0;
    /// <summary>
    /// Sprite whose visibility and spriteName mark the feature's state. Many methods dereference it
    /// without a null check. It therefore needs to be assigned in the scene; a component created by
    /// the instance getter starts with it unassigned.
    /// </summary>
    public UISprite prompt_icon;

    /// <summary>
    /// Current team as last sent by the server. ReqTeamInfoRst replaces it whole; the Modify/Delete
    /// helpers edit it in place between refreshes.
    /// </summary>
    public List<GAMECMD.BuriedTreasureTeam> member_list = new List<GAMECMD.BuriedTreasureTeam>();
    /// <summary>
    /// Last deploy array from ReqArmyInfoRst, for whichever account was asked about, not only the
    /// player's own.
    /// </summary>
    public GAMECMD.ArmyDeploy[] my_deploy_array;
    /// <summary>
    /// Last level status reply, with nMarchBackLeftTime2 rewritten from a remaining time into an
    /// absolute time.
    /// </summary>
    public GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_LEVEL_STATUS_T level_status;
    /// <summary>
    /// Filled either by ReqLevelDataRst from binary records or by AnalyzeLootStr from a loot
    /// string; each source clears it first.
    /// </summary>
    public List<GAMECMD.BuriedTreasureLoot> loot_list = new List<GAMECMD.BuriedTreasureLoot>();
    public uint team_total_num = 0;
    /// <summary>
    /// Latch for opening the room window. ReqTeamInfo can only raise it, and only a team reply
    /// arriving during the LOOTING state lowers it, after opening BTRoomWin.
    /// </summary>
    public bool open_room_win = false;
    /// <summary>
    /// Set by ReqArmyInfo and read by ReqArmyInfoRst. True always opens the army info window. False
    /// opens the deploy window when the reply is for the player's own account, and the info window
    /// otherwise.
    /// </summary>
    public bool check_or_deploy = false; //判断是点击自己头像摆阵，还是点击其他头像查看军团数据 //chk:1 队员状态及察看阵型

    /// <summary>
    /// Lazy singleton. It first reuses any BTManager already in the scene; only if none exists does
    /// it build a new GameObject for one.
    /// </summary>
    public static BTManager instance
    {
        get
        {
            if (mInst == null)
            {
                //try find if this class has been initialized
                mInst = FindObjectOfType(typeof(BTManager)) as BTManager;
                if (mInst == null)
                {
                    GameObject go = new GameObject("BTManager");
                    // Keeps the created object alive across scene loads; a BTManager found in the
                    // scene is not given this call.
                    DontDestroyOnLoad(go);
                    mInst = go.AddComponent<BTManager>();
                }
            }
            return mInst;
        }
    }

    void Awake()
    {
        // Hides the prompt until CheckPrompt decides which sprite to show.
        if (prompt_icon != null)
        {
            prompt_icon.gameObject.SetActive(false);
        }
    }

    void Start()
    {
        // Initial status request. open_bt_win is still false at this point, so the reply only
        // refreshes team data or closes the battle window.
        this.ReqBTStatus();
    }

    void Update()
    {
    }

    //打开藏宝主界面
    public void OpenBTStageWin()
    {
        // The window is not opened here. The status reply, seeing open_bt_win, chooses between the
        // stage, room or battle windows.
        this.ReqBTStatus();
        this.open_bt_win = true;

        //刷新队员状态
        if (this.bt_status.nInstanceStatus9 == (uint)BuriedTreasureInstState.BURRIED_TREASURE_INST_STATE_LOOTING && this.member_list.Count != BTManager.item_num_max)
        {
            // Runs against the cached status from before the new reply. While looting in a team
            // that is not full, the prompt is hidden because the player is opening the window.
            prompt_icon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Does nothing below the level from the BURIED_TREASURE_LEVEL common define. It only ever
    /// shows the icon or swaps its sprite, never hides it. READY or BEGING gives "prompt_battle".
    /// LOOTING gives "prompt_full" when the team is full and contains the player, or "prompt" when
    /// nLeftNum5 is above zero. For example, LOOTING with 3 members and nLeftNum5 = 1 shows
    /// "prompt"; any other state leaves the icon unchanged.
    /// </summary>
    public void CheckPrompt()
    {
        int open_level = U3dCmn.GetCmnDefNum((uint)COMMONDEFINE.BURIED_TREASURE_LEVEL);
        if (CommonData.player_online_info.Level >= open_level)
        {
            if (this.bt_status.nInstanceStatus9 == (uint)BuriedTreasureInstState.BURRIED_TREASURE_INST_STATE_READY ||
                this.bt_status.nInstanceStatus9 == (uint)BuriedTreasureInstState.BURRIED_TREASURE_INST_STATE_BEGING)
            {
                prompt_icon.gameObject.SetActive(true);
                prompt_icon.spriteName = "prompt_battle";
            }
            else if (this.bt_status.nInstanceStatus9 == (uint)BuriedTreasureInstState.BURRIED_TREASURE_INST_STATE_LOOTING)
            {
                if (this.member_list.Count == BTManager.item_num_max && CheckMeInTeam())
                {
                    prompt_icon.gameObject.SetActive(true);
                    prompt_icon.spriteName = "prompt_full";
                }
                else if (this.bt_status.nLeftNum5 > 0 && prompt_icon != null)
                {
                    prompt_icon.gameObject.SetActive(true);
                    prompt_icon.spriteName = "prompt";
                }
            }
        }
    }

    /// <summary>
    /// Linear scan of member_list comparing each account id with the player's. Returns true if any
    /// entry matches and false for an empty list.
    /// </summary>
    public bool CheckMeInTeam()
    {
        bool ret = false;
        for (int i = 0; i < this.member_list.Count; i++)
        {
            if (this.member_list[i].nAccountID1 == CommonData.player_online_info.AccountID)
            {
                ret = true;
            }
        }
        return ret;
    }

    //获取服务器藏宝
    public void ReqBTStatus()
    {
        // Same pattern as the other requests: fill the client command and game command ids, send
        // the struct, then register the command so the loading overlay waits for its reply.
        GAMECMD.CTS_GAMECMD_GET_BURIED_TREASURE_STATUS_T pkgdata;
        pkgdata.nCmd1 = GAMECMD.GameCmd.CLIENT_CMD;
        pkgdata.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_GET_BURIED_TREASURE_STATUS;
        TcpMsger.SendLogicData(pkgdata);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_GET_BURIED_TREASURE_STATUS);
    }

    /// <summary>
    /// Nonzero result codes are ignored here, leaving bt_status as it was.
    /// </summary>
    public void ReqBTStatusRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_STATUS_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_STATUS_T>(buff);
        if (rst.nRst1 == 0)
        {
            bt_status = rst;
            if (open_bt_win)
            {
                if (this.bt_status.nInstanceStatus9 == (uint)BuriedTreasureInstState.BURRIED_TREASURE_INST_STATE_LOOTING)
                {
                    // Instance id 0 means the player is in no team, so the stage window opens to
                    // pick or create one. Otherwise team data is fetched and the room opens from
                    // that reply.
                    if (this.bt_status.nInstanceID2 == 0)
                    {
                        GameObject win_obj = BTStageWin.OpenWindow();
                        BTStageWin script = win_obj.GetComponent<BTStageWin>();
                        script.InitialData();
                    }
                    else
                    {
                        this.now_stage = rst.nStage7;
                        // Passing open_room true raises the open_room_win latch, so the team reply
                        // opens BTRoomWin instead of only redrawing it.
                        this.ReqTeamInfo(true, this.bt_status.nInstanceID2, true);
                    }
                }
                else if (this.bt_status.nInstanceStatus9 == (uint)BuriedTreasureInstState.BURRIED_TREASURE_INST_STATE_READY ||
                    this.bt_status.nInstanceStatus9 == (uint)BuriedTreasureInstState.BURRIED_TREASURE_INST_STATE_BEGING)
                {
                    this.now_stage = rst.nStage7;
                    BTBattleWin.OpenWindow();
                }
                // Cleared for every state, including those that open nothing, so a later
                // background status reply will not reopen windows.
                open_bt_win = false;
            }
            else
            {
                if (this.bt_status.nInstanceID2 > 0)
                {
                    // Background refresh: fetches team data with no loading overlay and without
                    // raising the room latch.
                    this.ReqTeamInfo(false, this.bt_status.nInstanceID2, false);
                }
                else
                {
                    // No team instance any more, so any open battle window is closed.
                    U3dCmn.SendMessage(BTBattleWin.WindowDir, "DismissPanel", null);
                }
            }
        }
    }

    //请求队伍列表
    public void ReqTeamList()
    {
        GAMECMD.CTS_GAMECMD_GET_BURIED_TREASURE_LIST_T pkgdata;
        pkgdata.nCmd1 = GAMECMD.GameCmd.CLIENT_CMD;
        pkgdata.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_GET_BURIED_TREASURE_LIST;
        // now_stage comes only from a status reply that opened a window, so a status reply should
        // come before this request.
        pkgdata.nStage3 = this.now_stage;
        TcpMsger.SendLogicData(pkgdata);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_GET_BURIED_TREASURE_LIST);
    }

    public void ReqTeamListRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_LIST_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_LIST_T>(buff);
        if (rst.nRst1 == 0)
        {
            // The reply is a fixed header of this size followed by nNum2 list records. For
            // example, a 12-byte header with two 40-byte records is 92 bytes; the 80 bytes after
            // the header are converted.
            int rest_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_LIST_T>();
            int new_size = buff.Length - rest_size;
            byte[] dst = new byte[new_size];
            Array.Copy(buff, rest_size, dst, 0, new_size);
            GAMECMD.BuriedTreasureList[] item_array = DataConvert.ByteToStructArray<GAMECMD.BuriedTreasureList>(dst, (int)rst.nNum2);
            this.team_list.Clear();
            for (int i = 0; i < item_array.Length; i++)
            {
                this.team_list.Add(item_array[i]);
            }
            // The list window rebuilds itself from team_list when told to.
            U3dCmn.SendMessage(BTTeamListWin.WindowDir, "InitialData", null);
        }
    }

    //创建队伍
    public void CreateTeam()
    {
        GAMECMD.CTS_GAMECMD_CREATE_BURIED_TREASURE_T pkgdata;
        pkgdata.nCmd1 = GAMECMD.GameCmd.CLIENT_CMD;
        pkgdata.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_CREATE_BURIED_TREASURE;
        pkgdata.nStage3 = this.now_stage;
        TcpMsger.SendLogicData(pkgdata);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_CREATE_BURIED_TREASURE);
    }

    public void CreateTeamRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CREATE_BURIED_TREASURE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CREATE_BURIED_TREASURE_T>(buff);
        if (rst.nRst1 == 0)
        {
            // Records the new instance id before reopening. OpenBTStageWin then asks for a fresh
            // status, and its reply, with open_bt_win set, takes the path that fetches team data
            // and opens the room.
            this.bt_status.nInstanceID2 = rst.nInstanceID2;
            // The stage and list windows are closed before the status round trip reopens the right
            // window.
            U3dCmn.SendMessage(BTStageWin.WindowDir, "DismissPanel", null);
            U3dCmn.SendMessage(BTTeamListWin.WindowDir, "DismissPanel", null);
            this.OpenBTStageWin();
        }
        else if (rst.nRst1 == (int)BuriedTreasureRest.BURIED_TREASURE_REST_ERROR_NOTENOUGH_TIMES)
        {
            // Out of tries: a confirm popup whose confirm callback SureResetTryNum opens the item
            // window for resetting the count.
            string format_str = U3dCmn.GetWarnErrTipFromMB((uint)ErrTipsManager.warn_no_bt_times);
            PopConfirmWin.instance.ShowPopWin(format_str, SureResetTryNum);
        }
    }

    //请求加入队伍
    public void JoinTeam(ulong instance_id)
    {
        GAMECMD.CTS_GAMECMD_JOIN_BURIED_TREASURE_T pkgdata;
        pkgdata.nCmd1 = GAMECMD.GameCmd.CLIENT_CMD;
        pkgdata.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_JOIN_BURIED_TREASURE;
        pkgdata.nInstanceID3 = instance_id;
        TcpMsger.SendLogicData(pkgdata);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_JOIN_BURIED_TREASURE);
    }

    public void JoinTeamRst(byte[] buff)
    {
        // Handles both the player's own join and another player joining the player's team, told
        // apart by comparing nAccountID2 with the player's account.
        GAMECMD.STC_GAMECMD_JOIN_BURIED_TREASURE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_JOIN_BURIED_TREASURE_T>(buff);
        if (rst.nRst1 == 0)
        {
            if (rst.nAccountID2 == CommonData.player_online_info.AccountID)
            {
                // Own join: the instance id from the reply becomes the cached one, and the same
                // close-and-reopen sequence as CreateTeamRst follows.
                this.bt_status.nInstanceID2 = rst.nInstanceID3;
                U3dCmn.SendMessage(BTStageWin.WindowDir, "DismissPanel", null);
                U3dCmn.SendMessage(BTTeamListWin.WindowDir, "DismissPanel", null);
                this.OpenBTStageWin();
            }
            else
            {
                // Someone else joined, so the team is refetched quietly using the cached instance
                // id, with no loading overlay and no room opening.
                this.ReqTeamInfo(false, this.bt_status.nInstanceID2, false);//刷新队伍(新人加入)
            }
        }
        else if (rst.nRst1 == (int)BuriedTreasureRest.BURIED_TREASURE_REST_ERROR_NOTENOUGH_TIMES)
        {
            string format_str = U3dCmn.GetWarnErrTipFromMB((uint)ErrTipsManager.warn_no_bt_times);
            PopConfirmWin.instance.ShowPopWin(format_str, SureResetTryNum);
        }
        else if (rst.nRst1 == (int)BuriedTreasureRest.BURIED_TREASURE_REST_ERROR_NO_CITY)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB((uint)ErrTipsManager.warn_bt_min));
        }
        else if (rst.nRst1 == (int)BuriedTreasureRest.BURIED_TREASURE_REST_ERROR_INVALID_INST_STAGE)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(308));
        }
        else if (rst.nRst1 == (int)BuriedTreasureRest.BURIED_TREASURE_REST_ERROR_INST_FULL ||
            rst.nRst1 == (int)BuriedTreasureRest.BURIED_TREASURE_REST_ERROR_INVALID_INST_ID)
        {
            // A full team and an unknown instance id both show the same team-dismissed warning.
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB((uint)ErrTipsManager.warn_bt_team_dismiss));
        }
    }

    /// <summary>
    /// Popup callback signature; the GameObject argument is ignored.
    /// </summary>
    public void SureResetTryNum(GameObject obj)
    {
        this.OpenResetTryNumWin();
    }

    public void OpenResetTryNumWin()
    {
        // Opens the item window in its buried-treasure mode; InitialBTData runs only if the window
        // object was created.
        GameObject win_obj = UseItemWin.OpenWindow();
        if (win_obj != null)
        {
            UseItemWin script = win_obj.GetComponent<UseItemWin>();
            script.InitialBTData();
        }
    }

    //重置寻宝次数
    public void ResetTryNum(byte buy_use)
    {
        GAMECMD.CTS_GAMECMD_RESET_BURIED_TREASURE_T pkgdata;
        pkgdata.nCmd1 = GAMECMD.GameCmd.CLIENT_CMD;
        pkgdata.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_RESET_BURIED_TREASURE;
        // buy_use goes out as the diamond flag. The reply echoes it in bUseDiamond2, which decides
        // whether items or diamonds are deducted locally.
        pkgdata.bUseDiamond3 = buy_use;
        TcpMsger.SendLogicData(pkgdata);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_RESET_BURIED_TREASURE);
    }

    public void ResetTryNumRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_RESET_BURIED_TREASURE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_RESET_BURIED_TREASURE_T>(buff);
        if (rst.nRst1 == 0)
        {
            if (rst.bUseDiamond2 == 0)
            {
                // When the flag is 0, the reply header is followed by nNum4 ItemUnit records. Each
                // one is subtracted from the local inventory by excel id and count.
                int rest_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_RESET_BURIED_TREASURE_T>();
                int new_size = buff.Length - rest_size;
                byte[] dst = new byte[new_size];
                Array.Copy(buff, rest_size, dst, 0, new_size);
                GAMECMD.ItemUnit[] items_array = DataConvert.ByteToStructArray<GAMECMD.ItemUnit>(dst, (int)rst.nNum4);

                for (int i = 0; i < items_array.Length; i++)
                {
                    ItemsManager.instance.SubItem(items_array[i].nExcelID1, items_array[i].nNum2);
                }
            }
            else
            {
                // When the flag is nonzero, the diamond amount from the reply is subtracted
                // instead; the trailing bytes are not read.
                PlayerInfoManager.instance.SubDiamonds(rst.nDiamond3);
            }

            // Sets the cached remaining-try count to 1 locally. CheckPrompt's "prompt" branch and
            // the stage window can then use it without a new status request.
            this.bt_status.nLeftNum5 = 1;
            U3dCmn.ShowPromptWindow(true, U3dCmn.GetWarnErrTipFromMB((uint)ErrTipsManager.warn_bt_reset));
            U3dCmn.SendMessage(BTStageWin.WindowDir, "InitialData", null);
        }
        else if (rst.nRst1 == (int)BuriedTreasureRest.BURIED_TREASURE_REST_ERROR_NOTENOUGH_GOLD)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB((uint)ErrTipsManager.warn_diamonds_lack));
        }
        else if (rst.nRst1 == (int)BuriedTreasureRest.BURIED_TREASURE_REST_ERROR_NOTENOUGH_VIP)
        {
            U3dCmn.ShowLackVipWin(U3dCmn.GetWarnErrTipFromMB((uint)ErrTipsManager.warn_bt_lvl_max));
        }
        else if (rst.nRst1 == (int)BuriedTreasureRest.BURIED_TREASURE_REST_ERROR_NO_ITEM)
        {
            string item_name = U3dCmn.GetItemInfo((uint)ITEM_TYPE.ITEM_BURIED_TREASURE).Name;
            U3dCmn.ShowWarnWindow(string.Format((U3dCmn.GetWarnErrTipFromMB((uint)ErrTipsManager.warn_bt_lvl)), item_name));
        }
        // Runs after every reply, success or any failure, so the item window never stays open.
        U3dCmn.SendMessage(UseItemWin.WindowDir, "DismissPanel", null);
    }

    //请求队伍数据
    public void ReqTeamInfo(bool open_room, ulong instance, bool show_loading)
    {
        // show_loading only controls the loading overlay. Passing false lets team data be
        // refreshed without blocking the UI.
        GAMECMD.CTS_GAMECMD_GET_BURIED_TREASURE_TEAM_DATA_T pkgdata;
        pkgdata.nCmd1 = GAMECMD.GameCmd.CLIENT_CMD;
        pkgdata.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_GET_BURIED_TREASURE_TEAM_DATA;
        pkgdata.nInstanceID3 = instance;
        TcpMsger.SendLogicData(pkgdata);
        if (show_loading == true)
        {
            LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_GET_BURIED_TREASURE_TEAM_DATA);
        }
        // Latch: once true it stays true until a LOOTING team reply consumes it. For example,
        // ReqTeamInfo(true) followed by ReqTeamInfo(false) before any reply still leaves it true,
        // so the first reply opens the room.
        if (open_room_win == false)
        {
            open_room_win = open_room; //隔离队伍信息和队伍成员变更
        }
    }

    public void ReqTeamInfoRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_TEAM_DATA_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_TEAM_DATA_T>(buff);
        if (rst.nRst1 == 0)
        {
            // Converts the server's remaining time into an absolute end time, in
            // DataConvert.DateTimeToInt units, for countdown displays.
            team_left_time = (int)rst.nEndLeftTime3 + DataConvert.DateTimeToInt(DateTime.Now);
            this.bt_status.nCreatorID10 = rst.nCreatorID2;
            int rest_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_TEAM_DATA_T>();
            int new_size = buff.Length - rest_size;
            byte[] dst = new byte[new_size];
            Array.Copy(buff, rest_size, dst, 0, new_size);
            // The header is followed by nNum4 member records, which replace member_list whole.
            GAMECMD.BuriedTreasureTeam[] item_array = DataConvert.ByteToStructArray<GAMECMD.BuriedTreasureTeam>(dst, (int)rst.nNum4);
            this.member_list.Clear();
            for (int i = 0; i < item_array.Length; i++)
            {
                this.member_list.Add(item_array[i]);
            }

            // Routing uses the cached instance status, not a field of this reply, so it depends on
            // the last status reply or local edits to bt_status.
            if (this.bt_status.nInstanceStatus9 == (uint)BuriedTreasureInstState.BURRIED_TREASURE_INST_STATE_LOOTING)
            {
                if (this.open_room_win == true)
                {
                    // Consumes the latch so later team replies only redraw the open room.
                    BTRoomWin.OpenWindow();
                    this.open_room_win = false;
                }
                else
                {
                    U3dCmn.SendMessage(BTRoomWin.WindowDir, "InitialData", null);
                    U3dCmn.SendMessage(BTTeamInfoWin.WindowDir, "InitialData", null);
                }
            }
            else if (this.bt_status.nInstanceStatus9 == (uint)BuriedTreasureInstState.BURRIED_TREASURE_INST_STATE_READY ||
                this.bt_status.nInstanceStatus9 == (uint)BuriedTreasureInstState.BURRIED_TREASURE_INST_STATE_BEGING)
            {
                // During READY or BEGING, the battle window's team panel and the team info window
                // redraw from the new member_list.
                U3dCmn.SendMessage(BTBattleWin.WindowDir, "InitialTeamData", null);
                U3dCmn.SendMessage(BTTeamInfoWin.WindowDir, "InitialData", null);
            }
            // Rechecked after replacing the member list, because "prompt_full" depends on the
            // member count.
            this.CheckPrompt();
        }
    }

    //配置军团
    public void ReqDeployTroops(GAMECMD.ArmyDeploy[] army_array)
    {
        GAMECMD.CTS_GAMECMD_BURIED_TREASURE_CONFIG_ARMY_T pkgdata;
        pkgdata.nCmd1 = GAMECMD.GameCmd.CLIENT_CMD;
        pkgdata.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_BURIED_TREASURE_CONFIG_ARMY;
        // The deploy array is packed into one byte buffer; its byte length travels alongside it in
        // nSize3.
        byte[] dst = DataConvert.StructArrayToByte<GAMECMD.ArmyDeploy>(army_array);
        pkgdata.ArmyBuff4 = dst;
        pkgdata.nSize3 = dst.Length;
        TcpMsger.SendLogicData(pkgdata);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_BURIED_TREASURE_CONFIG_ARMY);
    }

    public void ReqDeployTroopsRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_BURIED_TREASURE_CONFIG_ARMY_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_BURIED_TREASURE_CONFIG_ARMY_T>(buff);
        if (rst.nRst1 == 0)
        {
            // Cached nStatus4 becomes 1 here. ReqStartBTRst sets it to 2, and leaving, being
            // kicked or destruction reset it to 0.
            this.bt_status.nStatus4 = 1;
            // The deploying member gets status 1, and both army force fields are set to the force
            // from the reply.
            this.ModifyTeamMemberInfo(rst.nAccountID2, 1, rst.nArmyForce3);
            U3dCmn.SendMessage(BTRoomWin.WindowDir, "InitialData", null);
        }
    }

    //修改队员信息
    public void ModifyTeamMemberInfo(ulong account_id, uint status, uint force)
    {
        // Updates only the first member with the given account id; an unknown id changes nothing.
        // The entry is read into a local, changed, and stored back at the same index.
        for (int i = 0, max = this.member_list.Count; i < max; i++)
        {
            GAMECMD.BuriedTreasureTeam temp_info = this.member_list[i];
            if (temp_info.nAccountID1 == account_id)
            {
                temp_info.nStatus6 = status;
                temp_info.nArmyForce7 = force;
                temp_info.nLeftArmyForce8 = force;
                this.member_list[i] = temp_info;
                break;
            }
        }
    }

    //修改所有队员状态 成功搜索完成
    public void ModifyTeamMemberStatus(uint status)
    {
        // Gives every member the same status, as after a finished search. An empty list is left
        // untouched.
        for (int i = 0, max = this.member_list.Count; i < max; i++)
        {
            GAMECMD.BuriedTreasureTeam temp_info = this.member_list[i];
            temp_info.nStatus6 = status;
            this.member_list[i] = temp_info;
        }
    }

    //获取队员信息
    public GAMECMD.BuriedTreasureTeam GetTeamMemberInfo(ulong account_id)
    {
        // When no member matches, a freshly constructed BuriedTreasureTeam is returned instead of
        // null. Callers cannot tell a miss from a real entry except by its field values.
        GAMECMD.BuriedTreasureTeam temp_info = new GAMECMD.BuriedTreasureTeam();
        for (int i = 0, max = this.member_list.Count; i < max; i++)
        {
            if (this.member_list[i].nAccountID1 == account_id)
            {
                temp_info = this.member_list[i];
                break;
            }
        }
        return temp_info;
    }

    //删除队员信息
    public void DeleteTeamMember(ulong account_id)
    {
        // Removes the first match only. The loop stops right after RemoveAt, so the cached max is
        // never used after the list has shrunk.
        for (int i = 0, max = this.member_list.Count; i < max; i++)
        {
            if (this.member_list[i].nAccountID1 == account_id)
            {
                this.member_list.RemoveAt(i);
                break;
            }
        }
    }

    //开始探索
    public void ReqStartBT()
    {
        GAMECMD.CTS_GAMECMD_START_BURIED_TREASURE_T pkgdata;
        pkgdata.nCmd1 = GAMECMD.GameCmd.CLIENT_CMD;
        pkgdata.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_START_BURIED_TREASURE;
        TcpMsger.SendLogicData(pkgdata);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_START_BURIED_TREASURE);
    }

    public void ReqStartBTRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_START_BURIED_TREASURE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_START_BURIED_TREASURE_T>(buff);
        if (rst.nRst1 == 0)
        {
            // Cached nStatus4 and nInstanceStatus9 are set directly from the reply's success
            // before the room window is told the start succeeded.
            this.bt_status.nStatus4 = 2;
            this.bt_status.nInstanceStatus9 = 1;
            U3dCmn.SendMessage(BTRoomWin.WindowDir, "StartBTRst", null);
            // Rechecked because the instance status just changed, which selects a different
            // CheckPrompt branch.
            this.CheckPrompt();
        }
        else if (rst.nRst1 == (int)BuriedTreasureRest.BURIED_TREASURE_REST_ERROR_INST_STAT_NOT_READY)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB((uint)ErrTipsManager.warn_bt_not_ready));
        }
    }

    //请求关数据
    public void ReqLevelData()
    {
        GAMECMD.CTS_GAMECMD_GET_BURIED_TREASURE_LEVEL_STATUS_T pkgdata;
        pkgdata.nCmd1 = GAMECMD.GameCmd.CLIENT_CMD;
        pkgdata.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_GET_BURIED_TREASURE_LEVEL_STATUS;
        TcpMsger.SendLogicData(pkgdata);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_GET_BURIED_TREASURE_LEVEL_STATUS);
    }

    public void ReqLevelDataRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_LEVEL_STATUS_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_LEVEL_STATUS_T>(buff);
        if (rst.nRst1 == 0)
        {
            this.level_status = rst;
            // Stored as an absolute time: the current value plus the remaining time. For example,
            // 5000 + 120 is stored as 5120.
            this.level_status.nMarchBackLeftTime2 = (uint)DataConvert.DateTimeToInt(DateTime.Now) + rst.nMarchBackLeftTime2;
            int rest_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_LEVEL_STATUS_T>();
            int new_size = buff.Length - rest_size;
            byte[] dst = new byte[new_size];
            Array.Copy(buff, rest_size, dst, 0, new_size);
            // nNum6 loot records follow the header and replace loot_list.
            GAMECMD.BuriedTreasureLoot[] item_array = DataConvert.ByteToStructArray<GAMECMD.BuriedTreasureLoot>(dst, (int)rst.nNum6);
            this.loot_list.Clear();
            for (int i = 0; i < item_array.Length; i++)
            {
                this.loot_list.Add(item_array[i]);
            }
            U3dCmn.SendMessage(BTBattleWin.WindowDir, "InitialLevelData", null);
        }
    }

    //挑衅队伍
    public void AttackBT(ulong account_id)
    {
        GAMECMD.CTS_GAMECMD_START_COMBAT_BURIED_TREASURE_T pkgdata;
        pkgdata.nCmd1 = GAMECMD.GameCmd.CLIENT_CMD;
        pkgdata.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_START_COMBAT_BURIED_TREASURE;
        pkgdata.nObjID3 = account_id;
        TcpMsger.SendLogicData(pkgdata);
        // Unlike most requests, this shows the overlay directly instead of registering a command.
        // It stays up until AttackBTRst sees a failure or AttackResult arrives.
        LoadingManager.instance.ShowLoading();
    }

    public void AttackBTRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_START_COMBAT_BURIED_TREASURE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_START_COMBAT_BURIED_TREASURE_T>(buff);
        // On failure the overlay is hidden, and only the attack-myself code gets a warning. On
        // success nothing happens here, and the overlay waits for the combat result.
        if (rst.nRst1 != 0)
        {
            LoadingManager.instance.HideLoading();
            if (rst.nRst1 == (int)BuriedTreasureRest.BURIED_TREASURE_REST_ERROR_ATTACK_MYSELF)
            {
                U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB((uint)ErrTipsManager.warn_bt_attack));
            }
        }
        else
        {

        }
    }

    //战斗结果
    public void AttackResult(byte[] buff)
    {
        // Hides the attack overlay, then requests fresh level data so loot and march-back time
        // follow the combat.
        GAMECMD.STC_GAMECMD_COMBAT_RESULT_BURIED_TREASURE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_COMBAT_RESULT_BURIED_TREASURE_T>(buff);
        LoadingManager.instance.HideLoading();
        this.ReqLevelData();
        // The member with id nObjID3 is set to the MARCH_TO_MAIN_FAIL status, with its army force
        // set to the force left after combat.
        this.ModifyTeamMemberInfo(rst.nObjID3, (uint)BuriedTreasureMemberStatus.BURRIED_TREASURE_MEMBER_STATE_MARCH_TO_MAIN_FAIL, rst.nLeftArmyForce4);
        // Only the team creator fetches the combat log to replay the battle.
        if (this.bt_status.nCreatorID10 == CommonData.player_online_info.AccountID)
        {
            this.GetBattleLog();
        }

        // The member id is passed to the battle window so it can tell which member's battle
        // started.
        U3dCmn.SendMessage(BTBattleWin.WindowDir, "StartBattle", rst.nObjID3);
    }

    public void GetBattleLog()
    {
        GAMECMD.CTS_GAMECMD_GET_COMBAT_LOG_BURIED_TREASURE_T pkgdata;
        pkgdata.nCmd1 = GAMECMD.GameCmd.CLIENT_CMD;
        pkgdata.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_GET_COMBAT_LOG_BURIED_TREASURE;
        TcpMsger.SendLogicData(pkgdata);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_GET_COMBAT_LOG_BURIED_TREASURE);
    }

    public void GetBattleLogRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_COMBAT_LOG_BURIED_TREASURE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_COMBAT_LOG_BURIED_TREASURE_T>(buff);
        if (rst.nRst1 == 0)
        {
            // The log bytes become CombatData, which BattleManager shows in its battle window.
            CombatData combat = BattleManager.Instance.CombatDataConvert(rst.LogBuff3);
            BattleManager.Instance.LaunchBTBattleWin(combat);

        }
    }

    //请求队伍军团信息
    public void ReqArmyInfo(bool check, ulong account_id) //chk:1 队员状态及察看阵型
    {
        // Stored before sending, because the reply carries nothing that says whether it was for
        // viewing or deploying.
        this.check_or_deploy = check;
        GAMECMD.CTS_GAMECMD_GET_BURIED_TREASURE_MEMBER_ARMY_T pkgdata;
        pkgdata.nCmd1 = GAMECMD.GameCmd.CLIENT_CMD;
        pkgdata.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_GET_BURIED_TREASURE_MEMBER_ARMY;
        pkgdata.nObjID3 = account_id;
        TcpMsger.SendLogicData(pkgdata);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_GET_BURIED_TREASURE_MEMBER_ARMY);
    }

    public void ReqArmyInfoRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_MEMBER_ARMY_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_MEMBER_ARMY_T>(buff);
        if (rst.nRst1 == 0)
        {
            // nNum6 ArmyDeploy records follow the header.
            int rest_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_MEMBER_ARMY_T>();
            int new_size = buff.Length - rest_size;
            byte[] dst = new byte[new_size];
            Array.Copy(buff, rest_size, dst, 0, new_size);
            GAMECMD.ArmyDeploy[] item_array = DataConvert.ByteToStructArray<GAMECMD.ArmyDeploy>(dst, (int)rst.nNum6);
            this.my_deploy_array = item_array;

            if (this.check_or_deploy == true)
            {
                GameObject win_obj = BTArmyInfoWin.OpenWindow();
                if (win_obj != null)
                {
                    BTArmyInfoWin script = win_obj.GetComponent<BTArmyInfoWin>();
                    script.InitialData(DataConvert.BytesToStr(rst.szObjName4), rst.nObjID2, rst.nLeftArmyForce5, item_array);
                }
            }
            else
            {
                if (rst.nObjID2 == CommonData.player_online_info.AccountID)
                {
                    GameObject win_obj = SoldierDeployWin.OpenWindow();
                    if (win_obj != null)
                    {
                        SoldierDeployWin script = win_obj.GetComponent<SoldierDeployWin>();
                        script.InitialBTData((uint)BT_STRIKE_TYPE.BURIED_TREASURE_STRIKE, item_array);
                        // Static callback set on the deploy window; DeployTroopsRst resets it when
                        // invoked.
                        SoldierDeployWin.StartBattleCallBack = DeployTroopsRst;
                    }
                }
                else
                {
                    GameObject win_obj = BTArmyInfoWin.OpenWindow();
                    if (win_obj != null)
                    {
                        BTArmyInfoWin script = win_obj.GetComponent<BTArmyInfoWin>();
                        script.InitialData(DataConvert.BytesToStr(rst.szObjName4), rst.nObjID2, rst.nLeftArmyForce5, item_array);
                    }
                }
            }
        }
    }

    private void DeployTroopsRst()
    {
        // Clears the static callback so a later use of the deploy window does not call back into
        // this manager.
        SoldierDeployWin.StartBattleCallBack = null;
    }

    //返回倒计时结束
    public void BattleCountDownEnd(byte[] buff)
    {
        // Sets the cached instance status to 1 before branching. Only the destroyed branch then
        // overwrites it with IDLE.
        GAMECMD.STC_GAMECMD_MARCH_BACK_BURIED_TREASURE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_MARCH_BACK_BURIED_TREASURE_T>(buff);
        BTManager.instance.bt_status.nInstanceStatus9 = 1;
        if (rst.bDestroyed1 == 0)
        {
            // Instance still alive: the battle view ends, level data is refetched and every member
            // is marked LOOTING again.
            U3dCmn.SendMessage(BTBattleWin.WindowDir, "BattleEnd", null);
            BTManager.instance.ReqLevelData();
            this.ModifyTeamMemberStatus((uint)BuriedTreasureMemberStatus.BURRIED_TREASURE_MEMBER_STATE_LOOTING);
        }
        else
        {
            U3dCmn.SendMessage(BTBattleWin.WindowDir, "BattleEnd", null);
            // Instance gone: the cached status, member status and instance id are reset, so later
            // status checks see the player as outside any team.
            bt_status.nInstanceStatus9 = (uint)BuriedTreasureInstState.BURRIED_TREASURE_INST_STATE_IDLE;
            bt_status.nStatus4 = 0;
            bt_status.nInstanceID2 = 0;

            if (rst.nDestroyReason2 == (uint)BuriedTreasureDestroyReason.BURIED_TREASURE_DESTROY_FINISH)
            {
                // A finished search carries its loot in szLoot4, which is parsed into loot_list
                // and shown as rewards.
                this.AnalyzeLootStr(DataConvert.BytesToStr(rst.szLoot4));
            }
            else   //mirror
            {
                // Any other destroy reason shows a confirm popup whose callback CloseBTWin closes
                // the battle window.
                string temp_str = U3dCmn.GetWarnErrTipFromMB((uint)ErrTipsManager.warn_bt_mirror);
                PopConfirmWin.instance.ShowConfirmWin(temp_str, CloseBTWin);
            }
            // The prompt is hidden only when the instance was destroyed.
            prompt_icon.gameObject.SetActive(false);
        }
    }

    public void CloseBTWin(GameObject obj)
    {
        // Popup callback; the GameObject argument is ignored.
        U3dCmn.SendMessage(BTBattleWin.WindowDir, "DismissPanel", null);
    }

    //退出搜索
    public void QuitBT(byte ForceExit)
    {
        GAMECMD.CTS_GAMECMD_EXIT_BURIED_TREASURE_T pkgdata;
        pkgdata.nCmd1 = GAMECMD.GameCmd.CLIENT_CMD;
        pkgdata.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_EXIT_BURIED_TREASURE;
        // ForceExit is sent as given; this code does not interpret it.
        pkgdata.bForceExit3 = ForceExit;
        TcpMsger.SendLogicData(pkgdata);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_EXIT_BURIED_TREASURE);
    }

    public void QuitBTRst(byte[] buff)
    {
        // The reply is handled for any player leaving. PlayerID2 says whether it was the player or
        // a teammate.
        GAMECMD.STC_GAMECMD_EXIT_BURIED_TREASURE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_EXIT_BURIED_TREASURE_T>(buff);
        if (rst.nRst1 == 0)
        {
            if (rst.PlayerID2 == CommonData.player_online_info.AccountID)
            {
                prompt_icon.gameObject.SetActive(false);
                // The player left: the cached membership is reset, then the feature windows close
                // while the general deploy and army windows redraw.
                this.bt_status.nInstanceStatus9 = (uint)BuriedTreasureInstState.BURRIED_TREASURE_INST_STATE_IDLE;
                this.bt_status.nStatus4 = 0;
                this.bt_status.nInstanceID2 = 0;

                U3dCmn.SendMessage(BTArmyInfoWin.WindowDir, "DismissPanel", null);
                U3dCmn.SendMessage(BTBattleWin.WindowDir, "DismissPanel", null);
                U3dCmn.SendMessage(BTRoomWin.WindowDir, "DismissPanel", null);
                U3dCmn.SendMessage(SoldierDeployWin.WindowDir, "InitialData", null);
                U3dCmn.SendMessage(ArmyInfoWin.WindowDir, "InitialData", null);
            }
            else
            {
                if (rst.NewLeader3 != 0)
                {
                    // A teammate left. A nonzero NewLeader3 means leadership moved, and the cached
                    // creator id follows so creator-only steps such as log fetching stay right.
                    this.bt_status.nCreatorID10 = rst.NewLeader3;
                }
                this.DeleteTeamMember(rst.PlayerID2);
                U3dCmn.SendMessage(BTRoomWin.WindowDir, "InitialData", null);
                U3dCmn.SendMessage(BTBattleWin.WindowDir, "InitialTeamData", null);
                // Rechecked because a smaller team can no longer be full.
                this.CheckPrompt();
            }
        }
        else if (rst.nRst1 == (int)BuriedTreasureRest.BURIED_TREASURE_REST_ERROR_INST_STAT_BEGING)
        {
            // BEGING and FINISH failures both show the same warning.
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB((uint)ErrTipsManager.warn_bt_srv_ended));
        }
        else if (rst.nRst1 == (int)BuriedTreasureRest.BURIED_TREASURE_REST_ERROR_INST_STAT_FINISH)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB((uint)ErrTipsManager.warn_bt_srv_ended));
        }
    }

    //搜索摧毁通知
    public void DestroyBTRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_DESTROY_BURIED_TREASURE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_DESTROY_BURIED_TREASURE_T>(buff);
        if (rst.nRst1 == 0)
        {
            // BattleEnd is sent before the cached state is reset, and the battle window is then
            // closed.
            U3dCmn.SendMessage(BTBattleWin.WindowDir, "BattleEnd", null);
            bt_status.nInstanceStatus9 = (uint)BuriedTreasureInstState.BURRIED_TREASURE_INST_STATE_IDLE;
            bt_status.nStatus4 = 0;
            bt_status.nInstanceID2 = 0;
            prompt_icon.gameObject.SetActive(false);
            U3dCmn.SendMessage(BTBattleWin.WindowDir, "DismissPanel", null);
        }
    }

    //请离活动人员
    public void FireMember(ulong account_id)
    {
        GAMECMD.CTS_GAMECMD_BURIED_TREASURE_KICK_PLAYER_T pkgdata;
        pkgdata.nCmd1 = GAMECMD.GameCmd.CLIENT_CMD;
        pkgdata.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_BURIED_TREASURE_KICK_PLAYER;
        // The account to remove from the team is sent as the target id.
        pkgdata.nObjID3 = account_id;
        TcpMsger.SendLogicData(pkgdata);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_BURIED_TREASURE_KICK_PLAYER);
    }

    public void FireMemberRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_BURIED_TREASURE_KICK_PLAYER_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_BURIED_TREASURE_KICK_PLAYER_T>(buff);
        if (rst.nRst1 == 0)
        {
            // The kicked account is the player: membership is reset, the windows close and the
            // local member list is emptied.
            if (rst.nObjID2 == CommonData.player_online_info.AccountID)
            {
                this.bt_status.nInstanceStatus9 = (uint)BuriedTreasureInstState.BURRIED_TREASURE_INST_STATE_IDLE;
                this.bt_status.nStatus4 = 0;
                this.bt_status.nInstanceID2 = 0;
                U3dCmn.SendMessage(BTBattleWin.WindowDir, "DismissPanel", null);
                U3dCmn.SendMessage(BTRoomWin.WindowDir, "DismissPanel", null);
                this.member_list.Clear();
                this.CheckPrompt();
            }
            else
            {
                // Another member was kicked: it is removed locally, any army info window showing
                // it closes, and the room and battle team panels redraw.
                this.DeleteTeamMember(rst.nObjID2);
                U3dCmn.SendMessage(BTArmyInfoWin.WindowDir, "DismissPanel", null);
                U3dCmn.SendMessage(BTRoomWin.WindowDir, "InitialData", null);
                U3dCmn.SendMessage(BTBattleWin.WindowDir, "InitialTeamData", null);
                this.CheckPrompt();
            }
        }
    }

    //请求关防守数据
    public void CheckLevelTroops()
    {
        GAMECMD.CTS_GAMECMD_GET_BURIED_TREASURE_DEFENDER_ARMY_T pkgdata;
        pkgdata.nCmd1 = GAMECMD.GameCmd.CLIENT_CMD;
        pkgdata.nGameCmd2 = GAMECMD.GameCmd.GAMECMD_GET_BURIED_TREASURE_DEFENDER_ARMY;
        TcpMsger.SendLogicData(pkgdata);
        LoadingManager.instance.AddLoadingCmd(GAMECMD.GameCmd.GAMECMD_GET_BURIED_TREASURE_DEFENDER_ARMY);
    }

    public void CheckLevelTroopsRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_DEFENDER_ARMY_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_DEFENDER_ARMY_T>(buff);
        if (rst.nRst1 == 0)
        {
            int rest_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_DEFENDER_ARMY_T>();
            int new_size = buff.Length - rest_size;
            byte[] dst = new byte[new_size];
            Array.Copy(buff, rest_size, dst, 0, new_size);
            // The defender army is nNum3 CombatArmyUnit records after the header, shown together
            // with the level from Level2.
            GAMECMD.CombatArmyUnit[] item_array = DataConvert.ByteToStructArray<GAMECMD.CombatArmyUnit>(dst, (int)rst.nNum3);

            GameObject win_obj = BTLevelTroopWin.OpenWindow();
            if (win_obj != null)
            {
                BTLevelTroopWin script = win_obj.GetComponent<BTLevelTroopWin>();
                script.InitialBTArmy(rst.Level2, item_array);
            }
        }
    }

    /// <summary>
    /// Parses "type*num*ext" entries separated by commas. Entries without exactly three parts are
    /// skipped. Non-numeric parts make uint.Parse throw, and an empty string yields an empty
    /// loot_list.
    /// </summary>
    public void AnalyzeLootStr(string str)
    {
        string[] temp_item_array = str.Split(',');
        this.loot_list.Clear();
        for (int i = 0, length = temp_item_array.Length; i < length; i++)
        {
            string[] temp_item_num = temp_item_array[i].Split('*');
            if (temp_item_num.Length != 3)
            {
                continue;
            }
            uint temp_type = uint.Parse(temp_item_num[0]);
            uint temp_num = uint.Parse(temp_item_num[1]);
            uint temp_ext = uint.Parse(temp_item_num[2]);
            GAMECMD.BuriedTreasureLoot temp_info = new GAMECMD.BuriedTreasureLoot();
            // The level is the entry's comma position plus one, counting skipped entries. For
            // example, "3*10*0,bad,5*2*7" gives two loot entries with levels 1 and 3.
            temp_info.nLevel1 = (uint)(i + 1);
            temp_info.nType2 = temp_type;
            temp_info.nExtData3 = temp_ext;
            temp_info.nNum4 = temp_num;
            this.loot_list.Add(temp_info);
        }
        // The battle window rebuilds its reward panel from the freshly parsed loot_list.
        U3dCmn.SendMessage(BTBattleWin.WindowDir, "InitialRewardData", null);
    }
}
