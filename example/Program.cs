// The start: Unity's part only. It loads scene 0 of the build settings (Scenes.cs), runs the player
// loop and reads typed commands that stand for the touch controls and the UI buttons.
using System;
using System.Globalization;
using SIS;
using UnityEngine;
using UnityEngine.UI;
using UnitySampleAssets.CrossPlatformInput;

public static class Program
{
	// The calls that scene 1's buttons make: a typed click reaches only these.
	static readonly string[] buttons = { "GameManager StartNight", "GameManager RewardedVideo", "GameManager UnityVideo",
		"GameManager RewardedInterstitial", "GameManager MoreApps", "GameManager moreApps", "GameManager CheckForFreeCoinAds",
		"IAPManager PurchaseProduct", "IAPManager SelectItem", "Player getHeal", "Player ChangeMediKitAmt", "Player Respawn",
		"Debug Reset", "Debug LevelUp" };

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Command(line);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("cannot read the command: " + line);
			}
		}
	}

	// Scene 0 loads scene 1 in its first frame; the next frame starts scene 1's scripts.
	public static void Start()
	{
		Engine.scenes.Clear();
		Engine.scenes.Add(Scenes.Loading);
		Engine.scenes.Add(Scenes.Farm);
		Application.LoadLevel(0);
		Engine.Frame();
		Engine.Frame();
	}

	public static void Command(string _line)
	{
		string[] words = _line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		switch (words[0])
		{
			case "wait":
				for (int frame = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 50); frame > 0; frame--)
					Engine.Frame();
				break;
			case "axis":
				CrossPlatformInputManager.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
				break;
			case "down":
				CrossPlatformInputManager.SetButtonDown(words[1]);
				break;
			case "up":
				CrossPlatformInputManager.SetButtonUp(words[1]);
				break;
			case "click":
				GameObject target = GameObject.Find(words[1]);
				if (Array.IndexOf(buttons, words[1] + " " + words[2]) < 0)
					Console.WriteLine("no such button: " + words[1] + " " + words[2]);
				else if (target == null)
					Console.WriteLine("no active object named " + words[1]);
				else if (words.Length < 4)
					target.SendMessage(words[2]);
				else
					target.SendMessage(words[2], int.TryParse(words[3], out int number) ? number : (object)words[3]);
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
	}

	// Every active Text, then the saved day, stars and coins and the hearts shown.
	static void Show()
	{
		foreach (GameObject gameObject in Engine.objects)
		{
			if (gameObject.activeInHierarchy && gameObject.GetComponent<Text>() != null)
				Console.WriteLine(gameObject.name + ": " + gameObject.GetComponent<Text>().text);
		}
		int hearts = 0;
		foreach (GameObject heart in GameObject.Find("Player").GetComponent<PlayerHealth>().uiHeart)
			hearts += heart.activeSelf ? 1 : 0;
		Console.WriteLine("saved day " + DBManager.GetPlayerData("day").AsInt + ", stars " + DBManager.GetPlayerData("stars").AsInt
			+ ", coins " + DBManager.GetFunds("coins") + ", hearts shown " + hearts);
	}
}
