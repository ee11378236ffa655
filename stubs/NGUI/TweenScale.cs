// Replacement for NGUI's TweenScale (NGUI can't be had here), written from what the game's scripts call:
// scales its object over time.
using System;
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from = new Vector3(1, 1, 1);
    public Vector3 to = new Vector3(1, 1, 1);
    // Reaches to at half the duration and comes back to from.
    public bool bounce;

    protected override void Sample(float factor)
    {
        if (bounce) factor = 1f - Math.Abs(2f * factor - 1f);
        gameObject.transform.localScale = from + (to - from) * factor;
    }
}
