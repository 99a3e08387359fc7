// Stand-in for the Unity engine (not Unity itself): the player loop that the host drives through
// Host, and the static services the game's scripts call (Application, Time, Input, Screen, Random,
// Debug). Only the members the scripts use, each doing its real work.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	// The host's side of the engine: it registers the code that builds each level, loads the
	// first one, presses keys and steps frames.
	public static class Host
	{
		private static Dictionary<string, Action> m_levels = new Dictionary<string, Action>();
		private static HashSet<(Collider, Collider)> m_touching = new HashSet<(Collider, Collider)>();
		internal static HashSet<KeyCode> m_keys = new HashSet<KeyCode>();
		internal static string m_levelToLoad;
		internal static bool m_isLoading;

		public static bool m_isRunning;
		public static string m_dataPath;

		public static void registerLevel(string name, Action build) {
			m_levels[name] = build;
		}

		// Drops every object, kept ones too, and loads the first level.
		public static void start(string firstLevel) {
			foreach(GameObject obj in GameObject.m_objects) obj.m_isDestroyed = true;
			GameObject.m_objects.Clear();
			m_keys.Clear();
			Time.timeScale = 1;
			m_isRunning = true;
			loadLevel(firstLevel);
		}

		// Every live object, in the order they were made.
		public static GameObject[] objects() {
			return GameObject.m_objects.ToArray();
		}

		// Keys pressed for the next frame only.
		public static void press(params KeyCode[] keys) {
			m_keys.UnionWith(keys);
		}

		// One frame: Start for behaviours not yet started, then Update, LateUpdate, the triggers,
		// and at the end the level that LoadLevel asked for.
		public static void step(float frameTime) {
			Time.deltaTime = frameTime * Time.timeScale;
			List<Component> behaviours = new List<Component>();
			foreach(GameObject obj in GameObject.m_objects)
				if(obj.activeInHierarchy) behaviours.AddRange(obj.m_components);

			foreach(Component behaviour in behaviours) {
				if(behaviour.m_isAwake && !behaviour.m_isStarted && isActive(behaviour)) {
					behaviour.m_isStarted = true;
					behaviour.call("Start", null);
				}
			}
			foreach(Component behaviour in behaviours)
				if(behaviour.m_isStarted && isActive(behaviour)) behaviour.call("Update", null);
			foreach(Component behaviour in behaviours)
				if(behaviour.m_isStarted && isActive(behaviour)) behaviour.call("LateUpdate", null);
			stepTriggers();

			m_keys.Clear();
			if(m_levelToLoad != null) loadLevel(m_levelToLoad);
		}

		private static bool isActive(Component behaviour) {
			return behaviour && behaviour.gameObject.activeInHierarchy;
		}

		private static void stepTriggers() {
			List<Collider> colliders = new List<Collider>();
			foreach(GameObject obj in GameObject.m_objects)
				if(obj.activeInHierarchy && obj.GetComponent<Collider>()) colliders.Add(obj.GetComponent<Collider>());

			foreach(Collider trigger in colliders) {
				if(!trigger.isTrigger) continue;
				foreach(Collider other in colliders) {
					if(other == trigger) continue;
					string message = null;
					if(trigger.overlaps(other)) {
						if(m_touching.Add((trigger, other))) message = "OnTriggerEnter";
					}
					else if(m_touching.Remove((trigger, other))) message = "OnTriggerExit";
					if(message == null) continue;
					trigger.gameObject.SendMessage(message, other);
					other.gameObject.SendMessage(message, trigger);
				}
			}
		}

		// Destroys what DontDestroyOnLoad did not keep, builds the level, then wakes it.
		private static void loadLevel(string name) {
			m_levelToLoad = null;
			foreach(GameObject obj in GameObject.m_objects.ToArray()) {
				if(obj.root().m_isKept) continue;
				obj.m_isDestroyed = true;
				GameObject.m_objects.Remove(obj);
			}
			m_touching.Clear();

			m_isLoading = true;
			m_levels[name]();
			m_isLoading = false;
			foreach(GameObject obj in GameObject.m_objects.ToArray())
				obj.awakeTree();
		}
	}

	public static class Application
	{
		// A blank 1x1 PNG: there is no renderer to take a real screenshot.
		private static readonly byte[] m_blankPng = {
			0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52,
			0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01, 0x08, 0x00, 0x00, 0x00, 0x00, 0x3A, 0x7E, 0x9B,
			0x55, 0x00, 0x00, 0x00, 0x0A, 0x49, 0x44, 0x41, 0x54, 0x78, 0x9C, 0x63, 0x60, 0x00, 0x00, 0x00,
			0x02, 0x00, 0x01, 0x48, 0xAF, 0xA4, 0x71, 0x00, 0x00, 0x00, 0x00, 0x49, 0x45, 0x4E, 0x44, 0xAE,
			0x42, 0x60, 0x82 };

		public static string persistentDataPath {
			get { return Directory.CreateDirectory(Host.m_dataPath).FullName; }
		}

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) {
			Host.m_levelToLoad = name;
		}

		public static void Quit() {
			foreach(GameObject obj in GameObject.m_objects.ToArray())
				obj.SendMessage("OnApplicationQuit");
			Host.m_isRunning = false;
		}

		public static void CaptureScreenshot(string filename) {
			File.WriteAllBytes(filename, m_blankPng);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode
	{
		None, Space, Return, Escape, Alpha1, Alpha2, Alpha3, H, F3
	}

	public static class Input
	{
		public static bool anyKey {
			get { return Host.m_keys.Count > 0; }
		}

		public static bool GetKey(KeyCode key) {
			return Host.m_keys.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key) {
			return Host.m_keys.Contains(key);
		}
	}

	public static class Screen
	{
		public static bool showCursor = true;
	}

	public static class Random
	{
		private static System.Random m_random = new System.Random();

		// The upper bound is excluded.
		public static int Range(int min, int max) {
			return min < max ? m_random.Next(min, max) : min;
		}
	}

	public static class Debug
	{
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}
	}

	public class HideInInspector : Attribute
	{
	}
}
