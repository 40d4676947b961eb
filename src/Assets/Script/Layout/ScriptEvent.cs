/*
 * Command handlers for GameScript.ProcessEvent. Each receives the split words with the command at
 * index 0. The text commands write to the bottom or big label and set GameScript.eventPause when
 * the text ends in @. Other commands set flags, play sounds on layer 0, refresh the current room's
 * images, or move a named room object in or out.
 */
using UnityEngine;

using static com.dornetro.unityLibraries.LS;

public class ScriptEvent
{
	public ScriptEvent()
	{
	}


	//
	// ミニキャラの表情を切り替えつつテキストの表示
	//
	public static void text(string[] words)
	{
		// The one-space default keeps the last-character check valid when the line has no text.
		string str = " ";
		if(words.Length >= 2) str = words[1];
		// For example, "abc@" sets the pause and shows "abc".
		if(str.Substring(str.Length - 1, 1) == "@")
		{
			GameScript.eventPause = true;
			str = str.Substring(0, str.Length - 1);	// 末尾の@を取り除く
		}


		GameScript.textArea.text = str;

		// The third word picks the mini face sprite as mini_ plus that word; without a third word
		// the face is hidden.
		if(words.Length >= 3)
		{
			GameScript.GO["MiniFace"].GetComponent<UISprite>().spriteName = "mini_" + words[2];
			GameScript.ObjectMoveIn(GameScript.GO["MiniFace"]);
		}
		else
		{
			GameScript.ObjectMoveOut(GameScript.GO["MiniFace"]);
		}
	}


	//
	// 立ち絵の表情を切り替えつつテキストの表示
	//
	public static void textbig(string[] words)
	{
		// Big text replaces the bottom text and the mini face.
		GameScript.textArea.text = string.Empty;
		GameScript.ObjectMoveOut(GameScript.GO["MiniFace"]);

		string str = " ";
		if(words.Length >= 2) str = words[1];
		if(str.Substring(str.Length - 1, 1) == "@")
		{
			GameScript.eventPause = true;
			str = str.Substring(0, str.Length - 1);	// 末尾の@を取り除く
		}


		GameScript.textAreaBig.text = str;

		if(words.Length >= 3)
		{
			FaceAnimation.change_face(words[2]);
			GameScript.ObjectMoveIn(GameScript.GO["BigCharacter"]);		//テキストを表示したときはキャラを表示する
		}
		else
		{
			GameScript.ObjectMoveOut(GameScript.GO["BigCharacter"]);
		}
	}


	//
	// フラグ変更
	//
	public static void flag(string[] words)
	{
		// Only the exact words true and false are accepted; anything else logs an error and leaves
		// the flag as it was.
		if(words[2] == "true")
		{
			Globals.flags[words[1]] = true;
		}
		else if(words[2] == "false")
		{
			Globals.flags[words[1]] = false;
		}
		else
		{
			Debug.LogError("ScriptEvent : syntax error itemget true or false");
		}
	}


	//
	// 何かしらのフラグ変更後にシーンごとのイベントをすべき時に呼ぶ
	//
	public static void CallChangeImagesByFlag()
	{
		// Refreshes whichever room Globals.nowRoom currently names.
		if(Globals.nowRoom == 1)
		{
			Room1.ChangeImagesByFlag();
		}
		else if(Globals.nowRoom == 2)
		{
			Room2.ChangeImagesByFlag();
		}
		else if(Globals.nowRoom == 3)
		{
			Room3.ChangeImagesByFlag();
		}
		else if(Globals.nowRoom == 4)
		{
			Room4.ChangeImagesByFlag();
		}
		else
		{
			Debug.LogError("ScriptEvent : CallChangeImagesByFlag() script not found");
		}
	}


	//
	// ボイス
	//
	public static void voice(string[] words)
	{
		Sound.PlaySE("Sound/Voice/" + words[1], 0);		//0番目はレイヤー。ボイスは常に1番目
	}


	//
	// レイヤー0のみを鳴らすseフォルダの効果音
	//
	public static void se(string[] words)
	{
		Sound.PlaySE(words[1], 0);		//0番目はレイヤー。効果音は常に1番目
	}


	//
	// レイヤー上に移動
	//
	public static void objectmovein(string[] words)
	{
		// Searches rooms 1 to 4 in order and moves the first match. Names found in no room's GO
		// are ignored, including objects in Room4's detail layout.
		if(Room1.GO.ContainsKey(words[1]))
		{
			GameScript.ObjectMoveIn(Room1.GO[words[1]]);
		}
		else if(Room2.GO.ContainsKey(words[1]))
		{
			GameScript.ObjectMoveIn(Room2.GO[words[1]]);
		}
		else if(Room3.GO.ContainsKey(words[1]))
		{
			GameScript.ObjectMoveIn(Room3.GO[words[1]]);
		}
		else if(Room4.GO.ContainsKey(words[1]))
		{
			GameScript.ObjectMoveIn(Room4.GO[words[1]]);
		}
	}


	//
	// レイヤーのいちばん下に移動
	//
	public static void objectmoveout(string[] words)
	{
		if(Room1.GO.ContainsKey(words[1]))
		{
			GameScript.ObjectMoveOut(Room1.GO[words[1]]);
		}
		else if(Room2.GO.ContainsKey(words[1]))
		{
			GameScript.ObjectMoveOut(Room2.GO[words[1]]);
		}
		else if(Room3.GO.ContainsKey(words[1]))
		{
			GameScript.ObjectMoveOut(Room3.GO[words[1]]);
		}
		else if(Room4.GO.ContainsKey(words[1]))
		{
			GameScript.ObjectMoveOut(Room4.GO[words[1]]);
		}
	}
}
