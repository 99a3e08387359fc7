// The start: plays the part that the Unity player plays for this game. It registers the code that
// builds each level (Levels), loads "Logo", then runs the commands typed on standard input.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class Program
{
	public const float FRAME_TIME = 0.02f;

	// The save folder is the first argument, or one kept in the user's data folder.
	public static void Main(string[] args) {
		Host.m_dataPath = args.Length > 0 ? args[0]
			: Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "basketball");
		Levels.register();
		Host.start("Logo");

		string line;
		while(Host.m_isRunning && (line = Console.ReadLine()) != null) {
			try {
				Console.Write(run(line));
			}
			catch(Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
		if(Host.m_isRunning) Application.Quit();
	}

	// Runs one command and returns what it prints.
	public static string run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0) return "";
		switch(words[0]) {
			case "wait":
				int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FRAME_TIME);
				for(int i=0; i<frames && Host.m_isRunning; i++) Host.step(FRAME_TIME);
				return "";
			case "click":
				find(words[1]).SendMessage("OnClick");
				return "";
			case "slide":
				find(words[1]).GetComponent<UISlider>().sliderValue = float.Parse(words[2], CultureInfo.InvariantCulture);
				return "";
			case "key":
				// The keys count during the one frame that this runs.
				Host.press(Array.ConvertAll(words[1].Split('+'), Enum.Parse<KeyCode>));
				Host.step(FRAME_TIME);
				return "";
			case "show":
				return show();
			case "quit":
				Application.Quit();
				return "";
		}
		return "unknown command: " + words[0] + "\n";
	}

	// The active object at PATH: a root object's name, then its children's.
	private static GameObject find(string path) {
		string[] names = path.Split('/', 2);
		GameObject root = GameObject.Find(names[0]);
		Transform found = root == null || names.Length == 1 ? root?.transform : root.transform.Find(names[1]);
		if(found == null || !found.gameObject.activeInHierarchy) throw new ArgumentException("no active object at " + path);
		return found.gameObject;
	}

	private static string show() {
		StringBuilder res = new StringBuilder("cursor: " + (Screen.showCursor ? "shown" : "hidden") + "\n");
		foreach(GameObject obj in Host.objects()) {
			if(!obj.activeInHierarchy) continue;
			string path = obj.name;
			for(Transform t = obj.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;

			if(obj.GetComponent<UILabel>()) res.AppendLine(path + ": " + obj.GetComponent<UILabel>().text);
			if(obj.GetComponent<UISprite>()) res.AppendLine(path + ": " + obj.GetComponent<UISprite>().spriteName);
			if(obj.GetComponent<UnityEngine.UI.Text>()) res.AppendLine(path + ": " + obj.GetComponent<UnityEngine.UI.Text>().text);
		}
		return res.ToString();
	}
}
