/*
 * Keeps the level in PlayerPrefs; Init loads it into level, defaulting to 1.
 */
using UnityEngine;

public class PlayData {
    public static string LEVEL = "level";
    public static int level = 0;

    public static void Init() {
        level = PlayerPrefs.GetInt( LEVEL, 1 );
    }
	
	public static void UpdateLevel(int levelStage)
	{
		PlayerPrefs.SetInt( LEVEL, levelStage );
	}
}
