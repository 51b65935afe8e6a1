// The host's part: registers the scenes, runs frames of 1/30 s and turns typed commands into
// touches, tilts and NGUI button presses; `show` and `prefs` print what a player would see.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Hosting;

public class GameHost
{
	/// <summary>
	/// Every step the host runs lasts this long, so "wait 1" runs 30 frames.
	/// </summary>
	public const float FrameSeconds = 1f / 30f;

	readonly TextWriter output;

	/// <summary>
	/// Host state is reset and given this output and prefs path before Scenes.Register adds the
	/// scenes that Start can load.
	/// </summary>
	public GameHost (string prefsPath, TextWriter output)
	{
		this.output = output;
		Host.Reset();
		Host.Log = output;
		Host.PrefsPath = prefsPath;
		Scenes.Register();
	}

	public bool QuitRequested { get { return Host.QuitRequested; } }

	/// <summary>
	/// Main stops at once when this returns false.
	/// </summary>
	public bool Start (string scene) { return Host.LoadScene(scene); }

	/// <summary>Runs one typed command; a mistake is reported and changes nothing.</summary>
	public void Execute (string line)
	{
		// Splits on spaces and tabs, dropping empty entries, so "  tap   Coin " gives ["tap",
		// "Coin"] and a blank line does nothing.
		string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		float x, z;
		switch (words[0]) {
		case "wait":
			if (words.Length == 2 && TryNumber(words[1], out x)) Wait(x);
			else output.WriteLine("Usage: wait SECONDS");
			break;
		case "tap":
			// Three words that both parse as numbers tap the world point (x, 0, z). Any two-word
			// form is taken as an object name, even if the word looks like a number.
			if (words.Length == 3 && TryNumber(words[1], out x) && TryNumber(words[2], out z)) TapWorld(new Vector3(x, 0, z));
			else if (words.Length == 2) TapObject(words[1]);
			else output.WriteLine("Usage: tap NAME | tap X Z");
			break;
		case "swipe":
			Swipe();
			break;
		case "tilt":
			// The second number goes into the acceleration's y, so "tilt 0.5 -1" sets (0.5, -1,
			// 0).
			if (words.Length == 3 && TryNumber(words[1], out x) && TryNumber(words[2], out z)) Host.SetAcceleration(new Vector3(x, z, 0));
			else output.WriteLine("Usage: tilt X Y");
			break;
		case "press":
			if (words.Length == 2) Press(words[1]);
			else output.WriteLine("Usage: press BUTTON");
			break;
		case "select":
			// The item may contain spaces: "select Menu Two Words" joins everything from the third
			// word onward into "Two Words".
			if (words.Length >= 3) Select(words[1], string.Join(" ", words, 2, words.Length - 2));
			else output.WriteLine("Usage: select POPUP ITEM");
			break;
		case "show":
			Show();
			break;
		case "prefs":
			// Each value is printed without its first two characters.
			foreach (System.Collections.Generic.KeyValuePair<string, string> entry in PlayerPrefs.All) output.WriteLine(entry.Key + " = " + entry.Value.Substring(2));
			break;
		default:
			output.WriteLine("Unknown command: " + words[0] + " (wait, tap, swipe, tilt, press, select, show, prefs)");
			break;
		}
	}

	static bool TryNumber (string word, out float value)
	{
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	void Wait (float seconds)
	{
		// Rounded to whole frames, so "wait 0.01" (0.3 frames) runs none and "wait 1" runs 30. The
		// loop stops early once the game asks to quit.
		int frames = (int)Math.Round(seconds / FrameSeconds);
		for (int i = 0; i < frames && !Host.QuitRequested; i++) Host.Step(FrameSeconds);
	}

	/// <summary>A touch: one frame as it begins, one as it ends.</summary>
	void Touch (Vector2 screen)
	{
		Host.SetTouch(TouchPhase.Began, screen, new Vector2(0, 0));
		Host.Step(FrameSeconds);
		Host.SetTouch(TouchPhase.Ended, screen, new Vector2(0, 0));
		Host.Step(FrameSeconds);
		// Cleared after the Ended frame so that later frames see no touch.
		Host.ClearTouches();
	}

	/// <summary>A drag along the bottom edge of the screen, clear of what the scene shows.</summary>
	void Swipe ()
	{
		// Starts a quarter of the way across the screen and 4 pixels above the bottom edge. The
		// drag moves 60 pixels right over three frames.
		Vector2 start = new Vector2(Screen.width / 4, 4);
		Host.SetTouch(TouchPhase.Began, start, new Vector2(0, 0));
		Host.Step(FrameSeconds);
		Host.SetTouch(TouchPhase.Moved, start + new Vector2(60, 0), new Vector2(60, 0));
		Host.Step(FrameSeconds);
		Host.SetTouch(TouchPhase.Ended, start + new Vector2(60, 0), new Vector2(0, 0));
		Host.Step(FrameSeconds);
		Host.ClearTouches();
	}

	void TapWorld (Vector3 point)
	{
		Vector2 screen;
		if (OnScreen(point, out screen)) Touch(screen);
		else output.WriteLine("That point is not on screen.");
	}

	static bool OnScreen (Vector3 point, out Vector2 screen)
	{
		Camera cam = Camera.main;
		// With no main camera, every point maps to the screen's centre with z 1, so it always
		// counts as on screen.
		Vector3 p = cam != null ? cam.WorldToScreenPoint(point) : new Vector3(Screen.width / 2, Screen.height / 2, 1);
		screen = new Vector2(p.x, p.y);
		// z must be positive (in front of the camera), and points lying exactly on the screen's
		// edges still count.
		return p.z > 0 && p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height;
	}

	/// <summary>Touches the first object of that name whose collider (or a child's) is on screen.</summary>
	void TapObject (string name)
	{
		Vector2 screen;
		GameObject go = Touchable(name, out screen);
		if (go != null) Touch(screen);
		else output.WriteLine(GameObject.Find(name) != null ? name + " is not on screen." : "No active object named " + name + ".");
	}

	/// <summary>The object that `tap NAME` touches: the first active one of that name on screen.</summary>
	public GameObject Touchable (string name, out Vector2 screen)
	{
		screen = new Vector2(0, 0);
		foreach (GameObject go in Host.SceneObjects) {
			// Objects are tried in SceneObjects order, and inactive ones or other names are
			// skipped.
			if (!go.active || go.name != name) continue;
			Vector3 point = go.transform.position;
			foreach (Collider c in go.GetComponentsInChildren<Collider>()) {
				BoxCollider box = c as BoxCollider;
				// Only an enabled BoxCollider off layer 2 (Unity's Ignore Raycast layer) gives the
				// point. Other collider types are passed over, and with none the object's own
				// position is used.
				if (box != null && box.enabled && c.gameObject.layer != 2) {
					point = box.transform.position + box.center;
					break;
				}
			}
			// An off-screen match does not end the search, so a later object with the same name
			// can still be touched.
			if (OnScreen(point, out screen)) return go;
		}
		return null;
	}

	/// <summary>As NGUI's touch: OnPress down and up, then the button's message, while it is active and enabled.</summary>
	void Press (string name)
	{
		GameObject go = GameObject.Find(name);
		UIButton button = go != null ? go.GetComponent<UIButton>() : null;
		if (button == null) {
			output.WriteLine("No button named " + name + " on screen.");
			return;
		}
		if (!button.isEnabled) {
			output.WriteLine("Button " + name + " is disabled.");
			return;
		}
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		// One frame runs between the press going down and coming up.
		Host.Step(FrameSeconds);
		// If that frame deactivated the button, OnPress(false) is skipped, but OnClick is still
		// sent.
		if (go.active) go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
	}

	void Select (string name, string item)
	{
		GameObject go = GameObject.Find(name);
		UIPopupList list = go != null ? go.GetComponent<UIPopupList>() : null;
		if (list == null) {
			output.WriteLine("No popup list named " + name + " on screen.");
		} else if (!list.items.Contains(item)) {
			output.WriteLine(name + " has no item " + item + " (" + string.Join(", ", list.items) + ").");
		} else {
			// The selection setter sends the popup's function to its eventReceiver with the item.
			list.selection = item;
		}
	}

	/// <summary>The screen as text: scene, labels, fills, the tagged objects, popup selections, the music, then the sprites and buttons shown.</summary>
	public void Show ()
	{
		StringBuilder text = new StringBuilder("Scene: " + Host.CurrentScene + Environment.NewLine);
		StringBuilder sprites = new StringBuilder(), buttons = new StringBuilder();
		foreach (GameObject go in Host.SceneObjects) {
			if (!go.active) continue;
			UIButton button = go.GetComponent<UIButton>();
			// Buttons are listed with "(off)" when disabled and never as sprites. Filled sprites
			// are left out of the sprite list because they print as fills.
			if (button != null) buttons.Append(" " + go.name + (button.isEnabled ? "" : "(off)"));
			else if (go.GetComponent<UISprite>() != null && go.GetComponent<UIFilledSprite>() == null) sprites.Append(" " + go.name);
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.text.Length > 0) {
				text.Append("  label " + go.name + ": \"" + label.text.Replace("\n", " / ") + "\"");
				// Alpha is shown only below 0.99; otherwise the line just ends.
				text.AppendLine(label.alpha < 0.99f ? string.Format(CultureInfo.InvariantCulture, " (alpha {0:0.00})", label.alpha) : "");
			}
			UIFilledSprite fill = go.GetComponent<UIFilledSprite>();
			if (fill != null) text.AppendLine(string.Format(CultureInfo.InvariantCulture, "  fill {0}: {1:0.00}", go.name, fill.fillAmount));
			// Every tagged object prints with its world position, such as "Enemy Enemy001Body at
			// (0.0, 0.2, 0.0)".
			if (go.tag != "Untagged") text.AppendLine("  " + go.tag + " " + go.name + " at " + go.transform.position);
			UIPopupList popup = go.GetComponent<UIPopupList>();
			if (popup != null) text.AppendLine("  popup " + go.name + ": " + (popup.selection ?? "nothing chosen"));
		}
		AudioSource music = Camera.main != null ? Camera.main.GetComponent<AudioSource>() : null;
		// A silent camera source prints "music: none"; with no source on the main camera, nothing
		// is printed.
		if (music != null) text.AppendLine(music.isPlaying ? string.Format(CultureInfo.InvariantCulture, "  music: {0} (volume {1:0.00})", music.clip.name, music.volume) : "  music: none");
		if (sprites.Length > 0) text.AppendLine("  sprites:" + sprites);
		if (buttons.Length > 0) text.AppendLine("  buttons:" + buttons);
		// Everything is written in one go, with the sprite and button lists last.
		output.Write(text.ToString());
	}
}
