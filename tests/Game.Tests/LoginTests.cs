/*
 * Logs in against a StandInServer and checks which scene is reached and what the login request
 * held. LogIn scripts the login reply with the given nRst2 and starts the server with 0, passing
 * the port it reports to GameHost. It then steps until the Login scene is left or loading stops,
 * up to a limit of 10. The password field sent is the lowercase hex MD5 of the UTF-8 password, not
 * the password itself. An nRst2 of 3 keeps the host at Login after its single request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GAMECMD;
using GameServer;
using Host;
using STCCMD;
using Xunit;

public class LoginTests
{
	static GameHost LogIn(StandInServer server, int nRst)
	{
		TTY_LPGAMEPLAY_CLIENT_LOGIN_RST_T rst = new TTY_LPGAMEPLAY_CLIENT_LOGIN_RST_T { nCmd1 = 3, nRst2 = nRst };
		server.Log = TextWriter.Null;
		server.On("login", DataConvert.StructToByte(rst));
		server.Start(0);
		GameHost host = new GameHost { Out = TextWriter.Null };
		host.Start(new Dictionary<string, string> {
			{ "server_port", server.Port.ToString() }, { "account", "ann@example.com" }, { "password", "pw1234" } });
		host.StepUntil(() => host.Scene != "Login" || !LoadingManager.instance.IsLoading, 10);
		return host;
	}

	[Fact]
	public void LoginEntersTheMainScene()
	{
		StandInServer server = new StandInServer();
		GameHost host = LogIn(server, 1);
		server.Stop();

		Assert.Equal("MainScene", host.Scene);
		TTY_CLIENT_LPGAMEPLAY_LOGIN_T req = DataConvert.ByteToStruct<TTY_CLIENT_LPGAMEPLAY_LOGIN_T>(server.Requests[0]);
		Assert.Equal(3, req.nCmd1);
		Assert.Equal("ann@example.com", DataConvert.BytesToStr(req.szAccount3));
		string md5 = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes("pw1234"))).ToLowerInvariant();
		Assert.Equal(md5, DataConvert.BytesToStr(req.szPass9));
	}

	[Fact]
	public void RefusedLoginStaysAtLogin()
	{
		StandInServer server = new StandInServer();
		GameHost host = LogIn(server, 3);
		server.Stop();

		Assert.Single(server.Requests);
		Assert.Equal("Login", host.Scene);
		Assert.False(LoadingManager.instance.IsLoading);
	}
}
