using UnityEngine;

/// <summary>
/// Localization listener script -- should be attached to a UIPopupList.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	/// <summary>
	/// Subscribe to the localization notification.
	/// </summary>

	void Start ()
	{
		mList = GetComponent<UIPopupList>();
		UpdateList();
		// The receiver is assigned after UpdateList, so the initial selection set there cannot
		// reach OnLanguageSelection.
		mList.eventReceiver = gameObject;
		// Called by name, so this string must match the handler method below.
		mList.functionName = "OnLanguageSelection";
	}

	/// <summary>
	/// Update the list of languages.
	/// </summary>

	void UpdateList ()
	{
		// If the localization instance or its language list is missing, the popup keeps whatever
		// items it already had.
		if (Localization.instance != null && Localization.instance.languages != null)
		{
			mList.items.Clear();

			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
			{
				TextAsset asset = Localization.instance.languages[i];
				// Null asset slots are skipped, so item positions may not match language indices.
				if (asset != null) mList.items.Add(asset.name);
			}

			mList.selection = Localization.instance.currentLanguage;
		}
	}

	/// <summary>
	/// Language selection event, coming from the UIPopupList.
	/// </summary>

	void OnLanguageSelection (string language)
	{
		if (Localization.instance != null)
			Localization.instance.currentLanguage = language;
	}
}
