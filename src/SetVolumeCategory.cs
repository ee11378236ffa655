/*
 * An audio event that sets the named category's volume over the stored fade.
 */
using System;

[Serializable]
public class SetVolumeCategory : BaseAudioEvent
{
	public string CategoryName;
	public float Volume;
	public float Fade;

	public override void Execute()
	{
		AudioController.SetCategoryVolume(CategoryName, Volume, Fade, true);
	}
}
