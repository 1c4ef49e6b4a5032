using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// The rules that the features rest on, each on a known board loaded through the game's own save.
/// </summary>
public class RuleTests
{
	[Fact]
	public void Mode0ClearsTheRowAndTheColumnScoringTheirCrossingOnce()
	{
		Load(0, 3, 2, 1, 0, 5, "1 1 . . .", "4 4 2 4 4");
		Run("key down", "wait 0.2");
		Assert.Equal(new[] { ". . . . .", "4 4 . 4 4" }, Bottom(2));
		Assert.Equal("YOUR SCORE : 7", Text("Score"));
	}

	[Fact]
	public void DigitsAboveAClearFallAndTheirNewPairsClearInAChain()
	{
		Load(1, 3, 2, 0, 0, 5, ". 1 . . .", ". 4 . . .", "1 2 . . .");
		Run("wait 1.2");
		Assert.Equal(new[] { ". . . . .", ". . . . .", ". 1 . . ." }, Bottom(3));
		Assert.Equal("YOUR SCORE : 10", Text("Score"));
	}

	[Fact]
	public void PassingAScoreThresholdRaisesTheLevelAndShortensTheDropUntilARestart()
	{
		Load(1, 3, 2, 1, 18, 5, ". 2 . . .", ". 4 2 . .");
		Run("key down");
		Assert.Equal("L\nE\nV\nE\nL\n:\n2", Text("Level"));
		Assert.Equal("L E V E L : 2", Text("Level banner"));
		Basement game = Engine.objects.Select(o => o.GetComponent<Basement>()).First(b => b != null);
		Assert.Equal(4.5f, game.ObjDropDelay);
		Run("tap 420 740", "click Restart");
		Assert.Equal("L\nE\nV\nE\nL\n:\n1", Text("Level"));
		Assert.Equal(5, game.ObjDropDelay);
	}

	[Fact]
	public void ALoadedDigitThatFellOutlivesAClearOfTheRowItWasLoadedIn()
	{
		// Mode 0, ratio 3: the loaded 2 falls from the top row and lands. The next digit, in a
		// random column and of a random value, clears the top row when it lands beside the 2's
		// old cell with a 3, 6 or 9 (score under 10).
		string full = "2 2 2 2 2";
		for (int tries = 0; ; tries++)
		{
			Assert.True(tries < 40);
			Load(0, 2, 2, 7, 0, 3, ". . . . .", "2 2 . 2 2", full, full, full, full, full, full);
			Run("key down", "wait 2.2");
			if (Program.Board()[0].Split(' ')[2] != ".")
				continue;
			Run("wait 1");
			int score = int.Parse(Text("Score").Split(' ').Last());
			if (score > 0 && score < 10)
				break;
		}
		Run("wait 0.4");
		Assert.Equal(new[] { ". . . . .", full }, Program.Board().Take(2));
	}

	[Fact]
	public void ShallowSwipesDownMoveSidewaysAndFilledCellsBlock()
	{
		string empty = ". . . . .";
		Load(1, 5, 2, 3, 0, 5, ". 4 . . .", empty, empty, empty);
		Run("key left");
		Assert.Equal(". 4 5 . .", Bottom(4)[0]);
		Run("swipe 100 500 400 400");
		Assert.Equal(". 4 . 5 .", Bottom(4)[0]);
	}

	[Fact]
	public void AFullBoardBelowAFreeTopRowDoesNotEndTheGame()
	{
		string full = "1 1 1 1 1";
		Load(1, 1, 2, 6, 0, 5, ". . . . .", full, full, full, full, full, full);
		Run("key down", "wait 1");
		Assert.False(Shows("Box", "GAME OVER"));
		Assert.Single(Program.Board()[0].Split(' '), c => c != ".");
	}
}
