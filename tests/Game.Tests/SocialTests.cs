/*
 * Drives the game's friend, black-list, ocean-trade, mail, battle-report and chat windows through
 * TestGame by clicking objects by path and typing into inputs. It then checks labels, sprites and
 * the command numbers sent to the test server. g.On sets the reply the server gives to a command
 * number. Push delivers a packet the game did not ask for. The helpers build raw combat-log bytes
 * so battle reports can be shown and replayed without reply-file data. Each test ends by checking
 * that EngineLoop recorded no exceptions where it asserts this.
 */
using System.Collections.Generic;
using System.Linq;
using GAMECMD;
using GameServer;
using UnityEngine;
using Xunit;

// Friends and black list, ocean trade, mail, battle reports, chat (replies: host/replies/social.txt).
public class SocialTests
{
	static void Push(TestGame g, string line)
	{
		// The reply line is turned into tokens and then a packet, as for scripted replies. Idle
		// then lets the game handle it before the test reads the UI.
		g.Server.Push(ReplyFile.Packet(ReplyFile.Tokens(line)));
		g.Idle();
	}

	static string Diamonds()
	{
		return TestGame.Label("PlayerInfoManager/DiamondLabel");
	}

	static void OpenFriendTab(TestGame g, string tab)
	{
		g.Do("click FriendManager OpenFriendWin");
		// The tab's OnClick is followed by ChangePanel on the window, and tests that switch tabs
		// later repeat the same pair.
		g.Do("click Friend/FriendWin/" + tab + " OnClick");
		g.Do("click Friend/FriendWin ChangePanel");
	}

	/// <summary>A combat log: header, one attacker and one defender unit, loot.</summary>
	static byte[] CombatBytes(ulong attacker, uint result)
	{
		// A combat log is the header struct followed by the unit and loot structs, appended in the
		// order and number the header's counts declare: one attacker unit, one defender unit, one
		// loot entry. With attacker 10001 the defender is 2010, and any other attacker has 10001
		// as defender, with the two names swapped to match. Changing a count without appending a
		// matching struct would misalign the bytes read after it.
		CombatLog log = new CombatLog { nCombatType3 = 1, nCombatResult4 = result, AttackerAccountID5 = attacker,
			AttackerName9 = DataConvert.StrToBytes(attacker == 10001 ? "Commander" : "Rex"), DefenderAccountID14 = attacker == 10001 ? 2010UL : 10001UL,
			DefenderName18 = DataConvert.StrToBytes(attacker == 10001 ? "Rex" : "Commander"), nAttackerUnitNum51 = 1, nDefenderUnitNum52 = 1, nLootNum53 = 1 };
		List<byte> ext = new List<byte>(DataConvert.StructToByte(log));
		// The attacker unit has 10 hurt and 20 dead. The win/loss test expects "Lost 30 troops, 20
		// killed" for it, which is 10 + 20 lost and 20 dead.
		ext.AddRange(DataConvert.StructToByte(new CombatLogArmyUnit { nExcelID3 = 1, nLevel4 = 1, nNum7 = 200, nHurtNum8 = 10, nDeadNum9 = 20 }));
		ext.AddRange(DataConvert.StructToByte(new CombatLogArmyUnit { nExcelID3 = 2, nLevel4 = 1, nNum7 = 80, nHurtNum8 = 0, nDeadNum9 = 40 }));
		ext.AddRange(DataConvert.StructToByte(new LootUnit { nType1 = 1, nNum3 = 2000 }));
		return ext.ToArray();
	}

	/// <summary>A battle report mail: the combat log in its attachment.</summary>
	static MailUnit ReportMail(ulong attacker, uint result)
	{
		byte[] ext = CombatBytes(attacker, result);
		byte[] title = DataConvert.StrToBytes("Battle report");
		// Both length fields are taken from the arrays they describe, so the mail stays consistent
		// with whatever CombatBytes returns.
		return new MailUnit { nMailID1 = 600, nType3 = 4, nFlag4 = 2, bReaded5 = 1, nTitleLen11 = title.Length, szTitle12 = title,
			nExtDataLen15 = ext.Length, szExtData16 = ext };
	}

	[Fact]
	public void FriendsListRequestsAndBlackList()
	{
		using (TestGame g = new TestGame())
		{
			OpenFriendTab(g, "friend_tab");
			Assert.Equal("Ann", TestGame.Label("Friend/FriendWin/friend_grid/item00/name_label"));
			Assert.Equal("2 days ago", TestGame.Label("Friend/FriendWin/friend_grid/item01/login_label"));
			Assert.Equal("(2/20)", TestGame.Label("Friend/FriendWin/member_num_label"));

			// Two pending requests on one page. The second is read back by name, and the first is
			// agreed to and the second refused.
			g.On("8200", "8200 GAMECMD.STC_GAMECMD_GET_FRIEND_APPLY_T nRst1=0 TotalNum2=2 nNum3=2 + GAMECMD.FriendApplyUnit nAccountID1=2004 szName3=Cid nLevel4=5 + GAMECMD.FriendApplyUnit nAccountID1=2005 szName3=Dee nLevel4=9");
			g.Do("click Friend/FriendWin OpenFriendApplyWin");
			Assert.Equal("Dee", TestGame.Label("Friend/FriendApplyWin/apply_grid/item01/name_label"));
			g.Do("click Friend/FriendApplyWin/apply_grid/item00 AgreeApply");
			g.Do("click Friend/FriendApplyWin/apply_grid/item01 RefuseApply");
			// The sent 82xx commands are compared starting at the first 8202. Agreeing sends 8202
			// and then 8201 and 8200. Refusing sends 8204 and then 8200 again.
			Assert.Equal(new[] { "8202", "8201", "8200", "8204", "8200" }, g.Sent().Where(c => c.StartsWith("82")).SkipWhile(c => c != "8202").ToArray());

			// A friend request from a player's card, to a player who is one already; then the black list.
			g.Do("click Friend/FriendApplyWin/apply_grid/item00 OpenPlayerInfo");
			g.Do("click CharInfo/PlayerSmpInfoWin AddFriend");
			// A result of -1 for 8203 is what makes the already-a-friend warning appear on the
			// next request.
			g.On("8203", "8203 GAMECMD.STC_GAMECMD_APPLY_FRIEND_T nRst1=-1 nObjID2=2001");
			g.Do("click Friend/SNSWin AddFriend");
			Assert.Equal("That player is already your friend.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			g.Do("click CharInfo/PlayerSmpInfoWin AddFriend");
			g.Do("click Friend/SNSWin AddBlackList");
			Assert.Equal("Added to the black list.", TestGame.Label("PopWindow/PromptWin/pop_text"));
			// Switching to another tab and back, then ChangePanel, makes the window build the
			// friend panel afresh.
			g.Do("click Friend/FriendWin/black_list_tab OnClick");
			g.Do("click Friend/FriendWin/friend_tab OnClick");
			g.Do("click Friend/FriendWin ChangePanel");
			Assert.Equal("Troll", TestGame.Label("Friend/FriendWin/black_list_grid/item00/name_label"));
			g.Do("click Friend/FriendWin/black_list_grid/item00 DeleteBlackList");
			// Deleting the only black-list entry removes its grid item at once.
			Assert.Null(GameObject.Find("Friend/FriendWin/black_list_grid/item00"));

			g.Do("click Friend/FriendWin/friend_tab OnClick");
			g.Do("click Friend/FriendWin ChangePanel");
			g.Do("click Friend/FriendWin/friend_grid/item00 OpenInfoWin");
			g.Do("click Friend/FriendMemberWin WhisperFriend");
			// Whispering from a friend's info window sets the chat channel label to that friend's
			// name.
			Assert.Equal("Ann", TestGame.Label("ChatWin/chanel_label"));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	// Eleven requests: the next page shows the one on page 2; refusing it steps back to page 1.
	[Fact]
	public void FriendRequestsTurnToALastPageOfOneAndStepBackWhenItEmpties()
	{
		using (TestGame g = new TestGame())
		{
			// TotalNum2=11 with 10 per page gives two pages, and the second holds the single entry
			// returned here.
			g.On("8200", "8200 GAMECMD.STC_GAMECMD_GET_FRIEND_APPLY_T nRst1=0 TotalNum2=11 nNum3=1 + GAMECMD.FriendApplyUnit nAccountID1=2005 szName3=Dee nLevel4=9");
			OpenFriendTab(g, "friend_tab");
			g.Do("click Friend/FriendWin OpenFriendApplyWin");
			g.Do("click Friend/FriendApplyWin NextPage");
			g.Do("click Friend/FriendApplyWin/apply_grid/item00 RefuseApply");
			uint[] pages = EventTests.Pages(g, "8200");
			// Page numbers are zero-based: NextPage asks for page 1, and refusing its only entry
			// empties it, so the window falls back to page 0.
			Assert.Equal(new uint[] { 1, 0 }, pages.Skip(pages.Length - 2));
		}
	}

	[Fact]
	public void FriendQuotaCostsItsPriceOrAsksForDiamonds()
	{
		using (TestGame g = new TestGame())
		{
			OpenFriendTab(g, "friend_tab");
			// The confirm text gives the price before anything is sent, and the quota grows only
			// after the confirmation.
			g.Do("click Friend/FriendWin ExpandFriendList");
			Assert.Equal("Add 5 friend slots for 50 diamonds?", TestGame.Label("PopWindow/PopConfirmWin/pop_text"));
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			Assert.Equal("(2/25)", TestGame.Label("Friend/FriendWin/member_num_label"));
			Assert.Equal("200", Diamonds());
			// With the 8207 reply changed to -1, the purchase fails. The confirm window shows the
			// diamond message and the slot count stays at 25.
			g.On("8207", "8207 GAMECMD.STC_GAMECMD_BUY_FRIEND_LIST_T nRst1=-1");
			g.Do("click Friend/FriendWin ExpandFriendList");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			Assert.Equal("Not enough diamonds.", TestGame.Label("PopWindow/PopConfirmWin/pop_text"));
			Assert.Equal("(2/25)", TestGame.Label("Friend/FriendWin/member_num_label"));
		}
	}

	[Fact]
	public void CheckBlackListFindsBlockedPlayersWhoseChatIsDropped()
	{
		using (TestGame g = new TestGame())
		{
			Assert.False(FriendManager.instance.CheckBlackList(3001));
			FriendManager.instance.AddBlackList(3001);
			// AddBlackList goes through the server, so Idle is needed before CheckBlackList sees
			// the new account.
			g.Idle();
			Assert.True(FriendManager.instance.CheckBlackList(3001));
			Assert.False(FriendManager.instance.CheckBlackList(2001));
			g.Do("click ChatManager OpenChatWin");
			// The line from the blocked account 3001 is dropped, so the later line from 2001 is
			// the only row and lands in item00.
			Push(g, "11003 GAMECMD.STC_GAMECMD_CHAT_WORLD_T szFrom3=Troll nAccountID6=3001 nTextLen9=4 szText10=spam");
			Push(g, "11003 GAMECMD.STC_GAMECMD_CHAT_WORLD_T szFrom3=Ann nAccountID6=2001 nTextLen9=2 szText10=hi");
			Assert.Equal("Ann: hi", TestGame.Label("ChatWin/chat_grid/item00"));
			Assert.Null(GameObject.Find("ChatWin/chat_grid/item01"));
		}
	}

	[Fact]
	public void OceanTradeLoadsGoodsVisitsAPortAndClaimsTheReward()
	{
		using (TestGame g = new TestGame())
		{
			// Two watered slots leave slot 2 filled and slot 3 shown with the transparent sprite.
			g.On("8300", "8300 GAMECMD.STC_GAMECMD_GET_WISH_TREE_T bCanWater1=1 nWateredNum3=2");
			g.Do("click BuildingManager OpenOceanTradeWin");
			Assert.Equal("goods", GameObject.Find("OceanTrade/OceanTradeWin/goods_obj/Goods2").GetComponent<UISprite>().spriteName);
			Assert.Equal("transparent", GameObject.Find("OceanTrade/OceanTradeWin/goods_obj/Goods3").GetComponent<UISprite>().spriteName);
			Assert.Equal("Bob", TestGame.Label("OceanTrade/OceanTradeWin/shipping_friend_grid/item01/name_label"));
			g.Do("click OceanTrade/OceanTradeWin AddGoods");
			// Loading goods at the own port sends 8302 and then refetches the port state with
			// 8300.
			Assert.Equal(new[] { "8302", "8300" }, g.Sent().Skip(g.Sent().Count - 2).ToArray());

			g.Do("click OceanTrade/OceanTradeWin/shipping_friend_grid/item00 OpenTreeWin");
			// After visiting a friend, the goods slots come from that friend's 8300 reply, and the
			// home button appears.
			Assert.Equal("goods", GameObject.Find("OceanTrade/OceanTradeWin/goods_obj/Goods4").GetComponent<UISprite>().spriteName);
			Assert.NotNull(GameObject.Find("OceanTrade/OceanTradeWin/home_btn"));
			CommonData.player_online_info.Level = 3;
			// Below level 5, adding goods at a friend's port only warns. No request follows, so
			// the visit's 8301 stays the last one sent.
			g.Do("click OceanTrade/OceanTradeWin AddGoods");
			Assert.Equal("Watering a friend's port needs lord level 5.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			Assert.Equal("8301", g.Sent().Last());

			g.Do("click OceanTrade/OceanTradeWin OpenShippingLogWin");
			Assert.Equal("Bob", TestGame.Label("OceanTrade/ShippingLogWin/log_grid/Log1/name_label"));
			g.Do("click OceanTrade/ShippingLogWin DismissPanel");

			// The next 8300 reply enables fetching, so returning to the own port shows the claim
			// button and claiming updates the diamond label.
			g.On("8300", "8300 GAMECMD.STC_GAMECMD_GET_WISH_TREE_T bCanFetch2=1 nWateredNum3=6");
			g.Do("click OceanTrade/OceanTradeWin BackToMyPort");
			Assert.NotNull(GameObject.Find("OceanTrade/OceanTradeWin/claim_gem_btn"));
			g.Do("click OceanTrade/OceanTradeWin ClaimReward");
			Assert.Equal("310", Diamonds());

			// Pushes 8306 and 8304 switch the ship between trading and loading. The second push
			// also hides the trading ship.
			Push(g, "8306");
			Assert.True(FriendManager.instance.ship_trading_obj.activeSelf);
			Push(g, "8304");
			Assert.True(FriendManager.instance.ship_loading_obj.activeSelf);
			Assert.False(FriendManager.instance.ship_trading_obj.activeSelf);
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void MailBoxReadsRepliesDeletesAndHearsNewMail()
	{
		using (TestGame g = new TestGame())
		{
			g.Do("click BuildingManager OpenMessageWin");
			// The unread mail is wrapped in a yellow colour tag, and read mail is shown without
			// one.
			Assert.Equal("[FFFF00]Ann  Hello  2027-01-15 05:13:20[-]", TestGame.Label("Message/MessageWin/mail_grid/item00"));
			Assert.Equal("Bob  Hey  2027-01-14 23:40:00", TestGame.Label("Message/MessageWin/mail_grid/item02"));
			g.Do("click Message/MessageWin/mail_grid/item00 OnClick");
			// Opening a mail sends 4004, and after closing it the same row loses its colour tag.
			Assert.Equal("4004", g.Sent().Last());
			Assert.Equal("From: Ann(Wolves)", TestGame.Label("Message/MessageWin/mail_detail_panel/from_label"));
			Assert.Equal("Trade with me?", TestGame.Label("Message/MessageWin/mail_detail_panel/content_label"));

			g.Do("click Message/MessageWin/mail_detail_panel ReplyMail");
			Assert.Equal("Ann", GameObject.Find("Message/WriteMessageWin/recv_input").GetComponent<UIInput>().text);
			// Sending with an empty body only warns. Once text is typed, 4001 is sent and the
			// write window closes.
			g.Do("click Message/WriteMessageWin SendMailMessage");
			Assert.Equal("The content cannot be empty.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			g.Do("type Message/WriteMessageWin/content_input Yes, tomorrow.");
			g.Do("click Message/WriteMessageWin SendMailMessage");
			Assert.Equal("4001", g.Sent().Last());
			Assert.Null(GameObject.Find("Message/WriteMessageWin"));

			g.Do("click Message/MessageWin/mail_detail_panel ClosePanel");
			Assert.Equal("Ann  Hello  2027-01-15 05:13:20", TestGame.Label("Message/MessageWin/mail_grid/item00"));
			g.Do("click Message/MessageWin/mail_grid/item00 OnClick");
			g.Do("click Message/MessageWin/mail_detail_panel DeleteMail");
			// Deleting sends 4005 and then refreshes the list with 4003.
			Assert.Equal(new[] { "4005", "4003" }, g.Sent().Skip(g.Sent().Count - 2).ToArray());

			// Opening the mail with an attachment sends the claim command 4008 and shows a prompt.
			// Its detail panel hides the delete object, while the plain mail in item02 still shows
			// it.
			g.Do("click Message/MessageWin/mail_grid/item01 OnClick");
			Assert.Contains("4008", g.Sent());
			Assert.Equal("Reward claimed.", TestGame.Label("PopWindow/PromptWin/pop_text"));
			Assert.Null(GameObject.Find("Message/MessageWin/mail_detail_panel/delete_obj"));
			g.Do("click Message/MessageWin/mail_detail_panel ClosePanel");
			g.Do("click Message/MessageWin/mail_grid/item02 OnClick");
			Assert.NotNull(GameObject.Find("Message/MessageWin/mail_detail_panel/delete_obj"));
			g.Do("click Message/MessageWin/mail_detail_panel ClosePanel");

			int asked = g.Sent().Count(c => c == "4003");
			// A pushed 4002 makes the box request the list once more, which is counted by the 4003
			// entries before and after.
			Push(g, "4002");
			Assert.Equal(asked + 1, g.Sent().Count(c => c == "4003"));
			g.Do("click Message/MessageWin/announce_tab OnClick");
			g.Do("click Message/MessageWin ChangePanel");
			// A notification pushed while the announcement tab is shown goes to the top row, ahead
			// of those already listed.
			Push(g, "1 GAMECMD.Web_Notification_T nNotificationID1=3 nTime3=1800000000 nTitleLen4=6 pszTitle5=Update");
			Assert.Equal("Update  2027-01-15 08:00:00", TestGame.Label("Message/MessageWin/mail_grid/item00"));
			Assert.Equal("Welcome  2027-01-13 00:26:40", TestGame.Label("Message/MessageWin/mail_grid/item02"));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Theory]
	[InlineData("1*100*0", "icon_diamond +100")]
	[InlineData("2*2*1020,3*1*20001", "item_ore_boost +2|equip_helmet +1")]
	[InlineData("4*5000*1,5*30*2*3,4*7*9", "icon_iron +5000|soldier_2_3 +30| +7")]
	[InlineData("1*5,2*2*1020*1*1,", "")]
	public void MailAttachmentParserShowsEachTypeNumberAndId(string ext, string icons)
	{
		using (TestGame g = new TestGame())
		{
			g.Do("click BuildingManager OpenMessageWin");
			MailDetailPanel panel = GameObject.Find("Message/MessageWin/mail_detail_panel").GetComponent<MailDetailPanel>();
			panel.InitialAwardUI(ext);
			// Each child of award_obj gives one "sprite label" pair, joined with '|' in child
			// order.
			Assert.Equal(icons, string.Join("|", panel.award_obj.transform.Cast<Transform>()
				.Select(t => t.GetComponentInChildren<UISprite>().spriteName + " " + t.GetComponentInChildren<UILabel>().text)));
		}
	}

	[Fact]
	public void BattleReportShowsLootAndLossesReplaysAndGoesToChat()
	{
		using (TestGame g = new TestGame())
		{
			g.Do("click BuildingManager OpenMessageWin");
			// Row item03 of the reply file's mail list is a battle report, so opening it shows
			// BattleLogWin rather than the detail panel.
			g.Do("click Message/MessageWin/mail_grid/item03 OnClick");
			Assert.Equal("Battle report", TestGame.Label("Battle/BattleLogWin/battle_title"));
			Assert.Equal("+1500", TestGame.Label("Battle/BattleLogWin/award_obj/item01"));
			Assert.Equal("Howitzer I : [FF0000]Lost 45 troops, 40 killed[-]", TestGame.Label("Battle/BattleLogWin/defense_loss_troop_obj/item1"));
			g.Do("click Battle/BattleLogWin WatchBattle");
			// The defender's name is shown on the right side of the replayed battle.
			Assert.Equal("Rex", TestGame.Label("Battle/BattleScene/right_char_name_label"));
			g.Do("click Battle/BattleScene DismissPanel");

			// Forwarded to the world, the report comes back in a chat line that opens it again.
			g.On("11003");
			g.Do("click Battle/BattleLogWin ForwardToWolrd");
			// The forwarded request is decoded back into its struct. This checks the text and
			// reuses its extra data below.
			byte[] sent = g.Server.Requests.Last();
			CTS_GAMECMD_CHAT_WORLD_T req = DataConvert.ByteToStruct<CTS_GAMECMD_CHAT_WORLD_T>(sent);
			Assert.StartsWith("Commander attacked Rex", DataConvert.BytesToStr(req.szText4));
			g.Do("click Battle/BattleLogWin ForwardToAlliance");
			// Forwarding to the alliance without membership only warns.
			Assert.Equal("You are not in an alliance.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			g.Do("click Battle/BattleLogWin DismissPanel");
			g.Do("click ChatManager OpenChatWin");
			// The chat line carries the same extra-data bytes the forward sent, as hex. Clicking
			// it rebuilds the report, with a title made from both names and the outcome.
			Push(g, "11003 GAMECMD.STC_GAMECMD_CHAT_WORLD_T szFrom3=Commander nAccountID6=10001 nTextLen9=4 szText10=look nExtDataLen11="
				+ req.nExtDataLen5 + " szExtData12=hex:" + System.Convert.ToHexString(req.szExtData6));
			g.Do("click ChatWin/chat_grid/item00 OnClick");
			Assert.Equal("Commander attacked Rex: Commander won", TestGame.Label("Battle/BattleLogWin/battle_title"));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void ArenaAndCampaignLogsReplayTheirBattles()
	{
		using (TestGame g = new TestGame())
		{
			byte[] log = CombatBytes(10001, 1);
			// The arena reply embeds the CombatBytes log as hex, with its length in
			// nCombatLogLen5.
			g.On("21006", "21006 GAMECMD.STC_GAMECMD_GET_ARENA_COMBAT_LOG_ALL_T nRst1=0 nNum2=1 + ArenaCombatLog nTime2=1799990000 nTextLen3=12 Text4=\"You beat Rex\" nCombatLogLen5="
				+ log.Length + " CombatLog6=hex:" + System.Convert.ToHexString(log));
			ChallengeLogWin.OpenWindow();
			g.Idle();
			Assert.Equal("You beat Rex", TestGame.Label("Arena/ChallengeLogWin/log_grid/Log00/content_label"));
			g.Do("click Arena/ChallengeLogWin/log_grid/Log00 PlayBattle");
			Assert.Equal("Rex", TestGame.Label("Battle/BattleScene/right_char_name_label"));
			g.Do("click Battle/BattleScene DismissPanel");
			// The same bytes go through CombatDataConvert and into VPBattleLogWin directly,
			// without any server reply.
			VPBattleLogWin.OpenWindow().GetComponent<VPBattleLogWin>().InitialByCombatData(BattleManager.Instance.CombatDataConvert(log), 2);
			g.Do("click VP/VPBattleLogWin WatchBattle");
			Assert.Equal("Commander", TestGame.Label("Battle/BattleScene/left_char_name_label"));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void BattleLogWinShowsAWonAndALostBattle()
	{
		using (TestGame g = new TestGame())
		{
			// Opens a BattleLogWin for one mail and reads the result sprite, the first loot label
			// and the first attacker loss line. It dismisses the window before returning, so each
			// call starts from a fresh window.
			string[] Show(MailUnit mail)
			{
				GameObject win = BattleLogWin.OpenWindow();
				win.GetComponent<BattleLogWin>().InitialByMail(mail, false);
				g.Idle();
				string[] shown = { win.GetComponent<BattleLogWin>().result_icon.spriteName, TestGame.Label("Battle/BattleLogWin/award_obj/item00"),
					TestGame.Label("Battle/BattleLogWin/attack_loss_troop_obj/item0") };
				win.SendMessage("DismissPanel");
				g.Idle();
				return shown;
			}
			// With 10001 as attacker, result 1 shows the win icon and +2000 loot, and result 0
			// shows the loss icon and red -2000. The loss line is the same in both.
			Assert.Equal(new[] { "win_icon", "+2000", "Tank I : [FF0000]Lost 30 troops, 20 killed[-]" }, Show(ReportMail(10001, 1)));
			Assert.Equal(new[] { "loss_icon", "[FF0000]-2000[-]", "Tank I : [FF0000]Lost 30 troops, 20 killed[-]" }, Show(ReportMail(10001, 0)));
			// With 10001 as defender the icons flip, so the outcome follows the side 10001 is on,
			// not the raw result.
			Assert.Equal("loss_icon", Show(ReportMail(2010, 1))[0]);
			Assert.Equal("win_icon", Show(ReportMail(2010, 0))[0]);
		}
	}

	[Fact]
	public void ChatSendsAndShowsWorldPrivateAndSystemLines()
	{
		using (TestGame g = new TestGame())
		{
			g.Do("click ChatManager OpenChatWin");
			g.Do("type ChatWin/chat_input Hello all");
			g.Do("click ChatWin SendChat");
			// World chat sends the typed text in szText4 of the chat request.
			Assert.Equal("Hello all", DataConvert.BytesToStr(DataConvert.ByteToStruct<CTS_GAMECMD_CHAT_WORLD_T>(g.Server.Requests.Last()).szText4));
			Assert.Equal("Ann: Hi Commander!", TestGame.Label("ChatWin/chat_grid/item01"));
			Assert.Equal("[FFFF00]Server restarts at 10:00[-]", TestGame.Label("ChatWin/chat_grid/item02"));
			g.Do("click ChatWin ChangeChanelToPrivate");
			g.Do("type ChatWin/chat_input Trade soon?");
			g.Do("click ChatWin SendChat");
			// In the private channel with no one chosen, sending only warns.
			Assert.Equal("Please choose who to whisper to.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			g.Do("click PopWindow/PopWarnWin DismissPanel");

			g.Do("click ChatWin ChangeChanelToWorld");
			g.Do("click ChatWin/chat_grid/item01 OnClick");
			Assert.Equal("Ann Lv.12", TestGame.Label("Chat/ChatCharInfoWin/char_name_label"));
			// Choosing private chat from a player's info window sets the channel to that player,
			// so the same text now goes out and is echoed as "sender > receiver: text".
			g.Do("click Chat/ChatCharInfoWin PrivateChat");
			g.Do("type ChatWin/chat_input Trade soon?");
			g.Do("click ChatWin SendChat");
			Assert.Equal("Ann", TestGame.Label("ChatWin/chanel_label"));
			Assert.Equal("Commander > Ann: Trade soon?", TestGame.Label("ChatWin/chat_grid/item00"));
			// A pushed online check with bOnline1=0 for the whisper target raises the offline
			// warning.
			Push(g, "3 GAMECMD.STC_GAMECMD_CHAR_IS_ONLINE_T bOnline1=0 nAccountID2=2001");
			Assert.Equal("That player is offline.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}
}
