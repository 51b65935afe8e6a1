// Drives the example's host as a player would: typed commands, and the screen as `show` prints it.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
	/// <summary>From the play screen into the first frames of a wave.</summary>
	public const string StartWave = "wait 5.5\npress PlayTheGame\nwait 4";
	/// <summary>A saved Short Sword of damage 99 and speed 14, which fells any enemy in a strike or two.</summary>
	public const string Strong = "ws00=210991400";

	readonly string prefs = Path.GetTempFileName();
	readonly StringWriter output = new StringWriter();
	public GameHost Host;

	/// <summary>Starts the scene on a fresh phone whose saved values are the given KEY=VALUE numbers (floats have a point).</summary>
	public Play (string scene, params string[] saved)
	{
		File.WriteAllLines(prefs, Array.ConvertAll(saved, s => s.Replace("=", s.Contains(".") ? "=f:" : "=i:")));
		Start(scene);
	}

	/// <summary>Quits and starts the scene again with the same saved values, as a new run of the program.</summary>
	public void Start (string scene)
	{
		UnityEngine.Random.seed = 7;
		GameManager.soundIsActive = true;
		Host = new GameHost(prefs, output);
		Host.Start(scene);
	}

	public string Scene { get { return UnityEngine.Hosting.Host.CurrentScene; } }

	/// <summary>Runs the commands, one a line, and returns what they printed.</summary>
	public string Do (string commands)
	{
		output.GetStringBuilder().Clear();
		foreach (string line in commands.Split('\n')) Host.Execute(line);
		return output.ToString();
	}

	public T Get<T> (string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>The scene's player.</summary>
	public static Player Hero { get { return GameObject.Find("Player").GetComponent<Player>(); } }

	/// <summary>The scene's game manager.</summary>
	public static GameManager Manager { get { return GameObject.Find("GameManager").GetComponent<GameManager>(); } }

	public string TapNear (Vector3 point, float dx, float dz)
	{
		return Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "tap {0} {1}", point.x + dx, point.z + dz));
	}

	/// <summary>Slides the player to the floor point, a step at a time while it is off screen.</summary>
	public void WalkTo (Vector3 point)
	{
		for (int i = 0; i < 12; i++) {
			Vector3 from = Hero.transform.position, to = new Vector3(point.x, from.y, point.z);
			if (Vector3.Distance(from, to) < 0.05f) return;
			Vector3 step = Vector3.Distance(from, to) > 1 ? from + (to - from).normalized : to;
			TapNear(step, 0, 0);
			Do("wait 0.5");
		}
	}

	/// <summary>Strikes whatever enemy comes near, and rages when the bar is full, until the condition holds; false if it never did.</summary>
	public bool Fight (Func<bool> until, float seconds)
	{
		for (float waited = 0; waited < seconds; waited += 0.2f) {
			if (until()) return true;
			GameObject near = null;
			foreach (GameObject go in UnityEngine.Hosting.Host.SceneObjects) {
				Vector2 screen;
				if (near == null && go.active && go.CompareTag("Enemy") && go.GetComponent<Enemy>() != null && go.collider.enabled
					&& Vector3.Distance(go.transform.position, Hero.transform.position) < 2.5f && Host.Touchable(go.name, out screen) == go) near = go;
			}
			if (Do("show").Contains("fill RageBar: 1.00")) Do("tap Player");
			Do(near != null ? "tap " + near.name + "\nwait 0.2" : "wait 0.2");
		}
		return until();
	}

	public int Count (string name)
	{
		int count = 0;
		foreach (GameObject go in UnityEngine.Hosting.Host.SceneObjects) {
			if (go.active && go.name == name) count++;
		}
		return count;
	}

	/// <summary>A script's private state, read to check what the screen doesn't show.</summary>
	public static T Field<T> (object owner, string name)
	{
		return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(owner);
	}

	/// <summary>Waits until `tap NAME` would touch an object of that name within the distance of the player.</summary>
	public GameObject Approach (string name, float distance)
	{
		Transform player = Hero.transform;
		for (int i = 0; i < 300; i++) {
			Vector2 screen;
			GameObject go = Host.Touchable(name, out screen);
			if (go != null && Vector3.Distance(go.transform.position, player.position) < distance) return go;
			Do("wait 0.1");
		}
		throw new Exception("No " + name + " came near the player.");
	}

	public void Dispose () { File.Delete(prefs); }
}
