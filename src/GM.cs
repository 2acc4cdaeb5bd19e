using UnityEngine;
using GooglePlayGames;

/// <summary>
/// The game's state, kept across scene loads. Made on first use when no scene holds it.
/// </summary>
public class GM : MonoBehaviour
{
	private static GM _instance;

	// 1 after NextLevel, so the reloaded LevelManager keeps CurrentLevel.
	public int SessionStatus;
	public int CurrentLevel = 1;
	// "Loose" once the level is lost.
	public string GameStatus;
	public bool isPlayerDead;
	public string leaderBoardID;

	public static GM Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<GM>();
				if (_instance == null)
				{
					_instance = new GameObject("GM").AddComponent<GM>();
				}
			}
			return _instance;
		}
	}

	void Awake()
	{
		if (Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);

		// Google Play Games becomes the social platform, so the leaderboard calls reach it.
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate(success =>
		{
			Debug.Log("Signed in: " + success);
		});
	}
}
