using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test opens the level scene afresh in the engine stand-in and reads what it prints.</summary>
public abstract class SceneTest
{
	protected LevelScene s;
	protected StringWriter log;

	protected SceneTest() { Open(null); }

	protected LevelManager lm { get { return s.Manager; } }

	protected void Open(Action<LevelScene> setup)
	{
		Engine.Reset();
		Console.SetOut(log = new StringWriter());
		LevelScene.Open(setup);
		s = LevelScene.Current;
	}

	protected static void Play(float seconds) { LevelScene.Play(seconds); }

	/// <summary>Puts the player at x, z and runs a frame of physics there.</summary>
	protected void Walk(float x, float z)
	{
		s.Player.transform.position = new Vector3(x, 0, z);
		Play(0.1f);
	}
}
