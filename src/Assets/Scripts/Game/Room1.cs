/*
 * Runs room 1 of the game. Initialize gathers the layout's child objects into GO by name and binds
 * click handlers, and every later method looks objects up there, so Initialize must run first.
 * Progress is held in Globals.flags: each click handler changes flags, takes or uses up items, and
 * then calls ChangeImagesByFlag, which redraws every object in the room from the flags alone. The
 * puzzles form a chain: clearing the match puzzle opens the right drawer, item 2 found there opens
 * the cash box, and item 7 unlocks the left drawer.
 */
using System.Collections.Generic;
using UnityEngine;
using static com.dornetro.unityLibraries.LS;

public class Room1
{
	/// <summary>
	/// Maps child object names under Layout_Room1 to the objects. Initialize replaces the whole
	/// dictionary, so an indexer lookup made before it runs throws KeyNotFoundException on the
	/// empty dictionary.
	/// </summary>
	public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();
	public static void Initialize()
	{
		GO = GameObjectUtils.FindAllChildrenGameObject(GameObject.Find("Layout_Room1"));
		// Some targets get their collider resized (by 2 or 1.5) before their handler is bound,
		// while the others keep their default collider.
		ClickEvent.ModificationColliderSize(GO["room1_item3"], 2, 2);
		ClickEvent.SetOnClickEvent(GO["room1_item3"], () => { OnClick_Item3(); }, UIButtonMessage.Trigger.OnClick);
		ClickEvent.ModificationColliderSize(GO["room1_quiz1"], 1.5f, 2);
		ClickEvent.SetOnClickEvent(GO["room1_quiz1"], () => { OnClick_Quiz(); }, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["tanaClickRight"], () => { OnClick_TanaRight(); }, UIButtonMessage.Trigger.OnClick);
		ClickEvent.ModificationColliderSize(GO["room1_item2"], 2, 2);
		ClickEvent.SetOnClickEvent(GO["room1_item2"], () => { OnClick_Item2(); }, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["room1_cash_box_close"], () => { OnClick_cashBoxClose(); }, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["room1_item4"], () => { OnClick_Item4(); }, UIButtonMessage.Trigger.OnClick);
		ClickEvent.SetOnClickEvent(GO["tanaClickLeft"], () => { OnClick_TanaLeft(); }, UIButtonMessage.Trigger.OnClick);
		ClickEvent.ModificationColliderSize(GO["room1_item8"], 1.5f, 2);
		ClickEvent.SetOnClickEvent(GO["room1_item8"], () => { OnClick_Item8Get(); }, UIButtonMessage.Trigger.OnClick);
		// Clicks on the background and on the solved puzzle change no state and only start a line
		// of dialogue.
		ClickEvent.SetOnClickEvent(GO["room_background"], () => { GameScript.StartEventMode("text 何もないみたいなのです hohoemi"); }, UIButtonMessage.Trigger.OnClick);
		ClickEvent.ModificationColliderSize(GO["room1_quiz2"], 1.5f, 2);
		ClickEvent.SetOnClickEvent(GO["room1_quiz2"], () => { GameScript.StartEventMode("text もうこのパズルは解きましたのです hohoemi"); }, UIButtonMessage.Trigger.OnClick);
	}

	/// <summary>
	/// Runs on entering the room. It deactivates the match puzzle overlay so the room shows without
	/// it, then sets the arrows and redraws from the flags.
	/// </summary>
	public static void OnChangeRoom()
	{
		Control.subLayouts["Question_Match"].SetActive(false);
		GameScript.SetRoomModeArrow();
		ChangeImagesByFlag();
	}

	/// <summary>
	/// Each object's state depends only on the current flags, so calling this again with unchanged
	/// flags gives the same result. It also deactivates the ItemGet panel, which the item handlers
	/// rely on.
	/// </summary>
	public static void ChangeImagesByFlag()
	{
		Control.subLayouts["ItemGet"].SetActive(false);
		// item2 is hidden here every time and shown again only in the open right drawer branch
		// below, and only while it has not been taken.
		GameScript.ObjectMoveOut(GO["room1_item2"]);
		if (!Globals.flags["R1_item3Get"]) GameScript.ObjectMoveIn(GO["room1_item3"]);
		else GameScript.ObjectMoveOut(GO["room1_item3"]);
		GameScript.ObjectMoveOut(GO["room1_item4"]);
		GameScript.ObjectMoveOut(GO["room1_item8"]);

		// The cash box has three states. With no R3_StandMirror it is fully hidden. With the
		// mirror flag but no R1_OpenBox it is shown closed and clickable. Once opened it shows the
		// open image, plus item4 until that item is taken.
		if (!Globals.flags["R3_StandMirror"])
		{
			GameScript.ObjectMoveOut(GO["room1_cash_box_close"]);
			GameScript.ObjectMoveOut(GO["room1_cash_box_open"]);
		}
		else if (!Globals.flags["R1_OpenBox"])
		{
			GameScript.ObjectMoveIn(GO["room1_cash_box_close"]);
			GameScript.ObjectMoveOut(GO["room1_cash_box_open"]);
		}
		else
		{
			GameScript.ObjectMoveOut(GO["room1_cash_box_close"]);
			GameScript.ObjectMoveIn(GO["room1_cash_box_open"]);
			if (!Globals.flags["R1_item4Get"]) GameScript.ObjectMoveIn(GO["room1_item4"]);
			else GameScript.ObjectMoveOut(GO["room1_item4"]);
		}
		if (!Globals.flags["Clear_Match"])
		{
			GameScript.ObjectMoveIn(GO["room1_quiz1"]);
			GameScript.ObjectMoveOut(GO["room1_quiz2"]);
			GameScript.ObjectMoveOut(GO["room1_quiz3"]);
		}
		else
		{
			GameScript.ObjectMoveOut(GO["room1_quiz1"]);
			// After the match puzzle is cleared, Clear_MatchNumber 1 shows quiz2 and any other
			// value shows quiz3.
			if (Globals.setting["Clear_MatchNumber"] == 1)
			{
				GameScript.ObjectMoveIn(GO["room1_quiz2"]);
				GameScript.ObjectMoveOut(GO["room1_quiz3"]);
			}
			else
			{
				GameScript.ObjectMoveOut(GO["room1_quiz2"]);
				GameScript.ObjectMoveIn(GO["room1_quiz3"]);
			}
		}
		if (!Globals.flags["R1_BallIn"]) GameScript.ObjectMoveOut(GO["room1_table_ball"]);
		else GameScript.ObjectMoveIn(GO["room1_table_ball"]);
		// While a drawer is closed its click target is shown. Once the drawer is open, the drawer
		// image replaces the target, so its handler can no longer be reached.
		if (!Globals.flags["R1_tanaRightOpen"])
		{
			GameScript.ObjectMoveIn(GO["tanaClickRight"]);
			GameScript.ObjectMoveOut(GO["room1_drawer_right"]);
		}
		else
		{
			GameScript.ObjectMoveOut(GO["tanaClickRight"]);
			GameScript.ObjectMoveIn(GO["room1_drawer_right"]);
			if (!Globals.flags["R1_item2Get"]) GameScript.ObjectMoveIn(GO["room1_item2"]);
			else GameScript.ObjectMoveOut(GO["room1_item2"]);
		}
		if (!Globals.flags["R1_tanaLeftOpen"])
		{
			GameScript.ObjectMoveIn(GO["tanaClickLeft"]);
			GameScript.ObjectMoveOut(GO["room1_drawer_left"]);
		}
		else
		{
			GameScript.ObjectMoveOut(GO["tanaClickLeft"]);
			GameScript.ObjectMoveIn(GO["room1_drawer_left"]);
			if (!Globals.flags["R1_item8Get"]) GameScript.ObjectMoveIn(GO["room1_item8"]);
			else GameScript.ObjectMoveOut(GO["room1_item8"]);
		}
	}

	/// <summary>
	/// Every item pickup follows the same order: add the item, set its taken flag, then redraw so
	/// the prop disappears.
	/// </summary>
	public static void OnClick_Item3()
	{
		GameScript.GetItem(3);
		Globals.flags["R1_item3Get"] = true;
		ChangeImagesByFlag();
		// The panel is shown only after ChangeImagesByFlag, because that call deactivates ItemGet.
		// Reversing the order would hide the panel at once.
		ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_3");
		Control.subLayouts["ItemGet"].SetActive(true);
		Sound.PlaySE("Sound/ItemGet", 1);
		GameScript.StartEventMode("text マッチさんが落ちてます@ hohoemi", "text 持っていくですか？じゃぁ、しずくが持ちますのです！@ warai", "changeimagesbyflag()");
	}
	public static void OnClick_Quiz()
	{
		Question_Match.StartQuestion();
		Control.subLayouts["Question_Match"].SetActive(true);
		GameScript.StartEventMode("text これは・・・、どういう意味なのでしょう komari");
	}
	public static void OnClick_TanaRight()
	{
		// The right drawer opens only once Clear_Match is set. Until then it just shows the locked
		// message.
		if (Globals.flags["Clear_Match"])
		{
			Globals.flags["R1_tanaRightOpen"] = true;
			ChangeImagesByFlag();
			GameScript.StartEventMode("text 開きましたなのです warai");
		}
		else
		{
			GameScript.StartEventMode("text 開かないのです・・・。鍵がかかっているですか？ komari");
		}
	}
	public static void OnClick_Item2()
	{
		GameScript.GetItem(2);
		Globals.flags["R1_item2Get"] = true;
		ChangeImagesByFlag();
		ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_2");
		Control.subLayouts["ItemGet"].SetActive(true);
		Sound.PlaySE("Sound/ItemGet", 1);
		GameScript.StartEventMode("text 鍵がありましたのです！@ warai", "text どこの鍵なのでしょう？@ hohoemi", "changeimagesbyflag()");
		dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "clear", "2");
	}
	public static void OnClick_cashBoxClose()
	{
		// Only when item 2 is selected does the box open. The item is used up, and the new flag
		// makes the redraw swap the closed box for the open one and reveal item4.
		if (Globals.selectedItem == 2)
		{
			GameScript.LostItem(2);
			Globals.flags["R1_OpenBox"] = true;
			ChangeImagesByFlag();
		}
		else
		{
			GameScript.StartEventMode("text 鍵がかかっているみたいなのです komari");
		}
	}
	public static void OnClick_Item4()
	{
		GameScript.GetItem(4);
		Globals.flags["R1_item4Get"] = true;
		ChangeImagesByFlag();
		ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_4");
		Control.subLayouts["ItemGet"].SetActive(true);
		Sound.PlaySE("Sound/ItemGet", 1);
		GameScript.StartEventMode("text 可愛い水着さんをゲットなのです！@ warai", "text え、き、着るのですか？@ hajirai", "changeimagesbyflag()");
	}

	public static void OnClick_TanaLeft()
	{
		// This takes two clicks. Clicking with item 7 selected uses it up and sets R1_BallIn. A
		// later click with any other selection then opens the drawer. The item 7 test comes first.
		if (Globals.selectedItem == 7)
		{
			GameScript.LostItem(7);
			Globals.flags["R1_BallIn"] = true;
			ChangeImagesByFlag();
			GameScript.StartEventMode("text ピッタリ入りましたなのです！ warai");
		}
		else if (Globals.flags["R1_BallIn"])
		{
			Globals.flags["R1_tanaLeftOpen"] = true;
			ChangeImagesByFlag();
			GameScript.StartEventMode("text 開きましたなのです。ボールさんが鍵だったのですね warai");
		}
		else
		{
			GameScript.StartEventMode("text 開かないのです・・・。意味ありげな丸い穴が開いてるです komari");
		}
	}
	public static void OnClick_Item8Get()
	{
		GameScript.GetItem(8);
		Globals.flags["R1_item8Get"] = true;
		ChangeImagesByFlag();
		ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_8");
		Control.subLayouts["ItemGet"].SetActive(true);
		Sound.PlaySE("Sound/ItemGet", 1);
		GameScript.StartEventMode("text トンカチさんがありましたのです@ hohoemi", "text お、重いのです@ komari", "text え、持ってくれるですか？わーい、お兄ちゃんは優しいのです！@ warai", "changeimagesbyflag()");
		// Sends an analytics event tagged "clear" with step label 6. The item 2 handler sends
		// label 2 the same way.
		dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "clear", "6");
	}
}
