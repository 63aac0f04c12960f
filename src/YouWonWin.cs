/*
 * Popup that scales itself for iPhone or iPad in Awake. RevealPanel plays the level-up sound and
 * the scale tween, then destroys the popup after 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class YouWonWin : MonoBehaviour
{
	public TweenScale popwin_scale;

	//# OBJECT METHODS #########################################################

	// 유니티 이벤트
	// UI 초기화 : 다른 Start() 보다 먼저 호출
	void Awake()
	{
		if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE) {
			transform.localScale = CommonData.iphonescale;
		} else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD) {
			transform.localScale = CommonData.ipadscale;
		}
	}
	void Start()
	{
	}
	void Update()
	{
	}

	public  void RevealPanel()
	{
		SoundManager.PlayPlayerLevelupMusic ();
		popwin_scale.Play(true);
		// Stopping by name first restarts the countdown, so the popup lasts 1.5 seconds from the
		// latest reveal.
		StopCoroutine ("CloseCountdown");
		StartCoroutine ("CloseCountdown");
	}

	IEnumerator CloseCountdown()
	{
		yield return new WaitForSeconds(1.5f);
		Destroy(this.gameObject);
	}

	private void DismissPanel()
	{
		Destroy(this.gameObject);
	}
}
