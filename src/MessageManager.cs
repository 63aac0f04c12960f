using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 邮件和公告: one page of mails of one type (private 1, guild 2, system 4) and the notices. The
/// mail box ("Message/MessageWin") shows what the last reply left here.
/// </summary>
public class MessageManager : MonoBehaviour
{
	/// <summary>
	/// Mails per page, and the row pool size the list windows assume.
	/// </summary>
	public static uint item_num_max = 10;

	public List<GAMECMD.MailUnit> mail_list = new List<GAMECMD.MailUnit>();
	public List<GAMECMD.Web_Notification_T> announce_list = new List<GAMECMD.Web_Notification_T>();
	public int total_mail_num = 0;
	/// <summary>
	/// Type and page of the last mail request; a delete asks for that page again.
	/// </summary>
	public byte now_mail_type = 1;
	public uint now_page_num = 1;

	private static MessageManager mInst = null;
	public static MessageManager instance
	{
		get {
			if (mInst == null) {
				mInst = FindObjectOfType(typeof(MessageManager)) as MessageManager;
				if (mInst == null) {
					GameObject go = new GameObject ("MessageManager");
					DontDestroyOnLoad (go);
					mInst = go.AddComponent<MessageManager> ();
				}
			}
			return mInst;
		}
	}

	/// <summary>
	/// 获取邮件 (one page of one type)
	/// </summary>
	public void ReqPersonalMsgData(byte mail_type, uint page_num)
	{
		now_mail_type = mail_type;
		now_page_num = page_num;
		GAMECMD.CTS_GAMECMD_GET_MAIL_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 4003;
		req.nFromNum3 = (page_num - 1) * item_num_max;
		req.nToNum4 = page_num * item_num_max;
		req.nMailType5 = mail_type;
		TcpMsger.SendLogicData(req);
		LoadingManager.instance.AddLoadingCmd(4003);
	}

	public void ReqPersonalMsgDataRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_GET_MAIL_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_MAIL_T>(buff);
		if (rst.nRst1 == 0)
		{
			total_mail_num = rst.nTotalMailNum3;
			int head_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_MAIL_T>();
			mail_list.Clear();
			mail_list.AddRange(DataConvert.ByteToStructArrayByOffset<GAMECMD.MailUnit>(buff, rst.nNum5, head_size));
			U3dCmn.SendMessage("Message/MessageWin", "InitialData", true);
		}
	}

	/// <summary>
	/// 获取公告
	/// </summary>
	public void ReqAnnounceData()
	{
		GAMECMD.CTS_GAMECMD_GET_NOTIFICATION_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 1001;
		req.nNotificationID3 = 0;
		TcpMsger.SendLogicData(req);
		LoadingManager.instance.AddLoadingCmd(1001);
	}

	public void ReqAnnounceDataRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_GET_NOTIFICATION_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_GET_NOTIFICATION_T>(buff);
		if (rst.nRst1 == 0)
		{
			int head_size = U3dCmn.GetSizeofSimpleStructure<GAMECMD.STC_GAMECMD_GET_NOTIFICATION_T>();
			announce_list.Clear();
			announce_list.AddRange(DataConvert.ByteToStructArrayByOffset<GAMECMD.Web_Notification_T>(buff, rst.nNum2, head_size));
			U3dCmn.SendMessage("Message/MessageWin", "InitialData", true);
		}
	}

	/// <summary>
	/// 新公告(推送): one notice, shown first.
	/// </summary>
	public void NewAnnounceData(byte[] buff)
	{
		announce_list.Insert(0, DataConvert.ByteToStruct<GAMECMD.Web_Notification_T>(buff));
		U3dCmn.SendMessage("Message/MessageWin", "InitialData", false);
	}

	/// <summary>
	/// 新邮件(推送): an open mail box asks for its page again.
	/// </summary>
	public void NewMail(byte[] buff)
	{
		U3dCmn.SendMessage("Message/MessageWin", "RefreshData", null);
	}

	public void ReadMail(uint mail_id)
	{
		GAMECMD.CTS_GAMECMD_READ_MAIL_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 4004;
		req.nMailID3 = mail_id;
		TcpMsger.SendLogicData(req);
	}

	public void ReadMailRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_READ_MAIL_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_READ_MAIL_T>(buff);
		if (rst.nRst1 == 0)
		{
			SetReaded(rst.nMailID2);
			U3dCmn.SendMessage("Message/MessageWin", "InitialData", false);
		}
	}

	/// <summary>
	/// 删除邮件. Static: MailDetailPanel calls it on the class.
	/// </summary>
	public static void ReqDeleteMail(uint mail_id)
	{
		GAMECMD.CTS_GAMECMD_DELETE_MAIL_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 4005;
		req.nMailID3 = mail_id;
		TcpMsger.SendLogicData(req);
		LoadingManager.instance.AddLoadingCmd(4005);
	}

	public void ReqDeleteMailRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_DELETE_MAIL_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_DELETE_MAIL_T>(buff);
		if (rst.nRst1 == 0)
		{
			// The page shifts up by one mail, so it is asked for again.
			ReqPersonalMsgData(now_mail_type, now_page_num);
		}
	}

	/// <summary>
	/// 删除某类全部邮件
	/// </summary>
	public void ReqDeleteAllMail(byte mail_type)
	{
		GAMECMD.CTS_GAMECMD_DELETE_MAIL_ALL_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 4007;
		req.nMailType3 = mail_type;
		TcpMsger.SendLogicData(req);
		LoadingManager.instance.AddLoadingCmd(4007);
	}

	public void DeleteAllRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_DELETE_MAIL_ALL_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_DELETE_MAIL_ALL_T>(buff);
		if (rst.nRst1 == 0)
		{
			ReqPersonalMsgData((byte)rst.nMailType2, 1);
		}
	}

	/// <summary>
	/// 发送邮件 to a player by name.
	/// </summary>
	public void SendMail(string to_name, string title, string content)
	{
		GAMECMD.CTS_GAMECMD_ADD_MAIL_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 4001;
		req.szToName4 = DataConvert.StrToBytes(to_name);
		req.szTitle6 = DataConvert.StrToBytes(title);
		req.nTitleLen5 = req.szTitle6.Length;
		req.szText8 = DataConvert.StrToBytes(content);
		req.nTextLen7 = req.szText8.Length;
		TcpMsger.SendLogicData(req);
		LoadingManager.instance.AddLoadingCmd(4001);
	}

	public void SendMailRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_ADD_MAIL_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_ADD_MAIL_T>(buff);
		if (rst.nRst1 == 0)
		{
			U3dCmn.SendMessage("Message/WriteMessageWin", "DismissPanel", null);
		}
		else if (rst.nRst1 == -1)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(303));
		}
		else if (rst.nRst1 == -2)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(111));
		}
		else if (rst.nRst1 == -3)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(112));
		}
		else if (rst.nRst1 == -1000)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(110));
		}
		else if (rst.nRst1 == -1001)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(436));
		}
	}

	/// <summary>
	/// 给GM写信: the content only.
	/// </summary>
	public void SendGMMail(string content)
	{
		CTSCMD.CTS_GAMECMD_OPERATE_ADD_GM_MAIL_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 4200;
		req.szGmMail4 = DataConvert.StrToBytes(content);
		req.nLength3 = req.szGmMail4.Length;
		TcpMsger.SendLogicData(req);
		LoadingManager.instance.AddLoadingCmd(4200);
	}

	public void SendGMMailRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_ADD_GM_MAIL_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_ADD_GM_MAIL_T>(buff);
		SpecialMailRst(rst.nRst1);
	}

	/// <summary>
	/// 联盟群发邮件
	/// </summary>
	public void SendGuildMail(string title, string content)
	{
		GAMECMD.CTS_GAMECMD_ADD_GUILD_MAIL_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 4100;
		req.szTitle4 = DataConvert.StrToBytes(title);
		req.nTitleLen3 = req.szTitle4.Length;
		req.szText6 = DataConvert.StrToBytes(content);
		req.nTextLen5 = req.szText6.Length;
		TcpMsger.SendLogicData(req);
		LoadingManager.instance.AddLoadingCmd(4100);
	}

	public void SendGuildMailRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_ADD_GUILD_MAIL_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_ADD_GUILD_MAIL_T>(buff);
		SpecialMailRst(rst.nRst1);
	}

	void SpecialMailRst(int result)
	{
		if (result == 0)
		{
			U3dCmn.SendMessage("Message/WriteSpecialMessageWin", "DismissPanel", null);
		}
		else if (result == -1)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(273));
		}
		else if (result == -1000)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(110));
		}
	}

	/// <summary>
	/// 领取邮件附件
	/// </summary>
	public void ClaimAwardMail(uint mail_id)
	{
		GAMECMD.CTS_GAMECMD_FETCH_MAIL_AWARD_T req;
		req.nCmd1 = 6;
		req.nGameCmd2 = 4008;
		req.nMailID3 = mail_id;
		TcpMsger.SendLogicData(req);
		LoadingManager.instance.AddLoadingCmd(4008);
	}

	/// <summary>
	/// An attachment may hold diamonds, items, equipment, resources or soldiers, and the reply
	/// names only the diamonds, so the player's stock is fetched again.
	/// </summary>
	public void ClaimAwardMailRst(byte[] buff)
	{
		GAMECMD.STC_GAMECMD_FETCH_MAIL_AWARD_T rst = DataConvert.ByteToStruct<GAMECMD.STC_GAMECMD_FETCH_MAIL_AWARD_T>(buff);
		if (rst.nRst1 == 0)
		{
			SetReaded(rst.nMailID2);
			PlayerInfoManager.instance.GetPlayerSmpInfo();
			ItemsManager.instance.ReqItemData();
			ItemsManager.instance.ReqEquipData();
			SoldierManager.instance.GetSoldierInfo();
			U3dCmn.ShowPromptWindow(true, U3dCmn.GetWarnErrTipFromMB(471));
			U3dCmn.SendMessage("Message/MessageWin", "InitialData", false);
		}
	}

	void SetReaded(uint mail_id)
	{
		for (int i = 0; i < mail_list.Count; i++)
		{
			if (mail_list[i].nMailID1 == mail_id)
			{
				GAMECMD.MailUnit unit = mail_list[i];
				unit.bReaded5 = 1;
				mail_list[i] = unit;
			}
		}
	}
}

namespace GAMECMD
{
	/// <summary>
	/// Mail to a player named by szToName4: the write window knows only the name.
	/// </summary>
	internal struct CTS_GAMECMD_ADD_MAIL_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public const int Len3 = 32;
		public byte[] szToName4;
		public int nTitleLen5;
		public byte[] szTitle6;
		public int nTextLen7;
		public byte[] szText8;
	};

	/// <summary>
	/// Mail from the alliance leader to every member.
	/// </summary>
	internal struct CTS_GAMECMD_ADD_GUILD_MAIL_T
	{
		public byte nCmd1; //CmdType1w
		public uint nGameCmd2; //CmdType2w
		public int nTitleLen3;
		public byte[] szTitle4;
		public int nTextLen5;
		public byte[] szText6;
	};
}
