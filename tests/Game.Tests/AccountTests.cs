/*
 * Checks log-in, account settings, the commander window, skills and another player's card by
 * driving the game as a player would. The scenario tests build a TestGame from a reply file or
 * from inline replies set with On, then send text commands through Do: "click <object path>
 * <method>" and "type <input path> <text>". They then check UI labels, the request keys in Sent,
 * and the game's static state. Several of them also require EngineLoop.Exceptions to stay empty.
 * The Theory tests instead call EngineLoop.Reset and invoke single game methods directly, each
 * with its own inputs.
 */
using System;
using System.Text;
using GameServer;
using UnityEngine;
using Xunit;

// Log in and the version kick, account settings, the commander, skills, another player's card.
public class AccountTests
{
	/// <summary>
	/// Path of the character-info window; the commander and skill tests build the paths of its
	/// tabs, panels and labels from it.
	/// </summary>
	const string Char = "CharInfo/CharInfoWin";

	/// <summary>
	/// Gives the lowercase hex MD5 of the UTF-8 bytes. The password test expects both the stored
	/// AccountPass and the 1002 request to carry this hash rather than the plain password.
	/// </summary>
	static string Md5(string s)
	{
		return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
	}

	[Fact]
	public void LoginLoadsTheCityAndTheVersionKickOpensNewVersionWin()
	{
		// The 1004 reply is set before the game starts, so it is used during log-in. nLength2 is
		// 11 because "7*1.0,1*1.0" is 11 bytes long.
		using (TestGame g = new TestGame(t => t.On("1004", "1004 GAMECMD.STC_GAMECMD_GET_KICK_CLIENT_ALL_T nRst1=0 nLength2=11 Buff3=7*1.0,1*1.0")))
		{
			Assert.Contains("1006", g.Sent());
			Assert.Contains("2003", g.Sent());
			Assert.Equal("250", TestGame.Label("PlayerInfoManager/DiamondLabel"));
			Assert.NotNull(GameObject.Find("NewVersionWin"));
			g.Do("click ReLoginManager StartLogin");
			// StartLogin adds a second "login" to Sent, after the first one made when the game
			// started.
			Assert.Equal(2, g.Sent().FindAll(k => k == "login").Count);
			Assert.Equal("MainScene", g.Host.Scene);
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void AccountSettingsRegisterChangePasswordRedeemAndHideVip()
	{
		using (TestGame g = new TestGame("replies/account.txt"))
		{
			// warn is the label of the pop-up that shows each validation and result message in
			// this test.
			string reg = "Setting/RegisterAccountWin", warn = "PopWindow/PopWarnWin/pop_text";
			g.Do("click BuildingManager OpenSettingWin");
			g.Do("click Setting/SettingWin OpenRegisterAccountWin");
			g.Do("type " + reg + "/account_mail ann@example.com");
			g.Do("type " + reg + "/new_pass abc123");
			g.Do("type " + reg + "/confirm_pass abc124");
			g.Do("click " + reg + " RegisterMailAccount");
			// The confirmation differs from the new password by one character, so only the warning
			// appears and no 1002 request is sent.
			Assert.Equal("The two passwords are not the same.", TestGame.Label(warn));
			Assert.DoesNotContain("1002", g.Sent());
			g.Do("click PopWindow/PopWarnWin DismissPanel");
			g.Do("type " + reg + "/confirm_pass abc123");
			g.Do("click " + reg + " RegisterMailAccount");
			Assert.Equal("Your e-mail account is registered.", TestGame.Label(warn));
			Assert.Equal("ann@example.com", TestGame.Label("Setting/SettingWin/account_label"));

			g.Do("click PopWindow/PopWarnWin DismissPanel");
			g.Do("click Setting/SettingWin OpenModifyPassWin");
			g.Do("type Setting/ModifyPassWin/old_pass secret1");
			g.Do("type Setting/ModifyPassWin/new_pass newpass9");
			g.Do("type Setting/ModifyPassWin/confirm_pass newpass9");
			g.Do("click Setting/ModifyPassWin ModifyPass");
			Assert.Equal("Your password has been changed.", TestGame.Label(warn));
			Assert.Equal(Md5("newpass9"), CommonData.player_online_info.AccountPass);
			// FindLast takes the most recent 1002 request. Its bytes are read as ASCII so that the
			// old password's hash can be searched for as text.
			string req = Encoding.ASCII.GetString(g.Server.Requests.FindLast(r => StandInServer.KeyOf(r) == "1002"));
			Assert.Contains(Md5("secret1"), req);

			g.Do("click PopWindow/PopWarnWin DismissPanel");
			g.Do("click Setting/SettingWin OpenRedeemWin");
			g.Do("click Setting/RedeemWin ReqRedeem");
			// An empty code field gives a warning; the second attempt, made after typing a code,
			// reaches the prompt window instead.
			Assert.Equal("Please enter a code.", TestGame.Label(warn));
			g.Do("type Setting/RedeemWin/code_input GIFT2026");
			g.Do("click Setting/RedeemWin ReqRedeem");
			Assert.Equal("Code redeemed.", TestGame.Label("PopWindow/PromptWin/pop_text"));

			// The VIP check box is toggled before HideVip. The last key sent must then be 1018,
			// and ShowVip must read 1 afterwards.
			g.Do("click Setting/SettingWin/vip_check OnClick");
			g.Do("click Setting/SettingWin HideVip");
			Assert.Equal("1018", g.Sent()[^1]);
			Assert.Equal(1, CommonData.player_online_info.ShowVip);
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void CommanderWindowShowsThePlayerAndTheEnergyCountdown()
	{
		using (TestGame g = new TestGame("replies/account.txt"))
		{
			g.Do("click PlayerInfoManager ShowPlayerInfo");
			g.Do("click " + Char + "/property_tab OnClick");
			g.Do("click " + Char + " ChangePanel");
			Assert.Equal("Lord: Commander", TestGame.Label(Char + "/char_name"));
			g.Do("click PlayerInfoManager GetPlayerSmpInfo");
			Assert.Equal("150/3600", TestGame.Label(Char + "/exp_label"));
			// The energy countdown is read a moment after the window opens, so the pattern accepts
			// 4 or 5 minutes with any seconds.
			Assert.Matches(@"^12/20 \(00:0[45]:\d\d\)$", TestGame.Label(Char + "/energy_label"));
			Assert.Empty(EngineLoop.Exceptions);
		}
	}

	[Fact]
	public void SkillsResetGivesBooksUpgradeUsesOneAndAThirdResetLacksDiamonds()
	{
		using (TestGame g = new TestGame("replies/account.txt"))
		{
			g.Do("click PlayerInfoManager ShowPlayerInfo");
			g.Do("click " + Char + "/tech_tab OnClick");
			g.Do("click " + Char + " ChangePanel");
			// Before the reset, the add button shows "add_black"; after the reset it shows "add".
			Assert.Equal("add_black", GameObject.Find(Char + "/tech_panel/Tech00/add_btn").GetComponent<UISprite>().spriteName);
			g.Do("click " + Char + " ResetTech");
			g.Do("click PopWindow/PopConfirmWin SurePopWin");
			// A reset costs 100 diamonds in this run, so 250 drops to 150 after the first reset.
			Assert.Equal("150", TestGame.Label(Char + "/diamond_label"));
			Assert.Equal("add", GameObject.Find(Char + "/tech_panel/Tech00/add_btn").GetComponent<UISprite>().spriteName);
			g.Do("click " + Char + "/tech_panel/Tech00 AddTechPoint");
			Assert.Equal("Lv.1", TestGame.Label(Char + "/tech_panel/Tech00/tech_level_label"));
			Assert.Equal("Attack +2%", TestGame.Label(Char + "/tech_panel/Tech00/effect_label"));
			Assert.Equal(2u, ItemsManager.instance.GetItem(8000).nNum2);
			for (int i = 0; i < 2; i++)
			{
				g.Do("click " + Char + " ResetTech");
				g.Do("click PopWindow/PopConfirmWin SurePopWin");
			}
			// The second reset takes 150 down to 50. The third needs 100 and fails, which is why
			// only two 16003 requests are counted.
			Assert.Equal("50", TestGame.Label(Char + "/diamond_label"));
			Assert.Equal("Not enough diamonds.", TestGame.Label("PopWindow/PopConfirmWin/pop_text"));
			Assert.Equal(2, g.Sent().FindAll(k => k == "16003").Count);

			g.Do("click " + Char + " AddCom");
			Assert.Equal("30", TestGame.Label("Items/UseItemWin/diamond_num_label"));
			// This replaces the 16002 reply with one paid in diamonds; its nDiamond5=30 matches
			// the 30 shown in the use-item window.
			g.On("16002", "16002 GAMECMD.STC_GAMECMD_UPGRADE_SKILL_T nRst1=0 nExcelID2=100 nLevel3=1 bUseDiamond4=1 nDiamond5=30 nNum6=0");
			g.Do("click Items/UseItemWin BuyUseItem");
			Assert.Equal("Command raised.", TestGame.Label("PopWindow/PromptWin/pop_text"));
			Assert.Equal(1u, SkillManager.instance.GetSkillInfo(100).nLevel2);
		}
	}

	[Fact]
	public void PlayerCardOfAnotherOffersMailAndFriendButNotOnOnesOwn()
	{
		using (TestGame g = new TestGame("replies/account.txt"))
		{
			// Card of account 2001, a member of guild 7 "Wolves", opened through the sender of the
			// first mail.
			g.On("1015", "1015 GAMECMD.STC_GAMECMD_GET_PLAYER_CARD_T nRst1=0 nAccountID2=2001 szName4=Ann nLevel5=12 nArmyForce9=15000 nGuildID10=7 szGuildName12=Wolves");
			g.Do("click BuildingManager OpenMessageWin");
			g.Do("click Message/MessageWin/mail_grid/item00 OnClick");
			g.Do("click Message/MessageWin/mail_detail_panel AddFriend");
			string win = "CharInfo/PlayerSmpInfoWin";
			Assert.Equal("Ann Lv.12", TestGame.Label(win + "/char_name_label"));
			Assert.Equal("Wolves", TestGame.Label(win + "/guild_name_label"));
			Assert.True(GameObject.Find(win + "/add_friend_btn").activeSelf);
			g.Do("click " + win + " WriteEmail");
			Assert.Equal("Ann", GameObject.Find("Message/WriteMessageWin/recv_input").GetComponent<UIInput>().text);
			g.Do("click " + win + " AddFriend");
			Assert.Equal(2001ul, SNSWin.account_id);
			g.Do("click " + win + " DismissPanel");

			// Card of account 10001. The assertions below treat it as the player's own card, so
			// the friend, mail and guild buttons must be hidden or disabled.
			g.On("1015", "1015 GAMECMD.STC_GAMECMD_GET_PLAYER_CARD_T nRst1=0 nAccountID2=10001 szName4=Commander nLevel5=5");
			PlayerInfoManager.instance.OpenPlayerCardWin(10001, true);
			g.Idle();
			Assert.Equal("Commander Lv.5", TestGame.Label(win + "/char_name_label"));
			PlayerSmpInfoWin card = GameObject.Find(win).GetComponent<PlayerSmpInfoWin>();
			Assert.False(card.add_friend_btn.activeSelf);
			Assert.False(card.mail_btn.GetComponent<Collider>().enabled);
			Assert.False(card.guild_info_btn.activeSelf);
		}
	}

	[Theory]
	[InlineData("1*1.0", true)]
	[InlineData("7*1.0,1*1.0,", true)]
	[InlineData("1*0.9,7*1.0", false)]
	[InlineData("", false)]
	public void VersionKickListOpensNewVersionWinOnlyForThisAppAndVersion(string list, bool opens)
	{
		// No TestGame is built here: Reset and CommonMB.Load prepare the state, and ClientVersion
		// "1.0" is what the kick list is checked against. The cases show that a trailing comma
		// still matches, and that "1*0.9,7*1.0" and an empty list open nothing.
		EngineLoop.Reset();
		CommonMB.Load();
		CommonData.select_server.ClientVersion = "1.0";
		byte[] text = Encoding.UTF8.GetBytes(list);
		// The reply struct is built by hand, with nLength2 set to the byte count of the list, and
		// passed as bytes to the handler.
		PlayerInfoManager.ReqKickClientDataRst(DataConvert.StructToByte(new GAMECMD.STC_GAMECMD_GET_KICK_CLIENT_ALL_T { nLength2 = text.Length, Buff3 = text }));
		Assert.Equal(opens, GameObject.Find("NewVersionWin") != null);
	}

	[Theory]
	[InlineData("abc123", "ann@example.com", true, true)]
	[InlineData("abc12", "ann@example", false, false)]
	[InlineData("abc 123", "ann.lee+x@mail.example.org", false, true)]
	[InlineData("abcdefghij1234567", "averyveryverylongname@example.com", false, false)]
	public void PasswordAndMailFormats(string pass, string mail, bool pass_ok, bool mail_ok)
	{
		// The rejected cases are a five-character password, a password with a space, a
		// 17-character password, a mail with no dot after "@", and a mail with a very long local
		// part.
		Assert.Equal(pass_ok, U3dCmn.CheckPassFormat(pass));
		Assert.Equal(mail_ok, U3dCmn.CheckMailFormat(mail));
	}

	[Fact]
	public void InputChecksClearABadEntryAndShowTheHint()
	{
		EngineLoop.Reset();
		GameObject win = RegisterAccountWin.OpenWindow();
		RegisterAccountWin reg = win.GetComponent<RegisterAccountWin>();
		reg.account_mail.text = "ann@";
		reg.new_pass.text = "ab";
		reg.confirm_pass.text = "abc123";
		// The confirmation hint is hidden first, so the last check shows it stays hidden. The
		// confirmation entry is kept even though new_pass is cleared by the check just before it.
		reg.describe_pass_confirm.SetActive(false);
		win.SendMessage("MailInputCheck");
		win.SendMessage("NewPassInputCheck");
		win.SendMessage("ConfirmPassInputCheck");
		Assert.Equal("", reg.account_mail.text);
		Assert.Equal("", reg.new_pass.text);
		Assert.True(reg.describe_pass_new.activeSelf);
		Assert.Equal("abc123", reg.confirm_pass.text);
		Assert.False(reg.describe_pass_confirm.activeSelf);
	}

	[Theory]
	[InlineData(300, "12/20 (00:05:00)")]
	[InlineData(3725, "12/20 (01:02:05)")]
	[InlineData(-5, "12/20")]
	public void EnergyCountdownText(int left, string text)
	{
		EngineLoop.Reset();
		CommonData.player_online_info.Energy = 12;
		// The end time is now plus left seconds. For example, 3725 s is 1 h 2 min 5 s, giving
		// "01:02:05", and a negative value shows only "12/20". Step(0.03f) advances less than a
		// second, so the seconds do not change before the label is read.
		CommonData.player_online_info.EnergyEndTime = DataConvert.DateTimeToInt(DateTime.Now) + left;
		GameObject win = CharInfoWin.OpenWindow();
		win.GetComponent<CharInfoWin>().RefreshEnergy();
		EngineLoop.Step(0.03f);
		Assert.Equal(text, win.GetComponent<CharInfoWin>().energy_label.text);
	}
}
