// Replacement for NGUI's TweenAlpha (NGUI can't be had here), written from what the game's scripts call:
// tweens the alpha of the widget on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = Begin<TweenAlpha>(go, duration);
        UIWidget widget = go.GetComponent<UIWidget>();
        tween.from = widget != null ? widget.color.a : 1f;
        tween.to = alpha;
        return tween;
    }

    protected override void Sample(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.color.a = from + (to - from) * factor;
    }
}
