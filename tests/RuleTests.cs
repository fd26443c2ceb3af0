/*
 * Checks edge cases on the same scene: a click with no offset, when the turn restarts, the bounds
 * of stamina, food and fish, the shark's speed, its wall count and lower limit, and that only a
 * view's owner runs it.
 */
using UnityEngine;
using Xunit;

// The rules, edge cases and ownership checks behind the features.
public class RuleTests : GameTest {

	[Fact]
	public void ACentreClickGivesNoMovementAndFacesRight () {
		Run ("click 400 300", "wait 5");
		Assert.Equal (0f, Position.x);
		Assert.Equal (0f, Position.y);
		Assert.Equal (90, Program.player.transform.eulerAngles.y);
	}

	[Fact]
	public void TheTurnRestartsOnlyWhenTheSideFlips () {
		Run ("click 100 300", "wait 15", "keys -1 0");
		// These are seventeen frames on the left. The expected angles fit a turn of 3 degrees a
		// frame after the first: 0 at first, then -48.
		Assert.Equal (-48, Program.player.transform.eulerAngles.y, 0);
		Run ("keys 1 0");
		Assert.Equal (0, Program.player.transform.eulerAngles.y);
	}

	[Fact]
	public void StaminaStaysWithin0And100 () {
		Run ("touch Food");
		Assert.Equal (1f, Gauge);
		Assert.Contains ("GameOver", Run ("start", "wait 6200"));
		Assert.Equal (0f, Gauge);
	}

	[Fact]
	public void FishAndFoodNeverGoBelowZero () {
		Run ("touch Enemy", "touch Enemy");
		Assert.Equal (0, Player.Food);
		Assert.Equal (0, Program.Fish (Program.player));
	}

	[Fact]
	public void SharkSpeedsUpOnThePlayerAndOnlyThePlayer () {
		Run ("shark player");
		// One frame at 0.115, faster than the 0.05 of a normal frame. The wall's trigger leaves
		// that speed as it is, giving 0.23 after the next frame.
		Assert.Equal (0.115f, Program.shark.transform.position.x, 4);
		Program.shark.SendMessage ("OnTriggerEnter", Program.wall.AddComponent<Collider> ());
		Run ("wait 1");
		Assert.Equal (0.23f, Program.shark.transform.position.x, 4);
	}

	[Fact]
	public void SharkDiesOnTheSixthWall () {
		Run ("shark wall", "shark wall", "shark wall", "shark wall", "shark wall");
		Assert.True (Program.shark);
		Run ("shark wall");
		Assert.False (Program.shark);
	}

	[Fact]
	public void SharkIsRemovedBelowMinus30 () {
		// Starting from y 10 at 0.05 a frame, the shark reaches exactly -30 at frame 800 and is
		// removed only once it passes below that.
		Run ("wait 799");
		Assert.True (Program.shark);
		Run ("wait 2");
		Assert.False (Program.shark);
	}

	[Fact]
	public void OnlyTheSharksOwnerRunsIt () {
		Program.shark.GetComponent<PhotonView> ().isMine = false;
		Run ("shark player", "shark wall", "wait 1");
		Assert.Equal (0f, Program.shark.transform.position.x);
		Assert.Equal (0, Program.shark.transform.localEulerAngles.y);
	}
}
