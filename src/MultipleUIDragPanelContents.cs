/*
 * Routes one set of touch or mouse events to two draggable panels, so that a drag moves only the
 * horizontal or only the vertical one. Press and scroll go to both panels; a press also resets the
 * drag tracking and copies the pressed state into MenusManager.Instance.IsUsed, after which OnDrag
 * adds up movement until it locks an axis.
 */
using UnityEngine;


[ExecuteInEditMode]
[AddComponentMenu("NGUI/Interaction/Multiple Drag Panel Contents")]
public class MultipleUIDragPanelContents : UIDragPanelContents
{
    public UIDraggablePanel HorizontaldraggablePanel;
    public UIDraggablePanel VerticaldraggablePanel;
    /// <summary>
    /// Sum of drag deltas since the last press; reset in OnPress.
    /// </summary>
    private Vector2 TotalDeltaDirection;
    /// <summary>
    /// Locked axis: zero until decided, then Vector2.right or Vector2.up until the next press.
    /// </summary>
    private Vector2 DragDirection = Vector2.zero;
    void Start()
    {

    }
    void OnPress(bool pressed)
    {

        if (enabled && NGUITools.GetActive(gameObject))
        {
            HorizontaldraggablePanel.Press(pressed);
            VerticaldraggablePanel.Press(pressed);
            
        }
        MenusManager.Instance.IsUsed = pressed;
        TotalDeltaDirection = Vector2.zero;
        DragDirection = Vector2.zero;
    }
    void OnDrag(Vector2 delta)
    {
        TotalDeltaDirection += delta;
        // The axis is chosen once, after more than 25 units of movement. Example: deltas (10,3),
        // (12,4), (8,2) sum to (30,9), magnitude about 31.3, and x is larger, so the drag is
        // horizontal; equal |x| and |y| picks vertical.
        if (DragDirection == Vector2.zero && TotalDeltaDirection.magnitude > 25.0f)
        {
            if (Mathf.Abs(TotalDeltaDirection.x) > Mathf.Abs(TotalDeltaDirection.y))
            {
                DragDirection = Vector2.right;
            }
            else
            {
                DragDirection = Vector2.up;
            }
        }
        if (enabled && NGUITools.GetActive(gameObject))
        {
            // Until an axis is locked, neither panel is dragged.
            if (DragDirection == Vector2.right)
            {
                gameObject.SendMessage("OnHorizontalScroll", SendMessageOptions.DontRequireReceiver);
                HorizontaldraggablePanel.Drag();
            }
            if (DragDirection == Vector2.up)
            {
                gameObject.SendMessage("OnVerticalScroll", SendMessageOptions.DontRequireReceiver);
                VerticaldraggablePanel.Drag();
            }

        }
    }
    void OnScroll(float delta)
    {
        if (enabled && NGUITools.GetActive(gameObject))
        {
            HorizontaldraggablePanel.Scroll(delta);
            VerticaldraggablePanel.Scroll(delta);
        }
    }
}
