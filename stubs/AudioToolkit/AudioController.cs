// Stand-in for Audio Toolkit's AudioController: sound output is a device and the toolkit can't be
// had here, so nothing is heard. It keeps what it is asked, where a caller can read it back.
using System.Collections.Generic;

public static class AudioController
{
    public static readonly HashSet<string> PlayingItems = new HashSet<string>();
    public static readonly HashSet<string> PausedCategories = new HashSet<string>();
    public static readonly HashSet<string> StoppedCategories = new HashSet<string>();
    public static readonly Dictionary<string, float> CategoryVolumes = new Dictionary<string, float>();
    // The fade of the last category call.
    public static float LastFade;

    public static void Play(string audioItem)
    {
        PlayingItems.Add(audioItem);
    }

    public static void Stop(string audioItem)
    {
        PlayingItems.Remove(audioItem);
    }

    public static void PauseCategory(string category, float fadeOut)
    {
        PausedCategories.Add(category);
        LastFade = fadeOut;
    }

    public static void UnpauseCategory(string category, float fadeIn)
    {
        PausedCategories.Remove(category);
        LastFade = fadeIn;
    }

    public static void SetCategoryVolume(string category, float volume, float fade, bool realTime)
    {
        CategoryVolumes[category] = volume;
        LastFade = fade;
    }

    public static void StopCategory(string category, float fadeOut)
    {
        StoppedCategories.Add(category);
        LastFade = fadeOut;
    }
}
