// Replacement for NGUI's TweenColor (NGUI can't be had here), written from what the game's scripts call:
// tweens the colour of the widget on its object.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from;
    public Color to;
    private Color m_color = Color.white;

    public Color color
    {
        get
        {
            UIWidget widget = GetComponent<UIWidget>();
            return widget != null ? widget.color : m_color;
        }
        set
        {
            m_color = value;
            UIWidget widget = GetComponent<UIWidget>();
            if (widget != null) widget.color = value;
        }
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor tween = Begin<TweenColor>(go, duration);
        tween.from = tween.color;
        tween.to = color;
        return tween;
    }

    protected override void Sample(float factor)
    {
        color = Color.Lerp(from, to, factor);
    }
}
