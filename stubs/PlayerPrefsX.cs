// Stands in for the PlayerPrefsX script (arrays in PlayerPrefs) that LoadSaveGame calls: each
// array is kept in PlayerPrefs as text, one item a word, and read back. Written from its callers.
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetBoolArray(string key, bool[] boolArray)
	{
		PlayerPrefs.SetString(key, string.Join(" ", boolArray.Select(b => b ? "1" : "0")));
	}

	public static void SetFloatArray(string key, float[] floatArray)
	{
		PlayerPrefs.SetString(key, string.Join(" ", floatArray.Select(f => f.ToString(CultureInfo.InvariantCulture))));
	}

	public static bool[] GetBoolArray(string key)
	{
		return Words(key).Select(w => w == "1").ToArray();
	}

	public static float[] GetFloatArray(string key)
	{
		return Words(key).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
	}

	static string[] Words(string key)
	{
		return PlayerPrefs.GetString(key).Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
	}
}
