/*
 * Loads a siege warning popup from a prefab, fills its label with the given text and plays its
 * entry tweens. Countering the siege opens another window and destroys this popup.
 */
using System;
using UnityEngine;

public class PopSiegeWarnWin : MonoBehaviour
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

	public static GameObject OpenWindow(string str)
	{
		GameObject objFromPrefab = U3dCmn.GetObjFromPrefab("PopWindow/PopSiegeWarnWin");
		// If the prefab cannot be loaded, the null result is returned unchanged, so callers must
		// check it.
		if (objFromPrefab != null)
		{
			objFromPrefab.GetComponent<PopSiegeWarnWin>().RevealPanel(str);
		}
		return objFromPrefab;
	}

	private void RevealPanel(string content)
	{
		this.content_text.text = content;
		this.popwin_position.Play(true);
		this.popwin_scale.Play(true);
	}

	private void DismissPanel()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void CounterSiege()
	{
		BesiegedWarnWin.OpenWindow();
		this.DismissPanel();
		// After destroying this popup, it also asks another window to run its own DismissPanel
		// method.
		U3dCmn.SendMessage("March/AssistWarnWin", "DismissPanel", null);
	}

	public TweenPosition popwin_position;

	public TweenScale popwin_scale;

	public UILabel content_text;
}
