/*
 * Drives the city screens through a TestGame loaded with a building reply script: g.Do clicks UI
 * paths or sends messages, and each test checks labels, sprites, player data and the command keys
 * the client sent. Some tests skip TestGame and call managers or windows directly after
 * EngineLoop.Reset and CommonMB.Load. g.On swaps the reply for one command key before the click
 * that sends it, which turns a normal success into a failure code. Push wraps a server push and
 * the Idle that lets the game handle it. Static state such as CommonData.player_online_info,
 * BuildingManager's levels and KingdomStatusManager's map is shared between tests; some tests put
 * it back at the end and others leave it as set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// Build and upgrade, demolish and convert, speed-ups, kingdom status, city defense.
public class CityTests
{
	/// <summary>
	/// Res is the resource building's info window; Tiles is the root that holds the plot objects
	/// Tile0, Tile1 and so on, and both are joined into click paths.
	/// </summary>
	const string Res = "Building/ResBuildingInfoWin", Tiles = "BuildingManager/ResObj/";

	/// <summary>
	/// Picks plot Tile2, opens build grid entry item01 and asks to build. The tests that call this
	/// expect an Oil Field under construction on Tile2 afterwards, with the single build queue
	/// busy.
	/// </summary>
	static void BuildOilField(TestGame g)
	{
		// Clicking the empty plot first is what opens the build window that the next two clicks
		// use.
		g.Do("click " + Tiles + "Tile2 OnClick");
		g.Do("click Building/BuildWin/building_grid/item01 OpenBuildingInfoWin");
		g.Do("click Building/BuildWin ReqBuild");
	}

	/// <summary>
	/// The line is split into tokens: a command key, a GAMECMD struct name and field=value pairs,
	/// with " + " starting each nested unit. Those tokens become a packet that the server pushes.
	/// Idle then runs the game until the reply has been handled, so asserts made by the caller
	/// already see its effect.
	/// </summary>
	static void Push(TestGame g, string line)
	{
		g.Server.Push(ReplyFile.Packet(ReplyFile.Tokens(line)));
		g.Idle();
	}

	/// <summary>
	/// GameObject.Find returns null for a path that does not exist, so a wrong path throws here
	/// instead of failing an Assert.
	/// </summary>
	static string Sprite(string path)
	{
		return GameObject.Find(path).GetComponent<UISprite>().spriteName;
	}

	[Fact]
	public void BuildAPlotFinishItThenAFullQueueBuysAnother()
	{
		using (TestGame g = new TestGame("replies/building.txt"))
		{
			// Once the build is under way, the plot shows its timer slider and the oil sprite. The
			// queue label reads 1/1 and the iron label drops to 11800.
			BuildOilField(g);
			Assert.True(GameObject.Find(Tiles + "Tile2/time_slider").activeSelf);
			Assert.Equal("building_oil", Sprite(Tiles + "Tile2/tile_bg"));
			Assert.Equal("1/1", TestGame.Label("BuildingManager/BuildQueue_label"));
			Assert.Equal("11800", TestGame.Label("PlayerInfoManager/IronLabel"));
			// A pushed 2001 event for auto ID 1002 and excel ID 101 finishes the build. It sets
			// the plot to level 1, shows the prompt and frees the queue.
			Push(g, "2001 GAMECMD.STC_GAMECMD_BUILDING_TE_T nEventID1=501 nAutoID2=1002 nExcelID3=101 nType5=1");
			Assert.Equal("1", TestGame.Label(Tiles + "Tile2/level_label"));
			Assert.Equal("Oil Field is built.", TestGame.Label("PopWindow/PromptWin/pop_text"));
			Assert.Equal("0/1", TestGame.Label("BuildingManager/BuildQueue_label"));

			// The 2002 reply now carries nRst1 -11. The window shows that code as every build
			// queue being busy, and it offers to buy another queue.
			g.On("2002", "2002 GAMECMD.STC_GAMECMD_BUILD_BUILDING_T nRst1=-11 nExcelID4=100 nAutoID5=1003 nLevel6=0");
			g.Do("click " + Tiles + "Tile3 OnClick");
			g.Do("click Building/BuildWin/building_grid/item00 OpenBuildingInfoWin");
			g.Do("click Building/BuildWin ReqBuild");
			Assert.Equal("All build queues are busy.", TestGame.Label("PopWindow/LackBuildQueueWin/pop_text"));
			// Buying the queue raises the total to 2 with none in use, and the diamond label drops
			// to 150.
			g.Do("click PopWindow/LackBuildQueueWin BuyBuildQueue");
			Assert.Equal("0/2", TestGame.Label("BuildingManager/BuildQueue_label"));
			Assert.Equal("150", TestGame.Label("PlayerInfoManager/DiamondLabel"));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void InstantUpgradeAndCancelOfAPlot()
	{
		using (TestGame g = new TestGame("replies/building.txt"))
		{
			// Tile1 already holds a building. button_2 followed by the confirmation upgrades it at
			// once, so the title and the plot label both read level 2 with no queue involved.
			g.Do("click " + Tiles + "Tile1 OnClick");
			g.Do("click " + Res + "/building_info_panel/button_2 OnClick");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			Assert.Equal("Oil Field Lv.2", TestGame.Label(Res + "/title_label"));
			Assert.Equal("2", TestGame.Label(Tiles + "Tile1/level_label"));
			g.Do("click " + Res + " DismissPanel");

			// While Tile2 is under construction, its button_1 turns into Cancel. Confirming the
			// cancel puts the plot back to tile_active and frees the queue.
			BuildOilField(g);
			g.Do("click " + Tiles + "Tile2 OnClick");
			Assert.Equal("Cancel", TestGame.Label(Res + "/building_info_panel/button_1"));
			g.Do("click " + Res + "/building_info_panel/button_1 OnClick");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			Assert.Equal("tile_active", Sprite(Tiles + "Tile2/tile_bg"));
			Assert.Equal("0/1", TestGame.Label("BuildingManager/BuildQueue_label"));

			// The headquarters (Lv3) is not held back by its own level.
			g.Do("click BuildingManager/CastleObj OpenBuildingInfoWin");
			// The headquarters is at level 3, yet its upgrade button stays enabled. Clicking it
			// sends the build command 2002 as the last request.
			Assert.True(GameObject.Find("Building/CastleInfoWin/building_info_panel/button_1").GetComponent<Collider>().enabled);
			g.Do("click Building/CastleInfoWin/building_info_panel/button_1 OnClick");
			Assert.Equal("2002", g.Sent().Last());
		}
	}

	[Fact]
	public void DemolishAndConvertPlotsAndAConversionLackingDiamonds()
	{
		using (TestGame g = new TestGame("replies/building.txt"))
		{
			// Demolishing and confirming clears Tile1: its background returns to tile_active and
			// its level label becomes empty.
			g.Do("click " + Tiles + "Tile1 OnClick");
			g.Do("click " + Res + " DestroyBuilding");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			Assert.Equal("tile_active", Sprite(Tiles + "Tile1/tile_bg"));
			Assert.Equal("", TestGame.Label(Tiles + "Tile1/level_label"));

			string change = "Building/ChangeResBuildingWin";
			g.Do("click " + Tiles + "Tile0 OnClick");
			g.Do("click " + Res + " ChangeResBuilding");
			// The conversion window shows a cost of 20 diamonds. Choosing item102 and confirming
			// turns Tile0 into a silicon building, drops diamonds to 230 and closes the window.
			Assert.Equal("20", TestGame.Label(change + "/spend_gem_label"));
			g.Do("click " + change + "/res_obj/item102 OnClick");
			g.Do("click " + change + " ChangeResType");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			Assert.Equal("building_silicon", Sprite(Tiles + "Tile0/tile_bg"));
			Assert.Equal("230", TestGame.Label("PlayerInfoManager/DiamondLabel"));
			Assert.Null(GameObject.Find(change));

			// With the 2011 reply forced to nRst1 -10, the same conversion shows the diamond
			// shortage and leaves the plot's sprite as it was.
			g.On("2011", "2011 GAMECMD.STC_GAMECMD_TRANSFER_RESOURCE_BUILDING_T nRst1=-10");
			g.Do("click " + Tiles + "Tile0 OnClick");
			g.Do("click " + Res + " ChangeResBuilding");
			g.Do("click " + change + " ChangeResType");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			Assert.Equal("Not enough diamonds.", TestGame.Label("PopWindow/PopConfirmWin/pop_text"));
			Assert.Equal("building_silicon", Sprite(Tiles + "Tile0/tile_bg"));
		}
	}

	[Fact]
	public void SpeedUpABuildWithAnItemThenAtOnce()
	{
		using (TestGame g = new TestGame("replies/building.txt"))
		{
			string acc = "AccelerateWin/AccelerateWin";
			// The building must be under construction, so that button_2 on its plot opens the
			// speed-up window rather than an upgrade.
			BuildOilField(g);
			g.Do("click " + Tiles + "Tile2 OnClick");
			g.Do("click " + Res + "/building_info_panel/button_2 OnClick");
			Assert.Equal("Speed Up 5 min", TestGame.Label(acc + "/acc_grid/item00/item_name_label"));
			Assert.Equal("Owned: 5", TestGame.Label(acc + "/acc_grid/item00/have_label"));
			Assert.Equal("Speed Up 1 min", TestGame.Label(acc + "/acc_grid/item01/item_name_label"));
			Assert.Equal("1", TestGame.Label(acc + "/instant_diamond_label"));

			// The instant speed-up fails with -10, which is shown as too few diamonds. The window
			// stays open, so item00 can still be used below.
			g.On("1009", "1009 GAMECMD.STC_GAMECMD_ACCELERATE_T nRst1=-10");
			g.Do("click " + acc + " InstantAcc");
			Assert.Equal("Not enough diamonds.", TestGame.Label("PopWindow/PopConfirmWin/pop_text"));

			// Using slot item00 drops item 3002 from the 5 owned to 4, so that slot holds item
			// 3002, and the window closes.
			g.Do("click " + acc + "/acc_grid/item00 AccUseItem");
			Assert.Equal(4u, ItemsManager.instance.GetItem(3002).nNum2);
			Assert.Null(GameObject.Find(acc));
			// Pushing the finish event afterwards updates the open info window's title to Lv.1.
			Push(g, "2001 GAMECMD.STC_GAMECMD_BUILDING_TE_T nEventID1=501 nAutoID2=1002 nExcelID3=101 nType5=1");
			Assert.Equal("Oil Field Lv.1", TestGame.Label(Res + "/title_label"));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void KingdomStatusShowsOutputBuildingsAndPushedBoosts()
	{
		using (TestGame g = new TestGame("replies/building.txt"))
		{
			string win = "KingdomStatus/KingdomStatusWin";
			// Pushes two statuses in one 15003 packet (nNum1 2): event 71 with excel 1 for 3600
			// seconds and event 72 with excel 10 for 600 seconds.
			Push(g, "15003 GAMECMD.STC_GAMECMD_NEW_STATUS_T nNum1=2 + GAMECMD.StatusUnit nEventID1=71 nExcelID2=1 nLeftTime3=3600 + GAMECMD.StatusUnit nEventID1=72 nExcelID2=10 nLeftTime3=600");
			g.Do("click BuildingManager OpenKingdomStatusWin");
			g.Do("click " + win + "/res_tab OnClick");
			g.Do("click " + win + " ChangePanel");
			// The first row is expected at the base iron output times 1.25, floored. The second
			// row expects oil output with no boost, so the boosts here reach iron but not oil.
			uint iron = BuildingManager.instance.CalResProduction(100);
			Assert.Equal("Total output: " + (uint)Mathf.FloorToInt(iron * 1.25f), TestGame.Label(win + "/res_grid/Res00/res_production"));
			Assert.Equal("Total output: " + BuildingManager.instance.CalResProduction(101), TestGame.Label(win + "/res_grid/Res01/res_production"));

			// Clicking res_tab again before status_tab unchecks the resource tab, so ChangePanel
			// switches to the status panel.
			g.Do("click " + win + "/res_tab OnClick");
			g.Do("click " + win + "/status_tab OnClick");
			g.Do("click " + win + " ChangePanel");
			Transform grid = GameObject.Find(win + "/status_grid").transform;
			Assert.Equal("Gathering Boost", grid.GetChild(0).GetComponent<OtherStatusItem>().GetComponentInChildren<UILabel>().text);

			// Ending event 72 (excel 10) drops the collect rate to 0. The excel 1 status still
			// gives iron its 0.25 rate.
			Push(g, "15002 GAMECMD.STC_GAMECMD_STATUS_TE_T nEventID1=72 nExcelID2=10");
			Assert.Equal(0f, KingdomStatusManager.Instance.GetCollectAccRate());
			Assert.Equal(0.25f, KingdomStatusManager.Instance.GetStatusAddRate(100));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void CityDefenseLineUpAutoAssistAndFormations()
	{
		using (TestGame g = new TestGame("replies/building.txt"))
		{
			string win = "March/ArmyInfoWin", panel = win + "/defense_panel", form = "March/ArmyFormationWin";
			// The defense window is opened from the manager. Its defense tab is then chosen, and
			// InitialData fills the panel.
			g.Do("click DefenseManager OpenDefenseWin");
			Assert.NotNull(GameObject.Find(win));
			g.Do("click " + win + "/defense_tab OnClick");
			g.Do("click " + win + " InitialData");
			g.Do("click " + panel + " MaxForce");
			Assert.Equal("Tank I", TestGame.Label(panel + "/position_obj/Pos0/soldier_name"));
			Assert.Equal("80", TestGame.Label(panel + "/position_obj/Pos2/soldier_num"));
			g.Do("click " + panel + " SaveDefense");
			Assert.Equal("Defense saved.", TestGame.Label("PopWindow/PromptWin/pop_text"));
			Assert.Equal(3, DefenseManager.Instance.defense_soldier_map.Count);
			// The checkbox is clicked first, and SetAutoAcceptAssist then reads it, setting
			// auto_accept_assist to 1.
			g.Do("click " + panel + "/auto_accept_assist OnClick");
			g.Do("click " + panel + " SetAutoAcceptAssist");
			Assert.Equal(1, DefenseManager.Instance.auto_accept_assist);

			// Formation slot item3 holds nothing, so loading it warns. Saving the current line-up
			// instead succeeds and closes the formation window.
			g.Do("click " + win + " OpenFormationWin");
			g.Do("click " + form + "/formation_obj/item3 OnClick");
			g.Do("click " + form + " LoadFormation");
			Assert.Equal("The formation is empty.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			g.Do("click " + form + " SaveFormation");
			Assert.Equal("Formation saved.", TestGame.Label("PopWindow/PromptWin/pop_text"));
			Assert.Null(GameObject.Find(form));

			g.Do("click " + win + "/defense_tab OnClick");
			g.Do("click " + win + "/situation_tab OnClick");
			g.Do("click " + win + " InitialData");
			// The situation tab's first operate button removes the saved defense, which leaves
			// defense_soldier_map empty.
			g.Do("click " + win + "/situation_grid/item00/operate_btn OnClick");
			Assert.Empty(DefenseManager.Instance.defense_soldier_map);
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void TheCityWallOpensCityWallWinWithItsDefenseTab()
	{
		using (TestGame g = new TestGame("replies/building.txt"))
		{
			// Clicking the wall opens CityWallWin, not the generic info window. Its defense tab
			// shows level 0, the value 100 and six position slots.
			g.Do("click CityWallObj OpenBuildingInfoWin");
			g.Do("click CityWall/CityWallWin/defense_tab OnClick");
			g.Do("click CityWall/CityWallWin RefreshData");
			Assert.Equal("City Wall Lv.0", TestGame.Label("CityWall/CityWallWin/title_label"));
			Assert.Equal("100", TestGame.Label("CityWall/CityWallWin/defense_panel/com_label"));
			Assert.Equal(6, GameObject.Find("CityWall/CityWallWin/defense_panel/position_obj").transform.childCount);
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Theory]
	[InlineData(1u, 3u, 3u, 9000u, true)]		// the castle is not held back by its own level
	[InlineData(100u, 3u, 3u, 9000u, false)]	// a field's next level needs that castle level
	[InlineData(100u, 2u, 3u, 9000u, true)]
	[InlineData(100u, 2u, 3u, 1000u, false)]	// too little iron (level 3 costs 1800)
	public void CheckCanBuild(uint excel_id, uint level, uint castle_level, uint iron, bool ok)
	{
		// This test has no TestGame, so it resets the engine loop and loads the config tables
		// before building the manager from its prefab.
		EngineLoop.Reset();
		CommonMB.Load();
		BuildingManager.CastleLevel = castle_level;
		CommonData.player_online_info.Iron = iron;
		// Oil and silicon are set high so that in the last case only iron can fall short.
		CommonData.player_online_info.Oil = CommonData.player_online_info.Silicon = 9000;
		BuildingManager m = U3dCmn.GetObjFromPrefab("BuildingManager").GetComponent<BuildingManager>();
		// level is the current level, so the check is for level + 1. For example, excel 100 at
		// level 2 is checked against level 3, which needs castle level 3 and 1800 iron.
		Assert.Equal(ok, m.CheckCanBuild(excel_id, level));
	}

	[Fact]
	public void BuildQueuePurchaseNeedsVipThenCountsTheNewQueue()
	{
		using (TestGame g = new TestGame("replies/building.txt"))
		{
			// At VIP 0 the purchase stops at the VIP notice. At VIP 1 it asks to confirm a cost of
			// 100 diamonds.
			g.Do("click BuildingManager BuyBuildQueue");
			Assert.Equal("Needs VIP 1", TestGame.Label("PopWindow/LackVipWin/pop_text"));
			CommonData.player_online_info.Vip = 1;
			g.Do("click BuildingManager BuyBuildQueue");
			Assert.Equal("Buy a build queue for 100 diamonds?", TestGame.Label("PopWindow/PopConfirmWin/pop_text"));
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			// The bought queue is counted in AddBuildNum and added to TotalBuildNum: from 1 to 2.
			Assert.Equal(1u, CommonData.player_online_info.AddBuildNum);
			Assert.Equal(2u, CommonData.player_online_info.TotalBuildNum);
			Assert.Equal("0/2", TestGame.Label("BuildingManager/BuildQueue_label"));
			Assert.Equal("Build queues: 2", TestGame.Label("PopWindow/PromptWin/pop_text"));
		}
	}

	[Fact]
	public void ProductionIsPlotsPlusCastleTimes60AndCapacityAddsTheWarehouse()
	{
		using (TestGame g = new TestGame("replies/building.txt"))
		{
			BuildingManager m = BuildingManager.instance;
			// The city: castle Lv3 (produces 15 a minute, holds 15000 of each), iron field Lv2 (20, 4000), oil field Lv1 (10, 2000).
			Assert.Equal(20u * 60 + 15 * 60, m.CalResProduction(100));
			Assert.Equal(10u * 60 + 15 * 60, m.CalResProduction(101));
			Assert.Equal(15u * 60, m.CalResProduction(102));
			Assert.Equal(15u * 60, m.CalResProduction(200));
			Assert.Equal(4000u + 15000, m.CalResCapacity(100));
			Assert.Equal(15000u, m.CalResCapacity(102));
			// Each warehouse level adds to capacity; at level 2 it adds 20000. The level is set
			// back to 0 so that later tests see no warehouse.
			BuildingManager.WareHouseLevel = 2;
			Assert.Equal(4000u + 15000 + 20000, m.CalResCapacity(100));
			BuildingManager.WareHouseLevel = 0;
		}
	}

	static GAMECMD.StatusUnit Status(ulong id, uint excel)
	{
		// The left time keeps its default, and the rate methods below only use the excel ID.
		return new GAMECMD.StatusUnit { nEventID1 = id, nExcelID2 = excel };
	}

	[Theory]
	[InlineData(100u, 0.25f)]
	[InlineData(101u, 0f)]
	[InlineData(200u, 0.25f)]
	[InlineData(9u, 0.25f)]
	public void StatusAddRateAndCollectRate(uint res_type, float rate)
	{
		CommonMB.Load();
		Hashtable map = KingdomStatusManager.Instance.KingdomStatusMap;
		map.Clear();
		// Fills the map with excel IDs 1, 4, 9 and 10 under keys 71, 74, 79 and 80. Each unit's
		// event ID equals its key.
		foreach (uint excel in new uint[] { 1, 4, 9, 10 }) map.Add((ulong)excel + 70, Status(excel + 70, excel));
		Assert.Equal(rate, KingdomStatusManager.Instance.GetStatusAddRate(res_type));
		Assert.Equal(0.25f, KingdomStatusManager.Instance.GetCollectAccRate());
		// Removing key 80 (excel 10) alone drops the collect rate from 0.25 to 0, so excel 10 is
		// the only collect boost here.
		map.Remove(80ul);
		Assert.Equal(0f, KingdomStatusManager.Instance.GetCollectAccRate());
		// The status map is shared, so clearing it keeps these units out of later tests.
		map.Clear();
	}

	[Fact]
	public void KingdomStatusCompareSortsActiveFirstThenIdsDescending()
	{
		Hashtable map = KingdomStatusManager.Instance.KingdomStatusMap;
		map.Clear();
		map.Add(71ul, Status(71, 1));
		map.Add(80ul, Status(80, 10));
		// Only 1 and 10 are in the map. They come first, higher ID first (10, 1), and the rest
		// follow in descending order: 13, 7, 3, 2.
		ArrayList ids = new ArrayList { 1u, 2u, 3u, 7u, 10u, 13u };
		ids.Sort(new KingdomStatusCompare());
		// The map is cleared before the assert, so a failing assert cannot leave these statuses
		// for later tests.
		map.Clear();
		Assert.Equal(new object[] { 10u, 1u, 13u, 7u, 3u, 2u }, ids.ToArray());
	}

	[Theory]
	[InlineData(250, 5)]		// every started minute costs one diamond
	[InlineData(60, 1)]
	[InlineData(61, 2)]
	[InlineData(3600, 60)]
	public void AcceleratePriceIsStartedUnitsTimesUnitCost(int left, int price)
	{
		EngineLoop.Reset();
		CommonMB.Load();
		AccelerateWin win = AccelerateWin.OpenWindow().GetComponent<AccelerateWin>();
		// The end time is now plus left seconds. For example, 250 seconds starts 5 minutes (4 full
		// plus 10 seconds), so the price is 5 diamonds, and 61 seconds gives 2.
		win.InitialData((uint)(DataConvert.DateTimeToInt(DateTime.Now) + left), 7200, 1, 1);
		// One engine step runs before the label is read, so that the window has filled it.
		EngineLoop.Step(0.03f);
		Assert.Equal(price.ToString(), win.instant_diamond_label.text);
	}

	[Fact]
	public void AccelerateItemsSortByExcelId()
	{
		// Only the two comparers are used, so a bare GameObject carries the component without
		// opening the window.
		AccelerateWin win = new GameObject().AddComponent<AccelerateWin>();
		List<GAMECMD.ItemUnit> have = new List<GAMECMD.ItemUnit> {
			new GAMECMD.ItemUnit { nExcelID1 = 3003 }, new GAMECMD.ItemUnit { nExcelID1 = 3001 }, new GAMECMD.ItemUnit { nExcelID1 = 3002 } };
		List<ItemInfo> missing = new List<ItemInfo> { new ItemInfo { ExcelID = 3004 }, new ItemInfo { ExcelID = 3001 } };
		have.Sort(win.SortItemUnit);
		missing.Sort(win.SortItemInfo);
		Assert.Equal(new uint[] { 3001, 3002, 3003 }, have.ConvertAll(u => u.nExcelID1));
		Assert.Equal(new uint[] { 3001, 3004 }, missing.ConvertAll(i => (uint)i.ExcelID));
	}

	[Fact]
	public void FormationIsKeptAsPosExcelLevelNumAndLoadedWithinTheCommand()
	{
		EngineLoop.Reset();
		CommonMB.Load();
		// Clearing PlayerPrefs means no earlier saved formation can be read back.
		PlayerPrefs.DeleteAll();
		Hashtable map = DefenseManager.Instance.select_soldier_map;
		map.Clear();
		// Position 4 holds excel 2, level 1, 80 soldiers. Saving writes them as
		// pos*excel*level*num.
		map.Add(4, new GAMECMD.ArmyUnit { nExcelID1 = 2, nLevel2 = 1, nNum3 = 80 });
		GameObject win = ArmyFormationWin.OpenWindow();
		win.GetComponent<ArmyFormationWin>().InitialData(CMNCMD.FormationType.DEFENSE);
		win.SendMessage("SaveFormation");
		Assert.Equal("4*2*1*80", PlayerPrefs.GetString("formation_head1"));

		// Two entries joined by ':': position 0 with 50 soldiers, and position 3 with 99999
		// soldiers, more than the command allows.
		PlayerPrefs.SetString("formation_head1", "0*1*1*50:3*1*2*99999");
		win = ArmyFormationWin.OpenWindow();
		win.GetComponent<ArmyFormationWin>().InitialData(CMNCMD.FormationType.DEFENSE);
		win.SendMessage("LoadFormation");
		Assert.Equal(2, map.Count);
		Assert.Equal(50u, ((GAMECMD.ArmyUnit)map[0]).nNum3);
		GAMECMD.ArmyUnit second = (GAMECMD.ArmyUnit)map[3];
		// The entry at position 3 keeps its excel ID and level, but its count is cut to
		// U3dCmn.GetTotalCom().
		Assert.Equal(new uint[] { 1, 2, U3dCmn.GetTotalCom() }, new[] { second.nExcelID1, second.nLevel2, second.nNum3 });
		map.Clear();
	}
}
