/*
 * An audio event that plays the audio item with the stored name.
 */
using System;

[Serializable]
public class PlayAudioItem : BaseAudioEvent
{
	public string AudioItemName;

	public override void Execute()
	{
		AudioController.Play(AudioItemName);
	}
}
