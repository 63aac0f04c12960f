using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GAMECMD;
using UnityEngine;
using Xunit;

/// <summary>The world map, scouting, attacks, gathering, crystal mines, sieges, reinforcements, marches, warnings.</summary>
public class WorldTests
{
	/// <summary>The map opened on the city (its 1008 reply fills the cache), then a tile's window as the map's tap opens it.</summary>
	static void OpenTile<T>(TestGame g, Action<T> init) where T : MonoBehaviour
	{
		// The map is opened only when it is absent or hidden. A second OpenTile in the same test
		// therefore reuses the open map instead of clicking OpenWorldMap again.
		if (SceneManager.world_map_obj == null || !SceneManager.world_map_obj.activeSelf) g.Do("click SceneManager OpenWorldMap");
		// The prefab path is built from the window class's name, so each window type passed as T
		// needs a prefab of the same name under WorldMap/. init fills the window the way a tap on
		// the map would.
		init(U3dCmn.GetObjFromPrefab("WorldMap/" + typeof(T).Name).GetComponent<T>());
		// Waits for any requests that init sent to be answered before the test clicks on.
		g.Idle();
	}
	/// <summary>
	/// First throws when no cached city has that name, so the name must be one that the 1008 reply
	/// put into city_map.
	/// </summary>
	static TiledCityEntry City(string name) { return TiledStorgeCacheData.instance.city_map.Values.First(c => c.CharName == name); }
	/// <summary>
	/// Both helpers return null when their pop-up is not in the scene, so an Assert.Equal against a
	/// text also fails if the pop-up never opened.
	/// </summary>
	static string Prompt() { return TestGame.Label("PopWindow/PromptWin/pop_text"); }
	static string Warn() { return TestGame.Label("PopWindow/PopWarnWin/pop_text"); }

	static void Push(TestGame g, string line)
	{
		// A reply-file line is split into tokens and packed exactly as an "on KEY" line would be.
		// Idle then lets the game handle the packet and finish any requests that it triggers.
		g.Server.Push(GameServer.ReplyFile.Packet(GameServer.ReplyFile.Tokens(line)));
		g.Idle();
	}

	/// <summary>A tile window's march button, then the deploy window's best troops and march.</summary>
	static void March(TestGame g, string win, string method)
	{
		// The tile window's button opens the deploy window, and MaxForce then fills the deploy
		// slots before StartBattle sends the march.
		g.Do("click " + win + " " + method);
		g.Do("click March/SoldierDeployWin MaxForce");
		g.Do("click March/SoldierDeployWin StartBattle");
	}

	static void OpenMarchList(TestGame g)
	{
		// The three clicks must run in this order: open the army window, select its situation tab,
		// then run InitialData, which builds situation_grid from the marches now held.
		g.Do("click BuildingManager OpenArmyInfoWin");
		g.Do("click March/ArmyInfoWin/situation_tab OnClick");
		g.Do("click March/ArmyInfoWin InitialData");
	}

	[Fact]
	public void Job47_BrowseTheMapAndBookmarkPlaces()
	{
		using (TestGame g = new TestGame())
		{
			// Bob is bookmarked twice. The third CollectPos finds the position already saved and
			// shows the warning instead of sending.
			g.Do("click SceneManager OpenWorldMap");
			foreach (string name in new[] { "Bob", "Cleo", "Bob" })
			{
				// The tile key is written as "x*y", taken from the cached city's position.
				g.Do("click TiledStorgeCacheData OpenTileWin " + City(name).nPosX + "*" + City(name).nPosY);
				g.Do("click WorldMap/WorldPlayerInfoWin FavoritePos");
				g.Do("click Favorite/CollectPosWin CollectPos");
			}
			Assert.Equal("This position is already bookmarked.", Warn());
			g.Do("click Favorite/CollectPosWin DismissPanel");
			// A resource tile at 125*90 opens WorldResInfoWin rather than the player window, and
			// its bookmark is named by resource and level.
			g.Do("click TiledStorgeCacheData OpenTileWin 125*90");
			g.Do("click WorldMap/WorldResInfoWin FavoritePos");
			g.Do("click Favorite/CollectPosWin CollectPos");
			Assert.Equal("Position bookmarked.", Prompt());

			g.Do("click FavoriteManager OpenFavoriteWin");
			Assert.Equal("Iron Lv.2", TestGame.Label("Favorite/FavoriteWin/favorite_grid/item02/name_label"));
			// Deleting item00 (Bob) moves the list up. Cleo's [118,80] becomes item00, and item02
			// no longer exists.
			g.Do("click Favorite/FavoriteWin/favorite_grid/item00 SureDeletePos");
			Assert.Equal("[118,80]", TestGame.Label("Favorite/FavoriteWin/favorite_grid/item00/pos_label"));
			Assert.Null(GameObject.Find("Favorite/FavoriteWin/favorite_grid/item02"));
			// Locate closes the bookmark window and moves the map to the bookmark, which asks for
			// that area again.
			g.Do("click Favorite/FavoriteWin/favorite_grid/item00 Locate");
			Assert.Null(GameObject.Find("Favorite/FavoriteWin"));
			// Four CollectPos clicks send only three 8001 requests, because the duplicate Bob is
			// refused without one. 8002 is the deletion, and the final 1008 comes from Locate.
			Assert.Equal(new[] { "1008", "8001", "8001", "8001", "8002", "1008" }, g.Sent().Where(k => k == "8001" || k == "8002" || k == "1008"));
			// 118 is Cleo's x, which is the bookmark left at item00.
			Assert.Equal(118, TiledStorgeCacheData.instance.now_pos_x);
		}
	}

	[Fact]
	public void Job48_ScoutATarget()
	{
		using (TestGame g = new TestGame())
		{
			// Scouting a city asks for confirmation first. The request goes out only after
			// SurePopWin.
			OpenTile<WorldPlayerInfoWin>(g, w => w.InitialData(City("Bob")));
			g.Do("click WorldMap/WorldPlayerInfoWin DetectPlayer");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			Assert.Equal("2000", TestGame.Label("Battle/DetectResultWin/gold_label"));
			// The player's gold after the scout comes from the server's reply and is not computed
			// here.
			Assert.Equal(2400u, CommonData.player_online_info.Gold);
			g.Do("click Battle/DetectResultWin DismissPanel");

			OpenTile<WorldResInfoWin>(g, w => w.InitialData(TiledStorgeCacheData.instance.res_map.Values.First()));
			g.Do("click WorldMap/WorldResInfoWin DetectRes");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			Assert.Equal("Iron Lv.2[125,90]      Holder: None", TestGame.Label("Battle/DetectResultWin/result_title"));
			g.Do("click Battle/DetectResultWin DismissPanel");

			// Gold is set low just before the crystal mine is opened, so that scout is refused
			// locally.
			CommonData.player_online_info.Gold = 100;
			OpenTile<WorldCrystalMineInfoWin>(g, w => w.InitialData(TiledStorgeCacheData.instance.other_map.Values.First()));
			g.Do("click WorldMap/WorldCrystalMineInfoWin DetectRes");
			Assert.Equal("Not enough gold.", Warn());
			// Only the city scout and the field scout reached the server, in that order; the
			// refused mine scout never sent 1022.
			Assert.Equal(new[] { "1012", "1013" }, g.Sent().Where(k => k == "1012" || k == "1013" || k == "1022"));
		}
	}

	[Fact]
	public void Job49_AttackAPlayersCity()
	{
		using (TestGame g = new TestGame())
		{
			OpenTile<WorldPlayerInfoWin>(g, w => w.InitialData(City("Bob")));
			g.Do("click WorldMap/WorldPlayerInfoWin PvpAttack");
			// With no troops chosen, StartBattle only warns and no march starts.
			g.Do("click March/SoldierDeployWin StartBattle");
			Assert.Equal("Please select troops.", Warn());
			// Dan's entry is a returning march (nMarchType3=2). It is kept in both 12001 replies,
			// so it survives Bob's battle.
			string dan = " + GAMECMD.AttackMarchStatus nEventID1=27 nCombatType2=1 nMarchType3=2 nMarchTime4=90 nTotalTime5=400 nPosX6=110 nPosY7=70 szName9=Dan";
			// This is set before StartBattle, so the march refresh that follows it returns both
			// marches, giving MarchMap two entries.
			g.On("12001", "12001 GAMECMD.STC_GAMECMD_GET_ATTACK_MARCH_STATUS_T nRst1=0 nNum2=2 + GAMECMD.AttackMarchStatus nEventID1=21 nCombatType2=1 nMarchType3=1 nMarchTime4=300 nTotalTime5=300 nPosX6=123 nPosY7=88 szName9=Bob" + dan);
			g.Do("click March/SoldierDeployWin MaxForce");
			g.Do("click March/SoldierDeployWin StartBattle");
			Assert.Equal("Troops are marching to (123,88).", Prompt());
			Assert.Null(GameObject.Find("March/SoldierDeployWin"));
			Assert.Equal(2, MarchManager.instance.MarchMap.Count);

			// The next refresh lists only Dan, so after the battle for event 21 only key 27
			// remains.
			g.On("12001", "12001 GAMECMD.STC_GAMECMD_GET_ATTACK_MARCH_STATUS_T nRst1=0 nNum2=1" + dan);
			Push(g, "12202 GAMECMD.STC_GAMECMD_COMBAT_RESULT_PVP_T nEventID1=21 nCombatResult2=1 nAttackerID4=10001 nDefenderID5=7 nObjID6=7 nCombatType7=1");
			Assert.Equal("Won the battle, returning.", Prompt());
			Assert.Equal(new object[] { 27UL }, MarchManager.instance.MarchMap.Keys.Cast<object>());
			Push(g, "12201 GAMECMD.STC_GAMECMD_MARCH_BACK_PVP_T nEventID1=21 nAttackerID2=10001");
			Assert.Equal("Troops are back in the city.", Prompt());
			// A combat notify for event 61 makes the game request the defend march status (12002)
			// as its last request.
			Push(g, "12203 GAMECMD.STC_GAMECMD_COMBAT_NOTIFY_PVP_T nEventID1=61");
			Assert.Equal("12002", g.Sent().Last());
		}
	}

	[Fact]
	public void Job50_GatherOnAResourceTile()
	{
		using (TestGame g = new TestGame())
		{
			OpenTile<WorldResInfoWin>(g, w => w.InitialData(TiledStorgeCacheData.instance.res_map.Values.First()));
			March(g, "WorldMap/WorldResInfoWin", "AttackRes");
			Assert.Equal("Troops are marching to (125,90).", Prompt());
			// The collect status reply is set before the combat result, because that result makes
			// the game request 12003. The second entry (nType2=2, level 1 at 130,77) becomes
			// item01.
			g.On("12003", "12003 GAMECMD.STC_GAMECMD_GET_COLLECT_MARCH_STATUS_T nRst1=0 nNum2=2 + GAMECMD.CollectMarchStatus nEventID1=31 nType2=1 nLevel3=2 nPosX4=125 nPosY5=90 nLeftTime6=3600 nTotalTime7=3600 nLoad10=5000 nCombatType11=2 + GAMECMD.CollectMarchStatus nEventID1=33 nType2=2 nLevel3=1 nPosX4=130 nPosY5=77 nLeftTime6=900 nTotalTime7=3600 nLoad10=3000 nCombatType11=2");
			Push(g, "12302 GAMECMD.STC_GAMECMD_COMBAT_RESULT_WORLDRES_T nEventID1=21 nCombatResult2=1 nAttackerID4=10001 nPosX5=125 nPosY6=90");
			Assert.Equal("Troops started gathering.", Prompt());
			// The tile's Occupy flag turns on after the win, and the reopened window then disables
			// its attack button and explains why.
			Assert.Equal(1, TiledStorgeCacheData.instance.res_map.Values.First().Occupy);
			OpenTile<WorldResInfoWin>(g, w => w.InitialData(TiledStorgeCacheData.instance.res_map.Values.First()));
			Assert.Equal("You already hold this field.", TestGame.Label("WorldMap/WorldResInfoWin/desc_label"));
			Assert.False(GameObject.Find("WorldMap/WorldResInfoWin/attack_btn").GetComponent<Collider>().enabled);
			g.Do("click WorldMap/WorldResInfoWin DismissPanel");
			OpenMarchList(g);
			Assert.Equal("Oil Lv.1 (130,77)", TestGame.Label("March/ArmyInfoWin/situation_grid/item01/target_label"));
			// item00's operate button recalls the gatherer. This sends 12011 and clears Occupy on
			// the field.
			g.Do("click March/ArmyInfoWin/situation_grid/item00/operate_btn OnClick");
			Assert.Equal("Troops are returning.", Prompt());
			Assert.Equal(0, TiledStorgeCacheData.instance.res_map.Values.First().Occupy);
			Assert.Contains("12011", g.Sent());
		}
	}

	[Fact]
	public void Job51_ACrystalMine()
	{
		using (TestGame g = new TestGame())
		{
			OpenTile<WorldCrystalMineInfoWin>(g, w => w.InitialData(TiledStorgeCacheData.instance.other_map.Values.First()));
			March(g, "WorldMap/WorldCrystalMineInfoWin", "AttackMine");
			Assert.Equal("Troops are marching to (116,84).", Prompt());
			// The two entries use nCombatType11=106 rather than 2, and they are listed as crystal
			// mines.
			g.On("12003", "12003 GAMECMD.STC_GAMECMD_GET_COLLECT_MARCH_STATUS_T nRst1=0 nNum2=2 + GAMECMD.CollectMarchStatus nEventID1=32 nLevel3=3 nPosX4=116 nPosY5=84 nLeftTime6=1800 nTotalTime7=3600 nLoad10=100 nCombatType11=106 + GAMECMD.CollectMarchStatus nEventID1=34 nLevel3=1 nPosX4=101 nPosY5=99 nLeftTime6=600 nTotalTime7=3600 nLoad10=50 nCombatType11=106");
			Push(g, "13002 GAMECMD.STC_GAMECMD_COMBAT_RESULT_DIAMOND_ORE_T nEventID1=22 nCombatResult2=1 nAttackerID4=10001 nPosX5=116 nPosY6=84");
			Assert.Equal("Troops started mining crystal.", Prompt());
			// nExtData2 on the mine tile turns to 1 once mining starts, and the reopened window
			// then disables attacking it.
			Assert.Equal(1u, TiledStorgeCacheData.instance.other_map.Values.First().nExtData2);
			OpenTile<WorldCrystalMineInfoWin>(g, w => w.InitialData(TiledStorgeCacheData.instance.other_map.Values.First()));
			Assert.False(GameObject.Find("WorldMap/WorldCrystalMineInfoWin/attack_btn").GetComponent<Collider>().enabled);
			g.Do("click WorldMap/WorldCrystalMineInfoWin DismissPanel");
			OpenMarchList(g);
			Assert.Equal("Crystal Mine Lv.1 (101,99)", TestGame.Label("March/ArmyInfoWin/situation_grid/item01/target_label"));
			g.Do("click March/ArmyInfoWin/situation_grid/item00/operate_btn OnClick");
			Assert.Equal("Troops are returning.", Prompt());
			// The notify, the auto recall and the march back are pushed in turn. Only the last one
			// brings the back-in-city prompt.
			Push(g, "13003 GAMECMD.STC_GAMECMD_COMBAT_NOTIFY_DIAMOND_ORE_T");
			Push(g, "13004 GAMECMD.STC_GAMECMD_COMBAT_NOTIFY_DIAMOND_ORE_AUTO_RECALL_T nEventID1=32 nPosX2=116 nPosY3=84");
			Push(g, "13001 GAMECMD.STC_GAMECMD_MARCH_BACK_DIAMOND_ORE_T nEventID1=22");
			Assert.Equal("Troops are back in the city.", Prompt());
			// The mine march request comes before the mine recall request.
			Assert.Equal(new[] { "13000", "12012" }, g.Sent().Where(k => k == "13000" || k == "12012"));
		}
	}

	[Fact]
	public void Job52_BesiegeACityAndRecallTheSiege()
	{
		using (TestGame g = new TestGame())
		{
			g.On("12200", "12200 GAMECMD.STC_GAMECMD_START_COMBAT_PVP_T nRst1=-99");
			OpenTile<WorldPlayerInfoWin>(g, w => w.InitialData(City("Bob")));
			March(g, "WorldMap/WorldPlayerInfoWin", "BesiegeCity");
			Assert.Equal("You cannot march while under siege.", TestGame.Label("PopWindow/PopSiegeWarnWin/content_text"));
			g.On("12200", "12200 GAMECMD.STC_GAMECMD_START_COMBAT_PVP_T nRst1=0 nMarchTime2=300");
			OpenTile<WorldPlayerInfoWin>(g, w => w.InitialData(City("Bob")));
			March(g, "WorldMap/WorldPlayerInfoWin", "BesiegeCity");
			// This is set before the siege result, which leads the game to fetch the player's
			// occupations. Bob is item00 and Dan is item01.
			g.On("34502", "34502 GAMECMD.STC_GAMECMD_CITY_OCCUPY_GET_SELF_OCCUPY_T nRst1=0 nProduceTimeUnit2=3600 nNum3=2 + GAMECMD.SelfOccupy nCharID1=7 szName3=Bob nPosX4=123 nPosY5=88 nLoad6=4000 nIronProduce7=900 nLeftTime11=3000 nTotalTime12=3600 + GAMECMD.SelfOccupy nCharID1=9 szName3=Dan nPosX4=110 nPosY5=70 nLoad6=2000 nIronProduce7=450 nLeftTime11=600 nTotalTime12=3600");
			Push(g, "12202 GAMECMD.STC_GAMECMD_COMBAT_RESULT_PVP_T nEventID1=23 nCombatResult2=1 nAttackerID4=10001 nDefenderID5=7 nObjID6=7 nCombatType7=6");
			Assert.Equal("Siege won, loot taken.", Prompt());
			// Bob's cached city turns to besieged after a win with combat type 6, and it turns
			// back after the recall.
			Assert.Equal(1, City("Bob").Siege);
			OpenMarchList(g);
			Assert.Equal("Dan (110,70)", TestGame.Label("March/ArmyInfoWin/situation_grid/item01/target_label"));
			g.Do("click March/ArmyInfoWin/situation_grid/item00/detail_btn OnClick");
			Assert.Equal("60", TestGame.Label("March/SiegeDetailWin/position_obj/Pos3/Num"));
			g.Do("click March/SiegeDetailWin RecallTroops");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			Assert.Equal("Troops are returning.", Prompt());
			Assert.Equal(0, City("Bob").Siege);
			// An auto recall for object 9 (Dan) removes the last siege, so SiegeMap ends empty.
			Push(g, "34503 GAMECMD.STC_GAMECMD_CITY_OCCUPY_ARMY_AUTO_RECALL_T nObjID1=9");
			Assert.Empty(MarchManager.instance.SiegeMap);
			// The status requests 34501 and 34502 are filtered out. That leaves the manual recall
			// (34505) before 34504.
			Assert.Equal(new[] { "34505", "34504" }, g.Sent().Where(k => k.StartsWith("345") && k != "34501" && k != "34502"));
		}
	}

	[Fact]
	public void Job52_BeBesiegedBeatBackAndRescue()
	{
		using (TestGame g = new TestGame())
		{
			// These replies are set first, because the pushes that follow (a type 6 result with
			// the player 10001 as defender, then 13103) make the game ask for the siege status and
			// the received help.
			g.On("34501", "34501 GAMECMD.STC_GAMECMD_CITY_OCCUPY_GET_OCCUPIED_STATUS_T nRst1=0 nOccupierID2=9 szName4=Dan nPosX5=110 nPosY6=70 nArmyForce7=2500 szGuildName9=Raiders LeftTime10=3000");
			g.On("13109", "13109 GAMECMD.STC_GAMECMD_GET_RECEIVED_ASSIST_DEFENDER_T nRst1=0 nNum2=2 + GAMECMD.ReceivedAssistDefender nAccountID1=11 nID2=51 szName4=Eve nArmyForce5=700 nPosX8=126 nPosY9=82 nType11=1 + GAMECMD.ReceivedAssistDefender nAccountID1=8 nID2=52 szName4=Cleo nArmyForce5=900 nPosX8=118 nPosY9=80 nType11=1");
			Push(g, "12202 GAMECMD.STC_GAMECMD_COMBAT_RESULT_PVP_T nEventID1=24 nCombatResult2=1 nAttackerID4=9 nDefenderID5=10001 nObjID6=10001 nCombatType7=6");
			Push(g, "13103");
			g.Do("click MarchManager OpenBesiegedWarnWin");
			Assert.Equal("Dan (Raiders)", TestGame.Label("March/BesiegedWarnWin/name_label"));
			g.Do("click March/BesiegedWarnWin ShoweAssistantWin");
			// Cleo, the second helper, becomes item01 of the help window.
			Assert.Equal("Cleo [118,80]", TestGame.Label("March/AssistCounterSiegeWin/situation_grid/item01/assistant_name"));
			g.Do("click March/AssistCounterSiegeWin CounterSiege");
			g.Do("click March/BesiegedWarnWin BeatBack");
			g.Do("click March/SoldierDeployWin MaxForce");
			// Host.Command is used instead of Do, because Do would wait for the loading mark. The
			// refusal (nNoCombatReason1=1) is pushed while the request is pending, and the mark
			// must clear within half a second.
			g.Host.Command("click March/SoldierDeployWin StartBattle");
			g.Server.Push(GameServer.ReplyFile.Packet(GameServer.ReplyFile.Tokens("13301 GAMECMD.STC_GAMECMD_COMBAT_RESULT_COUNTER_T nNoCombatReason1=1")));
			Assert.True(g.Host.StepUntil(() => !LoadingManager.instance.IsLoading, 0.5f));
			g.Idle();
			// The successful counter carries a combat log with one unit on each side. The log
			// window is built over several steps, so the test waits up to 10 s for it rather than
			// relying on Idle.
			Push(g, "13301 GAMECMD.STC_GAMECMD_COMBAT_RESULT_COUNTER_T nNoCombatReason1=0 + GAMECMD.CombatLog nRand1=7 bAttackerFirst2=1 nCombatType3=10 nCombatResult4=1 AttackerAccountID5=10001 AttackerName9=Commander DefenderAccountID14=9 DefenderName18=Dan nAttackerUnitNum51=1 nDefenderUnitNum52=1 + GAMECMD.CombatLogArmyUnit nExcelID3=1 nLevel4=1 fAtk5=12 fDef6=9 nNum7=100 + GAMECMD.CombatLogArmyUnit nExcelID3=2 nLevel4=1 fAtk5=14 fDef6=8 nNum7=50");
			g.Host.StepUntil(() => GameObject.Find("Battle/BattleLogWin") != null, 10);
			Assert.Equal("Beat back Dan!", TestGame.Label("Battle/BattleLogWin/battle_title"));
			Assert.Null(GameObject.Find("March/BesiegedWarnWin"));
			// Both the refused counter and the successful one sent 13300.
			Assert.Equal(new[] { "13300", "13300" }, g.Sent().Where(k => k == "13300"));
			Push(g, "34506 GAMECMD.STC_GAMECMD_CITY_OCCUPY_RECALL_ARMY_NOTIFY_T");
			// The recall notify makes the game ask for the siege status again.
			Assert.Equal("34501", g.Sent().Last());

			OpenTile<WorldPlayerInfoWin>(g, w => w.InitialData(City("Cleo")));
			Assert.Equal("This city is under siege.", TestGame.Label("WorldMap/WorldPlayerInfoWin/desc_label"));
			March(g, "WorldMap/WorldPlayerInfoWin", "RescueFriend");
			Assert.Equal("Troops are marching to (118,80).", Prompt());
			Push(g, "13352 GAMECMD.STC_GAMECMD_COMBAT_RESULT_RESCUE_T nEventID1=25 nCombatResult2=1");
			Assert.Equal("Won the battle, returning.", Prompt());
			Push(g, "13351 GAMECMD.STC_GAMECMD_MARCH_BACK_RESCUE_T nEventID1=25");
			Assert.Equal("Troops are back in the city.", Prompt());
			foreach (string push in new[] { "13353", "13354", "13355", "13356" }) Push(g, push);
			// Counted from the first rescue request, with the march refreshes (12001) and 19001
			// filtered out. This covers the rescue and the four notifies that follow it.
			Assert.Equal(new[] { "13350", "13109", "12002", "34501", "13109", "34502", "12002" }, g.Sent().SkipWhile(k => k != "13350").Where(k => k != "12001" && k != "19001"));
		}
	}

	[Fact]
	public void Job53_ReinforceAnAllyAndManageHelpReceived()
	{
		using (TestGame g = new TestGame())
		{
			OpenTile<WorldPlayerInfoWin>(g, w => w.InitialData(City("Eve")));
			March(g, "WorldMap/WorldPlayerInfoWin", "AssistFriend");
			Assert.Equal("Troops are marching to (126,82).", Prompt());
			// The sent-help reply is set before the arrival push (13102, bBack2=0), which makes
			// the game fetch it. Cleo's help is item01.
			g.On("13107", "13107 GAMECMD.STC_GAMECMD_GET_SENT_ASSIST_DEFENDER_T nRst1=0 nNum2=2 + GAMECMD.SentAssistDefender nAccountID1=11 nID2=41 szName4=Eve nPosX5=126 nPosY6=82 + GAMECMD.SentAssistDefender nAccountID1=8 nID2=42 szName4=Cleo nPosX5=118 nPosY6=80");
			Push(g, "13102 GAMECMD.STC_GAMECMD_COMBAT_RESULT_ASSIST_DEFENDER_T nEventID1=26 bBack2=0");
			OpenMarchList(g);
			Assert.Equal("Helping Cleo at (118,80)", TestGame.Label("March/ArmyInfoWin/situation_grid/item01/defense_label"));
			g.Do("click March/ArmyInfoWin/situation_grid/item00/operate_btn OnClick");
			Assert.Equal("Troops are returning.", Prompt());
			// Recalling item00 leaves one entry in SentAssistMap.
			Assert.Single(MarchManager.instance.SentAssistMap);

			// Finn has arrived (nID2=51). Gus is still on the way (nID2=0, with left and total
			// times and event 62), and he is listed as item01.
			g.On("13109", "13109 GAMECMD.STC_GAMECMD_GET_RECEIVED_ASSIST_DEFENDER_T nRst1=0 nNum2=2 + GAMECMD.ReceivedAssistDefender nAccountID1=12 nID2=51 szName4=Finn nArmyForce5=650 nPosX8=130 nPosY9=90 nType11=1 + GAMECMD.ReceivedAssistDefender nAccountID1=13 nID2=0 szName4=Gus nArmyForce5=300 nLeftTime6=600 nTotalTime7=900 nPosX8=100 nPosY9=95 nType11=1 nEventID12=62");
			Push(g, "13111");
			g.Do("click MarchManager OpenAssistWarnWin");
			Assert.Equal("Gus [100,95]", TestGame.Label("March/AssistWarnWin/situation_grid/item01/assistant_name"));
			g.Do("click March/AssistWarnWin/situation_grid/item00 CheckArmyDeploy");
			Assert.Equal("90", TestGame.Label("March/AssistTroopDetailWin/position_obj/Pos0/Num"));
			// SetAssist marks Finn as a defender, and the game shows the icon on his list entry.
			g.Do("click March/AssistTroopDetailWin SetAssist");
			Assert.True(GameObject.Find("March/AssistWarnWin/situation_grid/item00/defender_icon").activeSelf);
			// A failing status reply (nRst1=-2) makes CancelAssist show the siege warning instead.
			g.On("13106", "13106 GAMECMD.STC_GAMECMD_ASSIST_DEFENDER_SET_STATUS_T nRst1=-2");
			g.Do("click March/AssistWarnWin/situation_grid/item00 CheckArmyDeploy");
			g.Do("click March/AssistTroopDetailWin CancelAssist");
			Assert.Equal("You cannot accept help while under siege.", TestGame.Label("PopWindow/PopSiegeWarnWin/content_text"));
			g.Do("click March/AssistWarnWin/situation_grid/item00 CheckArmyDeploy");
			// Sending Finn back removes his entry, so Gus moves up to item00.
			g.Do("click March/AssistTroopDetailWin ReturnAssist");
			Assert.Equal("Gus [100,95]", TestGame.Label("March/AssistWarnWin/situation_grid/item00/assistant_name"));
			// Each detail window opened sends 13110, and each set or cancel sends 13106. The two
			// list requests 13107 and 13109 are filtered out.
			Assert.Equal(new[] { "13100", "13104", "13110", "13106", "13110", "13106", "13110", "13105" },
				g.Sent().Where(k => k.StartsWith("131") && k != "13107" && k != "13109"));
		}
	}

	[Fact]
	public void Job54_TrackAndRecallMarches()
	{
		using (TestGame g = new TestGame())
		{
			string dan = " + GAMECMD.AttackMarchStatus nEventID1=27 nCombatType2=1 nMarchType3=1 nMarchTime4=90 nTotalTime5=400 nPosX6=110 nPosY7=70 szName9=Dan";
			// The status replies are pushed directly rather than answered. The list then holds two
			// attack marches and one gatherer.
			Push(g, "12001 GAMECMD.STC_GAMECMD_GET_ATTACK_MARCH_STATUS_T nRst1=0 nNum2=2 + GAMECMD.AttackMarchStatus nEventID1=21 nCombatType2=1 nMarchType3=1 nMarchTime4=300 nTotalTime5=400 nPosX6=123 nPosY7=88 szName9=Bob" + dan);
			Push(g, "12003 GAMECMD.STC_GAMECMD_GET_COLLECT_MARCH_STATUS_T nRst1=0 nNum2=1 + GAMECMD.CollectMarchStatus nEventID1=31 nType2=1 nLevel3=2 nPosX4=125 nPosY5=90 nLeftTime6=3600 nTotalTime7=7200 fProduction8=0.5 nLoad10=5000 nCombatType11=2");
			OpenMarchList(g);
			Assert.Equal("Marches: 3/2", TestGame.Label("March/ArmyInfoWin/march_label"));
			g.Do("click March/ArmyInfoWin/situation_grid/item00/detail_btn OnClick");
			// The countdown runs on the clock: a second may or may not have passed.
			Assert.Matches("^Gathering 1800 per hour, (59:5[89]|01:00:00) left$", TestGame.Label("March/MarchDetailWin/collect_label"));
			g.Do("click March/MarchDetailWin DismissPanel");
			g.Do("click March/ArmyInfoWin/situation_grid/item01/detail_btn OnClick");
			Assert.Equal("Total load: 160", TestGame.Label("March/MarchDetailWin/transport_label"));
			// This is set before the recall, so the refresh after it leaves only Dan, who then
			// becomes item01.
			g.On("12001", "12001 GAMECMD.STC_GAMECMD_GET_ATTACK_MARCH_STATUS_T nRst1=0 nNum2=1" + dan);
			g.Do("click March/MarchDetailWin RecallTroops");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			Assert.Null(GameObject.Find("March/MarchDetailWin"));
			// The recall cost 5 diamonds from the 250 set at login.
			Assert.Equal(245u, CommonData.player_online_info.Diamond);
			Assert.Equal("Dan (110,70)", TestGame.Label("March/ArmyInfoWin/situation_grid/item01/target_label"));

			// With nRst1=-11, the recall answer shows the diamond warning.
			g.On("12010", "12010 GAMECMD.STC_GAMECMD_RECALL_ARMY_T nRst1=-11");
			g.Do("click March/ArmyInfoWin/situation_grid/item01/detail_btn OnClick");
			g.Do("click March/MarchDetailWin RecallTroops");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			Assert.Equal("Not enough diamonds.", Warn());
			Push(g, "12013 GAMECMD.STC_GAMECMD_RECALL_ARMY_NOTIFY_T nEventID1=61 nCombatType2=1");
			Push(g, "12014");
			// Counted from the first 12005 and kept to keys starting with 120. Each detail click
			// sends 12004 and each recall 12010, and the pushed notifies lead to 12002 and 12001.
			Assert.Equal(new[] { "12005", "12004", "12010", "12001", "12004", "12010", "12002", "12001" },
				g.Sent().SkipWhile(k => k != "12005").Where(k => k.StartsWith("120")));
		}
	}

	[Fact]
	public void Job55_IncomingAttackWarnings()
	{
		// The player is in alliance 5; Dan's march comes from it, Eve is in no alliance.
		using (TestGame g = new TestGame(t => {
			// The before action replaces the login's 1006 reply, so the player starts in alliance
			// 5 before the city is built.
			t.On("1006", "1006 GAMECMD.STC_GAMECMD_GET_CHAR_ATB_T nRst1=0 nAccountID2=10001 szName4=Commander nLevel13=5 nPosX16=120 nPosY17=85 nGuideStep23=100 bGuideQuestFinished32=1 nGuildID25=5");
			// Three incoming marches: Dan is in alliance 5, Bob attacks with type 6 (a siege), and
			// Eve has no guild ID.
			t.On("12002", "12002 GAMECMD.STC_GAMECMD_GET_DEFEND_MARCH_STATUS_T nRst1=0 nNum2=3 + GAMECMD.DefendMarchStatus nEventID1=61 nCombatType2=1 nMarchType3=1 nMarchTime4=240 nTotalTime5=300 nPeerPosX6=110 nPeerPosY7=70 nCombatPosX8=120 nCombatPosY9=85 szName11=Dan nGuildID14=5 + GAMECMD.DefendMarchStatus nEventID1=62 nCombatType2=6 nMarchType3=1 nMarchTime4=500 nTotalTime5=600 nPeerPosX6=123 nPeerPosY7=88 nCombatPosX8=120 nCombatPosY9=85 szName11=Bob szDstName13=Commander nGuildID14=6 + GAMECMD.DefendMarchStatus nEventID1=63 nCombatType2=1 nMarchType3=1 nMarchTime4=700 nTotalTime5=800 nPeerPosX6=100 nPeerPosY7=60 nCombatPosX8=120 nCombatPosY9=85 szName11=Eve");
		}))
		{
			// Dan's march is left out because it comes from the player's own alliance.
			Assert.Equal(new[] { "Bob", "Eve" }, MarchManager.instance.DefList.Select(d => DataConvert.BytesToStr(d.szName11)));
			Push(g, "12203 GAMECMD.STC_GAMECMD_COMBAT_NOTIFY_PVP_T nEventID1=61");
			Assert.True(GameObject.Find("MarchManager/defense_warn_icon").activeSelf);
			g.Do("click MarchManager OpenDefenseWarnWin");
			Assert.Equal("From: Bob", TestGame.Label("March/DefenseWarnWin/situation_grid/item00/attacker_name"));
			// Bob's siege (combat type 6) uses the siege icon, not the attack icon.
			Assert.Equal("siege_icon", GameObject.Find("March/DefenseWarnWin/situation_grid/item00/warn_icon").GetComponent<UISprite>().spriteName);
			g.Do("click March/DefenseWarnWin/situation_grid/item00 CheckEnemyTroop");
			Assert.Equal("100", TestGame.Label("March/EnemyTroopWin/position_obj/Pos3/Num"));
			// The enemy window keeps Bob's origin x (nPeerPosX6=123) in a static field.
			Assert.Equal(123u, EnemyTroopWin.posx);

			// Out of the alliance: every attack shows, Eve's too.
			CommonData.player_online_info.AllianceID = 0;
			// The same reply is asked for again, and with no alliance all three marches are listed
			// in reply order.
			g.Do("click MarchManager GetDefWarSituation");
			Assert.Equal(new[] { "Dan", "Bob", "Eve" }, MarchManager.instance.DefList.Select(d => DataConvert.BytesToStr(d.szName11)));
		}
	}
	static ArmyUnit Unit(uint id, uint num) { return new ArmyUnit { nExcelID1 = id, nLevel2 = 1, nNum3 = num }; }
	/// <summary>
	/// The deploy table is read under the keys 0 to Count-1, so the helper expects consecutive
	/// integer slot keys.
	/// </summary>
	static string Slots(Hashtable deploy)
	{
		return string.Join(" ", Enumerable.Range(0, deploy.Count).Select(j => ((ArmyUnit)deploy[j]).nExcelID1 + "x" + ((ArmyUnit)deploy[j]).nNum3));
	}

	/// <summary>Six slots filled greedily, each with the stack of most base force (Force x count, count capped at the
	/// command of 100); defense troops and alliance-crystal troops join the pool; the army itself stays as it was.</summary>
	[Fact]
	public void MaxForceFillsSlotsWithTheStrongestCappedStacks()
	{
		EngineLoop.Reset();
		SoldierManager soldiers = SoldierManager.instance;
		soldiers.SoldierMap = new Hashtable { { "1_1", Unit(1, 250) }, { "2_1", Unit(2, 80) } };
		// The base force of 100 soldiers of unit 1 at level 1 is 2100, which is the cap for one
		// slot.
		Assert.Equal(2100u, U3dCmn.CalcBaseForce(1, 1, 100));
		// The 250 soldiers of unit 1 are split into capped stacks of 100, 100 and 50. The 80 of
		// unit 2 are placed before the remaining 50, because each slot takes the strongest stack
		// left.
		Assert.Equal("1x100 1x100 2x80 1x50", Slots(soldiers.MaxForce()));
		Assert.Equal(250u, ((ArmyUnit)soldiers.SoldierMap["1_1"]).nNum3);

		soldiers.SoldierMap = new Hashtable { { "1_1", Unit(1, 90) }, { "2_1", Unit(2, 80) } };
		DefenseManager.Instance.defense_soldier_map = new Hashtable { { 0, Unit(1, 30) }, { 1, Unit(4, 20) } };
		// The army's 90 and the defense's 30 of unit 1 pool to 120. That gives a stack of 100
		// first and a leftover 20 last, after the 80 of unit 2 and the 20 of unit 4.
		Assert.Equal("1x100 2x80 4x20 1x20", Slots(soldiers.MaxForceForDefense()));
		AllianceCrystalManager.Instance.my_deploy_array = new[] { new ArmyDeploy { nExcelID3 = 3, nLevel4 = 1, nNum5 = 150 } };
		// The 150 of crystal unit 3 split into 100 and 50. The defense pool is not included here,
		// so unit 1 stays at 90.
		Assert.Equal("3x100 2x80 1x90 3x50", Slots(soldiers.MaxForceAllianceCrystal()));
		Assert.Equal(90u, ((ArmyUnit)soldiers.SoldierMap["1_1"]).nNum3);
		soldiers.SoldierMap = new Hashtable();
		// An empty army gives an empty deploy.
		Assert.Empty(soldiers.MaxForce());
	}

	/// <summary>Scouting a city or a field costs the gold of its level (Detect table; a level not there costs 0), asked
	/// before; with less gold the warning shows and nothing is asked.</summary>
	[Theory]
	[InlineData(3u, 3000u, "PopWindow/PopConfirmWin/pop_text", "Scouting costs 600 gold. Scout this target?")]
	[InlineData(10u, 3000u, "PopWindow/PopConfirmWin/pop_text", "Scouting costs 2000 gold. Scout this target?")]
	[InlineData(12u, 0u, "PopWindow/PopConfirmWin/pop_text", "Scouting costs 0 gold. Scout this target?")]
	[InlineData(3u, 599u, "PopWindow/PopWarnWin/pop_text", "Not enough gold.")]
	public void ScoutingCostsTheGoldOfTheTargetsLevel(uint level, uint gold, string label, string text)
	{
		EngineLoop.Reset();
		CommonData.player_online_info.Gold = gold;
		// The window is built without a server. The confirm or warning pop-up that it opens is
		// read straight from the scene.
		GameObject win = U3dCmn.GetObjFromPrefab("WorldMap/WorldPlayerInfoWin");
		win.GetComponent<WorldPlayerInfoWin>().InitialData(new TiledCityEntry { CharName = "Bob", GuildName = "", level = level, nAccountID = 7 });
		win.SendMessage("DetectPlayer");
		Assert.Equal(text, TestGame.Label(label));
	}

	/// <summary>The march icon shows while any march, siege, gatherer, help sent or wounded soldier is out; the
	/// help, attack and siege icons that show are packed from x 230 leftwards in steps of 40.</summary>
	[Fact]
	public void WarningIconsCountWhatIsOut()
	{
		// The manager comes from its resource prefab with empty lists, so all icons start out
		// hidden.
		EngineLoop.Reset();
		MarchManager m = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("MarchManager"))).GetComponent<MarchManager>();
		m.RefreshMarchWarn();
		Assert.False(m.march_warn_icon.gameObject.activeSelf);
		// One help sent is enough to show the march icon, and its iPhone X copy is shown with it.
		m.SentAssistMap["11-41"] = new SentAssistDefender();
		m.RefreshMarchWarn();
		Assert.True(m.march_warn_icon.gameObject.activeSelf && m.iphoneX_march_warn_icon.gameObject.activeSelf);

		m.DefList.Add(new DefendMarchStatus());
		// A nonzero EnemyID counts as being besieged. With one defend march, the defense and siege
		// icons show while the assist icon stays hidden.
		m.Besieged_Info.EnemyID = 9;
		m.RefreshDefenseWarn();
		Assert.Equal(new[] { false, true, true }, new[] { m.assist_warn_icon, m.defense_warn_icon, m.siege_warn_icon }.Select(o => o.activeSelf));
		Assert.Equal(new[] { 230f, 190f }, new[] { m.defense_warn_icon, m.siege_warn_icon }.Select(o => o.transform.localPosition.x));
		m.ReceivedAssistList.Add(new ReceivedAssistDefender());
		m.RefreshDefenseWarn();
		// Each shown icon is placed 40 left of the previous one, in the order assist, defense,
		// siege. Adding help therefore pushes the other two to 190 and 150.
		Assert.Equal(new[] { 230f, 190f, 150f }, new[] { m.assist_warn_icon, m.defense_warn_icon, m.siege_warn_icon }.Select(o => o.transform.localPosition.x));
	}

	/// <summary>A march counts down to its end time ("Marching"/"Returning", the bar by the time gone of the total);
	/// a siege shows its loot so far, four resources at the produce rate per time unit, against its load.</summary>
	[Fact]
	public void MarchAndSiegeCountdownTexts()
	{
		EngineLoop.Reset();
		// End times are written as absolute seconds from now, so each item's time left is the
		// offset added here.
		int now = DataConvert.DateTimeToInt(DateTime.Now);
		Func<MarchSituationItem> item = () => U3dCmn.GetObjFromPrefab("March/MarchSituationItem").GetComponent<MarchSituationItem>();
		MarchSituationItem go = item(), back = item(), done = item(), siege = item();
		// 100 s remain of 400, so 300 s have passed. The bar is 300/400 = 0.75 and the label shows
		// 00:01:40.
		go.InitialMarchData(new AttackMarchStatus { nCombatType2 = 1, nMarchType3 = 1, nMarchTime4 = (uint)now + 100, nTotalTime5 = 400, szName9 = new byte[0] });
		// nMarchType3=2 is a returning march. 3725 s is shown as 01:02:05.
		back.InitialMarchData(new AttackMarchStatus { nCombatType2 = 1, nMarchType3 = 2, nMarchTime4 = (uint)now + 3725, nTotalTime5 = 7450, szName9 = new byte[0] });
		// The end time passed 5 s ago, so the label is empty and the bar is full.
		done.InitialMarchData(new AttackMarchStatus { nCombatType2 = 1, nMarchType3 = 1, nMarchTime4 = (uint)now - 5, nTotalTime5 = 400, szName9 = new byte[0] });
		MarchManager.instance.siege_time_unit = 3600;
		// 600 s have passed (3600 − 3000). Iron at 900 per 3600 s gives 150 for that time, and the
		// label's 600 is four times that.
		siege.InitialSiegeData(new SelfOccupy { szName3 = new byte[0], nLoad6 = 4000, nIronProduce7 = 900, nLeftTime11 = (uint)now + 3000, nTotalTime12 = 3600 });
		// One engine step runs the items' updates, and those updates write the labels and bars.
		EngineLoop.Step(0.01f);

		// Either value is accepted, because a second may tick between setting the time and the
		// step.
		Assert.Contains(go.progress_label.text, new[] { "Marching: 00:01:40", "Marching: 00:01:39" });
		Assert.InRange(go.progress_slider.sliderValue, 0.75f, 0.753f);
		Assert.Contains(back.progress_label.text, new[] { "Returning: 01:02:05", "Returning: 01:02:04" });
		Assert.Equal(("", 1f), (done.progress_label.text, done.progress_slider.sliderValue));
		Assert.Contains(siege.progress_label.text, new[] { "Looted 600/4000", "Looted 601/4000" });
	}
}
