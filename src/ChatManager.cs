using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 聊天: the last chat_max lines of the world (with system notices), alliance and private channels,
/// and the private chat target. "ChatWin" shows them.
/// </summary>
public class ChatManager : MonoBehaviour
{
	public static int chat_max = 50;

	/// <summary>
	/// One line: its sender (0 for the system) and the attachment it carries, such as a forwarded
	/// battle report's mail.
	/// </summary>
	public class ChatLine
	{
		public ulong account_id;
		public string text;
		public byte[] ext_data;
	}

	public List<ChatLine> world_list = new List<ChatLine>();
	public List<ChatLine> alliance_list = new List<ChatLine>();
	public List<ChatLine> private_list = new List<ChatLine>();

	/// <summary>
	/// Target of the private channel, set before ChatWin is told to switch to it.
	/// </summary>
	public ulong to_char_id = 0;
	public string to_char_name = string.Empty;

	private static ChatManager mInstance = null;
	public static ChatManager Instance
	{
		get {
			if (mInstance == null) {
				mInstance = FindObjectOfType(typeof(ChatManager)) as ChatManager;
				if (mInstance == null) {
					GameObject obj = new GameObject("ChatManager");
					DontDestroyOnLoad(obj);
					mInstance = obj.AddComponent<ChatManager>();
				}
			}
			return mInstance;
		}
	}

	public void OpenChatWin()
	{
		if (GameObject.Find("ChatWin") == null)
		{
			ChatWin.OpenWindow();
		}
	}

	/// <summary>
	/// 世界聊天. ext_data is an attachment such as a forwarded battle report (may be null).
	/// </summary>
	public void SendWorldData(string text, byte[] ext_data)
	{
		GAMECMD.CTS_GAMECMD_CHAT_WORLD_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 11003;
		req.szText4 = DataConvert.StrToBytes(text);
		req.nTextLen3 = req.szText4.Length;
		req.szExtData6 = ext_data ?? new byte[0];
		req.nExtDataLen5 = req.szExtData6.Length;
		TcpMsger.SendLogicData(req);
	}

	/// <summary>
	/// 联盟聊天
	/// </summary>
	public void SendAlliancedData(string text, byte[] ext_data)
	{
		if (CommonData.player_online_info.AllianceID == 0)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(273));
			return;
		}
		GAMECMD.CTS_GAMECMD_CHAT_GUILD_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 11002;
		req.szText4 = DataConvert.StrToBytes(text);
		req.nTextLen3 = req.szText4.Length;
		req.szExtData6 = ext_data ?? new byte[0];
		req.nExtDataLen5 = req.szExtData6.Length;
		TcpMsger.SendLogicData(req);
	}

	/// <summary>
	/// 私聊 to_char_id / to_char_name
	/// </summary>
	public void SendPrivateData(string text)
	{
		if (to_char_id == 0)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(274));
			return;
		}
		GAMECMD.CTS_GAMECMD_CHAT_PRIVATE_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 11001;
		req.nPeerAccountID3 = to_char_id;
		req.szTo5 = DataConvert.StrToBytes(to_char_name);
		req.szText7 = DataConvert.StrToBytes(text);
		req.nTextLen6 = req.szText7.Length;
		TcpMsger.SendLogicData(req);
	}

	public void ProcessWorldData(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_CHAT_WORLD_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CHAT_WORLD_T>(buff);
		AddLine(world_list, rst.nAccountID6, DataConvert.BytesToStr(rst.szFrom3) + ": " + DataConvert.BytesToStr(rst.szText10), rst.szExtData12);
	}

	public void ProcessAllanceData(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_CHAT_GUILD_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CHAT_GUILD_T>(buff);
		AddLine(alliance_list, rst.nAccountID6, DataConvert.BytesToStr(rst.szFrom3) + ": " + DataConvert.BytesToStr(rst.szText10), rst.szExtData12);
	}

	/// <summary>
	/// Both sides of a private chat get it, so the line names sender and receiver.
	/// </summary>
	public void ProcessPrivateData(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_CHAT_PRIVATE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CHAT_PRIVATE_T>(buff);
		AddLine(private_list, rst.nFromAccountID6, DataConvert.BytesToStr(rst.szFrom3) + " > " + DataConvert.BytesToStr(rst.szTo8) + ": " + DataConvert.BytesToStr(rst.szText13), null);
	}

	/// <summary>
	/// System notices go to the world channel.
	/// </summary>
	public void ProcessSysData(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_WORLD_NOTIFY_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_WORLD_NOTIFY_T>(buff);
		AddLine(world_list, 0, "[FFFF00]" + DataConvert.BytesToStr(rst.szText4) + "[-]", null);
	}

	/// <summary>
	/// The private chat target is not online.
	/// </summary>
	public void ProcessPrivateNoOnline(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_CHAR_IS_ONLINE_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_CHAR_IS_ONLINE_T>(buff);
		if (rst.bOnline1 == 0)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(208));
		}
	}

	/// <summary>
	/// Lines from players on the black list are dropped.
	/// </summary>
	void AddLine(List<ChatLine> list, ulong account_id, string text, byte[] ext_data)
	{
		if (FriendManager.instance.CheckBlackList(account_id))
		{
			return;
		}
		list.Add(new ChatLine { account_id = account_id, text = text, ext_data = ext_data });
		if (list.Count > chat_max)
		{
			list.RemoveAt(0);
		}
		U3dCmn.SendMessage("ChatWin", "InitialData", null);
	}
}
