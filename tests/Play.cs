using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean state and plays through the example host.</summary>
public abstract class Play : IDisposable
{
	protected readonly StringWriter log = new StringWriter();
	readonly TextWriter output = Console.Out;

	protected Play ()
	{
		Engine.Reset();
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		GooglePlayScores.best.Clear();
		GooglePlayScores.unlocked.Clear();
		Console.SetOut(log);
	}

	public void Dispose () { Console.SetOut(output); }

	protected static void Do (params string[] commands) { foreach (string c in commands) Host.Command(c); }

	protected static T Get<T> (string name) { return GameObject.Find(name).GetComponent<T>(); }

	protected static string Text (string name) { return Get<GUIText>(name).text; }

	protected static bool Shown (string name) { return GameObject.Find(name) != null; }

	/// <summary>From the launch through the garage's start button to the mode menu.</summary>
	protected static void ToMenu ()
	{
		Host.Start();
		Do("wait 3", "tap Starter", "wait 1");
	}

	protected static void ToRace (string mode)
	{
		ToMenu();
		Do("tap " + mode, "wait 0.2");
	}
}
