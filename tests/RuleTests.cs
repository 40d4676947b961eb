/*
 * These tests check single rules of the event script, the item bag, the match puzzle, the hint
 * number and click events. They mostly set Globals or call GameScript directly rather than playing
 * the whole route.
 */
using Xunit;
using static com.dornetro.unityLibraries.LS;
using static Play;

// The rules that the jobs rest on.
public class RuleTests
{
	[Fact]
	public void EventScript_AtWaitsForATap_FlagTakesTrueAndFalseOnly_ObjectsMoveInTheirRoom()
	{
		NewGame("R R");
		// Each @ ends a batch of lines that waits for a tap. flag accepts only true or false, so
		// yes is logged as a syntax error and leaves the flag as it was.
		GameScript.StartEventMode("flag R1_BallIn true", "ObjectMoveIn room1_item8", "text one@ warai", "flag R1_BallIn yes", "text two@", "flag R1_BallIn false", "ObjectMoveOut room1_item8");
		Assert.Equal("one", Text("Textarea"));
		Assert.True(Globals.flags["R1_BallIn"]);
		Assert.True(OnStage("room1_item8"));

		Assert.Contains("[error] ScriptEvent : syntax error", Do("tap1"));
		Assert.Equal("two", Text("Textarea"));
		Assert.False(OnStage("MiniFace"));
		Assert.True(Globals.flags["R1_BallIn"]);

		Do("R tap1");
		Assert.False(Globals.flags["R1_BallIn"]);
		// Room 1 is inactive after R, so OnStage would read false anyway. IsOnStage alone checks
		// that ObjectMoveOut moved the object.
		Assert.False(UICamera.IsOnStage(Object("room1_item8")));
		Assert.False(OnStage("EventModeTapArea"));
	}

	[Fact]
	public void ItemBag_AnItemGoesToTheFirstEmptySlot_LosingOneClearsTheSelection()
	{
		NewGame();
		GameScript.GetItem(1);
		GameScript.GetItem(2);
		GameScript.GetItem(3);
		Do("sel3");

		GameScript.LostItem(2);
		GameScript.GetItem(4);

		// Slots held 1, 2 and 3. Losing item 2 empties slot 2 and clears the selection, and item 4
		// fills that first empty slot.
		Assert.Equal(new[] { 0, 1, 4, 3, 0, 0, 0 }, Globals.itemBag);
		Assert.Equal(0, Globals.selectedItem);
		Assert.Equal("game_item_base", Sprite("ItemArea3"));
		Assert.Equal("item_4", Sprite("ItemImage2"));
	}

	[Fact]
	public void MatchPuzzle_WithoutTheMatchNothingIsJudged_AfterAJudgementTheMatchesCannotBeTapped()
	{
		NewGame("R R room1_item3 tap2 room1_quiz1 match1");
		Assert.False(Globals.flags["Clear_Match"]);
		Assert.False(OnStage("match_clear_text"));

		Do("sel3 match2");

		// After any judgement the matches' colliders are off.
		Assert.Contains("match1: not tapped, collider off", Do("match1"));
		Assert.False(Globals.flags["Clear_Match"]);
	}

	[Fact]
	public void HintNumber_FollowsTheFurthestProgress_OrTheOpenPuzzle()
	{
		NewGame();
		Assert.Equal("1", Hint.GetHintNumber());
		Globals.flags["R3_StandMirror"] = true;
		Assert.Equal("2", Hint.GetHintNumber());
		Globals.flags["R2_item9InWater"] = true;
		Assert.Equal("9", Hint.GetHintNumber());

		Do("R R room1_item3 tap2 room1_quiz1");
		// While the match puzzle is open the hint is named match, not numbered.
		Assert.Equal("match", Hint.GetHintNumber());
		Do("match_button_back");
		Assert.Equal("9", Hint.GetHintNumber());
	}

	[Fact]
	public void ClickEvent_ASecondSettingReplacesTheFirst()
	{
		// Room 2 sets the sprinkler's click twice: run twice, the second run would say the water has already come.
		NewGame();
		GameScript.GetItem(3);
		Globals.flags["R3_StandMirror2"] = true;

		Do("L room2_sprinkler sel3 room2_detail1_sprinkler");

		Assert.Equal("ひゃぁー！", Text("Textarea"));
	}
}
