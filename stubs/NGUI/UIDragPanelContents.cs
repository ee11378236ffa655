// Replacement for NGUI's UIDragPanelContents (NGUI can't be had here), written from what the game's scripts call:
// the base of the game's drag panel contents.
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour { }
