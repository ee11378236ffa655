using System;

[Serializable]
public class SetVolumeCategory : BaseAudioEvent
{
	public string CategoryName;
	public float Volume;
	public float Fade;

	public SetVolumeCategory()
	{
	}

	public override void Execute()
	{
		// Changes the category volume, fading over Fade; the final argument is always true.
		AudioController.SetCategoryVolume(this.CategoryName, this.Volume, this.Fade, true);
	}
}
