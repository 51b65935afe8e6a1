// Drives the example's host as a player would: typed commands, and the screen as `show` prints it.
using System;
using System.IO;
using UnityEngine.Hosting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
	readonly string prefs = Path.GetTempFileName();
	readonly StringWriter output = new StringWriter();
	public readonly GameHost Host;

	public Play (string scene)
	{
		File.Delete(prefs);
		UnityEngine.Random.seed = 7;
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

	public void Dispose () { File.Delete(prefs); }
}
