using CMNCMD;
using STCCMD;
using UnityEngine;

/// <summary>
/// The login scene's side of the login: raises enable_login once connected (ReLoginManager then sends
/// the login request) and handles the login reply (nCmd1 3): on success the main scene is asked for,
/// any other result keeps the player at login with the reason shown.
/// </summary>
public class LoginManager : MonoBehaviour
{
	public static bool enable_login = false;
	public const string MainSceneName = "MainScene";

	public static void LoginRst(byte[] buf)
	{
		TTY_LPGAMEPLAY_CLIENT_LOGIN_RST_T rst = DataConvert.ByteToStruct<TTY_LPGAMEPLAY_CLIENT_LOGIN_RST_T>(buf);
		if (rst.nRst2 == (int)TTY_LPGAMEPLAY_CLIENT_LOGIN_RST_T.enum_rst.TTY_LOGIN_RST_SUCCEED)
		{
			LoadingManager.instance.LoginAwaitInitialData();
			Application.LoadLevel(MainSceneName);
			// The store's version list, asked once the main scene is up: a listed version opens NewVersionWin.
			PlayerInfoManager.instance.ReqKickClientData();
			return;
		}
		LoadingManager.instance.HideLoading();
		MB_TEXT tip = MB_TEXT.LOGIN_ERR;
		switch ((TTY_LPGAMEPLAY_CLIENT_LOGIN_RST_T.enum_rst)rst.nRst2)
		{
		case TTY_LPGAMEPLAY_CLIENT_LOGIN_RST_T.enum_rst.TTY_LOGIN_RST_BADACCOUNT: tip = MB_TEXT.NO_ACCOUNT; break;
		case TTY_LPGAMEPLAY_CLIENT_LOGIN_RST_T.enum_rst.TTY_LOGIN_RST_BADPASS: tip = MB_TEXT.PASS_WRONG; break;
		case TTY_LPGAMEPLAY_CLIENT_LOGIN_RST_T.enum_rst.TTY_LOGIN_RST_ALREADYINTHIS:
		case TTY_LPGAMEPLAY_CLIENT_LOGIN_RST_T.enum_rst.TTY_LOGIN_RST_ALREADYINOTHER: tip = MB_TEXT.PLAYER_ALREADY_ONLINE; break;
		case TTY_LPGAMEPLAY_CLIENT_LOGIN_RST_T.enum_rst.TTY_LOGIN_RST_NOCHAR: tip = MB_TEXT.NO_CHAR; break;
		}
		U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB((int)tip));
	}
}
