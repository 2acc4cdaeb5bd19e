using UnityEngine;

/// <summary>
/// The player's saved progress.
/// </summary>
public class Preferences
{
	public static Preferences Instance = new Preferences();

	public int Score
	{
		get { return PlayerPrefs.GetInt("Score", 0); }
		set { PlayerPrefs.SetInt("Score", value); }
	}

	// The highest unlocked level.
	public int Level
	{
		get { return PlayerPrefs.GetInt("Level", 1); }
		set { PlayerPrefs.SetInt("Level", value); }
	}

	// 1 once the remove-ads product is bought.
	public int RemoveAds
	{
		get { return PlayerPrefs.GetInt("RemoveAds", 0); }
		set { PlayerPrefs.SetInt("RemoveAds", value); }
	}
}
