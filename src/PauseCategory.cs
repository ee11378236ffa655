/*
 * An audio event that pauses the named category over the stored fade.
 */
using System;

[Serializable]
public class PauseCategory : BaseAudioEvent
{
	public string CategoryName;
	public float Fade;

	public override void Execute()
	{
		AudioController.PauseCategory(CategoryName, Fade);
	}
}
