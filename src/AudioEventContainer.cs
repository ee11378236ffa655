/*
 * Holds a volume and a list of audio events, creating an empty list on enable if none exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AudioEventContainer : ScriptableObject
{
	public int Volume;

	public List<BaseAudioEvent> Events;

	public void OnEnable()
	{
		if (Events == null)
		{
			Events = new List<BaseAudioEvent>();
		}
		hideFlags = HideFlags.HideInHierarchy;
	}
}
