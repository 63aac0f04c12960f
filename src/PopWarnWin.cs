using UnityEngine;

/// <summary>
/// The warning pop-up ("PopWindow/PopWarnWin"): a text and an OK button (DismissPanel). Each warning
/// is a window of its own; the optional callback runs when it is closed.
/// </summary>
public class PopWarnWin : MonoBehaviour
{
	public UILabel pop_text;

	private UIEventListener.VoidDelegate ok_callback;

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

	public static GameObject OpenWindow(string content, UIEventListener.VoidDelegate callback)
	{
		GameObject obj = U3dCmn.GetObjFromPrefab("PopWindow/PopWarnWin");
		if (obj != null)
		{
			obj.transform.localPosition = new Vector3(0f, 0f, CommonData.GetDepth());
			PopWarnWin win = obj.GetComponent<PopWarnWin>();
			win.pop_text.text = content;
			win.ok_callback = callback;
		}
		return obj;
	}

	private void DismissPanel()
	{
		CommonData.SubDepth(transform.localPosition.z);
		Destroy(gameObject);
		if (ok_callback != null)
		{
			ok_callback(gameObject);
		}
	}
}
