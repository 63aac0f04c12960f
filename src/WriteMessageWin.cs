/*
 * Drives the mail-writing window. OpenWindow loads the prefab and places it at the next depth from
 * CommonData, SendMailMessage checks the form before handing it to MessageManager, and
 * DismissPanel gives that depth back before destroying the window.
 */
using UnityEngine;

/// <summary>
/// 写邮件. Callers that answer a given player fill recv_input and disable it.
/// </summary>
public class WriteMessageWin : MonoBehaviour
{
	public UIInput recv_input;
	public UIInput title_input;
	public UIInput content_input;

	void Awake()
	{
		// Other device types keep the prefab's own scale.
		if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			transform.localScale = CommonData.iphonescale;
		}
		else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			transform.localScale = CommonData.ipadscale;
		}
	}

	public static GameObject OpenWindow()
	{
		GameObject obj = U3dCmn.GetObjFromPrefab("Message/WriteMessageWin");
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

	/// <summary>
	/// The window closes on the server's success reply (MessageManager.SendMailRst).
	/// </summary>
	void SendMailMessage()
	{
		// The checks run in this order and stop at the first warning. The title may be empty, and
		// the self check is an exact, case-sensitive match on the name.
		if (recv_input.text == string.Empty)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(106));
			return;
		}
		if (content_input.text == string.Empty)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(107));
			return;
		}
		if (recv_input.text == CommonData.player_online_info.CharName)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(436));
			return;
		}
		MessageManager.instance.SendMail(recv_input.text, title_input.text, content_input.text);
	}
}
