// Stand-ins for the car scripts that sit on the cars in the game and work from the engine's wheel
// physics, which is not here: only the members that GUI_element uses. example/ sets Speed,
// half_speed and drift_go as the player drives.
using UnityEngine;

public class CarControllerV2 : MonoBehaviour
{
	public bool canControl;
	
	public static float Speed;
	public static float half_speed;
}

public class CarAIControl : MonoBehaviour
{
	public bool driving;
}

public class drift : MonoBehaviour
{
	public static bool drift_go;
}
