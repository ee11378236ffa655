/*
 * Holds named sprite batch settings, maps sprite names to atlas UV regions and builds sprite
 * batches from those settings. SpriteManager keeps the settings list and a static instance.
 * CreateSpriteBatch finds settings by name, builds a GameObject with a SpriteBatch component from
 * them and stores that batch back in the settings. AddSprite then resolves an element and adds a
 * sprite to that batch, so CreateSpriteBatch must run first for those settings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using Debug = UnityEngine.Logger;


[Serializable]
public class SpriteBatchInfos
{
    public Material Material;
    /// <summary>
    /// Excluded from XML serialization because the batch is created at runtime by
    /// CreateSpriteBatch.
    /// </summary>
    [XmlIgnore]
    [HideInInspector]
    public SpriteBatch SpriteBatch;
    public string Name;
    public int AllocBlockSize = 30;
    public exAtlas Atlas;
    public bool ScreenCoordinates;
    public Vector3 InitialRotation;

    public List<SpriteElement> Elements;
    public List<SpriteElement> ManualElements;

    public List<AdditionnalAtlas> AdditionnalsAtlas;

   

    /// <summary>
    /// Returns the first exact match in Elements, then tries ManualElements after placeholder
    /// substitution, and logs and returns null if neither list has a match.
    /// </summary>
    public SpriteElement GetElement(string name)
    {
        if (Elements == null)
        {
            Debug.LogError("error : " + Name + " can't find " + name, LogLevel.Error, "NONE");
            return null;
        }

        foreach (var spriteElement in Elements)
        {
            if (spriteElement.Name == name)
                return spriteElement;
        }

        foreach (var element in ManualElements)
        {
            // A {addon} part is replaced by that add-on's property. If "hat" maps to "red",
            // "x{hat}_01" resolves to "xred_01".
            var newName = element.Name;
            var start = newName.IndexOf('{');
            var end = newName.IndexOf('}');
            // Only the first '{' and the first '}' are used, so a name holds at most one
            // placeholder.
            if (start > -1 && end > -1)
            {
                var addonName = newName.Substring(start + 1, end - (start + 1));
                var replaceByName = TexturesModifier.GetAddonProperty(addonName); 
                newName = newName.Substring(0, start) + replaceByName + newName.Substring(end + 1, newName.Length - (end + 1));
            }
            if (newName == name)
                return element;
        }

        Debug.LogError("error : " + Name + " can't find " + name, LogLevel.Error, "NONE");
        return null;
    }

    /// <summary>
    /// Searches Elements only, so names from ManualElements give -1.
    /// </summary>
    public int GetIndexByName(string textureName)
    {
        for (var i = 0; i < Elements.Count; i++)
        {
            if (Elements[i].Name == textureName)
                return i;
        }
        return -1;
    }

    public Sprite AddSprite(float width, float height,  string elementName, Vector3 position)
    {
        var element = GetElement(elementName);
        if (element == null)
        {
            return null;
        }

        // The sprite takes the element's UV origin (xMin, yMin) and its UV size.
        var sprite = SpriteBatch.AddSprite(width, height, new Vector2(element.UVs.xMin, element.UVs.yMin), new Vector2(element.UVs.width, element.UVs.height), position, false);
        // The size modifier is the trimmed size over the original size, so a 50-wide trim of a
        // 100-wide image gives modX 0.5.
        var modX = element.TrimRect.width / element.OriginalWidth;
        var modY = element.TrimRect.height / element.OriginalHeight;
        sprite.SetSizeModifier(modX, modY);
        return sprite;
    }
}

[Serializable]
public class AdditionnalAtlas
{
    public exAtlas Atlas;
    public Vector2 PositionOffset;
}

[Serializable]
public class SpriteElement
{
    public string Name;
    public Rect UVs;
    public Rect TrimRect;
    public int OriginalWidth, OriginalHeight;
}

public class SpriteManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before Awake and after destruction.
    /// </summary>
    public static SpriteManager Instance;

    public List<SpriteBatchInfos> SpritebatchInfos;

    private List<SpriteBatch> m_spriteBatchs;

    void OnDestroy()
    {
        Instance = null;
        SpritebatchInfos = null;
    }

    void Awake()
    {
        Instance = this;
    }

	// create a sprite batch
    public SpriteBatchInfos CreateSpriteBatch(string spriteBatchName, int layer = -1)
    {
        if (m_spriteBatchs == null)
            m_spriteBatchs = new List<SpriteBatch>();

        // Unknown names return null before any GameObject is created.
        var spriteBatchInfos = GetSpriteBatchInfos(spriteBatchName);
        if (spriteBatchInfos == null)
            return null;

        var go = new GameObject("Spritebatch : " + spriteBatchName);
        // A layer of -1 means the "Default" layer.
        go.layer = layer == -1 ? LayerMask.NameToLayer("Default") : layer;
        var spriteBatch = go.AddComponent<SpriteBatch>();
        spriteBatch.material = spriteBatchInfos.Material;
        spriteBatch.allocBlockSize = spriteBatchInfos.AllocBlockSize;
        spriteBatch.cameraRotation = Quaternion.Euler(spriteBatchInfos.InitialRotation);
        m_spriteBatchs.Add(spriteBatch);
        // Calling this again for the same name creates a new batch and replaces this reference.
        spriteBatchInfos.SpriteBatch = spriteBatch;

        return spriteBatchInfos;
    }

    public SpriteBatchInfos GetSpriteBatchInfos(string spriteBatchName)
    {

        // Returns the first settings entry whose Name matches exactly, or null when none does.
        foreach (var batchInfos in SpritebatchInfos)
        {
            if (spriteBatchName == batchInfos.Name)
            {
                return batchInfos;
            }
        }
        return null;
    }
}
