// Plays the example's scenes in-process as a player would, through its commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Player
{
	public static StringWriter Log;

	/// <summary>A new launch: what a new process starts with, the menu loaded.</summary>
	public static void Boot(params string[] commands)
	{
		Console.SetOut(Log = new StringWriter());
		Global.TrainSelect = 0;
		Global.right = false;
		typeof(Control).GetField("moneyZeroCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		Program.Boot(1);
		Do(commands);
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Program.Command(command);
	}

	public static bool RunUntil(Func<bool> done, int frames)
	{
		for (int i = 0; i < frames && !done(); i++)
			Program.Command("run 1");
		return done();
	}

	/// <summary>Loads the game with a score to spare and opens the throttle fully.</summary>
	public static void Drive()
	{
		Boot();
		PlayerPrefs.SetInt("Score", 100000);
		Do("load Game", "slider AccelerationSlider 2.5");
	}

	/// <summary>Runs frames until the head car has gone round the loop n times.</summary>
	public static bool RunLaps(int n, Action eachFrame = null)
	{
		int laps = 0, last = Head.i;
		return RunUntil(() =>
		{
			eachFrame?.Invoke();
			laps += Head.i < last ? 1 : 0;
			last = Head.i;
			return laps == n;
		}, 8000);
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static string Text(string name) { return Find(name).GetComponent<Text>().text; }
	public static int Score { get { return PlayerPrefs.GetInt("Score"); } }
	public static trainCar Head { get { return Find("PLAYER").GetComponent<trainCar>(); } }

	public static float Gap(string a, string b)
	{
		return Vector3.Distance(Find(a).transform.position, Find(b).transform.position);
	}

	/// <summary>Creeps up to the platform and stops with the head at its end.</summary>
	public static void StopAtStation()
	{
		Do("slider AccelerationSlider -1.5");
		Assert.True(RunUntil(() => Control.Stantion, 2000));
		Do("slider AccelerationSliderOUT -2.5", "slider BreackSliderOUT 5");
		Assert.True(RunUntil(() => Train.Instance.speed < 0.5f, 500));
	}
}
