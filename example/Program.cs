// Starts one race with the PlayerPrefs given as key=value and plays it from the commands on
// standard input; see the README.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	static float number (string word)
	{
		// Invariant culture, so a dot is the decimal mark whatever the machine's locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
	
	static void Main (string[] args)
	{
		// Each argument is key=value; a value with a dot is stored as a float and any other as an
		// int, so a float pref must be written with a dot, as 90.0.
		foreach(string arg in args)
		{
			string[] pair = arg.Split('=');
			if(pair[1].Contains("."))
			{
				PlayerPrefs.SetFloat(pair[0], number(pair[1]));
			}
			else
			{
				PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
			}
		}
		
		Console.WriteLine("half_speed: " + race_scene.half_speed);
		race_scene scene = new race_scene();
		
		string line;
		while((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0)
			{
				continue;
			}
			
			string level = null;
			switch(words[0])
			{
				case "wait":
					// Only wait plays frames, so only it can end in a scene change.
					level = scene.wait(number(words[1]));
					break;
				case "speed":
					scene.speed = number(words[1]);
					break;
				case "drift":
					drift.drift_go = words[1] == "on";
					break;
				case "gate":
					// Without a number, the player drives through the gate it needs next.
					scene.gate(words.Length > 1 ? int.Parse(words[1]) : GUI_element.id_chec);
					break;
				case "bot":
					scene.bot(int.Parse(words[1]));
					break;
				case "tap":
					GUI.tap = new Vector3(number(words[1]), number(words[2]), 0);
					break;
				case "screen":
					Console.WriteLine(string.Join(Environment.NewLine, GUI.drawn));
					break;
				default:
					Console.WriteLine("unknown command: " + line);
					break;
			}
			
			if(level != null)
			{
				Console.WriteLine("scene: " + level);
				// map is the race scene itself, so a restart or replay starts a fresh race_scene;
				// any other scene ends the run.
				if(level != "map")
				{
					break;
				}
				scene = new race_scene();
			}
		}
		
		// Prints what the race left in PlayerPrefs for the chosen map.
		int map = PlayerPrefs.GetInt("indexMap");
		Console.WriteLine("money: " + PlayerPrefs.GetInt("money"));
		Console.WriteLine("your_time_race_" + map + ": " + PlayerPrefs.GetFloat("your_time_race_" + map));
		Console.WriteLine("your_position_" + map + ": " + PlayerPrefs.GetInt("your_position_" + map));
		Console.WriteLine("your_point_drift_" + map + ": " + PlayerPrefs.GetFloat("your_point_drift_" + map));
	}
}
