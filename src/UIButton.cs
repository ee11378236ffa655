/*
 * Fires its onClick delegates on press, with optional gating. PressDelay adds a hold check that
 * cancels if the pointer moves. Delay plays a bump animation first, then locks every UIButton for
 * a short cooldown. OnPress filters input, then passes through CheckPress and CheckClickDelay to
 * reach Execute either directly or through AnimationClick. The enabled state is tied to the
 * collider, and colour changes are tweened on tweenTarget or on its child widgets.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;



[AddComponentMenu("NGUI/Interaction/Button")]

public class UIButton : UIButtonColor
{
    /// <summary>
    /// Set only while onClick runs, so handlers can tell which button fired.
    /// </summary>
    public static UIButton current;
    public float Delay;
    public float PressDelay;
    public Color disabledColor = Color.grey;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public float BumpScaleMin = 0.9f;

    bool m_isDelaying;
    float m_disableTimer;
    /// <summary>
    /// True from the delayed click until its 0.3 s cooldown ends; blocks new AnimationClick runs on
    /// this button.
    /// </summary>
    bool m_disabled;

    /// <summary>
    /// Static, so shared by all UIButtons: while it is set, OnPress on any button returns at once.
    /// Cleared at the end of AnimationClick or by Reset.
    /// </summary>
    static bool s_alreadyUsed;

    float _pressTime;

    /// <summary>
    /// The collider is re-enabled first because isEnabled reads it. If the button is still
    /// disabled, it snaps to the disabled colour; otherwise colour is refreshed only after Init has
    /// run.
    /// </summary>
    protected override void OnEnable()
    {
        Collider c = collider;
        if (c != null) c.enabled = true;

        if (isEnabled)
        {
            if (mStarted)
            {
                if (mHighlighted)
                {
                    base.OnEnable();
                }
                else
                {
                    UpdateColor(true, false);
                }
            }
        }
        else
        {
            UpdateColor(false, true);
        }
    }


    protected override void OnDisable()
    {
        Collider c = collider;
        if (c != null) c.enabled = false;

        if (mStarted) UpdateColor(false, false);
    }

    public override void OnHover(bool isOver)
    {
        if (isEnabled)
        {
            base.OnHover(isOver);
        }
    }

    public override void OnPress(bool isPressed)
    {
        // While a DisconnectionInactivity instance exists, only objects tagged AlwaysOnButton
        // react.
        if (DisconnectionInactivity.Instance != null && gameObject.tag != "AlwaysOnButton")
            return;
        if (!enabled) return;

        //*** Disable buttons if already pressed one button (to avoid players playing at same time and crashes)
        if (s_alreadyUsed)
            return;

        // Only the press goes through the hold check; a release goes straight on.
        if (PressDelay > 0 && isPressed)
        {
            StartCoroutine(CheckPress());
        }
        else
        {
            CheckClickDelay(isPressed);
        }
    }

    private void CheckClickDelay(bool isPressed)
    {
        if (Delay > 0.0f && isPressed)
        {
            // The coroutine runs on NetworkWrapper.Instance, so its lifetime follows that object
            // rather than this button; without that instance, a delayed click does nothing.
            if (!m_isDelaying && !m_disabled && NetworkWrapper.Instance != null)
            {
                NetworkWrapper.Instance.StartCoroutine(AnimationClick());
            }
        }
        else
        {
            Execute(isPressed);
        }
    }

    IEnumerator CheckPress()
    {
        Vector3 initialPosition = Input.mousePosition;
        yield return new WaitForSeconds(PressDelay);

        // Example: with PressDelay 0.2, a pointer that moves 30 units during those 0.2 s cancels
        // the press, while 10 units lets it through.
        float distance = (Input.mousePosition - initialPosition).magnitude;
        if (distance < 25.0f)
        {
            CheckClickDelay(true);
        }
    }

    private void Execute(bool isPressed)
    {
        // base.OnPress drives the pressed visuals for both press and release; onClick fires only
        // on press.
        if (isEnabled) base.OnPress(isPressed);

        if (!isPressed)
            return;

        if (isEnabled)
        {
            current = this;
            EventDelegate.Execute(onClick);
            current = null;
        }
    }

    IEnumerator AnimationClick()
    {
        m_isDelaying = true;
        s_alreadyUsed = true;

        // Removes any running scale tween so the bump starts clean.
        TweenScale scale = gameObject.GetComponent<TweenScale>();

        if (scale != null)
        {
            DestroyImmediate(scale);
        }

		GenericTool.TweenBumpBounce(gameObject, 0.15f, 1.0f, BumpScaleMin, true);
		
        // WaitForSeconds uses scaled time and would never finish while timeScale is 0, so in that
        // case the wait is measured with realtimeSinceStartup once per frame.
        if (Math.Abs(Time.timeScale) > 0.0001f)
        {
            yield return new WaitForSeconds(Delay);
        }
        else
        {
            float startTime = Time.realtimeSinceStartup;

            while (Time.realtimeSinceStartup - startTime < Delay)
            {
                yield return new WaitForEndOfFrame();
            }
        }

        // m_disabled stays set through the 0.3 s cooldown, while s_alreadyUsed also blocks every
        // button.
        m_disabled = true;
        Execute(true);
        m_isDelaying = false;
        if (Math.Abs(Time.timeScale) > 0.001f)
        {
            yield return new WaitForSeconds(0.3f);
        }
        else
        {
            float startTime = Time.realtimeSinceStartup;

            while (Time.realtimeSinceStartup - startTime < 0.3f)
            {
                yield return new WaitForEndOfFrame();
            }
        }
        s_alreadyUsed = false;
        m_disabled = false;
    }

    public bool isEnabled
    {
        get
        {
            // Needs both this behaviour and its collider enabled; a missing collider counts as
            // disabled.
            if (!enabled) return false;
            Collider c = collider;
            return c && c.enabled;
        }
        set { enabled = value; }
    }

    public void UpdateColor(bool shouldBeEnabled, bool immediate)
    {
        if (DisableColor)
        {
            return;
        }

        if (tweenTarget)
        {
            if (!mStarted)
            {
                mStarted = true;
                Init();
            }

            Color c = shouldBeEnabled ? defaultColor : disabledColor;

            if (ApplyOnChildren)
            {
                UIWidget[] widgets = tweenTarget.GetComponentsInChildren<UIWidget>();

                foreach (UIWidget w in widgets)
                {
                    TweenColor tc = TweenColor.Begin(w.gameObject, 0.15f, c);
                    // Immediate mode sets the final colour and stops the tween, so the change
                    // appears without a fade.
                    if (immediate)
                    {
                        tc.color = c;
                        tc.enabled = false;
                    }
                }
            }
            else
            {
                TweenColor tc = TweenColor.Begin(tweenTarget, 0.15f, c);
                if (immediate)
                {
                    tc.color = c;
                    tc.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Clears the shared press lock and this button's cooldown flag.
    /// </summary>
    internal void Reset()
    {
        s_alreadyUsed = false;
        m_disabled = false;
    }
}
