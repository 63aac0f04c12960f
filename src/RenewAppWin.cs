/*
 * Scales this popup for iPhone or iPad on wake and slides it in or out with a single position
 * tween. The renew action is passed to PlayerInfoManager's app URL jump.
 */
using UnityEngine;

public class RenewAppWin : MonoBehaviour
{
	private void Awake()
	{
		if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE)
		{
			base.transform.localScale = CommonData.iphonescale;
		}
		else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD)
		{
			base.transform.localScale = CommonData.ipadscale;
		}
	}

	private void RevealPanel()
	{
		this.popwin_position.Play(true);
	}

	private void DismissPanel()
	{
		this.popwin_position.Play(false);
	}

	private void OpenRenewURL()
	{
		PlayerInfoManager.OpenAppUrlForJump();
	}

	public TweenPosition popwin_position;
}
