/*
 * Holds a deserialized script and caches loaded scripts by resource name. Precache trims the name
 * and returns a cached entry if one exists. Otherwise it loads a TextAsset from Resources and
 * deserializes it with the shared XmlSerializer. A missing resource is logged, returns null and is
 * not cached, so later calls retry the load.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Object = UnityEngine.Object;

[Serializable]
public class ScriptAsset
{
    public List<BehaviorNode> Actions;
    public List<RootSequence> RootSequences;

    public string ScriptGuid = Guid.NewGuid().ToString();

    public ScriptAsset()
    {
        Actions = new List<BehaviorNode>();
        RootSequences = new List<RootSequence>();
    }
}

[Serializable]
public static class ScriptAssetsManager
{
    public static XmlSerializer Serializer;
    private static Dictionary<string, ScriptAsset> m_scriptAssets;

    static ScriptAssetsManager()
    {
        m_scriptAssets = new Dictionary<string, ScriptAsset>();
        Serializer = new XmlSerializer(typeof(ScriptAsset));
    }

    public static void Precache()
    {
        Precache("SquadFollowPlayer");
    }

    private static void PrecacheAssets(string letter, int firstIndex, int incrementIndexStart, int max)
    {
        for (int i = incrementIndexStart; i <= max; i++)
        {
            Precache("Move_" + letter + "_" + firstIndex + "_" + i);
        }
    }

    public static ScriptAsset GetScript(string assetName)
    {
        ScriptAsset script;
        if (m_scriptAssets.TryGetValue(assetName, out script))
        {
            return script;
        }
        // try to precache
        UnityEngine.Logger.LogError("script " + assetName + " not precached");
        // GetScript looks up the untrimmed name while Precache trims it, so a padded name misses
        // here, logs an error, and then resolves to the trimmed entry.
        return Precache(assetName);
    }

    public static ScriptAsset Precache(string assetName)
    {
        assetName = assetName.Trim();
        ScriptAsset script;
        if (m_scriptAssets.TryGetValue(assetName, out script))
        {
            return script;
        }

        var textAsset = UnityEngine.Resources.Load(assetName) as UnityEngine.TextAsset;
        if (textAsset == null)
        {
            UnityEngine.Logger.LogError("can't find " + assetName);
            return null;
        }

        SimpleXmlSerializer ser = new SimpleXmlSerializer();
        script = ser.LoadFromString<ScriptAsset>(textAsset.text, Serializer);

        // Add would throw on a duplicate key, but the lookup above rules that out for the trimmed
        // name.
        m_scriptAssets.Add(assetName, script);
        return script;
    }
}
