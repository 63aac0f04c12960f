using GAMECMD;
using GAMEDEFINE;
using UnityEngine;
public class ReLoginManager : MonoBehaviour
{
	private void Start()
	{
	}

	/// <summary>
	/// Sends the login once when enable_login is raised, then clears the flag so it is not sent
	/// again next frame.
	/// </summary>
	private void Update()
	{
		if (LoginManager.enable_login)
		{
			this.StartLoginCallBack();
			LoginManager.enable_login = false;
		}
	}

	/// <summary>
	/// Only connects here. The login request goes out from Update after enable_login is set.
	/// </summary>
	public void StartLogin()
	{
		LoadingManager.instance.ShowLoading();
		this.ConnectServer();
	}

	public void StartLoginCallBack()
	{
		TTY_CLIENT_LPGAMEPLAY_LOGIN_T tTY_CLIENT_LPGAMEPLAY_LOGIN_T = new TTY_CLIENT_LPGAMEPLAY_LOGIN_T();
		tTY_CLIENT_LPGAMEPLAY_LOGIN_T.nCmd1 = 3;
		tTY_CLIENT_LPGAMEPLAY_LOGIN_T.szAccount3 = DataConvert.StrToBytes(CommonData.player_online_info.AccountName);
		byte[] array = DataConvert.StrToBytes(U3dCmn.CheckNullStr(CommonData.player_online_info.AccountPass));
		tTY_CLIENT_LPGAMEPLAY_LOGIN_T.nAppID5 = (uint)CommonMB.AppID;
		tTY_CLIENT_LPGAMEPLAY_LOGIN_T.szDeviceID7 = DataConvert.StrToBytes(CommonData.NowOpenUDID);
		// The length must equal the byte count of the password array sent next.
		tTY_CLIENT_LPGAMEPLAY_LOGIN_T.nPassLen8 = array.Length;
		tTY_CLIENT_LPGAMEPLAY_LOGIN_T.szPass9 = array;
		TcpMsger.SendLogicData<TTY_CLIENT_LPGAMEPLAY_LOGIN_T>(tTY_CLIENT_LPGAMEPLAY_LOGIN_T);
	}

	private void ConnectServer()
	{
		int serverPort = CommonData.select_server.ServerPort;
		TcpMsger.ConnectCaafs(serverPort, 3000);
	}
}
