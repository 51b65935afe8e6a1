// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UIFilledSprite) and NGUITools:
// the state the game's scripts set and read; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
}

public class UIFilledSprite : UISprite
{
	float fill = 1f;

	/// <summary>Kept within 0..1.</summary>
	public float fillAmount
	{
		get { return fill; }
		set { fill = Mathf.Clamp01(value); }
	}
}

public static class NGUITools
{
	/// <summary>Activates or deactivates the object and all its children.</summary>
	public static void SetActive (GameObject go, bool state)
	{
		go.SetActiveRecursively(state);
	}
}
