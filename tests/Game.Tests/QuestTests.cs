/*
 * Drives the quest, newbie-guide, login-reward and free-gem windows through a TestGame, which
 * answers numbered commands with reply lines registered by On, replays clicks on scene objects and
 * records the command codes the client sends. Most tests register their replies before the click
 * that asks for them. They then read labels by scene path, check the player's diamond or VIP
 * totals and check the order of the sent codes. Server pushes go in through Server.Push and are
 * read after Idle. Some tests call the managers' methods directly instead of clicking.
 */
using System.Collections.Generic;
using System.Linq;
using GAMECMD;
using UnityEngine;
using Xunit;

// Main, building and daily quests, the newbie guide, the daily login reward, free gems.
public class QuestTests
{
	/// <summary>
	/// Reply template filled by string.Format: {0} is how many daily quests were used today and {1}
	/// is whether the second quest is accepted. The first quest is 2 stars with no progress; the
	/// second is 3 stars with progress 120.
	/// </summary>
	const string Daily = "7200 GAMECMD.STC_GAMECMD_GET_DAILY_QUEST_T nRst1=0 bCanFetch2=0 nUsedNum3={0} nResetNum4=0 nNum5=2"
		+ " + GAMECMD.DailyQuest nType1=1 nStar2=2 nCurVal3=0 bFinished4=0 bAccepted5=0"
		+ " + GAMECMD.DailyQuest nType1=2 nStar2=3 nCurVal3=120 bFinished4=0 bAccepted5={1}";

	/// <summary>
	/// Opens the quest window, selects the named tab, then calls InitialData so the tab's grid
	/// exists before a test reads it; the grid is read only after all three clicks.
	/// </summary>
	static void OpenTab(TestGame g, string tab)
	{
		g.Do("click TaskManager OpenQuestWin");
		g.Do("click Quest/QuestWin/" + tab + " OnClick");
		g.Do("click Quest/QuestWin InitialData");
	}

	[Fact]
	public void MainAndBuildingQuestsAreClaimedWithTheirRewards()
	{
		using (TestGame g = new TestGame())
		{
			// Character quests: type 1 at value 2 is finished, type 2 at value 1 with extra value
			// 10 is not.
			g.On("7001", "7001 GAMECMD.STC_GAMECMD_GET_CHAR_QUEST_T nRst1=0 CanFetch2=1 nNum3=2 + GAMECMD.CharQuest nType1=1 nVal2=2 nExtVal3=0 bFinished4=1"
				+ " + GAMECMD.CharQuest nType1=2 nVal2=1 nExtVal3=10 bFinished4=0");
			// Building quests: building 1 at level 2 is finished, building 3 at level 1 is not.
			g.On("7100", "7100 GAMECMD.STC_GAMECMD_GET_BUILDING_QUEST_T nRst1=0 bCanFetch2=1 nNum3=2 + GAMECMD.BuildingQuest nBuildingID1=1 nVal2=2 bFinished3=1"
				+ " + GAMECMD.BuildingQuest nBuildingID1=3 nVal2=1 bFinished3=0");
			OpenTab(g, "char_tab");
			// The sorted list (unfinished first) is shown from its end.
			Assert.Equal("Raise your lord to level 2", TestGame.Label("Quest/QuestWin/char_quest_grid/item00/desc_label"));
			// item01 is the unfinished type-2 quest; its text takes the 10 from nExtVal3.
			Assert.Equal("Train 10 Tank troops", TestGame.Label("Quest/QuestWin/char_quest_grid/item01/desc_label"));
			// The finish icon shows because at least one character quest is finished.
			Assert.True(GameObject.Find("Quest/QuestWin/char_finish_icon").activeSelf);
			// An unfinished quest has no claim button until the server's push tells it is done.
			Assert.Null(GameObject.Find("Quest/QuestWin/char_quest_grid/item01/claim_btn"));
			// The push reports type 2 finished with the same values as the list, and Idle lets the
			// client handle it before the button is looked for.
			g.Server.Push(GameServer.ReplyFile.Packet(GameServer.ReplyFile.Tokens("7901 GAMECMD.STC_GAMECMD_NEW_FINISHED_CHAR_QUEST_T nNum1=1 + GAMECMD.FinishedCharQuest nType1=2 nVal2=1 nExtVal3=10")));
			g.Idle();
			Assert.NotNull(GameObject.Find("Quest/QuestWin/char_quest_grid/item01/claim_btn"));
			// item00 is the finished type-1 quest, so this claim is accepted and its reward is
			// shown.
			g.Do("click Quest/QuestWin/char_quest_grid/item00 ClaimReward");
			Assert.Equal("Rewards Experience*200, Diamonds*10, Iron*2000, Oil*2000, Silicon*1000, Gold*1000, Speed Up 1 min*2",
				TestGame.Label("QuestManager/reward_prompt_win/pop_text"));
			// Leaving the tab and coming back, then InitialData, rebuilds the grids after the
			// claim.
			g.Do("click Quest/QuestWin/build_tab OnClick");
			g.Do("click Quest/QuestWin/char_tab OnClick");
			g.Do("click Quest/QuestWin InitialData");
			// As with the character list, the unfinished building quest (building 3) sits at
			// item01.
			Assert.Equal("Upgrade the Warehouse to level 1", TestGame.Label("Quest/QuestWin/build_quest_grid/item01/desc_label"));
			// Building quests are claimed through the detail panel, not from the row.
			g.Do("click Quest/QuestWin/build_quest_grid/item00 OpenQuestDetailPanel");
			g.Do("click Quest/QuestWin/quest_detail_panel ClaimQuest");
			Assert.StartsWith("Rewards Experience*120, Diamonds*2", TestGame.Label("QuestManager/reward_prompt_win/pop_text"));
			List<string> sent = g.Sent();
			// From the first claim on, each claim is followed by a fetch of its own list: 7002
			// then 7001 for the character quest, 7101 then 7100 for the building quest. SkipWhile
			// drops any fetches sent before the first claim.
			Assert.Equal(new[] { "7002", "7001", "7101", "7100" }, sent.Where(c => c == "7002" || c == "7101" || c == "7001" || c == "7100").SkipWhile(c => c != "7002"));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void DailyQuestIsAcceptedFinishedWithDiamondsAndRefreshed()
	{
		using (TestGame g = new TestGame())
		{
			// This count is read before the template below is registered, so it comes from the
			// 7200 reply the game already holds.
			OpenTab(g, "daily_tab");
			Assert.Equal("Daily quests today: 2/5", TestGame.Label("Quest/QuestWin/today_daily_num"));
			Assert.True(GameObject.Find("Quest/QuestWin/daily_quest_grid/item01/accept_btn").activeSelf);
			// From here on the list reply says 3 used and the second quest accepted.
			g.On("7200", string.Format(Daily, 3, 1));
			g.Do("click Quest/QuestWin/daily_quest_grid/item01 AcceptQuest");
			Assert.Equal("120/300", TestGame.Label("Quest/QuestWin/daily_quest_grid/item01/progress_label"));
			Assert.True(GameObject.Find("Quest/QuestWin/giveup_daily_btn").activeSelf);
			// Once a quest is accepted, the other row loses its accept button.
			Assert.Null(GameObject.Find("Quest/QuestWin/daily_quest_grid/item00/accept_btn"));
			// Claiming an unfinished quest offers to finish it for 5 diamonds a star.
			g.Do("click Quest/QuestWin/daily_quest_grid/item01 ClaimReward");
			// 5 diamonds a star times the quest's 3 stars gives 15.
			Assert.Equal("Finish this quest now for 15 diamonds?", TestGame.Label("PopWindow/PopConfirmWin/pop_text"));
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			Assert.StartsWith("Rewards Experience*150", TestGame.Label("QuestManager/reward_prompt_win/pop_text"));
			// Diamonds start at 250, so finishing leaves 250 - 15 = 235.
			Assert.Equal(235u, CommonData.player_online_info.Diamond);
			g.Do("click Quest/QuestWin GiveUpDailyQuest");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			g.Do("click Quest/QuestWin RefreshDailyQuest");
			Assert.Equal("Refresh the daily quests for 10 diamonds?", TestGame.Label("PopWindow/PopConfirmWin/pop_text"));
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			// The refresh costs 10 more: 235 - 10 = 225.
			Assert.Equal(225u, CommonData.player_online_info.Diamond);
			// Five sends, in exactly this order, for the accept, finish, give-up and refresh
			// steps. The list fetch 7200 is left out of the comparison.
			Assert.Equal(new[] { "7202", "7201", "7206", "7205", "7203" }, g.Sent().Where(c => c.StartsWith("72") && c != "7200"));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	// The daily-quest costs: finishing costs 5 diamonds a star of the accepted quest; refresh 10 and reset 50,
	// each asked for first and refused with the recharge prompt when the diamonds are short.
	[Fact]
	public void DailyQuestCostsAreCheckedBeforeSending()
	{
		using (TestGame g = new TestGame())
		{
			// 5 used out of the 5 a day leaves none to accept, and the second quest is already
			// accepted, so the give-up button shows at once.
			g.On("7200", string.Format(Daily, 5, 1));
			OpenTab(g, "daily_tab");
			Assert.True(GameObject.Find("Quest/QuestWin/giveup_daily_btn").activeSelf);
			g.Do("click Quest/QuestWin/daily_quest_grid/item01 InstantFinish");
			Assert.Equal("Finish this quest now for 15 diamonds?", TestGame.Label("PopWindow/PopConfirmWin/pop_text"));
			// DismissPanel closes the prompt without confirming, so no request is sent.
			g.Do("click PopWindow/PopConfirmWin DismissPanel");
			g.Do("click Quest/QuestWin/daily_quest_grid/item00 AcceptQuest");
			Assert.Equal("No daily quests are left today. Reset them for 50 diamonds?", TestGame.Label("PopWindow/PopConfirmWin/pop_text"));
			g.Do("click PopWindow/PopConfirmWin DismissPanel");
			// 8 diamonds is below each of the three costs: 15, 10 and 50.
			CommonData.player_online_info.Diamond = 8;
			// Each paid action asks first; confirming then meets the shortage and shows the
			// refusal instead of sending.
			foreach (string click in new[] { "/daily_quest_grid/item01 InstantFinish", " RefreshDailyQuest", " ResetDailyQuest" })
			{
				g.Do("click Quest/QuestWin" + click);
				g.Do("click PopWindow/PopConfirmWin SurePopWin");
				Assert.Equal("Not enough diamonds.", TestGame.Label("PopWindow/PopConfirmWin/pop_text"));
				g.Do("click PopWindow/PopConfirmWin DismissPanel");
			}
			// None of the three paid requests goes out.
			Assert.DoesNotContain(g.Sent(), c => c == "7203" || c == "7204" || c == "7206");
		}
	}

	// A new player: the guide talks, fights its scripted battle, then hands on to the newbie quests.
	[Fact]
	public void NewbieGuideLeadsToTheNewbieQuests()
	{
		using (TestGame g = new TestGame())
		{
			// Zeroing the guide step and UI guide id, clearing finish_newbie and wiping
			// PlayerPrefs puts the player back at the start of the guide.
			CommonData.player_online_info.NewbieGuideStep = 0;
			CommonData.player_online_info.UIGuideID = 0;
			NewbieQuestManager.finish_newbie = false;
			PlayerPrefs.DeleteAll();
			g.Do("click TaskManager CheckNewbie");
			Assert.Equal("Welcome, commander! Enemies are gathering at our borders.", TestGame.Label("NewbieGuideWin/guide_content"));
			g.Do("click NewbieGuideWin/operate_btn OnClick");
			g.Do("click NewbieGuideWin/operate_btn OnClick");
			// The scripted battle runs over time. StepUntil advances the host until the guide text
			// starts with Victory, with 60 as its bound.
			g.Host.StepUntil(() => TestGame.Label("NewbieGuideWin/guide_content").StartsWith("Victory"), 60);
			Assert.Equal("Victory! Now let us make the city strong.", TestGame.Label("NewbieGuideWin/guide_content"));
			g.Do("click NewbieGuideWin/operate_btn OnClick");
			g.Do("click NewbieGuideWin/operate_btn OnClick");
			// Two more clicks end the guide and destroy its window.
			Assert.Null(GameObject.Find("NewbieGuideWin"));
			// Quest 1 is not done yet: no claim, the start button and an arrow instead.
			Assert.Equal("Train Troops", TestGame.Label("NewbieQuestWin/title_label"));
			// Each subtask row shows; a row's tick shows once it is done.
			Assert.Equal("1. Open the barracks", TestGame.Label("NewbieQuestWin/quest_content/quest_item(Clone)"));
			Assert.Null(GameObject.Find("NewbieQuestWin/quest_content/quest_item(Clone)/UISprite"));
			Assert.Null(GameObject.Find("NewbieQuestWin/claim_btn"));
			// Sets the flag that quest 1 checks, instead of training troops through the UI.
			NewbieQuestManager.Instance.FinishNewbieQuest(NewbieQuestManager.train_soldier_key);
			g.Do("click NewbieQuestWin NextStep");
			g.Do("click NewbieQuestWin FinishQuest");
			// Finishing quest 1 advances NewbieGuideStep to 1 and shows the next newbie quest.
			Assert.Equal(1, CommonData.player_online_info.NewbieGuideStep);
			Assert.Equal("First Campaign", TestGame.Label("NewbieQuestWin/title_label"));
			// Once the newbie quests are done, the guide bar shows the first main quest.
			g.Do("click TaskManager FinishNewbieQuest");
			Assert.Equal("Raise your lord to level 2", TestGame.Label("QuestManager/guide_quest_bar/content_label"));
			// 7400 is sent before 7450, one of each.
			Assert.Equal(new[] { "7400", "7450" }, g.Sent().Where(c => c == "7400" || c == "7450"));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	/// <summary>
	/// One online quest with value 3, and two records with values 2 and 3. The record values are
	/// the days the window lets the player claim.
	/// </summary>
	const string Login = "7300 GAMECMD.STC_GAMECMD_GET_ONLINE_QUEST_T nRst1=0 nNum2=1 nRecordNum3=2 + GAMECMD.OnlineQuest nType1=1 nVal2=3"
		+ " + GAMECMD.OnlineQuestRecord nType1=1 nVal2=2 + GAMECMD.OnlineQuestRecord nType1=1 nVal2=3";

	[Fact]
	public void LoginRewardOfADayIsClaimed()
	{
		using (TestGame g = new TestGame())
		{
			g.On("7300", Login);
			g.Do("click BuildingManager OpenContinuesLoginWin");
			// Reward rows are zero-based by day, so reward1 is day 2.
			Assert.Equal("VIP points +20", TestGame.Label("VIP/LoginRewardWin/RewardGrid/reward1/vip_label"));
			g.Do("click VIP/LoginRewardWin/RewardGrid/reward1 ClaimReward");
			Assert.Equal("Reward claimed.", TestGame.Label("PopWindow/PromptWin/pop_text"));
			// The claimed day loses its button, while day 3 stays claimable.
			Assert.Null(GameObject.Find("VIP/LoginRewardWin/RewardGrid/reward1/claim_btn"));
			Assert.True(GameObject.Find("VIP/LoginRewardWin/RewardGrid/reward2/claim_btn").GetComponent<Collider>().enabled);
			// VIP points go from 0 to 20, and the claim is the last command sent.
			Assert.Equal(20u, CommonData.player_online_info.VipPoint);
			Assert.Equal("7301", g.Sent().Last());
		}
	}

	// CheckClaim: 0 a day already claimed, 1 a day to claim, 2 a day not reached (its button greyed).
	[Fact]
	public void LoginRewardDaysAreClaimableOnlyWhenListed()
	{
		using (TestGame g = new TestGame())
		{
			g.On("7300", Login);
			g.Do("click BuildingManager OpenContinuesLoginWin");
			// Day 1 is not among the records and lies below the current day, so it counts as
			// claimed and has no button.
			Assert.Null(GameObject.Find("VIP/LoginRewardWin/RewardGrid/reward0/claim_btn"));
			foreach (int day in new[] { 2, 3 })
				Assert.True(GameObject.Find("VIP/LoginRewardWin/RewardGrid/reward" + (day - 1) + "/claim_btn").GetComponent<Collider>().enabled);
			// Days 4 and 7 lie beyond the current day: their buttons stay visible but greyed, with
			// the collider off and the disabled sprite.
			foreach (int day in new[] { 4, 7 })
			{
				UIImageButton btn = GameObject.Find("VIP/LoginRewardWin/RewardGrid/reward" + (day - 1) + "/claim_btn").GetComponent<UIImageButton>();
				Assert.False(btn.GetComponent<Collider>().enabled);
				Assert.Equal("button_disable", btn.target.spriteName);
			}
		}
	}

	// The free gems: the video stand-in has none to show (the warning), sharing grants nothing, rating claims.
	[Fact]
	public void FreeGemsAreClaimedWhereTheCodeClaims()
	{
		using (TestGame g = new TestGame())
		{
			g.Do("click BuildingManager OpenFreeGemWin");
			// item02 is the video offer.
			Assert.Equal("Watch a video for 2 diamonds", TestGame.Label("FreeGem/FreeGemWin/reward_grid/item02/item_desc"));
			// Only three offers are listed.
			Assert.Null(GameObject.Find("FreeGem/FreeGemWin/reward_grid/item03"));
			g.Do("click FreeGem/FreeGemWin/reward_grid/item02 GetGem");
			Assert.Equal("No more videos are available now.", TestGame.Label("PopWindow/PromptWin/pop_text"));
			g.Do("click FreeGem/FreeGemWin/reward_grid/item00 GetGem");
			// Sharing sends no 23002, so it grants nothing.
			Assert.DoesNotContain("23002", g.Sent());
			g.Do("click FreeGem/FreeGemWin/reward_grid/item01 GetGem");
			Assert.Equal("You got 10 diamonds.", TestGame.Label("PopWindow/PromptWin/pop_text"));
			// Rating gives 10: 250 + 10 = 260, and its row is removed.
			Assert.Equal(260u, CommonData.player_online_info.Diamond);
			Assert.Null(GameObject.Find("FreeGem/FreeGemWin/reward_grid/item01"));
			// Among the codes starting with 230, exactly 23001 and then 23002 are sent.
			Assert.Equal(new[] { "23001", "23002" }, g.Sent().Where(c => c.StartsWith("230")));
		}
	}

	// CheckFinishQuest: stored flags for quests 1, 2 and 9, the city's state for the others.
	[Fact]
	public void NewbieQuestsAreJudgedByFlagsOrTheCity()
	{
		using (TestGame g = new TestGame())
		{
			NewbieQuestManager m = NewbieQuestManager.Instance;
			// With the finish flag off and PlayerPrefs wiped, no stored quest flag is set.
			NewbieQuestManager.finish_newbie = false;
			PlayerPrefs.DeleteAll();
			Assert.False(m.CheckFinishQuest(1, 1));
			Assert.False(m.CheckFinishQuest(9, 1));
			m.FinishNewbieQuest(NewbieQuestManager.train_soldier_key);
			m.FinishNewbieQuest(NewbieQuestManager.use_ore_item);
			// Quest 1 passes once the train-troops flag is set.
			Assert.True(m.CheckFinishQuest(1, 2));
			// Quest 9 passes once the ore-item flag is set.
			Assert.True(m.CheckFinishQuest(9, 1));
			// Neither flag set above belongs to quest 2.
			Assert.False(m.CheckFinishQuest(2, 1));
			// Quests 4 and 7 are compared with the city as the fixture left it, so the assertions
			// hold whatever the castle level or skill count is.
			Assert.Equal(BuildingManager.CastleLevel > 1, m.CheckFinishQuest(4, 1));
			Assert.Equal(SkillManager.instance.MySkillMap.Count > 0, m.CheckFinishQuest(7, 1));
			Assert.False(m.CheckFinishQuest(10, 1));
		}
	}

	// Unfinished quests first; among main quests the higher type first; GetRewardStr lists what is given.
	[Fact]
	public void QuestsSortAndRewardsRead()
	{
		QuestManager qm = QuestManager.Instance;
		// Trace: the unfinished quests 5 and 2 come first, higher type first; then the finished
		// quests 9 and 2, again higher type first.
		List<CharQuest> cq = new List<CharQuest> { new CharQuest { nType1 = 2, bFinished4 = 1 }, new CharQuest { nType1 = 5 },
			new CharQuest { nType1 = 9, bFinished4 = 1 }, new CharQuest { nType1 = 2 } };
		cq.Sort(qm.SortCharQuest);
		Assert.Equal(new uint[] { 5, 2, 9, 2 }, cq.Select(q => q.nType1));
		Assert.Equal(new byte[] { 0, 0, 1, 1 }, cq.Select(q => q.bFinished4));
		// The unfinished building 2 sorts ahead of the finished building 1.
		List<BuildingQuest> bq = new List<BuildingQuest> { new BuildingQuest { nBuildingID1 = 1, bFinished3 = 1 }, new BuildingQuest { nBuildingID1 = 2 } };
		bq.Sort(qm.SortBuildQuest);
		Assert.Equal(2u, bq[0].nBuildingID1);
		// ItemStr pairs an item id with a count: 3001*2 reads as Speed Up 1 min*2, and 3002*1 as
		// Speed Up 5 min*1, listed after the resources.
		Assert.Equal("Rewards Iron*500, Speed Up 1 min*2, Speed Up 5 min*1",
			qm.GetRewardStr(new QuestReward { Iron = 500, ItemStr = "3001*2*3002*1" }));
	}
}
