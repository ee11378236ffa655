using System;

[Serializable]
public class PlayAudioItem : BaseAudioEvent
{
	public string AudioItemName;

	public PlayAudioItem()
	{
	}

	public override void Execute()
	{
		// Plays the audio item named by AudioItemName.
		AudioController.Play(this.AudioItemName);
	}
}
