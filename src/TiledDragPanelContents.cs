/*
 * Passes NGUI press and drag events on this object to a TiledDraggablePanel so that dragging the
 * contents scrolls the panel, and a click zeroes the panel's momentum. The target comes from the
 * serialized UIPanel in Awake, with the component added if it is missing, and otherwise from the
 * nearest parent in Start.
 */
using UnityEngine;

public class TiledDragPanelContents : MonoBehaviour {

    public TiledDraggablePanel draggablePanel;

    [HideInInspector]
    [SerializeField]
    private UIPanel panel;
    void Awake()
    {
        if (panel != null)
        {
            if (draggablePanel == null)
            {
                draggablePanel = panel.GetComponent<TiledDraggablePanel>();
                if (draggablePanel == null)
                    draggablePanel = panel.gameObject.AddComponent<TiledDraggablePanel>();
            }

            // The UIPanel reference is only used to find the draggable panel, so it is cleared
            // once that lookup has run.
            panel = null;
        }
    }

    void Start()
    {
        if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<TiledDraggablePanel>(gameObject);
    }

    void OnPress(bool pressed)
    {
        if (enabled && gameObject.active && draggablePanel != null)
        {
            draggablePanel.Press(pressed);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && gameObject.active && draggablePanel != null)
        {
            draggablePanel.Drag(delta);
        }
    }

    void OnClick()
    {
        if (enabled && gameObject.active && draggablePanel != null)
        {
            draggablePanel.currentMomentum = Vector3.zero;
        }
    }

}
