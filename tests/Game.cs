/*
 * Construction sends Console.Out into a buffer that tests search for game messages, and Dispose
 * restores the console and fails the test if the engine logged any errors. Static helpers load a
 * scene by index, run game time, find components by object name and issue call commands through
 * Program.Execute.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SecPlayerPrefs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the player afresh: the engine cleared, the example's scenes registered.</summary>
public abstract class Game : IDisposable
{
	/// <summary>
	/// Holds everything printed since the test's constructor ran.
	/// </summary>
	protected readonly StringWriter console = new StringWriter();
	readonly TextWriter original = Console.Out;

	protected Game()
	{
		Console.SetOut(console);
		Engine.Reset();
		Scenes.Register();
	}

	public void Dispose()
	{
		Console.SetOut(original);
		Assert.Empty(Engine.errors);
	}

	protected static void Load(int scene)
	{
		SceneManager.LoadScene(scene);
		Engine.Step();
	}

	protected static void Wait(float seconds) { Engine.Run(seconds); }

	protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	protected static string Text(string name) { return Find<Text>(name).text; }

	protected static void Call(string target, string method, string argument = null)
	{
		Program.Execute(argument == null ? new[] { "call", target, method } : new[] { "call", target, method, argument });
	}
}
