/*
 * Runs the third room. Initialize stores the room and its one detail layout by child name and
 * binds click handlers. OnChangeRoom resets the curtain state, redraws, marks the game as started
 * and plays the opening event once. Progress is kept in Globals.flags, the chosen item in
 * Globals.selectedItem and the current costume in Globals.setting["costume"]. The curtain sets the
 * costume from the chosen item, and the mirror reacts to the costume by setting R3_StandMirror or
 * R3_StandMirror2. Breaking the mirror with item 8 reveals item 9, which Room2 then uses on its
 * water.
 */
using System.Collections.Generic;
using UnityEngine;
using static com.dornetro.unityLibraries.LS;

public class Room3
{
	/// <summary>
	/// Detail view opened from the broken mirror; it stays null until Initialize runs.
	/// </summary>
	public static GameObject detailLayout1 = null;

	public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> GO_detail1 = new Dictionary<string, GameObject>();

	/*
	====================
	Initialize
	====================
	 */
	public static void Initialize(){
		detailLayout1 = GameObject.Find("Layout_Room3Detail1");

		// 全てのGameObjectを取得
		GO = GameObjectUtils.FindAllChildrenGameObject( GameObject.Find("Layout_Room3") );
		GO_detail1 = GameObjectUtils.FindAllChildrenGameObject( detailLayout1 );

		// ClickEventの設定

		ClickEvent.SetOnClickEvent(GO["room3_item1"], delegate(){
			OnClick_Item1();
		});
		
		ClickEvent.SetOnClickEvent(GO["room3_curtain_open"], delegate(){
			OnClick_CurtainOpen();
		});
		
		ClickEvent.SetOnClickEvent(GO["room3_curtain_close"], delegate(){
			OnClick_CurtainClose();
		});
		
		ClickEvent.SetOnClickEvent(GO["room3_mirror"], delegate(){
			OnClick_Mirror();
		});
		
		// Only the broken-mirror sprite opens the detail view that holds item 9.
		ClickEvent.SetOnClickEvent(GO["room3_mirror_break"], delegate(){
			GameScript.SetDetailModeArrow();
			detailLayout1.SetActive(true);
		});
		
		ClickEvent.SetOnClickEvent(GO_detail1["room3_detail1_item9"], delegate(){
			OnClick_Detail1Item9();
		});
		
		ClickEvent.SetOnClickEvent(GO["room_background"], delegate(){
			GameScript.StartEventMode(new string[]{"text 何もないみたいなのです hohoemi"});
		});
		
		ClickEvent.SetOnClickEvent(GO_detail1["room3_detail1_background"], delegate(){
			GameScript.StartEventMode(new string[]{"text これは、何かの暗号なのでしょうか？ komari"});
		});
	}

	/*
	====================
	OnChangeRoom
	====================
	 */
	public static void OnChangeRoom(){
		detailLayout1.SetActive(false);
		GameScript.SetRoomModeArrow();

		// 着替えのイベントを途中で抜けたときにカーテンが閉じたままにならないようにする
		Globals.flags["R3_waiting1"] = false;
		ChangeImagesByFlag();
		
		// ゲームスタートとしてフラグを立てる
		Globals.flags["GameStarted"] = true;

		// 最初に入った際のイベント（フラグを見て一回しかないようにする）
		if (! Globals.flags["R1_firstEvent"]){
			// This voiced opening dialogue starts before the flag is set. Setting the flag
			// afterwards keeps every later entry into the room from playing it again.
			GameScript.StartEventMode(new string[]{
				"voice 1", "textBig お兄ちゃん～！助けに来てくれたのですね♪@ warai",
				"voice 2", "textBig あのね、脱出ルームってなにかなあと思って、入ってみたのです@ hohoemi",
				"voice 3", "textBig しずくは、うーんうーんて考えたり、「ひらけ、ごまーっ」もとなえたのです@ komari",
				"voice 4", "textBig でも、「しかし、なにもおこらなかった。」だったのです…@ komari",
				"voice 5", "textBig 気づいたら、なんにもわかんないまま、もう３時間も経っちゃってました…@ hannnaki",
				"voice 6", "textBig お兄ちゃん…しずくのこと、助けてくれますか…？@ komari"
			});

			Globals.flags["R1_firstEvent"] = true;
		}
	}

	/*
	====================
	ChangeImagesByFlag
	 * フラグによって部屋の画像を変更
	====================
	 */
	public static void ChangeImagesByFlag(){
		// Closes the item-get popup, so the pickup handlers must call this before they show the
		// popup.
		Control.subLayouts["ItemGet"].SetActive(false);

		// 全オブジェクトを削除
		GameScript.ObjectMoveOut(GO["room3_mizugi"]);
		// Every costume sprite is hidden on each redraw. The mirror events move one in for their
		// dialogue, and the changeimagesbyflag() command at the end of each event hides it again.
		GameScript.ObjectMoveOut(GO["room3_seifuku"]);
		GameScript.ObjectMoveOut(GO["room3_shifuku"]);
		GameScript.ObjectMoveOut(GO["room3_seifuku_hannnaki"]);
		GameScript.ObjectMoveOut(GO["room3_seifuku_odoroki"]);
		GameScript.ObjectMoveOut(GO["room3_seifuku_komari"]);
		GameScript.ObjectMoveOut(GO["room3_mizugi_komari"]);

		// カーテンだけ着替え直前でウエイト入るためそれに対応
		if (! Globals.flags["R3_waiting1"] && ! Globals.flags["R3_waiting2"]){
			// The curtain shows as closed while either waiting flag is set. The curtain event
			// scripts switch R3_waiting1 on and off with flag commands around the changing pause.
			GameScript.ObjectMoveOut(GO["room3_curtain_close"]);
			GameScript.ObjectMoveIn(GO["room3_curtain_open"]);
		}else{
			GameScript.ObjectMoveIn(GO["room3_curtain_close"]);
			GameScript.ObjectMoveOut(GO["room3_curtain_open"]);
		}

		// item9 is hidden first and shown again only in the broken-mirror branch while it has not
		// been taken, so it never appears beside an unbroken mirror.
		GameScript.ObjectMoveOut(GO["room3_item9"]);

		// アイテム1
		if (! Globals.flags["R3_item1Get"]){
			GameScript.ObjectMoveIn(GO["room3_item1"]);
		}else{
			GameScript.ObjectMoveOut(GO["room3_item1"]);
		}

		// 鏡が割れた状態を表示
		if (! Globals.flags["R3_MirrorBreak"]){
			GameScript.ObjectMoveIn(GO["room3_mirror"]);
			GameScript.ObjectMoveOut(GO["room3_mirror_break"]);
			GameScript.ObjectMoveOut(GO["room3_paper_question"]);
		}else{
			GameScript.ObjectMoveOut(GO["room3_mirror"]);
			GameScript.ObjectMoveIn(GO["room3_mirror_break"]);
			GameScript.ObjectMoveIn(GO["room3_paper_question"]);

			// アイテム9
			if (! Globals.flags["R3_item9Get"]){
				GameScript.ObjectMoveIn(GO["room3_item9"]);
			}else{
				GameScript.ObjectMoveOut(GO["room3_item9"]);
			}
		}

		// 詳細部分

		GameScript.ObjectMoveOut(GO["room3_se"]);
		// The detail copy of item 9 depends only on R3_item9Get, because the detail view can only
		// be reached through the broken mirror.
		if (! Globals.flags["R3_item9Get"]){
			GameScript.ObjectMoveIn(GO_detail1["room3_detail1_item9"]);
		}else{
			GameScript.ObjectMoveOut(GO_detail1["room3_detail1_item9"]);
		}
	}

	/*
	====================
	OnClick_Item1
	====================
	 */
	public static void OnClick_Item1(){
		// One-time pickup of item 1; the flag makes the redraw move room3_item1 out.
		GameScript.GetItem(1);
		Globals.flags["R3_item1Get"] = true;
		ChangeImagesByFlag();

		ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_1");
		Control.subLayouts["ItemGet"].SetActive(true);
		Sound.PlaySE("Sound/ItemGet", 1);

		GameScript.StartEventMode(new string[]{
			"text ブレザーの制服なのです！可愛いのです@ warai",
			"changeimagesbyflag()",
		});
	}

	/*
	====================
	OnClick_CurtainOpen
	====================
	 */
	public static void OnClick_CurtainOpen(){
		// Item 1 sets costume 1 and item 4 sets costume 2. The setting changes before the changing
		// event plays, so it already holds even if the event is cut short. Choosing the costume
		// already worn only gives a reply.
		if (Globals.selectedItem == 1){
			if (Globals.setting["costume"] != 1){
				Globals.setting["costume"] = 1;
				GameScript.StartEventMode(new string[]{
					"text え、着替えるですか？@ hajirai",
					"text わ、分かりましたのです。着替えてくるのです@ hajirai",
					"flag R3_waiting1 true",
					"changeimagesbyflag()",
					"text ・・・@",
					"text ゴソゴソ・・・@",
					"text ・・・@",
					"flag R3_waiting1 false",
					"changeimagesbyflag()",
					"textbig 着替えてきましたのです！@ warai",
				});
			}else{
				GameScript.StartEventMode(new string[]{"textbig もう着替えてるのですよ@ warai"});
			}

		}else if (Globals.selectedItem == 4){
			if (Globals.setting["costume"] != 2){
				Globals.setting["costume"] = 2;
				GameScript.StartEventMode(new string[]{
					"text え、水着に着替えるですか？@ odoroki",
					"text 恥ずかしいのです。でもお兄ちゃんが言うなら着替えてくるです@ hajirai",
					"flag R3_waiting1 true",
					"changeimagesbyflag()",
					"text ・・・@",
					"text ゴソゴソ・・・@",
					"text ・・・@",
					"flag R3_waiting1 false",
					"changeimagesbyflag()",
					"textbig 着替えてきましたのです。ちょっと恥ずかしいのです@ hajirai",
				});
			}else{
				GameScript.StartEventMode(new string[]{"textbig もう着替えてるのです。ちょっと恥ずかしいのです@ hajirai"});
			}

		}else{
			GameScript.StartEventMode(new string[]{"text これは、試着室なのです。お洋服屋さんでおなじみなのです hohoemi"});
		}
	}

	/*
	====================
	OnClick_CurtainClose
	====================
	 */
	public static void OnClick_CurtainClose(){
	}

	/*
	====================
	OnClick_Mirror
	====================
	 */
	public static void OnClick_Mirror(){
		// Checks run in order, so item 8 breaks the mirror whatever the costume. Otherwise the
		// costume picks the reaction: the first look in costume 1 sets R3_StandMirror and the
		// first in costume 2 sets R3_StandMirror2; later looks give a short line. Any other
		// costume value reaches the last branch. For example, costume 2 with R3_StandMirror2
		// already true plays the repeat line.
		if (Globals.selectedItem == 8){
			// Item 8 is used up, and the broken-mirror flag makes the redraw show the paper and
			// item 9.
			GameScript.LostItem(8);
			Globals.flags["R3_MirrorBreak"] = true;
			ChangeImagesByFlag();
			Sound.PlaySE("Sound/Glass", 1);

			GameScript.StartEventMode(new string[]{
				"text バリーン！@", 
				"voice 13",
				"textbig いやーん！@ odoroki",
				
				"voice 14",
				"textbig ！お兄ちゃん…血が出てるのです！@ odoroki",
				
				"voice 15",
				"textbig 指をちょっとケガしただけ、って…だめですよっ@ ikari",
				
				"voice 16",
				"textbig …はい！ばんそうこう貼ったので、これでだいじょうぶなのです♪@ hohoemi",
				
				"voice 17",
				"textbig いたいのいたいの、とんでけー！@ warai",
				
				"voice 18",
				"textbig お兄ちゃんのおかげで、ここまで来れたから…しずくも何か役に立ちたいのです！@ hohoemi",
				
				"voice 19",
				"textbig あれ？この紙…なんだろ？@ hohoemi",
				
				"changeimagesbyflag()",
			});

		}else if (Globals.setting["costume"] == 1 && ! Globals.flags["R3_StandMirror"]){
			// Setting this flag sends later clicks in costume 1 to the next branch, which plays
			// the short repeat line.
			Globals.flags["R3_StandMirror"] = true;
			Sound.PlaySE("Sound/Gata", 1);

			GameScript.StartEventMode(new string[]{
				"ObjectMoveIn room3_se",
				"ObjectMoveIn room3_seifuku_odoroki",
				"textbig ガタッ@", 
				"voice 7",
				"textbig いやー！向こうから何か音がしたのです！@", 
				
				"ObjectMoveOut room3_se",
				"ObjectMoveOut room3_seifuku_odoroki",
				"ObjectMoveIn room3_seifuku_komari",
				"voice 8",
				"textbig き…金庫が出てきました…！@",
				"voice 9",
				"textbig なんで着替えただけでお部屋がへんしんするのですか…@", 
				
				"ObjectMoveOut room3_seifuku_komari",
				"ObjectMoveIn room3_seifuku_hannnaki",
				"voice 10",
				"textbig はううう～…しずく、怖くなってきたのです…@",

				"changeimagesbyflag()",
			});
			dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "clear", "1");

		}else if (Globals.setting["costume"] == 1 && Globals.flags["R3_StandMirror"]){
			GameScript.StartEventMode(new string[]{
				"ObjectMoveIn room3_seifuku", 
				"textbig ブレザー似合ってますですか？@", 
				
				"changeimagesbyflag()",
			});

		}else if (Globals.setting["costume"] == 2 && ! Globals.flags["R3_StandMirror2"]){
			// Room2 reads this flag for its ladder and sprinkler, so they change on that room's
			// next redraw.
			Globals.flags["R3_StandMirror2"] = true;

			GameScript.StartEventMode(new string[]{
				"ObjectMoveIn room3_mizugi", 
				"voice 11",
				"textbig ふええ…水着、少しだけ恥ずかしいのです…@",

				"ObjectMoveIn room3_se",
				"SE Sound/Gata",
				"textBig バタン！@",

				"voice 12",
				"textbig やーん！今度はなんなのですかぁ～！@",

				"changeimagesbyflag()",
			});
			dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "clear", "3");

		}else if (Globals.setting["costume"] == 2 && Globals.flags["R3_StandMirror2"]){
			GameScript.StartEventMode(new string[]{
				"ObjectMoveIn room3_mizugi", 
				"textbig そんなに見られると恥ずかしいのです・・・@", 
				
				"changeimagesbyflag()",
			});

		}else{
			GameScript.StartEventMode(new string[]{
				"ObjectMoveIn room3_shifuku", 
				"textbig おっきな鏡さんです@",
				"textbig ・・・何も起きないのですね@", 
				
				"changeimagesbyflag()",
			});
		}
	}

	/*
	====================
	OnClick_Detail1Item9
	====================
	 */
	public static void OnClick_Detail1Item9(){
		// Taking item 9 hides both its room and detail sprites; Room2's water handler later uses
		// it up.
		GameScript.GetItem(9);
		Globals.flags["R3_item9Get"] = true;
		ChangeImagesByFlag();

		ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_9");
		Control.subLayouts["ItemGet"].SetActive(true);
		Sound.PlaySE("Sound/ItemGet", 1);

		GameScript.StartEventMode(new string[]{
			"text 何も書いてない紙なのです@ hohoemi",
			"text 持っていくですか？しずくが持つです～♪@ warai",
			"changeimagesbyflag()",
		});
		dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "clear", "7");
	}

}
