/*
 * Drives leaderboards, events and market windows through a TestGame with its default replies.
 * Tests click UI paths, then check labels, the command keys sent, and the bytes of recorded
 * requests. Pages and the market check read recorded requests while holding g.Server.Replies as
 * their lock. Server pushes are built from reply-file tokens and followed by g.Idle. Market opens
 * the market's trade panel for the last three tests, and the TestGame it returns is disposed by
 * the caller's using. Tests that set AllianceID or an event's ServerID put it back, but
 * TotalDiamond is left as set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GAMECMD;
using UnityEngine;
using Xunit;

// Leaderboards, events, event leaderboards, the Holy Grail war, the dragon events, the crystal
// cave, the resource market (replies: host/replies/events.txt).
public class EventTests
{
	/// <summary>The pages asked for by the requests of that command (their nPage3, after the 5-byte header).</summary>
	internal static uint[] Pages(TestGame g, string cmd)
	{
		// Requests are read under the same lock that the market test takes. KeyOf picks the
		// requests of the given command, and the uint at byte 5 of each is returned.
		lock (g.Server.Replies)
			return g.Server.Requests.Where(r => GameServer.StandInServer.KeyOf(r) == cmd).Select(r => BitConverter.ToUInt32(r, 5)).ToArray();
	}

	[Fact]
	public void LeaderboardShowsChampionsAndTheStrongestArmiesByPage()
	{
		using (TestGame g = new TestGame())
		{
			g.Do("click RankManager OpenRankWin");
			Assert.Equal("Ann", TestGame.Label("Rank/RankWin/max_force_tab/champion_name"));
			g.Do("click Rank/RankWin OpenRankPanel Rank1MaxForce");
			Assert.Equal("Commander", TestGame.Label("Rank/RankWin/my_force_item/name_label"));
			Assert.Equal("Bob", TestGame.Label("Rank/RankWin/force_grid/item01/name_label"));
			Assert.Equal("1/2", TestGame.Label("Rank/RankWin/page_num"));
			g.Do("click Rank/RankWin NextPage");
			g.Do("click Rank/RankWin NextPage");
			// Only pages 0 and 1 were asked for. The panel shows 1/2, so the second NextPage, made
			// at the last page, sends no request.
			Assert.Equal(new uint[] { 0, 1 }, Pages(g, "18003"));
		}
	}

	[Fact]
	public void EventsHubListsTheOpenEventsAndOpensTheirWindows()
	{
		using (TestGame g = new TestGame())
		{
			g.Do("click BuildingManager OpenEventWin");
			Assert.Equal("Dragon Summon", TestGame.Label("Event/EventWin/event_grid/item00/evetn_desc"));
			Assert.Equal("Crystal Cave", TestGame.Label("Event/EventWin/event_grid/item08/evetn_desc"));
			// Exactly nine events are listed, item00 to item08.
			Assert.Null(GameObject.Find("Event/EventWin/event_grid/item09"));
			Assert.Equal("Not running", TestGame.Label("Event/EventWin/event_grid/item08/event_status"));
			// An event that is not running shows a prompt instead of opening its window. Running
			// ones open their own windows: item05 opens AchievementWin and item04 opens
			// UniversalEventWin.
			g.Do("click Event/EventWin/event_grid/item08 OpenEventDetailPanel");
			Assert.Equal("The event has not started.", TestGame.Label("PopWindow/PromptWin/pop_text"));
			g.Do("click Event/EventWin/event_grid/item05 OpenEventDetailPanel");
			Assert.Equal("Reach the goals to win rewards.", TestGame.Label("Event/AchievementWin/gem_desc_label"));
			g.Do("click Event/EventWin/event_grid/item04 OpenEventDetailPanel");
			Assert.Equal("Resource output is raised this weekend.", TestGame.Label("Event/UniversalEventWin/content_label"));
		}
	}

	[Fact]
	public void SortEventPutsBuyingFirstThenRunningByNewestAndCheckEventEnableFollowsTheServerAndBuying()
	{
		using (TestGame g = new TestGame())
		{
			g.Do("click BuildingManager OpenEventWin");
			EventWin win = GameObject.Find("Event/EventWin").GetComponent<EventWin>();
			Func<int, EventInfo> ev = id => CommonMB.EventInfo_List.First(e => e.ID == id);
			Assert.Equal(-1, win.SortEvent(ev(2), ev(11)));   // total buy before any other
			Assert.Equal(1, win.SortEvent(ev(9), ev(3)));     // not started (500 s, status 2) after running
			Assert.Equal(-1, win.SortEvent(ev(11), ev(3)));   // both running: the higher ID first
			Assert.Equal(1, win.SortEvent(ev(1), ev(2)));     // two buying events, neither running: the higher ID first

			// With no diamonds spent, event 1 is enabled and event 2 is not. With 250 spent, event
			// 1 is disabled too.
			CommonData.player_online_info.TotalDiamond = 0;
			Assert.True(win.CheckEventEnable(ev(1)));
			Assert.False(win.CheckEventEnable(ev(2)));
			CommonData.player_online_info.TotalDiamond = 250;
			Assert.False(win.CheckEventEnable(ev(1)));
			EventInfo other = ev(3);
			int server = other.ServerID;
			// The same event under another server ID is disabled. The ID is put back afterwards,
			// because the entry is shared config in EventInfo_List.
			other.ServerID = server + 1;
			Assert.False(win.CheckEventEnable(other));
			other.ServerID = server;
		}
	}

	[Fact]
	public void EventLeaderboardsShowTheirRanksAndPage()
	{
		using (TestGame g = new TestGame())
		{
			g.Do("click BuildingManager OpenEventWin");
			g.Do("click Event/EventWin/event_grid/item07 OpenEventDetailPanel");
			g.Do("click Champion/ChampionWin/personal_tab OnClick");
			g.Do("click Champion/ChampionWin ChangePanel");
			Assert.Equal("Ann", TestGame.Label("Champion/ChampionWin/personal_grid/item00/char_name"));
			Assert.Equal("1/3", TestGame.Label("Champion/ChampionWin/page_num"));
			g.Do("click Champion/ChampionWin NextPage");
			// Three NextPage clicks reach page 3/3, but only pages 0, 1 and 2 are requested,
			// because the click at the last page sends nothing.
			g.Do("click Champion/ChampionWin NextPage");
			g.Do("click Champion/ChampionWin NextPage");
			Assert.Equal("3/3", TestGame.Label("Champion/ChampionWin/page_num"));
			Assert.Equal(new uint[] { 0, 1, 2 }, Pages(g, "24002"));

			g.Do("click Event/EventWin/event_grid/item06 OpenEventDetailPanel");
			g.Do("click Arena/ArenaEventWin/rank_tab OnClick");
			g.Do("click Arena/ArenaEventWin ChangePanel");
			Assert.Equal("Bob", TestGame.Label("Arena/ArenaEventWin/rank_grid/item01/char_name"));
			Assert.Equal("120", TestGame.Label("Arena/ArenaEventWin/my_rank_item/score_label"));

			g.Do("click Event/EventWin/event_grid/item02 OpenEventDetailPanel");
			g.Do("click RiseofEmpire/RiseofEmpireWin/rank_tab OnClick");
			g.Do("click RiseofEmpire/RiseofEmpireWin ChangePanel");
			Assert.Equal("500", TestGame.Label("RiseofEmpire/RiseofEmpireWin/rank_grid/item00/point_label"));

			// The server's pushes start and end Rise of Empire.
			g.Server.Push(GameServer.ReplyFile.Packet(GameServer.ReplyFile.Tokens("26104")));
			g.Idle();
			Assert.True(RiseofEmpireManager.Instance.start_event);
			g.Server.Push(GameServer.ReplyFile.Packet(GameServer.ReplyFile.Tokens("26105")));
			g.Idle();
			Assert.False(RiseofEmpireManager.Instance.start_event);
		}
	}

	[Fact]
	public void HolyGrailWarShowsGrailsAndCitiesAndMarchesOnACity()
	{
		using (TestGame g = new TestGame())
		{
			HolyGrailWarWin.OpenWindow();
			// The window is opened directly, so Idle runs until its replies have filled it before
			// the tabs are used.
			g.Idle();
			g.Do("click HolyGrailWar/HolyGrailWarWin/detail_tab OnClick");
			g.Do("click HolyGrailWar/HolyGrailWarWin ChangePanel");
			Assert.Equal("6", TestGame.Label("HolyGrailWar/HolyGrailWarWin/grail_label"));
			Assert.Equal("3000/6000", TestGame.Label("HolyGrailWar/HolyGrailWarWin/city_grid/item00/force_label"));
			Assert.Equal("Camelot [80,20]", TestGame.Label("HolyGrailWar/HolyGrailWarWin/city_grid/item01/city_name"));
			// The detail tab is unchecked by hand before the personal tab is clicked, so that
			// ChangePanel finds only the personal tab checked.
			GameObject.Find("HolyGrailWar/HolyGrailWarWin/detail_tab").GetComponent<UICheckbox>().isChecked = false;
			g.Do("click HolyGrailWar/HolyGrailWarWin/personal_tab OnClick");
			g.Do("click HolyGrailWar/HolyGrailWarWin ChangePanel");
			Assert.Equal("Ann", TestGame.Label("HolyGrailWar/HolyGrailWarWin/personal_grid/item00/char_name"));
			Assert.Equal("1/2", TestGame.Label("HolyGrailWar/HolyGrailWarWin/page_num"));

			// The city's map tile asks for its detail.
			HolyGrailWarManager.Instance.GetHolyCityDetailInfo(40, 60);
			g.Idle();
			Assert.NotNull(GameObject.Find("HolyGrailWar/HolyCityWin"));
			g.Do("click HolyGrailWar/HolyCityWin AttackTarget");
			g.Do("click March/SoldierDeployWin MaxForce");
			g.Do("click March/SoldierDeployWin StartBattle");
			Assert.Contains("12900", g.Sent());
			Assert.Null(GameObject.Find("HolyGrailWar/HolyCityWin"));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void DragonTamerListsDragonsAndMarchesOnOne()
	{
		using (TestGame g = new TestGame())
		{
			g.Do("click BuildingManager OpenEventWin");
			g.Do("click Event/EventWin/event_grid/item01 OpenEventDetailPanel");
			g.Do("click DragonTamer/DragonTamerWin/detail_tab OnClick");
			g.Do("click DragonTamer/DragonTamerWin ChangePanel");
			Assert.Equal("45", TestGame.Label("DragonTamer/DragonTamerWin/point_label"));
			Assert.Equal("Fafnir [30,40]", TestGame.Label("DragonTamer/DragonTamerWin/dragon_grid/item01/name_label"));
			g.Do("click DragonTamer/DragonTamerWin/dragon_grid/item00 OpenDragonInfo");
			Assert.Equal("4000/8000", TestGame.Label("DragonTamer/DragonInfoWin/force_label"));
			// Alliance rank rows are one label: a two-digit rank, a name and points, separated by
			// two spaces.
			Assert.Equal("02  Bears  400", TestGame.Label("DragonTamer/DragonInfoWin/rank_grid/item01"));
			g.Do("click DragonTamer/DragonInfoWin OpenAllianceRecord");
			Assert.Equal("02  Bob  400", TestGame.Label("DragonTamer/DragonAllianceRecordWin/rank_grid/item01"));
			// Marching on the dragon sends 13400, and the prompt shows the dragon's coordinates
			// (10,20).
			g.Do("click DragonTamer/DragonInfoWin AttackDragon");
			g.Do("click March/SoldierDeployWin MaxForce");
			g.Do("click March/SoldierDeployWin StartBattle");
			Assert.Equal("Troops are marching to (10,20).", TestGame.Label("PopWindow/PromptWin/pop_text"));
			Assert.Contains("13400", g.Sent());

			// Using a dragon egg from the items opens its window; two hatch.
			UseDragonEggWin.OpenWindow().GetComponent<UseDragonEggWin>().InitialData(U3dCmn.GetItemInfo(40001));
			// The egg window is opened for item 40001. Typing 2 and hatching sends 5112 and closes
			// the window.
			g.Do("type Items/UseDragonEggWin/num_input 2");
			g.Do("click Items/UseDragonEggWin HatchEgg");
			Assert.Null(GameObject.Find("Items/UseDragonEggWin"));
			Assert.Contains("5112", g.Sent());
		}
	}

	[Fact]
	public void DragonSummonTakesADonationAndMarchesOnTheDragon()
	{
		using (TestGame g = new TestGame())
		{
			g.Do("click BuildingManager OpenEventWin");
			g.Do("click Event/EventWin/event_grid/item00 OpenEventDetailPanel");
			g.Do("click DragonSummon/DragonSummonWin/detail_tab OnClick");
			g.Do("click DragonSummon/DragonSummonWin ChangePanel");
			Assert.Equal("4000/10000", TestGame.Label("DragonSummon/DragonSummonWin/res_progress_label"));
			g.Do("click DragonSummon/DragonSummonWin OpenDonateWin");
			// Donating before any amount has been entered warns instead of sending.
			g.Do("click DragonSummon/DragonSummonDonateWin DonateResource");
			Assert.Equal("Please choose a resource to donate.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			g.Do("type DragonSummon/DragonSummonDonateWin/res_donate_input 1234");
			g.Do("click DragonSummon/DragonSummonDonateWin DonateInPutChange");
			g.Do("click DragonSummon/DragonSummonDonateWin DonateResource");
			// After the donation, the progress reads 4600/10000 and the points read 36.
			Assert.Equal("4600/10000", TestGame.Label("DragonSummon/DragonSummonWin/res_progress_label"));
			Assert.Equal("36", TestGame.Label("DragonSummon/DragonSummonWin/point_label"));
			g.Do("click DragonSummon/DragonSummonWin OpenDonationRecord");
			Assert.Equal("3000", TestGame.Label("DragonSummon/DragonDonationRecordWin/rank_grid/item00/donation_label"));
			GameObject.Find("DragonSummon/DragonSummonWin/detail_tab").GetComponent<UICheckbox>().isChecked = false;
			g.Do("click DragonSummon/DragonSummonWin/personal_tab OnClick");
			g.Do("click DragonSummon/DragonSummonWin ChangePanel");
			Assert.Equal("01  Ann  Wolves  90", TestGame.Label("DragonSummon/DragonSummonWin/rank_grid/item00"));
			// The player's own row keeps the layout of the other rows, with the alliance column
			// left empty.
			Assert.Equal("03  Commander    36", TestGame.Label("DragonSummon/DragonSummonWin/my_rank_label"));
			Assert.Equal("1/2", TestGame.Label("DragonSummon/DragonSummonWin/page_num"));

			g.Do("click DragonSummon/DragonSummonWin OpenDragonInfo");
			Assert.Equal("Ann", TestGame.Label("DragonSummon/DragonInfoSummonWin/rank_grid/item00/name_label"));
			g.Do("click DragonSummon/DragonInfoSummonWin AttackDragon");
			g.Do("click March/SoldierDeployWin MaxForce");
			g.Do("click March/SoldierDeployWin StartBattle");
			Assert.Equal("Troops are marching to (50,70).", TestGame.Label("PopWindow/PromptWin/pop_text"));
			// Only 13450 is sent, never the dragon tamer's 13400: the summoned dragon's march uses
			// its own command.
			Assert.Equal(new[] { "13450" }, g.Sent().Where(k => k == "13450" || k == "13400"));
		}
	}

	[Theory]
	[InlineData("999", "0", "0")]       // under one medal's worth: nothing
	[InlineData("2500", "2", "2000")]   // rounded down to whole medals (DragonMedalResRate 1000)
	[InlineData("9000", "6", "6000")]   // capped at what the summon still needs (10000 - 4000)
	public void DonationGivesOneDragonMedalPerMedalRateOfResource(string typed, string medals, string shown)
	{
		using (TestGame g = new TestGame())
		{
			// Idle lets the window receive the summon's progress, which the cap in the last case
			// depends on.
			DragonSummonWin.OpenWindow();
			g.Idle();
			g.Do("click DragonSummon/DragonSummonWin OpenDonateWin");
			g.Do("type DragonSummon/DragonSummonDonateWin/res_donate_input " + typed);
			g.Do("click DragonSummon/DragonSummonDonateWin DonateInPutChange");
			Assert.Equal(medals, TestGame.Label("DragonSummon/DragonSummonDonateWin/medal_label"));
			// The input is rewritten to the amount actually used. For example, 2500 becomes 2
			// medals and the input shows 2000.
			Assert.Equal(shown, GameObject.Find("DragonSummon/DragonSummonDonateWin/res_donate_input").GetComponent<UIInput>().text);
		}
	}

	[Fact]
	public void CrystalCaveReplaysTheAttackOnTheGuardsAndDefendsTheAllianceCave()
	{
		using (TestGame g = new TestGame())
		{
			// The cave list has two caves, item00 and item01. item00 is held by an alliance and
			// shows a +15% attack buff with a timer.
			g.Do("click AllianceCrystalManager GetCrystalCave true");
			Assert.Equal("Wolves", TestGame.Label("AllianceCrystal/AllianceCrystalScene/cave_root/item00/station_label"));
			Assert.StartsWith("Attack +15%, 00:", TestGame.Label("AllianceCrystal/AllianceCrystalScene/buff_time_label"));
			Assert.Null(GameObject.Find("AllianceCrystal/AllianceCrystalScene/cave_root/item02"));

			g.Do("click AllianceCrystal/AllianceCrystalScene/cave_root/item01 OpenCaveInfoWin");
			g.Do("click AllianceCrystal/AllianceCaveNPCWin AttackCrystalCave");
			g.Do("click March/SoldierDeployWin MaxForce");
			g.Do("click March/SoldierDeployWin StartBattle");
			// The attack on the guards of item01 plays out as a battle in the client. StepUntil
			// runs up to 30 before the log window appears with the win icon.
			Assert.True(g.Host.StepUntil(() => GameObject.Find("Battle/BattleLogWin") != null, 30));
			Assert.Equal("win_icon", GameObject.Find("Battle/BattleLogWin/result_icon").GetComponent<UISprite>().spriteName);

			// A member of the Wolves defends their cave at the free position 3.
			CommonData.player_online_info.AllianceID = 7;
			g.Do("click AllianceCrystal/AllianceCrystalScene/cave_root/item00 OpenCaveInfoWin");
			Assert.Equal("Wolves", TestGame.Label("AllianceCrystal/AllianceCaveDefenderWin/alliance_label"));
			// Defender slot item02 is the free position 3. Defending it sends 13205 and records
			// cave 1 as occupied.
			g.Do("click AllianceCrystal/AllianceCaveDefenderWin/defender_grid/item02 DefendArmy");
			g.Do("click March/SoldierDeployWin MaxForce");
			g.Do("click March/SoldierDeployWin StartBattle");
			Assert.Contains("13205", g.Sent());
			Assert.Equal(1u, AllianceCrystalManager.Instance.occupy_cave_id);
			CommonData.player_online_info.AllianceID = 0;
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	static TestGame Market()
	{
		TestGame g = new TestGame();
		// The market needs a level above 0 before it opens.
		BuildingManager.MarketLevel = 1;   // the market building's level, as the building list gives it
		g.Do("click MarketObj OpenMarketWin");
		g.Do("click Market/MarketWin/trade_tab OnClick");
		g.Do("click Market/MarketWin ChangePanel");
		return g;
	}

	[Fact]
	public void MarketListsOffersMakesTakesAndCancelsThemAndShowsCaravans()
	{
		using (TestGame g = Market())
		{
			// The first offer reads 4000/20000, and the caravan label shows 2/1.
			Assert.Equal("4000/20000", TestGame.Label("Market/MarketWin/trade_grid/item00/term_label"));
			Assert.Equal("2/1", TestGame.Label("Market/MarketWin/caravan_label"));
			g.Do("click Market/MarketWin SelectOffering Oil");
			lock (g.Server.Replies)
				Assert.Equal(2u, BitConverter.ToUInt32(g.Server.Requests.Last(r => GameServer.StandInServer.KeyOf(r) == "20106"), 5));
			g.Do("click Market/MarketWin OpenNewOfferWin");
			g.Do("click Market/MarketOfferWin ReqMakeOffer");
			// Making an offer with no amount warns. After both amounts are typed, the offer is
			// sent and the window closes.
			Assert.Equal("Please enter an amount.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			g.Do("type Market/MarketOfferWin/offering_res_input 5000");
			g.Do("click Market/MarketOfferWin OfferingInPutChange");
			g.Do("type Market/MarketOfferWin/lookingfor_res_input 5000");
			g.Do("click Market/MarketOfferWin LookingforInPutChange");
			g.Do("click Market/MarketOfferWin ReqMakeOffer");
			Assert.Null(GameObject.Find("Market/MarketOfferWin"));
			g.Do("click Market/MarketWin/trade_grid/item02 SureCancelDeal");
			g.Do("click Market/MarketWin/trade_grid/item01 AcceptDeal");
			// Cancel, make and accept were sent in that order: 20101, 20100, 20103, though Where
			// keeps the order in which they were sent.
			Assert.Equal(new[] { "20100", "20101", "20103" }, g.Sent().Where(k => k == "20100" || k == "20101" || k == "20103"));

			// Taking a deal turns to the caravans (the tab group unchecks the trade tab).
			GameObject.Find("Market/MarketWin/trade_tab").GetComponent<UICheckbox>().isChecked = false;
			g.Do("click Market/MarketWin ChangeTradingPanel");
			Assert.NotNull(GameObject.Find("Market/MarketWin/caravan_grid/item00"));

			// The server's cancel push asks for the offers again.
			int browsed = g.Sent().Count(k => k == "20106");
			// A pushed 20102 cancel makes the client send 20106 exactly once more.
			g.Server.Push(GameServer.ReplyFile.Packet(GameServer.ReplyFile.Tokens("20102 GAMECMD.STC_GAMECMD_MARKET_RESOURCE_CANCEL_DEAL_T nRst1=0 nEventID2=901")));
			g.Idle();
			Assert.Equal(browsed + 1, g.Sent().Count(k => k == "20106"));
		}
	}

	[Fact]
	public void AllianceMarketListsRequestsAndTakesOneAndAsksForResources()
	{
		using (TestGame g = Market())
		{
			GameObject.Find("Market/MarketWin/trade_tab").GetComponent<UICheckbox>().isChecked = false;
			g.Do("click Market/MarketWin/alliance_tab OnClick");
			g.Do("click Market/MarketWin ChangePanel");
			// The alliance tab lists requests from alliance members. Accepting item00 sends 20203.
			Assert.Equal("Bob", TestGame.Label("Market/MarketWin/alliance_trade_grid/item01/name_label"));
			Assert.Equal("3000/10000", TestGame.Label("Market/MarketWin/alliance_trade_grid/item00/term_label"));
			g.Do("click Market/MarketWin/alliance_trade_grid/item00 AcceptDeal");
			Assert.Contains("20203", g.Sent());

			g.Do("click Market/MarketWin OpenAllianceRequestWin");
			// Outside an alliance, the request window does not open and a warning shows. With
			// AllianceID 7 the request is sent as 20200 and the window closes.
			Assert.Equal("You need to join an alliance.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			CommonData.player_online_info.AllianceID = 7;
			g.Do("click Market/MarketWin OpenAllianceRequestWin");
			g.Do("type Market/MarketAllianceRequestWin/lookingfor_res_input 2500");
			g.Do("click Market/MarketAllianceRequestWin LookingforInPutChange");
			g.Do("click Market/MarketAllianceRequestWin RequestAllianceTrade");
			Assert.Null(GameObject.Find("Market/MarketAllianceRequestWin"));
			Assert.Contains("20200", g.Sent());
			CommonData.player_online_info.AllianceID = 0;
		}
	}

	[Theory]
	[InlineData("12500", "14000", 1f, "0.9", "2/2")]   // 12000 offered (thousands); the most asked is x1.2; 2 caravans of 10000
	[InlineData("9000", "1000", 0f, "1.1", "2/1")]     // the least asked is x0.8 rounded up to thousands: 8000 (9000/8000)
	public void OfferRatioStaysWithinTheMarketConfigAndCaravansRoundUp(string offered, string asked, float slider, string benefit, string caravans)
	{
		using (TestGame g = Market())
		{
			g.Do("click Market/MarketWin OpenNewOfferWin");
			g.Do("type Market/MarketOfferWin/offering_res_input " + offered);
			g.Do("click Market/MarketOfferWin OfferingInPutChange");
			g.Do("type Market/MarketOfferWin/lookingfor_res_input " + asked);
			g.Do("click Market/MarketOfferWin LookingforInPutChange");
			// The slider the typed amount moved reports its change, as NGUI's slider does.
			GameObject.Find("Market/MarketOfferWin/lookingfor_res_slider").GetComponent<UISlider>().sliderValue = slider;
			g.Do("click Market/MarketOfferWin LookingforSliderChange");
			Assert.Equal(benefit, TestGame.Label("Market/MarketOfferWin/benefit_label"));
			// The caravan label's second number is the count the offer needs, with 10000 per
			// caravan, rounded up. 12000 needs 2 and 9000 needs 1.
			Assert.Equal(caravans, TestGame.Label("Market/MarketOfferWin/caravan_label"));
		}
	}
}
