using UnityEngine;

/// <summary>
/// The world map's panel: its tiles (TiledDragPanelContents) hand it the presses and drags; it moves
/// with the finger and, let go, coasts on with its momentum until that dies away.
/// </summary>
public class TiledDraggablePanel : MonoBehaviour
{
	public float momentum_damping = 9f;
	public Vector3 currentMomentum = Vector3.zero;

	private bool pressed = false;

	public void Press(bool is_pressed)
	{
		pressed = is_pressed;
		if (pressed)
		{
			currentMomentum = Vector3.zero;
		}
	}

	public void Drag(Vector2 delta)
	{
		currentMomentum = new Vector3(delta.x, delta.y, 0f);
		transform.localPosition += currentMomentum;
	}

	void Update()
	{
		if (pressed || currentMomentum == Vector3.zero)
		{
			return;
		}
		currentMomentum = Vector3.Lerp(currentMomentum, Vector3.zero, Mathf.Clamp01(momentum_damping * Time.deltaTime));
		if (currentMomentum.magnitude < 0.01f)
		{
			currentMomentum = Vector3.zero;
		}
		transform.localPosition += currentMomentum;
	}
}
