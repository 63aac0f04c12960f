/*
 * Exercises the university, destroyer, workshop and aircraft-carrier windows by clicking through a
 * TestGame, with item and building state set through ArmyTests helpers and pushed packets.
 * Research, make and forge requests spend resources or items when sent, and cancels return them.
 * Pushed completion events (9004, 34804, 5008, 6010) finish an entry and raise a prompt. The rule
 * tests call the static checks and comparers directly with hand-built maps and table entries, and
 * clear the shared equipment map when they are done.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

// Research, destroyer tech, crafting props and gems, forging equipment, equipping and fusing gear.
public class ResearchTests
{
	const string Uni = "Technology/UniversityWin", TechPanel = Uni + "/research_tech_panel";

	[Fact]
	public void UniversityResearchesQueuesCancelsAndFinishesTechs()
	{
		using (TestGame g = new TestGame())
		{
			// ArmyTests.Buildings sets up the city's buildings, including the university that is
			// clicked next.
			ArmyTests.Buildings(g);
			g.Do("click BuildingManager/UniversityObj OpenBuildingInfoWin");
			g.Do("click " + Uni + "/tech_tab OnClick");
			g.Do("click " + Uni + " RefreshData");
			Assert.Equal("Oil Drilling Lv0", TestGame.Label(Uni + "/tech_grid/item01/tech_name"));
			g.Do("click " + Uni + "/tech_grid/item00 OpenResearchTechWin");
			// Level 1 of Iron Mining costs 500 gold.
			Assert.Equal("500", TestGame.Label(TechPanel + "/need_gold_label"));
			Assert.Equal("Iron output +5%", TestGame.Label(TechPanel + "/tech_desc"));
			g.Do("click " + TechPanel + " ResearchTech");
			// The row turns into a research in progress, and the spent iron shows in the resource
			// bar.
			Assert.Equal("Iron Mining Lv.0 to Lv.1", TestGame.Label(Uni + "/tech_grid/item00/tech_name"));
			Assert.Equal("Iron output +5%", TestGame.Label(Uni + "/tech_grid/item00/tech_desc"));
			Assert.Equal("11600", TestGame.Label("PlayerInfoManager/IronLabel"));
			// The next research reply puts tech 3 at level 1 into queue 3.
			g.On("9003", "9003 GAMECMD.STC_GAMECMD_RESEARCH_T nRst1=0 nQueueID3=3 nExcelID4=3 nLevel5=1");
			g.Do("click " + Uni + "/tech_grid/item03 OpenResearchTechWin");
			g.Do("click " + TechPanel + " ResearchTech");
			// The queued research moves up to item01.
			Assert.StartsWith("Silicon Refining", TestGame.Label(Uni + "/tech_grid/item01/tech_name"));
			// A result of -20 makes the client show the resource warning instead of starting the
			// research.
			g.On("9003", "9003 GAMECMD.STC_GAMECMD_RESEARCH_T nRst1=-20");
			g.Do("click " + Uni + "/tech_grid/item02 OpenResearchTechWin");
			g.Do("click " + TechPanel + " ResearchTech");
			Assert.Equal("Not enough resources.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			// Instant research, once confirmed, completes Oil Drilling at once.
			g.Do("click " + TechPanel + " InstantResearch");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			Assert.Equal("Lv.1 Oil Drilling is researched.", TestGame.Label("PopWindow/PromptWin/pop_text"));
			Assert.Equal("Oil Drilling Lv1", TestGame.Label(TechPanel + "/tech_name"));
			g.Do("click " + TechPanel + " CloseResearchTechWin");
			// Cancelling the queued row (item01) sends 9006.
			g.Do("click " + Uni + "/tech_grid/item01 CancelWaitResearch");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			Assert.Contains("9006", g.Sent());
			// The completion event for tech 1 at level 1 finishes Iron Mining.
			ArmyTests.Push(g, "9004 GAMECMD.STC_GAMECMD_RESEARCH_TE_T nEventID1=701 nExcelID2=1 nLevel3=1");
			Assert.Equal("Lv.1 Iron Mining is researched.", TestGame.Label("PopWindow/PromptWin/pop_text"));
			Assert.Equal("Iron Mining Lv1", TestGame.Label(Uni + "/tech_grid/item00/tech_name"));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	// CheckStatus: a next level exists, the university is high enough and every resource covers its cost. TechCompare puts
	// the techs that pass first, then ascending ids. Level n of every tech needs university Lv.n and 500 gold for Lv.1.
	[Fact]
	public void CheckStatusAndTechCompareRankResearchableTechsFirst()
	{
		using (TestGame g = new TestGame())
		{
			BuildingManager.UniversityLevel = 2;
			// With the university at level 2: tech 1 has no entry and needs university Lv.1 for
			// its next level; tech 3 is at Lv.2 and needs university Lv.3; tech 5 is at Lv.5.
			TechnologyManager.instance.TechMap[3u] = new GAMECMD.TechnologyUnit { nExcelID1 = 3, nLevel2 = 2 };
			TechnologyManager.instance.TechMap[5u] = new GAMECMD.TechnologyUnit { nExcelID1 = 5, nLevel2 = 5 };
			Assert.True(UniversityWin.CheckStatus(1));
			Assert.False(UniversityWin.CheckStatus(3));
			Assert.False(UniversityWin.CheckStatus(5));
			ArrayList ids = new ArrayList { 5u, 3u, 2u, 4u, 1u };
			ids.Sort(new TechCompare());
			// Trace: the passing techs 1, 2 and 4 come first in ascending order, then the failing
			// 3 and 5.
			Assert.Equal(new uint[] { 1, 2, 4, 3, 5 }, ids.Cast<uint>());
			CommonData.player_online_info.Gold = 499;
			// 499 gold is below the 500 that Lv.1 costs.
			Assert.False(UniversityWin.CheckStatus(1));
			BuildingManager.UniversityLevel = 0;
			CommonData.player_online_info.Gold = 3000;
			// With the university at level 0, even Lv.1 fails, however much gold there is.
			Assert.False(UniversityWin.CheckStatus(1));
		}
	}

	const string Destroyer = "Destroyer/DestroyerWin", DestroyerPanel = Destroyer + "/research_tech_panel";

	// 3 blueprints (50000) and 30 medals (8000).
	static void Blueprints(TestGame g)
	{
		ArmyTests.Push(g, "5002 GAMECMD.STC_GAMECMD_NEW_ITEM_T nNum1=2 + GAMECMD.ItemUnit nExcelID1=50000 nNum2=3 + GAMECMD.ItemUnit nExcelID1=8000 nNum2=30");
	}

	[Fact]
	public void DestroyerResearchesFinishesAndCancelsSpecialTechs()
	{
		using (TestGame g = new TestGame())
		{
			Blueprints(g);
			g.Do("click BuildingManager OpenDestroyerWin");
			Assert.Equal("Artillery Lv0", TestGame.Label(Destroyer + "/tech_grid/item01/tech_name"));
			g.Do("click " + Destroyer + "/tech_grid/item00 OpenResearchTechPanel");
			// Have / need: 3 blueprints held, 1 needed.
			Assert.Equal("3/1", TestGame.Label(DestroyerPanel + "/need_blueprint_label"));
			g.Do("click " + DestroyerPanel + " ResearchTech");
			Assert.Equal("Missile Lv.0 to Lv.1", TestGame.Label(Destroyer + "/tech_grid/item00/tech_name"));
			// Starting the research spends one blueprint: 3 - 1 = 2.
			Assert.Equal(2u, ItemsManager.instance.GetItem(50000u).nNum2);
			// A result of -10 brings the one-at-a-time warning for the second research.
			g.On("34803", "34803 GAMECMD.STC_GAMECMD_UPGRADE_MAGIC_T nRst1=-10");
			g.Do("click " + Destroyer + "/tech_grid/item01 OpenResearchTechPanel");
			g.Do("click " + DestroyerPanel + " ResearchTech");
			Assert.Equal("Only one destroyer technology can be researched at a time.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			g.Do("click " + DestroyerPanel + " InstantResearch");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			Assert.Equal("Artillery Lv1", TestGame.Label(DestroyerPanel + "/tech_name"));
			g.Do("click " + DestroyerPanel + " CloseResearchTechWin");
			// The attack label reflects Artillery at Lv.1.
			Assert.Equal("200", TestGame.Label(Destroyer + "/artillery_atk_label"));
			g.Do("click " + Destroyer + "/tech_grid/item00 CancelResearch");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			Assert.Equal("Missile Lv0", TestGame.Label(Destroyer + "/tech_grid/item00/tech_name"));
			// Cancelling Missile returns its blueprint, back to 3.
			Assert.Equal(3u, ItemsManager.instance.GetItem(50000u).nNum2);
			ArmyTests.Push(g, "34804 GAMECMD.STC_UPGRADE_MAGIC_TE_NOTIFY_T nEventID1=802 nExcelID2=1 nLevel3=1");
			Assert.Equal("Lv.1 Missile is researched.", TestGame.Label("PopWindow/PromptWin/pop_text"));
			Assert.Equal("Missile Lv1", TestGame.Label(Destroyer + "/tech_grid/item00/tech_name"));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	// DestroyerManager.CheckStatus: a level in the table, the castle high enough, every resource, medals and blueprints
	// enough. Missile Lv.1 needs castle Lv.2, 1000 gold, 1 medal, 1 blueprint; Lv.2 castle Lv.4.
	[Fact]
	public void DestroyerCheckStatusWantsCastleResourcesMedalsAndBlueprints()
	{
		using (TestGame g = new TestGame())
		{
			DestroyerManager d = DestroyerManager.instance;
			// Without blueprints or medals, Missile Lv.1 fails.
			Assert.False(d.CheckStatus(U3dCmn.GetSpecialTechInfoFromMb(1, 1)));
			Blueprints(g);
			Assert.True(d.CheckStatus(U3dCmn.GetSpecialTechInfoFromMb(1, 1)));
			// Lv.2 needs castle Lv.4, which the fixture does not meet.
			Assert.False(d.CheckStatus(U3dCmn.GetSpecialTechInfoFromMb(1, 2)));
			// Level 9 is not in the table.
			Assert.False(d.CheckStatus(U3dCmn.GetSpecialTechInfoFromMb(1, 9)));
			CommonData.player_online_info.Gold = 999;
			// 999 gold is below the 1000 that Lv.1 needs.
			Assert.False(d.CheckStatus(U3dCmn.GetSpecialTechInfoFromMb(1, 1)));
		}
	}

	const string Shop = "Workshop/WorkshopWin", PropsPanel = Shop + "/make_props_panel", EquipPanel = Shop + "/make_equip_panel";

	// 25 crystal fragments (52000), 7 steel plates (5001), 5 circuit boards (5002), 30 medals (8000); the workshop
	// window on a tab (the tabs are a radio group in the prefab: turning the others off stands for it).
	static void OpenShop(TestGame g, string tab)
	{
		// Sets up the buildings and pushes the materials before opening the workshop, so the make
		// limits below are computed from that stock.
		ArmyTests.Buildings(g);
		ArmyTests.Push(g, "5002 GAMECMD.STC_GAMECMD_NEW_ITEM_T nNum1=4 + GAMECMD.ItemUnit nExcelID1=52000 nNum2=25 + GAMECMD.ItemUnit nExcelID1=5001 nNum2=7"
			+ " + GAMECMD.ItemUnit nExcelID1=5002 nNum2=5 + GAMECMD.ItemUnit nExcelID1=8000 nNum2=30");
		g.Do("click BuildingManager/WorkShopObj OpenBuildingInfoWin");
		Tab(g, tab);
	}

	static void Tab(TestGame g, string tab)
	{
		// Clicks only the tabs whose checked state differs from the wanted one, so the wanted tab
		// ends up the only one on; RefreshData then rebuilds its grid.
		foreach (string t in new[] { "props_tab", "equip_tab", "making_tab" })
			if (GameObject.Find(Shop + "/" + t).GetComponent<UICheckbox>().isChecked != (t == tab)) g.Do("click " + Shop + "/" + t + " OnClick");
		g.Do("click " + Shop + " RefreshData");
	}

	[Fact]
	public void WorkshopMakesQueuesCancelsAndFinishesPropsAndGems()
	{
		using (TestGame g = new TestGame())
		{
			OpenShop(g, "props_tab");
			Assert.Equal("Diamonds", TestGame.Label(Shop + "/props_grid/item00/props_name"));
			g.Do("click " + Shop + "/props_grid/item01 OpenMakePropsWin");
			g.Do("click " + PropsPanel + " ReqMakeProps");
			// With the amount left empty, the request is refused with a warning.
			Assert.Equal("Please enter how many to make.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			g.Do("type " + PropsPanel + "/make_num_input 2");
			uint gold = CommonData.player_online_info.Gold;
			g.Do("click " + PropsPanel + " ReqMakeProps");
			// 2 units at 500 gold each = 1000.
			Assert.Equal((gold - 1000).ToString(), TestGame.Label("PlayerInfoManager/GoldLabel"));
			// The next make reply puts item 3002 into queue 4.
			g.On("5004", "5004 GAMECMD.STC_GAMECMD_MAKE_ITEM_T nRst1=0 nExcelID2=3002 nNum3=1 nQueueID5=4");
			Tab(g, "props_tab");
			g.Do("click " + Shop + "/props_grid/item02 OpenMakePropsWin");
			g.Do("type " + PropsPanel + "/make_num_input 1");
			g.Do("click " + PropsPanel + " ReqMakeProps");
			// Re-selecting the tab and refreshing brings back the props grid after each panel.
			Tab(g, "props_tab");
			g.Do("click " + Shop + "/props_grid/item00 OpenMakePropsWin");
			g.Do("type " + PropsPanel + "/make_num_input 1");
			g.Do("click " + PropsPanel + " ReqMakeProps");
			Tab(g, "making_tab");
			Assert.Equal("Diamonds", TestGame.Label(Shop + "/making_grid/item00/props_name"));
			Assert.Equal("Speed Up 1 min", TestGame.Label(Shop + "/making_grid/item01/props_name"));
			Assert.Equal("Speed Up 5 min", TestGame.Label(Shop + "/making_grid/item02/props_name"));
			// One Diamonds costs 10 crystal fragments: 25 - 10 = 15.
			Assert.Equal(15u, ItemsManager.instance.GetItem(52000u).nNum2);
			g.Do("click " + Shop + "/making_grid/item02 CancelWaitMake");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			g.Do("click " + Shop + "/making_grid/item00 CancelMake");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			// The two cancels send 5007 and then 25102, one of each.
			Assert.Equal(new[] { "5007", "25102" }, g.Sent().Where(k => k == "5007" || k == "25102"));
			Assert.Equal("Speed Up 1 min", TestGame.Label(Shop + "/making_grid/item00/props_name"));
			Assert.Null(GameObject.Find(Shop + "/making_grid/item01"));
			// The completion event makes 2 of item 3001, which clears the last row and adds to the
			// bag.
			ArmyTests.Push(g, "5008 GAMECMD.STC_GAMECMD_TE_MAKE_ITEM_T nEventID1=901 nExcelID2=3001 nNum3=2");
			Assert.Equal("Speed Up 1 min is made.", TestGame.Label("PopWindow/PromptWin/pop_text"));
			Assert.Null(GameObject.Find(Shop + "/making_grid/item00"));
			Assert.Equal(2u, ItemsManager.instance.GetItem(3001u).nNum2);
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void WorkshopForgesCancelsAndFinishesEquipment()
	{
		using (TestGame g = new TestGame())
		{
			OpenShop(g, "equip_tab");
			// The third recipe needs a higher workshop and is shown locked.
			Assert.Equal("Needs Workshop Lv.3", TestGame.Label(Shop + "/equip_grid/item02/props_desc"));
			Assert.NotNull(GameObject.Find(Shop + "/equip_grid/item02/lock_icon"));
			g.Do("click " + Shop + "/equip_grid/item00 OpenMakeEquipWin");
			Assert.Equal("Combat Helmet", TestGame.Label(EquipPanel + "/equip_root/item00/name_label"));
			g.Do("click " + EquipPanel + " ReqMakeProps");
			Assert.Equal("Please enter how many to make.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			g.Do("click " + EquipPanel + " ShowMaterialHelp");
			Assert.NotNull(GameObject.Find("Workshop/EquipMaterialHelpWin"));
			g.Do("type " + EquipPanel + "/make_num_input 1");
			g.Do("click " + EquipPanel + " InPutChange");
			// Steel plates, have / need: 7 held, 2 per helmet.
			Assert.Equal("7/2", TestGame.Label(EquipPanel + "/material_root/item00/num_label"));
			uint gold = CommonData.player_online_info.Gold;
			g.Do("click " + EquipPanel + " ReqMakeProps");
			// One helmet costs 2000 gold.
			Assert.Equal((gold - 2000).ToString(), TestGame.Label("PlayerInfoManager/GoldLabel"));
			Tab(g, "making_tab");
			Assert.Equal("Combat Helmet", TestGame.Label(Shop + "/making_grid/item00/equip_name"));
			// 7 - 2 = 5 plates are left.
			Assert.Equal(5u, ItemsManager.instance.GetItem(5001u).nNum2);
			g.Do("click " + Shop + "/making_grid/item00 CancelMake");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			// Cancelling the forge sends 6009 and removes its row.
			Assert.Contains("6009", g.Sent());
			Assert.Null(GameObject.Find(Shop + "/making_grid/item00"));
			// The completion event makes item 20002, Body Armor.
			ArmyTests.Push(g, "6010 GAMECMD.STC_GAMECMD_TE_MAKE_EQUIPMENT_T nEventID1=952 nExcelID2=20002 nNum3=1");
			Assert.Equal("Body Armor is made.", TestGame.Label("PopWindow/PromptWin/pop_text"));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	const string Carrier = "AircraftCarrier/AircraftCarrierWin", Operate = Carrier + "/operate_equip_panel";

	[Fact]
	public void CarrierWearsAndFusesGear()
	{
		using (TestGame g = new TestGame())
		{
			// Helmet 1001 worn; helmet 1002 and armor 1003 in the bag.
			ArmyTests.Push(g, "6004 GAMECMD.STC_GAMECMD_GET_CHAR_EQUIPMENT_T nRst1=0 nNum2=1 + GAMECMD.CharEquip nEquipID1=1001 nEquipType2=1 nExcelID3=20001 nLevel4=1");
			ArmyTests.Push(g, "6005 GAMECMD.STC_GAMECMD_NEW_EQUIPMENT_T nNum1=2 + GAMECMD.EquipUnit nEquipID1=1002 nExcelID2=20001 nLevel3=1"
				+ " + GAMECMD.EquipUnit nEquipID1=1003 nExcelID2=20002 nLevel3=1");
			g.Do("click BuildingManager OpenAircraftCarrierWin");
			// The worn helmet (type 1) sits in the plane slot.
			Assert.Equal("equip_helmet", GameObject.Find(Carrier + "/equip_plane/icon").GetComponent<UISprite>().spriteName);
			g.Do("click " + Carrier + "/equip_fire_control OnClick");
			// No gear in the bag fits the fire-control slot.
			Assert.Equal("No equipment", TestGame.Label(Operate + "/no_equip_label"));
			g.Do("click " + Carrier + "/equip_radar OnClick");
			Assert.Equal("Body Armor", TestGame.Label(Operate + "/another_equip_name"));
			// Wears the bagged Body Armor in the radar slot, which sends 6001.
			g.Do("click " + Operate + "/operate_btn OnClick");
			Assert.Contains("6001", g.Sent());
			Assert.Equal("equip_armor", GameObject.Find(Carrier + "/equip_radar/icon").GetComponent<UISprite>().spriteName);
			Assert.Equal("+6%", TestGame.Label(Carrier + "/def_label"));
			g.Do("click " + Carrier + "/equip_plane OnClick");
			Assert.Equal("Combat Helmet", TestGame.Label(Operate + "/self_equip_name"));
			g.Do("click " + Operate + "/operate_btn OnClick");
			// With a helmet already worn, the button fuses; with nothing selected, the request is
			// refused.
			Assert.Equal("Please select equipment to fuse.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			g.Do("click " + Operate + "/synth_equip_grid/item00 SelectEquip");
			// Selecting helmet 1002 adds its 50 experience.
			Assert.Equal("Total experience: 50", TestGame.Label(Operate + "/total_synth_exp_label"));
			g.Do("click " + Operate + "/operate_btn OnClick");
			Assert.Contains("6006", g.Sent());
			// The fuse takes the worn helmet from level 1 to 2.
			Assert.Equal(2u, ((GAMECMD.CharEquip)EquipManager.Instance.MyEquipMap[1u]).nLevel4);
			// The armor was worn and the spare helmet was fused, so the bag is empty.
			Assert.Empty(ItemsManager.EquipMap);
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	// GetMaxMakeNum, as the amount a typed 99999 is cut to (none affordable shows 1 with the button off). Item 3001 costs
	// 500 gold + 1 medal; a diamond 10 crystal fragments; the Combat Helmet 3000 iron, 1000 silicon, 2000 gold, 1 medal,
	// 2 steel plates, 1 circuit board. The stock: 25 fragments, 7 plates, 5 boards, 30 medals.
	[Theory]
	[InlineData(12000, 6000, 3000, "6", "1")]
	[InlineData(12000, 6000, 30000, "30", "3")]
	[InlineData(40000, 2000, 30000, "30", "2")]
	[InlineData(40000, 40000, 40000, "30", "3")]
	[InlineData(2000, 6000, 400, "1", "1")]
	public void MaxMakeNumIsTheScarcestStockOverTheUnitCost(uint iron, uint silicon, uint gold, string props, string equip)
	{
		using (TestGame g = new TestGame())
		{
			OpenShop(g, "props_tab");
			CommonData.player_online_info.Iron = iron;
			CommonData.player_online_info.Silicon = silicon;
			CommonData.player_online_info.Gold = gold;
			g.Do("click " + Shop + "/props_grid/item01 OpenMakePropsWin");
			// For item 3001 the cap is min(gold / 500, 30 medals). Row 1: 3000 gold gives 6. Row
			// 2: 30000 gold gives 60, capped at 30 by the medals. Row 5: 400 gold affords none, so
			// the field shows 1.
			Assert.Equal(props, Typed(g, PropsPanel));
			Tab(g, "props_tab");
			g.Do("click " + Shop + "/props_grid/item00 OpenMakePropsWin");
			// 25 fragments at 10 per Diamonds allow 2, in every row.
			Assert.Equal("2", Typed(g, PropsPanel));
			Tab(g, "equip_tab");
			g.Do("click " + Shop + "/equip_grid/item00 OpenMakeEquipWin");
			// The helmet cap is the least of iron/3000, silicon/1000, gold/2000, 30 medals, plates
			// 7/2 = 3 and boards 5. Row 1: the gold gives 1. Row 3: the silicon gives 2. Row 4:
			// the plates give 3. Row 5: 2000 iron affords none, so the field shows 1.
			Assert.Equal(equip, Typed(g, EquipPanel));
		}
	}

	// A Combat Helmet that needs no medals and no silicon is limited by the rest: 12000 iron for 4, 7 plates for 3.
	[Fact]
	public void EquipmentWithoutAMedalOrSiliconCostIsLimitedByTheRest()
	{
		// Changes the shared table entry for the helmet and restores both fields in finally, so
		// later tests see its original cost.
		EquipMakeInfo helmet = (EquipMakeInfo)CommonMB.EquipMakeInfo_Map[20001u];
		string items = helmet.ItemStr;
		uint silicon = helmet.Silicon;
		try
		{
			helmet.ItemStr = "5001*2*5002*1";
			helmet.Silicon = 0;
			using (TestGame g = new TestGame())
			{
				OpenShop(g, "equip_tab");
				CommonData.player_online_info.Iron = 12000;
				CommonData.player_online_info.Gold = 30000;
				g.Do("click " + Shop + "/equip_grid/item00 OpenMakeEquipWin");
				// 12000 / 3000 iron = 4, 7 / 2 plates = 3, 5 boards, 30000 / 2000 gold = 15: the
				// plates limit the amount to 3.
				Assert.Equal("3", Typed(g, EquipPanel));
				Assert.Empty(EngineLoop.Exceptions);
			}
		}
		finally
		{
			helmet.ItemStr = items;
			helmet.Silicon = silicon;
		}
	}

	/// <summary>
	/// Types an amount too large to afford, and InPutChange cuts it to what can be made; the
	/// field's text is what the tests compare.
	/// </summary>
	static string Typed(TestGame g, string panel)
	{
		g.Do("type " + panel + "/make_num_input 99999");
		g.Do("click " + panel + " InPutChange");
		return GameObject.Find(panel + "/make_num_input").GetComponent<UIInput>().text;
	}

	// SortEquip: ascending id. EquipCompare (bag keys): id descending, then level descending. SortSynthEquipList: fuse
	// experience descending.
	[Fact]
	public void EquipmentSortOrders()
	{
		// Any order of ids comes out ascending.
		System.Collections.Generic.List<EquipMakeInfo> make = new[] { 20003u, 20001u, 20004u, 20002u }.Select(id => new EquipMakeInfo { ExcelID = id }).ToList();
		make.Sort(new GameObject().AddComponent<MakeEquipPanel>().SortEquip);
		Assert.Equal(new uint[] { 20001, 20002, 20003, 20004 }, make.Select(m => m.ExcelID));

		// The bag map is shared, so it is cleared before and after the check.
		ItemsManager.EquipMap.Clear();
		foreach (uint[] u in new[] { new uint[] { 1, 20001, 3 }, new uint[] { 2, 20002, 1 }, new uint[] { 3, 20001, 5 }, new uint[] { 4, 20003, 2 } })
			ItemsManager.EquipMap[(ulong)u[0]] = new GAMECMD.EquipUnit { nEquipID1 = u[0], nExcelID2 = u[1], nLevel3 = u[2] };
		ArrayList keys = new ArrayList(ItemsManager.EquipMap.Keys);
		keys.Sort(new EquipCompare());
		// Trace: 20003 (key 4) comes first, then 20002 (key 2), then the two 20001s, level 5 (key
		// 3) before level 3 (key 1).
		Assert.Equal(new ulong[] { 4, 2, 3, 1 }, keys.Cast<ulong>());
		ItemsManager.EquipMap.Clear();

		OperateEquipPanel panel = new GameObject().AddComponent<OperateEquipPanel>();
		System.Collections.Generic.List<SynthEquipItem> synth = new[] { 50u, 200u, 100u }.Select(e => { SynthEquipItem i = new GameObject().AddComponent<SynthEquipItem>(); i.synth_exp = e; return i; }).ToList();
		synth.Sort(panel.SortSynthEquipList);
		// The items are sorted by fuse experience, highest first.
		Assert.Equal(new uint[] { 200, 100, 50 }, synth.Select(i => i.synth_exp));
	}

	// CheckUpgradOrSynth: an empty slot with gear for it in the bag, or worn gear below its top level with gear for its
	// slot in the bag (to fuse); not worn gear at its top level (Lv.5) when the bag holds nothing of a higher quality.
	[Fact]
	public void CheckUpgradOrSynthWantsGearForTheSlotInTheBag()
	{
		using (TestGame g = new TestGame())
		{
			EquipManager e = EquipManager.Instance;
			// An empty slot with an empty bag has nothing to wear.
			Assert.False(e.CheckUpgradOrSynth(new GAMECMD.CharEquip { nEquipType2 = 1 }));
			ItemsManager.instance.AddEquip(new GAMECMD.EquipUnit { nEquipID1 = 1002, nExcelID2 = 20001, nLevel3 = 1 });
			// Once a helmet is in the bag, the empty helmet slot can take it.
			Assert.True(e.CheckUpgradOrSynth(new GAMECMD.CharEquip { nEquipType2 = 1 }));
			// A worn helmet at Lv.1 can fuse the bagged helmet.
			Assert.True(e.CheckUpgradOrSynth(new GAMECMD.CharEquip { nEquipID1 = 1001, nEquipType2 = 1, nExcelID3 = 20001, nLevel4 = 1 }));
			// At Lv.5, with no helmet of a higher quality in the bag, it can do neither.
			Assert.False(e.CheckUpgradOrSynth(new GAMECMD.CharEquip { nEquipID1 = 1001, nEquipType2 = 1, nExcelID3 = 20001, nLevel4 = 5 }));
			// Armor fails because the bag holds only a helmet, and the map is cleared afterwards.
			Assert.False(e.CheckUpgradOrSynth(new GAMECMD.CharEquip { nEquipID1 = 1003, nEquipType2 = 2, nExcelID3 = 20002, nLevel4 = 1 }));
			ItemsManager.EquipMap.Clear();
		}
	}
}
