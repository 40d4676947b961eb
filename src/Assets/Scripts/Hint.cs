/*
 * Shows and hides the hint overlay, whose text is a web view ad loaded with a page chosen from the
 * player's progress. Initialize binds the layout's buttons. DisplayHint opens the overlay,
 * creating the "Hint" web view on first use and reloading it afterwards. DisplayMoreHint reloads
 * the same hint number with the more-hint parameter, and HideHint closes the overlay. While the
 * overlay is open the back key closes it, and HideHint then points the back key at the title
 * scene; the icon ad is moved to a different height while the overlay shows.
 */
using UnityEngine;
using System.Collections.Generic;

using com.dornetro.unityLibraries;
using static com.dornetro.unityLibraries.LS;

// Script for the hint layout.
public class Hint {
	public static GameObject selfLayout;
	/// <summary>
	/// Set once the "Hint" web view ad has been added, so later calls reload that ad instead of
	/// adding a second one.
	/// </summary>
	private static bool webviewInited = false;
	public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();

	/// <summary>
	/// Puzzle screens set this to override the progress-based hint number; an empty string means no
	/// override.
	/// </summary>
	public static string extraHint = "";

	// The initialization.
	public static void Initialize() {
		//! Defining UI -------------------------------------------------------->>
		selfLayout = Control.subLayouts["Hint"];
		GO = GameObjectUtils.FindAllChildrenGameObject(selfLayout);

		// Back button.
		ClickEvent.SetOnClickEvent(GO["hint_back_arrow"], () => HideHint());
		
		// Related button.
		ClickEvent.SetOnClickEvent(GO["hint_other_game"],() => {
			Application.OpenURL("http://apps.example/category.html?category=escape");
		});

		// Returning button.
		ClickEvent.SetOnClickEvent(GO["hint_bottom_back_to_stage"], () => HideHint());

		// More hint button.
		ClickEvent.SetOnClickEvent(GO["hint_bottom_more_hint"], () => DisplayMoreHint());

		// First hint button.
		ClickEvent.SetOnClickEvent(GO["hint_bottom_hint"], () => DisplayHint());
		//! Defining UI <<--------------------------------------------------------

	}

	// Display a hint.
	public static void DisplayHint() {
		Control.SetBackKeyEvent(()=>{
			HideHint();
		});

		string hintNumber = GetHintNumber();
		dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director","hint",hintNumber);
		// The two bottom buttons trade places here, so the first hint offers the more-hint button,
		// and DisplayMoreHint swaps them back.
		GameScript.ObjectMoveIn(GO["hint_bottom_more_hint"]);
		GameScript.ObjectMoveOut(GO["hint_bottom_hint"]);

		var ad = AdManager.GetInstance();

		ad.Get("IMobile_Icon").Move(0, -368);

		selfLayout.SetActive(true);
		if(!webviewInited) {
			webviewInited = true;
			ad.Add(
				new DornetroWebViewAd.ParamSet {
					key = "Hint",
					url = "http://apps.example/applicationWebView/escapeFromTheClosedRoomWithShizuku/hint.html?hint_number=" + hintNumber + "&app_id=" + LS.Globals.dornetroAppId,
					y = 94,
					width = 720,
					height = 734
				}
			);
		}else{
			(ad.Get("Hint") as DornetroWebViewAd).ReloadURL("http://apps.example/applicationWebView/escapeFromTheClosedRoomWithShizuku/hint.html?hint_number=" + hintNumber + "&app_id=" + LS.Globals.dornetroAppId);
			AdManager.GetInstance().Get("Hint").Show();
		}
	}

	// Display more hint.
	public static void DisplayMoreHint() {
		GameScript.ObjectMoveOut(GO["hint_bottom_more_hint"]);
		GameScript.ObjectMoveIn(GO["hint_bottom_hint"]);
		string hintNumber = GetHintNumber();
		(AdManager.GetInstance().Get("Hint") as DornetroWebViewAd).ReloadURL("http://apps.example/applicationWebView/escapeFromTheClosedRoomWithShizuku/hint.html?hint_number=" + hintNumber + "&app_id=" + LS.Globals.dornetroAppId + "&more_hint=1");
		AdManager.GetInstance().Get("Hint").Show();
	}

	// Hide a hint.
	public static void HideHint() {
		Control.SetBackKeyEvent(()=>{ Control.changeScenery("Title"); });

		AdManager.GetInstance().Get("Hint").Hide();
		AdManager.GetInstance().Get("IMobile_Icon").Move(0, -465);
		selfLayout.SetActive(false);
	}

	// Display a hint number.
	public static string GetHintNumber() {
		// Flags are checked from latest progress to earliest and the first set one wins; for
		// example, with R1_item2Get set but none of the flags checked above it, the result is "3".
		if(extraHint != "") return extraHint;
		if(Globals.flags["R4_item10Get"]) return "10";
		if(Globals.flags["R2_item9InWater"]) return "9";
		if(Globals.flags["R3_item9Get"]) return "8";
		if(Globals.flags["R1_item8Get"]) return "7";
		if(Globals.flags["R2_item7Get"]) return "6";
		if(Globals.flags["R2_Sprinkler"]) return "5";
		if(Globals.flags["R3_StandMirror2"]) return "4";
		if(Globals.flags["R1_item2Get"]) return "3";
		if(Globals.flags["R3_StandMirror"]) return "2";
		return "1";
	}
}
