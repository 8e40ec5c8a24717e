// Stand-in for the Unity engine: only what the race scripts and example/ use. The host builds the
// scene, calls the scripts' messages through SendMessage and reads what OnGUI drew from GUI.drawn.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component
	{
		public GameObject gameObject;
		
		// Calls a message such as Start, Update, OnGUI or OnTriggerEnter, private or public, as the engine does.
		public void SendMessage (string methodName, object value = null)
		{
			// Unlike Unity, only this component's method is called, not every component's on the
			// GameObject, and a missing method throws instead of logging an error.
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method.Invoke(this, value == null ? null : new object[] { value });
		}
	}
	
	public class MonoBehaviour : Component
	{
	}
	
	public class Collider : Component
	{
	}
	
	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform = new Transform();
		
		public GameObject (string name)
		{
			this.name = name;
		}
		
		public void SetActive (bool value)
		{
			activeSelf = value;
		}
	}
	
	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation;
	}
	
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;
		
		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}
	
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		
		public static Quaternion Euler (float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}
	}
	
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		
		public Color (float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}
		
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color red { get { return new Color(1, 0, 0); } }
	}
	
	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter
	}
	
	public class GUIStyleState
	{
		public Color textColor;
	}
	
	public class GUIStyle
	{
		public string name = string.Empty;
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}
	
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;
		
		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
		
		public bool Contains (Vector3 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}
	
	public static class GUI
	{
		// What the last OnGUI drew, in order, and the tap that the host queued for the next one.
		public static List<string> drawn = new List<string>();
		public static Vector3? tap;
		
		public static void Box (Rect position, string text, GUIStyle style)
		{
			drawn.Add("box " + style.name);
		}
		
		public static void Label (Rect position, string text, GUIStyle style)
		{
			drawn.Add("label " + text);
		}
		
		public static bool Button (Rect position, string text, GUIStyle style)
		{
			drawn.Add("button " + (text == string.Empty ? style.name : text) + " at " + Mathf.RoundToInt(position.x) + " " + Mathf.RoundToInt(position.y) + " " + Mathf.RoundToInt(position.width) + " " + Mathf.RoundToInt(position.height));
			if(tap.HasValue && position.Contains(tap.Value))
			{
				tap = null;
				return true;
			}
			return false;
		}
	}
	
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		static Dictionary<string, float> floats = new Dictionary<string, float>();
		
		public static int GetInt (string key)
		{
			int value;
			ints.TryGetValue(key, out value);
			return value;
		}
		
		public static float GetFloat (string key)
		{
			float value;
			floats.TryGetValue(key, out value);
			return value;
		}
		
		public static void SetInt (string key, int value)
		{
			ints[key] = value;
		}
		
		public static void SetFloat (string key, float value)
		{
			floats[key] = value;
		}
		
		public static void DeleteAll ()
		{
			ints.Clear();
			floats.Clear();
		}
	}
	
	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720, where Unity gives the real screen size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}
	
	public static class Mathf
	{
		public static float Floor (float f)
		{
			return (float)Math.Floor(f);
		}
		
		public static float Round (float f)
		{
			// Halves round away from zero here, where Unity's Mathf.Round gives the even number.
			return (float)Math.Round(f, MidpointRounding.AwayFromZero);
		}
		
		public static int RoundToInt (float f)
		{
			return (int)Round(f);
		}
	}
	
	public static class Time
	{
		public static float unscaledDeltaTime;
		public static float timeScale = 1;
		
		public static float deltaTime
		{
			get { return unscaledDeltaTime * timeScale; }
		}
	}
	
	public static class Application
	{
		// The scene that a script last asked for; the host loads it and sets this back to null.
		public static string requested_level;
		
		public static void LoadLevel (string name)
		{
			// Only records the name for the host to read, where Unity would load that scene.
			requested_level = name;
		}
	}
}
