/*
 * On click, optionally fades an overlay to zero alpha over 0.15 s and waits that long, then sets a
 * target object's active state to state.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
    public bool SelfOnly;
    public GameObject UnderTargetAnimation;
    public bool state = true;
	
	void Start()
	{
	}
	
	void OnClick ()
	{
		if (!enabled) return;
        UIButton Button = GetComponent<UIButton>();
        // A disabled UIButton on the same object also blocks activation.
        if (Button != null && !Button.isEnabled) return;

        StartCoroutine(Feedback());
	}

    IEnumerator Feedback()
    {
        if (UnderTargetAnimation != null)
        {
            TweenAlpha.Begin(UnderTargetAnimation, 0.15f, 0.0f);
            yield return new WaitForSeconds(0.15f);
        }
        
        // SelfOnly uses plain GameObject.SetActive; otherwise the NGUITools helper is used.
        if (SelfOnly)
        {
            if (target != null)
                target.SetActive(state);
            yield break;
        }
        
        if (target != null)
            NGUITools.SetActive(target, state);

        yield break;
    }
}
