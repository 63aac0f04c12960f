/*
 * Window for writing a guild comment. SendComment passes the input text to GuildManager.AddComment
 * only when kingdom status 1001 has no event and the text is 1 to 1024 characters long. Otherwise
 * it returns, showing a warning only for a bad length.
 */
using UnityEngine;

public class GuildWriteCommentWin : MonoBehaviour {

	public UIInput content_input;
	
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
	
	public static GameObject OpenWindow()
	{
		//解决资源异常情况下，无法显示窗体。
		GameObject win_obj = U3dCmn.GetObjFromPrefab("Guild/GuildWriteCommentWin");
		if (win_obj != null)
		{		
			win_obj.transform.localPosition = new Vector3(0.0f, 0.0f, CommonData.GetDepth());		
		}
		return win_obj;
	}	
	
	private void DismissPanel()
	{		
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(this.gameObject);
	}
	
	private void SendComment()
	{
		// With an event on status 1001, the send is dropped without any warning.
		if (KingdomStatusManager.Instance.GetStatus(1001u).nEventID1 > 0)
		{
			return;
		}
		
		string content = content_input.text;
		if( content.Length < 1 )
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(107));
			return;
		}
		else if (content.Length > 1024)
		{
			U3dCmn.ShowWarnWindow(U3dCmn.GetWarnErrTipFromMB(110));
			return;
		}
		
		GuildManager.instance.AddComment(content);
	}
}
