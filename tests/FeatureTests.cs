/*
 * Checks each feature of the game end to end through Program's scenes. Each test starts a run with
 * Program.Start or prepares a game with Play's Load or Saved. It then sends typed commands through
 * Play's Run and asserts on the drawn controls, the GUIText texts, the board, PlayerPrefs and the
 * score board. Engine, PlayerPrefs and ScoreKeeper's boards are static. Engine.Start empties
 * PlayerPrefs, but scores saved by earlier tests stay on the boards.
 */
using System;
using System.IO;
using System.Linq;
using App42.ScoreBoard;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// One test for each feature of the game, run from the example's scenes and commands.
/// </summary>
public class FeatureTests
{
	[Fact]
	public void MainMenuSpeaksTheSystemLanguageAndOffersLoadGameOnlyAfterASave()
	{
		Program.Start(1);
		Run("wait 0.02");
		Assert.True(Shows("Button", "Play") && Shows("Button", "Leaderboard") && Shows("Button", "Exit"));
		// Engine.Start emptied PlayerPrefs, so no save exists yet.
		Assert.False(Shows("Button", "Load game"));
		Transform background = Engine.objects.First(o => o.name == "Background").transform;
		// The expected width is 10 scaled by the stub screen's height over width, 800 / 480, which
		// is about 16.667.
		Assert.Equal(10 * 800 / 480f, background.localScale.x, 3);

		string language = Environment.GetEnvironmentVariable("LANG");
		// A LANG value starting with "ru" makes Application.systemLanguage Russian. The finally
		// block restores it so later tests see English.
		Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
		try
		{
			Program.Start(1);
			LoadSaveGame.Save();
			Run("wait 0.02");
			Assert.True(Shows("Button", "Новая игра") && Shows("Button", "Продолжить"));
		}
		finally { Environment.SetEnvironmentVariable("LANG", language); }
	}

	[Fact]
	public void SettingsBoundTheRatioAndTheNameAndKeepThemOnBack()
	{
		Program.Start(1);
		Run("click Settings", "slide 12");
		// The asserts expect slider value 12 to show as ratio 9 and 1 as ratio 3. The name is cut
		// to ten characters.
		Assert.True(Shows("Label", "Ratio = 9"));
		Run("slide 1", "type VeryLongUserName");
		Assert.True(Shows("Label", "Ratio = 3") && Shows("TextField", "VeryLongUs"));
		Run("click Back");
		Assert.Equal(3, PlayerPrefs.GetInt("Ratio"));
		Assert.Equal("VeryLongUs", PlayerPrefs.GetString("username"));
		Run("click Play", "wait 0.4", "tap 420 740", "click Main menu", "wait 1", "click Settings");
		Assert.True(Shows("TextField", "VeryLongUs"));
		// A bare "type" types an empty name. After Back, the stored user name becomes "Unknown"
		// padded to ten characters.
		Run("type", "click Back");
		Assert.Equal("Unknown   ", Basement.UsrName);
		Assert.True(Shows("Button", "Play"));
	}

	[Fact]
	public void HowToPlayShowsTheInstructionsUntilBack()
	{
		Program.Start(1);
		Run("click How to play");
		Assert.Contains(Engine.Drawn, d => d.kind == "Box" && d.text.StartsWith("Instructions:"));
		Run("click Back");
		Assert.True(Shows("Button", "Play"));
	}

	[Fact]
	public void LeaderboardShowsTheBestUsersAndTheUsersBestForTheRatio()
	{
		Saved(1, 3, 1, 1, 0, 5, ". 2 . . .");
		Run("click Settings", "type Leader", "click Back", "click Load game", "wait 0.4", "key down", "tap 420 740", "click Main menu", "wait 1");
		Run("click Leaderboard");
		string board = Engine.Drawn.Single(d => d.kind == "Box").text;
		Assert.StartsWith("TOP 10 USERS\nRatio: 5\n\nUser name    Scores\n", board);
		// Other tests may have saved on board "5" too, so only Leader's row and the user's own
		// best are checked.
		Assert.Contains("\nLeader        5\n", board);
		Assert.EndsWith("Your highest score:\n5", board);
	}

	[Fact]
	public void FeedbackOpensTheStorePage()
	{
		Program.Start(1);
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		// Console.Out is captured because Application.OpenURL only prints the address. It is
		// restored in finally.
		Console.SetOut(printed);
		try { Run("wait 0.02", "click Feedback"); }
		finally { Console.SetOut(console); }
		Assert.StartsWith("open URL: market://details?id=", printed.ToString());
	}

	[Fact]
	public void ExitQuitsAfterTheClickSound()
	{
		Program.Start(1);
		Run("click Exit");
		// Right after the click's two frames the game has not quit yet. The quit arrives during
		// the following wait.
		Assert.False(Engine.QuitCalled);
		Run("wait 0.4");
		Assert.True(Engine.QuitCalled);
	}

	[Fact]
	public void NewGameSpawnsADigitThatFallsAndLands()
	{
		Program.Start(1);
		Run("click Play", "wait 0.4");
		Assert.Equal("YOUR SCORE : 0", Text("Score"));
		Assert.Equal("R\nA\nT\nI\nO\n:\n5", Text("Ratio"));
		Assert.Equal("L\nE\nV\nE\nL\n:\n1", Text("Level"));
		Assert.StartsWith("BEST SCORE : ", Text("Best"));
		Run("wait 1");
		// One second after the game starts, exactly one cell of the top row is filled.
		Assert.Single(Program.Board()[0].Split(' '), c => c != ".");
		Run("wait 1");
		Assert.Equal(". . . . .", Program.Board()[0]);
		Assert.Single(Program.Board()[1].Split(' '), c => c != ".");
		Run("wait 7");
		Assert.Single(Program.Board()[7].Split(' '), c => c != ".");
	}

	[Fact]
	public void TheDigitMovesByKeysAndSwipes()
	{
		Load(1, 5, 2, 7, 0, 5);
		Run("key left");
		Assert.Equal(". 5 . . .", Program.Board()[0]);
		// A 200-pixel swipe to the right moves the digit one column, just as a right key does.
		Run("key right", "swipe 100 400 300 400");
		Assert.Equal(". . . 5 .", Program.Board()[0]);
		Run("swipe 300 400 100 400", "key down");
		Assert.Equal(". . 5 . .", Program.Board()[1]);
		// A swipe downward on the screen moves the digit one row down.
		Run("swipe 240 600 240 200");
		Assert.Equal(". . 5 . .", Program.Board()[2]);
	}

	[Fact]
	public void ALandedDigitClearsWithTheFirstNeighbourItMakesAMultipleWith()
	{
		Load(1, 3, 2, 1, 0, 5, ". 2 . . .", ". 4 2 . .");
		Run("key down", "wait 0.2");
		Assert.Equal(new[] { ". . . . .", ". 4 2 . ." }, Bottom(2));
		Assert.Equal("YOUR SCORE : 5", Text("Score"));
	}

	[Fact]
	public void GameOverShowsTheScoreKeepsTheBestAndRestarts()
	{
		string full = "1 1 1 1 1";
		Load(1, 1, 4, 7, 0, 7, "1 1 1 1 .", full, full, full, full, full, full, full);
		Run("wait 1.2");
		Assert.True(Shows("Box", "GAME OVER"));
		// The spawn column is random: the game ends when it hits a filled top cell, or after the
		// digit that fills the last free one lands.
		Saved(1, 1, 4, 6, 7, 7, "1 1 1 1 .", "1 1 1 1 .", full, full, full, full, full, full);
		Run("click Settings", "slide 7", "type Ender", "click Back", "click Load game", "wait 0.4", "key down", "wait 2.2");
		Assert.True(Shows("Box", "GAME OVER") && Shows("Label", "Your score: 7") && Shows("Button", "Main menu"));
		// The best is kept under "UserHighScore" followed by the ratio. On the score board it is
		// kept under board "7" with the name padded to ten characters.
		Assert.Equal(7, PlayerPrefs.GetFloat("UserHighScore7"));
		Assert.True(new ScoreKeeper().TryGetBest("7", "Ender     ", out float best) && best == 7);
		Run("click Restart", "wait 0.2");
		Assert.False(Shows("Box", "GAME OVER"));
		Assert.Equal("YOUR SCORE : 0", Text("Score"));
		Assert.All(Program.Board(), row => Assert.Equal(". . . . .", row));
		Run("wait 1");
		Assert.Single(Program.Board()[0].Split(' '), c => c != ".");
	}

	[Fact]
	public void ThePauseButtonStopsTheGameUntilReturnAndLeadsToTheMainMenu()
	{
		Load(1, 5, 2, 7, 3, 5);
		PlayerPrefs.SetFloat("UserHighScore5", 9);
		Run("tap 420 740");
		Assert.True(Shows("Box", "M E N U") && Shows("Button", "Restart") && Shows("Button", "Save"));
		// While paused, two seconds pass and the digit stays in the top row.
		Run("wait 2");
		Assert.Equal(". . 5 . .", Program.Board()[0]);
		Run("click Return", "wait 1");
		Assert.Equal(". . 5 . .", Program.Board()[1]);
		Run("tap 420 740", "click Main menu", "wait 1");
		Assert.True(Shows("Button", "Play"));
		// Leaving for the main menu with a score of 3 keeps the higher best of 9.
		Assert.Equal(9, PlayerPrefs.GetFloat("UserHighScore5"));
	}

	[Fact]
	public void SaveInThePauseMenuThenLoadGameRestoresTheGame()
	{
		Load(1, 6, 3, 4, 25, 7, "2 . . . .", "7 8 . 1 .");
		Run("tap 420 740");
		string[] board = Program.Board();
		Run("click Save", "wait 1");
		Assert.True(Shows("Button", "Load game"));
		Run("click Load game", "wait 0.4");
		// Reloading restores the board, score, level and ratio.
		Assert.Equal(board, Program.Board());
		Assert.Equal("YOUR SCORE : 25", Text("Score"));
		Assert.Equal("L\nE\nV\nE\nL\n:\n2", Text("Level"));
		Assert.Equal("R\nA\nT\nI\nO\n:\n7", Text("Ratio"));
		// Saved in the second after a clear, before the next digit spawns.
		Load(1, 3, 1, 1, 0, 5, ". 2 . . .");
		Run("key down", "tap 420 740", "click Save", "wait 1", "click Load game", "wait 1.6");
		Assert.Equal("YOUR SCORE : 5", Text("Score"));
		Assert.Single(Program.Board()[0].Split(' '), c => c != ".");
	}
}
