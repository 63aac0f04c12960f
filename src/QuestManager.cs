/*
 * Keeps the client's copy of character, building, daily, login-reward and guide quests in step
 * with the game server over TCP. Each action has a request method and a matching ...Rst handler.
 * The request method builds a command struct, sends it through TcpMsger and usually registers a
 * loading command. The handler decodes the server's byte reply with DataConvert, rebuilds lists
 * and counters, then refreshes the claim icon and the quest window. Claim requests store the
 * claimed quest in a field so the reply handler can look up its rewards and show them as text.
 * ReqAllQuest makes the three list replies share one counter so the UI refreshes once, after the
 * last of them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lives on a GameObject so Start can send the first requests. RefreshUI needs both warn icons
/// assigned, and the claim replies need reward_prompt_win.
/// </summary>
public class QuestManager : MonoBehaviour {

    /// <summary>
    /// Number of list replies ReqAllQuest waits for: one each for character, building and daily.
    /// </summary>
    public const int QuestTypeMax = 3;
    /// <summary>
    /// Counts list replies received since ReqAllQuest; reset to zero when it reaches QuestTypeMax.
    /// </summary>
    public int QuestNum = 0;
    /// <summary>
    /// While true, the list reply handlers report to CheckReqAllQuestRst instead of refreshing the
    /// UI themselves.
    /// </summary>
    private bool ReqAll = false;
    public delegate void ReqAllQuestDelegate();
    public static ReqAllQuestDelegate ReqAllQuestFunc = null;


	/// <summary>
	/// Written by all three list replies and by the new-finish notices, so it reflects whichever of
	/// them arrived last. RefreshUI shows or hides both warn icons from it.
	/// </summary>
	public bool can_claim_quest = false;

    /// <summary>
    /// Finished-entry counts, rebuilt from scratch by each full list reply; the new-finish notices
    /// mark entries finished without changing these counts.
    /// </summary>
    public int CharFinishNum = 0;
    public int BuildFinishNum = 0;
    public int DailyFinishNum = 0;
	public int DailyUsedNumToday = 0;
	/// <summary>
	/// True only when some daily entry in the latest daily list reply has bAccepted5 set.
	/// </summary>
	public bool IsAcceptDailyQuest = false;

    public UISprite finish_warn_icon = null;
	public UISprite iphoneX_finish_warn_icon = null;

    public List<GAMECMD.CharQuest> CharQuestList = new List<GAMECMD.CharQuest>();
    public List<GAMECMD.BuildingQuest> BuildQuestList = new List<GAMECMD.BuildingQuest>();
    public List<GAMECMD.DailyQuest> DailyQuestList = new List<GAMECMD.DailyQuest>();


	/// <summary>
	/// Last daily entry with bAccepted5 set. It keeps its old value when the latest reply has no
	/// accepted entry, so check IsAcceptDailyQuest first. Its nStar2 multiplies the diamond cost of
	/// finishing directly.
	/// </summary>
	public GAMECMD.DailyQuest AcceptedDailyQuest = new GAMECMD.DailyQuest();


	/// <summary>
	/// Replaced only when a login reply carries exactly one OnlineQuest; its nType1 is sent with
	/// each login-reward claim.
	/// </summary>
	public GAMECMD.OnlineQuest LoginQuestStatus = new GAMECMD.OnlineQuest();
	/// <summary>
	/// Unclaimed login reward records; each successful claim removes one of them.
	/// </summary>
	public List<GAMECMD.OnlineQuestRecord> LoginQuestRewardList = new List<GAMECMD.OnlineQuestRecord>();


	/// <summary>
	/// Set by GetGuideQuestRst; OpenGuideQuestWin does nothing until its ID is above zero.
	/// </summary>
	private GuideQuestInfo now_quest_info;
    public GuideQuestBar guide_quest_bar;

    public RewardPromptWin reward_prompt_win = null;
	
	/// <summary>
	/// Each claim_ field holds the quest passed to the latest claim request, and the matching reply
	/// handler reads it to look up rewards. A second claim sent before the first reply replaces it.
	/// </summary>
	public GAMECMD.CharQuest claim_char_quest = new GAMECMD.CharQuest();
	public GAMECMD.BuildingQuest claim_building_quest = new GAMECMD.BuildingQuest();
	public GAMECMD.DailyQuest claim_daily_quest = new GAMECMD.DailyQuest();


	/// <summary>
	/// Tells the pending login-reward reply whether to open the reward window.
	/// </summary>
	public bool open_loginreward_win = false;
	/// <summary>
	/// Shown or hidden by ControlLoginRewardAnim, and only once the newbie guide is done.
	/// </summary>
	public GameObject claim_anim = null;




    private static QuestManager mInstance = null;
    /// <summary>
    /// Returns the cached instance, else the first QuestManager found in the scene, else a new one
    /// on a fresh GameObject kept across scene loads. A newly created one has no inspector
    /// references, so its icons and reward window start null.
    /// </summary>
    public static QuestManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(QuestManager)) as QuestManager;
                if (mInstance == null)
                {
                    GameObject obj = new GameObject("QuestManager");
                    DontDestroyOnLoad(obj);
                    mInstance = obj.AddComponent<QuestManager>();
                }
            }
            return mInstance;
        }
    }

    void Awake()
    {
    }

    void OnDestroy()
    {
        // Clears the static only if it points here, so destroying a duplicate leaves the live
        // instance reachable.
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

	// Use this for initialization
	void Start () {
        // Startup requests go without loading indicators and without ReqAll, so each reply
        // refreshes the UI on its own. Daily quests are not fetched here, and the login reply will
        // not open its window.
        ReqCharQuest(false);
        ReqBuildQuest(false);
		ReqContinuesLoginReward(false);
	}
	
	// Update is called once per frame
	void Update () 
    {

	}

    public void ReqAllQuest()
    {
        // Flag and counter are set before sending so that every reply, even a fast one, counts
        // toward the single refresh.
        ReqAll = true;
        QuestNum = 0;
        ReqCharQuest(true);
        ReqBuildQuest(true);
        ReqDailyQuest(true);
    }

    //检查刷新全部任务
    public void CheckReqAllQuestRst()
    {
        // Called once per list reply while ReqAll is set, whether or not that reply succeeded,
        // because the handlers call it outside their success check. Example: character, daily,
        // then building replies raise the count to 1, 2, 3, and the third resets the state and
        // refreshes the UI once.
        QuestNum++;
        if (QuestNum == QuestTypeMax)
        {
            QuestNum = 0;
            ReqAll = false;
            RefreshUI();
        }
    }


    /// <summary>
    /// The request carries only the two command fields; ReqCharQuestRst handles the reply, and the
    /// loading entry is keyed by the same command id.
    /// </summary>
    public void ReqCharQuest(bool show_loading)
    {
        GAMECMD.CTS_GAMECMD_GET_CHAR_QUEST_T ReqMsg;
        ReqMsg.nCmd1 = (byte)GAMECMD.CLIENT_REQUEST_COMMAND.C_GAMECMD_STATE_START;
        ReqMsg.nGameCmd2 = (uint)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_GET_CHAR_QUEST;
        TcpMsger.SendLogicData(ReqMsg);
        if (show_loading)
        {
            LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_GET_CHAR_QUEST);
        }
    }

    /// <summary>
    /// Decodes the fixed header first. A nonzero nRst1 leaves the list, count and claim flag
    /// untouched but still reaches the refresh step at the end.
    /// </summary>
    public void ReqCharQuestRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_CHAR_QUEST_T quest_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_CHAR_QUEST_T>(buff);

        if (quest_rst.nRst1 == 0)
        {
            int size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_CHAR_QUEST_T>();
            // Reads nNum3 CharQuest records placed right after the header, using the header's size
            // as the start offset.
            GAMECMD.CharQuest[] char_quest_array = DataConvert.ByteToStructArrayByOffset<GAMECMD.CharQuest>(buff, (int)quest_rst.nNum3, size);


            // List and count are rebuilt, not merged, so entries missing from this reply
            // disappear.
            CharQuestList.Clear();
            CharFinishNum = 0;
            if (quest_rst.CanFetch2 == 1)
            {
                can_claim_quest = true;
            }
            else
            {
                can_claim_quest = false;
            }

            for (int i = 0, max = char_quest_array.Length; i < max; i++)
            {
                if (char_quest_array[i].bFinished4 == 1)
                {
                    CharFinishNum++;
                }
                CharQuestList.Add(char_quest_array[i]);
            }
            CharQuestList.Sort(new System.Comparison<GAMECMD.CharQuest>(SortCharQuest));
        }

        if (ReqAll)
            CheckReqAllQuestRst();
        else
            RefreshUI();
    }


    /// <summary>
    /// Unfinished entries (bFinished4 of 0) sort before finished ones, and within equal status a
    /// larger nType1 comes first. Example: A finished type 2, B unfinished type 5, C unfinished
    /// type 7 sort as C, B, A.
    /// </summary>
    public int SortCharQuest(GAMECMD.CharQuest data1, GAMECMD.CharQuest data2) 
    {
        int result = 0;
        if (data1.bFinished4 > data2.bFinished4)
        {
            result = 1;
        }
        else if (data1.bFinished4 < data2.bFinished4)
        {
            result = -1;
        }
        else if (data1.nType1 < data2.nType1)
        {
            result = 1;
        }
        else if (data1.nType1 > data2.nType1)
        {
            result = -1;
        }
        else
        {
            result = 0;
        }
        return result;
    }



    /// <summary>
    /// Sends only the quest's nType1. The whole entry is stored so ClaimCharQuestRst can look up
    /// rewards by type, value and extra value.
    /// </summary>
    public void ClaimCharQuest(GAMECMD.CharQuest quest, bool show_loading)
    {
        GAMECMD.CTS_GAMECMD_FINISH_CHAR_QUEST_T ReqMsg;
        ReqMsg.nCmd1 = (byte)GAMECMD.CLIENT_REQUEST_COMMAND.C_GAMECMD_STATE_START;
        ReqMsg.nGameCmd2 = (uint)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_FINISH_CHAR_QUEST;
        ReqMsg.nType3 = quest.nType1;
        TcpMsger.SendLogicData(ReqMsg);
		claim_char_quest = quest;

        if (show_loading)
        {
            LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_FINISH_CHAR_QUEST);
        }
    }

	public void ClaimCharQuestRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_FINISH_CHAR_QUEST_T quest_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_FINISH_CHAR_QUEST_T>(buff);

		if (quest_rst.nRst1 == 0)
		{
            // Rewards come from the local character quest table using the stored claim, not from
            // the reply contents.
            CharQuestInfo quest_info = U3dCmn.GetCharQuestFromMb((int)claim_char_quest.nType1, (int)claim_char_quest.nVal2, (int)claim_char_quest.nExtVal3);

            //reset list
            ReqCharQuest(true);

            //show rewards

            QuestReward res;
            // Character rewards copy all nine fields, including the army and equipment strings.
            res = new QuestReward();
            res.CharExp = quest_info.CharExp;
            res.Iron = quest_info.Iron;
            res.Oil = quest_info.Oil;
            res.Silicon = quest_info.Silicon;
            res.Gold = quest_info.Gold;
            res.Diamond = quest_info.Diamond;
            res.ItemStr = quest_info.ItemStr;
            res.ArmyStr = quest_info.ArmyStr;
            res.EquipStr = quest_info.EquipStr;
            string str = GetRewardStr(res);

            ShowRewardWin(str, true);
		}
	}


    /// <summary>
    /// Same pattern as ReqCharQuest; ReqBuildQuestRst handles the reply.
    /// </summary>
    public void ReqBuildQuest(bool show_loading)
    {
        GAMECMD.CTS_GAMECMD_GET_BUILDING_QUEST_T ReqMsg;
        ReqMsg.nCmd1 = (byte)GAMECMD.CLIENT_REQUEST_COMMAND.C_GAMECMD_STATE_START;
        ReqMsg.nGameCmd2 = (uint)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_GET_BUILDING_QUEST;
        TcpMsger.SendLogicData(ReqMsg);
        if (show_loading)
        {
            LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_GET_BUILDING_QUEST);
        }
    }

    public void ReqBuildQuestRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_BUILDING_QUEST_T quest_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_BUILDING_QUEST_T>(buff);

        if (quest_rst.nRst1 == 0)
        {
            int size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_BUILDING_QUEST_T>();
            // Building records follow the header in the same way character records do in
            // ReqCharQuestRst.
            GAMECMD.BuildingQuest[] build_quest_array = DataConvert.ByteToStructArrayByOffset<GAMECMD.BuildingQuest>(buff, (int)quest_rst.nNum3, size);

            BuildQuestList.Clear();
            BuildFinishNum = 0;

            // This reply's fetch field drives the same shared can_claim_quest flag as the other
            // lists.
            if (quest_rst.bCanFetch2 == 1)
            {
                can_claim_quest = true;
            }
            else
            {
                can_claim_quest = false;
            }

            for (int i = 0, max = build_quest_array.Length; i < max; i++)
            {
                if (build_quest_array[i].bFinished3 == 1)
                {
                    BuildFinishNum++;
                }
                BuildQuestList.Add(build_quest_array[i]);
            }
            BuildQuestList.Sort(new System.Comparison<GAMECMD.BuildingQuest>(SortBuildQuest));
        }

        if (ReqAll)
            CheckReqAllQuestRst();
        else
            RefreshUI();
    }


    /// <summary>
    /// Orders only by bFinished3, unfinished first. Equal status compares as equal, and List.Sort
    /// is not stable, so the relative order of such entries is not kept.
    /// </summary>
    public int SortBuildQuest(GAMECMD.BuildingQuest data1, GAMECMD.BuildingQuest data2)
    {
        int result = 0;
        if (data1.bFinished3 > data2.bFinished3)
        {
            result = 1;
        }
        else if (data1.bFinished3 < data2.bFinished3)
        {
            result = -1;
        }
        else
        {
            result = 0;
        }
        return result;
    }



    /// <summary>
    /// Always shows the loading indicator; sends the building id and stores the quest for
    /// ClaimBuildQuestRst.
    /// </summary>
    public void ClaimBuildQuest(GAMECMD.BuildingQuest quest)
    {
        GAMECMD.CTS_GAMECMD_FINISH_BUILDING_QUEST_T ReqMsg;
        ReqMsg.nCmd1 = (byte)GAMECMD.CLIENT_REQUEST_COMMAND.C_GAMECMD_STATE_START;
        ReqMsg.nGameCmd2 = (uint)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_FINISH_BUILDING_QUEST;
        ReqMsg.nBuildingID3 = quest.nBuildingID1;
        TcpMsger.SendLogicData(ReqMsg);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_FINISH_BUILDING_QUEST);
        claim_building_quest = quest;
    }

    public void ClaimBuildQuestRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_FINISH_BUILDING_QUEST_T quest_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_FINISH_BUILDING_QUEST_T>(buff);

        if (quest_rst.nRst1 == 0)
        {
            //reset list
            ReqBuildQuest(true);

            // Lookup uses the stored claim's building id and nVal2. ArmyStr and EquipStr are left
            // unset on this reward.
            BuildQuestInfo quest_info = U3dCmn.GetBuildingQuestFromMb((int)claim_building_quest.nBuildingID1, (int)claim_building_quest.nVal2);

            //show rewards
            QuestReward res;
            res = new QuestReward();
            res.CharExp = quest_info.CharExp;
            res.Iron = quest_info.Iron;
            res.Oil = quest_info.Oil;
            res.Silicon = quest_info.Silicon;
            res.Gold = quest_info.Gold;
            res.Diamond = quest_info.Diamond;
            res.ItemStr = quest_info.ItemStr;
            string str = GetRewardStr(res);

            ShowRewardWin(str, true);
        }
    }




	
    /// <summary>
    /// Same pattern as ReqCharQuest; ReqDailyQuestRst handles the reply. The accept, give-up,
    /// refresh and reset replies all call this again.
    /// </summary>
    public void ReqDailyQuest(bool show_loading)
    {
        GAMECMD.CTS_GAMECMD_GET_DAILY_QUEST_T ReqMsg;
        ReqMsg.nCmd1 = (byte)GAMECMD.CLIENT_REQUEST_COMMAND.C_GAMECMD_STATE_START;
        ReqMsg.nGameCmd2 = (uint)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_GET_DAILY_QUEST;
        TcpMsger.SendLogicData(ReqMsg);
        if (show_loading)
        {
            LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_GET_DAILY_QUEST);
        }
    }

    public void ReqDailyQuestRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_DAILY_QUEST_T quest_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_DAILY_QUEST_T>(buff);

        if (quest_rst.nRst1 == 0)
        {
            int size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_DAILY_QUEST_T>();
            // Daily records start right after the header, and nNum5 gives their count.
            GAMECMD.DailyQuest[] daily_quest_array = DataConvert.ByteToStructArrayByOffset<GAMECMD.DailyQuest>(buff, (int)quest_rst.nNum5, size);

            DailyQuestList.Clear();
			DailyUsedNumToday = (int)quest_rst.nUsedNum3;
            DailyFinishNum = 0;
			// Reset before the loop so it ends true only if this reply has an accepted entry.
			IsAcceptDailyQuest = false;

            if (quest_rst.bCanFetch2 == 1)
            {
                can_claim_quest = true;
            }
            else
            {
                can_claim_quest = false;
            }

            for (int i = 0, max = daily_quest_array.Length; i < max; i++)
            {
                if (daily_quest_array[i].bFinished4 == 1)
                {
                    DailyFinishNum++;
                }

				// If several entries are marked accepted, AcceptedDailyQuest ends up as the last
				// of them.
				if (daily_quest_array[i].bAccepted5 == 1)
				{
					IsAcceptDailyQuest = true;
					AcceptedDailyQuest = daily_quest_array[i];
				}

                // Unlike the other two lists, daily entries stay in reply order with no sort.
                DailyQuestList.Add(daily_quest_array[i]);
            }
        }

        if (ReqAll)
            CheckReqAllQuestRst();
        else
            RefreshUI();
    }



    /// <summary>
    /// The request carries no quest fields; claim_daily_quest is stored only for the local reward
    /// lookup in both daily finish reply handlers.
    /// </summary>
    public void ClaimDailyQuest(GAMECMD.DailyQuest quest)
    {
        GAMECMD.CTS_GAMECMD_FINISH_DAILY_QUEST_T ReqMsg;
        ReqMsg.nCmd1 = (byte)GAMECMD.CLIENT_REQUEST_COMMAND.C_GAMECMD_STATE_START;
        ReqMsg.nGameCmd2 = (uint)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_FINISH_DAILY_QUEST;
        TcpMsger.SendLogicData(ReqMsg);
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_FINISH_DAILY_QUEST);
        claim_daily_quest = quest;
    }


    public void ClaimDailyQuestRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_FINISH_DAILY_QUEST_T quest_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_FINISH_DAILY_QUEST_T>(buff);

        if (quest_rst.nRst1 == 0)
        {
            // reset list
            ReqDailyQuest(false);

            // Rewards are looked up by the claimed quest's type and star level. The list was just
            // refetched without the loading indicator, unlike the other claim replies.
            DailyQuestInfo quest_info = U3dCmn.GetDailyQuestFromMb((int)claim_daily_quest.nType1, (int)claim_daily_quest.nStar2);

            //show rewards
            QuestReward res;
            res = new QuestReward();
            res.CharExp = quest_info.CharExp;
            res.Iron = quest_info.Iron;
            res.Oil = quest_info.Oil;
            res.Silicon = quest_info.Silicon;
            res.Gold = quest_info.Gold;
            res.Diamond = quest_info.Diamond;
            res.ItemStr = quest_info.ItemStr;
            string str = GetRewardStr(res);

            ShowRewardWin(str, true);
        }
		else if (quest_rst.nRst1 == -1) // 钻石不够
		{
			// Cost is the table's per-star finish cost times the accepted quest's stars; at 10 per
			// star and 3 stars it is 30. It is computed from AcceptedDailyQuest, while the reward
			// lookup uses claim_daily_quest.
			int diamond = CommonMB.DailyQuestDesc_Info.FinishDailyQuestCost * (int)AcceptedDailyQuest.nStar2;
            string str = string.Format(U3dCmn.GetWarnErrTipFromMB(164), diamond);
			// Confirming the popup calls SrueFinishDailyByDiamond with the button object.
			PopConfirmWin.instance.ShowPopWin(str, SrueFinishDailyByDiamond);
		}
    }




	/// <summary>
	/// Recomputes the cost when the player confirms and checks the local diamond balance first; a
	/// short balance opens the recharge prompt and sends nothing.
	/// </summary>
	void SrueFinishDailyByDiamond(GameObject obj)
	{
		int diamond = CommonMB.DailyQuestDesc_Info.FinishDailyQuestCost * (int)AcceptedDailyQuest.nStar2;

		if (diamond > CommonData.player_online_info.Diamond)
		{
			U3dCmn.ShowRechargePromptWindow();
		}
		else
		{
			GAMECMD.CTS_GAMECMD_DIRECT_FINISH_DAILY_QUEST_T ReqMsg;
			ReqMsg.nCmd1 = (byte)GAMECMD.CLIENT_REQUEST_COMMAND.C_GAMECMD_STATE_START;
			ReqMsg.nGameCmd2 = (uint)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_DIRECT_FINISH_DAILY_QUEST;
			TcpMsger.SendLogicData(ReqMsg);
			LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_DIRECT_FINISH_DAILY_QUEST);
		}
	}



	public void SrueFinishDailyByDiamondRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_DIRECT_FINISH_DAILY_QUEST_T claim_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_DIRECT_FINISH_DAILY_QUEST_T>(buff);

		if (claim_rst.nRst1 == 0)
		{
			// Subtracts nPrice2 from the local balance only when the balance is strictly larger,
			// then redraws the player data. An equal balance leaves the local value as it is.
			if (CommonData.player_online_info.Diamond > claim_rst.nPrice2)
			{
				CommonData.player_online_info.Diamond = CommonData.player_online_info.Diamond - claim_rst.nPrice2;
				PlayerInfoManager.instance.RefreshPlayerDataUI();
			}

            // reset list
            ReqDailyQuest(true);

            // Reward text comes from claim_daily_quest, so ClaimDailyQuest must have run for this
            // quest before the direct finish.
            DailyQuestInfo quest_info = U3dCmn.GetDailyQuestFromMb((int)claim_daily_quest.nType1, (int)claim_daily_quest.nStar2);

            //show rewards
            QuestReward res;
            res = new QuestReward();
            res.CharExp = quest_info.CharExp;
            res.Iron = quest_info.Iron;
            res.Oil = quest_info.Oil;
            res.Silicon = quest_info.Silicon;
            res.Gold = quest_info.Gold;
            res.Diamond = quest_info.Diamond;
            res.ItemStr = quest_info.ItemStr;
            string str = GetRewardStr(res);

            ShowRewardWin(str, true);


            
        }
	}






	/// <summary>
	/// Sends nType1 of the chosen entry. On success the reply refetches the daily list, which
	/// updates IsAcceptDailyQuest and AcceptedDailyQuest.
	/// </summary>
	public void AcceptDailyQuest(GAMECMD.DailyQuest quest)
	{
		CTSCMD.CTS_GAMECMD_ACCEPT_DAILY_QUEST_T ReqMsg;
		ReqMsg.nCmd1 = (byte)GAMECMD.CLIENT_REQUEST_COMMAND.C_GAMECMD_STATE_START;
		ReqMsg.nGameCmd2 = (uint)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_ACCEPT_DAILY_QUEST;
		ReqMsg.nType3 = quest.nType1;
		TcpMsger.SendLogicData(ReqMsg);
		LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_ACCEPT_DAILY_QUEST);
	}

	public void AcceptDailyQuestRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_ACCEPT_DAILY_QUEST_T quest_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_ACCEPT_DAILY_QUEST_T>(buff);
		if (quest_rst.nRst1 == 0)
		{
			ReqDailyQuest(true);
		}
	}



	/// <summary>
	/// Takes no quest argument; a successful reply refetches the daily list.
	/// </summary>
	public void GiveUpDailyQuest()
	{
		CTSCMD.CTS_GAMECMD_ABANDON_DAILY_QUEST_T ReqMsg;
		ReqMsg.nCmd1 = (byte)GAMECMD.CLIENT_REQUEST_COMMAND.C_GAMECMD_STATE_START;
		ReqMsg.nGameCmd2 = (uint)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_ABANDON_DAILY_QUEST;
		TcpMsger.SendLogicData(ReqMsg);
		LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_ABANDON_DAILY_QUEST);
	}


	public void GiveUpDailyQuestRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_ABANDON_DAILY_QUEST_T quest_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_ABANDON_DAILY_QUEST_T>(buff);
		if (quest_rst.nRst1 == 0)
		{
			ReqDailyQuest(true);
		}
	}




	/// <summary>
	/// RefreshDailyQuestRst handles the reply: it charges nPrice2 locally under the same
	/// strictly-greater rule and then refetches the list.
	/// </summary>
	public void RefreshDailyQuest()
	{
		GAMECMD.CTS_GAMECMD_REFRESH_DAILY_QUEST_T ReqMsg;
		ReqMsg.nCmd1 = (byte)GAMECMD.CLIENT_REQUEST_COMMAND.C_GAMECMD_STATE_START;
		ReqMsg.nGameCmd2 = (uint)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_REFRESH_DAILY_QUEST;
		TcpMsger.SendLogicData(ReqMsg);
		LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_REFRESH_DAILY_QUEST);
	}


	public void RefreshDailyQuestRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_REFRESH_DAILY_QUEST_T quest_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_REFRESH_DAILY_QUEST_T>(buff);
		if (quest_rst.nRst1 == 0)
		{
			if (CommonData.player_online_info.Diamond > quest_rst.nPrice2)
			{
				CommonData.player_online_info.Diamond = CommonData.player_online_info.Diamond - quest_rst.nPrice2;
				PlayerInfoManager.instance.RefreshPlayerDataUI();
			}

			ReqDailyQuest(true);
		}
	}



	public void ResetDailyQuest()
	{
		GAMECMD.CTS_GAMECMD_RESET_DAILY_QUEST_T ReqMsg;
		ReqMsg.nCmd1 = (byte)GAMECMD.CLIENT_REQUEST_COMMAND.C_GAMECMD_STATE_START;
		ReqMsg.nGameCmd2 = (uint)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_RESET_DAILY_QUEST;
		TcpMsger.SendLogicData(ReqMsg);
		LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_RESET_DAILY_QUEST);
	}


	/// <summary>
	/// Result -3 opens the recharge prompt and -4 opens the VIP window with tip 169; any other
	/// failure shows nothing.
	/// </summary>
	public void ResetDailyQuestRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_RESET_DAILY_QUEST_T quest_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_RESET_DAILY_QUEST_T>(buff);
		if (quest_rst.nRst1 == 0)
		{
			if (CommonData.player_online_info.Diamond > quest_rst.nPrice2)
			{
				CommonData.player_online_info.Diamond = CommonData.player_online_info.Diamond - quest_rst.nPrice2;
				PlayerInfoManager.instance.RefreshPlayerDataUI();
			}

			ReqDailyQuest(true);
		}
		else if (quest_rst.nRst1 == -3) // 钻石不够
		{
			U3dCmn.ShowRechargePromptWindow();
		}
		else if (quest_rst.nRst1 == -4)
		{
			U3dCmn.ShowLackVipWin(U3dCmn.GetWarnErrTipFromMB(169));
		}
	}

	

	/// <summary>
	/// Handles a server notice listing newly finished character quests. It sets can_claim_quest
	/// even when no entry matches.
	/// </summary>
	public void NewCharQuestFinish(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_NEW_FINISHED_CHAR_QUEST_T FinishMsg = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_NEW_FINISHED_CHAR_QUEST_T>(buff);
        int size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_NEW_FINISHED_CHAR_QUEST_T>();
        GAMECMD.FinishedCharQuest[] FinishQuestList = DataConvert.ByteToStructArrayByOffset<GAMECMD.FinishedCharQuest>(buff, (int)FinishMsg.nNum1, size);
	
		can_claim_quest = true;

		bool change = false;

        for (int i = 0; i < FinishQuestList.Length; i++)
        {
            for (int j = 0; j < CharQuestList.Count; j++)
            {
                GAMECMD.CharQuest quest_data = CharQuestList[j];
                // A match needs equal type, value and extra value, and an entry not yet finished.
                // The entry is copied out, changed and stored back into its slot.
                if ((quest_data.nType1 == FinishQuestList[i].nType1) &&
                    (quest_data.nVal2 == FinishQuestList[i].nVal2) &&
                    (quest_data.nExtVal3 == FinishQuestList[i].nExtVal3) &&
                    (quest_data.bFinished4 != 1))
                {
                    // CharFinishNum and the sort order are not updated here; the next full list
                    // reply recomputes them.
                    quest_data.bFinished4 = 1;
                    CharQuestList[j] = quest_data;
					change = true;
                }
            }
        }

		if (change)
		{
		}
        RefreshUI();
    }


	/// <summary>
	/// Same as NewCharQuestFinish, matching on building id and nVal2 and marking bFinished3.
	/// </summary>
	public void NewBuildingQuestFinish(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_NEW_FINISHED_BUILDING_QUEST_T FinishMsg = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_NEW_FINISHED_BUILDING_QUEST_T>(buff);
        int size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_NEW_FINISHED_BUILDING_QUEST_T>();
        GAMECMD.FinishedBuildingQuest[] FinishQuestList = DataConvert.ByteToStructArrayByOffset<GAMECMD.FinishedBuildingQuest>(buff, (int)FinishMsg.nNum1, size);

		can_claim_quest = true;

		bool change = false;

        for (int i = 0; i < FinishQuestList.Length; i++)
        {
            for (int j = 0; j < BuildQuestList.Count; j++)
            {
                GAMECMD.BuildingQuest quest_data = BuildQuestList[j];
                if ((quest_data.nBuildingID1 == FinishQuestList[i].nBuildingID1) &&
                    (quest_data.nVal2 == FinishQuestList[i].nVal2) &&
                    (quest_data.bFinished3 != 1))
                {
                    quest_data.bFinished3 = 1;
                    BuildQuestList[j] = quest_data;
					change = true;
                }
            }
        }

		if (change)
		{
		}
		RefreshUI();
	}


	/// <summary>
	/// Decodes the finished records but only raises the claim flag and refreshes; DailyQuestList
	/// changes only on the next daily list reply.
	/// </summary>
	public void NewDailyQuestFinish(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_NEW_FINISHED_DAILY_QUEST_T FinishMsg = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_NEW_FINISHED_DAILY_QUEST_T>(buff);
		int size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_NEW_FINISHED_DAILY_QUEST_T>();
		GAMECMD.FinishedDailyQuest[] FinishQuestList = DataConvert.ByteToStructArrayByOffset<GAMECMD.FinishedDailyQuest>(buff, (int)FinishMsg.nNum1, size);
				
		can_claim_quest = true;
		RefreshUI();
	}




    /// <summary>
    /// Both warn icons are dereferenced without checks, so they must be assigned before any reply
    /// arrives. The quest window is then told to reload through InitialData.
    /// </summary>
    public void RefreshUI()
    {
        if (can_claim_quest)
        {
            finish_warn_icon.gameObject.SetActive(true);
			iphoneX_finish_warn_icon.gameObject.SetActive(true);
        }
        else
        {
            finish_warn_icon.gameObject.SetActive(false);
			iphoneX_finish_warn_icon.gameObject.SetActive(false);
        }
        U3dCmn.SendMessage("Quest/QuestWin", "InitialData", null);
    }





	/// <summary>
	/// The loading indicator and the window opening both follow openwin; Start passes false, so at
	/// startup only the icon animation is updated.
	/// </summary>
	public void ReqContinuesLoginReward(bool openwin){
		GAMECMD.CTS_GAMECMD_GET_ONLINE_QUEST_T ReqMsg;
		ReqMsg.nCmd1 = (byte)GAMECMD.CLIENT_REQUEST_COMMAND.C_GAMECMD_STATE_START;
		ReqMsg.nGameCmd2 = (uint)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_GET_ONLINE_QUEST;
		TcpMsger.SendLogicData(ReqMsg);

		if (openwin)
		{
			LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_GET_ONLINE_QUEST);
		}

		open_loginreward_win = openwin;
	}
		

	public void ReqContinuesLoginRewardRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_GET_ONLINE_QUEST_T quest_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_ONLINE_QUEST_T>(buff);

		if (quest_rst.nRst1 == 0)
		{
			int basic_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_ONLINE_QUEST_T>();
			// Bytes left after the fixed header.
			int basic_msg_size = buff.Length - basic_size;

			int quest_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.OnlineQuest>() * (int)quest_rst.nNum2;
			int record_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.OnlineQuestRecord>() * (int)quest_rst.nRecordNum3;

			// The reply is used only if the remaining bytes exactly fit nNum2 OnlineQuest records
			// followed by nRecordNum3 OnlineQuestRecord records. For example, a 12-byte header,
			// one 8-byte quest and two 4-byte records need 28 bytes. On any mismatch nothing is
			// updated.
			if (quest_size + record_size == basic_msg_size)
			{
				byte[] quest_buff = new byte[quest_size];
				System.Array.Copy(buff, basic_size, quest_buff, 0, quest_size);
				GAMECMD.OnlineQuest[] online_quest_list = DataConvert.ByteToStructArray<GAMECMD.OnlineQuest>(quest_buff, (int)quest_rst.nNum2);


				byte[] record_buff = new byte[record_size];
				// Records start right after the quest block.
				System.Array.Copy(buff, basic_size + quest_size, record_buff, 0, record_size);
				GAMECMD.OnlineQuestRecord[] online_record_list = DataConvert.ByteToStructArray<GAMECMD.OnlineQuestRecord>(record_buff, (int)quest_rst.nRecordNum3);


				if(online_quest_list.Length == 1)
				{
					LoginQuestStatus = online_quest_list[0];
				}

				LoginQuestRewardList.Clear();
				for (int i = 0, max = online_record_list.Length; i < max; i++)
				{
					LoginQuestRewardList.Add(online_record_list[i]);
				}




				// When the window is opened the icon animation is switched off; otherwise it plays
				// only while unclaimed records remain.
				if (open_loginreward_win)
				{
					GameObject window = LoginRewardWin.OpenWindow();
					if (window != null)
					{
						window.GetComponent<LoginRewardWin>().InitialReward();
					}
					ControlLoginRewardAnim(false);
				}
				else
				{
					ControlLoginRewardAnim(LoginQuestRewardList.Count > 0);
				}

				

				if(online_quest_list.Length == 1)
				{
					// The continue-login day count comes from the single quest's nVal2.
					CommonData.player_online_info.ContinuesLoginDay = online_quest_list[0].nVal2;
				}
				

			}

			

		}

		

	}



	/// <summary>
	/// index is sent as nVal4. The reply's nVal3 is later matched against record nVal2 to remove
	/// the claimed record.
	/// </summary>
	public void ClaimContinuesLoginReward(uint index)
	{
		GAMECMD.CTS_GAMECMD_FINISH_ONLINE_QUEST_T ReqMsg;
		ReqMsg.nCmd1 = (byte)GAMECMD.CLIENT_REQUEST_COMMAND.C_GAMECMD_STATE_START;
		ReqMsg.nGameCmd2 = (uint)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_FINISH_ONLINE_QUEST;
		ReqMsg.nType3 = LoginQuestStatus.nType1;
		ReqMsg.nVal4 = index;
		TcpMsger.SendLogicData(ReqMsg);
		LoadingManager.instance.AddLoadingCmd((int)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_FINISH_ONLINE_QUEST);


	}



	public void ClaimContinuesLoginRewardRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_FINISH_ONLINE_QUEST_T quest_rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_FINISH_ONLINE_QUEST_T>(buff);

		if (quest_rst.nRst1 == 0)
		{
			for (int i = 0, max = LoginQuestRewardList.Count; i < max; i++)
			{
				// Only the first matching record is removed and the loop stops right away, so the
				// index shift caused by RemoveAt does no harm.
				if(LoginQuestRewardList[i].nVal2 == quest_rst.nVal3)
				{
					LoginQuestRewardList.RemoveAt(i);
					
					U3dCmn.ShowPromptWindow(true, U3dCmn.GetWarnErrTipFromMB(471));
					
					break;
				}
			}

			// VIP level and points are taken from the reply even when no record matched.
			CommonData.player_online_info.Vip = quest_rst.nVip4;
			CommonData.player_online_info.VipPoint = quest_rst.nVipPoint5;

			// Tells the login reward window to redraw from the updated list.
			U3dCmn.SendMessage("VIP/LoginRewardWin", "InitialReward", null);
		}
	}

	public void HideLoginRewardIcon()
	{
	}


    /// <summary>
    /// Linear scan for an entry whose three keys all match. The last match wins, and a default new
    /// CharQuest is returned when none matches.
    /// </summary>
    public GAMECMD.CharQuest GetCharQuest(uint type, uint target, uint append_target)
    { 
        GAMECMD.CharQuest char_quest = new GAMECMD.CharQuest();
        for (int i = 0; i < CharQuestList.Count; i++)
        {
            if (CharQuestList[i].nType1 == type)
            {
                if (CharQuestList[i].nVal2 == target)
                {
                    if (CharQuestList[i].nExtVal3 == append_target)
                    {
                        char_quest = CharQuestList[i];
                    }
                }
            }
        }

        return char_quest;
    }

    /// <summary>
    /// Matches nBuildingID1 against type and nVal2 against target. The last match wins, and a
    /// default entry is returned when none matches.
    /// </summary>
    public GAMECMD.BuildingQuest GetBuildingQuest(uint type, uint target)
    {
        GAMECMD.BuildingQuest build_quest = new GAMECMD.BuildingQuest();
        for (int i = 0; i < BuildQuestList.Count; i++)
        {
            if (BuildQuestList[i].nBuildingID1 == type)
            {
                if (BuildQuestList[i].nVal2 == target)
                {
                    build_quest = BuildQuestList[i];
                }
            }
        }

        return build_quest;
    }




    #region 新手引导任务

    /// <summary>
    /// Opens QuestWin on the character or building panel for the current guide quest; any other
    /// quest type opens the window with neither flag set.
    /// </summary>
    public void OpenGuideQuestWin()
    {
        if (now_quest_info.ID > 0)
        {
            GameObject window = QuestWin.OpenWindow();
            if (window != null)
            {
                if (now_quest_info.QuestType == (uint)GAMECMD.QuestType.eQuestChar)
                {
                    window.GetComponent<QuestWin>().ShowBuildingCharPanel = true;
                    window.GetComponent<QuestWin>().quest_info = now_quest_info;
                }
                else if (now_quest_info.QuestType == (uint)GAMECMD.QuestType.eQuestBuilding)
                {
                    window.GetComponent<QuestWin>().ShowBuildingQuestPanel = true;
                    window.GetComponent<QuestWin>().quest_info = now_quest_info;
                }
            }
        }
    }

	public void GetGuideQuest()
	{
        // Asks the server for the next guide quest only when UIGuideID is zero.
        if (CommonData.player_online_info.UIGuideID == 0)
        {
            GAMECMD.CTS_GAMECMD_GET_NEXT_GUIDE_QUEST_T ReqMsg;
            ReqMsg.nCmd1 = (byte)GAMECMD.CLIENT_REQUEST_COMMAND.C_GAMECMD_STATE_START;
            ReqMsg.nGameCmd2 = (uint)GAMECMD.GAME_REQUEST_COMMAND.GAMECMD_GET_NEXT_GUIDE_QUEST;
            TcpMsger.SendLogicData(ReqMsg);
        }
	}

    public void GetGuideQuestRst(byte[] buff)
    {
        GAMECMD.STC_GAMECMD_GET_NEXT_GUIDE_QUEST_T QuestRst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_NEXT_GUIDE_QUEST_T>(buff);

        // Nothing changes until the newbie quest is finished. After that, an ID absent from the
        // guide table hides the bar.
        if (TaskManager.instance.WhetherFinishNewbieQuest())
        {
            if (CommonMB.GuideQuestInfo_Map.Contains(QuestRst.nID1))
            {
                GuideQuestInfo info = (GuideQuestInfo)CommonMB.GuideQuestInfo_Map[QuestRst.nID1];
                if (info.QuestType == (uint)GAMECMD.QuestType.eQuestChar)
                {
                    GAMECMD.CharQuest quest = GetCharQuest(info.SubType, info.Target, info.AppendTarget);

                        now_quest_info = info;
                        // Bar text is the description from the character quest table for the
                        // guide's sub-type, target and extra target.
                        string quest_str = U3dCmn.GetCharQuestFromMb((int)info.SubType, (int)info.Target, (int)info.AppendTarget).Desc;
                        guide_quest_bar.ShowBar(quest_str);
                }
                else if (info.QuestType == (uint)GAMECMD.QuestType.eQuestBuilding)
                {

                    GAMECMD.BuildingQuest quest = GetBuildingQuest(info.SubType, info.Target);


                        now_quest_info = info;
                        // Bar text is the description from the building quest table for the
                        // guide's sub-type and target.
                        string quest_str = U3dCmn.GetBuildingQuestFromMb((int)info.SubType, (int)info.Target).Desc;
                        guide_quest_bar.ShowBar(quest_str);
                }
            }
            else
            {
                guide_quest_bar.HideBar();
            }
        }
    }
    #endregion

    /// <summary>
    /// Builds a "name*amount, " piece for each nonzero amount in a fixed order: experience,
    /// diamond, iron, oil, silicon, gold. Items, soldiers and equipment follow. It then drops the
    /// final separator and prefixes tip 288.
    /// </summary>
    public string GetRewardStr(QuestReward quest_info)
    {
        string str = string.Empty;
        if (quest_info.CharExp != 0)
        {
            str += U3dCmn.GetWarnErrTipFromMB(161) + "*" + U3dCmn.GetNumStr((uint)quest_info.CharExp);
            str += ", ";
        }

        if (quest_info.Diamond != 0)
        {
            str += U3dCmn.GetWarnErrTipFromMB(29) + "*" + U3dCmn.GetNumStr((uint)quest_info.Diamond);
            str += ", ";
        }

        if (quest_info.Iron != 0)
        {
            str += U3dCmn.GetWarnErrTipFromMB(25) + "*" + U3dCmn.GetNumStr((uint)quest_info.Iron);
            str += ", ";
        }

        if (quest_info.Oil != 0)
        {
            str += U3dCmn.GetWarnErrTipFromMB(26) + "*" + U3dCmn.GetNumStr((uint)quest_info.Oil);
            str += ", ";
        }

        if (quest_info.Silicon != 0)
        {
            str += U3dCmn.GetWarnErrTipFromMB(27) + "*" + U3dCmn.GetNumStr((uint)quest_info.Silicon);
            str += ", ";
        }


        if (quest_info.Gold != 0)
        {
            str += U3dCmn.GetWarnErrTipFromMB(28) + "*" + U3dCmn.GetNumStr((uint)quest_info.Gold);
            str += ", ";
        }


        if (quest_info.ItemStr != string.Empty && quest_info.ItemStr != null)
        {
            // ItemStr holds id*count pairs joined by '*'. For example, "101*3*205*1" splits into
            // four tokens and gives two items. An odd leftover token is dropped by the integer
            // division, and a non-numeric token makes uint.Parse throw.
            string[] num_array = quest_info.ItemStr.Split(new char[] { '*' });
            for (int i = 0, max = num_array.Length / 2; i < max; i++)
            {
                uint id = uint.Parse(num_array[i * 2]);
                uint num = uint.Parse(num_array[i * 2 + 1]);
                ItemInfo item = U3dCmn.GetItemInfo(id);

                str += item.Name + "*" + U3dCmn.GetNumStr(num);
                str += ", ";
            }
        }

        if (quest_info.ArmyStr != string.Empty && quest_info.ArmyStr != null)
        {
            // ArmyStr holds type*level*count triples; "3*2*50" gives one soldier entry, named from
            // the soldier table row for type 3 and level 2.
            string[] num_array = quest_info.ArmyStr.Split(new char[] { '*' });
            for (int i = 0, max = num_array.Length / 3; i < max; i++)
            {
                uint type_id = uint.Parse(num_array[i * 3]);
                uint level = uint.Parse(num_array[i * 3 + 1]);
                uint num = uint.Parse(num_array[i * 3 + 2]);

                SoldierDescInfo soldier = U3dCmn.GetSoldierDescFromMb((int)type_id, (int)level);

                str += soldier.Name + "*" + U3dCmn.GetNumStr(num);
                str += ", ";
            }
        }

        if (quest_info.EquipStr != string.Empty && quest_info.EquipStr != null)
        {
            // EquipStr holds equipment-id*count pairs, parsed the same way as ItemStr.
            string[] num_array = quest_info.EquipStr.Split(new char[] { '*' });
            for (int i = 0, max = num_array.Length / 2; i < max; i++)
            {
                uint equip_id = uint.Parse(num_array[i * 2]);
                uint num = uint.Parse(num_array[i * 2 + 1]);

                EquipDescInfo equip = U3dCmn.GetEquipDesc(equip_id);

                str += equip.Name + "*" + U3dCmn.GetNumStr(num);
                str += ", ";
            }
        }

        // Removes the trailing ", ". With no rewards the string stays empty, and the result is
        // just the prefix plus a space.
        if (str.Length >= 2)
        {
            str = str.Substring(0, str.Length - 2);
        }
        str = U3dCmn.GetWarnErrTipFromMB(288) + " " + str;

        return str;
    }




    /// <summary>
    /// Same output format, built from an item array; an empty array yields only the prefix and a
    /// space.
    /// </summary>
    public string GetRewardStr(GAMECMD.ItemUnit[] item_array)
    {
        string str = string.Empty;

        for (int i = 0, max = item_array.Length; i < max; i++)
        {
            uint id = item_array[i].nExcelID1;
            uint num = item_array[i].nNum2;
            ItemInfo item = U3dCmn.GetItemInfo(id);

            str += item.Name + "*" + U3dCmn.GetNumStr(num);
            str += ", ";
        }

        if (str.Length >= 2)
        {
            str = str.Substring(0, str.Length - 2);
        }
        str = U3dCmn.GetWarnErrTipFromMB(288) + " " + str;

        return str;
    }



    /// <summary>
    /// Diamonds always come first, followed by a comma with no space. With items, the final ", " is
    /// cut; with no items, only that trailing comma is cut. For example, 50 diamonds and no items
    /// gives the prefix, a space, then the diamond text alone.
    /// </summary>
    public string GetRewardDiamondStr(GAMECMD.ItemUnit[] item_array, uint diamond)
    {
        string str = U3dCmn.GetWarnErrTipFromMB(29) + "*" + U3dCmn.GetNumStr(diamond) + ",";

        for (int i = 0, max = item_array.Length; i < max; i++)
        {
            uint id = item_array[i].nExcelID1;
            uint num = item_array[i].nNum2;
            ItemInfo item = U3dCmn.GetItemInfo(id);

            str += item.Name + "*" + U3dCmn.GetNumStr(num);
            str += ", ";
        }

        if (str.Length >= 2)
        {
            str = str.Substring(0, str.Length - (item_array.Length > 0 ? 2 : 1));
        }
        str = U3dCmn.GetWarnErrTipFromMB(288) + " " + str;

        return str;
    }



    /// <summary>
    /// Forwards to reward_prompt_win, which must be assigned; auto_close is passed straight
    /// through.
    /// </summary>
    public void ShowRewardWin(string str, bool auto_close)
    {
        reward_prompt_win.ShowRewardWin(str, auto_close);
    }

    /// <summary>
    /// Plays the reward window's position tween in reverse.
    /// </summary>
    public void CloseRewardWin()
    {
        reward_prompt_win.position_tween.Play(false);
    }






	/// <summary>
	/// Sets the claim animation's visibility only after the newbie guide is done; before that the
	/// object keeps whatever state it has.
	/// </summary>
	public void ControlLoginRewardAnim(bool show)
	{
		bool finish_newbieguide = TaskManager.instance.WhetherFinishNewbieGuide();

		if (finish_newbieguide)
		{
			claim_anim.SetActive(show);
		}
	}
}
