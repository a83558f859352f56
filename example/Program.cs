// The start: a console program doing the Unity player's part. It registers the scenes of Scenes.cs
// and the "peoples" prefab, seeds Random (--seed N), loads scene 0, then runs the commands read from
// standard input, one a line: load <scene>, run <frames>, slider <object> <value>, show, and
// <Component>[.<k>].<Method> [number] to press the button wired to a public method.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
	public static void Main(string[] args)
	{
		int seed = Array.IndexOf(args, "--seed");
		Boot(seed >= 0 ? int.Parse(args[seed + 1]) : 0);
		string line;
		while ((line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Boot(int seed)
	{
		Engine.Reset(seed);
		Engine.AddScene("Menu", Scenes.Menu);
		Engine.AddScene("Game", Scenes.Game);
		Engine.AddScene("Ads", Scenes.Ads);
		Engine.AddPrefab("peoples", Scenes.Peoples());
		SceneManager.LoadScene(0);
		Command("");
	}

	public static void Command(string line)
	{
		string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length > 0)
			Engine.Guard(() => Do(words), line.Trim());
		// The player shows a loaded scene's first frame before it takes any input.
		if (Engine.Flush())
			Engine.Frame();
	}

	static void Do(string[] words)
	{
		if (words[0] == "load")
			SceneManager.LoadScene(words[1]);
		else if (words[0] == "run")
			for (int i = int.Parse(words[1]); i > 0; i--)
				Engine.Frame();
		else if (words[0] == "slider")
			Drag(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
		else if (words[0] == "show")
			Show();
		else
			Press(words);
	}

	static void Drag(string name, float value)
	{
		Slider slider = GameObject.Find(name)?.GetComponent<Slider>();
		if (slider == null || !slider.interactable)
			Console.WriteLine("no slider to drag: " + name);
		else
			slider.value = value;
	}

	static void Press(string[] words)
	{
		string[] parts = words[0].Split('.');
		int k = parts.Length == 3 ? int.Parse(parts[1]) : 0;
		MonoBehaviour target = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.GetType().Name == parts[0]).ElementAtOrDefault(k);
		MethodInfo method = parts.Length < 2 || target == null ? null : target.GetType().GetMethod(parts[parts.Length - 1]);
		if (method == null)
		{
			Console.WriteLine("no button for: " + words[0]);
			return;
		}
		object[] args = method.GetParameters().Select(p => Convert.ChangeType(words[1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		method.Invoke(target, args);
	}

	static void Show()
	{
		foreach (Text text in Object.FindObjectsOfType<Text>().Where(t => t.enabled))
			Console.WriteLine(text.name + ": " + text.text);
		foreach (TextMesh text in Object.FindObjectsOfType<TextMesh>())
			Console.WriteLine(text.name + ": " + text.text);
		GameObject head = GameObject.Find("PLAYER");
		if (head != null)
			Console.WriteLine("PLAYER at " + head.transform.position + ", waypoint " + head.GetComponent<trainCar>().i);
	}
}
