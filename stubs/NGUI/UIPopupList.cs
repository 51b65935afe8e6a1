// Stand-in for NGUI's UIPopupList and Localization: a list of items whose selection is reported
// to a receiver, and the current language chosen among the loaded language files.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";
	string mSelectedItem;

	/// <summary>Setting it sends functionName with the item to eventReceiver.</summary>
	public string selection
	{
		get { return mSelectedItem; }
		set
		{
			mSelectedItem = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) {
				eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

public class Localization : MonoBehaviour
{
	static Localization mInstance;

	public TextAsset[] languages;
	string mLanguage;

	public static Localization instance { get { return mInstance; } }

	void Awake ()
	{
		mInstance = this;
		if (mLanguage == null && languages != null && languages.Length > 0) mLanguage = languages[0].name;
	}

	/// <summary>Setting the name of one of the languages makes it current; other names are ignored.</summary>
	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			if (languages == null) return;
			foreach (TextAsset asset in languages) {
				if (asset != null && asset.name == value) mLanguage = value;
			}
		}
	}
}
