/*
 * An audio event that stops the named category, passing a zero fade.
 */
using System;

[Serializable]
public class StopCategory : BaseAudioEvent
{
	public string CategoryName;

	public override void Execute()
	{
		AudioController.StopCategory(CategoryName, 0f);
	}
}
