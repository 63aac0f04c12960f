using UnityEngine;

/// <summary>
/// The confirm pop-up ("PopWindow/PopConfirmWin"): a question with a sure and a cancel button. One
/// copy stays in the scene, hidden between uses. SurePopWin closes it and runs the caller's callback;
/// DismissPanel (cancel) only closes it.
/// </summary>
public class PopConfirmWin : MonoBehaviour
{
	public UILabel pop_text;
	public GameObject cancel_btn;

	private UIEventListener.VoidDelegate sure_callback;
	private bool is_open = false;

	private static PopConfirmWin mInst = null;
	public static PopConfirmWin instance
	{
		get {
			if (mInst == null) {
				mInst = FindObjectOfType(typeof(PopConfirmWin)) as PopConfirmWin;
				if (mInst == null) {
					GameObject go = U3dCmn.GetObjFromPrefab("PopWindow/PopConfirmWin");
					DontDestroyOnLoad(go);
					mInst = go.GetComponent<PopConfirmWin>();
				}
			}
			return mInst;
		}
	}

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

	/// <summary>
	/// Asks content; callback runs on sure. Asked again while open, the new question replaces the old.
	/// </summary>
	public void ShowPopWin(string content, UIEventListener.VoidDelegate callback)
	{
		RevealPanel(content, callback, true);
	}

	/// <summary>
	/// The same with the sure button only: the player can but acknowledge.
	/// </summary>
	public void ShowConfirmWin(string content, UIEventListener.VoidDelegate callback)
	{
		RevealPanel(content, callback, false);
	}

	private void RevealPanel(string content, UIEventListener.VoidDelegate callback, bool can_cancel)
	{
		pop_text.text = content;
		sure_callback = callback;
		cancel_btn.SetActive(can_cancel);
		if (!is_open)
		{
			transform.localPosition = new Vector3(0f, 0f, CommonData.GetDepth());
			is_open = true;
		}
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Closed first, so that the callback may ask the next question.
	/// </summary>
	private void SurePopWin()
	{
		UIEventListener.VoidDelegate callback = sure_callback;
		DismissPanel();
		if (callback != null)
		{
			callback(gameObject);
		}
	}

	private void DismissPanel()
	{
		if (is_open)
		{
			CommonData.SubDepth(transform.localPosition.z);
			is_open = false;
		}
		sure_callback = null;
		gameObject.SetActive(false);
	}
}
