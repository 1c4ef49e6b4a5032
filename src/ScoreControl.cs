using UnityEngine;
using App42.ScoreBoard;

namespace App42Demo
{
/// <summary>
/// Talks to the score board for MainMenu and Basement on the same object. There is one board per
/// ratio, and the user is Basement.UsrName. Every answer goes back at once as PutScoreResult.
/// </summary>
public class ScoreControl : MonoBehaviour
{
	ScoreKeeper service;

	void StartScore ()
	{
		service = new ScoreKeeper ();
	}

	/// <summary>
	/// Answers callbacktype 2 with the user's best in results_out[1,0], or failure 1 when the
	/// user has no score on this board.
	/// </summary>
	void GetUserResult ()
	{
		Respond respond = new Respond ();
		respond.callbacktype = 2;
		respond.results_out = new string[2, 1];
		float best;
		respond.failure = service.TryGetBest (BoardName (), Basement.UsrName, out best) ? 2 : 1;
		if (respond.failure == 2) {
			respond.results_out [0, 0] = Basement.UsrName;
			respond.results_out [1, 0] = best.ToString ();
		}
		SendMessage ("PutScoreResult", respond);
	}

	/// <summary>
	/// Answers callbacktype 4 with the ten best users, names in row 0 and scores in row 1; the
	/// unused columns stay null.
	/// </summary>
	void GetTopNRankings ()
	{
		Respond respond = new Respond ();
		respond.callbacktype = 4;
		respond.results_out = new string[2, 10];
		var top = service.Top (BoardName (), 10);
		respond.failure = top.Count > 0 ? 2 : 1;
		for (int i = 0; i < top.Count; i++) {
			respond.results_out [0, i] = top [i].user;
			respond.results_out [1, i] = top [i].score.ToString ();
		}
		SendMessage ("PutScoreResult", respond);
	}

	void SaveUserResult (float score)
	{
		service.Save (BoardName (), Basement.UsrName, score);
	}

	string BoardName ()
	{
		return ((int)Basement.Division).ToString ();
	}
}
}
