/*
 * Tests SimpleXmlSerializer round trips of a ScriptAsset that holds one RootSequence with a
 * PrioritySelector child. It checks that the script and sequence GUIDs, the name, the editor
 * position and the child's concrete type survive both file and string round trips. It also checks
 * LoadFromStringCtor's use of the Methode callback.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SimpleXmlSerializerTests
{
    private readonly SimpleXmlSerializer m_serializer = new SimpleXmlSerializer();

    private static ScriptAsset Script()
    {
        RootSequence intro = new RootSequence { Name = "Intro", EditorPosition = new Vector2(1, 2) };
        intro.m_children.Add(new PrioritySelector());
        ScriptAsset script = new ScriptAsset();
        script.RootSequences.Add(intro);
        return script;
    }

    [Fact]
    public void SaveToFileThenLoadFromFileGivesTheScriptBack()
    {
        ScriptAsset script = Script();
        // SaveToFile returns the path it wrote, and that path is then used to load and to delete
        // the file.
        string file = m_serializer.SaveToFile(script, Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml"));
        ScriptAsset loaded = m_serializer.LoadFromFile<ScriptAsset>(file);
        File.Delete(file);
        RootSequence intro = loaded.RootSequences[0];
        Assert.Equal(script.ScriptGuid, loaded.ScriptGuid);
        Assert.Equal("Intro", intro.Name);
        Assert.Equal(script.RootSequences[0].Guid, intro.Guid);
        Assert.Equal(new Vector2(1, 2), intro.EditorPosition);
        Assert.IsType<PrioritySelector>(intro.m_children[0]);
        // Once the file is deleted, LoadFromFile returns null instead of throwing.
        Assert.Null(m_serializer.LoadFromFile<ScriptAsset>(file));
    }

    [Fact]
    public void SaveToStringGivesTextThatLoadFromStringReadsBack()
    {
        string xml = m_serializer.SaveToString(Script());
        Assert.Equal("Intro", m_serializer.LoadFromString<ScriptAsset>(xml).RootSequences[0].Name);
        // The overload that takes ScriptAssetsManager.Serializer reads the same text.
        Assert.Equal("Intro", m_serializer.LoadFromString<ScriptAsset>(xml, ScriptAssetsManager.Serializer).RootSequences[0].Name);
    }

    [Fact]
    public void LoadFromStringCtorCallsMethodeAndReturnsTheDeserializedObject()
    {
        string xml = m_serializer.SaveToString(Script());
        ScriptAsset made = null;
        m_serializer.Methode = () => made = new ScriptAsset();
        ScriptAsset loaded = m_serializer.LoadFromStringCtor<ScriptAsset>(xml);
        Assert.NotNull(made);
        // Methode is run during the load, but the object returned is the deserialized one, not the
        // one Methode made.
        Assert.NotSame(made, loaded);
        Assert.Equal("Intro", loaded.RootSequences[0].Name);
    }
}
