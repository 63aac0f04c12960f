/*
 * Drives the barracks, the army window and the mech plant of a TestGame to train, queue, cancel,
 * heal and upgrade units, and checks the counts and costs they show. Push feeds the client a
 * server packet and lets it run. Buildings sets up the city, and the other helpers open the
 * windows in the order their handlers need. Each flow test builds its own game. The last theories
 * check max-count clamping, heal cost totals, SoldierCompare ordering and the full-queue answer,
 * some of them by calling the managers directly.
 */
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// Train and upgrade soldiers, the army and its wounded, mechs.
public class ArmyTests
{
	/// <summary>
	/// Internal so other test classes can reuse it. Idle follows each push so the packet is handled
	/// before anything is asserted.
	/// </summary>
	internal static void Push(TestGame g, string line)
	{
		g.Server.Push(ReplyFile.Packet(ReplyFile.Tokens(line)));
		g.Idle();
	}

	// The start's city with the buildings these jobs need: barracks 4 (Lv.3), university, workshop, mech plant (Lv.2).
	internal static void Buildings(TestGame g)
	{
		// Five buildings as AutoID/ExcelID/level: 1/1/3, 4/4/3, 2/2/2, 6/6/2 and 9/9/2. Tests that
		// need a stronger mech plant push another list afterwards.
		Push(g, "2003 GAMECMD.STC_GAMECMD_GET_BUILDING_LIST_T nRst1=0 nNum2=5 + STCCMD.BuildingUnit nAutoID1=1 nExcelID2=1 nLevel3=3"
			+ " + STCCMD.BuildingUnit nAutoID1=4 nExcelID2=4 nLevel3=3 + STCCMD.BuildingUnit nAutoID1=2 nExcelID2=2 nLevel3=2"
			+ " + STCCMD.BuildingUnit nAutoID1=6 nExcelID2=6 nLevel3=2 + STCCMD.BuildingUnit nAutoID1=9 nExcelID2=9 nLevel3=2");
	}

	const string Barrack = "Army/BarrackWin", Panel = Barrack + "/train_soldier_panel";

	static void OpenTrainPanel(TestGame g, int item)
	{
		g.Do("click BuildingManager/BarrackObj1 OpenBuildingInfoWin");
		g.Do("click " + Barrack + "/soldier_tab OnClick");
		g.Do("click " + Barrack + " RefreshData");
		g.Do("click " + Barrack + "/soldier_grid/item0" + item + " OpenTrainSoldierWin");
	}

	// The tabs are a radio group in the prefab: turning the soldier tab off stands for checking another.
	static void ShowTraining(TestGame g)
	{
		g.Do("click " + Barrack + "/soldier_tab OnClick");
		// RefreshData follows the tab toggle so the training grid is rebuilt and shows the current
		// queues.
		g.Do("click " + Barrack + " RefreshData");
	}

	[Fact]
	public void BarracksTrainsQueuesCancelsAndFinishesSoldiers()
	{
		using (TestGame g = new TestGame())
		{
			Buildings(g);
			OpenTrainPanel(g, 0);
			Assert.Equal("Tank I", TestGame.Label(Panel + "/soldier_name"));
			// With no count typed, training warns and sends no 3001.
			g.Do("click " + Panel + " TrainSoldier");
			Assert.Equal("Please enter how many to train.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			Assert.DoesNotContain("3001", g.Sent());
			g.Do("type " + Panel + "/train_num_input 10");
			g.Do("click " + Panel + " TrainSoldier");
			// The first order for 10 with the default reply brings the iron label to 11500.
			Assert.Equal("11500", TestGame.Label("PlayerInfoManager/IronLabel"));
			// The 3001 reply is swapped for one with queue 7, so the second order adds a second
			// queue row (item01) that can be cancelled.
			g.On("3001", "3001 GAMECMD.STC_GAMECMD_CONSCRIPT_ARMY_T nRst1=0 nExcelID2=1 nLevel3=1 nNum4=10 nQueueID6=7 nIron8=500 nOil9=400 nSilicon10=300 nGold11=200 nAutoID12=4");
			g.Do("click " + Panel + " TrainSoldier");
			ShowTraining(g);
			Assert.Equal("Training: 10", TestGame.Label(Barrack + "/training_grid/item00/train_num_label"));
			Assert.NotNull(GameObject.Find(Barrack + "/training_grid/item01"));
			// Cancelling the waiting row goes through the confirm, sends 3010 last and removes
			// that row.
			g.Do("click " + Barrack + "/training_grid/item01 CancelWaitTrain");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			Assert.Equal("3010", g.Sent().Last());
			Assert.Null(GameObject.Find(Barrack + "/training_grid/item01"));
			// The finished-training push shows the ready prompt, removes the remaining row and
			// sends 19001 last.
			Push(g, "3005 GAMECMD.STC_GAMECMD_TRAIN_ARMY_TE_T nEventID1=501 nExcelID2=1 nLevel3=1 nNum4=10 nAutoID12=4");
			Assert.Equal("Tank I is ready.", TestGame.Label("PopWindow/PromptWin/pop_text"));
			Assert.Null(GameObject.Find(Barrack + "/training_grid/item00"));
			Assert.Equal("19001", g.Sent().Last());
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	const string Army = "March/ArmyInfoWin";

	// 30 Tank I and 12 Howitzer I wounded.
	static void Wounded(TestGame g)
	{
		Push(g, "3003 GAMECMD.STC_GAMECMD_GET_ARMY_T nRst1=0 nNum2=2 nHurtNum3=2 + GAMECMD.ArmyUnit nExcelID1=1 nLevel2=1 nNum3=200"
			+ " + GAMECMD.ArmyUnit nExcelID1=2 nLevel2=1 nNum3=80 + GAMECMD.HurtArmyUnit nExcelID1=1 nLevel2=1 nNum3=30 + GAMECMD.HurtArmyUnit nExcelID1=2 nLevel2=1 nNum3=12");
		g.Do("click SoldierManager OpenArmyWin");
		g.Do("click " + Army + "/treat_tab OnClick");
		// InitialData runs after the tab switch so the treat grid is filled from the pushed army.
		g.Do("click " + Army + " InitialData");
	}

	static void Treat(TestGame g, int item, string num)
	{
		g.Do("type " + Army + "/treat_grid/item0" + item + "/treat_input " + num);
		// InPutChange must follow each typed count, because the window recomputes its totals only
		// then.
		g.Do("click " + Army + "/treat_grid/item0" + item + " InPutChange");
	}

	[Fact]
	public void ArmyWindowHealsTheWoundedAndShowsAUnitsDetails()
	{
		using (TestGame g = new TestGame())
		{
			Wounded(g);
			Assert.Equal("Howitzer I", TestGame.Label(Army + "/treat_grid/item00/soldier_name"));
			Assert.Equal("30", TestGame.Label(Army + "/treat_grid/item01/hurt_num"));
			Treat(g, 1, "5");
			// Healing 5 of the 30 leaves 25, makes the gold label 2950 and sends 3006 then 19001,
			// in that order.
			g.Do("click " + Army + " GoldTreatSoldier");
			Assert.Equal("Troops healed.", TestGame.Label("PopWindow/PromptWin/pop_text"));
			Assert.Equal("25", TestGame.Label(Army + "/treat_grid/item01/hurt_num"));
			Assert.Equal("2950", TestGame.Label("PlayerInfoManager/GoldLabel"));
			Assert.Equal(new[] { "3006", "19001" }, g.Sent().Skip(g.Sent().Count - 2));
			// A 3006 reply of -12 is shown as the not-enough-gold warning.
			g.On("3006", "3006 GAMECMD.STC_GAMECMD_HEAL_ARMY_T nRst1=-12");
			Treat(g, 0, "12");
			g.Do("click " + Army + " GoldTreatSoldier");
			Assert.Equal("Not enough gold.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			Buildings(g);
			OpenTrainPanel(g, 5);
			g.Do("click " + Panel + " OpenSoldierDetailWin");
			Assert.Equal("Howitzer II", TestGame.Label("March/ArmyDetailInfoWin/soldier_name"));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	const string Plant = "Mech/MechPlantWin", MechPanel = Plant + "/make_mech_panel";

	// 30 medals (8000), 5 motors (9001) and 4 batteries (9002) for the mechs.
	static void OpenMechPanel(TestGame g)
	{
		Push(g, "5002 GAMECMD.STC_GAMECMD_NEW_ITEM_T nNum1=3 + GAMECMD.ItemUnit nExcelID1=8000 nNum2=30 + GAMECMD.ItemUnit nExcelID1=9001 nNum2=5 + GAMECMD.ItemUnit nExcelID1=9002 nNum2=4");
		g.Do("click BuildingManager/MechPlant OpenBuildingInfoWin");
		g.Do("click " + Plant + "/mech_tab OnClick");
		g.Do("click " + Plant + " RefreshData");
		g.Do("click " + Plant + "/mech_grid/item00 OpenTrainSoldierWin");
	}

	[Fact]
	public void MechPlantProducesCancelsAndFinishesMechs()
	{
		using (TestGame g = new TestGame())
		{
			Buildings(g);
			// The second list raises the mech plant (building 9) to level 3. Row 01 is then
			// unlocked and row 03 still locked, and the mech upgrade below becomes possible.
			Push(g, "2003 GAMECMD.STC_GAMECMD_GET_BUILDING_LIST_T nRst1=0 nNum2=1 + STCCMD.BuildingUnit nAutoID1=9 nExcelID2=9 nLevel3=3");
			OpenMechPanel(g);
			Assert.Null(GameObject.Find(Plant + "/mech_grid/item01/lock_icon"));
			Assert.NotNull(GameObject.Find(Plant + "/mech_grid/item03/lock_icon"));
			g.Do("click " + MechPanel + " TrainSoldier");
			Assert.Equal("Please enter how many to train.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			g.Do("type " + MechPanel + "/train_num_input 2");
			g.Do("click " + MechPanel + " TrainSoldier");
			g.Do("click " + Plant + "/mech_tab OnClick");
			g.Do("click " + Plant + " RefreshData");
			Assert.Equal("Training: 2", TestGame.Label(Plant + "/making_grid/item00/train_num_label"));
			// Two mechs at one motor each take the motors from 5 to 3.
			Assert.Equal(3u, ItemsManager.instance.GetItem(9001u).nNum2);
			// Cancelling the order confirms, sends 3102 last and removes the row.
			g.Do("click " + Plant + "/making_grid/item00 CancelTrain");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			Assert.Equal("3102", g.Sent().Last());
			Assert.Null(GameObject.Find(Plant + "/making_grid/item00"));
			// The finished-production push adds 2 mechs of ExcelID 5, level 5.
			Push(g, "3103 GAMECMD.STC_GAMECMD_TE_HATCH_ARMY_T nEventID1=601 nExcelID2=5 nLevel3=5 nNum4=2");
			Assert.Equal("Walker Mech I is ready.", TestGame.Label("PopWindow/PromptWin/pop_text"));
			Assert.Equal(2u, SoldierManager.instance.GetMySoldierInfo(5, 5).nNum3);

			// Walker Mech I goes up to II (plant Lv.3).
			g.Do("click " + Plant + "/mech_grid/item00 OpenTrainSoldierWin");
			// The upgrade button's collider is enabled now that the plant is level 3 and 2 mechs
			// are owned.
			Assert.True(GameObject.Find(MechPanel + "/upgrade_btn").GetComponent<Collider>().enabled);
			g.Do("click " + MechPanel + " UpgradeMech");
			g.Do("type Mech/UpgradeMechWin/upgrade_num_input 1");
			g.Do("click Mech/UpgradeMechWin UpgradeMech");
			Assert.Equal("3104", g.Sent().Last());
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	// GetMaxTrainNum: the least of stock / unit cost over iron, oil, silicon, gold (and medals, parts for mechs), as the
	// amount a typed 99999 is cut to. Tank I costs 50/40/30/20, its upgrade the same; Walker Mech I 2500/2000/1500/1000
	// + 5 medals + 1 motor; its upgrade 3000/2500/2000/1500 + 5 medals + 2 batteries, at most the 2 owned. None
	// affordable shows 1 with the button off.
	[Theory]
	[InlineData(1000, 9000, 6000, 3000, "20", "20", "1", "1")]
	[InlineData(12000, 400, 6000, 3000, "10", "10", "1", "1")]
	[InlineData(12000, 9000, 90, 3000, "3", "3", "1", "1")]
	[InlineData(12000, 9000, 6000, 3000, "150", "150", "3", "2")]
	[InlineData(30000, 30000, 30000, 30000, "600", "200", "5", "2")]
	public void MaxTrainNumIsTheScarcestStockOverTheUnitCost(uint iron, uint oil, uint silicon, uint gold, string train, string upgrade, string mech, string mech_upgrade)
	{
		using (TestGame g = new TestGame())
		{
			Buildings(g);
			Push(g, "3003 GAMECMD.STC_GAMECMD_GET_ARMY_T nRst1=0 nNum2=2 nHurtNum3=0 + GAMECMD.ArmyUnit nExcelID1=1 nLevel2=1 nNum3=200 + GAMECMD.ArmyUnit nExcelID1=5 nLevel2=5 nNum3=2");
			CommonData.player_online_info.Iron = iron;
			CommonData.player_online_info.Oil = oil;
			CommonData.player_online_info.Silicon = silicon;
			CommonData.player_online_info.Gold = gold;
			OpenTrainPanel(g, 0);
			// For row four: iron 12000/50=240, oil 9000/40=225, silicon 6000/30=200, gold
			// 3000/20=150, so 99999 is cut to 150. In row one, iron 1000/50=20 is the least.
			Assert.Equal(train, Typed(g, Panel, "train_num_input"));
			g.Do("click " + Panel + " UpgradeSoldier");
			Assert.Equal(upgrade, Typed(g, "Army/UpgradeSoldierWin", "updgrade_num_input"));
			OpenMechPanel(g);
			// For row four's mech: the minerals give 4, 4, 4 and 3000/1000=3, medals 30/5=6 and
			// motors 5, so 3. With 30000 of each, the 5 motors bound it.
			Assert.Equal(mech, Typed(g, MechPanel, "train_num_input"));
			g.Do("click " + MechPanel + " UpgradeMech");
			Assert.Equal(mech_upgrade, Typed(g, "Mech/UpgradeMechWin", "upgrade_num_input"));
		}
	}

	/// <summary>
	/// Types 99999, runs InPutChange and returns the text the window put back into the input after
	/// clamping it.
	/// </summary>
	static string Typed(TestGame g, string win, string input)
	{
		g.Do("type " + win + "/" + input + " 99999");
		g.Do("click " + win + " InPutChange");
		return GameObject.Find(win + "/" + input).GetComponent<UIInput>().text;
	}

	// Heal costs: gold = count x TreatGold (10) a row; diamonds = count x TreatDiamond (0.1) rounded up a row.
	[Fact]
	public void HealCostsAddUpEachRowAndRoundDiamondsUp()
	{
		using (TestGame g = new TestGame())
		{
			Wounded(g);
			// Row 00 with 3 gives 3x10=30 gold and 0.3 diamonds, rounded up to 1.
			Treat(g, 0, "3");
			Assert.Equal("30", TestGame.Label(Army + "/gold_treat_label"));
			Assert.Equal("1", TestGame.Label(Army + "/diamond_treat_label"));
			// Row 01 with 11 adds 110 gold for 140 in all, and its 1.1 diamonds round up to 2, for
			// 3 in all.
			Treat(g, 1, "11");
			Assert.Equal("140", TestGame.Label(Army + "/gold_treat_label"));
			Assert.Equal("3", TestGame.Label(Army + "/diamond_treat_label"));
			// 99 in row 01 counts as its 30 wounded: 300+30=330 gold and 3+1=4 diamonds.
			Treat(g, 1, "99");
			Assert.Equal("330", TestGame.Label(Army + "/gold_treat_label"));
			Assert.Equal("4", TestGame.Label(Army + "/diamond_treat_label"));
		}
	}

	[Fact]
	public void SoldierCompareSortsByLevelThenIdDescending()
	{
		System.Collections.ArrayList list = new System.Collections.ArrayList();
		foreach (uint[] u in new[] { new uint[] { 1, 1 }, new uint[] { 2, 3 }, new uint[] { 4, 1 }, new uint[] { 1, 3 }, new uint[] { 2, 1 } })
			list.Add(new GAMECMD.ArmyUnit { nExcelID1 = u[0], nLevel2 = u[1] });
		// Sorted by level descending, then by ExcelID descending within a level. An element
		// compared with itself gives 0.
		list.Sort(new SoldierCompare());
		Assert.Equal(new[] { "2_3", "1_3", "4_1", "2_1", "1_1" }, list.Cast<GAMECMD.ArmyUnit>().Select(u => u.nExcelID1 + "_" + u.nLevel2));
		Assert.Equal(0, new SoldierCompare().Compare(list[0], list[0]));
	}

	// The server's "queue full" answer to training, upgrading or producing asks for a higher VIP level.
	[Theory]
	[InlineData("3001", "3001 GAMECMD.STC_GAMECMD_CONSCRIPT_ARMY_T nRst1=-4", "TrainSoldier")]
	[InlineData("3002", "3002 GAMECMD.STC_GAMECMD_UPGRADE_ARMY_T nRst1=-4", "UpgradeSoldier")]
	[InlineData("3101", "3101 GAMECMD.STC_GAMECMD_HATCH_ARMY_T nRst1=-2", "TrainMech")]
	public void AFullQueueShowsTheVipWindow(string code, string reply, string action)
	{
		using (TestGame g = new TestGame())
		{
			Buildings(g);
			g.On(code, reply);
			// Each case calls the manager directly with the reply already set to that command's
			// queue-full result.
			if (action == "TrainSoldier") SoldierManager.instance.TrainSoldier(1, 4, 1, 10);
			else if (action == "UpgradeSoldier") SoldierManager.instance.UpgradeSoldier(1, 4, 1, 2, 10);
			else MechManager.Instance.TrainMech(5, 5, 1);
			g.Idle();
			// The reply opens LackVipWin with the full-queue text, and no entry is added to
			// TrainList.
			Assert.Equal("The training queue is full.", TestGame.Label("PopWindow/LackVipWin/pop_text"));
			Assert.Empty(SoldierManager.instance.TrainList);
		}
	}
}
