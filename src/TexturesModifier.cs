using System.Collections.Generic;

public static class TexturesModifier
{
    /// <summary>
    /// The property chosen for each add-on, such as "red" for "hat"; the game fills it.
    /// </summary>
    public static Dictionary<string, string> AddonProperties = new Dictionary<string, string>();

    /// <summary>
    /// Null when no property is chosen for the add-on.
    /// </summary>
    public static string GetAddonProperty(string addon)
    {
        string property;
        AddonProperties.TryGetValue(addon, out property);
        return property;
    }
}
