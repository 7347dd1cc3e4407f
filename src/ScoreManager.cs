/*
 * Static helpers that keep the current and highest scores as integers in PlayerPrefs under two
 * fixed keys.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {

	public static string highSugoiKey = "sugoiDesu";
	public static string currSugoiKey = "currDesu";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static void createSave ()
	{
		// Keys are only seeded when absent, so existing saves are never overwritten here.
		if(!PlayerPrefs.HasKey(highSugoiKey))
		{
			PlayerPrefs.SetInt(highSugoiKey,0);
		}
		
		if(!PlayerPrefs.HasKey(currSugoiKey))
		{
			PlayerPrefs.SetInt(currSugoiKey,0);
		}
	}
	
	public static void saveScore (int score)
	{
		PlayerPrefs.SetInt(currSugoiKey,score);
		
		PlayerPrefs.Save();
	}
	
	public static void saveHighScore (int score)
	{
		int hScore = PlayerPrefs.GetInt(highSugoiKey);
		
		// Only a strictly higher score is stored. On a tie or a lower score nothing is written,
		// including the current-score reset.
		if(hScore < score)
		{
			hScore = score;
			
			PlayerPrefs.SetInt(highSugoiKey,hScore);
			PlayerPrefs.SetInt(currSugoiKey,0);
			PlayerPrefs.Save();
		}
	}
	
	public static int getCurrentSugoi ()
	{
		return PlayerPrefs.GetInt(currSugoiKey);
	}
	
	public static int getHighestSugoi ()
	{
		return PlayerPrefs.GetInt(highSugoiKey);
	}
}
