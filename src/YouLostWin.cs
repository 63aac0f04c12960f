/*
 * Scales this popup for the device and scales it in when revealed. Its object is destroyed 1.5
 * seconds later, or at once through DismissPanel.
 */
using System;
using System.Collections;
using UnityEngine;

public class YouLostWin : MonoBehaviour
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

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void RevealPanel()
	{
		this.popwin_scale.Play(true);
		// Restarting the countdown on each reveal resets the 1.5-second timer instead of running
		// two at once.
		base.StopCoroutine("CloseCountdown");
		base.StartCoroutine("CloseCountdown");
	}

	private IEnumerator CloseCountdown()
	{
		yield return new WaitForSeconds(1.5f);
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}

	private void DismissPanel()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public TweenScale popwin_scale;
}
