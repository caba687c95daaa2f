using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnitySampleAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the program's own scenes from a clean save, as a player types commands.
public abstract class Play
{
	protected Play()
	{
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.seed = 7;
		Program.Start();
		Do("up Fire1", "axis Horizontal 0", "axis Vertical 0");
	}

	protected static void Do(params string[] _commands)
	{
		foreach (string command in _commands)
			Program.Command(command);
	}

	// What the program prints while the commands run.
	protected static string Output(params string[] _commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Do(_commands);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	protected static T Find<T>(string _name) where T : Component
	{
		return GameObject.Find(_name).GetComponent<T>();
	}

	protected static string Text(string _name)
	{
		return Find<Text>(_name).text;
	}
}
