// Replacement for NGUI's Localization (NGUI can't be had here), written from what the game's scripts call:
// the language assets and the one in use.
using UnityEngine;

public class Localization : MonoBehaviour
{
    public static Localization instance;

    public TextAsset[] languages;
    private string m_language;

    void Awake()
    {
        instance = this;
    }

    // Setting it selects the language asset of that name; a name with no asset is ignored.
    public string currentLanguage
    {
        get { return m_language; }
        set
        {
            if (languages == null) return;
            foreach (TextAsset asset in languages)
            {
                if (asset != null && asset.name == value) m_language = value;
            }
        }
    }
}
