/*
 * Runs one race scene as a HUD and scorekeeper: Start reads the chosen map, car, control scheme
 * and mode (0 against a target time, 1 against bots over laps, 2 drift points within 60 seconds)
 * from PlayerPrefs, enables that map's pieces and places both cars. Update runs the start
 * countdown, the race clock, drift scoring, and detects the finish, where it pays out money and
 * saves records back to PlayerPrefs. OnGUI draws everything from the fields Update keeps. The
 * checkpoint counters are public statics set here and counted down elsewhere; once chec_point
 * drops below zero Update ends a mode 0 or 1 race.
 */
using UnityEngine;

public class GUI_element : MonoBehaviour
{			
	/// <summary>
	/// Replaced by 3.5 in Start; while it is above zero the countdown is drawn and both player and
	/// bots stay locked.
	/// </summary>
	private float timer_start = 3f;
	
	public GameObject[] roads;
	public GameObject[] map_element;
	public GameObject car_player;
	public GameObject car_bot;
	
	/// <summary>
	/// Each bot's remaining checkpoints, reset to 4 per lap in Start; this class only writes them.
	/// </summary>
	public static int chec_point_bot_1;
	public static int chec_point_bot_2;
	public static int chec_point_bot_3;
	
	/// <summary>
	/// Checkpoints remaining for the player, counted down elsewhere; the race ends once it goes
	/// below zero, so one more pass is needed after it reaches 0.
	/// </summary>
	public static int chec_point = 4;
	public static int id_chec = 0;
	
	/// <summary>
	/// Read from PlayerPrefs; 0 draws a steering pad as well as gas and brake, and any other value
	/// draws gas and brake only.
	/// </summary>
	private int control;
	private int index_car;
	private int money;
	private int your_position;
	
	/// <summary>
	/// Payout parts worked out once at the finish and then only read by the results panel.
	/// </summary>
	private int prize_for_time;
	private int prize_for_drift;
	private int prize_for_drift_bonus;
	private int summa_prize;
	private int prize;
	
	/// <summary>
	/// laps stays 0 in mode 2, so chec_point starts at 0 there; point_drift is the drift target,
	/// set only in mode 2.
	/// </summary>
	private int laps;
	private int point_drift;
	private int indexMap;
	private int positions;
	
	public CarControllerV2[] script_player;
	public CarAIControl[] script_bot;
	
	private float your_point_drift;
	
	/// <summary>
	/// time_to_race is the target time in mode 0 and the remaining time in mode 2; the _mm and _ss
	/// pair holds its minutes:seconds form.
	/// </summary>
	private float timer_finish;
	private float time_to_race;
	private float time_to_race_ss;
	private float time_to_race_mm;
	
	private float chec_point_start;
	private float timer_drift;
	
	/// <summary>
	/// drift_point is the banked total; drift_point_temporarily holds the current drift's points
	/// until they are banked.
	/// </summary>
	private float drift_point;
	private float drift_point_temporarily;
	
	/// <summary>
	/// Minutes and seconds of the elapsed race time, recomputed every frame for the HUD.
	/// </summary>
	private float mm;
	private float ss;
	private float time_race;
	
	/// <summary>
	/// Records read once in Start, so the results panel shows the stored record from before this
	/// race, not one saved at its finish.
	/// </summary>
	private float your_time_race;
	private float your_time_race_ss;
	private float your_time_race_mm;
	
	/// <summary>
	/// Set once by whichever finish check fires first; it stops the clock, drift scoring and the
	/// pause button, and starts timer_finish.
	/// </summary>
	private bool finish = false;
	private bool paused;	
	
	public Color color_drift;
	
	/// <summary>
	/// GUIStyles set in the Inspector; the shared text style is changed in place before each label.
	/// </summary>
	public GUIStyle completed_box;
	public GUIStyle finish_box_rez;
	public GUIStyle finish_box;
	public GUIStyle left_right_texture;
	public GUIStyle gas_texture;
	public GUIStyle break_texture;
	public GUIStyle button;
	public GUIStyle blackout;
	public GUIStyle clear_button;
	public GUIStyle top_panel_drift;
	public GUIStyle top_panel;
	public GUIStyle text;
	
	/// <summary>
	/// Runs once per scene load, including every Replay or Restart, so all race state is rebuilt
	/// here from PlayerPrefs.
	/// </summary>
	void Start ()
	{
		// Font sizes scale with screen width, so a 1400-pixel-wide screen gives buttons a 40-point
		// font.
		button.fontSize = Screen.width/35;
		
		// Keys for a missing entry come back as 0; the record keys carry the map index as a
		// suffix, giving one record per map.
		money = PlayerPrefs.GetInt("money");
		indexMap = PlayerPrefs.GetInt("indexMap");
		your_time_race = PlayerPrefs.GetFloat("your_time_race_" + indexMap);
		your_position = PlayerPrefs.GetInt("your_position_" + indexMap);
		your_point_drift = PlayerPrefs.GetFloat("your_point_drift_" + indexMap);
		
		index_car = PlayerPrefs.GetInt("index_car");
		control = PlayerPrefs.GetInt("control");
		
		// Splits seconds into minutes and tenths of seconds: 95.37 gives mm = 1 and ss = 95.4 - 60
		// = 35.4, shown as 1:35.4.
		your_time_race_mm = Mathf.Floor(your_time_race/60);
		
		if(your_time_race_mm < 1)
		{
			your_time_race_ss = Mathf.Round(your_time_race*10)/10;
		}
		else
		{
			your_time_race_ss = Mathf.Round(your_time_race*10)/10 - 60*your_time_race_mm;
		}
		
		// Eight blocks, one per map index 0 to 7; for any other value none runs, so no map piece
		// is enabled and laps, prize and the targets stay 0.
		if(indexMap == 0)
		{
			// Mode 0 hides the bot and sets the target time the player must beat.
			if(PlayerPrefs.GetInt("mode_race") == 0)
			{
				car_bot.SetActive(false);
				laps = 2;
				time_to_race = 95;
			}
			
			// Mode 1 keeps the bot and only sets laps; time_to_race stays 0.
			if(PlayerPrefs.GetInt("mode_race") == 1)
			{
				laps = 2;
			}
			
			// Mode 2 hides the bot and gives 60 seconds to pass the drift target.
			if(PlayerPrefs.GetInt("mode_race") == 2)
			{
				car_bot.SetActive(false);
				time_to_race = 60;
				point_drift = 1000;
			}
			
			// map_element and roads must hold at least indexMap + 1 entries, or these lookups
			// throw.
			map_element[indexMap].SetActive(true);
			roads[indexMap].SetActive(true);
			prize = 500;
			
			// Starting grid for this map; both cars face the same heading, set as a Y rotation in
			// degrees.
			car_player.transform.position = new Vector3(-356.84f, 0, 147.19f);
			car_player.transform.rotation = Quaternion.Euler(0, 90, 0);
			
			car_bot.transform.position = new Vector3(-362.34f, 0, 149.59f);
			car_bot.transform.rotation = Quaternion.Euler(0, 90, 0);
		}
		
		if(indexMap == 1)
		{
			if(PlayerPrefs.GetInt("mode_race") == 0)
			{
				car_bot.SetActive(false);
				laps = 2;
				time_to_race = 112;
			}
			
			if(PlayerPrefs.GetInt("mode_race") == 1)
			{
				laps = 2;
			}
			
			if(PlayerPrefs.GetInt("mode_race") == 2)
			{
				car_bot.SetActive(false);
				time_to_race = 60;
				point_drift = 1500;
			}
			
			map_element[indexMap].SetActive(true);
			roads[indexMap].SetActive(true);
			prize = 750;
			
			car_player.transform.position = new Vector3(32.45f, 0, -43.2f);
			car_player.transform.rotation = Quaternion.Euler(0, 180, 0);
			
			car_bot.transform.position = new Vector3(34.6f, 0, -37.5f);
			car_bot.transform.rotation = Quaternion.Euler(0, 180, 0);
		}
		
		if(indexMap == 2)
		{
			if(PlayerPrefs.GetInt("mode_race") == 0)
			{
				car_bot.SetActive(false);
				laps = 2;
				time_to_race = 152;
			}
			
			if(PlayerPrefs.GetInt("mode_race") == 1)
			{
				laps = 2;
			}
			
			if(PlayerPrefs.GetInt("mode_race") == 2)
			{
				car_bot.SetActive(false);
				time_to_race = 60;
				point_drift = 1750;
			}
			
			map_element[indexMap].SetActive(true);
			roads[indexMap].SetActive(true);
			prize = 1000;
			
			car_player.transform.position = new Vector3(-408.3f, 0, 115.57f);
			car_player.transform.rotation = Quaternion.Euler(0, 0, 0);
			
			car_bot.transform.position = new Vector3(-410.62f, 0, 110.06f);
			car_bot.transform.rotation = Quaternion.Euler(0, 0, 0);
		}
		
		if(indexMap == 3)
		{
			if(PlayerPrefs.GetInt("mode_race") == 0)
			{
				car_bot.SetActive(false);
				laps = 2;
				time_to_race = 172;
			}
			
			if(PlayerPrefs.GetInt("mode_race") == 1)
			{
				laps = 2;
			}
			
			if(PlayerPrefs.GetInt("mode_race") == 2)
			{
				car_bot.SetActive(false);
				time_to_race = 60;
				point_drift = 2000;
			}
			
			map_element[indexMap].SetActive(true);
			roads[indexMap].SetActive(true);
			prize = 1250;
			
			car_player.transform.position = new Vector3(-284.95f, 0, 316.02f);
			car_player.transform.rotation = Quaternion.Euler(0, -90, 0);
			
			car_bot.transform.position = new Vector3(-279.45f, 0, 313.62f);
			car_bot.transform.rotation = Quaternion.Euler(0, -90, 0);
		}
		
		if(indexMap == 4)
		{
			if(PlayerPrefs.GetInt("mode_race") == 0)
			{
				car_bot.SetActive(false);
				laps = 3;
				time_to_race = 117;
			}
			
			if(PlayerPrefs.GetInt("mode_race") == 1)
			{
				laps = 3;
			}
			
			if(PlayerPrefs.GetInt("mode_race") == 2)
			{
				car_bot.SetActive(false);
				time_to_race = 60;
				point_drift = 2200;
			}
			
			map_element[indexMap].SetActive(true);
			roads[indexMap].SetActive(true);
			prize = 1500;
			
			car_player.transform.position = new Vector3(-714.38f, 0, -92.83f);
			car_player.transform.rotation = Quaternion.Euler(0, 90, 0);
			
			car_bot.transform.position = new Vector3(-720.18f, 0, -90.64f);
			car_bot.transform.rotation = Quaternion.Euler(0, 90, 0);
		}
		
		if(indexMap == 5)
		{
			if(PlayerPrefs.GetInt("mode_race") == 0)
			{
				car_bot.SetActive(false);
				laps = 3;
				time_to_race = 134;
			}
			
			if(PlayerPrefs.GetInt("mode_race") == 1)
			{
				laps = 3;
			}
			
			if(PlayerPrefs.GetInt("mode_race") == 2)
			{
				car_bot.SetActive(false);
				time_to_race = 60;
				point_drift = 2400;
			}
			
			map_element[indexMap].SetActive(true);
			roads[indexMap].SetActive(true);
			prize = 1750;
			
			car_player.transform.position = new Vector3(-298.7f, 0, 234.22f);
			car_player.transform.rotation = Quaternion.Euler(0, 180, 0);
			
			car_bot.transform.position = new Vector3(-296.55f, 0, 240.45f);
			car_bot.transform.rotation = Quaternion.Euler(0, 180, 0);
		}
		
		if(indexMap == 6)
		{
			if(PlayerPrefs.GetInt("mode_race") == 0)
			{
				car_bot.SetActive(false);
				laps = 3;
				time_to_race = 207;
			}
			
			if(PlayerPrefs.GetInt("mode_race") == 1)
			{
				laps = 3;
			}
			
			if(PlayerPrefs.GetInt("mode_race") == 2)
			{
				car_bot.SetActive(false);
				time_to_race = 60;
				point_drift = 2600;
			}
			
			map_element[indexMap].SetActive(true);
			roads[indexMap].SetActive(true);
			prize = 2000;
			
			car_player.transform.position = new Vector3(-257.97f, 0, 145.07f);
			car_player.transform.rotation = Quaternion.Euler(0, 0, 0);
			
			car_bot.transform.position = new Vector3(-260.26f, 0, 138.69f);
			car_bot.transform.rotation = Quaternion.Euler(0, 0, 0);
		
		}
		
		if(indexMap == 7)
		{
			if(PlayerPrefs.GetInt("mode_race") == 0)
			{
				car_bot.SetActive(false);
				laps = 3;
				time_to_race = 212;
			}
			
			if(PlayerPrefs.GetInt("mode_race") == 1)
			{
				laps = 3;
			}
			
			if(PlayerPrefs.GetInt("mode_race") == 2)
			{
				car_bot.SetActive(false);
				time_to_race = 60;
				point_drift = 3000;
			}
			
			map_element[indexMap].SetActive(true);
			roads[indexMap].SetActive(true);
			prize = 2250;
			
			car_player.transform.position = new Vector3(-114.38f, 0, -285.91f);
			car_player.transform.rotation = Quaternion.Euler(0, -90, 0);
			
			car_bot.transform.position = new Vector3(-107.98f, 0, -288.21f);
			car_bot.transform.rotation = Quaternion.Euler(0, -90, 0);
		}
		
		// Same minutes:seconds split as the record, giving the target time shown in mode 0.
		time_to_race_mm = Mathf.Floor(time_to_race/60);
		
		if(time_to_race_mm < 1)
		{
			time_to_race_ss = Mathf.Round(time_to_race*10)/10;
		}
		else
		{
			time_to_race_ss = Mathf.Round(time_to_race*10)/10 - 60*time_to_race_mm;
		}
		
		// chec_point and id_chec are static and keep their values across scene loads, so they are
		// reset here on every load.
		timer_finish = 2f;
		id_chec = 0;
		timer_start = 3.5f;
		
		// Four checkpoints per lap: with 2 laps chec_point starts at 8 and the race ends when it
		// reaches -1.
		chec_point = 4 * laps;
		
		chec_point_bot_1 = 4 * laps;
		chec_point_bot_2 = 4 * laps;
		chec_point_bot_3 = 4 * laps;
		
		// Kept as the starting count so the HUD can show checkpoints passed as start minus
		// remaining.
		chec_point_start = chec_point;
		
		finish = false;
		
		// index_car selects which controller in script_player belongs to the active car;
		// script_bot needs three entries, all locked until the countdown ends.
		script_player[index_car].canControl = false;
		
		script_bot[0].driving = false;
		script_bot[1].driving = false;
		script_bot[2].driving = false;
		
		paused = false;
	}
	
	/// <summary>
	/// Order matters within a frame: finish checks run first, then the countdown, finish timer,
	/// drift scoring and the clock, and last the minutes:seconds split.
	/// </summary>
	void Update ()
	{		
		// Guarded by finish so the payout runs only once; in mode 2 the end comes from the timer
		// check below.
		if(chec_point < 0 && !finish)
		{
			finish = true;
			script_player[index_car].canControl = false;
			// Pending drift is banked before scoring so a drift still under way at the line counts
			// toward the payout.
			drift_point += drift_point_temporarily;
			drift_point_temporarily = 0;
			
			if(PlayerPrefs.GetInt("mode_race") == 0)
			{
				// Beating the target pays the whole-second margin times 10, plus a fifth of the
				// drift points and the map prize: target 95, time 80.4 and 1234 drift points give
				// 150 + 247 + 500.
				if(time_to_race > time_race)
				{
					prize_for_time = Mathf.RoundToInt(time_to_race - time_race) * 10;
					prize_for_drift = Mathf.RoundToInt(drift_point/5);
					money = money + prize_for_time + prize_for_drift + prize;
					
					PlayerPrefs.SetInt("money", money);
					
					positions = 1;
					
					// The time is saved, rounded to tenths, only when the stored value is larger
					// than this race's time.
					if(PlayerPrefs.GetFloat("your_time_race_" + indexMap) > time_race)
					{
						PlayerPrefs.SetFloat("your_time_race_" + indexMap, Mathf.Round(time_race*10)/10);
					}
				}
				else
				{
					// Missing the target pays only the drift share, and positions is set to 2 so
					// the results show no prize.
					prize_for_drift = Mathf.RoundToInt(drift_point/5);
					money = money + prize_for_drift;
					
					PlayerPrefs.SetInt("money", money);
					// Calls the ad singleton on a loss, as the other loss, pause, restart and
					// replay paths also do.
					AdmobAd.Instance().LoadInterstitialAd(false);					
					
					positions = 2;
					
					if(PlayerPrefs.GetFloat("your_time_race_" + indexMap) > time_race)
					{
						PlayerPrefs.SetFloat("your_time_race_" + indexMap, Mathf.Round(time_race*10)/10);
					}
					script_player[index_car].canControl = false;					
				}
			}
			
			if(PlayerPrefs.GetInt("mode_race") == 1)
			{
				// Finishing place comes from a static of another class; a win pays the drift share
				// and the map prize, any other place the drift share only.
				positions = finish_chekPoint.finish_position;
				
				if(positions == 1)
				{
					prize_for_drift = Mathf.RoundToInt(drift_point/5);
					money = money + prize_for_drift + prize;
					
					PlayerPrefs.SetInt("money", money);
				}
				else
				{
					AdmobAd.Instance().LoadInterstitialAd(false);
					
					prize_for_drift = Mathf.RoundToInt(drift_point/5);
					money = money + prize_for_drift;
					
					PlayerPrefs.SetInt("money", money);
				}
				
				// Lower is better here: the stored place is replaced only by a smaller one.
				if(PlayerPrefs.GetInt("your_position_" + indexMap) > positions)
				{
					PlayerPrefs.SetInt("your_position_" + indexMap, positions);
				}
			}
			
			// Shown as "Bonus"; prize_for_time stays 0 in mode 1, so there it equals the drift
			// share.
			summa_prize = prize_for_time + prize_for_drift;
		}
		
		// Mode 2 ends when the countdown reaches zero, whatever the checkpoint count.
		if(PlayerPrefs.GetInt("mode_race") == 2 && time_to_race <= 0 && !finish)
		{
			finish = true;
			script_player[index_car].canControl = false;
			drift_point += drift_point_temporarily;
			drift_point_temporarily = 0;
			
			// A result strictly above the target pays a fifth of the points, a quarter of the
			// surplus and the prize: target 1000 and 1600 points give 320 + 150 + 500.
			if(point_drift < drift_point)
			{
				positions = 1;
				
				prize_for_drift = Mathf.RoundToInt(drift_point/5);
				prize_for_drift_bonus = Mathf.RoundToInt((drift_point - point_drift)/4);
				
				money = money + prize_for_drift_bonus + prize_for_drift + prize;
				
				PlayerPrefs.SetInt("money", money);
			}
			else
			{
				AdmobAd.Instance().LoadInterstitialAd(false);
				
				positions = 2;
				
				// At or below the target only a tenth of the points is paid, half the winning
				// rate.
				prize_for_drift = Mathf.RoundToInt(drift_point/10);
				
				money = money + prize_for_drift;
				
				PlayerPrefs.SetInt("money", money);
			}
			
			// The drift record is kept when the new total is higher, stored rounded to a whole
			// number.
			if(drift_point > PlayerPrefs.GetFloat("your_point_drift_" + indexMap))
			{
				PlayerPrefs.SetFloat("your_point_drift_" + indexMap, Mathf.Round(drift_point));
			}
			
			// Shown as "Bonus"; in mode 2 it is the drift share plus the surplus bonus.
			summa_prize = prize_for_drift_bonus + prize_for_drift;
		}
		
		// timer_start is set to 3.5, so the on-screen Floor shows 3 for half a second, then 2, 1 and
		// 0 for a second each, before control and the three bots are released together.
		if(timer_start > 0)
		{
			timer_start -= Time.deltaTime;
			if(timer_start <= 0)
			{
				script_player[index_car].canControl = true;
				
				script_bot[0].driving = true;
				script_bot[1].driving = true;
				script_bot[2].driving = true;
			}
		}
		
		// Counts 2 seconds of game time after the finish; the banner shows while it runs and the
		// results panel once it reaches zero.
		if(finish && timer_finish > 0)
		{
			timer_finish -= Time.deltaTime;
		}
		
		// Scoring needs the drift flag and a speed above the half_speed threshold, both statics of
		// other classes.
		if(drift.drift_go && CarControllerV2.half_speed < CarControllerV2.Speed && !finish)
		{
			if(PlayerPrefs.GetInt("mode_race") == 2)
			{
				// Points grow with speed and time: at Speed 40 a half-second drift adds 20 points
				// in mode 2 and 10 in the other modes.
				drift_point_temporarily += Time.deltaTime*CarControllerV2.Speed;
			}
			else
			{
				drift_point_temporarily += Time.deltaTime*CarControllerV2.Speed/2;
			}
			
			// Each scoring frame restarts a one-second grace period, so brief breaks in a drift
			// keep adding to the same pending total.
			timer_drift = 1;
		}
		else if(timer_drift > 0)
		{
			timer_drift -= Time.deltaTime;
		}
		else
		{
			// Pending points are banked after that grace second, or at the finish before the payout.
			drift_point += drift_point_temporarily;
			drift_point_temporarily = 0;
		}
		
		// After the countdown, mode 2 counts its time down and the other modes count the race time
		// up; both stop at the finish.
		if(timer_start <= 0 && !finish)
		{
			if(PlayerPrefs.GetInt("mode_race") == 2)
			{
				time_to_race -= Time.deltaTime;
			}
			
			else
			{
				time_race += Time.deltaTime;
			}
			
		}
		
		// Same split as in Start: 125.04 gives mm = 2 and ss = 125 - 120 = 5.
		mm = Mathf.Floor(time_race/60);
		
		if(mm < 1)
		{
			ss = Mathf.Round(time_race*10)/10;
		}
		else
		{
			ss = Mathf.Round(time_race*10)/10 - 60*mm;
		}
	}
	
	/// <summary>
	/// Immediate-mode GUI, drawn again for each GUI event; buttons return true on the event where
	/// they are clicked.
	/// </summary>
	void OnGUI ()
	{
		// The single text style is shared by every label, so each label must set size, colour and
		// alignment first or take them from the label drawn before it.
		text.fontSize = Screen.width/45;
		text.alignment = TextAnchor.UpperLeft;
		
		if(PlayerPrefs.GetInt("mode_race") == 0)
		{
			GUI.Box(new Rect(Screen.width*0.01f, Screen.height*0.01f, Screen.width/1.3f, Screen.height/12), string.Empty, top_panel);
			
			text.normal.textColor = Color.yellow;
			// Target time in yellow beside the running clock in white.
			GUI.Label(new Rect(Screen.width/1.44f, Screen.height*0.03f, Screen.width/5, Screen.height/10), time_to_race_mm + ":" + time_to_race_ss + " m." ,text);
			
			text.normal.textColor = Color.white;
			GUI.Label(new Rect(Screen.width/1.95f, Screen.height*0.03f, Screen.width/5, Screen.height/10), mm + ":" + ss + " m." ,text);
			
			text.fontSize = Screen.width/25;
			
			text.normal.textColor = Color.white;
			// Checkpoints passed shown over the total: with chec_point = 8 at the start,
			// chec_point_start = 8 and the display reads 0/9.
			GUI.Label(new Rect(Screen.width/6.5f, Screen.height*0.01f, Screen.width/5, Screen.height/10), (chec_point - chec_point_start) * -1 + "/" + (chec_point_start + 1) ,text);
			
			// This font size and the centred alignment below carry over to the drift total label.
			text.fontSize = Screen.width/30;
			
			text.normal.textColor = Color.green;
			text.alignment = TextAnchor.UpperCenter;
			GUI.Label(new Rect(Screen.width/3.75f, Screen.height*0.018f, Screen.width/5, Screen.height/10), string.Empty + Mathf.Round(drift_point) ,text);
		}
		
		if(PlayerPrefs.GetInt("mode_race") == 1)
		{
			GUI.Box(new Rect(Screen.width*0.01f, Screen.height*0.01f, Screen.width/1.3f, Screen.height/12), string.Empty, top_panel);
			
			text.normal.textColor = Color.white;
			GUI.Label(new Rect(Screen.width/1.95f, Screen.height*0.03f, Screen.width/5, Screen.height/10), mm + ":" + ss + " m." ,text);
			
			// Mode 1 has no target time, so a placeholder fills that slot.
			GUI.Label(new Rect(Screen.width/1.44f, Screen.height*0.03f, Screen.width/5, Screen.height/10), "- - : - -" ,text);
			
			text.fontSize = Screen.width/25;
			
			text.normal.textColor = Color.white;
			GUI.Label(new Rect(Screen.width/6.5f, Screen.height*0.01f, Screen.width/5, Screen.height/10), (chec_point - chec_point_start) * -1 + "/" + (chec_point_start + 1) ,text);
			
			text.fontSize = Screen.width/30;
			
			text.normal.textColor = Color.green;
			text.alignment = TextAnchor.UpperCenter;
			GUI.Label(new Rect(Screen.width/3.75f, Screen.height*0.018f, Screen.width/5, Screen.height/10), string.Empty + Mathf.Round(drift_point) ,text);
		}
		
		if(PlayerPrefs.GetInt("mode_race") == 2)
		{
			GUI.Box(new Rect(Screen.width*0.01f, Screen.height*0.01f, Screen.width/1.3f, Screen.height/12), string.Empty, top_panel_drift);
			
			text.normal.textColor = Color.white;
			// Remaining drift time rounded to tenths.
			GUI.Label(new Rect(Screen.width/1.93f, Screen.height*0.03f, Screen.width/5, Screen.height/10), Mathf.Round(time_to_race*10)/10 + " s." ,text);
			
			GUI.Label(new Rect(Screen.width/1.44f, Screen.height*0.03f, Screen.width/5, Screen.height/10), "- - : - -" ,text);
			
			text.fontSize = Screen.width/30;
			
			text.alignment = TextAnchor.UpperCenter;
			
			// The total turns green once it reaches the target; payout in Update needs it to be
			// strictly above.
			if(drift_point < point_drift)
			{
				text.normal.textColor = Color.red;
			}
			else
			{
				text.normal.textColor = Color.green;
			}
			GUI.Label(new Rect(Screen.width/3.85f, Screen.height*0.018f, Screen.width/5, Screen.height/10), string.Empty + Mathf.Round(drift_point) ,text);
			
			text.normal.textColor = Color.yellow;
			// The target is drawn at the far left of the drift panel in yellow.
			GUI.Label(new Rect(Screen.width/11.5f, Screen.height*0.018f, Screen.width/5, Screen.height/10), string.Empty + point_drift ,text);
		}
		
		// Floor of 3.5 counting down shows 3 briefly, then 2, 1 and 0 before control is released.
		if(timer_start > 0)
		{
			text.fontSize = Screen.width/15;
			text.normal.textColor = Color.green;
			text.alignment = TextAnchor.UpperCenter;
			GUI.Label(new Rect(0, Screen.height/5, Screen.width, Screen.height/3), string.Empty + Mathf.Floor(timer_start), text);
		}
		
		// Shown during a drift and its one-second grace period, with the pending points not yet
		// banked.
		if(timer_drift > 0)
		{
			text.fontSize = Screen.width/27;
			text.normal.textColor = color_drift;
			text.alignment = TextAnchor.UpperCenter;
			GUI.Label(new Rect(0, Screen.height*0.8f, Screen.width, Screen.height/3), "Drift", text);
			GUI.Label(new Rect(0, Screen.height*0.86f, Screen.width, Screen.height/3), "+ " + Mathf.Round(drift_point_temporarily), text);
		}
		
		// These are drawn as plain boxes; they respond to no input here.
		if(control == 0)
		{
			GUI.Box(new Rect(Screen.width*0.05f, Screen.height/1.3f, Screen.width/5, Screen.height/8), string.Empty, left_right_texture);

			GUI.Box(new Rect(Screen.width/1.14f, Screen.height/1.44f, Screen.width/15, Screen.height/4.6f), string.Empty, gas_texture);
			GUI.Box(new Rect(Screen.width/1.34f, Screen.height/1.23f, Screen.width/15, Screen.height/10), string.Empty, break_texture);
		}
		else
		{
			GUI.Box(new Rect(Screen.width/1.14f, Screen.height/1.44f, Screen.width/15, Screen.height/4.6f), string.Empty, gas_texture);
			GUI.Box(new Rect(Screen.width*0.05f, Screen.height/1.23f, Screen.width/15, Screen.height/10), string.Empty, break_texture);
		}
		
		// A transparent button over the top-left corner of the panel; timeScale 0 makes
		// Time.deltaTime zero, freezing the countdown, clocks and drift scoring.
		if(GUI.Button(new Rect(Screen.width*0.01f, Screen.height*0.01f, Screen.width/15, Screen.height/12), string.Empty, clear_button) && !finish)
		{
			AdmobAd.Instance().LoadInterstitialAd(false);
			paused = true;
			Time.timeScale = 0;
		}
		
		// The overlay is drawn after the HUD so it covers it and its buttons take the clicks.
		if(paused)
		{
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, blackout);
			
			text.fontSize = Screen.width/15;
			text.normal.textColor = Color.white;
			text.alignment = TextAnchor.UpperCenter;
			GUI.Label(new Rect(0, Screen.height*0.05f, Screen.width, Screen.height/3), "Paused", text);
			
			if(GUI.Button(new Rect(Screen.width/2.8f, Screen.height/4, Screen.width/3.5f, Screen.height/8), "Resume", button))
			{
				paused = false;
				Time.timeScale = 1;
			}
			
			// timeScale is global and outlasts a scene load, so each way out of the pause sets it
			// back to 1.
			if(GUI.Button(new Rect(Screen.width/2.8f, Screen.height/2.4f, Screen.width/3.5f, Screen.height/8), "Restart", button))
			{
				AdmobAd.Instance().LoadInterstitialAd(false);
				Application.LoadLevel("map");
				Time.timeScale = 1;
			}
			
			if(GUI.Button(new Rect(Screen.width/2.8f, Screen.height/1.715f, Screen.width/3.5f, Screen.height/8), "Menu", button))
			{
				Application.LoadLevel("select_map");
				Time.timeScale = 1;
			}
		}
		
		// The banner runs during the 2-second window after the finish; the results replace it when
		// timer_finish reaches zero.
		if(finish && timer_finish > 0)
		{
			GUI.Box(new Rect(Screen.width*0.05f, Screen.height/2.5f, Screen.width/1.1f, Screen.height/6), string.Empty, finish_box);
		}
		
		// timer_finish starts at 2 and only drops after the finish, so this panel never shows
		// during a race.
		if(timer_finish <= 0)
		{			
			GUI.Box(new Rect(Screen.width/4, Screen.height/5, Screen.width/2f, Screen.height/1.7f), string.Empty, finish_box_rez);

			if(PlayerPrefs.GetInt("mode_race") == 0)
			{
				text.fontSize = Screen.width/45;
				text.normal.textColor = Color.white;
				text.alignment = TextAnchor.UpperLeft;
				GUI.Label(new Rect(Screen.width/3.85f, Screen.height/3.2f, Screen.width, Screen.height/3), "Time to race: " + time_to_race_mm + ":" + time_to_race_ss + " min." ,text);
				
				text.normal.textColor = Color.green;
				
				// A stored time of 1000 is treated as no record yet.
				if(your_time_race == 1000)
				{
					GUI.Label(new Rect(Screen.width/1.9f, Screen.height/3.2f, Screen.width/4.95f, Screen.height/10), "Record:    - - : - -", text);
				}
				else
				{
					GUI.Label(new Rect(Screen.width/1.9f, Screen.height/3.2f, Screen.width/4.95f, Screen.height/10), "Record: " + your_time_race_mm + ":" + your_time_race_ss + " min.", text);
				}
				
				text.normal.textColor = Color.yellow;
				GUI.Label(new Rect(Screen.width/3.85f, Screen.height/2.8f, Screen.width/5, Screen.height/10), "Your time: " + mm + ":" + ss + " min." ,text);
				
				text.normal.textColor = Color.green;
				// prize_for_time is 0 unless the target time was beaten.
				GUI.Label(new Rect(Screen.width/1.8f, Screen.height/2.8f, Screen.width/5, Screen.height/10), "+ " + prize_for_time + " $" ,text);
				
				text.normal.textColor = Color.white;
				GUI.Label(new Rect(Screen.width/3.85f, Screen.height/2.4f, Screen.width/5, Screen.height/10), "Drift: " + Mathf.Round(drift_point) ,text);
				
				text.normal.textColor = Color.green;
				GUI.Label(new Rect(Screen.width/1.8f, Screen.height/2.4f, Screen.width/5, Screen.height/10), "+ " + prize_for_drift + " $" ,text);
				
				// positions 1 marks a win in every mode and adds the prize, bonus and completed
				// badge.
				if(positions == 1)
				{
					GUI.Label(new Rect(Screen.width/3.85f, Screen.height/2.11f, Screen.width/5, Screen.height/10), "Prize: " + prize + " $" ,text);
					GUI.Label(new Rect(Screen.width/3.85f, Screen.height/1.93f, Screen.width/5, Screen.height/10), "Bonus: " + summa_prize + " $" ,text);
					GUI.Box(new Rect(Screen.width/1.85f, Screen.height/2.1f, Screen.width/6f, Screen.height/7), string.Empty, completed_box);
				}
				else
				{
					GUI.Label(new Rect(Screen.width/3.85f, Screen.height/2.11f, Screen.width/5, Screen.height/10), "Prize: - - - $" ,text);
				}
			}
			
			if(PlayerPrefs.GetInt("mode_race") == 1)
			{
				text.fontSize = Screen.width/45;
				text.normal.textColor = Color.white;
				text.alignment = TextAnchor.UpperLeft;
				GUI.Label(new Rect(Screen.width/3.85f, Screen.height/3.2f, Screen.width, Screen.height/3), "Position: 1 st place", text);
				
				text.normal.textColor = Color.green;
				
				// A stored place of 5 is treated as no record yet.
				if(your_position == 5)
				{
					GUI.Label(new Rect(Screen.width/1.9f, Screen.height/3.2f, Screen.width/4.95f, Screen.height/10), "Record:    - - : - -", text);
				}
				else
				{
					GUI.Label(new Rect(Screen.width/1.9f, Screen.height/3.2f, Screen.width/4.95f, Screen.height/10), "Record: " + your_position + " st place", text);
				}
				
				text.normal.textColor = Color.yellow;
				GUI.Label(new Rect(Screen.width/3.85f, Screen.height/2.8f, Screen.width/5, Screen.height/10), "Your position: " + positions + " st place" ,text);
				
				text.normal.textColor = Color.white;
				GUI.Label(new Rect(Screen.width/3.85f, Screen.height/2.4f, Screen.width/5, Screen.height/10), "Drift: " + Mathf.Round(drift_point) ,text);
				
				text.normal.textColor = Color.green;
				GUI.Label(new Rect(Screen.width/1.8f, Screen.height/2.4f, Screen.width/5, Screen.height/10), "+ " + prize_for_drift + " $" ,text);
				
				if(positions == 1)
				{
					GUI.Label(new Rect(Screen.width/3.85f, Screen.height/2.11f, Screen.width/5, Screen.height/10), "Prize: " + prize + " $" ,text);
					GUI.Label(new Rect(Screen.width/3.85f, Screen.height/1.93f, Screen.width/5, Screen.height/10), "Bonus: " + summa_prize + " $" ,text);
					GUI.Box(new Rect(Screen.width/1.85f, Screen.height/2.1f, Screen.width/6f, Screen.height/7), string.Empty, completed_box);
				}
				else
				{
					GUI.Label(new Rect(Screen.width/3.85f, Screen.height/2.11f, Screen.width/5, Screen.height/10), "Prize: - - - $" ,text);
				}
			}
			
			if(PlayerPrefs.GetInt("mode_race") == 2)
			{
				text.fontSize = Screen.width/45;
				text.normal.textColor = Color.white;
				text.alignment = TextAnchor.UpperLeft;
				GUI.Label(new Rect(Screen.width/3.85f, Screen.height/3.2f, Screen.width, Screen.height/3), "Point drift: " + point_drift, text);
				
				text.normal.textColor = Color.green;
				
				// A stored drift record of 0 is treated as no record yet.
				if(your_point_drift == 0)
				{
					GUI.Label(new Rect(Screen.width/1.9f, Screen.height/3.2f, Screen.width/4.95f, Screen.height/10), "Record:    - - : - -", text);
				}
				else
				{
					GUI.Label(new Rect(Screen.width/1.9f, Screen.height/3.2f, Screen.width/4.95f, Screen.height/10), "Record: " + your_point_drift, text);
				}
				
				text.normal.textColor = Color.green;
				// The surplus bonus stays 0 unless the target was passed.
				GUI.Label(new Rect(Screen.width/1.8f, Screen.height/2.8f, Screen.width/5, Screen.height/10), "+ " + prize_for_drift_bonus + " $" ,text);
				
				text.normal.textColor = Color.yellow;
				GUI.Label(new Rect(Screen.width/3.85f, Screen.height/2.8f, Screen.width/5, Screen.height/10), "Your point drift: " + Mathf.Round(drift_point) ,text);
				
				text.normal.textColor = Color.white;
				GUI.Label(new Rect(Screen.width/3.85f, Screen.height/2.4f, Screen.width/5, Screen.height/10), "Drift: " + Mathf.Round(drift_point) ,text);
				
				text.normal.textColor = Color.green;
				GUI.Label(new Rect(Screen.width/1.8f, Screen.height/2.4f, Screen.width/5, Screen.height/10), "+ " + prize_for_drift + " $" ,text);
				
				if(positions == 1)
				{
					GUI.Label(new Rect(Screen.width/3.85f, Screen.height/2.11f, Screen.width/5, Screen.height/10), "Prize: " + prize + " $" ,text);
					GUI.Label(new Rect(Screen.width/3.85f, Screen.height/1.93f, Screen.width/5, Screen.height/10), "Bonus: " + summa_prize + " $" ,text);
					GUI.Box(new Rect(Screen.width/1.85f, Screen.height/2.1f, Screen.width/6f, Screen.height/7), string.Empty, completed_box);
				}
				else
				{
					GUI.Label(new Rect(Screen.width/3.85f, Screen.height/2.11f, Screen.width/5, Screen.height/10), "Prize: - - - $" ,text);
				}
			}
			
			// Replay loads the race scene again, and Start reruns with the same stored map, car
			// and mode.
			if(GUI.Button(new Rect(Screen.width/3.6f, Screen.height/1.55f, Screen.width/5, Screen.height/12), "Replay",button))
			{
				AdmobAd.Instance().LoadInterstitialAd(false);
				Application.LoadLevel("map");
			}
			
			if(GUI.Button(new Rect(Screen.width/1.915f, Screen.height/1.55f, Screen.width/5, Screen.height/12), "Garage",button))
			{
				Application.LoadLevel("garage");
			}
		}
	}
}
