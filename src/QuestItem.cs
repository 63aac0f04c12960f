/*
 * Drives one row of the quest list for a character, building or daily quest. One of the Initial
 * methods stores the quest and its kind and sets the row's description, icon and buttons.
 * OpenQuestDetailPanel and ClaimReward later read the stored kind to pass the matching quest to
 * the detail panel or to QuestManager. Daily rows also handle accepting, resetting the daily limit
 * and finishing early for diamonds. Each paid step goes through a confirmation popup whose
 * callback checks the diamond balance first.
 */
using System;
using UnityEngine;
using CMNCMD;
using GAMECMD;

public class QuestItem : MonoBehaviour {

    public UIImageButton claim_btn;

    public UISprite quest_icon;

    public UIImageButton instant_finish_btn;

    public UIImageButton accept_btn;

    public UILabel desc_label;

    public UILabel star_label;

    public UILabel progress_label;

    public QuestDetailPanel quest_detail_panel;

    /// <summary>
    /// Set by whichever Initial method ran last; it chooses which stored quest the button handlers
    /// use.
    /// </summary>
    QUEST_TYPE quest_type;

    GAMECMD.CharQuest char_quest = new GAMECMD.CharQuest();

    GAMECMD.BuildingQuest build_quest = new GAMECMD.BuildingQuest();

    GAMECMD.DailyQuest daily_quest = new GAMECMD.DailyQuest();

    void Awake()
    {

    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// The claim button shows only when the finished flag equals 1.
    /// </summary>
    public void InitialCharQuest(GAMECMD.CharQuest quest)
    {
        char_quest = quest;
        quest_type = QUEST_TYPE.CHAR;
        if (quest.bFinished4 == 1)
        {
            claim_btn.gameObject.SetActive(true);
        } 
        else 
        {
            claim_btn.gameObject.SetActive(false);
        }
        CharQuestInfo io_quest_info = U3dCmn.GetCharQuestFromMb((int)quest.nType1, (int)quest.nVal2, (int)quest.nExtVal3);
        desc_label.text = io_quest_info.Desc;
        quest_icon.spriteName = io_quest_info.IconName;
    }

    public void InitialBuildQuest(GAMECMD.BuildingQuest quest)
    {
        build_quest = quest;
        quest_type = QUEST_TYPE.BUILD;

        if (quest.bFinished3 == 1)
        {
            claim_btn.gameObject.SetActive(true);
        }
        else
        {
            claim_btn.gameObject.SetActive(false);
        }

        BuildQuestInfo io_quest = U3dCmn.GetBuildingQuestFromMb((int)quest.nBuildingID1, (int)quest.nVal2);
        desc_label.text = io_quest.Desc;
        quest_icon.spriteName = io_quest.IconName;
    }
    /// <summary>
    /// Daily rows have two states. Once accepted, the accept button hides and progress reads
    /// current/target, such as "2/5"; the claim button replaces instant finish only when current
    /// equals target exactly. Before acceptance, claim and finish are hidden, and accept shows only
    /// while QuestManager.Instance.IsAcceptDailyQuest is false.
    /// </summary>
    public void InitialDailyQuest(GAMECMD.DailyQuest quest)
    {
        daily_quest = quest;
        quest_type = QUEST_TYPE.DAILY;

        DailyQuestInfo io_day_quest = U3dCmn.GetDailyQuestFromMb((int)quest.nType1, (int)quest.nStar2);
        desc_label.text = io_day_quest.Desc;
        quest_icon.spriteName = io_day_quest.IconName;
        // star_label and progress_label are null-checked, so a row prefab may omit either one.
        if (star_label != null) 
        {
            star_label.text = quest.nStar2.ToString();
        }

        if (quest.bAccepted5 == 1)
        {
            accept_btn.gameObject.SetActive(false);

            if (progress_label != null)
            {
                progress_label.text = quest.nCurVal3 + "/" + io_day_quest.Target;
            }

            if (quest.nCurVal3 == io_day_quest.Target)
            {
                instant_finish_btn.gameObject.SetActive(false);
                claim_btn.gameObject.SetActive(true);
            }
            else
            {
                instant_finish_btn.gameObject.SetActive(true);
                claim_btn.gameObject.SetActive(false);
            }
        }
        else
        {
            if (progress_label != null)
            {
                progress_label.text = String.Empty;
            }
            claim_btn.gameObject.SetActive(false);
            instant_finish_btn.gameObject.SetActive(false);
            if (QuestManager.Instance.IsAcceptDailyQuest)
            {
                accept_btn.gameObject.SetActive(false);
            } 
            else {
                accept_btn.gameObject.SetActive(true);
            }
        }
    }

    public void OpenQuestDetailPanel()
    {
        if(quest_type == QUEST_TYPE.CHAR)
        {
            quest_detail_panel.RevealPanel(char_quest);
        } 
        else if(quest_type == QUEST_TYPE.BUILD)
        {
            quest_detail_panel.RevealPanel(build_quest);
        }
        else if (quest_type == QUEST_TYPE.DAILY)
        {
            quest_detail_panel.RevealPanel(daily_quest);
        }
    }

    public void ClaimReward()
    {
        if (quest_type == QUEST_TYPE.CHAR)
        {
            QuestManager.Instance.ClaimCharQuest(char_quest, true);
        }
        else if (quest_type == QUEST_TYPE.BUILD)
        {
            QuestManager.Instance.ClaimBuildQuest(build_quest);
        }
        else if (quest_type == QUEST_TYPE.DAILY)
        {
            QuestManager.Instance.ClaimDailyQuest(daily_quest);
        }
    }

    /// <summary>
    /// When today's used count has reached the per-day limit, the row shows a confirmation offering
    /// a reset at ResetDailyQuestCost instead of accepting.
    /// </summary>
    public void AcceptQuest()
    {
        if (QuestManager.Instance.DailyUsedNumToday >= CommonMB.DailyQuestDesc_Info.DailyQuestNumPerDay) 
        {
            string tmp_warn_string = string.Format(U3dCmn.GetWarnErrTipFromMB(168), CommonMB.DailyQuestDesc_Info.ResetDailyQuestCost);
            PopConfirmWin.instance.ShowPopWin(tmp_warn_string, SureResetDailyQuest);
        } 
        else 
        {
            QuestManager.Instance.AcceptDailyQuest(daily_quest);
        }
    }
    /// <summary>
    /// Confirmation callback. With too few diamonds, the recharge prompt opens and no reset is
    /// requested.
    /// </summary>
    void SureResetDailyQuest(GameObject obj)
    {
        if (CommonMB.DailyQuestDesc_Info.ResetDailyQuestCost > CommonData.player_online_info.Diamond)
        {
            U3dCmn.ShowRechargePromptWindow();
            return;   
        }

        QuestManager.Instance.ResetDailyQuest();

    }

    /// <summary>
    /// The cost is FinishDailyQuestCost times the star count of QuestManager's accepted daily
    /// quest. For example, 10 per star on a 3-star quest asks for 30 diamonds.
    /// </summary>
    void InstantFinish()
    {
        int tmp_diamond_num = CommonMB.DailyQuestDesc_Info.FinishDailyQuestCost * (int)QuestManager.Instance.AcceptedDailyQuest.nStar2;
        string tmp_warn_string = string.Format(U3dCmn.GetWarnErrTipFromMB(164), tmp_diamond_num);
        PopConfirmWin.instance.ShowPopWin(tmp_warn_string, SrueInstantFinish);
    }
    /// <summary>
    /// Recomputes the cost on confirmation rather than reusing the popup's figure. It stops at the
    /// recharge prompt if the player's diamonds fall short.
    /// </summary>
    void SrueInstantFinish(GameObject obj)
    {
        int tmp_diamond_num = CommonMB.DailyQuestDesc_Info.FinishDailyQuestCost * (int)QuestManager.Instance.AcceptedDailyQuest.nStar2;
        if (tmp_diamond_num > CommonData.player_online_info.Diamond)
        {
            U3dCmn.ShowRechargePromptWindow();
            return;
        }


        // This row's quest is stored on QuestManager before the request goes out.
        QuestManager.Instance.claim_daily_quest = daily_quest;
        CTS_GAMECMD_DIRECT_FINISH_DAILY_QUEST_T tmp_cmd;
        tmp_cmd.nCmd1 = (byte)GAMECMD.GAMECMDTYPE_t.GAMECMD_RELATION;
        tmp_cmd.nGameCmd2 = (uint)GAMECMD.RELATION_CHILD_t.RELATION_DIRECT_FINISH_DAILY_QUEST;
        TcpMsger.SendLogicData(tmp_cmd);
        // The loading entry is registered under the same child command id that the message
        // carries.
        LoadingManager.instance.AddLoadingCmd((int)GAMECMD.RELATION_CHILD_t.RELATION_DIRECT_FINISH_DAILY_QUEST);
    }
}
