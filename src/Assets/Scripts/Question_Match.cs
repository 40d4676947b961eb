/*
 * Runs the matchstick puzzle with five slots: slots 1 and 4 route to Clear and the other three to
 * Failed. A slot only reacts when the selected item is 3. Then the match appears in that slot, all
 * five colliders are disabled so only one placement counts, and the result text and bottom buttons
 * move in. Retry calls ResetQuestion, which hides the results, makes every slot invisible and
 * clickable again, and sets the hint override to "match". Both back buttons clear that override
 * and return to the room layout.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using static com.dornetro.unityLibraries.LS;

// Match question script.
public class Question_Match {
	public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();

	// Initialization.
	public static void Initialize() {
		GO = GameObjectUtils.FindAllChildrenGameObject(GameObject.Find("Layout_Question_Match"));
		
		// Collider setting.
		ClickEvent.ModificationColliderSize(GO["match1"],3f,1f);
		ClickEvent.ModificationColliderSize(GO["match2"],3f,1f);
		ClickEvent.ModificationColliderSize(GO["match3"],3f,1f);
		ClickEvent.ModificationColliderSize(GO["match4"],3f,1f);
		ClickEvent.ModificationColliderSize(GO["match5"],3f,1f);

		// Click event.
		ClickEvent.SetOnClickEvent(GO["match1"],() => Clear(1),UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["match2"],() => Failed(2),UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["match3"],() => Failed(3),UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["match4"],() => Clear(4),UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["match5"],() => Failed(5),UIButtonMessage.Trigger.OnClick);
		
		// Back button.
		ClickEvent.SetOnClickEvent(GO["match_button_back"],() => {
			Hint.extraHint = "";
			GameScript.SetActiveRoomLayout();		
		});
		ClickEvent.SetOnClickEvent(GO["match_bottom_button_back"],() => {
			Hint.extraHint = "";
			GameScript.SetActiveRoomLayout();
		});
		
		// Retry button.
		ClickEvent.SetOnClickEvent(GO["match_bottom_button_retry"],() => ResetQuestion());

		// Hint button.
		ClickEvent.SetOnClickEvent(GO["match_background"],() => GameScript.StartEventMode(new string[]{"text どうしたらいいのでしょう？ komari"}));
	}

	// Start.
	public static void StartQuestion() {
		ResetQuestion();
		Sound.PlaySE("Sound/Start",1);
	}

	// Reset.
	// Hide all editing.
	// Hide the matchsticks and make them clickable again.
	public static void ResetQuestion() {
		// Everything Clear or Failed reveals is moved out here, which lets ResetQuestion serve as
		// the retry handler as well as the start step.
		GameScript.ObjectMoveOut(GO["match_clear_text"]);
		GameScript.ObjectMoveOut(GO["match_failed_text"]);
		GameScript.ObjectMoveOut(GO["match_bottom_button_back"]);
		GameScript.ObjectMoveOut(GO["match_bottom_button_retry"]);
		GameScript.ObjectMoveOut(GO["match_se"]);
		// Alpha 0 hides each slot's match sprite; the colliders re-enabled below keep the
		// invisible slots clickable.
		GO["match1"].GetComponent<UISprite>().alpha = 0.0f;
		GO["match2"].GetComponent<UISprite>().alpha = 0.0f;
		GO["match3"].GetComponent<UISprite>().alpha = 0.0f;
		GO["match4"].GetComponent<UISprite>().alpha = 0.0f;
		GO["match5"].GetComponent<UISprite>().alpha = 0.0f;
		ClickEvent.SetBoxColliderActive(GO["match1"],true);
		ClickEvent.SetBoxColliderActive(GO["match2"],true);
		ClickEvent.SetBoxColliderActive(GO["match3"],true);
		ClickEvent.SetBoxColliderActive(GO["match4"],true);
		ClickEvent.SetBoxColliderActive(GO["match5"],true);
		GameScript.SetArrowOff();
		// GetHintNumber returns "match" while this override is set.
		Hint.extraHint = "match";
	}

	// Place the matchstick on a correct spot.
	public static void Clear(int matchNumber) {
		// Without item 3 selected, the slot only starts a message event; no flag, sprite or
		// collider changes.
		if(Globals.selectedItem == 3) {
			GO["match" + matchNumber].GetComponent<UISprite>().alpha = 1f;
			GameScript.ObjectMoveIn(GO["match_clear_text"]);
			GameScript.ObjectMoveIn(GO["match_bottom_button_back"]);
			GameScript.ObjectMoveIn(GO["match_se"]);
			ClickEvent.SetBoxColliderActive(GO["match1"],false);
			ClickEvent.SetBoxColliderActive(GO["match2"],false);
			ClickEvent.SetBoxColliderActive(GO["match3"],false);
			ClickEvent.SetBoxColliderActive(GO["match4"],false);
			ClickEvent.SetBoxColliderActive(GO["match5"],false);
			Globals.flags["Clear_Match"] = true;
			// Records which accepted slot was used, 1 or 4, alongside the Clear_Match flag.
			Globals.setting["Clear_MatchNumber"] = matchNumber;
			GameScript.StartEventMode(new string[]{"text 正解なのです！@ warai","text 引き出しさんから音がしましたのです！ odoroki"});
			Sound.PlaySE("Sound/Gata",1);
		}else {
			GameScript.StartEventMode(new string[]{"text ここの部分、ちょっとくぼんでるです。マッチ棒がピッタリはまりそうなのです hohoemi"});
		}
	}

	// Place the matchstick on a wrong spot.
	public static void Failed(int matchNumber) {
		if(Globals.selectedItem == 3) {
			GO["match" + matchNumber].GetComponent<UISprite>().alpha = 1f;
			// Unlike Clear, a failure also brings in the retry button; the slots stay disabled
			// until ResetQuestion re-enables them.
			GameScript.ObjectMoveIn(GO["match_failed_text"]);
			GameScript.ObjectMoveIn(GO["match_bottom_button_back"]);
			GameScript.ObjectMoveIn(GO["match_bottom_button_retry"]);
			ClickEvent.SetBoxColliderActive(GO["match1"],false);
			ClickEvent.SetBoxColliderActive(GO["match2"],false);
			ClickEvent.SetBoxColliderActive(GO["match3"],false);
			ClickEvent.SetBoxColliderActive(GO["match4"],false);
			ClickEvent.SetBoxColliderActive(GO["match5"],false);
			GameScript.StartEventMode(new string[]{"text 違ったみたいなのです・・・ komari"});
			Sound.PlaySE("Sound/Boo",1);
		}else {
			GameScript.StartEventMode(new string[]{"text ここの部分、ちょっとくぼんでるです。マッチ棒がピッタリはまりそうなのです hohoemi"});
		}
	}
}
