/*
 * Keeps the game's saved state in static fields and copies it to and from PlayerPrefs. Save first
 * calls DeleteAllSaved, then writes each scalar under a key named after its field, sets GameSaved
 * to 1 and flattens the two grids into arrays stored under "busy" and "values". Load reads the
 * scalars before the grids, because the horiz_ratio and vert_ratio it reads there decide how many
 * stored items go back into the grids.
 */
using UnityEngine;

public class LoadSaveGame 
{
    //System variables
    public static bool[,] BusyLst = new bool[100,100];
    /// <summary>
    /// Both grids are fixed at 100 by 100, so horiz_ratio and vert_ratio must each stay at or below
    /// 100 for Save and Load to index them.
    /// </summary>
    public static float[,] ValueLst = new float[100, 100];
    public static float ObjDropDelay;
    public static float ObjGenerationDelay;
    public static int horiz_ratio;
    public static int vert_ratio;
    public static float Division;
    public static int cur_index_hor;
    public static int cur_index_ver;
    public static float curDropDelay;
    public static float YourScore;
    public static int CurLevelIndex;
    public static float active_digit_value;

    public static void Save()
    {
        DeleteAllSaved();
        // One array slot per grid cell, so a 6 by 12 grid gives 72 slots.
        int total_plates = horiz_ratio * vert_ratio;
        int index = 0;

        PlayerPrefs.SetFloat("ObjDropDelay", ObjDropDelay);
        PlayerPrefs.SetFloat("ObjGenerationDelay", ObjGenerationDelay);
        PlayerPrefs.SetInt("horiz_ratio", horiz_ratio);
        PlayerPrefs.SetInt("vert_ratio", vert_ratio);
        PlayerPrefs.SetFloat("Division", Division);
        PlayerPrefs.SetInt("cur_index_hor", cur_index_hor);
        PlayerPrefs.SetInt("cur_index_ver", cur_index_ver);
        PlayerPrefs.SetFloat("curDropDelay", curDropDelay);
        PlayerPrefs.SetFloat("YourScore", YourScore);
        PlayerPrefs.SetInt("CurLevelIndex", CurLevelIndex);
        PlayerPrefs.SetFloat("active_digit_value", active_digit_value);
        // MainMenu.Start reads this flag to decide whether to offer the continue button.
        PlayerPrefs.SetInt("GameSaved", 1);

        bool[] BusyLst_copy = new bool[total_plates];
        float[] ValueLst_copy = new float[total_plates];

        for (int i = 0; i < horiz_ratio; i++)
        {
            for (int j = 0; j < vert_ratio; j++)
            {
                // The grid is stored in row-major order, so cell (i, j) lands at i*vert_ratio + j.
                // With vert_ratio 4, cell (2, 1) goes to slot 9. Load walks the same order.
                BusyLst_copy[index] = BusyLst[i, j];
                ValueLst_copy[index] = ValueLst[i, j];
                index += 1;
            }
        }
        PlayerPrefsX.SetBoolArray("busy", BusyLst_copy);
        PlayerPrefsX.SetFloatArray("values", ValueLst_copy);
        
    }


    public static void Load()
    {
        ObjDropDelay = PlayerPrefs.GetFloat("ObjDropDelay");
        ObjGenerationDelay = PlayerPrefs.GetFloat("ObjGenerationDelay");
        horiz_ratio = PlayerPrefs.GetInt("horiz_ratio");
        vert_ratio = PlayerPrefs.GetInt("vert_ratio");
        Division = PlayerPrefs.GetFloat("Division");
        cur_index_hor = PlayerPrefs.GetInt("cur_index_hor");
        cur_index_ver = PlayerPrefs.GetInt("cur_index_ver");
        curDropDelay = PlayerPrefs.GetFloat("curDropDelay");
        YourScore = PlayerPrefs.GetFloat("YourScore");
        CurLevelIndex = PlayerPrefs.GetInt("CurLevelIndex");
        active_digit_value = PlayerPrefs.GetFloat("active_digit_value");

        // The loop below assumes the stored arrays hold at least horiz_ratio*vert_ratio items, or
        // indexing throws.
        bool[] BusyLst_copy = PlayerPrefsX.GetBoolArray("busy");
        float[] ValueLst_copy = PlayerPrefsX.GetFloatArray("values");

        int index = 0;
        for (int i = 0; i < horiz_ratio; i++)
        {
            for (int j = 0; j < vert_ratio; j++)
            {
                // This uses the same mapping as Save, so the ratios must match the ones in force
                // when the arrays were written.
                BusyLst[i, j] = BusyLst_copy[index];
                ValueLst[i ,j] = ValueLst_copy[index] ;
                index += 1;
            }
        }
    }

    public static void DeleteAllSaved()
    {
        // The arrays are sized from the ratios in memory at the time of the call, not from what
        // was stored. With both ratios at 0, the arrays are empty.
        int total_plates = horiz_ratio * vert_ratio;
        bool[] BusyLst_new = new bool[total_plates];
        float[] ValueLst_new = new float[total_plates];
        
        // Once this key is gone, PlayerPrefs.GetInt returns 0, so MainMenu hides the continue
        // button the next time it starts.
        PlayerPrefs.DeleteKey("GameSaved");
        PlayerPrefs.DeleteKey("ObjDropDelay");
        PlayerPrefs.DeleteKey("ObjGenerationDelay");
        PlayerPrefs.DeleteKey("horiz_ratio");
        PlayerPrefs.DeleteKey("vert_ratio");
        PlayerPrefs.DeleteKey("Division");
        PlayerPrefs.DeleteKey("cur_index_hor");
        PlayerPrefs.DeleteKey("cur_index_ver");
        PlayerPrefs.DeleteKey("curDropDelay");
        PlayerPrefs.DeleteKey("YourScore");
        PlayerPrefs.DeleteKey("CurLevelIndex");
        PlayerPrefs.DeleteKey("active_digit_value");
        // The grid arrays are overwritten with default-filled arrays (all false and 0) rather than
        // deleted.
        PlayerPrefsX.SetBoolArray("busy", BusyLst_new);
        PlayerPrefsX.SetFloatArray("values", ValueLst_new);
    }



}
