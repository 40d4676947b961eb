/*
 * Main game scenery. It caches every child object of its layout by name in GO, sets up the four
 * rooms and puzzles, and keeps a six-slot item bag plus one selected item in Globals. A small
 * event interpreter runs space-separated script lines in order. It pauses when a text line ends in
 * @ and resumes from eventLine when the transparent event area is tapped. Single objects are shown
 * and hidden by moving them to the local origin or off to x = 1500, while whole rooms are switched
 * with SetActive.
 */
using System.Collections.Generic;
using UnityEngine;

using static com.dornetro.unityLibraries.LS;

// <summary>
// メインスクリプト
//
// <description>
// 各シーンの初期化、イベントスクリプト、レイアウト切り替えなどを行うクラス。
// イベントスクリプトは"/Asset/Script/Layout/ScriptEvent.cs"に定義してある。
// </summary>

public class GameScript : SceneryBase, com.dornetro.unityLibraries.LS.ISceneryBase
{
	/// <summary>
	/// Name-to-object map filled in Initialize. Every GO[...] lookup below throws
	/// KeyNotFoundException if the layout lacks that child.
	/// </summary>
	public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();

	/// <summary>
	/// Index of the next script line to run. StartEventMode resets it to 0 and CancelEventPause
	/// resumes from it.
	/// </summary>
	public static int eventLine = 0;			//イベント行
	public static string[] eventScripts;		//イベントのスクリプト
	public static bool eventPause = false;		//一時ポーズ

	public static UILabel textArea;				//ゲーム画面下部のテキスト
	public static UILabel textAreaBig;			//イベント中のテキスト

	public GameScript(string layoutName) : base(layoutName){}


	//
	// 初期化
	//
	public void Initialize()
	{
		// Must run before the click setup below, which indexes GO.
		GO = GameObjectUtils.FindAllChildrenGameObject(selfLayout);

		Room1.Initialize();
		Room2.Initialize();
		Room3.Initialize();
		Room4.Initialize();

		Question_Match.Initialize();
		Question_Mark.Initialize();
		Question_Wine.Initialize();
		Hint.Initialize();

		textArea = Find("Textarea").GetComponent<UILabel>();
		textAreaBig = Find("BigTextarea").GetComponent<UILabel>();

		//アイテムバッグのクリック設定
		ClickEvent.SetOnClickEvent(GO["ItemArea1"], () => onClickItemBag(1));
		ClickEvent.SetOnClickEvent(GO["ItemArea2"], () => onClickItemBag(2));
		ClickEvent.SetOnClickEvent(GO["ItemArea3"], () => onClickItemBag(3));
		ClickEvent.SetOnClickEvent(GO["ItemArea4"], () => onClickItemBag(4));
		ClickEvent.SetOnClickEvent(GO["ItemArea5"], () => onClickItemBag(5));
		ClickEvent.SetOnClickEvent(GO["ItemArea6"], () => onClickItemBag(6));
		ClickEvent.SetOnClickEvent(GO["game_helpIcon"], () => Hint.DisplayHint());


		//矢印のクリック設定
		ClickEvent.ModificationColliderSize(GO["RoomChangeArrowLeft"], 2f, 1f);
		ClickEvent.SetOnClickEvent(GO["RoomChangeArrowLeft"], () =>
		{
			// The index may drop to 0 or rise to 5 here, and SetActiveRoomLayout wraps it. For
			// example, going left from room 1 gives 0, which shows room 4.
			Globals.nowRoom--;
			SetActiveRoomLayout();
		});

		ClickEvent.ModificationColliderSize(GO["RoomChangeArrowRight"], 2f, 1f);
		ClickEvent.SetOnClickEvent(GO["RoomChangeArrowRight"], () =>
		{
			Globals.nowRoom++;
			SetActiveRoomLayout();
		});
		ClickEvent.SetOnClickEvent(GO["BackToRoomArrow"], () => SetActiveRoomLayout());
		ClickEvent.SetOnClickEvent(GO["EventModeTapArea"], () => CancelEventPause());
	}


	//
	// シーン切り替え時の処理
	//
	public void OnChangeScenery()
	{
		Control.SetBackKeyEvent(() => Control.changeScenery("Title"));

		AdManager adManager = AdManager.GetInstance();
		adManager.ShowSelect("IMobile_Icon");
		adManager.Get("IMobile_Icon").Move(0, -465);


		textArea.text = string.Empty;
		textAreaBig.text = string.Empty;
		Hint.extraHint = string.Empty;		//戻るキーで抜けたパズルのヒントを残さない


		// Hides event-only objects that may be left over from the previous visit.
		ObjectMoveOut(GO["BigCharacter"]);
		ObjectMoveOut(GO["MiniFace"]);
		ObjectMoveOut(GO["EventModeTapArea"]);
		SetItemBagImage();
		SetActiveRoomLayout();
	}


	public void Loop()
	{
		FaceAnimation.Loop();
	}


	//
	// アイテムの取得
	//
	public static void GetItem(int itemNumber)
	{
		// Slots are 1..6, with index 0 unused. The item goes into the first empty slot, and if no
		// slot is 0 the bag is left unchanged.
		for(int i = 1; i <= 6; i++)
		{
			if(Globals.itemBag[i] == 0)
			{
				Globals.itemBag[i] = itemNumber;
				break;
			}
		}

		SetItemBagImage();
	}


	//
	// アイテムを失う
	//
	public static void LostItem(int itemNumber)
	{
		// Clears only the first slot holding the item. The selection is cleared even if the item
		// was not in the bag.
		for(int i = 1; i <= 6; i++)
		{
			if(Globals.itemBag[i] == itemNumber)
			{
				Globals.itemBag[i] = 0;
				break;
			}
		}
		Globals.selectedItem = 0;

		SetItemBagImage();
	}


	//
	// アイテムアイコンを変更
	//
	public static void SetItemBagImage()
	{
		for (int i = 1; i <= 6; i++)
		{
			if(Globals.itemBag[i] == 0)
			{
				// Empty slot: the icon moves off screen and the frame gets the unselected sprite.
				GO["ItemImage" + i].transform.localPosition = new Vector3(1500f, 0f, 0f);
				ImageUtils.ChangeSprite(GO["ItemArea" + i], "game_item_base");
			}
			else
			{
				// Icons are 95 units apart, starting at x = -310 for slot 1. For example, slot 6
				// sits at x = 165, y = 510.
				GO["ItemImage" + i].transform.localPosition = new Vector3(-405 + 95*i, 510, 0f);
				ImageUtils.ChangeSprite(GO["ItemImage" + i], "item_" + Globals.itemBag[i]);

				// 選んでいるアイテムなら
				if(Globals.itemBag[i] == Globals.selectedItem)
				{
					ImageUtils.ChangeSprite(GO["ItemArea" + i], "game_item_base_selected");
				}
				else
				{
					ImageUtils.ChangeSprite(GO["ItemArea" + i], "game_item_base");
				}
			}
		}
	}


	//
	// アイテムバッグのクリックイベント
	//
	public static void onClickItemBag(int number)
	{
		// Tapping an empty slot does nothing. Tapping the selected item again deselects it
		// (selectedItem becomes 0); otherwise the tapped item becomes the selection.
		if(Globals.itemBag[number] == 0)
			return;

		if(Globals.itemBag[number] == Globals.selectedItem)
		{
			Globals.selectedItem = 0;
		}
		else
		{
			Globals.selectedItem = Globals.itemBag[number];
		}

		SetItemBagImage();
	}


	//
	// シーン移動の矢印を表示
	//
	public static void SetRoomModeArrow()
	{
		ObjectMoveIn(GO["RoomChangeArrowLeft"]);
		ObjectMoveIn(GO["RoomChangeArrowRight"]);
		ObjectMoveOut(GO["BackToRoomArrow"]);
	}


	//
	// 拡大表示用の[戻る]の矢印を表示
	//
	public static void SetDetailModeArrow()
	{
		ObjectMoveOut(GO["RoomChangeArrowLeft"]);
		ObjectMoveOut(GO["RoomChangeArrowRight"]);
		ObjectMoveIn(GO["BackToRoomArrow"]);
	}


	//
	// 全ての矢印を非表示
	//
	public static void SetArrowOff()
	{
		ObjectMoveOut(GO["RoomChangeArrowLeft"]);
		ObjectMoveOut(GO["RoomChangeArrowRight"]);
		ObjectMoveOut(GO["BackToRoomArrow"]);
	}


	//
	// 指定のレイアウトをActiveにする
	//
	public static void SetActiveRoomLayout()
	{
		// Wraps the index into 1..4 so the arrows cycle: 5 becomes 1 and 0 becomes 4.
		if(Globals.nowRoom > 4) Globals.nowRoom = 1;
		if(Globals.nowRoom < 1) Globals.nowRoom = 4;


		// The room hook runs before its layout is activated. For example, Room4.OnChangeRoom
		// closes its detail and puzzle layouts, restores the room arrows and refreshes the
		// flag-driven images.
		if (Globals.nowRoom == 1)
		{
			Room1.OnChangeRoom();
		}
		else if (Globals.nowRoom == 2)
		{
			Room2.OnChangeRoom();
		}
		else if (Globals.nowRoom == 3)
		{
			Room3.OnChangeRoom();
		}
		else if (Globals.nowRoom == 4)
		{
			Room4.OnChangeRoom();
		}

		Control.subLayouts["Room" + Globals.nowRoom].SetActive(true);

		for(int i = 1; i <= 4; i++)
		{
			// 現在表示しているレイアウト以外を無効化する
			if(i == Globals.nowRoom)
				continue;

			Control.subLayouts["Room" + i].SetActive(false);
		}
	}


	//
	// Event
	//

	public static void StartEventMode(params string[] eventSetting)
	{
		// Event state is static, so starting a new event replaces any paused one.
		eventLine = 0;
		eventScripts = eventSetting;
		eventPause = false;

		// 背景をタップしたときにイベントを終了させやすいように、背景レイヤー下位に透明なクリックエリアを設置
		ObjectMoveIn(GO["EventModeTapArea"]);

		// eventLine is advanced before the pause check, so a resume starts at the line after the
		// one that paused. On a pause the tap area stays in place, and the next tap calls
		// CancelEventPause.
		for(int i = 0; i < eventScripts.Length; i++)
		{
			ProcessEvent(eventScripts[i]);
			eventLine++;

			if(eventPause) return;
		}

		// Reached only when every line ran without pausing.
		EndEventMode();
	}


	//
	// 入力待ちの時にタップした時の処理
	//
	public static void CancelEventPause()
	{
		eventPause = false;
		// eventPause is cleared first so that a later @ line can pause again.
		for(int i = eventLine; i < eventScripts.Length; i++)
		{
			ProcessEvent(eventScripts[i]);
			eventLine++;

			if(eventPause) return;
		}

		EndEventMode();
	}


	public static void EndEventMode()
	{
		eventPause = false;
		// Hides the tap area, big character and big text, and stops sound layer 0 (voice). The
		// mini face and bottom text are left as they are.
		ObjectMoveOut(GO["EventModeTapArea"]);

		ObjectMoveOut(GO["BigCharacter"]);
		textAreaBig.text = string.Empty;

		Sound.StopSE(0);
	}


	/// <summary>
	/// The line is split on single spaces, so no argument can contain a space. The first word is
	/// lowercased, so commands match case-insensitively. Unknown commands are ignored; for example,
	/// "GameClear" becomes "gameclear" and switches to the Clear scenery. The parameter shadows the
	/// static field eventLine.
	/// </summary>
	public static void ProcessEvent(string eventLine)
	{
		string[] event_param = eventLine.Split(' ');
		event_param[0] = event_param[0].ToLower();

		switch(event_param[0])
		{
			case "text":
				ScriptEvent.text(event_param);
				break;

			case "textbig":
				ScriptEvent.textbig(event_param);
				break;

			case "itemget":
				// int.Parse throws FormatException on a non-numeric id, and a missing id throws
				// IndexOutOfRangeException.
				GetItem(int.Parse(event_param[1]));
				break;

			case "itemlost":
				LostItem(int.Parse(event_param[1]));
				break;

			case "flag":
				ScriptEvent.flag(event_param);
				break;

			case "voice":
				ScriptEvent.voice(event_param);
				break;

			case "se":
				ScriptEvent.se(event_param);
				break;

			case "objectmovein":
				ScriptEvent.objectmovein(event_param);
				break;

			case "objectmoveout":
				ScriptEvent.objectmoveout(event_param);
				break;

			// Matched literally, parentheses included.
			case "changeimagesbyflag()":
				ScriptEvent.CallChangeImagesByFlag();
				break;

			case "gameclear":
				Control.changeScenery("Clear");
				break;
		}
	}


	//
	// オブジェクトをレイアウトから移動
	//
	public static void ObjectMoveOut(UISprite US)
	{
		ObjectMoveOut(US.transform);
	}
	public static void ObjectMoveOut(GameObject GO)
	{
		ObjectMoveOut(GO.transform);
	}
	public static void ObjectMoveOut(Transform TF)
	{
		// The object stays active; only its position changes.
		TF.localPosition = new Vector3(1500f, 0f, 0f);
	}


	//
	// オブジェクトをレイアウト上に移動
	//
	public static void ObjectMoveIn(UISprite US)
	{
		ObjectMoveIn(US.transform);
	}
	public static void ObjectMoveIn(GameObject GO)
	{
		ObjectMoveIn(GO.transform);
	}

	public static void ObjectMoveIn(Transform TF)
	{
		// Any authored offset is replaced by the parent's origin.
		TF.localPosition = new Vector3(0f, 0f, 0f);
	}
}
