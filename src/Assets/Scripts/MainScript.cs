/*
 * Boots the game from the scene's Start. It initializes the plugin and globals, fits the camera to
 * the base resolution, and registers every layout and its script under the names other scripts
 * look up. It then sets up ads, sound and analytics, and calls GameStart last. Update forwards
 * every frame to Loop, and GameQuit runs the exit ad.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using static com.dornetro.unityLibraries.LS;

public class MainScript : MonoBehaviour {
	void Start () {
		dornetroUnityPlugin2.Initialize();
		LS.Globals.init();

		LS.Globals.SetDornetroAppIDs("YOUR_APP_ID","YOUR_APP_SUB_ID");
		LS.Globals.dornetroAppCategory = "moe";
		LS.Globals.androidPackage = "com.example.escapeFromTheClosedRoomWithShizuku";
		LS.Globals.appAppleId = "";

		dornetroUnityPlugin2.BASE_WIDTH = 720;
		dornetroUnityPlugin2.BASE_HEIGHT = 1120;
		dornetroUnityPlugin2.setStageSizeFitBaseSize(GameObject.Find("Camera"));

		LS.Set_LS_Layout(GameObject.Find("Layout_LS"));
		LS.Set_LS_AtlasFromHierarchy(GameObject.Find("Layout_LS").GetComponent<UIAtlas>());

		LS.Effect.InstantBlackOut();
		// GameObject.Find returns only active objects, so the lookups below depend on the layouts
		// being active at this point.
		LS.Control.SetChildrenActive(GameObject.Find("Camera"),true);

		// Register the script control with the Director by layout name.
		LS.Control.layouts["Title"] = GameObject.Find("Layout_Title");
		// Hint.HideHint switches back to the scene named "Title", the key registered here.
		LS.Control.scripts["Title"] = new TitleScript("Layout_Title");
		
		LS.Control.layouts["Game"] = GameObject.Find("Layout_Game");
		LS.Control.scripts["Game"] = new GameScript("Layout_Game");

		LS.Control.layouts["Clear"] = GameObject.Find("Layout_Clear");
		LS.Control.scripts["Clear"] = new ClearScript("Layout_Clear");

		// Register the sub layout controlled by another layout's script.
		LS.Control.subLayouts["Title_Dialog"] = GameObject.Find("Layout_Title_Dialog");

		LS.Control.subLayouts["Room1"] = GameObject.Find("Layout_Room1");

		LS.Control.subLayouts["Room2"] = GameObject.Find("Layout_Room2");
		LS.Control.subLayouts["Room2Detail1"] = GameObject.Find("Layout_Room2Detail1");
		LS.Control.subLayouts["Room2Detail2"] = GameObject.Find("Layout_Room2Detail2");
		LS.Control.subLayouts["Room2Detail3"] = GameObject.Find("Layout_Room2Detail3");

		LS.Control.subLayouts["Room3"] = GameObject.Find("Layout_Room3");
		LS.Control.subLayouts["Room3Detail1"] = GameObject.Find("Layout_Room3Detail1");

		LS.Control.subLayouts["Room4"] = GameObject.Find("Layout_Room4");
		LS.Control.subLayouts["Room4Detail1"] = GameObject.Find("Layout_Room4Detail1");

		LS.Control.subLayouts["Question_Mark"] = GameObject.Find("Layout_Question_Mark");
		LS.Control.subLayouts["Question_Match"] = GameObject.Find("Layout_Question_Match");
		LS.Control.subLayouts["Question_Wine"] = GameObject.Find("Layout_Question_Wine");

		// Hint.Initialize reads this key. Question_Mark.Judge likewise toggles the "Question_Wine"
		// and "Question_Mark" entries registered above.
		LS.Control.subLayouts["Hint"] = GameObject.Find("Layout_Hint");

		LS.Control.subLayouts["ItemGet"] = GameObject.Find("Layout_ItemGet");

		// Place at first the title scene.
		LS.Control.gameFirstSencery = "Title";

		// Ad setting.
		AdManager ad = AdManager.GetInstance();
		ad.Init(0);

		// Other code fetches these ads by key; Hint moves "IMobile_Icon" and later adds its own
		// "Hint" web view through the same manager.
		ad.Add(
			new IMobileIconAd.ParamSet {
				key = "IMobile_Icon",
				android_mediaId = 0,
				android_spotId = 0,
				iOS_mediaId = 0,
				iOS_spotId = 0
			},
			new IMobileBannerAd.ParamSet {
				key = "IMobile_Banner",
				android_mediaId = 0,
				android_spotId = 0,
				iOS_mediaId = 0,
				iOS_spotId = 0
			},
			new DornetroWebViewAd.ParamSet {
				key = "DornetroAd"
			}
		);

		// Every ad registered above starts hidden.
		ad.HideAll();

		// Sound setting.
		Sound.Initialize();
		Sound.SetBGMVolume(0.7f);
		
		// Initialize a AnalyticsEngine.
		dornetroUnityPlugin2.startGoogleAnalyticsCombo("UA-00000000-1","UA-00000000-2");
		dornetroUnityPlugin2.sendGoogleAnalyticsEvent("forProgrammer","start","mainScript");

		// A timing adjustment of Interstitial.
		AppStartTimeRectangleAd.waitingFirstLoop = true;
		FiveStarReview.waitingFirstLoop = true;

		// Switch "Debug Mode" 
		debugMode = false;

		// GameStart comes last so that every layout, script, ad and sound setting above is
		// registered before the game begins.
		GameStart();
	}

	void Update () { Loop(); }
	public static void GameQuit() { AppFinishTimeConfirmAd.Run(); }
}
