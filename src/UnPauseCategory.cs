/*
 * An audio event that unpauses the named category over the stored fade.
 */
using System;

[Serializable]
public class UnPauseCategory : BaseAudioEvent
{
	public string CategoryName;
	public float Fade;

	public override void Execute()
	{
		AudioController.UnpauseCategory(CategoryName, Fade);
	}
}
