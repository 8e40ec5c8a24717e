using UnityEngine;

/// <summary>
/// The trigger on each of the track's four gates: id 0 is the start/finish line, 1 to 3 follow in
/// order round the lap. It counts the checkpoints that GUI_element sets up at Start.
/// </summary>
public class finish_chekPoint : MonoBehaviour
{
	public int id;
	
	public static int finish_position;
	
	void OnTriggerEnter (Collider other)
	{
		// Drift mode ends on its clock alone.
		if(PlayerPrefs.GetInt("mode_race") == 2)
		{
			return;
		}
		
		// The player counts only the gate that comes next, so no gate can be skipped.
		if(other.gameObject.tag == "Player" && id == GUI_element.id_chec)
		{
			GUI_element.chec_point -= 1;
			GUI_element.id_chec = (id + 1) % 4;
			
			if(GUI_element.chec_point < 0)
			{
				finish_position = 1;
				
				if(GUI_element.chec_point_bot_1 < 0)
				{
					finish_position += 1;
				}
				
				if(GUI_element.chec_point_bot_2 < 0)
				{
					finish_position += 1;
				}
				
				if(GUI_element.chec_point_bot_3 < 0)
				{
					finish_position += 1;
				}
			}
		}
		
		if(other.gameObject.tag == "bot_1")
		{
			GUI_element.chec_point_bot_1 -= 1;
		}
		
		if(other.gameObject.tag == "bot_2")
		{
			GUI_element.chec_point_bot_2 -= 1;
		}
		
		if(other.gameObject.tag == "bot_3")
		{
			GUI_element.chec_point_bot_3 -= 1;
		}
	}
}
