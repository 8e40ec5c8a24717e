/*
 * Helpers for the race tests: each test gets reset PlayerPrefs and time scale. start builds a
 * scene for a map and mode and plays one frame so GUI.drawn holds its HUD, slide drifts at a speed
 * for a time, and drive_gates sends the player through its next gates.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scripts share static state, so each test starts from empty PlayerPrefs and runs alone.
public class race_test
{
	public race_test ()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
	}
	
	protected static race_scene start (int map, int mode)
	{
		PlayerPrefs.SetInt("indexMap", map);
		PlayerPrefs.SetInt("mode_race", mode);
		race_scene scene = new race_scene();
		scene.frame();
		return scene;
	}
	
	protected static void slide (race_scene scene, float speed, float seconds)
	{
		scene.speed = speed;
		drift.drift_go = true;
		scene.wait(seconds);
		drift.drift_go = false;
	}
	
	protected static void drive_gates (race_scene scene, int count)
	{
		for(int i = 0; i < count; i++)
		{
			scene.gate(GUI_element.id_chec);
		}
	}
}
