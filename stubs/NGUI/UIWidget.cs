// Replacement for NGUI's UIWidget (NGUI can't be had here), written from what the game's scripts call:
// a widget's colour.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}
