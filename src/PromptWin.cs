/*
 * Shows a text prompt by scaling it in at a fixed front position. In auto-close mode the collider
 * is disabled so the prompt blocks no input, and it shrinks after one second. Otherwise the
 * collider stays enabled until UnRevealPanel runs.
 */
using System.Collections;
using UnityEngine;

public class PromptWin : MonoBehaviour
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

	public void RevealPanel(bool auto_close, string content)
	{
		base.transform.localPosition = new Vector3(0f, 0f, -11f);
		if (!auto_close)
		{
			this.collider.enabled = true;
			this.pop_text.text = content;
			this.popwin_scale.Play(true);
		}
		else
		{
			this.collider.enabled = false;
			this.pop_text.text = content;
			this.popwin_scale.Play(true);
			// Stopping the countdown before starting it again keeps repeated calls from stacking
			// timers. The prompt then closes one second after the latest call.
			base.StopCoroutine("CloseCountdown");
			base.StartCoroutine("CloseCountdown");
		}
		this.is_open = true;
	}

	private IEnumerator CloseCountdown()
	{
		yield return new WaitForSeconds(1f);
		this.popwin_scale.Play(false);
		yield break;
	}

	private void UnRevealPanel()
	{
		this.popwin_scale.Play(false);
		this.is_open = false;
	}

	/// <summary>
	/// This only moves the panel when is_open is false. The auto-close countdown leaves is_open
	/// true, so only a close through UnRevealPanel ends with the move.
	/// </summary>
	private void ScaleFinish()
	{
		if (!this.is_open)
		{
			base.transform.localPosition = new Vector3(0f, 6f, -11f);
		}
	}

	public TweenPosition popwin_position;

	public TweenScale popwin_scale;

	public UILabel pop_text;

	public BoxCollider collider;

	private bool is_open = true;
}
