/*
 * Mirrors NGUI press state into MainCity.touch_enabel and lets a drag decide whether the touch
 * still counts as a click.
 */
using UnityEngine;
public class DragControl : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnPress(bool pressed)
	{
		// The flag is true only while the press is held and goes false on release.
		if (pressed)
		{
			MainCity.touch_enabel = true;
		}
		else
		{
			MainCity.touch_enabel = false;
		}
	}

	private void OnDrag(Vector2 delta)
	{
		// After a drag, NGUI decides whether to send the click from how far the touch moved.
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
	}
}
