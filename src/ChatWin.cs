/*
 * Shows one chat channel from ChatManager's lists and sends typed text to that channel.
 * InitialData rebuilds the whole grid on Start, on each channel switch, and whenever ChatManager's
 * AddLine sends it InitialData. Each row's name carries its index into the current channel's list,
 * which OpenLine reads back to find the line.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 聊天窗口: one channel at a time (world, alliance or private) from ChatManager's lines, and an
/// input that sends to that channel. A line opens its battle report, or its sender's card.
/// </summary>
public class ChatWin : MonoBehaviour
{
	public enum Chanel
	{
		World = 1,
		Alliance = 2,
		Private = 3
	}

	public UILabel chanel_label;
	public UIGrid chat_grid;
	public GameObject chat_item;
	public UIInput chat_input;

	public Chanel now_chanel = Chanel.World;

	void Awake()
	{
		if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}
	}

	void Start()
	{
		InitialData();
	}

	public static GameObject OpenWindow()
	{
		GameObject obj = U3dCmn.GetObjFromPrefab("ChatWin");
		if (obj != null)
		{
			obj.transform.localPosition = new Vector3(0, 0, CommonData.GetDepth());
		}
		return obj;
	}

	void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
	}

	void ChangeChanelToWorld()
	{
		now_chanel = Chanel.World;
		InitialData();
	}

	void ChangeChanelToAlliance()
	{
		now_chanel = Chanel.Alliance;
		InitialData();
	}

	/// <summary>
	/// The target is ChatManager.to_char_id / to_char_name, set by the caller.
	/// </summary>
	void ChangeChanelToPrivate()
	{
		now_chanel = Chanel.Private;
		InitialData();
	}

	List<ChatManager.ChatLine> Lines()
	{
		if (now_chanel == Chanel.Alliance)
			return ChatManager.Instance.alliance_list;
		if (now_chanel == Chanel.Private)
			return ChatManager.Instance.private_list;
		return ChatManager.Instance.world_list;
	}

	void InitialData()
	{
		chanel_label.text = now_chanel == Chanel.Alliance ? U3dCmn.GetWarnErrTipFromMB(205)
			: now_chanel == Chanel.Private ? ChatManager.Instance.to_char_name : U3dCmn.GetWarnErrTipFromMB(204);
		U3dCmn.DeleteChildObj(chat_grid.gameObject);
		List<ChatManager.ChatLine> lines = Lines();
		for (int i = 0; i < lines.Count; i++)
		{
			GameObject item = NGUITools.AddChild(chat_grid.gameObject, chat_item);
			// The name holds the row's index after "item": 7 gives "item07", 12 gives "item12",
			// and 100 still gives "item100".
			item.name = string.Format("item{0:D2}", i);
			item.GetComponentInChildren<UILabel>().text = lines[i].text;
			UIEventListener.Get(item).onClick = OpenLine;
		}
		chat_grid.Reposition();
	}

	void OpenLine(GameObject item)
	{
		// Substring(4) skips "item". The index matches because every added line rebuilds the grid,
		// even after the oldest line is dropped past chat_max.
		ChatManager.ChatLine line = Lines()[int.Parse(item.name.Substring(4))];
		// An attachment is checked before the sender, so a forwarded report opens the report. A
		// system line (account 0) with no attachment does nothing.
		if (line.ext_data != null && line.ext_data.Length > 0)
		{
			GameObject win = BattleLogWin.OpenWindow();
			if (win != null)
			{
				win.GetComponent<BattleLogWin>().InitialByChatData(DataConvert.ByteToStruct<GAMECMD.MailUnit>(line.ext_data));
			}
		}
		else if (line.account_id != 0)
		{
			PlayerInfoManager.instance.OpenPlayerCardWin(line.account_id, false);
		}
	}

	void SendChat()
	{
		string text = chat_input.text;
		if (text == string.Empty)
		{
			return;
		}
		if (now_chanel == Chanel.World)
			ChatManager.Instance.SendWorldData(text, null);
		else if (now_chanel == Chanel.Alliance)
			ChatManager.Instance.SendAlliancedData(text, null);
		else
			ChatManager.Instance.SendPrivateData(text);
		// The input is cleared even when ChatManager refuses to send, for example with no alliance
		// or no private target.
		chat_input.text = string.Empty;
	}
}
