using UnityEngine;

public class PagingDragContents : MonoBehaviour
{
	public PagingDraggablePanel draggablePanel;
	
	[HideInInspector][SerializeField] private UIPanel panel; // Deprecated
	
	/// <summary>
	/// Replace the deprecated panel reference with its draggable panel.
	/// </summary>
	void Awake ()
	{
		// Moves an old serialized panel reference onto draggablePanel, adding the component if it
		// is absent. Clearing panel makes this run only once.
		if (panel != null)
		{
			if (draggablePanel == null)
			{
				draggablePanel = panel.GetComponent<PagingDraggablePanel>();
				
				if (draggablePanel == null)
				{
					draggablePanel = panel.gameObject.AddComponent<PagingDraggablePanel>();
				}
			}
			
			panel = null;
		}
	}
	
	void Start()
	{
		if (draggablePanel == null)
		{
			// Falls back to the nearest PagingDraggablePanel among the parents.
			draggablePanel = NGUITools.FindInParents<PagingDraggablePanel>(gameObject);
		}
	}
	
	/// <summary>
	/// Pass the press on to the draggable panel.
	/// </summary>
	
	void OnPress (bool pressed)
	{
		// Forwards only while this component is enabled and the object is active.
		if (enabled && gameObject.active && draggablePanel != null)
		{
			draggablePanel.Press(pressed);
		}
	}
	
	/// <summary>
	/// Drag the object along the plane.
	/// </summary>
	
	void OnDrag (Vector2 delta)
	{
		if (enabled && gameObject.active && draggablePanel != null)
		{
			draggablePanel.Drag(delta);
		}
	}
	
	/// <summary>
	/// Stop the panel's momentum on click.
	/// </summary>

	void OnClick ()
	{
		if (enabled && gameObject.active && draggablePanel != null)
		{
			// Zeroing the momentum makes a tap stop a panel that is still scrolling.
			draggablePanel.currentMomentum = Vector3.zero;
		}
	}
}
