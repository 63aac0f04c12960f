/*
 * Drives the alliance screens of a TestGame loaded with the replies in alliance.txt. Each test
 * sends click and type commands to named objects, then checks labels, what is shown and the
 * command codes the client sent. Packet, Obj, Count, Tab and Member are shared setup and lookup
 * steps. Member sets an alliance ID before opening, so those tests start on the alliance home,
 * while tests that open without one start on the create-or-join window. Each test that plays a
 * flow builds its own game in a using block. The last three theories call GuildManager,
 * GuildMemberWin and U3dCmn.GetPageNum directly.
 */
using GameServer;
using UnityEngine;
using Xunit;

// The alliance, from its list to its instance, against host/replies/alliance.txt.
public class AllianceTests
{
	/// <summary>
	/// Paths shared by the tests: the text labels of the warning and prompt popups, the confirm
	/// popup (its pop_text is read through this path) and the alliance home window.
	/// </summary>
	const string Warn = "PopWindow/PopWarnWin/pop_text";
	const string Prompt = "PopWindow/PromptWin/pop_text";
	const string Confirm = "PopWindow/PopConfirmWin";
	const string Home = "Guild/GuildInfoWin";

	/// <summary>
	/// Turns a reply line, written in the same token form as the reply file, into bytes for
	/// g.Server.Push, so a test can feed the client a server message it never asked for.
	/// </summary>
	static byte[] Packet(string line)
	{
		return ReplyFile.Packet(ReplyFile.Tokens(line));
	}

	/// <summary>The object at path, shown or hidden (GameObject.Find sees only shown ones); null if there is none.</summary>
	static GameObject Obj(string path)
	{
		// Splits at the last slash: "Guild/GuildInfoWin/apply_prompt_icon" gives the parent
		// "Guild/GuildInfoWin" and the child name "apply_prompt_icon". The path must contain a
		// slash, and the parent must itself be active to be found.
		int cut = path.LastIndexOf('/');
		GameObject up = GameObject.Find(path.Substring(0, cut));
		if (up == null) return null;
		// Only the parent's direct children are scanned, and the first one with a matching name is
		// returned whether it is active or not.
		foreach (Transform t in up.transform) if (t.name == path.Substring(cut + 1)) return t.gameObject;
		return null;
	}

	static int Count(TestGame g, string cmd)
	{
		// Counts exact matches among the sent command codes, so repeated requests such as the
		// alliance list's 10025 can be checked.
		return g.Sent().FindAll(c => c == cmd).Count;
	}

	/// <summary>A tab as the player picks it: the one shown before is left, the new one checked, the window told.</summary>
	static void Tab(TestGame g, string win, string from, string to, string handler = "ChangePanel")
	{
		// A null from skips the leave step and is used for the first tab picked in a window. The
		// window's handler runs last, after both tab clicks.
		if (from != null) g.Do("click " + win + "/" + from + " OnClick");
		g.Do("click " + win + "/" + to + " OnClick");
		g.Do("click " + win + " " + handler);
	}

	/// <summary>The player of the city, a member (the leader) of "Night Owls", opens the alliance.</summary>
	static TestGame Member()
	{
		TestGame g = new TestGame("replies/alliance.txt");
		// The ID must be set before OpenGuildWin. With it, the tests below find
		// Guild/GuildInfoWin. Without it, FindAndJoinAnAlliance lands in Guild/GuildCreateWin.
		CommonData.player_online_info.AllianceID = 601;
		g.Do("click GuildManager OpenGuildWin");
		return g;
	}

	[Fact]
	public void FindAndJoinAnAlliance()
	{
		using (TestGame g = new TestGame("replies/alliance.txt"))
		{
			g.Do("click GuildManager OpenGuildWin");
			const string win = "Guild/GuildCreateWin";
			// The first page of the list fills rows 00 to 02, with row 03 hidden. Row 02 already
			// carries Applied, and the counter starts at 1/2.
			Tab(g, win, null, "guild_list_tab");
			Assert.Equal("Red Hawks", TestGame.Label(win + "/guild_list_grid/item01/guild_name_label"));
			Assert.Equal("Applied", TestGame.Label(win + "/guild_list_grid/item02/opereate_label"));
			Assert.False(Obj(win + "/guild_list_grid/item03").activeSelf);
			Assert.Equal("1/2", TestGame.Label(win + "/page_num"));
			g.Do("click " + win + " NextPage");
			// Two NextPage clicks end on 2/2 of two pages, with 10025 sent twice in all.
			g.Do("click " + win + " NextPage");
			Assert.Equal("2/2", TestGame.Label(win + "/page_num"));
			Assert.Equal(2, Count(g, "10025"));

			Tab(g, win, "guild_list_tab", "search_tab");
			// A 33-character name draws the too-long warning. The popup is dismissed before the
			// next search, so the later Warn check reads a fresh popup.
			g.Do("type " + win + "/search_name_input " + new string('x', 33));
			g.Do("click " + win + " SearchGuild");
			Assert.Equal("The alliance name is too long.", TestGame.Label(Warn));
			g.Do("click PopWindow/PopWarnWin DismissPanel");
			g.Do("type " + win + "/search_name_input Red");
			g.Do("click " + win + " SearchGuild");
			Assert.Equal("Red Foxes", TestGame.Label(win + "/search_guild_list_grid/item01/guild_name_label"));

			g.Do("click " + win + "/search_guild_list_grid/item00 OpenGuildDetailWin");
			Assert.Equal("Hawks fly at midnight", TestGame.Label("Guild/GuildCardWin/intro_label"));
			Assert.Equal("Apply to join", TestGame.Label("Guild/GuildCardWin/operate_label"));
			// Applying from the card closes the card and marks the same alliance's search row
			// (item00) as Applied.
			g.Do("click Guild/GuildCardWin OperateGuild");
			Assert.Equal("Application sent.", TestGame.Label(Prompt));
			Assert.Null(GameObject.Find("Guild/GuildCardWin"));
			Assert.Equal("Applied", TestGame.Label(win + "/search_guild_list_grid/item00/opereate_label"));

			// The alliance takes the player in: the server's push 10020, then its info.
			g.On("10001", "10001 GAMECMD.STC_GAMECMD_GET_GUILD_INFO_T nRst1=0 + GAMECMD.GuildUnit nGuildID1=502 szGuildName3=\"Red Hawks\" nSelfPosition13=4");
			g.Server.Push(Packet("10020 GAMECMD.STC_GAMECMD_IN_GUILD_T nGuildID1=502"));
			// Idle lets the client handle the push before the assertions read player_online_info.
			g.Idle();
			Assert.Equal("Red Hawks", CommonData.player_online_info.AllianceName);
			Assert.Equal(502ul, CommonData.player_online_info.AllianceID);
			// EngineLoop.Exceptions must stay empty across the whole flow, so an error in any
			// handler fails the test even if every label matched.
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void CreateAnAlliance()
	{
		using (TestGame g = new TestGame("replies/alliance.txt"))
		{
			g.Do("click GuildManager OpenGuildWin");
			const string win = "Guild/GuildCreateWin";
			Tab(g, win, null, "create_tab");
			Assert.Equal("Cost: 100K gold", TestGame.Label(win + "/need_money_label"));
			// CreateGuild is clicked before any name is typed, which gives the
			// not-allowed-characters warning. The create request 10007 must not be sent.
			g.Do("click " + win + " CreateGuild");
			Assert.Equal("The name holds characters that are not allowed.", TestGame.Label(Warn));
			Assert.DoesNotContain("10007", g.Sent());
			g.Do("click PopWindow/PopWarnWin DismissPanel");

			g.Do("type " + win + "/guild_name_input Night Owls");
			g.Do("click " + win + " CreateGuild");
			// A valid name closes the create window and leaves gold at 0. The home's info tab then
			// shows the new name.
			Assert.Null(GameObject.Find(win));
			Assert.Equal(0u, CommonData.player_online_info.Gold);
			Tab(g, Home, null, "guild_info_tab");
			Assert.Equal("Night Owls", TestGame.Label(Home + "/guild_name_label"));
		}
	}

	[Fact]
	public void AllianceHomeShowsInfoMembersAndEvents()
	{
		using (TestGame g = Member())
		{
			string[] asked = { "10002", "10003", "10025", "10001", "10031" };
			// Filtering the sent codes down to these five and comparing the arrays checks that
			// opening the home sends each of them exactly once, in this order.
			Assert.Equal(asked, g.Sent().FindAll(c => System.Array.IndexOf(asked, c) >= 0).ToArray());
			Tab(g, Home, null, "guild_info_tab");
			// The info tab shows 4 of 25 members, and the apply badge is on because applications
			// are waiting.
			Assert.Equal("4/25", TestGame.Label(Home + "/member_label"));
			Assert.Equal("Owls see all.", TestGame.Label(Home + "/intro_label"));
			Assert.True(Obj(Home + "/apply_prompt_icon").activeSelf);

			Tab(g, Home, "guild_info_tab", "member_tab");
			Assert.Equal("Clara", TestGame.Label(Home + "/member_grid/item01/name_label"));
			Assert.Equal("2 days ago", TestGame.Label(Home + "/member_grid/item03/login_label"));

			Tab(g, Home, "member_tab", "event_tab");
			// The event tab needs ChangeEventPanel as a further handler after the usual tab switch
			// before its grid and page counter fill.
			g.Do("click " + Home + " ChangeEventPanel");
			Assert.Equal("Emil joined the alliance", TestGame.Label(Home + "/event_grid/item01/content_label"));
			Assert.Equal("1/1", TestGame.Label(Home + "/page_num"));
			// The disband button is shown because the player is the leader.
			Assert.True(Obj(Home + "/dismiss_guild_btn").activeSelf);
		}
	}

	[Fact]
	public void RunTheMembership()
	{
		using (TestGame g = Member())
		{
			g.Do("click " + Home + " OpenGuildApplyWin");
			Assert.Equal("Hana", TestGame.Label("Guild/GuildApplyWin/apply_grid/Apply1/name_label"));
			// Apply0 is answered twice, once agreeing and once refusing. Hana starts as Apply1,
			// and after both answers apply_list is empty and the no-applications label shows.
			g.Do("click Guild/GuildApplyWin/apply_grid/Apply0 AgreeApply");
			g.Do("click Guild/GuildApplyWin/apply_grid/Apply0 RefuseApply");
			Assert.Empty(GuildManager.instance.apply_list);
			Assert.True(Obj("Guild/GuildApplyWin/no_apply_label").activeSelf);
			g.Do("click Guild/GuildApplyWin DismissPanel");

			Tab(g, Home, null, "member_tab");
			g.Do("click " + Home + "/member_grid/item02 OpenGuildMemberWin");
			// Picking the deputy tab and saving asks for confirmation. After it, row 02's post
			// icon becomes deputy_icon.
			g.Do("click Guild/GuildMemberWin/deputy_tab OnClick");
			g.Do("click Guild/GuildMemberWin SavePost");
			Assert.Equal("Change this member's post?", TestGame.Label(Confirm + "/pop_text"));
			g.Do("click " + Confirm + " SurePopWin");
			Assert.Equal("deputy_icon", GameObject.Find(Home + "/member_grid/item02/post_icon").GetComponent<UISprite>().spriteName);

			// Frida can't go while the alliance holds a crystal cave; then she can.
			g.On("10010", "10010 GAMECMD.STC_GAMECMD_EXPEL_GUILD_MEMBER_T nRst1=" + (int)GAMECMD.EN_RESULT_TYPE.RESULT_ERROR_BIGGER_THAN);
			g.Do("click " + Home + "/member_grid/item03 OpenGuildMemberWin");
			g.Do("click Guild/GuildMemberWin FireFromGuild");
			g.Do("click " + Confirm + " SurePopWin");
			Assert.Equal("You cannot dismiss members while the alliance holds a crystal cave.", TestGame.Label(Warn));
			// The success reply names member 20004. The member list drops from 4 to 3 and the
			// member window closes.
			g.On("10010", "10010 GAMECMD.STC_GAMECMD_EXPEL_GUILD_MEMBER_T nRst1=0 nMemberID2=20004");
			g.Do("click Guild/GuildMemberWin FireFromGuild");
			g.Do("click " + Confirm + " SurePopWin");
			Assert.Equal(3, GuildManager.instance.member_list.Count);
			Assert.Null(GameObject.Find("Guild/GuildMemberWin"));

			g.Do("click " + Home + "/member_grid/item01 OpenGuildMemberWin");
			g.Do("click Guild/GuildMemberWin/chief_tab OnClick");
			g.Do("click Guild/GuildMemberWin SavePost");
			Assert.Equal("Hand over the leadership?", TestGame.Label(Confirm + "/pop_text"));
			g.Do("click " + Confirm + " SurePopWin");
			// Handing over the leadership sends 10015, makes the player's own post 4 and closes
			// the home.
			Assert.Contains("10015", g.Sent());
			Assert.Equal(4u, GuildManager.instance.my_guild_info.nSelfPosition13);
			Assert.Null(GameObject.Find(Home));

			// Server pushes are handled without a request. 10019 sets the player's own post to its
			// nPosition1 (2 here), and 10018 clears the alliance ID to 0.
			g.Server.Push(Packet("10019 GAMECMD.STC_GAMECMD_NEW_GUILD_POSITION_T nPosition1=2"));
			g.Idle();
			Assert.Equal(2u, GuildManager.instance.my_guild_info.nSelfPosition13);
			g.Server.Push(Packet("10018 GAMECMD.STC_GAMECMD_EXPEL_GUILD_MEMBER_T nRst1=0"));
			g.Idle();
			Assert.Equal(0ul, CommonData.player_online_info.AllianceID);
		}
	}

	/// <summary>
	/// Leaving and disbanding take the same path: a confirm with its own question, the command
	/// sent, the alliance ID cleared and the home closed.
	/// </summary>
	[Theory]
	[InlineData("QuitGuild", "Leave the alliance?", "10009")]
	[InlineData("DismissGuild", "Disband the alliance?", "10008")]
	public void LeavingOrDisbandingEndsTheMembership(string handler, string question, string cmd)
	{
		using (TestGame g = Member())
		{
			g.Do("click " + Home + " " + handler);
			Assert.Equal(question, TestGame.Label(Confirm + "/pop_text"));
			g.Do("click " + Confirm + " SurePopWin");
			Assert.Contains(cmd, g.Sent());
			Assert.Equal(0ul, CommonData.player_online_info.AllianceID);
			Assert.Null(GameObject.Find(Home));
		}
	}

	[Fact]
	public void IntroBroadcastMailAndMessageBoard()
	{
		using (TestGame g = Member())
		{
			g.Do("click " + Home + " ModifyIntro");
			// The input is emptied on the UIInput itself, so SaveIntro sees empty content and
			// warns instead of saving.
			GameObject.Find("Guild/GuildIntroWin/content_input").GetComponent<UIInput>().text = "";
			g.Do("click Guild/GuildIntroWin SaveIntro");
			Assert.Equal("The content cannot be empty.", TestGame.Label(Warn));
			g.Do("click PopWindow/PopWarnWin DismissPanel");
			g.Do("type Guild/GuildIntroWin/content_input Owls hunt at night.");
			g.Do("click Guild/GuildIntroWin SaveIntro");
			// A saved intro closes the intro window, and the new text is read back from the home's
			// info tab.
			Assert.Null(GameObject.Find("Guild/GuildIntroWin"));
			Tab(g, Home, null, "guild_info_tab");
			Assert.Equal("Owls hunt at night.", TestGame.Label(Home + "/intro_label"));

			g.Do("click " + Home + " WriteGuilldMail");
			// The alliance mail window opens with its title already filled. Sending sends 4100 and
			// closes the window.
			Assert.Equal("Alliance Members", GameObject.Find("Message/WriteSpecialMessageWin/title_input").GetComponent<UIInput>().text);
			g.Do("type Message/WriteSpecialMessageWin/content_input Meet at the gate");
			g.Do("click Message/WriteSpecialMessageWin SendMailMessage");
			Assert.Contains("4100", g.Sent());
			Assert.Null(GameObject.Find("Message/WriteSpecialMessageWin"));

			g.Do("click " + Home + " OpenCommentWin");
			Assert.Equal("Need oil pls", TestGame.Label("Guild/GuildCommentWin/comment_table/item01/content"));
			g.Do("click Guild/GuildCommentWin OpenWriteCommentWin");
			g.Do("type Guild/GuildWriteCommentWin/content_input Hello owls");
			g.Do("click Guild/GuildWriteCommentWin SendComment");
			Assert.Null(GameObject.Find("Guild/GuildWriteCommentWin"));
			g.Do("click Guild/GuildCommentWin/comment_table/item01 DeleteComment");
			Assert.Equal("Delete this comment?", TestGame.Label(Confirm + "/pop_text"));
			g.Do("click " + Confirm + " SurePopWin");
			// Opening the board sends 10030. Sending a comment sends 10028 and then 10030 again,
			// and deleting one sends 10029 and then 10030, so the board reloads after each change.
			Assert.Equal(new[] { "10030", "10028", "10030", "10029", "10030" }, g.Sent().FindAll(c => c == "10028" || c == "10029" || c == "10030").ToArray());
		}
	}

	[Fact]
	public void DonateToTheLevelAndATechnology()
	{
		using (TestGame g = Member())
		{
			// The tech reply gives alliance level 2, two techs and one earlier donation: tech 1 at
			// level 0 with 100 points, tech 2 at level 1, and resource type 1 given once.
			g.On("10027", "10027 GAMECMD.STC_GAMECMD_GET_GUILD_TECH_T nRst1=0 nGuildLevel2=2 nGuildDev3=1200 nGuildTechUnitNum4=2 nResDonationNum5=1 + GAMECMD.GuildTechUnit nExcelID1=1 nLevel2=0 nDev3=100 + GAMECMD.GuildTechUnit nExcelID1=2 nLevel2=1 nDev3=0 + GAMECMD.GuildResDonationUnit nResType1=1 nTimes2=1");
			const string win = "Guild/GuildDonateWin";
			g.Do("click " + Home + " OpenDonateWin");
			Assert.Equal("Night Owls Lv.2", TestGame.Label(win + "/guild_name_label"));
			Assert.NotNull(GameObject.Find(win + "/guild_tech_grid/Tech01"));

			// With only 500 gold, the gold row (Res04) shows its amount with the red [FF0000]
			// prefix and its button uses the disabled sprite.
			CommonData.player_online_info.Gold = 500;
			g.Do("click " + win + " DonateGuildLevel");
			// Too little gold: the amount shows red and its button is off.
			Assert.StartsWith("[FF0000]", TestGame.Label(win + "/select_res_grid/Res04/need_label"));
			Assert.Equal("button_disable", GameObject.Find(win + "/select_res_grid/Res04/donate_btn").GetComponent<UIImageButton>().target.spriteName);
			g.Do("click " + win + "/select_res_grid/Res01 DonateRes");
			// Donating resource row Res01 leaves iron at 11000 and raises the count for type 1 in
			// guild_donation_map from 1 to 2.
			Assert.Equal("Donated. Alliance points +50, medals +2.", TestGame.Label(Prompt));
			Assert.Equal(11000u, CommonData.player_online_info.Iron);
			Assert.Equal(2u, ((GAMECMD.GuildResDonationUnit)GuildManager.instance.guild_donation_map[1u]).nTimes2);

			g.Do("click " + win + " CloseSelectResPanel");
			g.Do("click " + win + "/guild_tech_grid/Tech00 DonateRes");
			// Tech00 is tech 1. The window keeps that as now_tech_id, so the next resource
			// donation goes to that tech and sends 10022, which takes tech 1 from level 0 to 1.
			Assert.Equal(1u, GameObject.Find(win).GetComponent<GuildDonateWin>().now_tech_id);
			g.Do("click " + win + "/select_res_grid/Res01 DonateRes");
			Assert.Contains("10022", g.Sent());
			Assert.Equal(1u, GuildManager.instance.GetGuildTechInfo(1).nLevel2);
		}
	}

	[Fact]
	public void WarSituationAndItsBadge()
	{
		using (TestGame g = Member())
		{
			// The war badge is on as soon as the home opens.
			Assert.True(Obj(Home + "/war_prompt_icon").activeSelf);
			g.Do("click " + Home + " OpenWarSituationWin");
			Assert.Equal("Jonas", TestGame.Label("Guild/GuildWarSituationWin/situation_grid/item01/attacker_label"));
			Assert.Equal("siege_icon", GameObject.Find("Guild/GuildWarSituationWin/situation_grid/item01/icon").GetComponent<UISprite>().spriteName);
			g.Do("click Guild/GuildWarSituationWin DismissPanel");

			// Once a combat-status reply lists no battles, opening the war window turns the badge
			// off. A 10032 push with bInCombat1=1 turns it back on.
			g.On("10033", "10033 GAMECMD.STC_GAMECMD_GET_GUILD_COMBAT_STATUS_T nRst1=0 nNum2=0");
			g.Do("click " + Home + " OpenWarSituationWin");
			Assert.False(Obj(Home + "/war_prompt_icon").activeSelf);
			g.Server.Push(Packet("10032 GAMECMD.STC_GAMECMD_IS_GUILD_MEMBER_IN_COMBAT_T bInCombat1=1"));
			g.Idle();
			Assert.True(Obj(Home + "/war_prompt_icon").activeSelf);
		}
	}

	[Fact]
	public void AllianceGifts()
	{
		using (TestGame g = Member())
		{
			const string win = "Guild/GuildGiftWin";
			Assert.True(Obj(Home + "/gift_prompt_icon").activeSelf);
			g.Do("click " + Home + " OpenAllianceGiftWin");
			Tab(g, win, null, "gift_tab");
			// Either label is accepted, since seconds may tick between the reply and the check.
			// Only rows 00 and 01 exist, and the gift badge stays on after one of the two gifts is
			// opened.
			Assert.Matches("^(01:00:00|00:59:5.)$", TestGame.Label(win + "/gift_grid/item00/time_label"));
			Assert.NotNull(GameObject.Find(win + "/gift_grid/item01"));
			Assert.Null(GameObject.Find(win + "/gift_grid/item02"));
			g.Do("click " + win + "/gift_grid/item00 OpenGift");
			Assert.Equal("Speed Up 5 min*2", TestGame.Label(win + "/got_item_name"));
			Assert.True(Obj(Home + "/gift_prompt_icon").activeSelf);

			Tab(g, win, "gift_tab", "rule_tab");
			g.Do("click " + win + " SetAllianceGift");
			// Confirming the recharge on the rule tab sends 10038 and sets
			// GuildManager.OpenRechargeGuildGift.
			Assert.Equal("Recharge with a gift for the alliance?", TestGame.Label(Confirm + "/pop_text"));
			g.Do("click " + Confirm + " SurePopWin");
			Assert.Contains("10038", g.Sent());
			Assert.True(GuildManager.OpenRechargeGuildGift);
		}
	}

	[Fact]
	public void AllianceInstance()
	{
		using (TestGame g = Member())
		{
			const string scene = "Guild/GuildInstanceScene/stage_root", win = "Guild/GuildInstanceStageWin";
			g.Do("click " + Home + " OpenGuildWar");
			// Stage 0 shows box sprite draw_box2, stage 1's blood slider reads 0.6 to three
			// decimals, and stage 3 is hidden.
			Assert.Equal("draw_box2", GameObject.Find(scene + "/Stage0/box_icon").GetComponent<UISprite>().spriteName);
			Assert.Equal(0.6f, GameObject.Find(scene + "/Stage1/blood_slider").GetComponent<UISlider>().sliderValue, 3);
			Assert.False(Obj(scene + "/Stage3").activeSelf);

			g.Do("click " + scene + "/Stage1 OpenStageInfoWin");
			Assert.Equal("Stage 2", TestGame.Label(win + "/title_label"));
			Assert.Equal("Howitzer II", TestGame.Label(win + "/troops_obj/Pos3/soldier_name_label"));
			// Too few diamonds for another try: the game offers a recharge.
			CommonData.player_online_info.Diamond = 10;
			g.Do("click " + win + " ResetTryNum");
			g.Do("click " + Confirm + " SurePopWin");
			Assert.Equal(U3dCmn.GetWarnErrTipFromMB((int)CMNCMD.MB_TEXT.DIAMOND_NOT_ENOUGH), TestGame.Label(Confirm + "/pop_text"));
			Assert.DoesNotContain("14203", g.Sent());
			g.Do("click " + Confirm + " DismissPanel");
			CommonData.player_online_info.Diamond = 250;
			g.Do("click " + win + " ResetTryNum");
			g.Do("click " + Confirm + " SurePopWin");
			Assert.Equal("Tries left: 3", TestGame.Label(win + "/try_num_label"));
			Assert.Equal(200u, CommonData.player_online_info.Diamond);

			g.Do("click " + win + " AttackTarget");
			g.Do("click March/SoldierDeployWin MaxForce");
			g.Do("click March/SoldierDeployWin StartBattle");
			Assert.Contains("12500", g.Sent());
			// The battle log window is waited for by stepping the host, with 60 as the limit.
			g.Host.StepUntil(() => GameObject.Find("Guild/GIBattleLogWin") != null, 60);
			Assert.Equal("Alliance points +200", TestGame.Label("Guild/GIBattleLogWin/guild_dev_label"));

			g.Do("click " + scene + "/Stage0 OpenStageInfoWin");
			// Reopening stage 0 afterwards shows the prompt for the reward it gave.
			Assert.Equal("You got Speed Up 5 min*1.", TestGame.Label(Prompt));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Theory]
	[InlineData(1u, 0u, 0u, 4u, 0u, 0u, -1)]        // the higher post first, whatever else
	[InlineData(4u, 900u, 0u, 2u, 0u, 0u, 1)]
	[InlineData(4u, 500u, 3600u, 4u, 80u, 7200u, -1)] // both in within a day: the greater share first
	[InlineData(4u, 80u, 3600u, 4u, 500u, 7200u, 1)]
	[InlineData(4u, 80u, 3600u, 4u, 500u, 200000u, -1)] // else the latest login first
	[InlineData(4u, 500u, 200000u, 4u, 80u, 300000u, -1)]
	[InlineData(4u, 500u, 300000u, 4u, 80u, 200000u, 1)]
	public void SortMemberListOrdersByPostThenShareOrLogin(uint pos1, uint dev1, uint login1, uint pos2, uint dev2, uint login2, int expected)
	{
		GAMECMD.GuildMemberUnit a = new GAMECMD.GuildMemberUnit { nPosition4 = pos1, nDev5 = dev1, nLastLoginTime7 = login1 };
		GAMECMD.GuildMemberUnit b = new GAMECMD.GuildMemberUnit { nPosition4 = pos2, nDev5 = dev2, nLastLoginTime7 = login2 };
		// A result of -1 puts a first. From the cases: a lower post number wins outright (1 over
		// 4). With equal posts and both logins at 3600 and 7200, the greater nDev5 wins. When one
		// login is 200000 or more, the smaller login value wins whatever the share, so 80 at 3600
		// comes before 500 at 200000.
		Assert.Equal(expected, new GameObject().AddComponent<GuildManager>().SortMemberList(a, b));
	}

	[Theory]
	[InlineData(1u, 4u, true, true, true)]    // the leader: hands over, appoints, dismisses
	[InlineData(2u, 4u, false, false, true)]  // a deputy: dismisses members only
	[InlineData(2u, 1u, false, false, false)]
	[InlineData(4u, 4u, false, false, false)] // a member: nothing
	public void MemberWindowAppliesThePostsRights(uint mine, uint theirs, bool chief, bool appoint, bool fire)
	{
		// This theory builds no TestGame, so EngineLoop.Reset clears the engine state left by
		// earlier tests before the window is opened directly.
		EngineLoop.Reset();
		GuildManager.instance.my_guild_info.nSelfPosition13 = mine;
		GameObject win = GuildMemberWin.OpenWindow();
		win.GetComponent<GuildMemberWin>().InitialData(new GAMECMD.GuildMemberUnit { nAccountID1 = 20003, nPosition4 = theirs });
		// One 0.1 step is taken after InitialData, and only then are the tab and button colliders
		// read. The save button must be shown exactly when either post tab can be used.
		EngineLoop.Step(0.1f);
		Assert.Equal(chief, GameObject.Find("Guild/GuildMemberWin/chief_tab").GetComponent<Collider>().enabled);
		Assert.Equal(appoint, GameObject.Find("Guild/GuildMemberWin/deputy_tab").GetComponent<Collider>().enabled);
		Assert.Equal(chief || appoint, Obj("Guild/GuildMemberWin/save_btn").activeSelf);
		Assert.Equal(fire, GameObject.Find("Guild/GuildMemberWin/fire_btn").GetComponent<Collider>().enabled);
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(1, 1)]
	[InlineData(10, 1)]
	[InlineData(11, 2)]
	[InlineData(25, 3)]
	public void AllianceListPagesHoldTen(int total, int pages)
	{
		// From the cases, the page count is total over item_num_max rounded up, with at least one
		// page: 0 and 10 give 1, 11 gives 2, 25 gives 3.
		Assert.Equal(pages, U3dCmn.GetPageNum(total, new GameObject().AddComponent<GuildManager>().item_num_max));
	}
}
