// Replacement for NGUI's NGUITools (NGUI can't be had here), written from what the game's scripts call:
// an object's active state.
using UnityEngine;

public static class NGUITools
{
    public static bool GetActive(GameObject go)
    {
        return go && go.activeInHierarchy;
    }

    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}
