/*
 * Shows event intro text in a popup that opens by playing its position and scale tweens forward
 * and closes by playing them backward. DestroyWin flips open_win on each call and destroys the
 * window only when the flip leaves it false. Starting from false, the first call sets it to true
 * and keeps the window; the second call destroys it.
 */
using UnityEngine;

public class EventIntroWin : MonoBehaviour {
	// Use this for initialization
	void Awake() {
		if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPHONE) {
			transform.localScale = CommonData.iphonescale;
		} else if (U3dCmn.GetDeviceType() == CMNCMD.DEVICE_TYPE.IPAD) {
			transform.localScale = CommonData.ipadscale;
		}
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Unlike the other windows, no depth is taken here, so there is nothing to release on close.
	/// </summary>
	public static GameObject OpenWindow() {
		GameObject win_obj = U3dCmn.GetObjFromPrefab("Event/EventIntroWin");
		if (win_obj != null) {
			win_obj.GetComponent<EventIntroWin>().tween_position.Play(true);
			win_obj.GetComponent<EventIntroWin>().tween_scale.Play(true);
		}
		return win_obj;
	}

	void DismissPanel() {
		// Playing the tweens backward only starts the close; the object is destroyed later, in
		// DestroyWin.
		tween_position.Play(false);
		tween_scale.Play(false);
	}

	void DestroyWin() {
		open_win = !open_win;
		if (!open_win) {
			Destroy(gameObject);
		}
	}

	public void InitialData(string str) {
		intro_text.text = str;
	}

	public TweenPosition tween_position;
	public TweenScale tween_scale;
	public UILabel intro_text;
	public bool open_win = false;
}
