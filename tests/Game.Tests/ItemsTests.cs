/*
 * Drives the bag, shop, energy, limited-time shop and lucky-draw screens through TestGame. Clicks
 * and typed input go in with g.Do, and canned server replies are queued with g.On or pushed
 * straight in. Each test then checks labels, the shared CommonData and ItemsManager state, and the
 * order of command codes in g.Sent(). Push and Gain inject a packet and idle, so the client has
 * handled it before the next assertion. Most tests end by asserting EngineLoop.Exceptions is
 * empty, so a handler that threw during a frame fails even when the labels look right.
 */
using System.Collections;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// The bag and shop, using items, relocating, energy, the limited-time shop, the lucky draw.
public class ItemsTests
{
	static void Push(TestGame g, string line)
	{
		g.Server.Push(ReplyFile.Packet(ReplyFile.Tokens(line)));
		// Without this idle, a label read right after Push would still show the state from before
		// the packet.
		g.Idle();
	}

	// The bag from the start holds 3002 x5, 1101 x1, 2021 x2; this adds more.
	static void Gain(TestGame g, uint excel_id, uint num)
	{
		// The reply carries one ItemUnit (nNum1=1) with the id and count; for example, Gain(g,
		// 3004, 2) makes the shop's item02 read "Owned: 2".
		Push(g, "5002 GAMECMD.STC_GAMECMD_NEW_ITEM_T nNum1=1 + GAMECMD.ItemUnit nExcelID1=" + excel_id + " nNum2=" + num);
	}

	static void OpenTab(TestGame g, string top, string panel, string tab)
	{
		// The order is fixed: open the window, click the top tab, click the sub-tab, then
		// ChangeTab. The bag test repeats the last two steps when it moves to another sub-tab.
		g.Do("click BuildingManager OpenItemsWin");
		g.Do("click Items/ItemsWin/" + top + " OnClick");
		g.Do("click Items/ItemsWin/" + panel + "/" + tab + " OnClick");
		g.Do("click Items/ItemsWin ChangeTab");
	}

	[Fact]
	public void ShopBuysAnItemAndAsksForDiamondsWhenShort()
	{
		using (TestGame g = new TestGame())
		{
			// The speed-up shop tab holds the items bought below: item05 is cheap enough to buy
			// and item02 is not.
			OpenTab(g, "shop_tab", "shop_panel", "acc_tab");
			Assert.Equal("Speed Up 8 hours", TestGame.Label("Items/ItemsWin/shop_panel/shop_grid/item02/title_label"));
			g.Do("click Items/ItemsWin/shop_panel/shop_grid/item05 BuyItem");
			Assert.Equal("5003", g.Sent().Last());
			Assert.Equal("Purchase complete.", TestGame.Label("PopWindow/PromptWin/pop_text"));
			// The top bar showed 250 diamonds at the start, so reading 249 means item05 cost one
			// diamond.
			Assert.Equal("249", TestGame.Label("Items/ItemsWin/diamond_label"));
			Assert.Equal("Owned: 1", TestGame.Label("Items/ItemsWin/shop_panel/shop_grid/item05/have_label"));
			g.Do("click Items/ItemsWin/shop_panel/shop_grid/item02 BuyItem");
			// The 249 left do not cover item02, so a confirm popup opens and nothing is sent: the
			// last code is still the earlier 5003.
			Assert.Equal("Not enough diamonds.", TestGame.Label("PopWindow/PopConfirmWin/pop_text"));
			Assert.Equal("5003", g.Sent().Last());
			// The count label updates from a pushed item packet alone, without reopening or
			// re-clicking the shop.
			Gain(g, 3004, 2);
			Assert.Equal("Owned: 2", TestGame.Label("Items/ItemsWin/shop_panel/shop_grid/item02/have_label"));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void BagUsesAShieldAndAResourcePack()
	{
		using (TestGame g = new TestGame())
		{
			// The first battle-tab entry is the starting shield, 1101 held once.
			OpenTab(g, "props_tab", "props_panel", "battle_tab");
			g.Do("click Items/ItemsWin/props_panel/props_grid/item00 UseItem");
			Assert.Contains("5100", g.Sent());
			Assert.Equal("You used Peace Shield (8 hours).", TestGame.Label("PopWindow/PromptWin/pop_text"));
			// The row is gone because using the only shield brings its count to zero.
			Assert.Null(GameObject.Find("Items/ItemsWin/props_panel/props_grid/item00"));
			g.Do("click Items/ItemsWin/props_panel/res_tab OnClick");
			g.Do("click Items/ItemsWin ChangeTab");
			// The first resource-tab entry is 2021, held twice at the start, so one use leaves
			// "Owned: 1".
			g.Do("click Items/ItemsWin/props_panel/props_grid/item00 UseItem");
			Assert.Equal("5101", g.Sent().Last());
			Assert.Equal("Owned: 1", TestGame.Label("Items/ItemsWin/props_panel/props_grid/item00/have_label"));
			// A rename: a name too long is refused, then the new name is taken.
			Gain(g, 7000, 1);
			// Clicking all three sub-tabs in turn leaves other_tab selected, where the rename item
			// just gained is first.
			foreach (string tab in new[] { "battle_tab", "res_tab", "other_tab" }) g.Do("click Items/ItemsWin/props_panel/" + tab + " OnClick");
			g.Do("click Items/ItemsWin ChangeTab");
			g.Do("click Items/ItemsWin/props_panel/props_grid/item00 UseItem");
			// 33 characters is over the name limit, so only the warning shows; the single-5106
			// check below proves the long name sent nothing.
			g.Do("type Items/ChangeNameWin/new_name_input " + new string('x', 33));
			g.Do("click Items/ChangeNameWin UseItem");
			Assert.Equal("The name is too long.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			g.Do("type Items/ChangeNameWin/new_name_input Admiral");
			g.Do("click Items/ChangeNameWin UseItem");
			Assert.Equal("Lord renamed.", TestGame.Label("PopWindow/PromptWin/pop_text"));
			Assert.Equal("Admiral", CommonData.player_online_info.CharName);
			Assert.Null(GameObject.Find("Items/ChangeNameWin"));
			// This form of Assert.Single checks that exactly one sent code equals 5106.
			Assert.Single(g.Sent(), "5106");
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void RelocationMovesTheCityOrWarnsOfATakenPlace()
	{
		using (TestGame g = new TestGame())
		{
			// Item 6000 is not in the starting bag. Using it opens the relocation window rather
			// than sending a request.
			Gain(g, 6000, 1);
			OpenTab(g, "props_tab", "props_panel", "other_tab");
			g.Do("click Items/ItemsWin/props_panel/props_grid/item00 UseItem");
			Assert.Equal("Owned: 1", TestGame.Label("WorldMap/MoveCityWin/have_num_label"));
			g.Do("type WorldMap/MoveCityWin/xPosCol 150");
			g.Do("type WorldMap/MoveCityWin/yPosCol 90");
			// The scripted 5104 reply has a negative nRst1, so the move is refused. It is replaced
			// below by a success reply that carries the new position.
			g.On("5104", "5104 GAMECMD.STC_GAMECMD_USE_ITEM_MOVE_T nRst1=-3 nExcelID2=6000");
			g.Do("click WorldMap/MoveCityWin MoveCity");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			Assert.Equal("You cannot move there.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			g.On("5104", "5104 GAMECMD.STC_GAMECMD_USE_ITEM_MOVE_T nRst1=0 nExcelID2=6000 nPosX3=150 nPosY4=90");
			// The refused move left MoveCityWin open, so the second try reuses the same window and
			// inputs.
			g.Do("click WorldMap/MoveCityWin MoveCity");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			Assert.Equal("City moved to (150,90).", TestGame.Label("PopWindow/PromptWin/pop_text"));
			Assert.Equal(150u, CommonData.player_online_info.PosX);
			Assert.Null(GameObject.Find("WorldMap/MoveCityWin"));
			// A successful move ends with 5104 followed by 1008 as the last two codes sent.
			Assert.Equal(new[] { "5104", "1008" }, g.Sent().Skip(g.Sent().Count - 2));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	// The energy window offers the drink for diamonds while none is owned, and uses an owned one.
	[Fact]
	public void EnergyDrinkIsBoughtOrUsed()
	{
		using (TestGame g = new TestGame())
		{
			g.Do("click BuildingManager OpenEnergyWin");
			// With no drink owned, the window offers it for 20 diamonds. BuyUseItem buys and uses
			// it in one step: 250 − 20 = 230.
			Assert.Equal("20", TestGame.Label("Items/UseItemWin/diamond_num_label"));
			g.Do("click Items/UseItemWin BuyUseItem");
			Assert.Equal("Energy restored.", TestGame.Label("PopWindow/PromptWin/pop_text"));
			Assert.Equal(230u, CommonData.player_online_info.Diamond);
			Gain(g, 100001, 2);
			// After the bag gains drinks, InitialEnergyData must run again before the window shows
			// the use button.
			g.Do("click Items/UseItemWin InitialEnergyData");
			Assert.True(GameObject.Find("Items/UseItemWin/use_btn").activeSelf);
			g.On("5113", "5113 GAMECMD.STC_GAMECMD_USE_ITEM_ENERGY_T nRst1=0 nExcelID2=100001 nNum3=1 bBuyFirst4=0 nDiamond5=0");
			g.Do("click Items/UseItemWin UseItem");
			Assert.Equal("Owned: 1", TestGame.Label("Items/UseItemWin/have_num_label"));
			// Setting Diamond to 5, below the price of 20, makes the buy fail on the client. Only
			// the two earlier actions sent 5113.
			CommonData.player_online_info.Diamond = 5;
			g.Do("click Items/UseItemWin BuyUseItem");
			Assert.Equal("Not enough diamonds.", TestGame.Label("PopWindow/PopConfirmWin/pop_text"));
			Assert.Equal(2, g.Sent().Count(c => c == "5113"));
		}
	}

	[Fact]
	public void LimitShopShowsOffersAndBuysOne()
	{
		using (TestGame g = new TestGame())
		{
			g.Do("click BuildingManager OpenLimitShopWin");
			// Item02 shows 0 of 30 left in red, and its detail panel's buy button shows the
			// disabled sprite.
			Assert.Equal("[FF0000]0/30[-]", TestGame.Label("LimitShop/LimitShopWin/shop_grid/item02/num_label"));
			g.Do("click LimitShop/LimitShopWin/shop_grid/item02 OpenItemDetailPanel");
			Assert.Equal("button_disable", GameObject.Find("LimitShop/LimitShopWin/item_detail_panel/buy_btn").GetComponent<UIImageButton>().target.spriteName);
			g.Do("click LimitShop/LimitShopWin/shop_grid/item00 OpenItemDetailPanel");
			Assert.Equal("Peace Shield (1 day)", TestGame.Label("LimitShop/LimitShopWin/item_detail_panel/name_label"));
			g.Do("click LimitShop/LimitShopWin/item_detail_panel BuyItem");
			Assert.Equal("Purchase complete.", TestGame.Label("PopWindow/PromptWin/pop_text"));
			Assert.Equal("1", TestGame.Label("LimitShop/LimitShopWin/item_detail_panel/own_label"));
			// The codes starting with 220 come in the order 22001, 22002, 22001, with the purchase
			// between two sends of 22001.
			Assert.Equal(new[] { "22001", "22002", "22001" }, g.Sent().Where(c => c.StartsWith("220")));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void LuckyDrawNeedsPointsAndOpensTheChosenBox()
	{
		using (TestGame g = new TestGame())
		{
			g.Do("click BuildingManager OpenDrawWin");
			g.Do("click Draw/DrawInfoWin/free_draw_tab OnClick");
			g.Do("click Draw/DrawInfoWin InitialData");
			g.Do("click Draw/DrawInfoWin StartDraw");
			// In the starting state there are no free draw points, so StartDraw only warns.
			Assert.Equal("Not enough draw points.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			g.Do("click Draw/DrawInfoWin/free_draw_tab OnClick");
			g.Do("click Draw/DrawInfoWin/spend_draw_tab OnClick");
			g.Do("click Draw/DrawInfoWin InitialData");
			g.Do("click Draw/DrawInfoWin StartDraw");
			// The boxes take frames before they accept a click; StepUntil runs frames until
			// item03's can_draw is set, up to the limit of 5.
			g.Host.StepUntil(() => GameObject.Find("Draw/DrawInfoWin/spend_box_obj/item03").GetComponent<DrawItem>().can_draw, 5);
			g.Do("click Draw/DrawInfoWin/spend_box_obj/item03 StartDraw");
			Assert.Equal("17001", g.Sent().Last());
			Assert.Equal("You got Builder Boost.", TestGame.Label("Draw/DrawInfoWin/got_item_name"));
			Assert.Equal("draw_box2_open", GameObject.Find("Draw/DrawInfoWin/spend_box_obj/item03/bg").GetComponent<UISprite>().spriteName);
			// The diamond label drops from the starting 250 to 200. The prize lands in the bag as
			// item 1205, with a count of 1.
			Assert.Equal("200", TestGame.Label("Draw/DrawInfoWin/diamond_label"));
			Assert.Equal(1u, ItemsManager.instance.GetItem(1205).nNum2);
		}
	}

	// UseItem's choice by UseType: a request, or the window that asks for more.
	[Fact]
	public void UseItemChoosesByUseType()
	{
		using (TestGame g = new TestGame())
		{
			// These items need no further input, so each call sends a request at once. The sent
			// count is taken first, so the assertion reads exactly the first code that call
			// produced.
			foreach (var c in new[] { (1020u, "5100"), (2021u, "5101"), (4001u, "5103"), (6001u, "5105"), (4002u, "5107"), (4003u, "5108"), (11001u, "5109") })
			{
				int sent = g.Sent().Count;
				ItemsManager.instance.UseItem(U3dCmn.GetItemInfo(c.Item1), 0);
				g.Idle();
				Assert.Equal(c.Item2, g.Sent()[sent]);
			}
			// These items open a window instead. A title is checked where it tells apart the uses
			// of the shared UseItemWin, and DismissPanel closes each window so the next starts
			// clean.
			foreach (var c in new[] { (6000u, "WorldMap/MoveCityWin", "title_label", "Relocate City"), (7000u, "Items/ChangeNameWin", null, null),
				(7002u, "Items/ChangeHeadWin", null, null), (40001u, "Items/UseDragonEggWin", null, null),
				(8006u, "Items/UseItemWin", "title_label", "Reset the campaign tries?"), (8007u, "Items/UseItemWin", "title_label", "Reset the dungeon tries?"),
				(8001u, "Items/UseItemWin", "title_label", "Raise Command") })
			{
				ItemsManager.instance.UseItem(U3dCmn.GetItemInfo(c.Item1), 0);
				g.Idle();
				Assert.NotNull(GameObject.Find(c.Item2));
				if (c.Item3 != null) Assert.Equal(c.Item4, TestGame.Label(c.Item2 + "/" + c.Item3));
				g.Do("click " + c.Item2 + " DismissPanel");
			}
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	// A peace shield is refused while a PVP, siege or rescue march is out; other status items still go.
	[Fact]
	public void ShieldsAreRefusedDuringMarches()
	{
		using (TestGame g = new TestGame())
		{
			// MarchMap is shared static state, filled by hand here, so it is cleared again at the
			// end.
			Hashtable marches = MarchManager.instance.MarchMap;
			foreach (var c in new[] { (CTOS_PVE_TYPE.COMBAT_PVP, "You cannot use a peace shield while your troops are out attacking."),
				(CTOS_PVE_TYPE.COMBAT_OCCUPY_CITY, "You cannot use a peace shield while your troops are besieging a city."),
				(CTOS_PVE_TYPE.COMBAT_RESCUE_CITY, "You cannot use a peace shield while your troops are on a rescue march.") })
			{
				marches.Clear();
				// Each pass leaves one march of a single combat type, keyed by its event id 77.
				marches[77ul] = new GAMECMD.AttackMarchStatus { nEventID1 = 77, nCombatType2 = (uint)c.Item1 };
				// For a given march type, all three shield items are refused with the same
				// message.
				foreach (uint shield in new uint[] { 1101, 1102, 1103 })
				{
					ItemsManager.instance.UseItem(U3dCmn.GetItemInfo(shield), 1);
					g.Idle();
					Assert.Equal(c.Item2, TestGame.Label("PopWindow/PopWarnWin/pop_text"));
					g.Do("click PopWindow/PopWarnWin DismissPanel");
				}
			}
			// No shield sent 5100. Item 1201 goes through with a march still out and sends 5100.
			Assert.DoesNotContain("5100", g.Sent());
			ItemsManager.instance.UseItem(U3dCmn.GetItemInfo(1201), 1);
			g.Idle();
			Assert.Contains("5100", g.Sent());
			marches.Clear();
		}
	}

	// The shop and the bag list items by RankID, highest first.
	[Fact]
	public void ShopAndBagSortByRankDescending()
	{
		ArrayList keys = new ArrayList { 3001u, 6000u, 1101u, 52000u };
		// Both comparers put the highest RankID first, so the expected order shows how these four
		// ids rank.
		keys.Sort(new ShopItemCompare());
		Assert.Equal(new object[] { 6000u, 1101u, 3001u, 52000u }, keys.ToArray());
		// Reversing first gives MyItemCompare a different input order, so matching the same result
		// shows it sorts rather than keeps the order.
		keys.Reverse();
		keys.Sort(new MyItemCompare());
		Assert.Equal(new object[] { 6000u, 1101u, 3001u, 52000u }, keys.ToArray());
		Assert.Equal(0, new ShopItemCompare().Compare(1101u, 1101u));
	}

	// The notice of new limited-time stock shows until the shop has been opened on that stock.
	[Fact]
	public void LimitShopNoticeShowsUntilTheStockIsSeen()
	{
		using (TestGame g = new TestGame())
		{
			// The pref lists ids, each ending in '*'. Here it is set to a list that does not match
			// the current stock, so the notice shows.
			PlayerPrefs.SetString("LIMITSHOP", "1101*");
			GameObject notice = BuildingManager.instance.LimitShopObj;
			LimitShopManager.Instance.GetShopData();
			g.Idle();
			Assert.True(notice.activeSelf);
			// The notice icon is the 1-day shield, the first entry in the limited shop.
			Assert.Equal("item_shield1d", BuildingManager.instance.LimitItemIcon.spriteName);
			g.Do("click BuildingManager OpenLimitShopWin");
			// Opening the shop writes the current stock into the pref and hides the notice.
			Assert.Equal("1102*4001*3004*", PlayerPrefs.GetString("LIMITSHOP"));
			Assert.False(notice.activeSelf);
			g.Do("click LimitShop/LimitShopWin DismissPanel");
			// Fetching the same stock again finds it already seen, so the notice stays hidden.
			LimitShopManager.Instance.GetShopData();
			g.Idle();
			Assert.False(notice.activeSelf);
		}
	}
}
