/*
 * Plays races through race_scene and checks the HUD lines in GUI.drawn, the gate counters and what
 * PlayerPrefs keep. Mode 0 is the time trial, 1 the race with three bots and 2 drift. Control
 * comes 3.5 s after start, hence the waits of 3.6 s. The player needs nine gates in order, and
 * results show about 2 s after the finish, hence the waits of 2.1 s.
 */
using UnityEngine;
using Xunit;

public class race_tests : race_test
{
	[Fact]
	public void set_up_shows_the_track_and_mode_from_player_prefs ()
	{
		// Map 5 time trial: only road and map element 5 show, and the bot car stays hidden until
		// mode 1.
		race_scene scene = start(5, 0);
		
		for(int i = 0; i < 8; i++)
		{
			Assert.Equal(i == 5, scene.gui.roads[i].activeSelf);
			Assert.Equal(i == 5, scene.gui.map_element[i].activeSelf);
		}
		Assert.Equal(-298.7f, scene.gui.car_player.transform.position.x);
		Assert.Equal(-296.55f, scene.gui.car_bot.transform.position.x);
		Assert.Equal(180, scene.gui.car_player.transform.rotation.eulerAngles.y);
		Assert.False(scene.gui.car_bot.activeSelf);
		Assert.Contains("label 0/13", GUI.drawn);
		Assert.Contains("label 2:14 m.", GUI.drawn);
		Assert.Equal(1750, typeof(GUI_element).GetField("prize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(scene.gui));
		
		scene = start(0, 1);
		Assert.True(scene.gui.car_bot.activeSelf);
		Assert.Contains("label 0/9", GUI.drawn);
		
		scene = start(3, 2);
		Assert.False(scene.gui.car_bot.activeSelf);
		Assert.Contains("label 2000", GUI.drawn);
	}
	
	[Fact]
	public void countdown_holds_everyone_then_lets_them_go_together ()
	{
		race_scene scene = start(0, 1);
		scene.wait(2);
		Assert.Contains("label 1", GUI.drawn);
		
		// At 3.4 s the countdown still holds, so gate and bot do nothing and both counters keep
		// their start of 8.
		scene.wait(1.4f);
		scene.gate(0);
		scene.bot(1);
		Assert.False(scene.car.canControl);
		Assert.Equal(8, GUI_element.chec_point);
		Assert.Equal(8, GUI_element.chec_point_bot_1);
		
		scene.wait(0.2f);
		Assert.True(scene.car.canControl);
		Assert.All(scene.gui.script_bot, bot => Assert.True(bot.driving));
		Assert.DoesNotContain("label 1", GUI.drawn);
	}
	
	[Fact]
	public void laps_count_gates_in_order_and_end_after_four_a_lap_and_one ()
	{
		race_scene scene = start(0, 0);
		scene.wait(3.6f);
		// Gate 1 is out of order and ignored; of the two gate 0 passes only the first counts.
		scene.gate(1);
		scene.frame();
		Assert.Contains("label 0/9", GUI.drawn);
		
		scene.gate(0);
		scene.gate(0);
		scene.frame();
		Assert.Contains("label 1/9", GUI.drawn);
		Assert.Equal(1, GUI_element.id_chec);
		
		// Eight gates are two laps of four with gate 0 due next; the ninth ends the race.
		drive_gates(scene, 7);
		scene.frame();
		Assert.Contains("label 8/9", GUI.drawn);
		Assert.Equal(0, GUI_element.id_chec);
		Assert.DoesNotContain("box finish_box", GUI.drawn);
		
		drive_gates(scene, 1);
		scene.frame();
		Assert.Contains("label 9/9", GUI.drawn);
		Assert.Contains("box finish_box", GUI.drawn);
		Assert.False(scene.car.canControl);
	}
	
	[Fact]
	public void time_trial_under_par_pays_time_drift_and_track_prize_and_lowers_the_record ()
	{
		PlayerPrefs.SetInt("money", 100);
		PlayerPrefs.SetFloat("your_time_race_0", 1000);
		race_scene scene = start(0, 0);
		scene.wait(3.6f);
		// The timer starts at 3.5 s, so 0.1 + 5 + 55 s gives the 60.1 s record; money gains 350 +
		// 50 + 500, where 500 is the prize and 350 + 50 make the 400 bonus.
		slide(scene, 100, 5);
		scene.wait(55);
		drive_gates(scene, 9);
		scene.wait(2.1f);
		
		Assert.Equal(100 + 350 + 50 + 500, PlayerPrefs.GetInt("money"));
		Assert.Equal(60.1f, PlayerPrefs.GetFloat("your_time_race_0"));
		Assert.Contains("label + 350 $", GUI.drawn);
		Assert.Contains("label Prize: 500 $", GUI.drawn);
		Assert.Contains("label Bonus: 400 $", GUI.drawn);
		Assert.Contains("box completed_box", GUI.drawn);
	}
	
	[Fact]
	public void time_trial_over_par_pays_only_the_drift_prize_and_keeps_a_lower_record ()
	{
		PlayerPrefs.SetFloat("your_time_race_0", 90);
		race_scene scene = start(0, 0);
		scene.wait(3.6f);
		// 100.1 s is over the stored 90, so only the 50 drift money is paid.
		slide(scene, 100, 5);
		scene.wait(95);
		drive_gates(scene, 9);
		scene.wait(2.1f);
		
		Assert.Equal(50, PlayerPrefs.GetInt("money"));
		Assert.Equal(90, PlayerPrefs.GetFloat("your_time_race_0"));
		Assert.Contains("label Prize: - - - $", GUI.drawn);
		Assert.DoesNotContain("box completed_box", GUI.drawn);
	}
	
	[Fact]
	public void race_first_place_pays_the_track_prize_and_betters_the_record ()
	{
		PlayerPrefs.SetInt("your_position_1", 5);
		race_scene scene = start(1, 1);
		scene.wait(3.6f);
		// No bot is home, so first place replaces the stored 5 and pays map 1's 750.
		drive_gates(scene, 9);
		scene.wait(2.1f);
		
		Assert.Equal(1, finish_chekPoint.finish_position);
		Assert.Equal(750, PlayerPrefs.GetInt("money"));
		Assert.Equal(1, PlayerPrefs.GetInt("your_position_1"));
		Assert.Contains("label Your position: 1 st place", GUI.drawn);
		Assert.Contains("box completed_box", GUI.drawn);
	}
	
	[Fact]
	public void race_place_counts_the_bots_already_home_and_pays_the_drift_prize_alone ()
	{
		PlayerPrefs.SetInt("your_position_0", 2);
		race_scene scene = start(0, 1);
		scene.wait(3.6f);
		// Bots 1 and 3 pass all nine gates and bot 2 passes one, so the player is third. That is
		// worse than the stored 2, so no prize is paid and the 50 is drift money.
		for(int i = 0; i < 9; i++)
		{
			scene.bot(1);
			scene.bot(3);
		}
		scene.bot(2);
		slide(scene, 100, 5);
		scene.wait(1.1f);
		drive_gates(scene, 9);
		scene.wait(2.1f);
		
		Assert.Equal(3, finish_chekPoint.finish_position);
		Assert.Equal(50, PlayerPrefs.GetInt("money"));
		Assert.Equal(2, PlayerPrefs.GetInt("your_position_0"));
		Assert.Contains("label Your position: 3 st place", GUI.drawn);
		Assert.Contains("label Prize: - - - $", GUI.drawn);
	}
	
	[Fact]
	public void drift_mode_ends_on_its_clock_and_pays_above_the_target ()
	{
		race_scene scene = start(0, 2);
		scene.wait(3.6f);
		// Gates count nothing in drift mode; its 60 s clock from 3.5 s ends between 63.3 and 63.7
		// s.
		drive_gates(scene, 9);
		Assert.Equal(0, GUI_element.chec_point);
		slide(scene, 125, 10);
		scene.wait(49.7f);
		Assert.DoesNotContain("box finish_box", GUI.drawn);
		
		scene.wait(0.4f);
		Assert.Contains("box finish_box", GUI.drawn);
		Assert.Equal(250 + 63 + 500, PlayerPrefs.GetInt("money"));
		Assert.Equal(1250, PlayerPrefs.GetFloat("your_point_drift_0"));
	}
	
	[Fact]
	public void drift_mode_at_or_below_the_target_pays_a_tenth_and_keeps_a_higher_record ()
	{
		// A 10 s drift at 100 stays at or below the target, so a tenth is paid and the higher 2000
		// is kept.
		PlayerPrefs.SetFloat("your_point_drift_0", 2000);
		race_scene scene = start(0, 2);
		scene.wait(3.6f);
		slide(scene, 100, 10);
		scene.wait(52);
		
		Assert.Equal(100, PlayerPrefs.GetInt("money"));
		Assert.Equal(2000, PlayerPrefs.GetFloat("your_point_drift_0"));
		Assert.Contains("label Prize: - - - $", GUI.drawn);
	}
	
	[Fact]
	public void drift_points_build_above_half_speed_and_are_banked_after_a_second_or_at_the_finish ()
	{
		race_scene scene = start(0, 0);
		scene.wait(3.6f);
		// Exactly half speed scores nothing; 100 builds points.
		drift.drift_go = true;
		scene.speed = race_scene.half_speed;
		scene.wait(1);
		Assert.DoesNotContain("label Drift", GUI.drawn);
		
		scene.speed = 100;
		scene.wait(2);
		Assert.Contains("label Drift", GUI.drawn);
		Assert.Contains("label + 100", GUI.drawn);
		
		// Points bank only a full second after the drift stops: at 0.9 s the total still reads 0,
		// at 1.1 s it reads 100.
		drift.drift_go = false;
		scene.wait(0.9f);
		Assert.Contains("label 0", GUI.drawn);
		scene.wait(0.2f);
		Assert.Contains("label 100", GUI.drawn);
		Assert.DoesNotContain("label Drift", GUI.drawn);
		
		slide(scene, 100, 1);
		drive_gates(scene, 9);
		scene.wait(2.1f);
		Assert.Contains("label Drift: 150", GUI.drawn);
		Assert.Contains("label + 30 $", GUI.drawn);
		
		scene = start(0, 2);
		scene.wait(3.6f);
		// The drift runs past the clock's end, so the record is already saved before the results
		// show.
		slide(scene, 100, 60);
		Assert.Equal(5988, PlayerPrefs.GetFloat("your_point_drift_0"));
		scene.wait(2.1f);
		Assert.Contains("label Your point drift: 5988", GUI.drawn);
	}
	
	[Fact]
	public void hud_draws_the_mode_panel_and_the_chosen_controls ()
	{
		start(0, 1);
		Assert.Contains("box top_panel", GUI.drawn);
		Assert.Contains("label - - : - -", GUI.drawn);
		Assert.Contains("box left_right_texture", GUI.drawn);
		
		// PlayerPrefs are not cleared between starts, so control 1 holds for the drift scene.
		PlayerPrefs.SetInt("control", 1);
		start(0, 2);
		Assert.Contains("box top_panel_drift", GUI.drawn);
		Assert.Contains("label 60 s.", GUI.drawn);
		Assert.Contains("box gas_texture", GUI.drawn);
		Assert.Contains("box break_texture", GUI.drawn);
		Assert.DoesNotContain("box left_right_texture", GUI.drawn);
	}
	
	[Fact]
	public void pause_menu_freezes_resumes_restarts_and_leaves ()
	{
		race_scene scene = start(0, 0);
		scene.wait(4);
		// Taps use the stub's 1280 by 720 pixels: (20, 20) is pause, and the timer freezes at 0.5
		// s with time scale 0.
		GUI.tap = new Vector3(20, 20, 0);
		scene.wait(1);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("label Paused", GUI.drawn);
		Assert.Contains("label 0:0.5 m.", GUI.drawn);
		
		// Resume is at y 225; the timer then goes on to 1 s.
		GUI.tap = new Vector3(640, 225, 0);
		scene.wait(0.5f);
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("label 0:1 m.", GUI.drawn);
		
		GUI.tap = new Vector3(20, 20, 0);
		scene.frame();
		// Restart at y 345 reloads map with time scale back to 1; y 465 leaves for select_map.
		GUI.tap = new Vector3(640, 345, 0);
		Assert.Equal("map", scene.frame());
		Assert.Equal(1, Time.timeScale);
		
		GUI.tap = new Vector3(20, 20, 0);
		scene.frame();
		GUI.tap = new Vector3(640, 465, 0);
		Assert.Equal("select_map", scene.frame());
	}
	
	[Fact]
	public void results_follow_the_finish_banner_and_lead_to_replay_or_garage ()
	{
		race_scene scene = start(0, 0);
		scene.wait(3.6f);
		drive_gates(scene, 9);
		scene.wait(1.9f);
		Assert.Contains("box finish_box", GUI.drawn);
		Assert.DoesNotContain("box finish_box_rez", GUI.drawn);
		
		// A tap on the pause corner after the finish does not pause; the results follow by 2.1 s.
		GUI.tap = new Vector3(20, 20, 0);
		scene.wait(0.2f);
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("box finish_box_rez", GUI.drawn);
		
		// Replay at (480, 490) reloads map; garage is at (790, 490).
		GUI.tap = new Vector3(480, 490, 0);
		Assert.Equal("map", scene.frame());
		GUI.tap = new Vector3(790, 490, 0);
		Assert.Equal("garage", scene.frame());
	}
}
