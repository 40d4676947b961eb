/*
 * Runs the second room. Initialize finds the room layout and three detail layouts, stores their
 * children by name and binds click handlers. OnChangeRoom closes the detail views and redraws.
 * Game progress is kept in Globals.flags and the chosen item in Globals.selectedItem. Each handler
 * checks these, changes flags or the inventory, and then calls ChangeImagesByFlag so the objects
 * on screen match the flags. The steps are chained across rooms: R3_StandMirror2, set at the
 * mirror in Room3, unlocks the sprinkler detail, and the water it releases leads to the beaker,
 * cylinder and card steps.
 */
using System.Collections.Generic;
using UnityEngine;
using static com.dornetro.unityLibraries.LS;

public class Room2
{
	/// <summary>
	/// Detail overlays that clicks open and OnChangeRoom hides. They stay null until Initialize
	/// runs, so calling OnChangeRoom before Initialize would throw.
	/// </summary>
	public static GameObject detailLayout1 = null;
	public static GameObject detailLayout2 = null;
	public static GameObject detailLayout3 = null;

	/// <summary>
	/// Children of each layout, keyed by object name. The Dictionary indexer throws
	/// KeyNotFoundException for a missing name, so every key used below must exist under the
	/// matching layout.
	/// </summary>
	public static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> GO_detail1 = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> GO_detail2 = new Dictionary<string, GameObject>();
	public static Dictionary<string, GameObject> GO_detail3 = new Dictionary<string, GameObject>();


	/*
	====================
	Initialize
	====================
	 */
	public static void Initialize(){
		detailLayout1 = GameObject.Find("Layout_Room2Detail1");
		detailLayout2 = GameObject.Find("Layout_Room2Detail2");
		detailLayout3 = GameObject.Find("Layout_Room2Detail3");

		// 全てのGameObjectを取得
		GO = GameObjectUtils.FindAllChildrenGameObject( GameObject.Find("Layout_Room2") );
		GO_detail1 = GameObjectUtils.FindAllChildrenGameObject( detailLayout1 );
		GO_detail2 = GameObjectUtils.FindAllChildrenGameObject( detailLayout2 );
		GO_detail3 = GameObjectUtils.FindAllChildrenGameObject( detailLayout3 );

		// ClickEventの設定

		ClickEvent.SetOnClickEvent(GO["room2_cylinder1"], delegate(){
			GameScript.SetDetailModeArrow();
			detailLayout2.SetActive(true);
		});

		ClickEvent.SetOnClickEvent(GO["room2_cylinder2"], delegate(){
			GameScript.SetDetailModeArrow();
			detailLayout2.SetActive(true);
		});

		ClickEvent.SetOnClickEvent(GO["room2_cylinder3"], delegate(){
			GameScript.SetDetailModeArrow();
			detailLayout2.SetActive(true);
		});

		// The sprinkler opens its detail only after Room3 sets R3_StandMirror2, the same flag that
		// brings in the ladder. Before that it only shows a message.
		ClickEvent.ModificationColliderSize(GO["room2_sprinkler"], 2, 2);
		ClickEvent.SetOnClickEvent(GO["room2_sprinkler"], delegate(){
			if (Globals.flags["R3_StandMirror2"]){
				GameScript.SetDetailModeArrow();
				detailLayout1.SetActive(true);
			}else{
				GameScript.StartEventMode(new string[]{"text 天井に何かあるのです hohoemi"});
			}
		});

		ClickEvent.SetOnClickEvent(GO_detail1["room2_detail1_sprinkler"], delegate(){
			OnClick_Detail1Sprinkler();
		});

		ClickEvent.SetOnClickEvent(GO_detail1["room2_detail1_sprinkler"], delegate(){
			OnClick_Detail1Sprinkler();
		});

		ClickEvent.SetOnClickEvent(GO["room2_beaker1"], delegate(){
			OnClick_Beaker1();
		});

		ClickEvent.SetOnClickEvent(GO["room2_water"], delegate(){
			OnClick_Water();
		});

		ClickEvent.SetOnClickEvent(GO_detail2["room2_detail2_cylinder1"], delegate(){
			OnClick_Detail2Cylinder();
		});

		ClickEvent.SetOnClickEvent(GO_detail2["room2_detail2_cylinder2"], delegate(){
			OnClick_Detail2Cylinder2();
		});

		ClickEvent.ModificationColliderSize(GO["room2_card"], 2, 2);
		ClickEvent.SetOnClickEvent(GO["room2_card"], delegate(){
			GameScript.SetDetailModeArrow();
			detailLayout3.SetActive(true);
		});

		ClickEvent.SetOnClickEvent(GO["room_background"], delegate(){
			GameScript.StartEventMode(new string[]{"text 何もないみたいなのです hohoemi"});
		});

		ClickEvent.SetOnClickEvent(GO["room2_ladder"], delegate(){
			GameScript.StartEventMode(new string[]{"text はしごが出てきているのです。どこから出てきたのでしょうか odoroki"});
		});

		ClickEvent.SetOnClickEvent(GO_detail3["room2_detail3_background"], delegate(){
			GameScript.StartEventMode(new string[]{"text 何かの暗号なのですか？しずくにはちんぷんかんぷんなのです komari"});
		});
	}

	/*
	====================
	OnChangeRoom
	====================
	 */
	public static void OnChangeRoom(){
		detailLayout1.SetActive(false);
		detailLayout2.SetActive(false);
		detailLayout3.SetActive(false);
		GameScript.SetRoomModeArrow();

		// Redrawing here makes the room reflect flags changed in other rooms, such as
		// R3_StandMirror2 for the ladder.
		ChangeImagesByFlag();
	}

	/*
	====================
	ChangeImagesByFlag
	 * フラグによって部屋の画像を変更
	====================
	 */
	public static void ChangeImagesByFlag(){
		// The item-get popup is hidden first. For this reason the pickup handlers call
		// ChangeImagesByFlag before activating the popup; calling it afterward would hide the
		// popup they had just shown.
		Control.subLayouts["ItemGet"].SetActive(false);

		if (! Globals.flags["R2_item5Get"]){
			GameScript.ObjectMoveIn(GO["room2_beaker1"]);
			GameScript.ObjectMoveOut(GO["room2_beaker2"]);
		}else{
			GameScript.ObjectMoveOut(GO["room2_beaker1"]);
			GameScript.ObjectMoveOut(GO["room2_beaker2"]);
		}

		// The cylinder has three stages, checked in order: no water shows cylinder1, water with
		// item 7 not yet taken shows cylinder2, and both flags set shows cylinder3. For example,
		// R2_CylinderWater true and R2_item7Get false takes the middle branch. The detail view
		// below repeats the same test, so both views stay in step.
		if (! Globals.flags["R2_CylinderWater"]){
			GameScript.ObjectMoveIn(GO["room2_cylinder1"]);
			GameScript.ObjectMoveOut(GO["room2_cylinder2"]);
			GameScript.ObjectMoveOut(GO["room2_cylinder3"]);
		}else if (! Globals.flags["R2_item7Get"]){
			GameScript.ObjectMoveOut(GO["room2_cylinder1"]);
			GameScript.ObjectMoveIn(GO["room2_cylinder2"]);
			GameScript.ObjectMoveOut(GO["room2_cylinder3"]);
		}else{
			GameScript.ObjectMoveOut(GO["room2_cylinder1"]);
			GameScript.ObjectMoveOut(GO["room2_cylinder2"]);
			GameScript.ObjectMoveIn(GO["room2_cylinder3"]);
		}

		if (! Globals.flags["R3_StandMirror2"]){
			GameScript.ObjectMoveOut(GO["room2_ladder"]);
		}else{
			GameScript.ObjectMoveIn(GO["room2_ladder"]);
		}

		if (! Globals.flags["R2_Sprinkler"]){
			GameScript.ObjectMoveOut(GO["room2_water"]);
		}else{
			GameScript.ObjectMoveIn(GO["room2_water"]);
		}

		if (! Globals.flags["R2_item9InWater"]){
			GameScript.ObjectMoveOut(GO["room2_card"]);
		}else{
			GameScript.ObjectMoveIn(GO["room2_card"]);
		}

		// 詳細部分

		GameScript.ObjectMoveOut(GO_detail1["room2_detail1_water"]);

		if (! Globals.flags["R2_CylinderWater"]){
			GameScript.ObjectMoveIn(GO_detail2["room2_detail2_cylinder1"]);
			GameScript.ObjectMoveOut(GO_detail2["room2_detail2_cylinder2"]);
			GameScript.ObjectMoveOut(GO_detail2["room2_detail2_cylinder3"]);
		}else if (! Globals.flags["R2_item7Get"]){
			GameScript.ObjectMoveOut(GO_detail2["room2_detail2_cylinder1"]);
			GameScript.ObjectMoveIn(GO_detail2["room2_detail2_cylinder2"]);
			GameScript.ObjectMoveOut(GO_detail2["room2_detail2_cylinder3"]);
		}else{
			GameScript.ObjectMoveOut(GO_detail2["room2_detail2_cylinder1"]);
			GameScript.ObjectMoveOut(GO_detail2["room2_detail2_cylinder2"]);
			GameScript.ObjectMoveIn(GO_detail2["room2_detail2_cylinder3"]);
		}
	}

	/*
	====================
	OnClick_Detail1Sprinkler
	====================
	 */
	public static void OnClick_Detail1Sprinkler(){
		// Needs item 3 selected and the sprinkler not yet triggered; the flag check makes the
		// trigger one-time. R2_Sprinkler is set before the redraw so that room2_water moves in.
		// The detail water is moved in separately afterwards, because the redraw always moves it
		// out.
		if (Globals.selectedItem == 3 && ! Globals.flags["R2_Sprinkler"]){
			Globals.flags["R2_Sprinkler"] = true;
			ChangeImagesByFlag();
			GameScript.ObjectMoveIn(GO_detail1["room2_detail1_water"]);
			GameScript.StartEventMode(new string[]{
				"text ひゃぁー！@ odoroki",
				"changeimagesbyflag()",
				"text び、びっくりしましたのです。お部屋が水びたしになってしまったのです。 odoroki",
			});
			// Reports step "4" of the "clear" analytics events. The other handlers in both rooms
			// report "1", "3", "5", "7" and "8".
			dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "clear", "4");
		}else if (Globals.flags["R2_Sprinkler"]){
			GameScript.StartEventMode(new string[]{"text びっくりするからもうやらないのです komari"});
		}else{
			// Reached when the sprinkler has not been triggered and item 3 is not selected.
			GameScript.StartEventMode(new string[]{"text 届くようになったのです warai"});
		}
	}

	/*
	====================
	OnClick_Beaker1
	====================
	 */
	public static void OnClick_Beaker1(){
		// The beaker is a one-time pickup. Once this flag is set, the redraw moves room2_beaker1
		// out, so it cannot be clicked again.
		GameScript.GetItem(5);
		Globals.flags["R2_item5Get"] = true;
		ChangeImagesByFlag();

		ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_5");
		Control.subLayouts["ItemGet"].SetActive(true);
		Sound.PlaySE("Sound/ItemGet", 1);

		GameScript.StartEventMode(new string[]{
			"text ビーカーさんゲットなのです！理科の授業で使ったことあるのです！@ warai",
			"changeimagesbyflag()",
		});
	}

	/*
	====================
	OnClick_Water
	====================
	 */
	public static void OnClick_Water(){
		// The water only appears after R2_Sprinkler is set. Item 5 from the beaker is swapped for
		// item 6. Item 9 is used up and sets R2_item9InWater, which brings in room2_card and so
		// opens the detail3 view.
		if (Globals.selectedItem == 5){
			GameScript.LostItem(5);
			GameScript.GetItem(6);
			Globals.flags["R2_item6Get"] = true;
			ChangeImagesByFlag();

			ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_6");
			Control.subLayouts["ItemGet"].SetActive(true);
			Sound.PlaySE("Sound/ItemGet", 1);

			GameScript.StartEventMode(new string[]{
				"text ビーカーさんにお水を入れてみたのです@ hohoemi",
				"changeimagesbyflag()",
			});

		}else if (Globals.selectedItem == 9){
			GameScript.LostItem(9);
			Globals.flags["R2_item9InWater"] = true;
			ChangeImagesByFlag();
			GameScript.StartEventMode(new string[]{
				"text お水に浸したら何か浮かび上がってきたのです！ odoroki",
			});
			dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "clear", "8");

		}else{
			GameScript.StartEventMode(new string[]{"text 水浸しになってしまったのです。みつかったら怒られてしまうのです・・・ komari"});
		}
	}

	/*
	====================
	OnClick_Detail2Cylinder
	====================
	 */
	public static void OnClick_Detail2Cylinder(){
		// Using item 6 sets R2_CylinderWater. This moves both cylinder views to their second
		// stage, where room2_detail2_cylinder2 becomes clickable.
		if (Globals.selectedItem == 6){
			GameScript.LostItem(6);
			Globals.flags["R2_CylinderWater"] = true;
			ChangeImagesByFlag();
			GameScript.StartEventMode(new string[]{"text お水を入れてみましたのです！ warai"});
		}else{
			GameScript.StartEventMode(new string[]{"text 中にボールが入っているのです。でも、容器が固定されてて取れないのです komari"});
		}
	}

	/*
	====================
	OnClick_Detail2Cylinder2
	====================
	 */
	public static void OnClick_Detail2Cylinder2(){
		// Taking item 7 moves the cylinders to their third stage. The second-stage sprite is moved
		// out, so it can no longer be clicked to reach this handler.
		GameScript.GetItem(7);
		Globals.flags["R2_item7Get"] = true;
		ChangeImagesByFlag();
		ImageUtils.ChangeSprite(Control.subLayouts["ItemGet"].transform.Find("item"), "item_get_7");
		Control.subLayouts["ItemGet"].SetActive(true);
		Sound.PlaySE("Sound/ItemGet", 1);

		GameScript.StartEventMode(new string[]{
			"text ボールさんゲットなのです！お兄ちゃん、しずくとボールで遊びましょうなのです！@ warai",
			"changeimagesbyflag()",
		});
		dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "clear", "5");
	}
}
