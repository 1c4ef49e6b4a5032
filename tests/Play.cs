using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example as a user would. The engine's state is shared, so tests run one at a time.
/// </summary>
static class Play
{
	public static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Program.Run(command);
	}

	public static bool Shows(string kind, string text)
	{
		return Engine.Drawn.Contains((kind, text));
	}

	public static string Text(string name)
	{
		return Engine.objects.First(o => o.name == name).GetComponent<GUIText>().text;
	}

	/// <summary>
	/// Starts the example on a known game and loads it with Load game; two frames of play have
	/// passed when it returns.
	/// </summary>
	public static void Load(int mode, float digit, int column, int row, float score, float division, params string[] rows)
	{
		Saved(mode, digit, column, row, score, division, rows);
		Run("click Load game", "wait 0.4");
	}

	/// <summary>
	/// Starts the example with a known game saved by the game's own LoadSaveGame. rows are the
	/// bottom rows of the board, top first, as Program.Board prints them; the falling digit is at
	/// column, row.
	/// </summary>
	public static void Saved(int mode, float digit, int column, int row, float score, float division, params string[] rows)
	{
		Program.Start(mode);
		LoadSaveGame.horiz_ratio = Program.Columns;
		LoadSaveGame.vert_ratio = Program.Rows;
		LoadSaveGame.BusyLst = new bool[100, 100];
		LoadSaveGame.ValueLst = new float[100, 100];
		for (int j = 0; j < rows.Length; j++)
		{
			string[] cells = rows[rows.Length - 1 - j].Split(' ');
			for (int i = 0; i < cells.Length; i++)
				if (cells[i] != ".")
				{
					LoadSaveGame.BusyLst[i, j] = true;
					LoadSaveGame.ValueLst[i, j] = float.Parse(cells[i]);
				}
		}
		LoadSaveGame.BusyLst[column, row] = true;
		LoadSaveGame.cur_index_hor = column;
		LoadSaveGame.cur_index_ver = row;
		LoadSaveGame.active_digit_value = digit;
		LoadSaveGame.YourScore = score;
		LoadSaveGame.CurLevelIndex = -1;
		LoadSaveGame.Division = division;
		LoadSaveGame.curDropDelay = 0;
		LoadSaveGame.ObjDropDelay = 5;
		LoadSaveGame.ObjGenerationDelay = 1;
		LoadSaveGame.Save();
	}

	/// <summary>
	/// The board's rows from the bottom up to the given count, top first.
	/// </summary>
	public static string[] Bottom(int count)
	{
		return Program.Board().Skip(Program.Rows - count).ToArray();
	}
}
