using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test launches the example's viewer in a fresh engine, with its own data folder, and reads
// what the scripts and stand-ins print. No script may throw.
public abstract class ViewerTest : IDisposable
{
	readonly TextWriter m_Console = Console.Out;
	readonly StringWriter m_Output = new StringWriter();
	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "viewer-test-" + Guid.NewGuid().ToString("N"));

	protected ViewerTest ()
	{
		Console.SetOut(m_Output);
		Application.internetReachability = NetworkReachability.NotReachable;
	}

	public void Dispose ()
	{
		Console.SetOut(m_Console);
		Exception[] thrown = Host.Exceptions.ToArray();
		Host.Reset();
		if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
		Assert.Empty(thrown);
	}

	protected string Output { get { return m_Output.ToString(); } }
	protected void ClearOutput () { m_Output.GetStringBuilder().Clear(); }
	protected int Count (string text) { return System.Text.RegularExpressions.Regex.Matches(Output, System.Text.RegularExpressions.Regex.Escape(text)).Count; }

	protected void Launch (RuntimePlatform platform = RuntimePlatform.Android, int width = 1024, int height = 768)
	{
		Viewer.Launch(platform, width, height, DataPath);
	}

	// the splash, then the viewer's scene with its start animation played; change runs on the built
	// scene before it wakes
	protected void Scene (RuntimePlatform platform = RuntimePlatform.Android, Action change = null, int width = 1024, int height = 768)
	{
		Launch(platform, width, height);
		Host.RegisterLevel(Viewer.Level, () => { Viewer.BuildScene(); if (change != null) change(); });
		Run("wait 5");
	}

	protected static void Run (params string[] commands)
	{
		foreach (string c in commands) Viewer.Command(c);
	}

	protected static GameObject Go (string name) { return Host.Find(name); }
	protected static T Get<T> (string name) where T : Component { return Go(name).GetComponent<T>(); }
	protected static float Alpha (string name) { return Go(name).renderer.material.color.a; }
}
