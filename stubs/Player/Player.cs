// Stand-in for the Unity player: Unity's part and no more. It loads the scene, puts MainScript on the camera,
// sends it Start, and reads commands on standard input, running an Update frame after each:
//   click NAME     the camera's tap on that object, or why it was not tapped
//   back           the back key, held for one frame
//   wait SECONDS   frames for that long
//   look           the scenery, the active sub layouts, and each object that can be tapped, with its sprite
// After each command it prints what the Game scenery shows: the text areas, the faces, the item bag.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using static com.dornetro.unityLibraries.LS;

public static class Player
{
	const float frameTime = 1f / 30f;
	static GameObject camera;

	public static void Main()
	{
		Start();
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null) Command(line);
	}

	public static void Start()
	{
		SceneManager.LoadScene(Path.Combine(AppContext.BaseDirectory, "Scene.txt"));
		Application.hasQuit = false;
		Time.deltaTime = frameTime;
		camera = GameObject.Find("Camera");
		camera.AddComponent<MainScript>();
		camera.SendMessage("Start");
		Status();
	}

	public static void Command(string line)
	{
		Console.WriteLine("> " + line);
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.TrimEntries);
		if (words[0] == "click" && words.Length == 2)
		{
			string refusal = UICamera.Tap(words[1]);
			if (refusal != null) Console.WriteLine(refusal);
			Frame();
		}
		else if (words[0] == "back")
		{
			Input.keyDown = KeyCode.Escape;
			Frame();
			Input.keyDown = KeyCode.None;
		}
		else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		{
			for (; seconds > 0f && !Application.hasQuit; seconds -= frameTime) Frame();
		}
		else if (words[0] == "look")
		{
			Look();
			Frame();
		}
		else
		{
			Console.WriteLine("commands: click NAME, back, wait SECONDS, look");
			return;
		}
		Status();
	}

	static void Frame() { camera.SendMessage("Update"); }

	static void Look()
	{
		Console.WriteLine("scenery: " + string.Join(" ", Control.layouts.Where(l => l.Value.activeSelf).Select(l => l.Key)));
		Console.WriteLine("sub layouts: " + string.Join(" ", Control.subLayouts.Where(l => l.Value.activeInHierarchy).Select(l => l.Key)));
		foreach (GameObject o in SceneManager.objects.Where(o => UICamera.WhyNotTappable(o) == null))
			Console.WriteLine("  " + o.name + " " + o.GetComponent<UISprite>()?.spriteName);
	}

	static void Status()
	{
		GameObject textArea = GameObject.Find("Textarea");
		if (textArea == null) return;	// the Game scenery is not shown
		GameObject miniFace = GameObject.Find("MiniFace"), bigCharacter = GameObject.Find("BigCharacter");
		string mini = UICamera.IsOnStage(miniFace) ? " (" + miniFace.GetComponent<UISprite>().spriteName + ")" : "";
		string big = UICamera.IsOnStage(bigCharacter) ? " (" + string.Join(" ", new[] { "eye", "lip", "body" }.Select(part => bigCharacter.transform.Find(part).gameObject.GetComponent<UISprite>().spriteName)) + ")" : "";
		Console.WriteLine("text: " + textArea.GetComponent<UILabel>().text + mini);
		Console.WriteLine("big text: " + GameObject.Find("BigTextarea").GetComponent<UILabel>().text + big);
		Console.WriteLine("bag: " + string.Join(" ", Globals.itemBag.Skip(1).Select(i => i == 0 ? "-" : i.ToString())) + "  selected: " + Globals.selectedItem);
	}
}
