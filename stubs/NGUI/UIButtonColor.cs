// Replacement for NGUI's UIButtonColor (NGUI can't be had here), written from what the game's scripts call:
// the target widget's colour goes to the hover or pressed colour and back.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    // Its own object when none is set.
    public GameObject tweenTarget;
    public Color hover = new Color(0.88f, 0.88f, 0.88f);
    public Color pressed = new Color(0.7f, 0.7f, 0.7f);
    public float duration = 0.2f;
    // No colour changes at all.
    public bool DisableColor;
    // The colour goes to every widget under the target.
    public bool ApplyOnChildren;

    protected bool mStarted;
    protected bool mHighlighted;
    private Color m_defaultColor;

    // The target widget's colour when the button starts.
    public Color defaultColor { get { return m_defaultColor; } }

    void Start()
    {
        if (mStarted) return;
        mStarted = true;
        Init();
    }

    protected void Init()
    {
        if (tweenTarget == null) tweenTarget = gameObject;
        UIWidget widget = tweenTarget.GetComponent<UIWidget>();
        m_defaultColor = widget != null ? widget.color : Color.white;
    }

    protected virtual void OnEnable()
    {
        if (mStarted && mHighlighted) OnHover(true);
    }

    protected virtual void OnDisable()
    {
        if (mStarted) TweenTo(m_defaultColor);
    }

    public virtual void OnHover(bool isOver)
    {
        Start();
        TweenTo(isOver ? hover : m_defaultColor);
        mHighlighted = isOver;
    }

    public virtual void OnPress(bool isPressed)
    {
        Start();
        TweenTo(isPressed ? pressed : (mHighlighted ? hover : m_defaultColor));
    }

    private void TweenTo(Color color)
    {
        if (!DisableColor && tweenTarget) TweenColor.Begin(tweenTarget, duration, color);
    }
}
