using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static com.dornetro.unityLibraries.LS;

// The game keeps its state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game as the player does: the scene loaded, MainScript started, commands from the player, what it printed.
public static class Play
{
	static StringWriter output;

	// A freshly loaded scene and a fresh Start, then the steps; what all of it printed.
	public static string Start(string steps = "")
	{
		output = new StringWriter();
		// Each Start gives the player's printing a new writer, so nothing printed by an earlier
		// test shows up here.
		Console.SetOut(output);
		Player.Start();
		Do(steps);
		return output.ToString();
	}

	// The Title's start and the first visit's event.
	public static string NewGame(string steps = "") => Start("title_button_start tap6 " + steps);

	// Runs space-separated steps as the player's commands: NAME is a click on it, tapN N taps on the event area,
	// selN a click on the bag slot that holds item N, R and L the room arrows, B the back arrow, back the back key.
	public static string Do(string steps)
	{
		// Only what these steps print is returned: with 120 characters already written and 30 more
		// printed, the result is characters 120 to 149.
		int from = output.GetStringBuilder().Length;
		foreach (string step in steps.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			if (step == "back") Player.Command("back");
			else if (step.StartsWith("tap")) for (int i = int.Parse(step.Substring(3)); i > 0; i--) Player.Command("click EventModeTapArea");
			else if (step.StartsWith("sel")) Player.Command("click ItemArea" + Array.IndexOf(Globals.itemBag, int.Parse(step.Substring(3)), 1));
			else Player.Command("click " + (step == "R" ? "RoomChangeArrowRight" : step == "L" ? "RoomChangeArrowLeft" : step == "B" ? "BackToRoomArrow" : step));
		}
		return output.GetStringBuilder().ToString(from, output.GetStringBuilder().Length - from);
	}

	/// <summary>
	/// First throws when no object has that name.
	/// </summary>
	public static GameObject Object(string name) => SceneManager.objects.First(o => o.name == name);
	public static bool Active(string name) => Object(name).activeInHierarchy;
	public static bool OnStage(string name) => Active(name) && UICamera.IsOnStage(Object(name));
	public static string Sprite(string name) => Object(name).GetComponent<UISprite>().spriteName;
	public static string Text(string name) => Object(name).GetComponent<UILabel>().text;
}
