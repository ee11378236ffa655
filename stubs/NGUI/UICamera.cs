// Replacement for NGUI's UICamera (NGUI can't be had here), written from what the game's scripts call:
// the input state that the host sets.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    // True while a text field has focus.
    public static bool inputHasFocus;
}
