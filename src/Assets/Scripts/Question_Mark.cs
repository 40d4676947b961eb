/*
 * Runs a three-dial number puzzle. Each dial click advances its digit, wrapping from 5 back to 0,
 * and the set button checks the combination. A correct answer flags Clear_Mark and hands over to
 * the wine puzzle, while a wrong one resets the dials. While the puzzle is open the hint override
 * is "9"; the back button clears it again.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using static com.dornetro.unityLibraries.LS;

// Mark question script.
public class Question_Mark {
	public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();

	public static int leftNumber = 0, centerNumber = 0, rightNumber = 0;

	// Initialization.
	public static void Initialize() {
		GO = GameObjectUtils.FindAllChildrenGameObject(GameObject.Find("Layout_Question_Mark"));
		ClickEvent.SetOnClickEvent(GO["mark_button_back"],() => {
			Hint.extraHint = "";
			GameScript.SetActiveRoomLayout();
		});
		ClickEvent.SetOnClickEvent(GO["mark_number_1"],() => { leftNumber ++; SetImages();});
		ClickEvent.SetOnClickEvent(GO["mark_number_2"],() => { centerNumber ++; SetImages();});
		ClickEvent.SetOnClickEvent(GO["mark_number_3"],() => { rightNumber ++; SetImages();});
		ClickEvent.SetOnClickEvent(GO["mark_button_set"],() => Judge());
	}

	// Start 
	public static void StartQuestion() {
		ResetQuestion();
		Sound.PlaySE("Sound/Start",1);
	}
	
	// Reset
	public static void ResetQuestion() {
		GameScript.SetArrowOff();
		leftNumber = 0;
		centerNumber = 0;
		rightNumber = 0;
		SetImages();
		// GetHintNumber returns this value instead of the progress-based number until the back
		// button clears it.
		Hint.extraHint = "9";
	}

	// Set Images.
	public static void SetImages() {
		// The click handlers increment before calling this, so a dial at 5 becomes 6 and is
		// wrapped to 0 here, keeping sprite names between mark_number_0 and mark_number_5.
		if(leftNumber > 5) leftNumber = 0;
		if(centerNumber > 5) centerNumber = 0;
		if(rightNumber > 5) rightNumber = 0;
		ImageUtils.ChangeSprite(GO["mark_number_1"],"mark_number_" + leftNumber);
		ImageUtils.ChangeSprite(GO["mark_number_2"],"mark_number_" + centerNumber);
		ImageUtils.ChangeSprite(GO["mark_number_3"],"mark_number_" + rightNumber);
	}
	
	// Judge.
	public static void Judge() { 
		if(leftNumber == 5 && centerNumber == 1 && rightNumber == 2){
			Globals.flags["Clear_Mark"] = true;
			// The wine puzzle is reset before its layout is activated, so it opens in its start
			// state.
			Question_Wine.ResetQuestion();

			Control.subLayouts["Question_Wine"].SetActive(true);
			Control.subLayouts["Question_Mark"].SetActive(false);

			GameScript.StartEventMode(new string[]{"text わ！別のパズルが出てきたのです！ odoroki"});

			dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director","clear","9");
			Sound.PlaySE("Sound/Clear",1);
		}else {
			ResetQuestion();
			GameScript.StartEventMode(new string[]{"text 違ったみたいなのです・・・ komari"});
			Sound.PlaySE("Sound/Boo",1);
		}
	}
}
