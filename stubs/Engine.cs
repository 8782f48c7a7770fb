// Stand-in for the Unity player: Application, Screen, PlayerPrefs, GUI and the frame loop (Engine)
// that loads scenes from registered builders, sends the scripts their messages, takes a click and
// records what a frame puts on the screen. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<GameObject> roots = new List<GameObject>();
		public static List<(string texture, Rect rect)> buttons = new List<(string, Rect)>();
		public static List<(Vector3 center, float radius)> spheres = new List<(Vector3, float)>();
		internal static Vector3? click;
		internal static string levelToLoad;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// Puts an object in the scene; its behaviours wake at once.
		public static void Place(GameObject gameObject)
		{
			roots.Add(gameObject);
			foreach (Component behaviour in gameObject.GetComponentsInChildren(typeof(MonoBehaviour)))
				Send(behaviour, "Awake");
		}

		public static void Load(string level)
		{
			roots.Clear();
			touching.Clear();
			buttons.Clear();
			spheres.Clear();
			levelToLoad = null;
			Application.loadedLevelName = level;
			scenes[level]();
		}

		// One frame, with an optional click at a screen pixel counted from the top left.
		public static void Frame(float clickX = -1, float clickY = -1)
		{
			click = clickX < 0 ? (Vector3?)null : new Vector3(clickX, clickY, 0);
			buttons.Clear();
			spheres.Clear();
			List<MonoBehaviour> behaviours = roots.SelectMany(root => root.GetComponentsInChildren(typeof(MonoBehaviour))).Cast<MonoBehaviour>().ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabled && !b.started))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			Triggers();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabled && b.started))
				Send(behaviour, "Update");
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabled))
			{
				GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
				Send(behaviour, "OnGUI");
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabled))
				Send(behaviour, "OnDrawGizmos");
			if (levelToLoad != null)
				Load(levelToLoad);
		}

		// The GUITexts whose position lies in the viewport.
		public static IEnumerable<GUIText> Texts()
		{
			return roots.SelectMany(root => root.GetComponentsInChildren(typeof(GUIText))).Cast<GUIText>()
				.Where(t => t.transform.position.x >= 0 && t.transform.position.x <= 1 && t.transform.position.y >= 0 && t.transform.position.y <= 1);
		}

		static void Triggers()
		{
			var colliders = roots.SelectMany(root => root.GetComponentsInChildren(typeof(Collider)).Where(c => !(c is WheelCollider)).Select(c => (root, collider: (Collider)c))).ToList();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i].collider, b = colliders[j].collider;
					if (colliders[i].root == colliders[j].root)
						continue;
					if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius)
						touching.Remove((a, b));
					else if (touching.Add((a, b)))
					{
						foreach (Component behaviour in a.gameObject.GetComponentsInChildren(typeof(MonoBehaviour)))
							Send(behaviour, "OnTriggerEnter", b);
						foreach (Component behaviour in b.gameObject.GetComponentsInChildren(typeof(MonoBehaviour)))
							Send(behaviour, "OnTriggerEnter", a);
					}
				}
		}

		// Messages are found by name, public or not.
		static void Send(Component behaviour, string message, params object[] args)
		{
			behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
		}
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName;

		// The level replaces the loaded one at the end of the frame.
		public static void LoadLevel(string name) => Engine.levelToLoad = name;
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
		public static int sleepTimeout;
	}

	// Kept in a plain text file in the working folder, read on first use and written by Save.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs
		{
			get
			{
				if (prefs == null)
					prefs = File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				return prefs;
			}
		}

		public static int GetInt(string key) => Prefs.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => Prefs[key] = value;
		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static void DeleteAll() => prefs = new Dictionary<string, int>();
		public static void Save() => File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value));
	}

	public class GUIStyle
	{
		public static implicit operator GUIStyle(string styleName) => new GUIStyle();
	}

	public static class GUI
	{
		public static Matrix4x4 matrix;

		// The rect goes through matrix onto the screen; the frame's click, if inside, is used up here.
		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			Vector3 from = matrix.MultiplyPoint(new Vector3(position.x, position.y, 0));
			Vector3 to = matrix.MultiplyPoint(new Vector3(position.x + position.width, position.y + position.height, 0));
			Engine.buttons.Add((image.name, new Rect(from.x, from.y, to.x - from.x, to.y - from.y)));
			if (!(Engine.click is Vector3 click) || click.x < from.x || click.x >= to.x || click.y < from.y || click.y >= to.y)
				return false;
			Engine.click = null;
			return true;
		}
	}
}
