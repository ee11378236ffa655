using UnityEngine;

public static class GenericTool
{
    /// <summary>
    /// Scales the object from scale down to minScale and back within duration, on real time when
    /// ignoreTimeScale is set.
    /// </summary>
    public static void TweenBumpBounce(GameObject go, float duration, float scale, float minScale, bool ignoreTimeScale)
    {
        TweenScale tween = UITweener.Begin<TweenScale>(go, duration);
        tween.from = new Vector3(scale, scale, scale);
        tween.to = new Vector3(minScale, minScale, minScale);
        tween.bounce = true;
        tween.ignoreTimeScale = ignoreTimeScale;
    }
}
