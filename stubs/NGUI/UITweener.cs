// Replacement for NGUI's UITweener (NGUI can't be had here), written from what the game's scripts call:
// the base of the tweens, which run on real time unless told otherwise.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public bool ignoreTimeScale = true;

    private float m_elapsed;
    private float m_lastRealTime;

    // Puts the tween on the object, or restarts the one that is there.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>();
        if (tween == null) tween = go.AddComponent<T>();
        tween.duration = duration;
        tween.m_elapsed = 0f;
        tween.m_lastRealTime = Time.realtimeSinceStartup;
        tween.enabled = true;
        return tween;
    }

    void Update()
    {
        m_elapsed += ignoreTimeScale ? Time.realtimeSinceStartup - m_lastRealTime : Time.deltaTime;
        m_lastRealTime = Time.realtimeSinceStartup;
        float factor = duration > 0f ? Math.Min(m_elapsed / duration, 1f) : 1f;
        Sample(factor);
        if (factor >= 1f) enabled = false;
    }

    protected abstract void Sample(float factor);
}
