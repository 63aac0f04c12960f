/*
 * Shows a quest window with three tabs: character, building and daily quests. Each tab's list is
 * rebuilt from QuestManager data into an NGUI grid. OpenWindow instantiates the prefab and sets a
 * refresh flag, and on the next Update the window asks QuestManager for all quests and may
 * pre-select a tab. InitialData then fills whichever tab is checked and can jump straight to one
 * quest's detail panel. The daily-quest buttons show a confirmation popup first, and only the
 * popup callbacks send the give-up, refresh or reset request, with a diamond check before the paid
 * ones. RefreshWarnUI keeps the finished-quest marks on the three tabs in step with QuestManager's
 * counters.
 */
using UnityEngine;
using System;
using DataCenter;

public class QuestWin : MonoBehaviour
{
    public UICheckbox char_tab;
    public GameObject char_item;
    public UISprite char_finish_icon;
    public UICheckbox build_tab;
    public GameObject build_item;
    public UISprite build_finish_icon;
    public UICheckbox daily_tab;
    public GameObject daily_item;
    public UISprite daily_finish_icon;
    public GameObject char_quest_obj;
    public UIDraggablePanel char_quest_panel;
    public UIGrid char_quest_grid;
    public GameObject build_quest_obj;
    public UIDraggablePanel build_quest_panel;
    public UIGrid build_quest_grid;
    public GameObject daily_quest_obj;
    public UIDraggablePanel daily_quest_panel;
    public UIGrid daily_quest_grid;
    public QuestDetailPanel quest_detail_panel;

    public UIImageButton refresh_daily_btn;//刷新每日任务的按钮
    public UIImageButton giveup_daily_btn;//放弃分配给自己的每日任务按钮
    public UIImageButton reset_daily_btn;//充值，用来重置每日随机刷新任务次数的按钮
    public UILabel today_daily_num;//当日已使用分配任务次数

    public GameObject btn_obj;
    /// <summary>
    /// 当前界面是否显示任务详情界面，用于玩家操作完需要刷新时判断
    /// </summary>
    public bool ShowQuestDeatialPanel = false;

    /// <summary>
    /// When set before the first refresh, the building tab is checked and the building quest
    /// described by quest_info has its details shown. InitialData clears the flag after one use.
    /// </summary>
    public bool ShowBuildingQuestPanel = false;

    public bool ShowBuildingCharPanel = false;//打开建筑人物任务面板

    /// <summary>
    /// Supplies SubType, Target and AppendTarget for the direct jump to a single quest's detail
    /// panel.
    /// </summary>
    public GuideQuestInfo quest_info;

    /// <summary>
    /// Set only by OpenWindow and consumed once in Update, so the quest request and tab
    /// pre-selection run a single time per opened window.
    /// </summary>
    bool refresh = false;


    void Awake()
    {
        // Scale depends on the device type. Any other device type keeps the prefab's own scale.
        if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
        {
            transform.localScale = CommonData.iphonescale;
        }
        else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
        {
            transform.localScale = CommonData.ipadscale;
        }

        // The detail panel starts hidden so the quest list is what appears first.
        quest_detail_panel.gameObject.SetActive(false);
        //每次打开都需要warn状态要刷新
        RefreshWarnUI();
    }

	void Start ()
    {
        
	}

    void Update()
    {

        // Runs on a frame after OpenWindow has set the flag. The quest request is sent before a
        // tab is checked, and the flag is cleared at the end so this block never repeats.
        if(refresh)
        {
            QuestManager.Instance.ReqAllQuest();
            if (ShowBuildingQuestPanel)
                build_tab.isChecked = true;
            if (ShowBuildingCharPanel)
                char_tab.isChecked = true;
            refresh = false;
        }
    }

    /// <summary>
    /// Loads the prefab and places it at the z depth handed out by CommonData.GetDepth;
    /// DismissPanel gives that same depth back. If loading fails the method returns null, but the
    /// guide arrow is still hidden.
    /// </summary>
    public static GameObject OpenWindow()
    {
        GameObject obj = U3dCmn.GetObjFromPrefab("Quest/QuestWin");

        if (obj != null)
        {
            obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
            obj.GetComponent<QuestWin>().refresh = true;
        }

        //关掉引导小手
        NewbieQuestManager.Instance.HideUIPromptArrow();
        return obj;    
    }

    public void DismissPanel()
    {
        // Returns the depth this window took in OpenWindow. It must come before Destroy, while the
        // transform can still be read.
        CommonData.SubDepth(this.transform.localPosition.z);
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// Clears the detail flag so InitialData rebuilds the list for the checked tab, then scrolls
    /// that tab's panel back to its start.
    /// </summary>
    private void ChangePanel()
    {
        this.ShowQuestDeatialPanel = false;
        InitialData();
        if (char_tab.isChecked)
        {
            char_quest_panel.ResetPosition();
        }
        else if (build_tab.isChecked)
        {
            build_quest_panel.ResetPosition();
        }
        else if (daily_tab.isChecked)
        {
            daily_quest_panel.ResetPosition();
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitialData()
    {
        // Only one branch runs, tested in the order character, building, daily. If no tab is
        // checked, only the warning marks are refreshed.
        if (char_tab.isChecked)
        {
            // While the detail panel is showing, the list is left as it is so the detail view is
            // not replaced.
            if (!ShowQuestDeatialPanel)
            {
                char_quest_obj.SetActive(true);
                quest_detail_panel.gameObject.SetActive(false);
                // Old rows are deleted first. Without this, every rebuild would add a second copy
                // of the list.
                U3dCmn.DeleteChildObj(char_quest_grid.gameObject);
                int count = QuestManager.Instance.CharQuestList.Count;
                for (int i = 0; i < count; i++)
                {
                    GameObject item_obj = NGUITools.AddChild(char_quest_grid.gameObject, char_item);
                    // The index is zero-padded to two digits, so rows are named "item00", "item01"
                    // and so on. These names sort in index order up to 99, but "item100" sorts
                    // before "item99".
                    string name = string.Format("item{0:D2}", i);
                    item_obj.name = name;
                    // The list is shown in reverse. With 3 quests, row item00 shows element 2 and
                    // item02 shows element 0.
                    GAMECMD.CharQuest char_quest = QuestManager.Instance.CharQuestList[count - i - 1];
                    item_obj.GetComponent<QuestItem>().InitialCharQuest(char_quest);
                }
                char_quest_grid.Reposition();
            }
            if (ShowBuildingCharPanel)
            {
                // A quest found by the manager is recognized by nType1 above 0. The flag is
                // cleared whether or not the quest was found, so the jump happens at most once.
                GAMECMD.CharQuest char_quest = QuestManager.Instance.GetCharQuest((uint)quest_info.SubType, (uint)quest_info.Target, (uint)quest_info.AppendTarget);
                if (char_quest.nType1 > 0)
                {
                    quest_detail_panel.RevealPanel(char_quest);
                }
                ShowBuildingCharPanel = false;
            }
        }
        else if (build_tab.isChecked)
        {
            if (!ShowQuestDeatialPanel)
            {
                build_quest_obj.SetActive(true);
                quest_detail_panel.gameObject.SetActive(false);
                U3dCmn.DeleteChildObj(build_quest_grid.gameObject);
                int count = QuestManager.Instance.BuildQuestList.Count;
                for (int i = 0; i < count; i++)
                {
                    GameObject item_obj = NGUITools.AddChild(build_quest_grid.gameObject, build_item);
                    string name = string.Format("item{0:D2}", i);
                    item_obj.name = name;
                    GAMECMD.BuildingQuest build_quest = QuestManager.Instance.BuildQuestList[count - i - 1];
                    item_obj.GetComponent<QuestItem>().InitialBuildQuest(build_quest);
                }
                build_quest_grid.Reposition();
            }
            if (ShowBuildingQuestPanel)
            {
                // The same single-use jump as on the character tab, but the lookup uses only
                // SubType and Target, and success is judged by nBuildingID1 above 0.
                GAMECMD.BuildingQuest building_quest = QuestManager.Instance.GetBuildingQuest((uint)quest_info.SubType, (uint)quest_info.Target);
                if (building_quest.nBuildingID1 > 0)
                {
                    quest_detail_panel.RevealPanel(building_quest);
                }
                ShowBuildingQuestPanel = false;
            }
        }
        else if (daily_tab.isChecked)
        {
            if (!ShowQuestDeatialPanel)
            {
                // Message 163 is filled with the number of daily assignments used today and the
                // per-day limit.
                today_daily_num.text = String.Format(U3dCmn.GetWarnErrTipFromMB(163), QuestManager.Instance.DailyUsedNumToday, CommonMB.DailyQuestDesc_Info.DailyQuestNumPerDay);
                daily_quest_obj.SetActive(true);
                quest_detail_panel.gameObject.SetActive(false);
                U3dCmn.DeleteChildObj(daily_quest_grid.gameObject);
                int count = QuestManager.Instance.DailyQuestList.Count;
                for (int i = 0; i < count; i++)
                {
                    GameObject item_obj = NGUITools.AddChild(daily_quest_grid.gameObject, daily_item);
                    string name = string.Format("item{0:D2}", i);
                    item_obj.name = name;
                    // Unlike the other two tabs, daily quests are shown in the manager's own
                    // order.
                    GAMECMD.DailyQuest daily_quest = QuestManager.Instance.DailyQuestList[i];
                    item_obj.GetComponent<QuestItem>().InitialDailyQuest(daily_quest);
                }

                // Exactly one daily button is shown. An accepted quest shows give-up; otherwise,
                // used equal to the limit shows reset, and anything else shows refresh. With a
                // limit of 5 and 5 used, the reset button appears. Because the test is equality, a
                // used count above the limit falls to the refresh branch.
                if (QuestManager.Instance.IsAcceptDailyQuest)
                {
                    giveup_daily_btn.gameObject.SetActive(true);
                    reset_daily_btn.gameObject.SetActive(false);
                    refresh_daily_btn.gameObject.SetActive(false);
                }
                else if (QuestManager.Instance.DailyUsedNumToday == CommonMB.DailyQuestDesc_Info.DailyQuestNumPerDay)
                {
                    reset_daily_btn.gameObject.SetActive(true);
                    giveup_daily_btn.gameObject.SetActive(false);
                    refresh_daily_btn.gameObject.SetActive(false);
                }
                else
                {
                    giveup_daily_btn.gameObject.SetActive(false);
                    reset_daily_btn.gameObject.SetActive(false);
                    refresh_daily_btn.gameObject.SetActive(true);
                }

                daily_quest_grid.Reposition();
            }
        }

        // Runs after every branch, even when the list was kept because the detail panel is open.
        RefreshWarnUI();
    }

    private void OpenQuestDetailPanel()
    {
        if (!ShowQuestDeatialPanel)
        {
        }
    }

    /// <summary>
    /// 放弃每日任务按钮响应函数
    /// </summary>
    private void GiveUpDailyQuest()
    {
        // Shows message 166 in a confirmation popup. The give-up request is sent only from the
        // popup callback.
        String str = U3dCmn.GetWarnErrTipFromMB(166);
        PopConfirmWin.instance.ShowPopWin(str, SureGiveUpDailyQuest);
    }

    private void SureGiveUpDailyQuest(GameObject obj)
    {
        QuestManager.Instance.GiveUpDailyQuest();
    }

    /// <summary>
    /// 刷新每日任务按钮响应函数
    /// </summary>
    private void RefreshDailyQuest()
    {
        // Message 165 is filled with the refresh cost in diamonds before the confirmation is
        // shown.
        String str = String.Format(U3dCmn.GetWarnErrTipFromMB(165), CommonMB.DailyQuestDesc_Info.RereshDailyQuestCost);
        PopConfirmWin.instance.ShowPopWin(str, SureRefreshDailyQuest);
    }

    private void SureRefreshDailyQuest(GameObject obj)
    {
        // Diamonds are checked only after the player confirms. If the cost is above the balance,
        // the recharge prompt opens and no request is sent; a cost equal to the balance is
        // allowed.
        if (CommonMB.DailyQuestDesc_Info.RereshDailyQuestCost > (Int64)CommonData.player_online_info.Diamond)
        {
            U3dCmn.ShowRechargePromptWindow();
            return;
        }
        QuestManager.Instance.RefreshDailyQuest();
    }

    /// <summary>
    /// 充值每日任务可刷新次数
    /// </summary>
    public void ResetDailyQuest()
    {
        // Message 167 is filled with the reset cost, and the reset itself waits for the popup
        // callback.
        String str = String.Format(U3dCmn.GetWarnErrTipFromMB(167), CommonMB.DailyQuestDesc_Info.ResetDailyQuestCost);
        PopConfirmWin.instance.ShowPopWin(str, SureResetDailyQuest);
    }

    private void SureResetDailyQuest(GameObject obj)
    {
        // The same check as for refresh, but against the reset cost. The balance is cast to Int64
        // for the comparison.
        if (CommonMB.DailyQuestDesc_Info.ResetDailyQuestCost > (Int64)CommonData.player_online_info.Diamond)
        {
            U3dCmn.ShowRechargePromptWindow();
            return;
        }
        QuestManager.Instance.ResetDailyQuest();
    }

    /// <summary>
    /// 根据任务完成状态刷新三种任务的红叉标志
    /// </summary>
    private void RefreshWarnUI()
    {
        // Each tab's mark is shown only when its finished count is above 0, and hidden otherwise.
        if (QuestManager.Instance.CharFinishNum > 0)
        {
            char_finish_icon.gameObject.SetActive(true);
        }
        else
        {
            char_finish_icon.gameObject.SetActive(false);
        }

        if (QuestManager.Instance.BuildFinishNum > 0)
        {
            build_finish_icon.gameObject.SetActive(true);
        }
        else
        {
            build_finish_icon.gameObject.SetActive(false);
        }

        if (QuestManager.Instance.DailyFinishNum > 0)
        {
            daily_finish_icon.gameObject.SetActive(true);
        }
        else
        {
            daily_finish_icon.gameObject.SetActive(false);
        }
    }
}
