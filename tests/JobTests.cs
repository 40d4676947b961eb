/*
 * Each test reloads the scene and restarts MainScript through Play.Start or Play.NewGame, then
 * drives the game with Play.Do step strings that become Player commands. The asserts read what
 * Player and the engine classes leave behind: object activity, stage position, sprite names, label
 * text, Globals statics and the printed [sound], [ad], [url] and [error] lines. The game keeps its
 * state in statics, so each test starts with Start or NewGame and none relies on another test's
 * state.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static com.dornetro.unityLibraries.LS;
using static Play;

// One test for each thing the game offers, through MainScript and the scripts as the player joins them.
public class JobTests
{
	[Fact]
	public void Launch_ShowsTheTitleWithItsAdsAndTheSoundSwitch()
	{
		// Start with no steps returns everything printed from scene load through MainScript's
		// Start, so these are the launch lines.
		string printed = Start();

		Assert.True(Active("Layout_Title"));
		Assert.False(Active("Layout_Game"));
		Assert.False(Active("Layout_Clear"));
		Assert.False(Active("LS_BlackOut"));
		// EndsWith works because Status prints nothing on the title: Textarea lies under the
		// inactive Layout_Game and GameObject.Find skips inactive objects. It pins both ads
		// showing before either is moved.
		Assert.EndsWith("[ad] show IMobile_Banner\n[ad] show DornetroAd\n[ad] move DornetroAd to (0, -372)\n[ad] move IMobile_Banner to (0, -510)\n", printed);
		Assert.Equal("sound_on", Sprite("SoundSwitch"));
	}

	[Fact]
	public void NewGame_OpensRoom3WithTheFirstVisitsEvent()
	{
		// Plain Start is used, not NewGame, because NewGame's tap6 would run past the opening
		// lines this test reads.
		string printed = Start("title_button_start");

		Assert.True(Active("Layout_Room3"));
		Assert.Contains("[sound] play Sound/Voice/1", printed);
		Assert.Equal("お兄ちゃん～！助けに来てくれたのですね♪", Text("BigTextarea"));
		// Do returns only what its own steps printed, so voice 6 comes from these five taps and
		// not from the launch.
		Assert.Contains("[sound] play Sound/Voice/6", Do("tap5"));
		Assert.Equal("お兄ちゃん…しずくのこと、助けてくれますか…？", Text("BigTextarea"));
		Do("tap1");
		// The sixth tap ends the event. Both objects count as off the stage, which the check makes
		// by position (IsOnStage) as well as by activity.
		Assert.False(OnStage("EventModeTapArea"));
		Assert.False(OnStage("BigCharacter"));
		Assert.True(Globals.flags["R1_firstEvent"]);
	}

	[Fact]
	public void StartOver_AsksFirstAndResetsAllData()
	{
		// The back key leaves the game for the title. With progress saved, the start button asks
		// first.
		NewGame("room3_item1 tap1 back title_button_start");
		Assert.True(Active("Layout_Title_Dialog"));
		Do("dialog_cancel");
		Assert.False(Active("Layout_Title_Dialog"));
		Assert.True(Active("Layout_Title"));

		string printed = Do("title_button_start dialog_ok");

		Assert.True(Active("Layout_Game"));
		// new int[7] is seven zeros, so a reset bag compares equal to a fresh array. Status never
		// prints slot 0.
		Assert.Equal(new int[7], Globals.itemBag);
		Assert.False(Globals.flags["R3_item1Get"]);
		Assert.Contains("[sound] play Sound/Voice/1", printed);
	}

	[Fact]
	public void Continue_KeepsTheProgress()
	{
		// sel1 clicks the bag slot that holds item 1, wherever it lies, and back returns to the
		// title with the progress kept.
		NewGame("room3_item1 tap1 sel1 room3_curtain_open tap2 back");

		string printed = Do("title_button_continue");

		Assert.True(Active("Layout_Room3"));
		Assert.True(OnStage("room3_curtain_open"));
		Assert.Equal(1, Globals.setting["costume"]);
		Assert.Equal(1, Globals.itemBag[1]);
		Assert.Equal("item_1", Sprite("ItemImage1"));
		// No voice line proves that continuing does not replay the first visit's event.
		Assert.DoesNotContain("Voice", printed);
	}

	[Fact]
	public void TitleLinks_OpenTheirPages()
	{
		Start();

		Assert.Contains("[url] http://games.example/category.html?category=escape", Do("title_button_other_game"));
		Assert.Contains("[url] http://games.example/character_detail.html?chara=shizuku", Do("title_button_profile"));
	}

	[Fact]
	public void SoundSwitch_TurnsSoundOffAndOn()
	{
		Start("SoundSwitch");
		Assert.Equal("sound_off", Sprite("SoundSwitch"));
		// The first event and a pick-up would both play voices if the sound were on.
		Assert.DoesNotContain("[sound] play", Do("title_button_start tap6 room3_item1"));

		Do("back SoundSwitch");

		Assert.Equal("sound_on", Sprite("SoundSwitch"));
		// Progress now exists, so start shows the dialog and dialog_ok is needed before the first
		// voice plays again.
		Assert.Contains("[sound] play Sound/Voice/1", Do("title_button_start dialog_ok"));
	}

	[Fact]
	public void BackKeyOnTheTitle_RunsTheQuitConfirmationAndQuits()
	{
		Start();

		// Application.Quit only records hasQuit and does not end the process, so the test can
		// still assert after it.
		Assert.Contains("[ad] quit confirmation", Do("back"));
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void BackKeyInTheGame_ClosesTheHintFirstThenReturnsToTheTitle()
	{
		NewGame("game_helpIcon back");
		Assert.False(Active("Layout_Hint"));
		Assert.True(Active("Layout_Game"));

		Do("back");

		Assert.True(Active("Layout_Title"));
		// activeSelf is checked because activeInHierarchy would read false for any child of an
		// inactive Layout_Game. This shows each layout was turned off itself.
		Assert.False(Object("Layout_Game").activeSelf);
		Assert.False(Object("Layout_Room3").activeSelf);
		Assert.False(Object("Layout_Hint").activeSelf);
	}

	[Fact]
	public void Arrows_GoRoundTheRooms_AndTheBackArrowLeavesADetailView()
	{
		// From Room 3 the right arrow gives Room 4, then Room 1, and the left arrow steps back.
		NewGame("R");
		Assert.True(Active("Layout_Room4"));
		Do("R");
		Assert.True(Active("Layout_Room1"));
		Assert.False(Active("Layout_Room4"));
		Do("L");
		Assert.True(Active("Layout_Room4"));

		Do("room4_door");
		Assert.True(Active("Layout_Room4Detail1"));
		// A detail view swaps the side arrows for the back arrow.
		Assert.True(OnStage("BackToRoomArrow"));
		Assert.False(OnStage("RoomChangeArrowLeft"));

		Do("B");
		Assert.False(Active("Layout_Room4Detail1"));
		Assert.True(OnStage("RoomChangeArrowRight"));
		Assert.False(OnStage("BackToRoomArrow"));
	}

	[Fact]
	public void ItemBag_SelectsDeselectsAndLosesAnItemUsed()
	{
		NewGame("room3_item1 tap1 ItemArea1");
		Assert.Equal(1, Globals.selectedItem);
		Assert.Equal("game_item_base_selected", Sprite("ItemArea1"));
		Do("ItemArea1");
		Assert.Equal(0, Globals.selectedItem);
		Assert.Equal("game_item_base", Sprite("ItemArea1"));

		// Setting the flag and calling GetItem directly puts item 2 in the bag without playing its
		// route.
		Globals.flags["R3_StandMirror"] = true;
		GameScript.GetItem(2);
		Do("R R sel2 room1_cash_box_close");

		// Item 2 was used on the cash box. Its slot is emptied, item 1 stays in slot 1, and the
		// selection drops to 0.
		Assert.Equal(new[] { 0, 1, 0, 0, 0, 0, 0 }, Globals.itemBag);
		Assert.Equal(0, Globals.selectedItem);
		Assert.False(OnStage("ItemImage2"));
		Assert.True(OnStage("room1_cash_box_open"));
	}

	[Fact]
	public void EventScript_ChangesClothesBehindTheCurtainAndMovesObjectsAtTheMirror()
	{
		NewGame("room3_item1 tap1 sel1 room3_curtain_open");
		Assert.Equal("え、着替えるですか？", Text("Textarea"));
		Assert.Equal("mini_hajirai", Sprite("MiniFace"));
		Do("tap2");
		Assert.True(OnStage("room3_curtain_close"));
		Assert.False(OnStage("MiniFace"));
		Do("tap3");
		Assert.True(OnStage("room3_curtain_open"));
		Assert.Equal("着替えてきましたのです！", Text("BigTextarea"));
		// body is a child of BigCharacter, the same sprite Status reads as the costume's body.
		Assert.Equal("body1", Sprite("body"));

		Do("tap1 room3_mirror");
		Assert.True(OnStage("room3_seifuku_odoroki"));
		Assert.True(OnStage("room3_se"));
		Assert.Contains("[sound] play Sound/Voice/7", Do("tap1"));
		Do("tap1");
		Assert.False(OnStage("room3_seifuku_odoroki"));
		Assert.True(OnStage("room3_seifuku_komari"));
		Do("tap3");
		Assert.False(OnStage("room3_seifuku_hannnaki"));
		Assert.True(Globals.flags["R3_StandMirror"]);
	}

	[Fact]
	public void FaceAnimation_BlinksAndMovesTheLipsWhileAVoicePlays()
	{
		Start("title_button_start");
		var seen = new HashSet<string>();
		for (int frame = 0; frame < 120; frame++)
		{
			Player.Command("wait 0.03");
			seen.Add(Sprite("eye"));
			seen.Add(Sprite("lip"));
		}
		Assert.Contains("warai_eye_close", seen);
		Assert.Contains("warai_lip_close", seen);

		Do("tap6");
		// After the event's last taps, a few frames let the face settle before the lip is read.
		Player.Command("wait 0.1");
		Assert.Equal("komari_lip", Sprite("lip"));
	}

	[Fact]
	public void PlayThrough_TheFourRoomsToTheClearSceneryAndBackToTheTitle()
	{
		// Room 3: the uniform, the curtain, the mirror's safe.
		NewGame("room3_item1 tap1 sel1 room3_curtain_open tap6 room3_mirror tap5");
		Assert.Equal(1, Globals.setting["costume"]);
		// Room 1: the match and its puzzle, the right drawer, the key and the cash box, the swimsuit.
		Do("R R room1_item3 tap2 sel3 room1_quiz1 match1 tap1 match_bottom_button_back");
		Assert.True(OnStage("room1_quiz2"));
		Do("tanaClickRight room1_item2 tap2 sel2 room1_cash_box_close room1_item4 tap2");
		// Items 1, 3 and 2 filled slots 1 to 3. Using item 2 emptied slot 3, and item 4 then took
		// that first empty slot.
		Assert.Equal(new[] { 0, 1, 3, 4, 0, 0, 0 }, Globals.itemBag);
		// Room 3: the swimsuit and the ladder.
		Do("R R sel4 room3_curtain_open tap6 room3_mirror tap3");
		Assert.True(Globals.flags["R3_StandMirror2"]);
		// Room 2: the beaker, the sprinkler, the water, the cylinder and the ball.
		Do("L room2_beaker1 tap1 room2_sprinkler sel3 room2_detail1_sprinkler tap1 B sel5 room2_water tap1");
		Do("room2_cylinder1 sel6 room2_detail2_cylinder1 room2_detail2_cylinder2 tap1 B");
		Assert.True(OnStage("room2_cylinder3"));
		Assert.Equal(7, Globals.itemBag[4]);
		// Room 1: the ball in the left drawer, the hammer.
		Do("L sel7 tanaClickLeft tanaClickLeft room1_item8 tap3");
		Assert.True(OnStage("room1_drawer_left"));
		// Room 3: the mirror broken, the paper.
		Do("R R sel8 room3_mirror tap8 room3_mirror_break room3_detail1_item9 tap2 B");
		Assert.True(OnStage("room3_mirror_break"));
		// Room 2: the paper in the water, the card.
		Do("L sel9 room2_water room2_card");
		Assert.True(Active("Layout_Room2Detail3"));
		// Room 4: the panels, the wine on the door, the ending.
		Do("B R R room4_panel mark_number_1 mark_number_1 mark_number_1 mark_number_1 mark_number_1 mark_number_2 mark_number_3 mark_number_3 mark_button_set");
		Do("panel1 panel3 panel6 panel8 panel2 panel2 panel4 panel4 panel5 panel5 panel7 panel7 wine_button_ok Clear_ButtonBack");
		Do("room4_door sel10 room4_detail1_door");
		Assert.True(OnStage("room4_detail1_wine"));
		// With the wine shown on the door, tapping the door again and five event taps reach the
		// ending.
		string printed = Do("room4_detail1_door tap5");

		Assert.True(Active("Layout_Clear"));
		Assert.False(Active("Layout_Game"));
		Assert.Contains("[ad] GameClear loads http://games.example/applicationWebView/escapeFromTheClosedRoomWithShizuku/clear.html", printed);
		Assert.Contains("[url] market://details?id=com.example.escapeFromTheClosedRoomWithShizuku", Do("clear_button_review"));
		Assert.Contains("[url] http://games.example/character_detail.html?chara=shizuku", Do("clear_button_profile"));
		Do("clear_button_top");
		Assert.True(Active("Layout_Title"));

		// A game already cleared replays the ending on continue. The back key from the clear
		// scenery returns to the title.
		Do("title_button_continue R room4_door room4_detail1_door tap5");
		Assert.True(Active("Layout_Clear"));
		Do("back");
		Assert.True(Active("Layout_Title"));
	}

	[Fact]
	public void MatchPuzzle_WrongSpotFailsRetryRightSpotClearsAndIsKept()
	{
		// match2 is the wrong spot, so the attempt fails and Clear_Match stays false.
		NewGame("R R room1_item3 tap2 sel3 room1_quiz1 match2");
		Assert.True(OnStage("match_failed_text"));
		Assert.False(Globals.flags["Clear_Match"]);

		Do("match_bottom_button_retry match4");
		Assert.True(OnStage("match_clear_text"));
		Assert.Equal(1f, Object("match4").GetComponent<UISprite>().alpha);
		// The chosen spot is kept as a number. In the play-through match1 led to room1_quiz2,
		// while match4 here leads to room1_quiz3.
		Assert.Equal(4, Globals.setting["Clear_MatchNumber"]);

		Do("tap1 match_bottom_button_back");
		Assert.False(Active("Layout_Question_Match"));
		Assert.True(OnStage("room1_quiz3"));
		Assert.False(OnStage("room1_quiz2"));
	}

	[Fact]
	public void MarkPuzzle_DialsGoRound_512OpensTheWinePuzzle_ElseResets()
	{
		NewGame();
		Globals.flags["R3_MirrorBreak"] = true;
		Do("R room4_panel mark_number_2 mark_number_2 mark_number_2 mark_number_2 mark_number_2 mark_number_2 mark_number_2");
		// Seven clicks from 0 give 1, and the dial must also reach 5 for the code 512. Of the
		// cycle lengths that send seven clicks back to 1, only six passes 5, so a dial holds six
		// values.
		Assert.Equal("mark_number_1", Sprite("mark_number_2"));

		// A wrong code sounds Boo and resets the dials, while the puzzle stays open.
		Assert.Contains("Sound/Boo", Do("mark_button_set"));
		Assert.Equal("mark_number_0", Sprite("mark_number_2"));
		Assert.True(Active("Layout_Question_Mark"));

		Do("mark_number_1 mark_number_1 mark_number_1 mark_number_1 mark_number_1 mark_number_2 mark_number_3 mark_number_3 mark_button_set");
		Assert.True(Globals.flags["Clear_Mark"]);
		Assert.False(Active("Layout_Question_Mark"));
		Assert.True(Active("Layout_Question_Wine"));
	}

	[Fact]
	public void WinePuzzle_PanelsGoRoundWithTheGlasses_RightPatternGivesTheWine()
	{
		NewGame();
		Globals.flags["R3_MirrorBreak"] = true;
		Globals.flags["Clear_Mark"] = true;
		Do("R room4_panel2 panel2 panel2");
		Assert.Equal("wine_wine1", Sprite("panel2"));
		Assert.True(OnStage("wine_get2"));
		Assert.False(OnStage("wine_get3"));

		Assert.Contains("Sound/Boo", Do("wine_button_ok"));
		Assert.True(Active("Failed"));
		Assert.Equal(0, Globals.itemBag[1]);
		// After a failure the panels' colliders are off, so Tap returns WhyNotTappable's reason
		// instead of sending OnClick.
		Assert.Contains("panel1: not tapped, collider off", Do("panel1"));
		Assert.True(Active("Failed"));

		Do("Failed_ButtonRetry");
		Assert.Equal("wine_wine3", Sprite("panel2"));
		Do("panel1 panel3 panel6 panel8 panel2 panel2 panel4 panel4 panel5 panel5 panel7 panel7 wine_button_ok");
		Assert.True(Active("Clear"));
		// The bag was empty, so the wine, item 10, takes slot 1.
		Assert.Equal(10, Globals.itemBag[1]);
		Assert.True(Globals.flags["R4_item10Get"]);

		Do("Clear_ButtonBack");
		Assert.False(Active("Layout_Question_Wine"));
	}

	[Fact]
	public void Hints_OpenThePageForTheProgress_MoreHint_AndBack()
	{
		NewGame();
		Globals.flags["R2_Sprinkler"] = true;

		Assert.Contains("hint.html?hint_number=5&app_id=YOUR_APP_ID", Do("game_helpIcon"));
		Assert.True(Active("Layout_Hint"));
		Assert.Contains("hint_number=5&app_id=YOUR_APP_ID&more_hint=1", Do("hint_bottom_more_hint"));
		Do("hint_bottom_back_to_stage");
		Assert.False(Active("Layout_Hint"));

		// Opening the match puzzle and then leaving it through the title puts the hint back on the
		// progress number and not on the puzzle.
		Do("R R room1_item3 tap2 room1_quiz1 back title_button_continue");
		Assert.Contains("hint_number=5&", Do("game_helpIcon"));
	}
}
