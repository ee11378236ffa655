// Plays the engine's part for the game's scripts: makes the objects a scene would hold, sets what
// the inspector would set, plays frames through the engine stand-in and sends the presses, clicks,
// drags and keys that NGUI's UICamera would send, then prints what came of each.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Every section wires objects by hand as the inspector would, and all sections run in one process,
/// so they share static state such as FB.Requests, FB.IsLoggedIn and AudioController's sets.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each frame passes 0.1f to Engine.PlayFrame, so Frames(5) steps 0.5 of frame time; the
    /// sections below count their waits in these steps.
    /// </summary>
    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.PlayFrame(0.1f);
    }

    // A menu button: a label, the collider that UIButton needs to be enabled, and the button.
    private static GameObject Button(string name)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<UILabel>();
        go.AddComponent<Collider>();
        go.AddComponent<UIButton>();
        return go;
    }

    public static int Main()
    {
        // Made first, because their Awake methods set the static Instance fields that the scripts
        // made later look up.
        new GameObject("NetworkWrapper").AddComponent<NetworkWrapper>();
        new GameObject("MenusManager").AddComponent<MenusManager>();
        new GameObject("AIManager").AddComponent<AIManager>();

        GameObject login = Button("Login");
        FacebookLoginButton loginButton = login.AddComponent<FacebookLoginButton>();
        loginButton.LoginButton = login;
        // OnClickNotified is wired to onClick here by hand, in place of the inspector.
        login.GetComponent<UIButton>().onClick.Add(new EventDelegate(loginButton.OnClickNotified));
        Frames(1);
        login.SendMessage("OnPress", true);
        // FB answers a login on the frame after the call, so this frame is what sets FB.IsLoggedIn
        // before it is printed.
        Frames(1);
        Console.WriteLine("Login button pressed: logged in " + FB.IsLoggedIn + ", caption " + login.GetComponent<UILabel>().text);
        // No frame follows this second press, so any FB answer it queues has not yet run when the
        // next line prints.
        login.SendMessage("OnPress", true);
        Console.WriteLine("Login button pressed again: logged in " + FB.IsLoggedIn + ", caption " + login.GetComponent<UILabel>().text);

        GameObject feed = Button("Share");
        feed.AddComponent<FacebookFeedButton>().FeedButton = feed;
        Frames(1);
        feed.SendMessage("OnClick");
        // Three frames leave room for the button's work and for FB's next-frame answer before the
        // request is read.
        Frames(3);
        // The newest entry of FB.Requests is taken; with no request recorded, index Count - 1 is
        // -1 and the lookup throws.
        FB.Request post = FB.Requests[FB.Requests.Count - 1];
        // The image field holds the byte[] that WWWForm.AddBinaryData stored; the cast throws if
        // it holds a string from AddField instead.
        Console.WriteLine("Feed button clicked: " + post.Method + " " + post.Query + " with a " + ((byte[])post.Fields["image"]).Length + "-byte PNG as image and a message");

        GameObject play = Button("Play");
        UIButton playButton = play.GetComponent<UIButton>();
        // Delay is set here in place of the inspector; 0.5 s is five of the 0.1 steps.
        playButton.Delay = 0.5f;
        int clicks = 0;
        playButton.onClick.Add(new EventDelegate(() => clicks++));
        play.SendMessage("OnPress", true);
        Frames(1);
        Console.WriteLine("Delayed button pressed: bumped to scale " + play.transform.localScale.x + ", clicks " + clicks);
        // With the frame above, this makes six frames, 0.6 of frame time, which is past the 0.5
        // Delay.
        Frames(5);
        Console.WriteLine("Delayed button after 0.6 s: clicks " + clicks);

        GameObject optionsPanel = new GameObject("Options panel");
        // Starts inactive, so the printout shows whether the key press changed it.
        optionsPanel.SetActive(false);
        GameObject options = Button("Options");
        options.AddComponent<UIButtonActivate>().target = optionsPanel;
        options.AddComponent<UIButtonKeyBinding>().keyCode = KeyCode.Space;
        // A frame follows both the key down and the key up, so the two fall in separate frames.
        Engine.KeyDown(KeyCode.Space);
        Frames(1);
        Engine.KeyUp(KeyCode.Space);
        Frames(1);
        Console.WriteLine("Space pressed and released: options panel active " + optionsPanel.activeSelf);

        GameObject languages = new GameObject("Language");
        Localization localization = languages.AddComponent<Localization>();
        // Each asset's name is what currentLanguage is matched against, and each text holds one
        // Play entry.
        localization.languages = new[] { new TextAsset("Play=Play") { name = "English" }, new TextAsset("Play=Jouer") { name = "French" } };
        // Set after languages: the Localization setter ignores a name with no asset of that name,
        // and while languages is null it ignores every name.
        localization.currentLanguage = "English";
        languages.AddComponent<LanguageSelection>();
        Frames(1);
        UIPopupList popup = languages.GetComponent<UIPopupList>();
        // Setting value runs onChange with UIPopupList.current pointing at this list; setting the
        // same value again would run nothing.
        popup.value = "French";
        Console.WriteLine("Language popup lists " + string.Join(", ", popup.items) + "; French chosen: language " + Localization.instance.currentLanguage);

        GameObject content = new GameObject("Level list");
        MultipleUIDragPanelContents drag = content.AddComponent<MultipleUIDragPanelContents>();
        drag.HorizontaldraggablePanel = new GameObject("Worlds").AddComponent<UIDraggablePanel>();
        drag.VerticaldraggablePanel = new GameObject("Levels").AddComponent<UIDraggablePanel>();
        // The press comes before any OnDrag, as UICamera would send them.
        content.SendMessage("OnPress", true);
        // The first delta is mostly along x (30 against 4) and the second only along y, one drag
        // for each direction.
        content.SendMessage("OnDrag", new Vector2(30, 4));
        content.SendMessage("OnDrag", new Vector2(0, 40));
        Console.WriteLine("Dragged right then up: horizontal panel drags " + drag.HorizontaldraggablePanel.drags + ", vertical " + drag.VerticaldraggablePanel.drags);

        ScriptAssetsManager.Precache();
        ScriptAsset script = ScriptAssetsManager.GetScript("SquadFollowPlayer");
        BehaviorTree tree = new BehaviorTree(null, 0.5f);
        // The tree gets a Copy of each of the script's actions, not the asset's own nodes.
        foreach (BehaviorNode action in script.Actions) tree.AddChild(action.Copy());
        tree.AddRootSequence(new RootSequence { Name = "Intro" });
        BehaviorTree intro = tree.PlayRootSequence("Intro");
        // One frame lets AIManager tick the trees it holds and drop those that are Done.
        Frames(1);
        Console.WriteLine("Script SquadFollowPlayer loaded with " + script.RootSequences.Count + " root sequences; root sequence Intro played on AIManager: done " + intro.Done);

        EventsManager.Instance.RegisterEvent("Victory", parameter => Console.WriteLine("Event Victory played with " + parameter));
        EventsManager.Instance.PlayEvent("Victory", 3);

        AudioEventContainer audio = ScriptableObject.CreateInstance<AudioEventContainer>();
        PlayAudioItem music = ScriptableObject.CreateInstance<PlayAudioItem>();
        music.AudioItemName = "MenuMusic";
        SetVolumeCategory volume = ScriptableObject.CreateInstance<SetVolumeCategory>();
        volume.CategoryName = "Music";
        volume.Volume = 0.5f;
        audio.Events.Add(music);
        audio.Events.Add(volume);
        foreach (BaseAudioEvent audioEvent in audio.Events) audioEvent.Execute();
        // AudioController only records calls, so what the two events did is read back from
        // PlayingItems and CategoryVolumes; the "Music" lookup throws if no volume was set for it.
        Console.WriteLine("Audio events executed: playing " + string.Join(", ", AudioController.PlayingItems) + ", Music volume " + AudioController.CategoryVolumes["Music"]);

        SpriteManager sprites = new GameObject("SpriteManager").AddComponent<SpriteManager>();
        // The UVs cover a quarter of the atlas width and half its height from v 0.5; TrimRect is
        // 32 by 64 of the 64 by 64 original, half the width.
        SpriteElement soldier = new SpriteElement { Name = "soldier_01", UVs = new Rect(0, 0.5f, 0.25f, 0.5f), TrimRect = new Rect(0, 0, 32, 64), OriginalWidth = 64, OriginalHeight = 64 };
        // ManualElements is an empty list, not null; CreateSpriteBatch below finds this entry by
        // its Name "Units".
        sprites.SpritebatchInfos = new List<SpriteBatchInfos> { new SpriteBatchInfos { Name = "Units", Material = new Material(), Elements = new List<SpriteElement> { soldier }, ManualElements = new List<SpriteElement>() } };
        SpriteBatchInfos units = sprites.CreateSpriteBatch("Units");
        Sprite sprite = units.AddSprite(1, 2, "soldier_01", new Vector3(5, 0, 5));
        Console.WriteLine("Sprite batch " + units.SpriteBatch.gameObject.name + ": sprite at " + sprite.Position + ", UVs from " + sprite.LowerLeftUV + ", size factors " + sprite.SizeModifierX + " x " + sprite.SizeModifierY);

        // scores starts as null and is passed by ref, so the helper can hand back a new array each
        // call; index 1 below is the second value added, 20.
        int[] scores = null;
        ArrayHelper.AddArrayElement(ref scores, 10);
        ArrayHelper.AddArrayElement(ref scores, 20);
        ArrayHelper.AddArrayElement(ref scores, 30);
        ArrayHelper.DeleteArrayElement(ref scores, 1);
        Console.WriteLine("ArrayHelper: added 10, 20, 30 and deleted index 1: " + string.Join(", ", scores));

        LineNormal line = new LineNormal(Vector3.zero);
        // Ten points, one unit apart along x, follow the origin given to the constructor.
        for (int x = 1; x <= 10; x++) line.AddPoint(new Vector3(x, 0, 0));
        line.SpreadPoints(3);
        line.Shift(2);
        Console.WriteLine("LineNormal spread at 3 and shifted by 2: " + string.Join(" ", line.ToArray()) + ", length " + line.Length);

        // Listed with the larger PriorityOrder first, so the printout shows the order that Sort
        // gives from RootSequence's comparison.
        List<RootSequence> sequences = new List<RootSequence> { new RootSequence { Name = "Late", PriorityOrder = 2 }, new RootSequence { Name = "Early", PriorityOrder = 1 } };
        sequences.Sort();
        Console.WriteLine("EntityChild ordering by priority: " + sequences[0].Name + ", " + sequences[1].Name);

        SimpleXmlSerializer serializer = new SimpleXmlSerializer();
        // The path that SaveToFile returns is the one loaded and deleted; it lies in the system
        // temp folder.
        string file = serializer.SaveToFile(new ScriptAsset { RootSequences = sequences }, Path.Combine(Path.GetTempPath(), "example-script.xml"));
        ScriptAsset loaded = serializer.LoadFromFile<ScriptAsset>(file);
        // Deleted once loaded, before the names are read from the loaded object.
        File.Delete(file);
        Console.WriteLine("SimpleXmlSerializer saved and loaded a script with root sequences " + loaded.RootSequences[0].Name + ", " + loaded.RootSequences[1].Name);
        return 0;
    }
}
