// Stands in for the online score board service (a game's server, not rebuilt here): it keeps the
// scores of this run in memory, one board per name, and gives a user's best and the best users.
// Written from the game's callers only.
using System.Collections.Generic;
using System.Linq;

namespace App42.ScoreBoard
{
	public class ScoreKeeper
	{
		static readonly Dictionary<string, List<(string user, float score)>> boards = new Dictionary<string, List<(string, float)>>();

		public void Save(string board, string user, float score)
		{
			if (!boards.ContainsKey(board))
				boards[board] = new List<(string, float)>();
			boards[board].Add((user, score));
		}

		/// <summary>
		/// The best score of each user on the board, best first, at most count of them.
		/// </summary>
		public List<(string user, float score)> Top(string board, int count)
		{
			if (!boards.ContainsKey(board))
				return new List<(string, float)>();
			return boards[board].GroupBy(s => s.user).Select(g => (g.Key, g.Max(s => s.score)))
				.OrderByDescending(s => s.Item2).Take(count).ToList();
		}

		public bool TryGetBest(string board, string user, out float best)
		{
			List<(string user, float score)> mine = Top(board, int.MaxValue).Where(s => s.user == user).ToList();
			best = mine.Count > 0 ? mine[0].score : 0;
			return mine.Count > 0;
		}
	}
}
