/*
 * Runs the puzzle on Layout_Question_Wine. Eight panels each cycle through four states when
 * tapped, the values of all panels add up to getWine, which decides how many of four indicator
 * icons are shown, and the OK button checks one fixed arrangement. StartQuestion and the Failed
 * retry both go through ResetQuestion, which sets every panel to state 3 and turns input back on.
 * Judge turns input off and shows Clear or Failed, and SetImages hides both again on its next
 * call. Solving it grants item 10 and shows a banner ad, which the Clear back button hides.
 */
using System.Collections.Generic;
using UnityEngine;
using static com.dornetro.unityLibraries.LS;

public class Question_Wine
{
	public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();
	/// <summary>
	/// Recomputed from the panels on every SetImages call. Judge reads it.
	/// </summary>
	public static int getWine = 0;
	/// <summary>
	/// Holds a state from 1 to 4 for panels 1 to 8. Index 0 is never used.
	/// </summary>
	public static int[] panel = new int[9];

	public static void Initialize()
	{
		GO = GameObjectUtils.FindAllChildrenGameObject(GameObject.Find("Layout_Question_Wine"));
		ClickEvent.SetOnClickEvent(GO["wine_button_back"], () => { Hint.extraHint = string.Empty; GameScript.SetActiveRoomLayout(); }, UIButtonMessage.Trigger.OnClick);
		for (int i = 1; i <= 8; i++)
		{
			// The loop variable is copied because a for loop shares one i across all lambdas,
			// which would otherwise all read 9 after the loop ends.
			int index = i;
			ClickEvent.ModificationColliderSize(GO["panel" + i], 2, 1);
			// The panel value is incremented here and SetImages wraps 5 back to 1, so taps cycle
			// 3→4→1→2→3.
			ClickEvent.SetOnClickEvent(GO["panel" + i], () => { panel[index]++; SetImages(); }, UIButtonMessage.Trigger.OnClick);
		}
		ClickEvent.SetOnClickEvent(GO["wine_button_ok"], () => { Judge(); }, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["Clear"].transform.Find("Clear_ButtonBack"), () =>
		{
			Hint.extraHint = string.Empty;
			AdManager.GetInstance().Get("IMobile_Banner").Hide();
			GameScript.SetActiveRoomLayout();
		});
		ClickEvent.SetOnClickEvent(GO["Failed"].transform.Find("Failed_ButtonBack"), () => { Hint.extraHint = string.Empty; GameScript.SetActiveRoomLayout(); });
		ClickEvent.SetOnClickEvent(GO["Failed"].transform.Find("Failed_ButtonRetry"), () => { ResetQuestion(); });
	}

	public static void StartQuestion()
	{
		ResetQuestion();
		Sound.PlaySE("Sound/Start", 1);
	}

	public static void ResetQuestion()
	{
		GameScript.SetArrowOff();
		getWine = 0;
		for (int i = 1; i <= 8; i++)
		{
			panel[i] = 3;
			ClickEvent.SetBoxColliderActive(GO["panel" + i], true);
		}
		GameScript.ObjectMoveIn(GO["wine_alpha_wine"]);
		GameScript.ObjectMoveIn(GO["wine_button_ok"]);
		GameScript.ObjectMoveIn(GO["wine_button_back"]);
		SetImages();
		// The hint key stays set while the puzzle is open. Every back button clears it.
		Hint.extraHint = "wine";
	}

	public static void SetImages()
	{
		GO["Clear"].SetActive(false);
		GO["Failed"].SetActive(false);
		getWine = 0;
		for (int i = 1; i <= 8; i++)
		{
			if (panel[i] > 4) panel[i] = 1;
			ImageUtils.ChangeSprite(GO["panel" + i], "wine_wine" + panel[i]);
			// Each panel adds 3 minus its state: 1 adds +2, 2 adds +1, 3 adds 0 and 4 adds −1.
			// Starting with all panels at 3 gives 0.
			getWine += 3 - panel[i];
		}
		// The icons add up as the total grows: a total of 2 shows get1 and get2, any total above 4
		// shows all four, and a total of 0 or less shows none.
		if (getWine >= 4) GameScript.ObjectMoveIn(GO["wine_get4"]);
		else GameScript.ObjectMoveOut(GO["wine_get4"]);
		if (getWine >= 3) GameScript.ObjectMoveIn(GO["wine_get3"]);
		else GameScript.ObjectMoveOut(GO["wine_get3"]);
		if (getWine >= 2) GameScript.ObjectMoveIn(GO["wine_get2"]);
		else GameScript.ObjectMoveOut(GO["wine_get2"]);
		if (getWine >= 1) GameScript.ObjectMoveIn(GO["wine_get1"]);
		else GameScript.ObjectMoveOut(GO["wine_get1"]);
	}

	public static void Judge()
	{
		GameScript.ObjectMoveOut(GO["wine_alpha_wine"]);
		GameScript.ObjectMoveOut(GO["wine_button_ok"]);
		GameScript.ObjectMoveOut(GO["wine_button_back"]);
		GameScript.ObjectMoveOut(GO["wine_get1"]);
		GameScript.ObjectMoveOut(GO["wine_get2"]);
		GameScript.ObjectMoveOut(GO["wine_get3"]);
		GameScript.ObjectMoveOut(GO["wine_get4"]);
		// Panel colliders are turned off so the arrangement cannot change until ResetQuestion
		// turns them back on.
		for (int i = 1; i <= 8; i++)
		{
			ClickEvent.SetBoxColliderActive(GO["panel" + i], false);
		}
		// The solution has four panels at 4 and four at 1, which totals 4×(−1)+4×2=4. The getWine
		// check therefore always holds when the pattern matches.
		if (getWine == 4 && panel[1] == 4 && panel[2] == 1 && panel[3] == 4 && panel[4] == 1 && panel[5] == 1 && panel[6] == 4 && panel[7] == 1 && panel[8] == 4)
		{
			GameScript.GetItem(10);
			Globals.flags["R4_item10Get"] = true;
			GO["Clear"].SetActive(true);
			GameScript.StartEventMode("text すごいのです！お兄ちゃんさすがなのです！ warai");
			AdManager.GetInstance().Get("IMobile_Banner").Show();
			AdManager.GetInstance().Get("IMobile_Banner").Move(0, -92);
			Sound.PlaySE("Sound/Clear", 1);
			dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "clear", "10");
		}
		else
		{
			GO["Failed"].SetActive(true);
			GameScript.StartEventMode("text 違ったみたいなのです・・・ komari");
			Sound.PlaySE("Sound/Boo", 1);
		}
	}
}
