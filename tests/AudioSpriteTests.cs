/*
 * Checks two parts of the game through SceneTest's scene helpers. First, each kind of audio event,
 * run in turn, must leave its names and values in AudioController's static records. Second,
 * SpriteManager must build a sprite batch from a SpriteBatchInfos and find its elements either by
 * plain name or by a name with an addon property filled in. Manager builds the fixture that both
 * sprite tests share.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AudioSpriteTests : SceneTest
{
    /// <summary>
    /// Creates the event with ScriptableObject.CreateInstance and appends it to the container, so
    /// each event's index in Events follows the order of these calls; the test below runs the
    /// events by those indexes.
    /// </summary>
    private static T Event<T>(AudioEventContainer container) where T : BaseAudioEvent
    {
        T audioEvent = ScriptableObject.CreateInstance<T>();
        container.Events.Add(audioEvent);
        return audioEvent;
    }

    [Fact]
    public void EachAudioEventReachesAudioControllerWithItsNamesAndValues()
    {
        AudioEventContainer container = ScriptableObject.CreateInstance<AudioEventContainer>();
        // A new container is expected to come already hidden in the hierarchy.
        Assert.Equal(HideFlags.HideInHierarchy, container.hideFlags);
        Event<PlayAudioItem>(container).AudioItemName = "Theme";
        Event<StopAudioItem>(container).AudioItemName = "Theme";
        PauseCategory pause = Event<PauseCategory>(container);
        pause.CategoryName = "Music";
        pause.Fade = 1.5f;
        SetVolumeCategory volume = Event<SetVolumeCategory>(container);
        volume.CategoryName = "Music";
        volume.Volume = 0.25f;
        UnPauseCategory unpause = Event<UnPauseCategory>(container);
        unpause.CategoryName = "Music";
        unpause.Fade = 0.5f;
        Event<StopCategory>(container).CategoryName = "Voices";

        // Each Execute is checked before the next one runs, because the records are shared: the
        // stop at index 1 removes the item that the play at index 0 added, and the unpause at
        // index 4 removes the category that the pause at index 2 added.
        container.Events[0].Execute();
        Assert.Contains("Theme", AudioController.PlayingItems);
        container.Events[1].Execute();
        Assert.DoesNotContain("Theme", AudioController.PlayingItems);
        container.Events[2].Execute();
        Assert.Contains("Music", AudioController.PausedCategories);
        Assert.Equal(1.5f, AudioController.LastFade);
        container.Events[3].Execute();
        Assert.Equal(0.25f, AudioController.CategoryVolumes["Music"]);
        container.Events[4].Execute();
        Assert.DoesNotContain("Music", AudioController.PausedCategories);
        Assert.Equal(0.5f, AudioController.LastFade);
        container.Events[5].Execute();
        Assert.Contains("Voices", AudioController.StoppedCategories);
        // The stop event had no fade set, so its default of 0 replaces the 0.5 left by the
        // unpause.
        Assert.Equal(0f, AudioController.LastFade);
    }

    /// <summary>
    /// Builds a manager on a new object with one batch description, Units, holding one plain
    /// element and two manual elements. The plain element's UVs and trim feed the batch test; the
    /// manual elements' names carry the {hat} addon placeholder for the lookup test.
    /// </summary>
    private static SpriteManager Manager(Material material)
    {
        SpriteManager manager = new GameObject("Sprites").AddComponent<SpriteManager>();
        manager.SpritebatchInfos = new List<SpriteBatchInfos>
        {
            new SpriteBatchInfos
            {
                Name = "Units",
                Material = material,
                AllocBlockSize = 12,
                InitialRotation = new Vector3(90, 0, 0),
                Elements = new List<SpriteElement> { new SpriteElement { Name = "soldier", UVs = new Rect(0.25f, 0.5f, 0.25f, 0.5f), TrimRect = new Rect(0, 0, 32, 48), OriginalWidth = 64, OriginalHeight = 64 } },
                ManualElements = new List<SpriteElement> { new SpriteElement { Name = "{hat}_01" }, new SpriteElement { Name = "x{hat}_02" } }
            }
        };
        return manager;
    }

    [Fact]
    public void SpriteManagerMakesABatchAndAddsASpriteScaledByItsTrim()
    {
        Material material = new Material();
        SpriteBatchInfos units = Manager(material).CreateSpriteBatch("Units");
        SpriteBatch batch = units.SpriteBatch;
        Assert.Equal("Spritebatch : Units", batch.gameObject.name);
        Assert.Equal(0, batch.gameObject.layer);
        Assert.Same(material, batch.material);
        Assert.Equal(12, batch.allocBlockSize);
        // Quaternion defines no == here, so this uses the default struct equality; the expected
        // value comes from the same Euler call on the InitialRotation angles.
        Assert.Equal(Quaternion.Euler(new Vector3(90, 0, 0)), batch.cameraRotation);
        Sprite sprite = units.AddSprite(2, 3, "soldier", new Vector3(1, 2, 3));
        Assert.Same(sprite, Assert.Single(batch.Sprites));
        // The expected UV origin and size match the UVs rect: xMin and yMin give (0.25, 0.5), and
        // width and height give (0.25, 0.5).
        Assert.Equal(new Vector2(0.25f, 0.5f), sprite.LowerLeftUV);
        Assert.Equal(new Vector2(0.25f, 0.5f), sprite.UVDimensions);
        Assert.Equal(new Vector3(1, 2, 3), sprite.Position);
        // The expected size modifiers match the trim size over the original size: 32 / 64 = 0.5
        // across and 48 / 64 = 0.75 up.
        Assert.Equal(0.5f, sprite.SizeModifierX);
        Assert.Equal(0.75f, sprite.SizeModifierY);
        // SpriteManager.Instance is expected to be the manager made above. The overload that takes
        // a layer puts the new batch object on layer 8, while the call without one left it on
        // layer 0.
        Assert.Equal(8, SpriteManager.Instance.CreateSpriteBatch("Units", 8).SpriteBatch.gameObject.layer);
    }

    [Fact]
    public void ElementsAreFoundByNameOrByTheirAddonProperty()
    {
        // With hat set to red, a manual element's name is matched with {hat} replaced: {hat}_01
        // answers to red_01, and x{hat}_02 answers to xred_02.
        TexturesModifier.AddonProperties["hat"] = "red";
        SpriteBatchInfos units = Manager(null).GetSpriteBatchInfos("Units");
        Assert.Equal("soldier", units.GetElement("soldier").Name);
        Assert.Equal("{hat}_01", units.GetElement("red_01").Name);
        Assert.Equal("x{hat}_02", units.GetElement("xred_02").Name);
        // blue_01 matches nothing, since the addon value is red.
        SpriteElement missing = units.GetElement("blue_01");
        Assert.Null(missing);
        // red_02 matches no element either, because the only _02 name has an x in front. This
        // lookup logs an error naming the batch and the missing name.
        Assert.Contains("Error: [NONE] error : Units can't find red_02", Logged(() => units.GetElement("red_02")));
        // AddSprite gives null for an element that can't be found.
        Assert.Null(units.AddSprite(1, 1, "red_02", Vector3.zero));
        Assert.Equal(0, units.GetIndexByName("soldier"));
        // GetIndexByName finds soldier at index 0 of Elements but gives -1 for red_01, so the
        // addon-filled names of manual elements don't count here.
        Assert.Equal(-1, units.GetIndexByName("red_01"));
    }
}
