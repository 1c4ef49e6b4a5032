/// <summary>
/// A reply of the score board, handed to PutScoreResult. failure is 2 when the reply carries data
/// and 1 when the board has none. callbacktype 2 carries the user's best in results_out[1,0];
/// callbacktype 4 carries names in row 0 and scores in row 1.
/// </summary>
public class Respond
{
	public int failure;
	public int callbacktype;
	public string[,] results_out;
}
