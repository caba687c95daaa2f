using System;
using System.Collections.Generic;
using System.IO;
using PathologicalGames;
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
		return Output(() => Do(_commands));
	}

	protected static string Output(Action _run)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			_run();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	// The zombies out now, in the order they were spawned.
	protected static List<EnemyHealth> Zombies()
	{
		List<EnemyHealth> zombies = new List<EnemyHealth>();
		foreach (Transform zombie in PoolManager.Pools["Enemy"])
			zombies.Add(zombie.GetComponent<EnemyHealth>());
		return zombies;
	}

	protected static GameManager Game
	{
		get { return Find<GameManager>("GameManager"); }
	}

	protected static T Find<T>(string _name) where T : Component
	{
		return GameObject.Find(_name).GetComponent<T>();
	}

	// Runs frames until the condition holds, for at most the seconds given.
	protected static void WaitUntil(Func<bool> _condition, float _seconds)
	{
		for (int frame = 0; frame < _seconds * 50 && !_condition(); frame++)
			Engine.Frame();
		Assert.True(_condition());
	}

	// The stick pushed toward a point until the player stands on it.
	protected static void WalkTo(Vector3 _point)
	{
		Transform player = GameObject.Find("Player").transform;
		Vector3 way = _point - player.position;
		way.y = 0f;
		Do("axis Horizontal " + way.x / way.magnitude, "axis Vertical " + way.z / way.magnitude);
		WaitUntil(() => Vector3.Distance(player.position, _point) < 0.2f, way.magnitude / 5f);
		Do("axis Horizontal 0", "axis Vertical 0");
	}

	protected static string Text(string _name)
	{
		return Find<Text>(_name).text;
	}
}
