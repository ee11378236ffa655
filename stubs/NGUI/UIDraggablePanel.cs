// Replacement for NGUI's UIDraggablePanel (NGUI can't be had here), written from what the game's scripts call:
// it keeps what it is given, so a caller can read what each panel got.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
    public bool pressed;
    public int drags;
    public float scroll;

    public void Press(bool isPressed)
    {
        pressed = isPressed;
    }

    public void Drag()
    {
        drags++;
    }

    public void Scroll(float delta)
    {
        scroll += delta;
    }
}
