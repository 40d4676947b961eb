/*
 * Room 4 logic. It caches the child objects of the room layout and of its door detail layout, and
 * shows or hides props according to Globals.flags. Which panel shows depends on progress: none
 * before R3_MirrorBreak, then the mark puzzle panel until Clear_Mark, then the wine puzzle panel.
 * Using item 10 on the door sets R4_item10Use. After that, tapping the door runs the ending event,
 * whose last line switches to the Clear scenery.
 */
using System.Collections.Generic;
using UnityEngine;

using static com.dornetro.unityLibraries.LS;

// <summary>
// 監禁部屋のスクリプト。
// </summary>
public class Room4
{
	/// <summary>
	/// Door close-up layout, opened by the door tap and closed again in OnChangeRoom.
	/// </summary>
	public static GameObject detailLayout1;


	public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> GO_detail1 = new Dictionary<string, GameObject>();


	//
	// 初期化
	//
	public static void Initialize()
	{
		detailLayout1 = GameObject.Find("Layout_Room4Detail1");

		GO = GameObjectUtils.FindAllChildrenGameObject(GameObject.Find("Layout_Room4"));
		GO_detail1 = GameObjectUtils.FindAllChildrenGameObject(detailLayout1);

		// Opens the close-up over the room and swaps to the single back arrow. BackToRoomArrow
		// then calls SetActiveRoomLayout, which closes the close-up through OnChangeRoom.
		ClickEvent.SetOnClickEvent(GO["room4_door"], () =>
		{
			GameScript.SetDetailModeArrow();
			detailLayout1.SetActive(true);
		});

		ClickEvent.SetOnClickEvent(GO["room4_panel"], () =>
		{
			OnClick_Panel1();
		});

		ClickEvent.SetOnClickEvent(GO["room4_panel2"], () =>
		{
			OnClick_Panel2();
		});

		ClickEvent.SetOnClickEvent(GO_detail1["room4_detail1_door"], () =>
		{
			OnClick_Detail1Door();
		});
	}


	//
	// 画面切り替え時の処理
	//
	public static void OnChangeRoom()
	{
		detailLayout1.SetActive(false);
		Control.subLayouts["Question_Mark"].SetActive(false);
		Control.subLayouts["Question_Wine"].SetActive(false);

		GameScript.SetRoomModeArrow();
		ChangeImagesByFlag();
	}


	//
	// classやイベントで共通の処理
	//
	public static void ChangeImagesByFlag()
	{
		Control.subLayouts["ItemGet"].SetActive(false);

		if(!Globals.flags["R4_item10Use"])
		{
			GameScript.ObjectMoveOut(GO["room4_wine"]);
		}
		else
		{
			GameScript.ObjectMoveIn(GO["room4_wine"]);
		}


		if(!Globals.flags["R3_MirrorBreak"])
		{
			GameScript.ObjectMoveOut(GO["room4_panel"]);
			GameScript.ObjectMoveOut(GO["room4_panel2"]);
		}
		else if(!Globals.flags["Clear_Mark"])
		{
			GameScript.ObjectMoveIn(GO["room4_panel"]);
			GameScript.ObjectMoveOut(GO["room4_panel2"]);
		}
		else
		{
			GameScript.ObjectMoveOut(GO["room4_panel"]);
			GameScript.ObjectMoveIn(GO["room4_panel2"]);
		}



		if(!Globals.flags["R4_item10Use"])
		{
			GameScript.ObjectMoveOut(GO_detail1["room4_detail1_wine"]);
		}
		else
		{
			GameScript.ObjectMoveIn(GO_detail1["room4_detail1_wine"]);
		}

		// Always hidden on refresh; only OnClick_Detail1Door shows it.
		GameScript.ObjectMoveOut(GO_detail1["room4_detail1_se"]);


		// Tapping an empty background, in the room or in the close-up, plays a one-line text
		// event.
		ClickEvent.SetOnClickEvent(GO["room_background"], () =>
		{
			GameScript.StartEventMode("text 何もないみたいなのです hohoemi");
		});

		ClickEvent.SetOnClickEvent(GO_detail1["room4_detail1_background"], () =>
		{
			GameScript.StartEventMode("text 何もないみたいなのです hohoemi");
		});
	}


	//
	// 共通クリックイベント
	//
	public static void OnClick_Panel1()
	{
		// The puzzle is reset, then its layout shown, then a prompt line printed. OnChangeRoom
		// hides the layout again.
		Question_Mark.StartQuestion();
		Control.subLayouts["Question_Mark"].SetActive(true);

		GameScript.StartEventMode("text これは・・・、何を入力したらいいのでしょう komari");
	}


	public static void OnClick_Panel2()
	{
		// After item 10 has been obtained, this panel does nothing.
		if(!Globals.flags["R4_item10Get"])
		{
			Question_Wine.StartQuestion();
			Control.subLayouts["Question_Wine"].SetActive(true);

			GameScript.StartEventMode("text む、むずかしいのです・・・ komari");
		}
	}


	public static void OnClick_Detail1Door()
	{
		// Item 10 is consumed: LostItem clears its slot and the selection, and the flag is set.
		// ChangeImagesByFlag runs before room4_detail1_se is shown, because that refresh always
		// moves room4_detail1_se out.
		if(Globals.selectedItem == 10)	//ワイン
		{
			GameScript.LostItem(10);
			Globals.flags["R4_item10Use"] = true;
			ChangeImagesByFlag();
			GameScript.ObjectMoveIn(GO_detail1["room4_detail1_se"]);

			GameScript.StartEventMode("text ワインを起きましたのです。ドアからガチャって音がしたのです！もしかして！ warai");
			// Uses layer 1, which is separate from the layer 0 that EndEventMode stops.
			Sound.PlaySE("Sound/Gata", 1);
		}
		else if(Globals.flags["R4_item10Use"])
		{
			// Every textbig line ends in @, so the event pauses after each one and the player taps
			// through. Each voice line plays just before its text. The final "GameClear" line is
			// lowercased into the gameclear command.
			GameScript.ObjectMoveOut(GO_detail1["room4_detail1_se"]);

			//ゲームクリア
			GameScript.StartEventMode
			(
				"voice 20",
				"textbig やったー！出れてよかったのですー！@ warai",
				"voice 21",
				"textbig お兄ちゃんは…やっぱりしずくの王子様ですね♪@ warai",
				"voice 22",
				"textbig きっと、お兄ちゃんも怖かったよね…@ komari",
				"voice 23",
				"textbig しずくが不安にならないように、いつも通りずっとにこにこしててくれたのです@ warai",
				"voice 24",
				"textbig あの、ね…しずく、お兄ちゃんのこと、大好きなのです！@ warai",

				"GameClear"
			);
		}
		else
		{
			GameScript.StartEventMode("text 開かないのです・・・。何か絵が描いてありますですね・・・ komari");
		}
	}
}
