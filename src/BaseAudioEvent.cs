/*
 * Base for audio events with a time offset, hidden from the hierarchy when enabled.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class BaseAudioEvent : ScriptableObject
{
	public float TimeOffset;

	public abstract void Execute();

	public void OnEnable()
	{
		hideFlags = HideFlags.HideInHierarchy;
	}
}
