/*
 * Drives the campaign, team dungeon and arena windows through TestGame, with canned replies and
 * g.On overrides where a test needs another server state. Battles are replayed on the client.
 * WaitFor steps frames until the result window exists, then runs 30 more so its labels are filled.
 * Two tests call U3dCmn and ArenaManager directly to check derived numbers: a dungeon level's
 * force, and the arena's attempts and cooldown. The dungeon refuses entry below lord level 10, so
 * tests that need it first set Level to 12.
 */
using System;
using System.Linq;
using GAMECMD;
using UnityEngine;
using Xunit;

// The campaign, the team dungeon, the arena (replies: host/replies/pve.txt).
public class PveTests
{
	/// <summary>Runs frames until the object is there (a replayed battle ends in its result window).</summary>
	static bool WaitFor(TestGame g, string path)
	{
		// The StepUntil result is returned so callers can assert the window appeared; the extra 30
		// frames run either way.
		bool there = g.Host.StepUntil(() => GameObject.Find(path) != null, 30);
		g.Host.Step(30);
		return there;
	}

	[Fact]
	public void CampaignShowsTheChapterStarsAndReplaysTheBattleToItsLog()
	{
		using (TestGame g = new TestGame())
		{
			g.Do("click BuildingManager OpenVP");
			g.Do("click VP/VPLaunchWin/Stage0 OnClick");
			Assert.Equal("Campaign 1", TestGame.Label("VP/VPStageWin/stage_name_label"));
			// 54 is three stars for each of the 18 levels, the last of which is levels[17].
			Assert.Equal("4/54", TestGame.Label("VP/VPStageWin/total_star_label"));
			GameObject[] levels = GameObject.Find("VP/VPStageWin/level_obj").GetComponentsInChildren<VPLevelTemplate>().Select(l => l.gameObject).ToArray();
			Assert.Equal("star_black", levels[1].transform.Find("star_obj/Star2").GetComponent<UISprite>().spriteName);
			Assert.False(levels[2].transform.Find("lock_icon").gameObject.activeSelf);
			Assert.True(levels[3].transform.Find("lock_icon").gameObject.activeSelf);
			Assert.Equal("vp_level_18", levels[17].GetComponent<VPLevelTemplate>().level_icon.spriteName);

			g.Do("click VP/VPStageWin/level_obj/level_template(Clone) OnClick");
			g.Do("click March/SoldierDeployWin StartBattle");
			// StartBattle with no troops chosen only warns; MaxForce fills the deployment before
			// the second try.
			Assert.Equal("Please select troops.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			g.Do("click March/SoldierDeployWin MaxForce");
			g.Do("click March/SoldierDeployWin StartBattle");
			Assert.True(WaitFor(g, "VP/VPBattleLogWin"));
			// This replay earns two of the three stars, with a +500 award.
			Assert.Equal("bigstar_active", GameObject.Find("VP/VPBattleLogWin/star_obj/Star2").GetComponent<UISprite>().spriteName);
			Assert.Equal("bigstar_black", GameObject.Find("VP/VPBattleLogWin/star_obj/Star3").GetComponent<UISprite>().spriteName);
			Assert.Equal("+500", TestGame.Label("VP/VPBattleLogWin/award_obj/item00"));
			Assert.Equal("2", TestGame.Label("VP/VPLaunchWin/challenge_num_label"));

			g.Do("click VP/VPLaunchWin ResetTryNum");
			g.Do("click Items/UseItemWin BuyUseItem");
			// Buying a reset sets the tries to the table's AddNum.
			Assert.Equal(CommonMB.VictorPath_Cfg.AddNum.ToString(), TestGame.Label("VP/VPLaunchWin/challenge_num_label"));
			// Distinct keeps each code's first appearance, so this checks the order in which the
			// three codes were first sent.
			Assert.Equal(new[] { "14002", "12100", "14003" }, g.Sent().Where(k => k == "14002" || k == "12100" || k == "14003").Distinct());
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void TeamDungeonListsTeamsAgainstTheMemberLimitAndJoinsTheRoom()
	{
		using (TestGame g = new TestGame())
		{
			g.Do("click BuildingManager OpenWC");
			// The starting lord level is below 10, so the first attempt to enter is refused.
			Assert.Equal("Needs lord level 10", TestGame.Label("PopWindow/PopWarnWin/pop_text"));

			CommonData.player_online_info.Level = 12;
			g.On("14310", "14310 GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_STATUS_T nRst1=0 nMaxStage3=1 nLeftNum5=2");
			g.Do("click BuildingManager OpenWC");
			Assert.Equal("Tries left: 2", TestGame.Label("BT/BTStageWin/try_num_label"));
			g.Do("click BT/BTStageWin ResetTryNum");
			g.Do("click Items/UseItemWin BuyUseItem");
			Assert.Equal("Tries left: 1", TestGame.Label("BT/BTStageWin/try_num_label"));
			// The purchase brought diamonds from the starting 250 down to 220.
			Assert.Equal("220", CommonData.player_online_info.Diamond.ToString());
			g.Do("click BT/BTStageWin/stage_root/item00 OpenStageInfoWin");
			Assert.Equal("Ann", TestGame.Label("BT/BTTeamListWin/team_grid/item00/captain_label"));
			// The list has two teams; member counts are shown against BT_Cfg.MaxPlayerNum.
			Assert.Equal("4/" + CommonMB.BT_Cfg.MaxPlayerNum, TestGame.Label("BT/BTTeamListWin/team_grid/item01/member_label"));
			Assert.Null(GameObject.Find("BT/BTTeamListWin/team_grid/item02"));

			// This status reply adds an instance id and a stage. After JoinTeam, the list closes
			// and the room window opens with this player as item01.
			g.On("14310", "14310 GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_STATUS_T nRst1=0 nInstanceID2=501 nMaxStage3=1 nLeftNum5=2 nStage7=1");
			g.Do("click BT/BTTeamListWin/team_grid/item00 JoinTeam");
			Assert.Null(GameObject.Find("BT/BTTeamListWin"));
			Assert.Equal("Commander", TestGame.Label("BT/BTRoomWin/member_grid/item01/name_label"));
			Assert.Equal("deploy_btn", GameObject.Find("BT/BTRoomWin/member_grid/item01/operate_btn").GetComponent<UISprite>().spriteName);
			Assert.Contains("14311", g.Sent());

			g.Do("click BT/BTRoomWin/member_grid/item01 DeployTroops");
			g.Do("click March/SoldierDeployWin MaxForce");
			g.Do("click March/SoldierDeployWin StartBattle");
			// After MaxForce, the deployed force shown for this player is 4200.
			Assert.Equal("4200", TestGame.Label("BT/BTRoomWin/member_grid/item01/force_label"));
			Assert.Contains("14305", g.Sent());

			// Started: the team's members show in the battle window.
			g.Do("click BT/BTRoomWin StartBT");
			Assert.Null(GameObject.Find("BT/BTRoomWin"));
			Assert.Equal("Commander", TestGame.Label("BT/BTBattleWin/battle_member_grid/item01/name_label"));
		}
	}

	[Fact]
	public void TeamDungeonBattleOnlyTheCaptainAttacksAndTheLogReplaysToTheWin()
	{
		using (TestGame g = new TestGame())
		{
			CommonData.player_online_info.Level = 12;
			// nInstanceStatus9=1 makes opening the dungeon go straight to the battle window.
			g.On("14310", "14310 GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_STATUS_T nRst1=0 nInstanceID2=501 nMaxStage3=1 nStage7=1 nInstanceStatus9=1");
			g.Do("click BuildingManager OpenWC");
			Assert.Equal("Commander", TestGame.Label("BT/BTBattleWin/battle_member_grid/item01/name_label"));
			g.Do("click BT/BTBattleWin/battle_member_grid/item01 AttackLevel");
			// The team data at this point names another creator, so this player's attack is
			// refused.
			Assert.Equal("Only the captain can attack.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			g.Do("click BT/BTBattleWin/level_grid/item00 CheckEnemyTroop");
			Assert.Equal("Stage 1", TestGame.Label("BT/BTLevelTroopWin/title_label"));

			// The team's data again, now with me as its captain.
			g.On("14311", "14311 GAMECMD.STC_GAMECMD_GET_BURIED_TREASURE_TEAM_DATA_T nRst1=0 nCreatorID2=10001 nEndLeftTime3=600 nNum4=1 + GAMECMD.BuriedTreasureTeam nAccountID1=10001 szName3=Commander nLevel4=12 nArmyForce7=4200 nLeftArmyForce8=4200");
			g.Do("click BTManager ReqBTStatus");
			g.Host.Command("click BT/BTBattleWin/battle_member_grid/item00 AttackLevel");
			Assert.True(g.Host.StepUntil(() => GameObject.Find("Battle/BattleScene") != null, 10));
			Assert.True(WaitFor(g, "PopWindow/YouWonWin"));
			// One attack sends exactly one 12700 and one 12703, in that order.
			Assert.Equal(new[] { "12700", "12703" }, g.Sent().Where(k => k == "12700" || k == "12703"));

			// The troops march back; the captain attacks again.
			g.Server.Push(GameServer.ReplyFile.Packet(GameServer.ReplyFile.Tokens("12701 GAMECMD.STC_GAMECMD_MARCH_BACK_BURIED_TREASURE_T bDestroyed1=0")));
			g.Idle();
			g.Do("click BT/BTBattleWin/battle_member_grid/item00 AttackLevel");
			Assert.Equal(2, g.Sent().Count(k => k == "12700"));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void BTLevelForceIsEachStackForceTimesItsNumber()
	{
		BTMBInfo info = U3dCmn.GetBTLevelInfoFromMb(1, 1);
		float one = U3dCmn.GetSoldierInfoFromMb(1, 1).Force;
		// For level (1,1), the expected force is one soldier's Force × 50 × 6, truncated to int.
		Assert.Equal((int)(one * 50 * 6), U3dCmn.GetBTLevelForce(info));
	}

	[Fact]
	public void ArenaChallengeReplaysTheFightToTheWonWindow()
	{
		using (TestGame g = new TestGame())
		{
			CommonData.player_online_info.Level = 12;
			g.Do("click BuildingManager OpenArenaWin");
			g.Do("click Arena/ArenaWin/challenge_tab OnClick");
			g.Do("click Arena/ArenaWin ChangePanel");
			// Without a saved defense, opening the challenge tab only prompts.
			Assert.Equal("Please deploy troops first.", TestGame.Label("PopWindow/PromptWin/pop_text"));

			g.Do("click Arena/ArenaWin GetArenaData");
			Assert.Equal("Dora", TestGame.Label("Arena/ArenaWin/challenge_grid/item00/name_label"));
			Assert.Equal("Fay", TestGame.Label("Arena/ArenaWin/challenge_grid/item02/name_label"));
			Assert.Equal("Challenges left: 3", TestGame.Label("Arena/ArenaWin/cd_label"));
			g.Do("click Arena/ArenaWin/challenge_grid/item00 ChallengeTarget");
			// The challenge is replayed on the client and ends in ArenaWonWin; 12600 is among the
			// codes it sent.
			Assert.True(WaitFor(g, "Arena/ArenaWonWin"));
			Assert.Contains("12600", g.Sent());

			// A fight from the challenge log, watched to its end.
			g.Do("click Arena/ArenaWin OpenChallengeLogWin");
			Assert.Equal("You beat Fay.", TestGame.Label("Arena/ChallengeLogWin/log_grid/Log01/content_label"));
			g.Host.Command("click Arena/ChallengeLogWin/log_grid/Log01 PlayBattle");
			g.Host.Step(60);
			Assert.StartsWith("Round ", TestGame.Label("Battle/BattleScene/battle_round"));
			// The battle scene is removed once the replay ends.
			Assert.True(g.Host.StepUntil(() => GameObject.Find("Battle/BattleScene") == null, 30));

			// The defense formation saved; an attempt bought asks for the attempts again.
			g.Do("click Arena/ArenaWin MaxForce");
			g.Do("click Arena/ArenaWin SaveMirrorData");
			Assert.Contains("21004", g.Sent());
			// Buying an attempt sends exactly one more 21003.
			int asked = g.Sent().Count(k => k == "21003");
			g.Do("click Arena/ArenaWin BuyChallenge");
			Assert.Equal(asked + 1, g.Sent().Count(k => k == "21003"));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void ArenaAttemptsCooldownAndRankPaging()
	{
		using (TestGame g = new TestGame())
		{
			// Attempts = bought + the table's ChallengeNum; the cooldown ends now + the seconds left.
			STC_GAMECMD_GET_ARENA_INFO_T info = new STC_GAMECMD_GET_ARENA_INFO_T { nBuyFightTimes5 = 2, nFightLeftTime6 = 90 };
			uint now = (uint)DataConvert.DateTimeToInt(DateTime.Now);
			ArenaManager.instance.GetChallengeDataRst(DataConvert.StructToByte(info));
			Assert.Equal(2 + CommonMB.Arena_Info.ChallengeNum, ArenaManager.instance.total_challenge_times);
			Assert.InRange(ArenaManager.instance.challenge_cd_end, now + 90, now + 91);

			// 12 ranks at 10 a page: two pages; the next page asks for page 1; no third page.
			CommonData.player_online_info.Level = 12;
			g.Do("click BuildingManager OpenArenaWin");
			g.Do("click Arena/ArenaWin/rank_tab OnClick");
			g.Do("click Arena/ArenaWin GetArenaData");
			Assert.Equal("1/2", TestGame.Label("Arena/ArenaWin/page_label"));
			Assert.Equal("[ffffff]Bob[-]", TestGame.Label("Arena/ArenaWin/rank_grid/item01/char_name"));
			g.Do("click Arena/ArenaWin NextPage");
			g.Do("click Arena/ArenaWin NextPage");
			Assert.Equal("2/2", TestGame.Label("Arena/ArenaWin/page_label"));
			// Only pages 0 and 1 were requested: pages are zero-based, so the label 2/2 is index
			// 1.
			uint[] pages = g.Server.Requests.Where(r => StandInServerKey(r) == "21005").Select(r => DataConvert.ByteToStruct<CTS_GAMECMD_GET_ARENA_LIST_T>(r).nPage3).ToArray();
			Assert.Equal(new uint[] { 0, 1 }, pages);
		}
	}

	static string StandInServerKey(byte[] r)
	{
		// KeyOf reads the command key from a raw request, so requests can be filtered by code.
		return GameServer.StandInServer.KeyOf(r);
	}
}
