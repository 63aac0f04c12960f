// Stand-in for NGUI: the input controls (checkbox, input, slider, scroll bar, draggable panel, event listener) and IgnoreTimeScale.
using System.Globalization;
using UnityEngine;

/// <summary>Base of the NGUI parts that animate by their own clock; here the engine loop's unscaled frame time.</summary>
public class IgnoreTimeScale : MonoBehaviour
{
	protected float UpdateRealTimeDelta()
	{
		return Time.unscaledDeltaTime;
	}
}

/// <summary>
/// A checkbox or, with radioButtonRoot set, a radio button. A click toggles it; each change sends
/// "OnActivate"(state) to its own object and functionName(state) to eventReceiver.
/// </summary>
public class UICheckbox : MonoBehaviour
{
	public Transform radioButtonRoot;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	bool mChecked;

	public bool isChecked
	{
		get { return mChecked; }
		set { Set(value); }
	}

	void Set(bool state)
	{
		if (state == mChecked) return;
		mChecked = state;
		if (state && radioButtonRoot != null)
		{
			foreach (UICheckbox cb in radioButtonRoot.gameObject.GetComponentsInChildren<UICheckbox>())
				if (cb != this && cb.radioButtonRoot == radioButtonRoot && cb.mChecked)
				{
					cb.mChecked = false;
					cb.Notify();
				}
		}
		Notify();
	}

	void Notify()
	{
		gameObject.SendMessage("OnActivate", mChecked, SendMessageOptions.DontRequireReceiver);
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName) && !(eventReceiver == gameObject && functionName == "OnActivate"))
			eventReceiver.SendMessage(functionName, mChecked);
	}

	void OnClick()
	{
		// A click does not turn a radio button off: checking another one of its group does.
		if (radioButtonRoot != null && mChecked) return;
		Set(!mChecked);
	}

	public override string ToString() { return "UICheckbox checked=" + (mChecked ? "true" : "false"); }
}

/// <summary>A text input; what is typed shows on the label of its object.</summary>
public class UIInput : MonoBehaviour
{
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value; UILabel label = (UILabel)gameObject.Has(typeof(UILabel)); if (label != null) label.text = value; }
	}

	public override string ToString() { return "UIInput text=" + UIWidget.Quote(text); }
}

/// <summary>A slider from 0 to 1; a change of value sends functionName(value) to eventReceiver.</summary>
public class UISlider : IgnoreTimeScale
{
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = value < 0f ? 0f : (value > 1f ? 1f : value);
			if (v == mValue) return;
			mValue = v;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName, mValue);
		}
	}

	public override string ToString() { return "UISlider value=" + mValue.ToString("0.###", CultureInfo.InvariantCulture); }
}

public class UIScrollBar : MonoBehaviour
{
	public float scrollValue;

	public override string ToString() { return "UIScrollBar value=" + scrollValue.ToString("0.###", CultureInfo.InvariantCulture); }
}

/// <summary>A scrolled view; ResetPosition scrolls it back to where it started.</summary>
public class UIDraggablePanel : IgnoreTimeScale
{
	Vector3 mStart;

	void Awake()
	{
		mStart = transform.localPosition;
	}

	public void ResetPosition()
	{
		transform.localPosition = mStart;
	}
}

/// <summary>Hands the clicks on its object to onClick.</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}
}
