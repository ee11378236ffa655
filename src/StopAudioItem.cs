/*
 * An audio event that stops the audio item with the stored name.
 */
using System;

[Serializable]
public class StopAudioItem : BaseAudioEvent
{
	public string AudioItemName;

	public override void Execute()
	{
		AudioController.Stop(AudioItemName);
	}
}
