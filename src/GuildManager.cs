/*
 * Keeps the client's copy of the player's guild state and trades guild commands with the server
 * over TCP. Each request method fills a GAMECMD request struct with the guild command category and
 * one sub-command, sends it with TcpMsger.SendLogicData, and registers the sub-command with
 * LoadingManager. The matching ...Rst handler takes the raw reply bytes, reads a fixed-size header
 * struct, and acts on it when the result code nRst1 is 0. It then decodes the trailing bytes into
 * arrays of records and copies them into the public lists and hashtables, or patches
 * my_guild_info. Private Open* flags set by a request carry the wish to open a window across the
 * round trip until the reply reads them. Windows are refreshed by U3dCmn.SendMessage to objects
 * under the "Guild/" path, and all state lives in one lazily found or created singleton.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuildManager : MonoBehaviour
{
    /// <summary>
    /// Page size that OpenGuildWin passes when it asks for the first page (page 0) of the guild
    /// list, so by default the list request asks for 10 entries.
    /// </summary>
    public int item_num_max = 10;                              //单页显示数

    public static int comment_paze_size = 20;                  //留言每页显示数
    public static int max_comment_page = 10;                   //最大显示页数
    /// <summary>
    /// Replaced wholesale by ReqMyGuildMemberDataRst and then sorted with SortMemberList.
    /// DeleteFromMemberList and ModifyPost change single entries afterwards, and because the
    /// entries are structs an edit only sticks when it is written back by index.
    /// </summary>
    public List<GAMECMD.GuildMemberUnit> member_list = new List<GAMECMD.GuildMemberUnit>();
    /// <summary>
    /// Struct that several replies patch field by field: member count, level, development, own
    /// position and intro. QuitGuildRst, BeFiredFromGuild and DismissGuildRst replace it with a
    /// default struct.
    /// </summary>
    public GAMECMD.GuildUnit my_guild_info;             //自己的帮派信息
    public List<GAMECMD.GuildSmpInfo> guild_list = new List<GAMECMD.GuildSmpInfo>();            //帮派列表
    /// <summary>
    /// Total number of guilds the server reported in the last successful list reply. It can be
    /// larger than guild_list.Count, which holds only the requested page.
    /// </summary>
    public uint guild_num_max;
    /// <summary>
    /// Holds only the page of events from the last successful ReqGuildEventRst; each successful
    /// reply clears it and refills it.
    /// </summary>
    public List<GAMECMD.GuildEvent> event_list = new List<GAMECMD.GuildEvent>();
    /// <summary>
    /// Total event count from the server for the last event query, kept apart from
    /// event_list.Count, which is at most one page.
    /// </summary>
    public uint guild_event_max;
    public List<GAMECMD.GuildSmpInfo> search_guild_list = new List<GAMECMD.GuildSmpInfo>();        //帮派搜索列表
    /// <summary>
    /// These private flags are set on the request side and read by the matching reply handler to
    /// decide whether to open a window there. OpenCreateGuildWin and OpenGuildInfoWin are set by
    /// OpenGuildWin; the others are set by the request methods.
    /// </summary>
    private bool OpenCreateGuildWin;
    private bool OpenGuildInfoWin;
    private bool OpenGuildApplyWin;
    private bool OpenDonateWin;
    private bool OpenGuildGiftWin;
    /// <summary>
    /// Static, so it is shared by every caller. It is set only from the server's answer, in
    /// SetAllianceGiftRst and ReqControlAllianceGiftRst, to true when the reply byte is 1.
    /// </summary>
    public static bool OpenRechargeGuildGift = false;
    /// <summary>
    /// Join requests for the player's guild, refilled by ShowApplyDataRst. AgreeJoinGuildRst and
    /// RefuseJoinGuildRst remove single entries through DeleteFromApplyList.
    /// </summary>
    public List<GAMECMD.GuildJoinEvent> apply_list = new List<GAMECMD.GuildJoinEvent>();
    /// <summary>
    /// Holds the intro text passed to SaveGuildIntro until the server confirms it, when
    /// SaveGuildIntroRst copies it into my_guild_info. A second save sent before the first reply
    /// arrives overwrites it.
    /// </summary>
    private string GuildIntro = string.Empty;
    /// <summary>
    /// Maps each tech unit's nExcelID1 (boxed) to its GuildTechUnit struct. Lookups here pass uint
    /// ids, and a Hashtable only matches a boxed key against an equal value of the same type.
    /// </summary>
    public Hashtable guild_tech_map = new Hashtable();
    /// <summary>
    /// Maps each resource type nResType1 to its GuildResDonationUnit. It is refilled together with
    /// guild_tech_map and updated per donation by ModifyResDonateNum.
    /// </summary>
    public Hashtable guild_donation_map = new Hashtable();
    /// <summary>
    /// One page of guild comments, cleared and refilled by each successful GetCommentRst.
    /// </summary>
    public List<GAMECMD.GuildComment> guild_comment_list = new List<GAMECMD.GuildComment>();
    public uint total_comment_num = 0;                      //留言总数
    /// <summary>
    /// Set from the server by GetCommentMaxIDRst and raised by GetCommentRst to the highest nID4
    /// seen. GetCommentRst then stores it in PlayerPrefs under "GuildCommentID".
    /// </summary>
    public uint comment_max_id = 0;                     //最大条数id

    /// <summary>
    /// Passed as the argument of the guild windows' InitialData. When the create window is already
    /// open, ReqGuildListRst sends the current value and then sets it back to true, so a caller
    /// that clears it before a list request gets exactly one refresh without a reset.
    /// </summary>
    public bool reset = true;
    /// <summary>
    /// DeleteCommentRst sets this to false so the next GetCommentRst calls RefreshData on the
    /// comment window instead of InitialData. That reply then sets it back to true.
    /// </summary>
    public bool reset_comment = true;

    /// <summary>
    /// True while guild combat is flagged. It is set by GetWarSituationStatusRst and
    /// AllianceWarSitutationNotify, and cleared by GetAllianceWarSitutationRst when the server
    /// returns no entries.
    /// </summary>
    public bool war_situation = false;
    public List<GAMECMD.GuildCombatStatus> war_situation_list = new List<GAMECMD.GuildCombatStatus>();
    /// <summary>
    /// Whether there is a recharge award left to fetch. It comes from GetGiftStatusRst and is
    /// recomputed from gift_list by SetAllianceGiftClaim.
    /// </summary>
    public bool gift_claim = false;
    public List<GAMECMD.RechargeGuildAward> gift_list = new List<GAMECMD.RechargeGuildAward>();
    /// <summary>
    /// Set by GetGiftListRst to true when any award in the fetched list has bFetched3 == 0.
    /// </summary>
    public bool have_gift = false;

    /// <summary>
    /// Backing field for instance; filled on first access.
    /// </summary>
    private static GuildManager mInst = null;
    /// <summary>
    /// Lazily resolved singleton. It reuses a GuildManager already present in the scene, or creates
    /// a new GameObject carrying one. An object created here is marked DontDestroyOnLoad, so it
    /// survives scene loads.
    /// </summary>
    public static GuildManager instance
    {
        get
        {
            if (mInst == null)
            {
                // FindObjectOfType returns an active instance in the loaded scenes, or null, in
                // which case a new one is built below.
                mInst = FindObjectOfType(typeof(GuildManager)) as GuildManager;
                if (mInst == null)
                {
                    GameObject guildManager = new GameObject("GuildManager");
                    DontDestroyOnLoad(guildManager);
                    mInst = guildManager.AddComponent<GuildManager>();
                }     
            }
            return mInst;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Start asks for the gift setting and for tech data right away, without opening the donate
        // window, so guild_tech_map and the level/dev fields are filled before any window needs
        // them.
        ReqControlAllianceGift();
        ReqGuildTechInfo(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 帮派界面入口
    /// </summary>
    public void OpenGuildWin()
    {
        // An AllianceID of 0 means the player has no guild. They get the create/browse window fed
        // by the guild list; otherwise member data, join requests, the guild list, own guild data
        // and the comment max id are all requested together.
        if (CommonData.player_online_info.AllianceID == 0)
        {
            OpenCreateGuildWin = true;
            // Only the list reply is awaited here: ReqGuildListRst sees OpenCreateGuildWin, opens
            // GuildCreateWin and hides the loading screen.
            instance.ReqGuildList(0, (uint)instance.item_num_max, false);
        }
        else
        {
            // ReqMyGuildDataRst sees this flag, opens GuildInfoWin and hides the loading screen.
            // Replies to the other requests sent below only refresh whatever windows exist when
            // they arrive.
            OpenGuildInfoWin = true;
            ReqMyGuildMemberData();
            ShowApplyData(false);
            ReqGuildList(0, (uint)instance.item_num_max, false);
            ReqMyGuildData();
            GetCommentMaxID();
        }
        
        // Shown here for the whole sequence. It is hidden by whichever reply opens the target
        // window (ReqMyGuildDataRst or ReqGuildListRst).
        LoadingManager.instance.ShowLoading(); 
    }
    /// <summary>
    /// 请求自身所属帮派信息
    /// </summary>
    public void ReqMyGuildData()
    {
        // Same request pattern as every other sender here: nCmd1 names the guild command category
        // and nGameCmd2 the sub-command. This request carries no payload and does not register
        // with LoadingManager.
        GAMECMD.CTS_GAMECMD_GET_GUILD_INFO_T req = new GAMECMD.CTS_GAMECMD_GET_GUILD_INFO_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.GET_GUILD_INFO;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_GUILD_INFO_T>(req);
    }
    /// <summary>
    /// 请求自身所属帮派信息返回
    /// </summary>
    /// <param name="buff"></param>
    public void ReqMyGuildDataRst(byte[] buff)
    {
        // The reply begins with a fixed header struct; the guild record follows it in the same
        // buffer.
        GAMECMD.STC_GAMECMD_GET_GUILD_INFO_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_GUILD_INFO_T>(buff);
        if (rsp.nRst1 == 0)
        {
            // Body length is the buffer length minus the header size. For example, a 120-byte
            // buffer with a 20-byte header leaves a 100-byte body to decode as a GuildUnit.
            int rsp_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_GUILD_INFO_T>();
            int len = buff.Length - rsp_size;
            byte[] msg_arry = new byte[len];
            System.Array.Copy(buff,rsp_size,msg_arry,0,len);

            my_guild_info = DataConvert.ByteToStruct<GAMECMD.GuildUnit>(msg_arry);

            // Mirrors the guild id and name into the player's online info, which OpenGuildWin
            // later reads to pick its branch.
            CommonData.player_online_info.AllianceID = my_guild_info.nGuildID1;
            CommonData.player_online_info.AllianceName = DataConvert.BytesToStr(my_guild_info.szGuildName3);

            // The window only opens when OpenGuildWin set the flag. When this reply comes from
            // BeAgreedApply, only the data is updated.
            if (OpenGuildInfoWin)
            {
                GuildInfoWin.OpenWindow();
                OpenGuildInfoWin = false;
                LoadingManager.instance.HideLoading();
            }
        }

    }
    /// <summary>
    /// 请求我的帮派成员信息
    /// </summary>
    public void ReqMyGuildMemberData()
    {
        GAMECMD.CTS_GAMECMD_GET_GUILD_MEMBER_T req = new GAMECMD.CTS_GAMECMD_GET_GUILD_MEMBER_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.GET_GUILD_MEMBER;

        // The reply is handled by ReqMyGuildMemberDataRst, which replaces member_list.
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_GUILD_MEMBER_T>(req);
    }
    /// <summary>
    /// 请求我的帮派成员信息返回
    /// </summary>
    /// <param name="buff"></param>
    public void ReqMyGuildMemberDataRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_GUILD_MEMBER_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_GUILD_MEMBER_T>(buff);
        if (rsp.nRst1 == 0)
        {
            int rsp_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_GUILD_MEMBER_T>();
            int len = buff.Length - rsp_size;
            byte[] msg_arry = new byte[len];
            System.Array.Copy(buff, rsp_size, msg_arry, 0, len);

            // nNum2 tells how many GuildMemberUnit records follow the header. The same count
            // becomes the guild's member number on the next line.
            GAMECMD.GuildMemberUnit[] m_info = DataConvert.ByteToStructArray<GAMECMD.GuildMemberUnit>(msg_arry, (int)rsp.nNum2);

            my_guild_info.nMemberNum10 = rsp.nNum2;

            // Clearing and refilling means the list always matches the latest reply, with no
            // merging of old entries.
            member_list.Clear();
            for (int i = 0; i < m_info.Length; i++)
            {
                member_list.Add(m_info[i]);
            }
			// Sorted before the info window is told to redraw, so it sees the ordered list.
			member_list.Sort (SortMemberList);
			// false is passed as the reset argument to the info window's InitialData.
			U3dCmn.SendMessage("Guild/GuildInfoWin", "InitialData",false);
        }
    }
    /// <summary>
    /// 请求帮派列表
    /// </summary>
    /// <param name="page"></param>
    /// <param name="page_size"></param>
    public void ReqGuildList(uint page, uint page_size, bool show_loading)
    {
        GAMECMD.CTS_GAMECMD_GET_GUILD_LIST_T req = new GAMECMD.CTS_GAMECMD_GET_GUILD_LIST_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.GET_GUILD_LIST;
        req.nPage3 = page;
        req.nPageSize4 = page_size;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_GUILD_LIST_T>(req);
        // show_loading picks between a loading entry with animation and one without. Both register
        // the sub-command id with LoadingManager.
        if (show_loading)
        {
            LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
        }
        else
        {
            LoadingManager.instance.AddLoadingCmdNoAnim((int)req.nGameCmd2);
        }
    }
    /// <summary>
    /// 请求帮派列表返回
    /// </summary>
    /// <param name="buff"></param>
    public void ReqGuildListRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_GUILD_LIST_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_GUILD_LIST_T>(buff);
        if (rsp.nRst1 == 0)
        {
            // Total count across all pages, for paging; guild_list itself holds one page.
            guild_num_max = rsp.nTotalNum2;

            int rsp_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_GUILD_LIST_T>();
            int len = buff.Length - rsp_size;
            byte[] msg_arry = new byte[len];
            System.Array.Copy(buff, rsp_size, msg_arry, 0, len);

            // nNum3 is the number of GuildSmpInfo records in this page.
            GAMECMD.GuildSmpInfo[] g_info = DataConvert.ByteToStructArray<GAMECMD.GuildSmpInfo>(msg_arry, rsp.nNum3);

            guild_list.Clear();
            for (int i = 0; i < g_info.Length; i++)
            {
                guild_list.Add(g_info[i]);
            }
        }

        // Runs whether or not nRst1 was 0. On the first open it shows the create window once and
        // hides the loading screen; later replies refresh the open window.
        if (OpenCreateGuildWin)
        {
            GuildCreateWin.OpenWindow();
            OpenCreateGuildWin = false;
            LoadingManager.instance.HideLoading();
        }
        else
        {
            // Uses the caller's reset value, then sets it back to true so the override lasts for
            // one reply only.
            U3dCmn.SendMessage("Guild/GuildCreateWin", "InitialData", reset);
            reset = true;
        }

        // Also refreshes the info window. In the else branch reset has just been set to true, so
        // this call always passes the current value.
        U3dCmn.SendMessage("Guild/GuildInfoWin", "InitialData", reset);
    }
    /// <summary>
    /// 请求帮派事件
    /// </summary>
    /// <param name="page"></param>
    /// <param name="page_size"></param>
    public void ReqGuildEvent(uint type, uint page, uint page_size, bool show_loading)
    {
        GAMECMD.CTS_GAMECMD_GET_GUILD_EVENT_T req = new GAMECMD.CTS_GAMECMD_GET_GUILD_EVENT_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.GET_GUILD_EVENT;
        // type chooses which kind of guild event is queried; page and page_size work like
        // ReqGuildList.
        req.nEventType3 = type;
        req.nPage4 = page;
        req.nPageSize5 = page_size;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_GUILD_EVENT_T>(req);

        if (show_loading)
        {
            LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
        }
        else
        {
            LoadingManager.instance.AddLoadingCmdNoAnim((int)req.nGameCmd2);
        }
    }
    /// <summary>
    /// 请求帮派事件返回
    /// </summary>
    /// <param name="buff"></param>
    public void ReqGuildEventRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_GUILD_EVENT_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_GUILD_EVENT_T>(buff);
        if (rsp.nRst1 == 0)
        {
            // Total event count for paging, separate from the page held in event_list.
            guild_event_max = rsp.nTotalNum2;

            int rsp_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_GUILD_EVENT_T>();
            int len = buff.Length - rsp_size;
            byte[] msg_arry = new byte[len];
            System.Array.Copy(buff, rsp_size, msg_arry, 0, len);

            GAMECMD.GuildEvent[] e_info = DataConvert.ByteToStructArray<GAMECMD.GuildEvent>(msg_arry, rsp.nNum3);

            event_list.Clear();
            for (int i = 0, j = e_info.Length; i < j; i++)
            {
                event_list.Add(e_info[i]);
            }
        }
        // Refreshes the info window even when nRst1 is not 0, in which case event_list keeps its
        // old contents.
        U3dCmn.SendMessage("Guild/GuildInfoWin", "InitialData", reset);
    }
    /// <summary>
    /// 创建帮派
    /// </summary>
    /// <param name="guild_name"></param>
    public void CreateGuild(string guild_name)
    {
        GAMECMD.CTS_GAMECMD_CREATE_GUILD_T req = new GAMECMD.CTS_GAMECMD_CREATE_GUILD_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.CREATE_GUILD;
        // The name is converted to bytes with DataConvert.StrToBytes before it goes into the fixed
        // request struct.
        req.szGuildName4 = DataConvert.StrToBytes(guild_name);

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_CREATE_GUILD_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 创建帮派返回
    /// </summary>
    /// <param name="buff"></param>
    public void CreateGuildRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CREATE_GUILD_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CREATE_GUILD_T>(buff);
        if (rsp.nRst1 == 0)
        {
            // The server reports the gold spent in nGold3, and the same amount is deducted
            // locally.
            PlayerInfoManager.instance.SubRes((uint)ItemManager.en_res_type.gold, rsp.nGold3);

            // Setting AllianceID before calling OpenGuildWin makes it take the member branch and
            // request all of the new guild's data.
            CommonData.player_online_info.AllianceID = rsp.nGuildID2;
            U3dCmn.SendMessage("Guild/GuildCreateWin", "DismissPanel", null);
            instance.OpenGuildWin();
        }
        else if (rsp.nRst1 == (int)GAMECMD.EN_RESULT_TYPE.RESULT_ERROR_NOT_ENOUGH_GOLD)
        {
            // Each known failure code maps to its own warning text by message id. Other failure
            // codes show nothing.
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(33));
        }
        else if (rsp.nRst1 == (int)GAMECMD.EN_RESULT_TYPE.RESULT_ERROR_GUILD_NAME_REPEAT)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(176));
        }
        else if (rsp.nRst1 == (int)GAMECMD.EN_RESULT_TYPE.RESULT_WOERD_IS_MASK)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(113));
        }
    }
    /// <summary>
    /// 搜索帮派
    /// </summary>
    /// <param name="guild_name"></param>
    public void SearchGuild(string guild_name)
    {
        GAMECMD.CTS_GAMECMD_SEARCH_GUILD_T req = new GAMECMD.CTS_GAMECMD_SEARCH_GUILD_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.SEARCH_GUILD;
        // Search runs on the server by name; results come back in SearchGuildRst and go into
        // search_guild_list, separate from guild_list.
        req.szName4 = DataConvert.StrToBytes(guild_name);

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_SEARCH_GUILD_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 搜索帮派返回
    /// </summary>
    /// <param name="buff"></param>
    public void SearchGuildRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_SEARCH_GUILD_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_SEARCH_GUILD_T>(buff);
        if (rsp.nRst1 == 0)
        {
            int rsp_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_SEARCH_GUILD_T>();
            int len = buff.Length - rsp_size;
            byte[] msg_arry = new byte[len];
            System.Array.Copy(buff, rsp_size, msg_arry, 0, len);

            // nNum2 is the number of matches that follow the header.
            GAMECMD.GuildSmpInfo[] g_info = DataConvert.ByteToStructArray<GAMECMD.GuildSmpInfo>(msg_arry, rsp.nNum2);

            search_guild_list.Clear();
            for (int i = 0; i < g_info.Length; i++)
            {
                search_guild_list.Add(g_info[i]);
            }
            // The create window is refreshed only on success, passing the current reset value.
            // Unlike ReqGuildListRst, reset is not changed here.
            U3dCmn.SendMessage("Guild/GuildCreateWin", "InitialData", reset);
        }
    }
    /// <summary>
    /// 显示帮派明细窗口
    /// </summary>
    /// <param name="guild_id"></param>
    public void ShowGuildDetailWin(UInt64 guild_id)
    {
        GAMECMD.CTS_GAMECMD_GET_GUILD_CARD_T req = new GAMECMD.CTS_GAMECMD_GET_GUILD_CARD_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.GET_GUILD_CARD;
        // Asks for one guild's card by id; the reply opens GuildCardWin with the decoded
        // GuildCard.
        req.nGuildID3 = guild_id;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_GUILD_CARD_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 显示帮派明细窗口返回
    /// </summary>
    /// <param name="buff"></param>
    public void ShowGuildDetailWinRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_GUILD_CARD_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_GUILD_CARD_T>(buff);
        if (rsp.nRst1 == 0)
        {
            int rsp_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_GUILD_CARD_T>();
            int len = buff.Length - rsp_size;
            byte[] msg_arry = new byte[len];
            System.Array.Copy(buff, rsp_size, msg_arry, 0, len);

            GAMECMD.GuildCard card_info = DataConvert.ByteToStruct<GAMECMD.GuildCard>(msg_arry);

            // OpenWindow's return value is checked for null before the card data is handed to the
            // window.
            GameObject window = GuildCardWin.OpenWindow();
            if (window != null)
            {
                GuildCardWin card_win = window.GetComponent<GuildCardWin>();
                card_win.InitialData(card_info);             
            }
        }
    }
    /// <summary>
    /// 申请加入帮派
    /// </summary>
    public void ApplyJoinGuild(UInt64 guild_id)
    {
        GAMECMD.CTS_GAMECMD_JOIN_GUILD_T req = new GAMECMD.CTS_GAMECMD_JOIN_GUILD_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.JOIN_GUILD;
        req.nGuildID3 = guild_id;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_JOIN_GUILD_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 申请加入帮派返回
    /// </summary>
    /// <param name="buff"></param>
    public void ApplyJoinGuildRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_JOIN_GUILD_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_JOIN_GUILD_T>(buff);
        if (rsp.nRst1 == 0)
        {
            U3dCmn.ShowPromptWindow(true, U3dCmn.GetWarnErrTipFromMB(298));
            // On success the applied flag is set locally on the guild's entries, with no reload of
            // the list.
            RefreshDataAfterApply(true, rsp.nGuildID2);
        }
        else if (rsp.nRst1 == (int)GAMECMD.EN_RESULT_TYPE.RESULT_ERROR_UNION_APPLY_EXCEED_LIMIT)
        {
            // Exceeding the apply limit gets its own warning; other failure codes show nothing.
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(299));
        }
    }    
    /// <summary>
    /// 取消申请加入帮派
    /// </summary>
    public void CancelApplyJoinGuild(UInt64 guild_id)
    {
        GAMECMD.CTS_GAMECMD_CANCEL_JOIN_GUILD_T req = new GAMECMD.CTS_GAMECMD_CANCEL_JOIN_GUILD_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.CANCEL_JOIN_GUILD;
        req.nGuildID3 = guild_id;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_CANCEL_JOIN_GUILD_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 取消申请加入帮派返回
    /// </summary>
    /// <param name="buff"></param>
    public void CancelApplyJoinGuildRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CANCEL_JOIN_GUILD_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CANCEL_JOIN_GUILD_T>(buff);
        if (rsp.nRst1 == 0)
        {
            // A successful cancel clears the applied flag on the guild's entries in both lists.
            RefreshDataAfterApply(false, rsp.nGuildID2);
        }
    }
    /// <summary>
    /// 申请/取消 加入帮派 之后刷新本地相关的数据
    /// </summary>
    /// <param name="apply"></param>
    public void RefreshDataAfterApply(bool apply, UInt64 guild_id)
    {
        // bApplyJoin11 is stored as a byte: 1 after an apply, 0 after a cancel.
        byte flag = 0;
        if (apply)
            flag = 1;
        else
            flag = 0;

        // Both lists are scanned in full, so every entry with this guild id is updated. Because
        // GuildSmpInfo is a struct, each changed copy is written back by index.
        for (int i = 0, j = guild_list.Count; i < j; i++)
        {
            GAMECMD.GuildSmpInfo smp_info = guild_list[i];
            if (smp_info.nGuildID1 == guild_id)
            {
                smp_info.bApplyJoin11 = flag;
                guild_list[i] = smp_info;
            }
        }

        for (int i = 0, j = search_guild_list.Count; i < j; i++)
        {
            GAMECMD.GuildSmpInfo smp_info = search_guild_list[i];
            if (smp_info.nGuildID1 == guild_id)
            {
                smp_info.bApplyJoin11 = flag;
                search_guild_list[i] = smp_info;
            }
        }

        // Redraws the create window without a reset and closes the card window the apply or cancel
        // was made from.
        U3dCmn.SendMessage("Guild/GuildCreateWin", "InitialData", false);
        U3dCmn.SendMessage("Guild/GuildCardWin", "DismissPanel", null);
    }
    /// <summary>
    /// 请求加入事件
    /// </summary>
    public void ShowApplyData(bool open_win)
    {
        GAMECMD.CTS_GAMECMD_GET_GUILD_JOIN_EVENT_T req = new GAMECMD.CTS_GAMECMD_GET_GUILD_JOIN_EVENT_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.GET_GUILD_JOIN_EVENT;

        // The reply is ShowApplyDataRst, which replaces apply_list and opens GuildApplyWin only
        // when open_win was true.
        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_GUILD_JOIN_EVENT_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);

        // Set after sending; the reply handler reads it and clears it whatever the result.
        OpenGuildApplyWin = open_win;
    }
    /// <summary>
    /// 请求加入事件返回
    /// </summary>
    /// <param name="buff"></param>
    public void ShowApplyDataRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_GUILD_JOIN_EVENT_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_GUILD_JOIN_EVENT_T>(buff);
        if (rsp.nRst1 == 0)
        {
            int rsp_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_GUILD_JOIN_EVENT_T>();
            int len = buff.Length - rsp_size;
            byte[] msg_arry = new byte[len];
            System.Array.Copy(buff, rsp_size, msg_arry, 0, len);

            // nNum2 is the number of GuildJoinEvent records after the header.
            GAMECMD.GuildJoinEvent[] apply_info = DataConvert.ByteToStructArray<GAMECMD.GuildJoinEvent>(msg_arry, (int)rsp.nNum2);

            apply_list.Clear();
            for (int i = 0, j = apply_info.Length; i < j; i++)
            {
                apply_list.Add(apply_info[i]);
            }

            if (OpenGuildApplyWin)
            {
                GameObject window = GuildApplyWin.OpenWindow();
                if (window != null)
                {
                    GuildApplyWin apply_win = window.GetComponent<GuildApplyWin>();
                    apply_win.InitialData();
                }
            }

        }
        // Cleared outside the success branch, so a failed reply also drops the request to open the
        // window.
        OpenGuildApplyWin = false;  
    }
    /// <summary>
    /// 同意申请
    /// </summary>
    /// <param name="account_id"></param>
    public void AgreeJoinGuild(UInt64 account_id)
    {
        GAMECMD.CTS_GAMECMD_ACCEPT_GUILD_MEMBER_T req = new GAMECMD.CTS_GAMECMD_ACCEPT_GUILD_MEMBER_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.ACCEPT_GUILD_MEMBER;
        // account_id is the applicant's id; the server echoes it back as nMemberID2 in the reply.
        req.nMemberID3 = account_id;


        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_ACCEPT_GUILD_MEMBER_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 同意申请返回
    /// </summary>
    /// <param name="buff"></param>
    public void AgreeJoinGuildRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_ACCEPT_GUILD_MEMBER_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_ACCEPT_GUILD_MEMBER_T>(buff);
        if (rsp.nRst1 == 0)
        {
            // The accepted applicant is removed from the local apply list, and the full member
            // list is fetched again rather than added to locally.
            DeleteFromApplyList(rsp.nMemberID2);
            ReqMyGuildMemberData();
            U3dCmn.SendMessage("Guild/GuildApplyWin", "InitialData", null);
        }
        else if (rsp.nRst1 == (int)GAMECMD.EN_RESULT_TYPE.RESULT_ERROR_MASTER_APPLY_EXCEED_LIMIT)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(300));
        }
    }
    /// <summary>
    /// 拒绝申请
    /// </summary>
    /// <param name="account_id"></param>
    public void RefuseJoinGuild(UInt64 account_id)
    {
        GAMECMD.CTS_GAMECMD_REFUSE_JOIN_GUILD_T req = new GAMECMD.CTS_GAMECMD_REFUSE_JOIN_GUILD_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.REFUSE_JOIN_GUILD;
        // Note this request names the field nAccountID3, while the accept request uses nMemberID3.
        req.nAccountID3 = account_id;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_REFUSE_JOIN_GUILD_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 拒绝申请返回
    /// </summary>
    /// <param name="buff"></param>
    public void RefuseJoinGuildRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_REFUSE_JOIN_GUILD_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_REFUSE_JOIN_GUILD_T>(buff);
        if (rsp.nRst1 == 0)
        {
            // Only the local apply list changes on refuse; the member list is untouched.
            DeleteFromApplyList(rsp.nAccountID2);
            U3dCmn.SendMessage("Guild/GuildApplyWin", "InitialData", null);
        }

    }
    /// <summary>
    /// 在申请列表中删除某项
    /// </summary>
    /// <param name="account_id"></param>
    public void DeleteFromApplyList(UInt64 account_id)
    {
        // Stops at the first entry with this account id. Remove(apply_list[i]) removes the first
        // element equal to that struct, and the break keeps the loop from running past the
        // shortened list. An id not in the list changes nothing.
        for (int i = 0, j = apply_list.Count; i < j; i++)
        {
            if (apply_list[i].nAccountID1 == account_id)
            {
                apply_list.Remove(apply_list[i]);
                break;
            }
        }
    }
    /// <summary>
    /// 踢出帮派
    /// </summary>
    /// <param name="account_id"></param>
    public void FireFromGuild(UInt64 account_id)
    {
        GAMECMD.CTS_GAMECMD_EXPEL_GUILD_MEMBER_T req = new GAMECMD.CTS_GAMECMD_EXPEL_GUILD_MEMBER_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.EXPEL_GUILD_MEMBER;
        // The reply FireFromGuildRst removes the member locally and decrements the member count.
        req.nMemberID3 = account_id;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_EXPEL_GUILD_MEMBER_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 踢出帮派返回
    /// </summary>
    /// <param name="buff"></param>
    public void FireFromGuildRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_EXPEL_GUILD_MEMBER_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_EXPEL_GUILD_MEMBER_T>(buff);
        if (rsp.nRst1 == 0)
        {
            // Updates local state to match the server, without a new member request.
            DeleteFromMemberList(rsp.nMemberID2);

            // Kept in step with member_list by hand; ReqMyGuildMemberDataRst overwrites it from
            // the server's count.
            my_guild_info.nMemberNum10--;

            U3dCmn.SendMessage("Guild/GuildInfoWin", "InitialData", false);
            // Closes the member detail window the expel was issued from, after the info window
            // redraws.
            U3dCmn.SendMessage("Guild/GuildMemberWin", "DismissPanel", null);
        }
        else if (rsp.nRst1 == (int)GAMECMD.EN_RESULT_TYPE.RESULT_ERROR_NOT_HIMSELF)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(189));
        }
        else if (rsp.nRst1 == (int)GAMECMD.EN_RESULT_TYPE.RESULT_ERROR_BIGGER_THAN)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(413));
        }
    }
    /// <summary>
    /// 从帮派中删除
    /// </summary>
    /// <param name="account_id"></param>
    public void DeleteFromMemberList(UInt64 account_id)
    {
        // Same first-match-then-break removal as DeleteFromApplyList; an unknown id changes
        // nothing.
        for (int i = 0, j = member_list.Count; i < j; i++)
        {
            if (member_list[i].nAccountID1 == account_id)
            {
                member_list.Remove(member_list[i]);
                break;
            }
        }
    }
    /// <summary>
    /// 成员列表排序
    /// </summary>
    /// <param name="member1"></param>
    /// <param name="member2"></param>
    /// <returns></returns>
    public int SortMemberList(GAMECMD.GuildMemberUnit member1, GAMECMD.GuildMemberUnit member2)
    {
        // Lower nPosition4 sorts first. On equal positions, if both nLastLoginTime7 values are at
        // most TimerManager.ONE_DAY_SECOND, higher nDev5 sorts first; otherwise the smaller
        // nLastLoginTime7 sorts first. Example with equal positions: A (login 100, dev 5) and B
        // (login 300, dev 9), both within the limit, give B before A. If C has login 100 and D's
        // login is above the limit, C comes before D.
        int res = 0;
        if (member1.nPosition4 < member2.nPosition4)
        {
            res = -1;
        }
        else if (member1.nPosition4 > member2.nPosition4)
        {
            res = 1;
        }
		else if ((member1.nLastLoginTime7 <= TimerManager.ONE_DAY_SECOND)&&(member2.nLastLoginTime7 <= TimerManager.ONE_DAY_SECOND)) 
		{
			if (member1.nDev5 > member2.nDev5) 
			{
				res = -1;
			} 
			else if(member1.nDev5 < member2.nDev5)
			{
				res = 1;
			}
			else
			{
				res = 0;
			}
		}
		else if (member1.nLastLoginTime7 < member2.nLastLoginTime7) 
		{
			res = -1;
		} 
		else if(member1.nLastLoginTime7 > member2.nLastLoginTime7)
		{
			res = 1;
		}
        return res;
    }
    /// <summary>
    /// 退出帮派
    /// </summary>
    public void QuitGuild()
    {
        // Only shows a confirmation popup; SureQuitGuild is passed as its callback and sends the
        // exit request.
        string warn_msg = U3dCmn.GetWarnErrTipFromMB(185);
        PopConfirmWin.instance.ShowPopWin(warn_msg, SureQuitGuild);
    }
    /// <summary>
    /// 确认退出帮派
    /// </summary>
    /// <param name="obj"></param>
    public void SureQuitGuild(GameObject obj)
    {
        // The GameObject parameter comes from the popup callback and is not read.
        GAMECMD.CTS_GAMECMD_EXIT_GUILD_T req = new GAMECMD.CTS_GAMECMD_EXIT_GUILD_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.EXIT_GUILD;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_EXIT_GUILD_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 确认退出帮派返回
    /// </summary>
    /// <param name="buff"></param>
    public void QuitGuildRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_EXIT_GUILD_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_EXIT_GUILD_T>(buff);
        if (rsp.nRst1 == 0)
        {
            // Drops every local trace of membership (id, name, tech map, guild info) and closes
            // the info window. BeFiredFromGuild and DismissGuildRst run the same steps.
            CommonData.player_online_info.AllianceID = 0;
            CommonData.player_online_info.AllianceName = string.Empty;
            guild_tech_map.Clear();
            my_guild_info = new GAMECMD.GuildUnit();
            U3dCmn.SendMessage("Guild/GuildInfoWin", "DismissPanel", null);
            // UploadArmyShadow is also called after being kicked, joining, dismissing and tech
            // donation, so it follows each change of guild or guild tech.
            SoldierManager.instance.UploadArmyShadow();
        }
        else if (rsp.nRst1 == (int)GAMECMD.EN_RESULT_TYPE.RESULT_ERROR_CHIEF_CANNOT_LEAVE_GUILD)
        {
            // Leaving fails with its own warning for the chief and for RESULT_ERROR_BIGGER_THAN;
            // other codes show nothing.
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(188));
        }
        else if (rsp.nRst1 == (int)GAMECMD.EN_RESULT_TYPE.RESULT_ERROR_BIGGER_THAN)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(412));
        }
    }
    /// <summary>
    /// 被踢返回
    /// </summary>
    /// <param name="buff"></param>
    public void BeFiredFromGuild(byte[] buff)
    {
        // Pushed by the server with no result code; the buffer is not read, and local state is
        // reset exactly as on a successful quit.
        CommonData.player_online_info.AllianceID = 0;
        CommonData.player_online_info.AllianceName = string.Empty;
        guild_tech_map.Clear();
        my_guild_info = new GAMECMD.GuildUnit();
        U3dCmn.SendMessage("Guild/GuildInfoWin", "DismissPanel", null);
        SoldierManager.instance.UploadArmyShadow();
    }
    /// <summary>
    /// 更改职位返回
    /// </summary>
    /// <param name="buff"></param>
    public void BeChangedPost(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_NEW_GUILD_POSITION_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_NEW_GUILD_POSITION_T>(buff);
        // Only the player's own position is patched; member_list is not reloaded here.
        my_guild_info.nSelfPosition13 = rsp.nPosition1;
        
        U3dCmn.SendMessage("Guild/GuildInfoWin", "InitialData", false);
    }
    /// <summary>
    /// 申请通过返回
    /// </summary>
    /// <param name="buff"></param>
    public void BeAgreedApply(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_IN_GUILD_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_IN_GUILD_T>(buff);
        // The guild id from the push is stored locally before the follow-up requests, so
        // ReqMyGuildDataRst and ReqGuildTechInfoRst arrive for the new guild.
        my_guild_info.nGuildID1 = rsp.nGuildID1;
        CommonData.player_online_info.AllianceID = rsp.nGuildID1;  
        // false keeps the donate window closed. OpenGuildInfoWin is not set, so ReqMyGuildDataRst
        // only stores the data.
        ReqGuildTechInfo(false);
        ReqMyGuildData();
        SoldierManager.instance.UploadArmyShadow();
    }
    /// <summary>
    /// 解散帮派
    /// </summary>
    public void DismissGuild()
    {
        // Like QuitGuild, this shows a confirmation and leaves the request to the callback
        // SureDismissGuild.
        string warn_msg = U3dCmn.GetWarnErrTipFromMB(186);
        PopConfirmWin.instance.ShowPopWin(warn_msg, SureDismissGuild);
    }
    /// <summary>
    /// 确认解散帮派
    /// </summary>
    public void SureDismissGuild(GameObject obj)
    {
        GAMECMD.CTS_GAMECMD_DISMISS_GUILD_T req = new GAMECMD.CTS_GAMECMD_DISMISS_GUILD_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.DISMISS_GUILD;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_DISMISS_GUILD_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 确认解散帮派返回
    /// </summary>
    /// <param name="buff"></param>
    public void DismissGuildRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_DISMISS_GUILD_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_DISMISS_GUILD_T>(buff);
        if (rsp.nRst1 == 0)
        {
            // Same local reset as a successful quit, in a slightly different order of the same
            // steps.
            my_guild_info = new GAMECMD.GuildUnit();
            CommonData.player_online_info.AllianceID = 0;
            CommonData.player_online_info.AllianceName = string.Empty;
            guild_tech_map.Clear();
            U3dCmn.SendMessage("Guild/GuildInfoWin", "DismissPanel", null);
            SoldierManager.instance.UploadArmyShadow();
        }
        else if (rsp.nRst1 == (int)GAMECMD.EN_RESULT_TYPE.RESULT_ERROR_BIGGER_THAN)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(411));
        }
    }
    /// <summary>
    /// 帮主转让
    /// </summary>
    /// <param name="szname"></param>
    public void AbdicateChief(byte[] szname)
    {
        GAMECMD.CTS_GAMECMD_ABDICATE_GUILD_T req = new GAMECMD.CTS_GAMECMD_ABDICATE_GUILD_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.ABDICATE_GUILD;
        // The new chief is named by a raw byte array from the caller, not converted from a string
        // here.
        req.szMemberName4 = szname;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_ABDICATE_GUILD_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 帮主转让返回
    /// </summary>
    /// <param name="buff"></param>
    public void AbdicateChiefRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_ABDICATE_GUILD_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_ABDICATE_GUILD_T>(buff);
        if (rsp.nRst1 == 0)
        {
            // After handing over, the player is set locally to POSITION_MEMBER and both the member
            // and info windows are closed.
            my_guild_info.nSelfPosition13 = (uint)GAMECMD.EN_GUILD_POSITION.POSITION_MEMBER;
            U3dCmn.SendMessage("Guild/GuildMemberWin", "DismissPanel", null);
            U3dCmn.SendMessage("Guild/GuildInfoWin", "DismissPanel", null);
        }
        else if (rsp.nRst1 == (int)GAMECMD.EN_RESULT_TYPE.RESULT_ERROR_ABDICATE_PERMISSION)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(187));
        }
    }
    /// <summary>
    /// 设置职位
    /// </summary>
    /// <param name="member_id"></param>
    /// <param name="post"></param>
    public void SetPost(UInt64 member_id,uint post)
    {
        GAMECMD.CTS_GAMECMD_SET_GUILD_POSITION_T req = new GAMECMD.CTS_GAMECMD_SET_GUILD_POSITION_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.SET_GUILD_POSITION;
        req.nMemberID3 = member_id;
        // post is a GAMECMD position value given as a uint; the server echoes the member and
        // position back in the reply.
        req.nPosition4 = post;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_SET_GUILD_POSITION_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 设置职位返回
    /// </summary>
    /// <param name="buff"></param>
    public void SetPostRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_SET_GUILD_POSITION_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_SET_GUILD_POSITION_T>(buff);
        if (rsp.nRst1 == 0)
        {
            // The member's position is changed locally, then the member window closes and the info
            // window redraws.
            ModifyPost(rsp.nMemberID2, rsp.nPosition3);

            U3dCmn.SendMessage("Guild/GuildMemberWin", "DismissPanel", null);
            U3dCmn.SendMessage("Guild/GuildInfoWin", "InitialData",false);
        }
        else if (rsp.nRst1 == (int)GAMECMD.EN_RESULT_TYPE.RESULT_ERROR_MASTER_INVALID_OPTIONS)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(193));
        }
    }
    /// <summary>
    /// 更改成员列表的某一项中的职位
    /// </summary>
    /// <param name="account_id"></param>
    /// <param name="post"></param>
    private void ModifyPost(UInt64 account_id, uint post)
    {
        // Writes the new position into the first entry with this account id. The struct copy is
        // stored back by index, and the list is not sorted again afterwards.
        for (int i = 0, j = member_list.Count; i < j; i++)
        {
            if (member_list[i].nAccountID1 == account_id)
            {
                GAMECMD.GuildMemberUnit member = member_list[i];
                member.nPosition4 = post;
                member_list[i] = member;
                break;
            }
        }
    }
    /// <summary>
    /// 保存帮派宣言
    /// </summary>
    /// <param name="content"></param>
    public void SaveGuildIntro(string content)
    {
        // Kept so the reply can apply the same text to my_guild_info once the server accepts it.
        GuildIntro = content;
        GAMECMD.CTS_GAMECMD_SET_GUILD_INTRO_T req = new GAMECMD.CTS_GAMECMD_SET_GUILD_INTRO_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.SET_GUILD_INTRO;
        req.szIntroduction4 = DataConvert.StrToBytes(content);
        // nLen3 is the byte length after conversion, not the character count of content.
        req.nLen3 = req.szIntroduction4.Length;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_SET_GUILD_INTRO_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 保存帮派宣言返回
    /// </summary>
    /// <param name="buff"></param>
    public void SaveGuildIntroRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_SET_GUILD_INTRO_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_SET_GUILD_INTRO_T>(buff);
        if (rsp.nRst1 == 0)
        {
            // The intro is applied locally only after success; a failed save leaves my_guild_info
            // unchanged.
            instance.my_guild_info.szIntro16 = DataConvert.StrToBytes(GuildIntro);
            U3dCmn.SendMessage("Guild/GuildInfoWin", "InitialData",false);
            U3dCmn.SendMessage("Guild/GuildIntroWin", "DismissPanel", null);
        }
    }
    /// <summary>
    /// 请求帮派科技
    /// </summary>
    public void ReqGuildTechInfo(bool open_donate_win)
    {
        // Set before sending so ReqGuildTechInfoRst knows whether to open the donate window; the
        // reply clears it after opening.
        OpenDonateWin = open_donate_win;
        GAMECMD.CTS_GAMECMD_GET_GUILD_TECH_T req = new GAMECMD.CTS_GAMECMD_GET_GUILD_TECH_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.GET_GUILD_TECH;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_GUILD_TECH_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 请求帮派科技返回
    /// </summary>
    /// <param name="buff"></param>
    public void ReqGuildTechInfoRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_GUILD_TECH_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_GUILD_TECH_T>(buff);
        if (rsp.nRst1 == 0)
        {
            // Guild level and development are taken from the header before the body is checked.
            my_guild_info.nLevel12 = rsp.nGuildLevel2;
            my_guild_info.nDev7 = rsp.nGuildDev3;

            int rsp_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_GUILD_TECH_T>();
            int len = buff.Length - rsp_size;

            // The body holds nGuildTechUnitNum4 tech records followed by nResDonationNum5 donation
            // records. For example, 3 tech units of size T and 2 donations of size R require a
            // body of exactly 3T + 2R bytes.
            int tech_len = U3dCmn.GetSizeofSimpleStructure<GAMECMD.GuildTechUnit>() * (int)rsp.nGuildTechUnitNum4;
            int donte_len = U3dCmn.GetSizeofSimpleStructure<GAMECMD.GuildResDonationUnit>() * (int)rsp.nResDonationNum5;

            // If the sizes do not add up, both maps keep their old contents, while level and dev
            // above are already updated and the donate window can still open below.
            if (tech_len + donte_len == len)
            {
                byte[] tech_single = new byte[tech_len];
                System.Array.Copy(buff, rsp_size, tech_single, 0, tech_len);
                GAMECMD.GuildTechUnit[] tech_info = DataConvert.ByteToStructArray<GAMECMD.GuildTechUnit>(tech_single, (int)rsp.nGuildTechUnitNum4);

                guild_tech_map.Clear();
                for (int i = 0; i < tech_info.Length; i++)
                {
                    // Hashtable.Add throws on a key already present, so each nExcelID1 must be
                    // unique within one reply; Clear above removes entries from earlier replies.
                    guild_tech_map.Add(tech_info[i].nExcelID1, tech_info[i]);
                }

                byte[] donation_single = new byte[donte_len];
                // Donation records start right after the tech block, at the header size plus
                // tech_len.
                System.Array.Copy(buff, rsp_size + tech_len, donation_single, 0, donte_len);
                GAMECMD.GuildResDonationUnit[] donation_info = DataConvert.ByteToStructArray<GAMECMD.GuildResDonationUnit>(donation_single, (int)rsp.nResDonationNum5);

                guild_donation_map.Clear();
                for (int i = 0; i < donation_info.Length; i++)
                {
                    guild_donation_map.Add(donation_info[i].nResType1, donation_info[i]);
                }
            }

            // Runs on any successful reply, even when the body sizes did not match.
            if (OpenDonateWin)
            {
                GameObject window = GuildDonateWin.OpenWindow();
                if (window != null)
                {
                    GuildDonateWin donate_win = window.GetComponent<GuildDonateWin>();
                    donate_win.InitialData();
                }
                OpenDonateWin = false;
            }
        }
    }
    /// <summary>
    /// 捐献帮派升级
    /// </summary>
    /// <param name="res_type"></param>
    /// <param name="use_diamond"></param>
    public void DonateGuildUpgrade(uint res_type, byte use_diamond)
    {
        GAMECMD.CTS_GAMECMD_GUILD_DONATE_T req = new GAMECMD.CTS_GAMECMD_GUILD_DONATE_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.GUILD_DONATE;
        req.nResType3 = res_type;
        req.bUseDiamond4 = use_diamond;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GUILD_DONATE_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 捐献帮派升级返回
    /// </summary>
    /// <param name="buff"></param>
    public void DonateGuildUpgradeRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GUILD_DONATE_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GUILD_DONATE_T>(buff);
        if (rsp.nRst1 == 0)
        { 
            // Bumps the local donation count for this resource type before the costs are deducted.
            ModifyResDonateNum(rsp.nResType2);

            // A diamond donation subtracts nDiamond8 diamonds; otherwise nResCost7 of the donated
            // resource is subtracted.
            if (rsp.bUseDiamond3 == 1)
            {
                PlayerInfoManager.instance.SubDiamonds(rsp.nDiamond8);
            }
            else
            {
                PlayerInfoManager.instance.SubRes(rsp.nResType2, rsp.nResCost7);
            }
            // Level and dev come from the reply's current values, not from adding nDevAdd4
            // locally.
            my_guild_info.nLevel12 = rsp.nLevelCur6;
            my_guild_info.nDev7 = rsp.nDevCur5;

            // Collects the count of MEDAL items granted. If MEDAL appeared twice, the later
            // entry's count would win.
            uint num = 0;
            int rsp_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GUILD_DONATE_T>();
            int len = buff.Length - rsp_size;
            byte[] item_single = new byte[len];
            System.Array.Copy(buff, rsp_size, item_single, 0, len);
            // The reward items follow the header; nItemUnitNum9 gives their count, and each is
            // added to the inventory.
            GAMECMD.ItemUnit[] item_info = DataConvert.ByteToStructArray<GAMECMD.ItemUnit>(item_single, (int)rsp.nItemUnitNum9);

            for (int i = 0, j = item_info.Length; i < j; i++)
            {
                ItemsManager.instance.AddItem(item_info[i].nExcelID1, item_info[i].nNum2);
                if (item_info[i].nExcelID1 == (uint)CMNCMD.ItemExcelID.MEDAL) 
                {
                    num = (uint)item_info[i].nNum2;
                }
            }

            U3dCmn.SendMessage("Guild/GuildInfoWin", "InitialData",false);
            U3dCmn.SendMessage("Guild/GuildDonateWin", "InitialData", false);

            // With a medal reward the tip includes both the dev gain and the medal count;
            // otherwise only the dev gain.
            if (num > 0)
            {
                U3dCmn.ShowPromptWindow(false, string.Format(U3dCmn.GetWarnErrTipFromMB(195), rsp.nDevAdd4, num));
            }
            else
            {
                U3dCmn.ShowPromptWindow(false, string.Format(U3dCmn.GetWarnErrTipFromMB(196), rsp.nDevAdd4));
            }

        }
        else if (rsp.nRst1 == (int)GAMECMD.EN_RESULT_TYPE.RESULT_GUILD_DONATE_MAX_TIMES)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(474));
        }
        else if(rsp.nRst1 == (int)GAMECMD.EN_RESULT_TYPE.RESULT_ERROR_NOT_ENOUGH_DIAMOND)
        {
            // Running out of diamonds opens the recharge prompt instead of a warning window.
            U3dCmn.ShowRechargePromptWindow();
        }
    }
    /// <summary>
    /// 修改捐献某类资源的次数
    /// </summary>
    /// <param name="res_type"></param>
    public void ModifyResDonateNum(uint res_type)
    {
        // Only an existing entry is bumped; a resource type missing from the map is ignored. The
        // struct is read out, changed and stored back.
        if(guild_donation_map.Contains(res_type))
        {
            GAMECMD.GuildResDonationUnit don_info = (GAMECMD.GuildResDonationUnit)guild_donation_map[res_type];
            don_info.nTimes2++;
            guild_donation_map[res_type] = don_info;
        }
    }
    /// <summary>
    /// 捐献帮派科技
    /// </summary>
    /// <param name="tech_id"></param>
    /// <param name="res_type"></param>
    /// <param name="use_diamond"></param>
    public void DonateGuildTech(UInt32 tech_id, uint res_type, byte use_diamond)
    {
        GAMECMD.CTS_GAMECMD_GUILD_DONATE_TECH_T req = new GAMECMD.CTS_GAMECMD_GUILD_DONATE_TECH_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.GUILD_DONATE_TECH;
        req.nResType3 = res_type;
        req.nExcelID4 = tech_id;
        req.bUseDiamond5 = use_diamond;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GUILD_DONATE_TECH_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 捐献帮派科技返回
    /// </summary>
    /// <param name="buff"></param>
    public void DonateGuildTechRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GUILD_DONATE_TECH_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GUILD_DONATE_TECH_T>(buff);
        if (rsp.nRst1 == 0)
        {
            // Donation count and the tech's new level/dev are patched locally from the reply
            // before costs are deducted.
            ModifyResDonateNum(rsp.nResType2);
            ModiyGuildTech(rsp.nExcelID3, rsp.nLevelCur7, rsp.nDevCur6);
            // Same diamond-or-resource deduction as DonateGuildUpgradeRst, using this reply's
            // nDiamond9 and nResCost8 fields.
            if (rsp.bUseDiamond4 == 1)
            {
                PlayerInfoManager.instance.SubDiamonds(rsp.nDiamond9);
            }
            else
            {
                PlayerInfoManager.instance.SubRes(rsp.nResType2, rsp.nResCost8);
            }
            // Guild tech can change troop values, so the army data is uploaded again after each
            // successful tech donation.
            SoldierManager.instance.UploadArmyShadow();


            // Same MEDAL counting and prompt choice as DonateGuildUpgradeRst, here with nDevAdd5
            // as the dev gain.
            uint num = 0;
            int rsp_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GUILD_DONATE_TECH_T>();
            int len = buff.Length - rsp_size;
            byte[] item_single = new byte[len];
            System.Array.Copy(buff, rsp_size, item_single, 0, len);
            GAMECMD.ItemUnit[] item_info = DataConvert.ByteToStructArray<GAMECMD.ItemUnit>(item_single, (int)rsp.nItemUnitNum10);

            for (int i = 0, j = item_info.Length; i < j; i++)
            {
                ItemsManager.instance.AddItem(item_info[i].nExcelID1, item_info[i].nNum2);
                if (item_info[i].nExcelID1 == (uint)CMNCMD.ItemExcelID.MEDAL)
                {
                    num = (uint)item_info[i].nNum2;
                }
            }

            U3dCmn.SendMessage("Guild/GuildInfoWin", "InitialData", false);
            U3dCmn.SendMessage("Guild/GuildDonateWin", "InitialData", false);

            if (num > 0)
            {
                U3dCmn.ShowPromptWindow(false, string.Format(U3dCmn.GetWarnErrTipFromMB(195), rsp.nDevAdd5, num));
            }
            else
            {
                U3dCmn.ShowPromptWindow(false, string.Format(U3dCmn.GetWarnErrTipFromMB(196), rsp.nDevAdd5));
            }
        }
        else if (rsp.nRst1 == (int)GAMECMD.EN_RESULT_TYPE.RESULT_ERROR_NOT_ENOUGH_DIAMOND)
        {
            U3dCmn.ShowRechargePromptWindow();
        }
        else if (rsp.nRst1 == (int)GAMECMD.EN_RESULT_TYPE.RESULT_ERROR_USER_NOT_REACH_REQUIREMENT)
        {
            U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(200));
        }
        else 
        {
            // Failure codes with no matching branch are only written to the Unity console.
            print("sub_msg" + rsp.nRst1);
        }
    }
    /// <summary>
    /// 修改帮派科技信息
    /// </summary>
    /// <param name="tech_id"></param>
    /// <param name="level"></param>
    /// <param name="dev"></param>
    public void ModiyGuildTech(uint tech_id, uint level, uint dev)
    {
        // Only an existing tech entry is updated; the struct copy is changed and written back
        // under the same key.
        if (guild_tech_map.Contains(tech_id))
        {
            GAMECMD.GuildTechUnit tech_info = (GAMECMD.GuildTechUnit)guild_tech_map[tech_id];
            tech_info.nLevel2 = level;
            tech_info.nDev3 = dev;
            guild_tech_map[tech_id] = tech_info;
        }
    }
    /// <summary>
    /// 获取帮派科技的信息
    /// </summary>
    /// <param name="tech_id">帮派科技id</param>
    /// <returns></returns>
    public GAMECMD.GuildTechUnit GetGuildTechInfo(uint tech_id)
    {
        // Starts from a default struct, so an unknown tech id returns all-default fields instead
        // of throwing.
        GAMECMD.GuildTechUnit tech_info;
        tech_info = new GAMECMD.GuildTechUnit();
        if (guild_tech_map.Contains(tech_id))
        {
            tech_info = (GAMECMD.GuildTechUnit)guild_tech_map[tech_id];
        }
        return tech_info;
    }
    /// <summary>
    /// 获取最大id
    /// </summary>
    public void GetCommentMaxID()
    {
        GAMECMD.CTS_GAMECMD_GET_GUILD_COMMENT_MAX_ID_T req = new GAMECMD.CTS_GAMECMD_GET_GUILD_COMMENT_MAX_ID_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.GET_GUILD_COMMENT_MAX_ID;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_GUILD_COMMENT_MAX_ID_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 获取最大id返回
    /// </summary>
    /// <param name="buff"></param>
    public void GetCommentMaxIDRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_GUILD_COMMENT_MAX_ID_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_GUILD_COMMENT_MAX_ID_T>(buff);
        if (rsp.nRst1 == 0)
        {
            // Stored for GuildInfoWin's RefreshCommentWarn, which is told to redraw next.
            comment_max_id = rsp.nMaxID2;
            U3dCmn.SendMessage("Guild/GuildInfoWin", "RefreshCommentWarn", null);
        }
    }
    /// <summary>
    /// 获取帮派留言
    /// </summary>
    /// <param name="page"></param>
    /// <param name="pagesize"></param>
    public void GetComment(uint page, uint pagesize)
    {
        GAMECMD.CTS_GAMECMD_GET_GUILD_COMMENT_T req = new GAMECMD.CTS_GAMECMD_GET_GUILD_COMMENT_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.GET_GUILD_COMMENT;
        // The page and page size go straight to the server; GetCommentRst stores the total count
        // and replaces guild_comment_list.
        req.nPage3 = page;
        req.nPageSize4 = pagesize;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_GUILD_COMMENT_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 获取帮派留言返回
    /// </summary>
    /// <param name="buff"></param>
    public void GetCommentRst(byte[] buff)
    {

        GAMECMD.STC_GAMECMD_GET_GUILD_COMMENT_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_GUILD_COMMENT_T>(buff);

        if (rsp.nRst1 == 0)
        {
            total_comment_num = rsp.nTotalNum2;
            int rsp_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_GUILD_COMMENT_T>();
            int len = buff.Length - rsp_size;
            byte[] msg_array = new byte[len];
            System.Array.Copy(buff, rsp_size, msg_array, 0, len);
            // nNum3 is the number of comments in this page.
            GAMECMD.GuildComment[] comment_info = DataConvert.ByteToStructArray<GAMECMD.GuildComment>(msg_array, (int)rsp.nNum3);

            guild_comment_list.Clear();
            for (int i = 0, j = comment_info.Length; i < j; i++)
            {
                guild_comment_list.Add(comment_info[i]);

                // comment_max_id only rises. For example, with a stored 40 and a page holding ids
                // 38, 41 and 45, it ends at 45.
                if (guild_comment_list[i].nID4 > comment_max_id)
                {
                    comment_max_id = guild_comment_list[i].nID4;
                }
            }

            // The id is stored as an int, since PlayerPrefs only has SetInt for integers.
            PlayerPrefs.SetInt("GuildCommentID", (int)instance.comment_max_id);

            // Normally the comment window reloads fully; after a delete it only refreshes, and the
            // flag is set back for next time.
            if (reset_comment)
            { 
                U3dCmn.SendMessage("Guild/GuildCommentWin", "InitialData", null);
            }
            else
            {
                U3dCmn.SendMessage("Guild/GuildCommentWin", "RefreshData", null);
                reset_comment = true;
            }
        }
    }
    /// <summary>
    /// 添加留言
    /// </summary>
    /// <param name="comment"></param>
    public void AddComment(string comment)
    {
        GAMECMD.CTS_GAMECMD_ADD_GUILD_COMMENT_T req = new GAMECMD.CTS_GAMECMD_ADD_GUILD_COMMENT_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.ADD_GUILD_COMMENT;
        req.szText4 = DataConvert.StrToBytes(comment);
        // nTextLen3 is the byte length of the converted text.
        req.nTextLen3 = req.szText4.Length;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_ADD_GUILD_COMMENT_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 添加留言返回
    /// </summary>
    /// <param name="buff"></param>
    public void AddCommentRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_ADD_GUILD_COMMENT_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_ADD_GUILD_COMMENT_T>(buff);

        if (rsp.nRst1 == 0)
        {
            U3dCmn.SendMessage("Guild/GuildWriteCommentWin", "DismissPanel", null);
            // Instead of adding the comment locally, the comment window is told to fetch its data
            // again, which comes back through GetCommentRst.
            U3dCmn.SendMessage("Guild/GuildCommentWin", "GetCommentData", null);
        }
    }
    /// <summary>
    /// 删除留言
    /// </summary>
    /// <param name="ID"></param>
    public void DeleteComment(uint ID)
    {
        GAMECMD.CTS_GAMECMD_DEL_GUILD_COMMENT_T req = new GAMECMD.CTS_GAMECMD_DEL_GUILD_COMMENT_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.DEL_GUILD_COMMENT;
        // ID is a comment's nID4 as received in GuildComment records.
        req.nID3 = ID;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_DEL_GUILD_COMMENT_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 删除留言返回
    /// </summary>
    /// <param name="buff"></param>
    public void DeleteCommentRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_DEL_GUILD_COMMENT_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_DEL_GUILD_COMMENT_T>(buff);

        if (rsp.nRst1 == 0)
        {
            // Makes the re-fetch triggered next go through RefreshData rather than InitialData.
            reset_comment = false;
            U3dCmn.SendMessage("Guild/GuildWriteCommentWin", "DismissPanel", null);
            U3dCmn.SendMessage("Guild/GuildCommentWin", "GetCommentData", null);
        }
    }
    /// <summary>
    /// 获取联盟战情
    /// </summary>
    public void GetAllianceWarSitutation()
    {
        GAMECMD.CTS_GAMECMD_GET_GUILD_COMBAT_STATUS_T req = new GAMECMD.CTS_GAMECMD_GET_GUILD_COMBAT_STATUS_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.GET_GUILD_COMBAT_STATUS;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_GUILD_COMBAT_STATUS_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 获取联盟战情返回
    /// </summary>
    /// <param name="buff"></param>
    public void GetAllianceWarSitutationRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_GUILD_COMBAT_STATUS_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_GUILD_COMBAT_STATUS_T>(buff);
        if (rsp.nRst1 == 0)
        {
            int rsp_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_GUILD_COMBAT_STATUS_T>();
            int len = buff.Length - rsp_size;
            byte[] msg_array = new byte[len];
            System.Array.Copy(buff, rsp_size, msg_array, 0, len);

            // nNum2 is the number of GuildCombatStatus records that follow.
            GAMECMD.GuildCombatStatus[] war_info = DataConvert.ByteToStructArray<GAMECMD.GuildCombatStatus>(msg_array, (int)rsp.nNum2);

            war_situation_list.Clear();
            for (int i = 0, j = war_info.Length; i < j; i++)
            {
                war_situation_list.Add(war_info[i]);
            }

            // A reply with no entries clears the war flag and updates the info window's prompt.
            // The war situation window opens in every successful reply, empty or not.
            if(rsp.nNum2 <= 0)
            {
                war_situation = false;
                U3dCmn.SendMessage("Guild/GuildInfoWin", "RefreshWarSituationPrompt", null);
            }
            GuildWarSituationWin.OpenWindow();
        }
    }
    /// <summary>
    /// 获取是否联盟战状态
    /// </summary>
    public void GetWarSituationStatus()
    {
        GAMECMD.CTS_GAMECMD_IS_GUILD_MEMBER_IN_COMBAT_T req = new GAMECMD.CTS_GAMECMD_IS_GUILD_MEMBER_IN_COMBAT_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.IS_GUILD_MEMBER_IN_COMBAT;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_IS_GUILD_MEMBER_IN_COMBAT_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 获取是否联盟战状态返回
    /// </summary>
    /// <param name="buff"></param>
    public void GetWarSituationStatusRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_IS_GUILD_MEMBER_IN_COMBAT_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_IS_GUILD_MEMBER_IN_COMBAT_T>(buff);
        // bInCombat1 equal to 1 sets the flag; any other value clears it, and the info window's
        // prompt is refreshed in both cases.
        if (rsp.bInCombat1 == 1)
        {
            war_situation = true;
        }
        else
        {
            war_situation = false;
        }
        U3dCmn.SendMessage("Guild/GuildInfoWin", "RefreshWarSituationPrompt", null);
    }
    /// <summary>
    /// 联盟战提示
    /// </summary>
    /// <param name="buff"></param>
    public void AllianceWarSitutationNotify(byte[] buff)
    {
        // A server push sets the flag without a query; the buffer is not read.
        war_situation  = true;
        U3dCmn.SendMessage("Guild/GuildInfoWin", "RefreshWarSituationPrompt", null);
    }
    /// <summary>
    /// 是否有联盟福利
    /// </summary>
    public void GetGiftStatus()
    {
        GAMECMD.CTS_GAMECMD_CAN_FETCH_RECHARGE_GUILD_AWARD_T req = new GAMECMD.CTS_GAMECMD_CAN_FETCH_RECHARGE_GUILD_AWARD_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.CAN_FETCH_RECHARGE_GUILD_AWARD;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_CAN_FETCH_RECHARGE_GUILD_AWARD_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 是否有联盟福利返回
    /// </summary>
    /// <param name="buff"></param>
    public void GetGiftStatusRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_CAN_FETCH_RECHARGE_GUILD_AWARD_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CAN_FETCH_RECHARGE_GUILD_AWARD_T>(buff);
        // bCanFetch2 equal to 1 means an award can be fetched. The result is read without a check
        // on nRst1.
        if (rsp.bCanFetch2 == 1)
        {
            gift_claim = true;
        }
        else
        {
            gift_claim = false;
        }
        U3dCmn.SendMessage("Guild/GuildInfoWin", "RefreshGiftPrompt", null);

    }
    /// <summary>
    /// 获取联盟福利列表
    /// </summary>
    public void GetGiftList(bool openwin)
    {
        GAMECMD.CTS_GAMECMD_GET_RECHARGE_GUILD_AWARD_T req = new GAMECMD.CTS_GAMECMD_GET_RECHARGE_GUILD_AWARD_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.GET_RECHARGE_GUILD_AWARD;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_RECHARGE_GUILD_AWARD_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);

        // Set after sending; GetGiftListRst reads it to decide whether to open GuildGiftWin.
        OpenGuildGiftWin = openwin;
    }
    /// <summary>
    /// 获取联盟福利列表返回
    /// </summary>
    /// <param name="buff"></param>
    public void GetGiftListRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_RECHARGE_GUILD_AWARD_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_RECHARGE_GUILD_AWARD_T>(buff);
        if (rsp.nRst1 == 0)
        {
            int rsp_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_RECHARGE_GUILD_AWARD_T>();
            int len = buff.Length - rsp_size;
            byte[] info_arry = new byte[len];
            System.Array.Copy(buff, rsp_size, info_arry, 0, len);

            // nNum2 is the number of RechargeGuildAward records after the header.
            GAMECMD.RechargeGuildAward[] gift_info = DataConvert.ByteToStructArray<GAMECMD.RechargeGuildAward>(info_arry, rsp.nNum2);

            gift_list.Clear();

            // Reset before the loop so it ends true only when this reply holds at least one award
            // with bFetched3 == 0.
            have_gift = false;
            for (int i = 0, j = gift_info.Length; i < j; i++)
            {
                gift_list.Add(gift_info[i]);

                if (gift_info[i].bFetched3 == 0)
                {
                    have_gift = true;
                }
            }

            // OpenGuildGiftWin keeps its value until the next GetGiftList call sets it again.
            if (OpenGuildGiftWin)
            {
                GuildGiftWin.OpenWindow();             
            }
        }
    }
    /// <summary>
    /// 领取联盟福利
    /// </summary>
    public void ClaimAllianceGift(UInt64 event_id)
    {
        GAMECMD.CTS_GAMECMD_FETCH_RECHARGE_GUILD_AWARD_T req = new GAMECMD.CTS_GAMECMD_FETCH_RECHARGE_GUILD_AWARD_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.FETCH_RECHARGE_GUILD_AWARD;
        req.nEventID3 = event_id;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_FETCH_RECHARGE_GUILD_AWARD_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 领取联盟福利返回
    /// </summary>
    /// <param name="buff"></param>
    public void ClaimAllianceGiftRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_FETCH_RECHARGE_GUILD_AWARD_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_FETCH_RECHARGE_GUILD_AWARD_T>(buff);
        if (rsp.nRst1 == 0)
        {
            int rsp_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_FETCH_RECHARGE_GUILD_AWARD_T>();
            int len = buff.Length - rsp_size;
            byte[] item_info_arry = new byte[len];
            System.Array.Copy(buff, rsp_size, item_info_arry, 0, len);

            // nItemUnitNum3 is the number of reward items after the header; each is added to the
            // inventory.
            GAMECMD.ItemUnit[] item_info = DataConvert.ByteToStructArray<GAMECMD.ItemUnit>(item_info_arry, (int)rsp.nItemUnitNum3);

            for (int i = 0; i < item_info.Length; i++)
            {
                ItemsManager.instance.AddItem(item_info[i].nExcelID1, item_info[i].nNum2);

                print(item_info[i].nExcelID1 + "--" + item_info[i].nNum2);
            }

            // Only the first item is handed to GuildGiftWin for the result display; an empty item
            // list skips it.
            if (item_info.Length > 0)
            {
                GuildGiftWin.claim_item_info = item_info[0];
                U3dCmn.SendMessage("Guild/GuildGiftWin", "ShowGiftResult", null);
            }

            // Marks the event fetched locally so the list and the prompt update without a new
            // request.
            SetAllianceGiftClaim(rsp.nEventID2);
        }
    }
    /// <summary>
    /// 设置联盟福利已经领取
    /// </summary>
    /// <param name="event_id"></param>
    public void SetAllianceGiftClaim(UInt64 event_id)
    {
        // Marks each matching award as fetched (writing the struct back), then sets gift_claim to
        // whether any award, the updated ones included, still has bFetched3 == 0.
        bool claim = false;
        for (int i = 0; i < gift_list.Count; i++)
        {
            GAMECMD.RechargeGuildAward gift_info = gift_list[i];
            if (gift_info.nEventID1 == event_id)
            {
                gift_info.bFetched3 = 1;
                gift_list[i] = gift_info;
            }
            if (gift_info.bFetched3 == 0)
            {
                claim = true;
            }
        }
        gift_claim = claim;
        U3dCmn.SendMessage("Guild/GuildGiftWin", "InitialData", null);
        U3dCmn.SendMessage("Guild/GuildInfoWin", "RefreshGiftPrompt", null);

    }
    /// <summary>
    /// 设置是否接受联盟福利
    /// </summary>
    /// <param name="send_gift"></param>
    public void SetAllianceGift(byte send_gift)
    {
        GAMECMD.CTS_GAMECMD_SET_IS_RECHARGE_GUILD_AWARD_T req = new GAMECMD.CTS_GAMECMD_SET_IS_RECHARGE_GUILD_AWARD_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.SET_IS_RECHARGE_GUILD_AWARD;
        // send_gift is the raw byte sent to the server; the reply reports the stored setting back.
        req.bIsRechageGuildAward3 = send_gift;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_SET_IS_RECHARGE_GUILD_AWARD_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 设置是否接受联盟福利返回
    /// </summary>
    /// <param name="buff"></param>
    public void SetAllianceGiftRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_SET_IS_RECHARGE_GUILD_AWARD_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_SET_IS_RECHARGE_GUILD_AWARD_T>(buff);
        if (rsp.nRst1 == 0)
        {
            // The static flag follows the server's stored value: 1 maps to true, anything else to
            // false.
            if (rsp.bIsRechageGuildAward2 == 1)
            {
                OpenRechargeGuildGift = true;
            }
            else
            {
                OpenRechargeGuildGift = false;
            }
        }
    }
    /// <summary>
    /// 请求联盟福利
    /// </summary>
    public void ReqControlAllianceGift()
    {
        // Sent once from Start; the reply sets OpenRechargeGuildGift the same way
        // SetAllianceGiftRst does.
        GAMECMD.CTS_GAMECMD_GET_IS_RECHARGE_GUILD_AWARD_T req = new GAMECMD.CTS_GAMECMD_GET_IS_RECHARGE_GUILD_AWARD_T();
        req.nCmd1 = (byte)GAMECMD.CommandType.CMD_GUILD;
        req.nGameCmd2 = (uint)GAMECMD.CMD_GUILD.GET_IS_RECHARGE_GUILD_AWARD;

        TcpMsger.SendLogicData<GAMECMD.CTS_GAMECMD_GET_IS_RECHARGE_GUILD_AWARD_T>(req);
        LoadingManager.instance.AddLoadingCmd((int)req.nGameCmd2);
    }
    /// <summary>
    /// 请求联盟福利返回
    /// </summary>
    /// <param name="buff"></param>
    public void ReqControlAllianceGiftRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_IS_RECHARGE_GUILD_AWARD_T rsp = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_IS_RECHARGE_GUILD_AWARD_T>(buff);
        if (rsp.nRst1 == 0)
        {
            // Same byte-to-bool mapping as SetAllianceGiftRst; a failed reply leaves the flag as
            // it was.
            if (rsp.bIsRechageGuildAward2 == 1)
            {
                OpenRechargeGuildGift = true;
            }
            else
            {
                OpenRechargeGuildGift = false;
            }
        }
    }
}
