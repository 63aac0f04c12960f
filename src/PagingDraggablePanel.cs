using UnityEngine;

/// <summary>
/// A panel dragged sideways by whole pages: its contents (PagingDragContents) hand it the presses and
/// drags, and on release it springs (PagingSpringPanel) to the nearest page.
/// </summary>
public class PagingDraggablePanel : MonoBehaviour
{
	public float page_width = 480f;
	public float spring_strength = 13f;
	public Vector3 currentMomentum = Vector3.zero;

	public void Press(bool pressed)
	{
		if (pressed)
		{
			currentMomentum = Vector3.zero;
			return;
		}
		float x = transform.localPosition.x;
		float page_x = Mathf.Round(x / page_width) * page_width;
		PagingSpringPanel.Begin(gameObject, new Vector3(page_x - x, 0f, 0f), spring_strength);
	}

	public void Drag(Vector2 delta)
	{
		Vector3 move = new Vector3(delta.x, 0f, 0f);
		currentMomentum = move;
		MoveRelative(move);
	}

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
	}

	/// <summary>
	/// The spring moves the panel now: what was left of the drag's momentum is dropped.
	/// </summary>
	public void SpringDrag()
	{
		currentMomentum = Vector3.zero;
	}
}
