/*
 * Exercises diamond purchases, the first-purchase and total-purchase bonus windows, and the VIP
 * info window, with replies from replies/recharge.txt or the game's own. A buy click sends 1016
 * and warns while the store is not ready; diamonds rise only after a store purchase is reported
 * successful. PurchaseSuccess applies the recharge result to Diamond, TotalDiamond, Vip and
 * VipPoint. Award packets go in through Server.Push and are read after Idle.
 */
using GameServer;
using UnityEngine;
using Xunit;

// Buying diamonds (the store never pays; only a test's own call does), the purchase bonuses, VIP.
public class RechargeTests
{
	/// <summary>
	/// Label of the warning popup that several assertions read.
	/// </summary>
	const string Warn = "PopWindow/PopWarnWin/pop_text";

	/// <summary>
	/// Splits a reply line into tokens and encodes it as the bytes a server push carries.
	/// </summary>
	static byte[] Packet(string line)
	{
		return ReplyFile.Packet(ReplyFile.Tokens(line));
	}

	[Fact]
	public void BuyingDiamondsIsUnpaidUntilTheServerPushesTheRecharge()
	{
		using (TestGame g = new TestGame("replies/recharge.txt"))
		{
			g.Do("click BuildingManager OpenRechargeWin");
			Assert.Equal("250", TestGame.Label("RechargeWin/RechargeWinApple/diamond_label"));
			Assert.Equal("4.99", TestGame.Label("RechargeWin/RechargeWinApple/package_root/package1/price_label"));
			Assert.Equal("VIP points +100", TestGame.Label("RechargeWin/RechargeWinApple/best_recharge_item/vip_point_label"));

			g.Do("click RechargeWin/RechargeWinApple/best_recharge_item BuyDiamond");
			Assert.Contains("1016", g.Sent());
			Assert.Equal("The store is not ready. Please try later.", TestGame.Label(Warn));
			Assert.Equal(250u, CommonData.player_online_info.Diamond);
			// The purchase's loading mark runs out too (nothing answers an unready store): both warnings are closed.
			g.Do("click PopWindow/PopWarnWin DismissPanel");
			// The unready store and the expired loading mark each leave a warning, so two
			// dismissals are needed.
			g.Do("click PopWindow/PopWarnWin DismissPanel");

			// Reports a completed store purchase for the 1000-diamond pack; the client then sends
			// 1014 and shows the recharge result.
			Prime31.GoogleIAB.SucceedPurchaseForTest("com.galrera.diamonds.1000");
			g.Idle();
			Assert.Contains("1014", g.Sent());
			Assert.Equal("Recharged 1150 diamonds, VIP points +100.", TestGame.Label(Warn));
			// 250 start + 1000 paid + 150 gift = 1400.
			Assert.Equal(1400u, CommonData.player_online_info.Diamond);
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void PurchaseBonusWindowsAndTheirAwards()
	{
		using (TestGame g = new TestGame("replies/recharge.txt"))
		{
			g.Do("click BuildingManager OpenRechargeEvent");
			// TotalDiamond is 250 toward the 500 tier, which awards +50.
			Assert.Equal("250/500", TestGame.Label("Event/TotalBuyWin/term_title_label"));
			Assert.Equal("+50", TestGame.Label("Event/TotalBuyWin/reward_num_label"));
			g.Do("click Event/TotalBuyWin BuyGems");
			Assert.NotNull(GameObject.Find("RechargeWin/RechargeWinApple"));
			// With nothing bought so far, the same event opens the first-purchase window instead.
			CommonData.player_online_info.TotalDiamond = 0;
			g.Do("click BuildingManager OpenRechargeEvent");
			Assert.Equal("+100", TestGame.Label("Event/FirstBuyWin/reward_gem_label"));
			Assert.Equal(3, GameObject.Find("Event/FirstBuyWin/reward_root").transform.childCount);

			uint potions = ItemsManager.instance.GetItem(3002).nNum2;
			g.Server.Push(Packet("4 GAMECMD.STC_GAMECMD_FIRST_RECHARGE_AWARD_T nAwardDiamond1=100 nItemUnitNum2=2 + GAMECMD.ItemUnit nExcelID1=1101 nNum2=1 + GAMECMD.ItemUnit nExcelID1=3002 nNum2=5"));
			g.Idle();
			string first = TestGame.Label("QuestManager/reward_prompt_win/pop_text");
			g.Server.Push(Packet("5 GAMECMD.STC_GAMECMD_TOTAL_RECHARGE_AWARD_T nTotalDiamond1=500 nAwardDiamond2=50 nItemUnitNum3=1 + GAMECMD.ItemUnit nExcelID1=3002 nNum2=5"));
			g.Idle();
			string total = TestGame.Label("QuestManager/reward_prompt_win/pop_text");
			Assert.Equal("Rewards Diamonds*100,Peace Shield (8 hours)*1, Speed Up 5 min*5", first);
			Assert.Equal("Rewards Diamonds*50,Speed Up 5 min*5", total);
			// Each award adds 5 of item 3002, so the count rises by 10.
			Assert.Equal(potions + 10, ItemsManager.instance.GetItem(3002).nNum2);
		}
	}

	[Theory]
	[InlineData(0, 1400u, 1u, 100u)]
	[InlineData(-10, 250u, 0u, 0u)]
	public void PurchaseSuccessAddsPaidAndGiftDiamondsAndSetsTheVip(int rst, uint diamond, uint vip, uint points)
	{
		using (TestGame g = new TestGame())
		{
			// Diamond and TotalDiamond both start at 250. With result 0 each gains 1000 paid + 150
			// gift = 1400, and Vip becomes 1 with 100 points. A nonzero result such as -10 changes
			// none of the four.
			RechargeManager.instance.PurchaseSuccess(DataConvert.StructToByte(new STCCMD.STC_GAMECMD_RECHARGE_DIAMOND_T {
				nRst1 = rst, nAddedDiamond2 = 1000, nGiftDiamond3 = 150, nVip4 = 1, nAddedVipPoint5 = 100 }));
			Assert.Equal(diamond, CommonData.player_online_info.Diamond);
			Assert.Equal(diamond, CommonData.player_online_info.TotalDiamond);
			Assert.Equal(vip, CommonData.player_online_info.Vip);
			Assert.Equal(points, CommonData.player_online_info.VipPoint);
		}
	}

	[Fact]
	public void VipInfoShowsTheLevelsAndTheProgress()
	{
		using (TestGame g = new TestGame())
		{
			g.Do("click BuildingManager OpenVIPInfoWin");
			Assert.Equal("(3000)", TestGame.Label("VIP/VIPInfoWin/vip_level_obj/VIP4/Exp"));
			CommonData.player_online_info.VipPoint = 50;
			g.Do("click VIP/VIPInfoWin/vip_tab OnClick");
			g.Do("click VIP/VIPInfoWin ChangePanel");
			Assert.Equal("50", TestGame.Label("VIP/VIPInfoWin/vip_now_exp/Exp"));
			// 50 points at VIP level 0 fill the slider to 0.05, the same share CalculateVIP gives
			// below; the check is to three decimals.
			Assert.Equal(0.05f, GameObject.Find("VIP/VIPInfoWin/vip_exp_slider").GetComponent<UISlider>().sliderValue, 3);
			g.Do("click VIP/VIPInfoWin/vip_tab OnClick");
			g.Do("click VIP/VIPInfoWin/desc_tab OnClick");
			g.Do("click VIP/VIPInfoWin ChangePanel");
			Assert.NotNull(GameObject.Find("VIP/VIPInfoWin/vip_desc_obj/item05"));
		}
	}

	[Theory]
	[InlineData(0u, 50u, 0.05f)]
	[InlineData(2u, 750u, 0.25f)]
	[InlineData(5u, 6000u, 0.5f)]
	public void CalculateVipIsTheLevelPlusTheShareOfItsBand(uint vip, uint points, float expected)
	{
		// No TestGame is made here, so the engine state is reset before the window is opened
		// directly.
		EngineLoop.Reset();
		CommonData.player_online_info.Vip = vip;
		CommonData.player_online_info.VipPoint = points;
		VIPInfoWin win = VIPInfoWin.OpenWindow().GetComponent<VIPInfoWin>();
		Assert.Equal(expected, win.CalculateVIP(points), 3);
	}
}
