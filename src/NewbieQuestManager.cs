/*
 * Tracks the newbie quest chain, where the current quest ID is always NewbieGuideStep + 1.
 * CheckFinishQuest decides whether a quest is done, either from per-account PlayerPrefs flags
 * written by FinishNewbieQuest or from live building, equipment, skill and technology state.
 * ClaimReward sends a finish request to the server, and a successful ClaimRewardRst bumps the
 * local step and tells NewbieQuestWin to refresh. The Guide* methods send CityMap arrow messages
 * only when the step matches and the quest is unfinished, or finished for the close-window arrows.
 * The static finish_newbie flag switches off the arrow hiding, flag writing and completion check.
 */
using System;
using UnityEngine;

public class NewbieQuestManager : MonoBehaviour
{
	public enum HelpWindowType { UnitBlock = (int)BuildingDefine.BUILDING_UNIVERSITY }
	/// <summary>
	/// The keys are format strings: {0} is filled with the account name, so each account on a
	/// device keeps its own flags.
	/// </summary>
	public static string train_soldier_key = "{0}:TRAINSOLDIER";
	public static string attack_victorpath_key = "{0}:ATTACKVICTORPATH";
	public static string use_ore_item = "{0}:USEOREITEM";

	static NewbieQuestManager _instance = new NewbieQuestManager();
	private NewbieQuestManager(){ }

	public static NewbieQuestManager Instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// Set by NewbieGuideWin.FinishNewbieGuide; once true, HidePromptArrow, HideUIPromptArrow,
	/// FinishNewbieQuest and WhetherCompleteNowQuest return without acting.
	/// </summary>
	public static bool finish_newbie;

	//# OBJECT METHODS #########################################################

	// 유니티 이벤트
	void Start()
	{
	}
	void Update()
	{
	}

	//# CUSTOM METHODS #########################################################

	public int GetLocateType(int ID)
	{
		// Quest IDs 1 to 10 map to the locate type used for arrows and positioning, and any other
		// ID gives 0. For example, ID 3 gives 200, the same number that CheckFinishQuest counts as
		// the building kind for quest 3.
		int type = 0;
		if (ID == 1) {
			type = 4;
		} else if (ID == 2) {
			type = 302;
		} else if (ID == 3) {
			type = 200;
		} else if (ID == 4) {
			type = 1;
		} else if (ID == 5) {
			type = 100;
		} else if (ID == 6) {
			type = 250;
		} else if (ID == 7) {
			type = 315;
		} else if (ID == 8) {
			type = 2;
		} else if (ID == 9) {
			type = 324;
		} else if (ID == 10) {
			type = 400;
		}

		return type;
	}

	public void HidePromptArrow(int building_sort)
	{
		if (!finish_newbie) {
			// The CityMap arrow is removed by building sort, while FarmMap gets a null argument.
			U3dCmn.SendMessage("CityMap", "RemoveArrow", building_sort);
			U3dCmn.SendMessage("FarmMap", "RemoveArrow", null);
		}
	}

	public void HideUIPromptArrow()
	{
		if (!finish_newbie) {
			U3dCmn.SendMessage("CityMap", "HideUIArrow", null);
		}
	}

	public bool CheckFinishQuest(int ID, int SubID)
	{
		// SubID is never read, so the result depends only on ID, and IDs outside 1 to 9, including
		// 10, return false.
		bool complete = false;

		if (ID == 1) {
			// Quests 1, 2 and 9 read flags that FinishNewbieQuest writes, while the rest read game
			// state directly.
			complete = WhetherFinishNewbieQuest(train_soldier_key);
		} else if (ID == 2) {
			complete = WhetherFinishNewbieQuest(attack_victorpath_key);
		} else if (ID == 3) {
			complete = BuildingManager.GetBuildingNum(200) > 0;
		} else if (ID == 4) {
			// The castle must have gone past level 1, meaning it was upgraded at least once.
			complete = BuildingManager.CastleLevel > 1;
		} else if (ID == 5) {
			complete = BuildingManager.GetBuildingNum(100) > 0;
		} else if (ID == 6) {
			complete = EquipManager.Instance.MyEquipMap.Count > 0;
		} else if (ID == 7) {
			complete = SkillManager.instance.MySkillMap.Count > 0;
		} else if (ID == 8) {
			complete = TechnologyManager.instance.CheckIronTech();
		} else if (ID == 9) {
			complete = WhetherFinishNewbieQuest(use_ore_item);
		}

		return complete;
	}

	public void ClaimReward()
	{
		// Step N means quest N + 1 is current; for example, step 0 claims quest 1.
		int labelID = CommonData.player_online_info.NewbieGuideStep + 1;

		GAMECMD.CTS_GAMECMD_FINISH_NEWBIE_QUEST_T req;
		req.nCmd1 = 6;
        req.nGameCmd2 = 7400u;
		req.nStep3 = (uint)labelID;
        TcpMsger.SendLogicData(req);

		// This is registered with the loading manager under the same command code as the request,
		// 7400.
		LoadingManager.instance.AddLoadingCmd (7400);
	}

	public void ClaimRewardRst(byte[] buff)
	{
        var rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_FINISH_NEWBIE_QUEST_T>(buff);
        // Only a zero result advances the local step and refreshes the window; any other result
        // leaves both unchanged.
        if (rst.nRst1 == 0) { // 완료
			CommonData.player_online_info.NewbieGuideStep += 1;
			// NewbieQuestWin.NextStep then rebuilds for the new step or, past the last quest,
			// opens the guide's last step.
			U3dCmn.SendMessage("NewbieQuestWin", "NextStep", null);
		}
	}

	public void FinishNewbieQuest(string quest_key)
	{
		// Nothing is written once the newbie flow is over or the flag is already set.
		if (finish_newbie || WhetherFinishNewbieQuest(quest_key)) {
			return;
		}

		// For an account named A1 and train_soldier_key, the key is "A1:TRAINSOLDIER".
		string key = string.Format(quest_key, CommonData.player_online_info.AccountName);
		// 1 is the only value that WhetherFinishNewbieQuest treats as done.
		PlayerPrefs.SetInt(key, 1);
	}

	public bool WhetherFinishNewbieQuest(string quest_key)
	{
		bool finish = false;

		string key = string.Format(quest_key, CommonData.player_online_info.AccountName);
		// A missing key reads as the default 0, which means not finished.
		if (PlayerPrefs.GetInt(key, 0) == 1) {
			finish = true;
		}

		return finish;
	}

	// 检查当前新手任务
	public void WhetherCompleteNowQuest()
	{
		if (finish_newbie)
		{
			return;
		}

		bool complete = false;
		int labelId = CommonData.player_online_info.NewbieGuideStep + 1;
		if (CommonMB.NewBieQuestInfo_Map.Contains(labelId))
		{
			var quest_info = (NewBieQuestInfo)CommonMB.NewBieQuestInfo_Map[labelId];
			var descs = quest_info.Desc.Split('|');
			// The quest counts as complete if any call returns true. Because CheckFinishQuest
			// ignores its second argument, every iteration gives the same answer.
			for (int i = 0, cnt = descs.Length; i < cnt; i++)
			{
				if (NewbieQuestManager.Instance.CheckFinishQuest(labelId, i + 1))
				{
					complete = true;
				}
			}
		}

		if (complete)
		{
			// Opening the window is left to TaskManager's OpenNewbieQuestWinIfNoCover.
			TaskManager.instance.OpenNewbieQuestWinIfNoCover();
		}
	}

	public void GuideTrainSoldierTab()
	{
		// Step 0 (quest 1, training soldiers) leads through arrows 307, 308 and 327 while
		// unfinished, then 328 to close the barracks once done.
		if (CommonData.player_online_info.NewbieGuideStep == 0 && !CheckFinishQuest(1, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 307);
		}
	}

	public void GuideSelectSoldier()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 0 && !CheckFinishQuest(1, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 308);
		}
	}

	public void GuideTrainSoldierBtn()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 0 && !CheckFinishQuest(1, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 327);
		}
	}

	public void GuideCloseBarrack()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 0 && CheckFinishQuest(1, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 328);
		}
	}

	public bool IsTrainSoldier()
	{
		bool istrain = false;
		// True only during step 0 with quest 1 unfinished; otherwise istrain stays false.
		if (CommonData.player_online_info.NewbieGuideStep == 0 && !CheckFinishQuest(1, 0))
		{
			return true;
		}
		return istrain;
	}

	public void GuideVPSelectStage()
	{
		// Step 1 (quest 2) uses arrows 303 to 306 while unfinished, then 329, 330 and 331 to close
		// the log, window and scene once done.
		if (CommonData.player_online_info.NewbieGuideStep == 1 && !CheckFinishQuest(2, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 303);
		}
	}

	public void GuideVPSelectLevel()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 1 && !CheckFinishQuest(2, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 304);
		}
	}

	public void GuideMarchMaxForce()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 1 && !CheckFinishQuest(2, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 305);
		}
	}

	public void GuideMarchStart()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 1 && !CheckFinishQuest(2, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 306);
		}
	}

	public void GuideCloseLogWin()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 1 && CheckFinishQuest(2, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 329);
		}
	}

	public void GuideCloseVPWin()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 1 && CheckFinishQuest(2, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 330);
		}
	}

	public void GuideCloseVPScene()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 1 && CheckFinishQuest(2, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 331);
		}
	}

	public void GuideBuildMintPanel()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 2 && !CheckFinishQuest(3, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 300);
		}
	}

	public void GuideBuildMintBtn()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 2 && !CheckFinishQuest(3, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 301);
		}
	}

	public void GuideUprageCastle()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 3 && !CheckFinishQuest(4, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 332);
		}
	}

	public void GuideLocateFarm()
	{
		// The farm map gets both the arrow and the position for 100, the same type GetLocateType
		// gives quest 5.
		if (CommonData.player_online_info.NewbieGuideStep == 4 && !CheckFinishQuest(5, 0)) {
			U3dCmn.SendMessage("FarmMap", "LocateArrow", 100);
			U3dCmn.SendMessage("FarmMap", "LocatePosition", 100);
		}
	}

	public void GuideBuildFarmPanel()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 4 && !CheckFinishQuest(5, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 309);
		}
	}

	public void GuideBuildSteelBtn()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 4 && !CheckFinishQuest(5, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 310);
		}
	}

	public void GuideCharSelectEquip()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 5 && !CheckFinishQuest(6, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 316);
		}
	}

	public void GuideCharEquipBtn()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 5 && !CheckFinishQuest(6, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 317);
		}
	}

	public void GuideSkillTab()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 6 && !CheckFinishQuest(7, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 319);
		}
	}

	public void GuideSkillBtn()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 6 && !CheckFinishQuest(7, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 320);
		}
	}

	public void GuildeCloseWindow()
	{
		// Arrow 333 fires for step 3 with quest 4 unfinished, or for steps 5, 6 and 7 with quests
		// 6, 7 and 8 finished. Each case needs a different step, so at most one message is sent
		// per call.
		if (CommonData.player_online_info.NewbieGuideStep == 3 && !CheckFinishQuest(4, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 333);
		}

		if (CommonData.player_online_info.NewbieGuideStep == 5 && CheckFinishQuest(6, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 333);
		}

		if (CommonData.player_online_info.NewbieGuideStep == 6 && CheckFinishQuest(7, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 333);
		}

		if (CommonData.player_online_info.NewbieGuideStep == 7 && CheckFinishQuest(8, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 333);
		}
	}

	public void GuideTechTab()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 7 && !CheckFinishQuest(8, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 321);
		}
	}

	public void GuideSelectTech()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 7 && !CheckFinishQuest(8, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 322);
		}
	}

	public void GuideTechBtn()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 7 && !CheckFinishQuest(8, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 323);
		}
	}

	public void GuideSelectOre()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 8 && !CheckFinishQuest(9, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 325);
		}
	}

	public void GuideUseOreItem()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 8 && !CheckFinishQuest(9, 0)) {
			U3dCmn.SendMessage("CityMap", "LocateArrow", 326);
		}
	}

	public void GuideCloseStatusWin()
	{
		if (CommonData.player_online_info.NewbieGuideStep == 8 && CheckFinishQuest(9, 0)) {
			// This reuses arrow 329, the same one GuideCloseLogWin sends for step 1.
			U3dCmn.SendMessage("CityMap", "LocateArrow", 329);
		}
	}
}
