using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 聊天窗口: one channel at a time (world, alliance or private) from ChatManager's lines, and an
/// input that sends to that channel.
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
	public UILabel chat_label;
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

	void InitialData()
	{
		List<string> lines = ChatManager.Instance.world_list;
		chanel_label.text = U3dCmn.GetWarnErrTipFromMB(204);
		if (now_chanel == Chanel.Alliance)
		{
			lines = ChatManager.Instance.alliance_list;
			chanel_label.text = U3dCmn.GetWarnErrTipFromMB(205);
		}
		else if (now_chanel == Chanel.Private)
		{
			lines = ChatManager.Instance.private_list;
			chanel_label.text = ChatManager.Instance.to_char_name;
		}
		chat_label.text = string.Join("\n", lines.ToArray());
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
		chat_input.text = string.Empty;
	}
}
