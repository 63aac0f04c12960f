/*
 * Sends a login command after a reconnect. StartLogin shows the loading screen and opens the
 * server connection. Update polls LoginManager.enable_login and, each time that flag is set, sends
 * a single login packet built from the stored account data, then clears the flag.
 */
using GAMECMD;
using GAMEDEFINE;
using UnityEngine;
public class ReLoginManager : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		if (LoginManager.enable_login)
		{
			this.StartLoginCallBack();
			// Clearing the flag after sending stops the packet from being resent every frame.
			LoginManager.enable_login = false;
		}
	}

	public void StartLogin()
	{
		LoadingManager.instance.ShowLoading();
		this.ConnectServer();
	}

	public void StartLoginCallBack()
	{
		TTY_CLIENT_LPGAMEPLAY_LOGIN_T login_cmd = new TTY_CLIENT_LPGAMEPLAY_LOGIN_T();
		login_cmd.nCmd1 = 3;
		login_cmd.szAccount3 = DataConvert.StrToBytes(CommonData.player_online_info.AccountName);
		byte[] pass_bytes = DataConvert.StrToBytes(U3dCmn.CheckNullStr(CommonData.player_online_info.AccountPass));
		login_cmd.nAppID5 = (uint)CommonMB.AppID;
		login_cmd.szDeviceID7 = DataConvert.StrToBytes(CommonData.NowOpenUDID);
		// The length field is taken from the same byte array sent as the password, so the two
		// always match; a null password is replaced through CheckNullStr first.
		login_cmd.nPassLen8 = pass_bytes.Length;
		login_cmd.szPass9 = pass_bytes;
		TcpMsger.SendLogicData<TTY_CLIENT_LPGAMEPLAY_LOGIN_T>(login_cmd);
	}

	private void ConnectServer()
	{
		// The port comes from the currently selected server entry.
		int serverPort = CommonData.select_server.ServerPort;
		TcpMsger.ConnectCaafs(serverPort, 3000);
	}
}
