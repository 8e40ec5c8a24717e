// The engine's part for the race scene: builds the "map" scene as its inspector would, calls the
// scripts' messages and drives the cars through the gates.
using System.Reflection;
using UnityEngine;

public class race_scene
{
	public const float frame_time = 0.02f;
	public const float half_speed = 60;
	public const int cars = 5;
	
	public GUI_element gui = new GUI_element();
	public CarControllerV2 car;
	public finish_chekPoint[] gates = new finish_chekPoint[4];
	public float speed;
	
	Collider player;
	Collider[] bots = new Collider[3];
	int[] bot_next_gate = new int[3];
	
	public race_scene ()
	{
		gui.roads = new GameObject[8];
		gui.map_element = new GameObject[8];
		for(int i = 0; i < 8; i++)
		{
			gui.roads[i] = new GameObject("road_" + i);
			gui.roads[i].SetActive(false);
			gui.map_element[i] = new GameObject("map_element_" + i);
			gui.map_element[i].SetActive(false);
		}
		
		gui.car_player = new GameObject("car_player") { tag = "Player" };
		player = new Collider { gameObject = gui.car_player };
		gui.car_bot = new GameObject("car_bot");
		
		gui.script_player = new CarControllerV2[cars];
		for(int i = 0; i < cars; i++)
		{
			gui.script_player[i] = new CarControllerV2();
		}
		
		gui.script_bot = new CarAIControl[3];
		for(int i = 0; i < 3; i++)
		{
			gui.script_bot[i] = new CarAIControl();
			bots[i] = new Collider { gameObject = new GameObject("bot_car_" + (i + 1)) { tag = "bot_" + (i + 1) } };
		}
		
		for(int i = 0; i < 4; i++)
		{
			gates[i] = new finish_chekPoint { id = i };
		}
		
		foreach(FieldInfo field in typeof(GUI_element).GetFields())
		{
			if(field.FieldType == typeof(GUIStyle))
			{
				field.SetValue(gui, new GUIStyle { name = field.Name });
			}
		}
		
		CarControllerV2.half_speed = half_speed;
		drift.drift_go = false;
		Time.unscaledDeltaTime = frame_time;
		
		gui.SendMessage("Start");
		car = gui.script_player[PlayerPrefs.GetInt("index_car")];
	}
	
	// One frame: Update, then OnGUI with the tap queued for it. Returns the scene asked for, or null.
	public string frame ()
	{
		CarControllerV2.Speed = car.canControl ? speed : 0;
		gui.SendMessage("Update");
		
		GUI.drawn.Clear();
		gui.SendMessage("OnGUI");
		GUI.tap = null;
		
		string level = Application.requested_level;
		Application.requested_level = null;
		return level;
	}
	
	// Plays whole frames for the given seconds, up to the first scene asked for.
	public string wait (float seconds)
	{
		for(int i = Mathf.RoundToInt(seconds / frame_time); i > 0; i--)
		{
			string level = frame();
			if(level != null)
			{
				return level;
			}
		}
		return null;
	}
	
	// The player's car drives through gate id, while it can be driven.
	public void gate (int id)
	{
		if(car.canControl)
		{
			gates[id].SendMessage("OnTriggerEnter", player);
		}
	}
	
	// Bot k (1 to 3) drives through its next gate round the track, while it is out and driving.
	public void bot (int k)
	{
		if(gui.car_bot.activeSelf && gui.script_bot[k - 1].driving)
		{
			gates[bot_next_gate[k - 1]].SendMessage("OnTriggerEnter", bots[k - 1]);
			bot_next_gate[k - 1] = (bot_next_gate[k - 1] + 1) % 4;
		}
	}
}
