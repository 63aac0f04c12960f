/*
 * Scales this popup for iPhone or iPad on wake, shows or hides it by playing its position and
 * scale tweens together, and can quit the application.
 */
using UnityEngine;

public class NewVersionWin : MonoBehaviour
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
		this.popwin_scale.Play(true);
	}

	private void DismissPanel()
	{
		this.popwin_position.Play(false);
		this.popwin_scale.Play(false);
	}

	private void QuitGame()
	{
		Application.Quit();
	}

	public TweenPosition popwin_position;

	public TweenScale popwin_scale;
}
