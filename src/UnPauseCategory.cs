using System;

[Serializable]
public class UnPauseCategory : BaseAudioEvent
{
	public string CategoryName;
	public float Fade;

	public UnPauseCategory()
	{
	}

	public override void Execute()
	{
		// Resumes a paused category, fading back in over Fade.
		AudioController.UnpauseCategory(this.CategoryName, this.Fade);
	}
}
