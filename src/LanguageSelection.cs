using UnityEngine;

/// <summary>
/// This script allows you to choose language at run-time.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
    UIPopupList mList;
	
	/// <summary>
	/// Fill the list of options with available languages.
	/// </summary>
	
	void Start ()
    {
        mList = GetComponent<UIPopupList>();

		// The list is replaced only when translations exist; otherwise the items set in the
		// inspector are kept.
		if (Localization.instance != null && Localization.instance.languages != null && Localization.instance.languages.Length > 0)
		{
            mList.items.Clear();

			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
			{
				TextAsset asset = Localization.instance.languages[i];
			
				// Missing language assets are skipped, so the list can be shorter than the
				// languages array.
				if (asset != null)
				{
                    mList.items.Add(asset.name);
				}
			}

			// We want to select the current language
            mList.value = Localization.instance.currentLanguage;
		}

		// Notify the selection when the user changes a value
        EventDelegate.Add(mList.onChange, OnChange);
	}

	/// <summary>
	/// Change the language based on selection.
	/// </summary>

	void OnChange()
	{
		// UIPopupList.current is the list that raised the change.
		if (Localization.instance != null) Localization.instance.currentLanguage = UIPopupList.current.value;
	}
}
