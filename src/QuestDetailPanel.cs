/*
 * Shows the detail view for one character, building or daily quest and lets the player claim it.
 * Each RevealPanel overload records the quest and its kind, opens and tweens in the detail panel,
 * hides the matching list panel, fills the title and icon from the quest lookups, and hands the
 * reward values to InitialCharQuestAwardUI, which rebuilds the reward grid. ClaimQuest later reads
 * the stored kind to pick which stored quest goes to QuestManager. ClosePanel then hides the view
 * and asks quest_win to re-initialise. The quest_win flag ShowQuestDeatialPanel is set on reveal
 * and cleared on close.
 */
using System;
using UnityEngine;
using CMNCMD;
using GAMECMD;

public class QuestDetailPanel : MonoBehaviour {

    /// <summary>
    /// Owning quest window. Its ShowQuestDeatialPanel flag is kept in step with this panel's
    /// visibility, and its InitialData is called after closing.
    /// </summary>
    public QuestWin quest_win;

    /// <summary>
    /// List panel hidden when a character quest's details are revealed.
    /// </summary>
    public GameObject char_quest_panel;

    /// <summary>
    /// List panel hidden when a building quest's details are revealed.
    /// </summary>
    public GameObject build_quest_panel;

    /// <summary>
    /// List panel hidden when a daily quest's details are revealed.
    /// </summary>
    public GameObject daily_quest_panel;

    public GameObject quest_detail_panel;

    public UILabel quest_title_label;

    public UISprite quest_icon;

    public GameObject quest_icon_bg;

    /// <summary>
    /// Prefab cloned once per reward tile. It must contain a UISprite and a child named "Num"
    /// holding a UILabel, since InitialCharQuestAwardUI looks both up on every clone.
    /// </summary>
    public GameObject reward_item;

    /// <summary>
    /// Parent of the reward tiles. Its children are deleted and rebuilt on every
    /// InitialCharQuestAwardUI call.
    /// </summary>
    public GameObject reward_obj;

    public GameObject claim_btn;

    /// <summary>
    /// Which of the three stored quests is current. Each RevealPanel overload sets it and
    /// ClaimQuest reads it, so only the matching now_ field is meaningful at any time.
    /// </summary>
    QUEST_TYPE quest_type;

    GAMECMD.CharQuest now_char_quest;

    GAMECMD.BuildingQuest now_building_quest;

    GAMECMD.DailyQuest now_daily_quest;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Reveals details for a character quest. quest_type and now_char_quest are stored first, so a
    /// later ClaimQuest sends this quest.
    /// </summary>
    public void RevealPanel(GAMECMD.CharQuest char_quest)
    {
        quest_type = QUEST_TYPE.CHAR;
        now_char_quest = char_quest;
        quest_win.ShowQuestDeatialPanel = true;
        quest_detail_panel.gameObject.SetActive(true);
        // Play(true) runs the tween forward. ClosePanel resets it, so the next reveal plays from
        // the start again.
        quest_detail_panel.GetComponent<UITweener>().Play(true);
        char_quest_panel.SetActive(false);

        // The quest's type, value and extra value together select the record that supplies the
        // title, icon and every reward amount.
        CharQuestInfo quest_info = U3dCmn.GetCharQuestFromMb((int)char_quest.nType1, (int)char_quest.nVal2, (int)char_quest.nExtVal3);
        quest_title_label.text = quest_info.Desc;
        quest_icon.spriteName = quest_info.IconName;
        // Character quests are the only kind that pass army and equipment rewards into the grid.
        InitialCharQuestAwardUI(new QuestReward {
            CharExp = quest_info.CharExp,
            Iron = quest_info.Iron,
            Oil = quest_info.Oil,
            Silicon = quest_info.Silicon,
            Gold = quest_info.Gold,
            Diamond = quest_info.Diamond,
            ItemStr = quest_info.ItemStr,
            ArmyStr = quest_info.ArmyStr,
            EquipStr = quest_info.EquipStr
        });
        // The claim button appears only when the finished flag is exactly 1. Any other value hides
        // it.
        if (char_quest.bFinished4 == 1)
        {
            claim_btn.SetActive(true);
        }
        else
        {
            claim_btn.SetActive(false);
        }
    }

    /// <summary>
    /// Same flow as the character overload, keyed by building id and value. The reward built here
    /// sets no ArmyStr or EquipStr.
    /// </summary>
    public void RevealPanel(GAMECMD.BuildingQuest build_quest)
    {
        quest_type = QUEST_TYPE.BUILD;
        now_building_quest = build_quest;
        quest_win.ShowQuestDeatialPanel = true;
        quest_detail_panel.gameObject.SetActive(true);
        quest_detail_panel.GetComponent<UITweener>().Play(true);
        build_quest_panel.SetActive(false);

        BuildQuestInfo quest_info = U3dCmn.GetBuildingQuestFromMb((int)build_quest.nBuildingID1, (int)build_quest.nVal2);
        quest_title_label.text = quest_info.Desc;
        quest_icon.spriteName = quest_info.IconName;
        InitialCharQuestAwardUI(new QuestReward {
            CharExp = quest_info.CharExp,
            Iron = quest_info.Iron,
            Oil = quest_info.Oil,
            Silicon = quest_info.Silicon,
            Gold = quest_info.Gold,
            Diamond = quest_info.Diamond,
            ItemStr = quest_info.ItemStr
        });
        if (build_quest.bFinished3 == 1)
        {
            claim_btn.SetActive(true);
        }
        else
        {
            claim_btn.SetActive(false);
        }
    }

    /// <summary>
    /// Same flow for a daily quest, looked up by type and star count. Like building quests, it sets
    /// no army or equipment reward.
    /// </summary>
    public void RevealPanel(GAMECMD.DailyQuest daily_quest)
    {
        quest_type = QUEST_TYPE.DAILY;
        now_daily_quest = daily_quest;
        quest_win.ShowQuestDeatialPanel = true;
        quest_detail_panel.gameObject.SetActive(true);
        quest_detail_panel.GetComponent<UITweener>().Play(true);
        daily_quest_panel.SetActive(false);

        DailyQuestInfo quest_info = U3dCmn.GetDailyQuestFromMb((int)daily_quest.nType1, (int)daily_quest.nStar2);
        quest_title_label.text = quest_info.Desc;
        quest_icon.spriteName = quest_info.IconName;
        InitialCharQuestAwardUI(new QuestReward {
            CharExp = quest_info.CharExp,
            Iron = quest_info.Iron,
            Oil = quest_info.Oil,
            Silicon = quest_info.Silicon,
            Gold = quest_info.Gold,
            Diamond = quest_info.Diamond,
            ItemStr = quest_info.ItemStr
        });
        if (daily_quest.bFinished4 == 1)
        {
            claim_btn.SetActive(true);
        }
        else
        {
            claim_btn.SetActive(false);
        }
    }

    /// <summary>
    /// Undoes a reveal: it clears the window flag, resets the tween, deactivates the panel, and
    /// then has quest_win re-initialise its data.
    /// </summary>
    void ClosePanel()
    {
        quest_win.ShowQuestDeatialPanel = false;
        quest_detail_panel.GetComponent<UITweener>().Reset();
        quest_detail_panel.gameObject.SetActive(false);
        quest_win.InitialData();
    }

    /// <summary>
    /// Lays out one tile per reward in a grid of five columns, spaced 70 units apart horizontally
    /// and 40 units down per row, starting at the parent's origin. reward_num counts the tiles
    /// placed so far and fixes the slot of the next one. Tiles appear in a fixed order: experience,
    /// iron, oil, silicon, gold, diamond, then items, soldiers and equipment. Each tile's label
    /// reads "+" followed by the amount formatted by GetNumStr.
    /// </summary>
    public void InitialCharQuestAwardUI(QuestReward quest_info)
    {
        // Old tiles are removed first, so switching between quests does not stack grids on top of
        // each other.
        U3dCmn.DeleteChildObj(reward_obj);
        int px_offset = 70;
        int px_offset_y = -40;
        int px_x = 0;
        int px_y = 0;
        int reward_num = 0;
        // A zero amount gets no tile and does not advance reward_num, so later tiles close the
        // gap.
        if (quest_info.CharExp != 0)
        {
            // For example, with six tiles already placed reward_num is 6, giving column 1 and row
            // 1, so the tile sits at (70, -40).
            int column = reward_num % 5;
            int row = reward_num / 5;
            px_x = column * px_offset;
            px_y = row * px_offset_y;
            var item = NGUITools.AddChild(reward_obj, reward_item);
            item.transform.localPosition = new Vector3(px_x, px_y, 0);
            item.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetExpIconName();
            U3dCmn.GetChildObjByName(item, "Num").
                GetComponent<UILabel>().text = "+" + U3dCmn.GetNumStr((uint)quest_info.CharExp);
            reward_num++;
        }
        if (quest_info.Iron != 0)
        {
            int column = reward_num % 5;
            int row = reward_num / 5;
            px_x = column * px_offset;
            px_y = row * px_offset_y;
            var item = NGUITools.AddChild(reward_obj, reward_item);
            item.transform.localPosition = new Vector3(px_x, px_y, 0);
            item.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetIronIconName();
            U3dCmn.GetChildObjByName(item, "Num").
                GetComponent<UILabel>().text = "+" + U3dCmn.GetNumStr((uint)quest_info.Iron);
            reward_num++;
        }
        if (quest_info.Oil != 0)
        {
            int column = reward_num % 5;
            int row = reward_num / 5;
            px_x = column * px_offset;
            px_y = row * px_offset_y;
            var item = NGUITools.AddChild(reward_obj, reward_item);
            item.transform.localPosition = new Vector3(px_x, px_y, 0);
            item.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetOilIconName();
            U3dCmn.GetChildObjByName(item, "Num").
                GetComponent<UILabel>().text = "+" + U3dCmn.GetNumStr((uint)quest_info.Oil);
            reward_num++;
        }
        if (quest_info.Silicon != 0)
        {
            int column = reward_num % 5;
            int row = reward_num / 5;
            px_x = column * px_offset;
            px_y = row * px_offset_y;
            var item = NGUITools.AddChild(reward_obj, reward_item);
            item.transform.localPosition = new Vector3(px_x, px_y, 0);
            item.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetSiliconIconName();
            U3dCmn.GetChildObjByName(item, "Num").
                GetComponent<UILabel>().text = "+" + U3dCmn.GetNumStr((uint)quest_info.Silicon);
            reward_num++;
        }


        if (quest_info.Gold != 0)
        {
            int column = reward_num % 5;
            int row = reward_num / 5;
            px_x = column * px_offset;
            px_y = row * px_offset_y;
            var item = NGUITools.AddChild(reward_obj, reward_item);
            item.transform.localPosition = new Vector3(px_x, px_y, 0);
            item.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetGoldIconName();
            U3dCmn.GetChildObjByName(item, "Num").
                GetComponent<UILabel>().text = "+" + U3dCmn.GetNumStr((uint)quest_info.Gold);
            reward_num++;
        }

        if (quest_info.Diamond != 0)
        {
            int column = reward_num % 5;
            int row = reward_num / 5;
            px_x = column * px_offset;
            px_y = row * px_offset_y;
            var item = NGUITools.AddChild(reward_obj, reward_item);
            item.transform.localPosition = new Vector3(px_x, px_y, 0);
            item.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetDiamondIconName();
            U3dCmn.GetChildObjByName(item, "Num").
                GetComponent<UILabel>().text = "+" + U3dCmn.GetNumStr((uint)quest_info.Diamond);
            reward_num++;
        }

        // ItemStr holds item id and count pairs joined by '*', so "12*3*40*1" yields two tiles. An
        // odd trailing token is dropped by the integer division. A non-numeric token makes
        // uint.Parse throw, leaving the grid partly built.
        if (quest_info.ItemStr != string.Empty && quest_info.ItemStr != null)
        {
            string[] tmp_item_list = quest_info.ItemStr.Split('*');
            int loop_num = tmp_item_list.Length / 2;
            for (int i = 0; i < loop_num; i++)
            {
                uint item_id = uint.Parse(tmp_item_list[i * 2]);
                uint item_num = uint.Parse(tmp_item_list[i * 2 + 1]);
                int column = reward_num % 5;
                int row = reward_num / 5;
                px_x = column * px_offset;
                px_y = row * px_offset_y;
                var item = NGUITools.AddChild(reward_obj, reward_item);
                item.transform.localPosition = new Vector3(px_x, px_y, 0);
                // The icon comes from the item's info record, and the count comes from the second
                // token of the pair.
                ItemInfo tmp_item_info = U3dCmn.GetItemInfo(item_id);
                item.GetComponentInChildren<UISprite>().spriteName = tmp_item_info.IconName;
                U3dCmn.GetChildObjByName(item, "Num").
                   GetComponent<UILabel>().text = "+" + U3dCmn.GetNumStr(item_num);
                reward_num++;
            }
        }

        // ArmyStr groups soldier id, level and count in threes, so "5*2*100" places one tile
        // showing +100. Leftover tokens beyond the last full triple are ignored.
        if (quest_info.ArmyStr != string.Empty && quest_info.ArmyStr != null)
        {
            string[] io_SoldierList = quest_info.ArmyStr.Split('*');
            int loop_num = io_SoldierList.Length / 3;
            for (int i = 0; i < loop_num; i++)
            {
                uint soldier_id = uint.Parse(io_SoldierList[i * 3]);
                uint soldier_lv = uint.Parse(io_SoldierList[i * 3 + 1]);
                uint soldier_num = uint.Parse(io_SoldierList[i * 3 + 2]);

                int column = reward_num % 5;
                int row = reward_num / 5;
                px_x = column * px_offset;
                px_y = row * px_offset_y;
                var item = NGUITools.AddChild(reward_obj, reward_item);
                item.transform.localPosition = new Vector3(px_x, px_y, 0);
                SoldierDescInfo io_SoldierInfo = U3dCmn.GetSoldierDescFromMb((int)soldier_id, (int)soldier_lv);
                // The icon depends on both the soldier id and the level.
                item.GetComponentInChildren<UISprite>().spriteName = U3dCmn.GetIconFromSoldierID((int)soldier_id, (int)soldier_lv);
                U3dCmn.GetChildObjByName(item, "Num").
                   GetComponent<UILabel>().text = "+" + U3dCmn.GetNumStr((uint)soldier_num);
                reward_num++;
            }
        }

        // EquipStr uses the same id and count pairs as ItemStr, with icons taken from the
        // equipment description.
        if (quest_info.EquipStr != string.Empty && quest_info.EquipStr != null)
        {
            string[] io_EquipList = quest_info.EquipStr.Split('*');
            int loop_num = io_EquipList.Length / 2;
            for (int i = 0; i < loop_num; i++)
            {
                uint equip_id = uint.Parse(io_EquipList[i * 2]);
                uint equip_num = uint.Parse(io_EquipList[i * 2 + 1]);
                int column = reward_num % 5;
                int row = reward_num / 5;
                px_x = column * px_offset;
                px_y = row * px_offset_y;
                var item = NGUITools.AddChild(reward_obj, reward_item);
                item.transform.localPosition = new Vector3(px_x, px_y, 0);
                EquipDescInfo io_equipInfo = U3dCmn.GetEquipDesc(equip_id);
                item.GetComponentInChildren<UISprite>().spriteName = io_equipInfo.IconName;
                U3dCmn.GetChildObjByName(item, "Num").
                   GetComponent<UILabel>().text = "+" + U3dCmn.GetNumStr((uint)equip_num);
                reward_num++;
            }
        }
    }

    /// <summary>
    /// Sends the claim for whichever quest the last RevealPanel stored, then closes the panel as
    /// soon as that call returns.
    /// </summary>
    public void ClaimQuest()
    {
        if (quest_type == QUEST_TYPE.CHAR) 
        {
            // The character claim passes true as a second argument; the other two kinds take only
            // the quest.
            QuestManager.Instance.ClaimCharQuest(now_char_quest, true);
        } 
        else if (quest_type == QUEST_TYPE.BUILD)
        {
            QuestManager.Instance.ClaimBuildQuest(now_building_quest);
        }
        else if (quest_type == QUEST_TYPE.DAILY)
        {
            QuestManager.Instance.ClaimDailyQuest(now_daily_quest);
        }

        ClosePanel();
    }

}
