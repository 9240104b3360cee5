using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The managers are singletons and the save is one file: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the start's scene on a save that the test writes, and runs commands as
/// the start reads them.
/// </summary>
static class Game
{
	public static Scene Load(params string[] save)
	{
		PlayerPrefs.DeleteAll();
		foreach (string pair in save) {
			string[] keyValue = pair.Split('=');
			if (keyValue[0] == "gold")
				PlayerPrefs.SetString(keyValue[0], keyValue[1]);
			else
				PlayerPrefs.SetInt(keyValue[0], int.Parse(keyValue[1]));
		}
		return Scene.Load();
	}

	// What the commands print.
	public static string Output(this Scene scene, params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			foreach (string command in commands)
				scene.Run(command);
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public static string Text(this Scene scene, string name, int child = -1)
	{
		Transform found = scene.Find(name);
		return (child < 0 ? found : found.GetChild(child)).GetComponent<Text>().text;
	}

	// The level slider of a shop slot (HULL, ITEM1, ...).
	public static float Level(this Scene scene, string slot)
	{
		return scene.Find(slot).GetChild(0).GetComponent<Slider>().value;
	}

	public static bool Active(this Scene scene, string name)
	{
		return scene.Find(name).gameObject.activeSelf;
	}
}
