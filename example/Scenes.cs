// The scene data the editor would hold: each builder creates the objects a scene's scripts
// reference, with the game's own components, and blank placeholders for the missing art.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Hosting;

public static partial class Scenes
{
	/// <summary>
	/// Each name maps to a builder below; GameHost.Start and Main pass these names to LoadScene.
	/// </summary>
	public static void Register ()
	{
		Host.RegisterScene("BadMinions", BadMinions);
		Host.RegisterScene("Intro", Intro);
		Host.RegisterScene("LoadingScreen", LoadingScreen);
		Host.RegisterScene("DemoJogo", DemoJogo);
		Host.RegisterScene("Final", Final);
		Host.RegisterScene("Credits", Credits);
	}

	// ---- helpers ----

	static GameObject Obj (string name, Vector3 position, GameObject parent = null)
	{
		// The position is set before parenting. Unity keeps the world position when a parent is
		// assigned, so every position passed to Obj is in world space.
		GameObject go = new GameObject(name);
		go.transform.position = position;
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	static GameObject MainCamera (string name, Vector3 position, Vector3 euler, GameObject parent = null)
	{
		GameObject go = Obj(name, position, parent);
		go.transform.eulerAngles = euler;
		// The MainCamera tag lets Camera.main find this object, which GameHost's OnScreen and Show
		// rely on for taps and music.
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		go.AddComponent<AudioSource>();
		return go;
	}

	/// <summary>A blank placeholder with a renderer whose colour is opaque black.</summary>
	static GameObject Plane (string name, Vector3 position, GameObject parent = null)
	{
		GameObject go = Obj(name, position, parent);
		go.AddComponent<Renderer>().material = new Material { name = name, color = new Color(0, 0, 0, 1) };
		return go;
	}

	static UILabel Label (string name, string text, Vector3 position, GameObject parent = null)
	{
		UILabel label = Obj(name, position, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static AudioClip Clip (string name) { return new AudioClip { name = name }; }

	/// <summary>A sound object: PlaySound with its clip on an AudioSource.</summary>
	static GameObject Sound (string name, GameObject parent = null)
	{
		GameObject go = Obj(name, Vector3.zero, parent);
		go.AddComponent<AudioSource>();
		PlaySound sound = go.AddComponent<PlaySound>();
		sound.maSound = Clip(name);
		sound.maVolume = 1f;
		return go;
	}

	static List<GameObject> Row (string prefix, int count, Vector3 start, Vector3 step)
	{
		List<GameObject> list = new List<GameObject>();
		// Each object sits one step further than the last: Row("CamPosition", 8, (0, 0, -100), (2,
		// 0, 0)) places CamPosition0 at x 0 through CamPosition7 at x 14.
		for (int i = 0; i < count; i++) list.Add(Plane(prefix + i, start + step * i));
		return list;
	}

	// ---- the short scenes ----

	static void BadMinions ()
	{
		MainCamera("Main Camera", new Vector3(0, 0, -10), Vector3.zero);
		Plane("Logo", new Vector3(0, 0, 1));
		GameObject fade = Plane("FadePlane", Vector3.zero);
		// Scaled to 20 by 20 so that it spans the view of the camera 10 units back.
		fade.transform.localScale = new Vector3(20, 20, 1);
		Obj("NewLogo", Vector3.zero).AddComponent<NewLogo>().fadePlane = fade;
	}

	/// <summary>The story runs before a camera on a rig (noIAmYourFather) that moves between the
	/// camera positions; the camera itself carries IntroManager, which tilts it.</summary>
	static void Intro ()
	{
		// The camera is a child of the rig at the same point, so whatever moves the rig carries
		// the camera with it.
		GameObject rig = Obj("CameraRig", new Vector3(0, 0, -100));
		GameObject cam = MainCamera("Main Camera", new Vector3(0, 0, -100), Vector3.zero, rig);
		IntroManager intro = cam.AddComponent<IntroManager>();
		intro.noIAmYourFather = rig;
		intro.camPositions = Row("CamPosition", 8, new Vector3(0, 0, -100), new Vector3(2, 0, 0));
		// The five stories hold 14 images in all. Story s starts at x = 2s - 4, giving -4, -2, 0,
		// 2 and 4, which line up with the chat positions below.
		int[] sizes = { 3, 4, 2, 3, 2 };
		List<GameObject>[] stories = new List<GameObject>[5];
		for (int s = 0; s < 5; s++) {
			stories[s] = Row("Story" + (s + 1) + "Image", sizes[s], new Vector3(s * 2 - 4, 0, 0), new Vector3(0.5f, 0, 0));
			foreach (GameObject image in stories[s]) image.transform.eulerAngles = new Vector3(90, 180, 0);
		}
		intro.story1Images = stories[0];
		intro.story2Images = stories[1];
		intro.story3Images = stories[2];
		intro.story4Images = stories[3];
		intro.story5Images = stories[4];
		intro.story1ChatPosition = Obj("Story1ChatPosition", new Vector3(-4, 1, 0));
		intro.story2ChatPosition = Obj("Story2ChatPosition", new Vector3(-2, 1, 0));
		intro.story2CharsPosition = Obj("Story2CharsPosition", new Vector3(-2, -1, 0));
		intro.story3ChatPosition = Obj("Story3ChatPosition", new Vector3(0, 1, 0));
		intro.story4ChatPosition = Obj("Story4ChatPosition", new Vector3(2, 1, 0));
		intro.story5ChatPosition = Obj("Story5ChatPosition", new Vector3(4, 1, 0));
		intro.story5CharPosition = Obj("Story5CharPosition", new Vector3(4, -1, 0));
		intro.creditsLabel = Label("CreditsLabel", "Art\nJane Doe", new Vector3(0, 3, 0));
		intro.skipLabel = Label("SkipLabel", "Tap twice to skip", new Vector3(0, -3, 0));
		// As the camera's child it sits 1 unit in front of it (z -99 against -100) and moves with
		// it.
		intro.fadePlane = Plane("FadePlane", new Vector3(0, 0, -99), cam);
		intro.hitSound = Sound("HitSound");
		intro.crowdSound = Sound("CrowdSound");
	}

	static void LoadingScreen ()
	{
		MainCamera("Main Camera", new Vector3(0, 0, -10), Vector3.zero);
		Label("LoadingLabel", "Loading...", Vector3.zero);
		Obj("LoadingScreen", Vector3.zero).AddComponent<LoadingScreen>();
	}

	/// <summary>The ending plays on the camera: the sprites slide in from their markers.</summary>
	static void Final ()
	{
		GameObject cam = MainCamera("Main Camera", new Vector3(0, 0, -10), Vector3.zero);
		Ending ending = cam.AddComponent<Ending>();
		// Fifteen sprites run from x -3.5 to 3.5 in steps of 0.5, and each marker sits 4 units
		// above its sprite.
		ending.spriteList = Row("EndingSprite", 15, new Vector3(-3.5f, 0, 0), new Vector3(0.5f, 0, 0));
		ending.spritePos = Row("EndingSpritePos", 15, new Vector3(-3.5f, 4, 0), new Vector3(0.5f, 0, 0));
		// One unit in front of the camera at z -10.
		ending.fadePlane = Plane("FadePlane", new Vector3(0, 0, -9));
		// Show skips this label while its text stays empty.
		ending.textLabel = Label("TextLabel", "", new Vector3(0, -2, 0));
		ending.gameMusic = Clip("GameMusic");
		ending.tremorSound = Sound("TremorSound");
	}

	static void Credits ()
	{
		MainCamera("Main Camera", new Vector3(0, 0, -10), Vector3.zero);
		Credits credits = Obj("Credits", Vector3.zero).AddComponent<Credits>();
		credits.artLabels = CreditLabels("Art", "Art", 7);
		credits.programmingLabels = CreditLabels("Programming", "Programming", 5);
		credits.musicLabels = CreditLabels("Music", "Music", 4);
		credits.spthxLabels = CreditLabels("SpecialThanks", "Special Thanks", 7);
		credits.betatstrsLabels = CreditLabels("BetaTesters", "Beta Testers", 3);
		// Each beta-tester line holds its names as a child, which Credits switches with the line.
		foreach (GameObject line in credits.betatstrsLabels) Label(line.name + "Names", "Tester", line.transform.position + new Vector3(0, -0.3f, 0), line);
		// A single line, so this stage shows only the title.
		credits.youLabels = CreditLabels("ThankYou", "Thank you for playing!", 1);
	}

	/// <summary>A stage's title, then one placeholder line a credit.</summary>
	static List<GameObject> CreditLabels (string key, string title, int count)
	{
		List<GameObject> labels = new List<GameObject>();
		for (int i = 0; i < count; i++) {
			// Index 0 holds the title, so CreditLabels("Art", "Art", 7) gives "Art" followed by
			// "Art credit 1" to "Art credit 6".
			string text = i == 0 ? title : title + " credit " + i;
			// Lines step down 0.6 from y 2: for seven lines, y runs 2, 1.4 … -1.6.
			labels.Add(Label(key + "Label" + i, text, new Vector3(0, 2 - i * 0.6f, 0)).gameObject);
		}
		return labels;
	}
}
