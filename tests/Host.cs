using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts and the stand-in keep static state: one test at a time, each from a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the example's scenes frame by frame, as the host does.
static class Host
{
	const float frame = 1 / 50f;

	public static void Load(string scene)
	{
		Common.GameMode = Common.EGameMode.FirstRun;
		GameManager.possibility = 0;
		GameManager.leaking = false;
		GameManager.sound = true;
		Engine.quitting = false;
		Input.axes.Clear();
		Scenes.Register();
		Application.LoadLevel(scene);
		Run(frame);
	}

	public static void Run(float seconds)
	{
		for (var i = 0; i < Math.Round(seconds / frame); i++) Engine.Step(frame);
	}

	// Runs frames until the condition holds, for at most the given seconds.
	public static bool Until(Func<bool> condition, float seconds)
	{
		for (var i = 0; (i < Math.Round(seconds / frame)) && !condition(); i++) Engine.Step(frame);
		return condition();
	}

	public static void Tap()
	{
		Input.mouseButtonDown = true;
		Engine.Step(frame);
	}

	public static void Steer(float horizontal, float vertical)
	{
		Input.axes["Horizontal"] = horizontal;
		Input.axes["Vertical"] = vertical;
	}

	public static GameObject Get(string name) { return Engine.objects.FirstOrDefault(o => o.name == name); }
	public static T Get<T>() where T : Component { return Engine.objects.Select(o => o.GetComponent<T>()).First(c => c is not null); }
	public static void Place(string name, float x, float z) { Get(name).transform.position = new Vector3(x, 0, z); }

	public static StringWriter Output()
	{
		var output = new StringWriter();
		Console.SetOut(output);
		return output;
	}
}
