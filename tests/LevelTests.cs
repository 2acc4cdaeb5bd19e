using GooglePlayGames;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
	[Fact]
	public void StartShowsTheLevelAndPausesBehindItsInstruction()
	{
		Assert.Equal(1, lm.Current);
		Assert.True(s.Timer.activeSelf && s.Level1.activeSelf);
		Assert.Equal(1, lm.Objectives);
		Assert.Equal(119, lm.LevelTime);
		// Vectors are compared as printed text, so the check holds to the precision ToString
		// prints rather than to exact floats.
		Assert.Equal(new Vector3(0, 0, -5).ToString(), s.Player.transform.position.ToString());
		Assert.Same(s.Player, lm.MiniMap.m_Target);
		Assert.Equal("Defeat the gunman.", s.InstructionText.text);
		// The instruction panel stops both game time and audio, and HideInstruction must restore
		// both.
		Assert.True(s.InstructionPanel.activeSelf && AudioListener.pause);
		Assert.Equal(0, Time.timeScale);
		lm.HideInstruction();
		Assert.False(s.InstructionPanel.activeSelf || AudioListener.pause);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void StartPutsTheChosenVehicleAtTheSpawnPointAndAnUntimedLevelHidesTheTimer()
	{
		GameObject bus = null;
		// This is static and read when the scene starts, so it is set before Open and put back to
		// 1 so later tests start from the default.
		BusSelection.vehcileNumber = 2;
		Open(scene =>
		{
			scene.Manager.StartLevel = 2;
			scene.Manager.usingBusSelection = true;
			bus = LevelScene.Make("Bus");
			bus.AddComponent<vThirdPersonController>();
			// Both children start inactive so the asserts show which one the start enabled:
			// vehicle number 2 maps to child index 1.
			LevelScene.Make("Bus1", bus, false);
			LevelScene.Make("Bus2", bus, false);
			scene.Manager.PlayerMain = bus;
		});
		BusSelection.vehcileNumber = 1;
		Assert.True(bus.transform.GetChild(1).gameObject.activeSelf);
		Assert.False(bus.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(new Vector3(5, 0, 0).ToString(), bus.transform.position.ToString());
		Assert.False(s.Timer.activeSelf);
		Assert.Equal("Find the sword.", s.InstructionText.text);
	}

	[Fact]
	public void TimerCountsDownTurnsRedAndLosesAtZero()
	{
		lm.HideInstruction();
		// From 17 s, one second shows 00:16 with no countdown. At 00:15 the text turns red and the
		// countdown shows, so the warning starts at 15 s left.
		lm.LevelTime = 17;
		Play(1);
		Assert.Equal("00:16", lm.Game_Elements.Timer_txt.text);
		Assert.False(s.CountDown.activeSelf);
		Play(1);
		Assert.Equal("00:15", lm.Game_Elements.Timer_txt.text);
		Assert.Equal(Color.red, lm.Game_Elements.Timer_txt.color);
		Assert.True(s.CountDown.activeSelf);
		// Fifteen more seconds reach zero. The timer stays at 00:00 rather than going negative,
		// and the failed panel follows about 2 s after the loss.
		Play(15);
		Assert.Equal("00:00", lm.Game_Elements.Timer_txt.text);
		Assert.Equal("Loose", GM.Instance.GameStatus);
		Assert.False(s.CountDown.activeSelf);
		Play(2);
		Assert.True(s.LevelFailed.activeSelf);
		Assert.Equal("00:00", lm.Game_Elements.Timer_txt.text);
	}

	[Fact]
	public void WinUnlocksTheNextLevelAddsTheScoreAndReportsIt()
	{
		lm.HideInstruction();
		lm.ObjectiveMinus();
		Assert.Equal("LevelComplete", s.FX.clip.name);
		// Dying after the last objective is met must not turn the win into a loss.
		s.Player.GetComponent<vThirdPersonController>().currentHealth = -1;
		// The complete panel appears between 1.9 s and 2.1 s after the win.
		Play(1.9f);
		Assert.False(s.LevelComplete.activeSelf);
		Play(0.2f);
		Assert.True(s.LevelComplete.activeSelf);
		Assert.False(s.LevelFailed.activeSelf);
		Assert.Equal(2, Preferences.Instance.Level);
		Assert.InRange(Preferences.Instance.Score, 900, 999);
		Assert.Equal(Preferences.Instance.Score.ToString(), s.LeaderBoardScore.text);
		Assert.Contains("Ads: interstitial 4", log.ToString());
		Assert.Equal(0, Time.timeScale);
		lm.OnShowLeaderBoard();
		Assert.Contains("Leaderboard leaderboard_score: " + Preferences.Instance.Score, log.ToString());
	}

	[Fact]
	public void WinOnTheLastLevelShowsFinalCompleteWithoutAnAdOnceAdsAreRemoved()
	{
		Preferences.Instance.RemoveAds = 1;
		Open(scene => scene.Manager.StartLevel = 2);
		// Set again after Open so the value holds whatever the scene start does to preferences.
		Preferences.Instance.RemoveAds = 1;
		lm.HideInstruction();
		lm.ObjectiveMinus();
		Play(2.1f);
		Assert.True(s.FinalComplete.activeSelf);
		Assert.False(s.LevelComplete.activeSelf);
		// On the last level a win leaves the unlocked level at 1.
		Assert.Equal(1, Preferences.Instance.Level);
		Assert.DoesNotContain("interstitial", log.ToString());
	}

	[Fact]
	public void LossFromHealthBelowZeroOrGameLoseShowsLevelFailed()
	{
		lm.HideInstruction();
		s.Player.GetComponent<vThirdPersonController>().currentHealth = -1;
		Play(0.1f);
		Assert.Equal("Loose", GM.Instance.GameStatus);
		Assert.Equal("LevelFailed", s.FX.clip.name);
		Play(2);
		Assert.True(s.LevelFailed.activeSelf);
		Assert.Contains("Ads: interstitial 3", log.ToString());

		// Reloads the default scene so the second way of losing starts fresh.
		Open(null);
		lm.HideInstruction();
		lm.GameLose();
		Play(2.1f);
		Assert.True(s.LevelFailed.activeSelf);
	}

	[Fact]
	public void PauseResumeAndTheAndroidExitDialog()
	{
		lm.HideInstruction();
		lm.PauseGame();
		Assert.False(lm.MiniMap.transform.parent.gameObject.activeSelf);
		Assert.True(Time.timeScale == 0 && AudioListener.pause);
		Assert.Contains("Ads: interstitial 2", log.ToString());
		lm.ResumeGame();
		Assert.True(lm.MiniMap.transform.parent.gameObject.activeSelf);
		Assert.True(Time.timeScale == 1 && !AudioListener.pause);

		Input.held.Add(KeyCode.Escape);
		Play(0.1f);
		Assert.False(lm.Game_Elements.GameExit.activeSelf);
		// Escape opens the exit dialog only once the platform is Android.
		Application.platform = RuntimePlatform.Android;
		Play(0.1f);
		Assert.True(lm.Game_Elements.GameExit.activeSelf);
	}

	[Fact]
	public void NextRetryAndMainMenuLoadScenes()
	{
		GM gm = GM.Instance;
		lm.NextLevel();
		Assert.True(s.LoadingScreen.activeSelf);
		Engine.Step(0);
		Engine.Step(0);
		Assert.Equal(2, LevelManager.Instance.Current);
		Assert.True(LevelScene.Current.Manager == LevelManager.Instance && LevelManager.Instance.Levels[1].LevelObject.activeSelf);
		// GM is the same object across the scene load.
		Assert.Same(gm, GM.Instance);

		LevelManager.Instance.RetryLevel();
		Engine.Step(0);
		Engine.Step(0);
		Assert.Equal(2, LevelManager.Instance.Current);

		// NextLevel on the last level stays on level 2.
		LevelManager.Instance.NextLevel();
		Engine.Step(0);
		Assert.Equal(2, LevelManager.Instance.Current);

		LevelManager.Instance.MainMenu();
		Engine.Step(0);
		// The main menu is scene index 1 and has no LevelManager.
		Assert.Equal(1, Application.loadedLevel);
		Assert.Null(LevelManager.Instance);
		Assert.Same(gm, GM.Instance);
	}

	[Fact]
	public void LeaderboardNeedsTheNetworkAndASignedInPlayer()
	{
		Preferences.Instance.Score = 500;
		// Without a network neither call logs anything.
		Application.internetReachability = NetworkReachability.NotReachable;
		lm.OnAddScoreToLeaderBorad();
		lm.OnShowLeaderBoard();
		Assert.DoesNotContain("Leaderboard", log.ToString());

		// Kept before Activate replaces Social.Active with a platform that has no score to send,
		// then restored below.
		PlayGamesPlatform signedIn = (PlayGamesPlatform)Social.Active;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		PlayGamesPlatform.Activate();
		lm.OnAddScoreToLeaderBorad();
		lm.OnShowLeaderBoard();
		Assert.Contains("Leaderboard leaderboard_score: no score", log.ToString());

		Social.Active = signedIn;
		lm.OnAddScoreToLeaderBorad();
		lm.OnShowLeaderBoard();
		Assert.Contains("Leaderboard leaderboard_score: 500", log.ToString());
	}

	[Fact]
	public void KickAndPunchRunTheirTimelines()
	{
		lm.HideInstruction();
		lm.Kick();
		Assert.True(AllRef.KickEffect.activeSelf && s.Player.GetComponent<Animator>().GetBool("Kick") && AllRef.Player_Hit_3_KICK.isPlaying);
		Assert.All(AllRef.PlayerFootHitBox, foot => Assert.True(foot.GetComponent<BoxCollider>().enabled));
		// The foot hit boxes and the kick effect last under one second.
		Play(1);
		Assert.All(AllRef.PlayerFootHitBox, foot => Assert.False(foot.GetComponent<BoxCollider>().enabled));
		Assert.False(AllRef.KickEffect.activeSelf);

		SphereCollider stomp = s.Player.GetComponent<SphereCollider>();
		Button punch = AllRef.PunchBtn.GetComponent<Button>();
		lm.Punch();
		Assert.True(s.Player.GetComponent<Animator>().GetBool("StoneAttack"));
		Assert.False(punch.interactable);
		// Counting from the call, the stone effect shows by 1 s and the stomp collider is on from
		// 1.5 s to 1.6 s. The effect is gone by 5.6 s and the button is usable again by 6.1 s.
		Play(1);
		Assert.True(AllRef.StoneEffect.activeSelf);
		Assert.Equal(AllRef.StoneEffectPos.transform.position.ToString(), AllRef.StoneEffect.transform.position.ToString());
		Play(0.5f);
		Assert.True(stomp.enabled);
		Play(0.1f);
		Assert.False(stomp.enabled);
		Play(4);
		Assert.False(AllRef.StoneEffect.activeSelf || punch.interactable);
		Play(0.5f);
		Assert.True(punch.interactable);
	}

	[Fact]
	public void DrawAndHolsterTheSword()
	{
		lm.HideInstruction();
		lm.DrawSword();
		Assert.Same(AllRef.SwordComboSprite1, AllRef.SwordComboBtn1.GetComponent<Image>().sprite);
		Assert.Same(AllRef.SwordComboSprite2, AllRef.SwordComboBtn2.GetComponent<Image>().sprite);
		Assert.True(AllRef.DrawSwordBackBtn.activeSelf && AllRef.SwordComboBtn2.activeSelf && !AllRef.DrawSwordBtn.activeSelf);
		// The sword reaches the hand within 0.2 s, and holstering takes up to 0.5 s.
		Play(0.2f);
		Assert.True(AllRef.PlayerSwordObj.activeSelf && !AllRef.PlayerBackSwordObj.activeSelf);

		lm.SwordbackToHolster();
		Assert.Same(AllRef.FightingHandSprite, AllRef.SwordComboBtn1.GetComponent<Image>().sprite);
		Assert.Same(AllRef.StompGroundSprite, AllRef.SwordComboBtn2.GetComponent<Image>().sprite);
		Assert.True(AllRef.DrawSwordBtn.activeSelf && !AllRef.DrawSwordBackBtn.activeSelf);
		Play(0.5f);
		Assert.True(AllRef.PlayerBackSwordObj.activeSelf && !AllRef.PlayerSwordObj.activeSelf);
	}

	[Fact]
	public void GetEnemyJoystickLockAndInnerButtons()
	{
		lm.HideInstruction();
		lm.GetEnemy();
		Vector3 toBandit = s.Bandit.transform.position - s.Player.transform.position;
		Assert.Equal(toBandit.normalized.ToString(), s.Player.transform.forward.ToString());

		lm.DisableJoystick(2);
		Assert.False(InvectorJoystick.AllowJoyStickInput || AllRef.JoystickObj.GetComponent<Image>().raycastTarget);
		// Locking with 2 frees the joystick within 2 s of play.
		Play(2);
		Assert.True(InvectorJoystick.AllowJoyStickInput && AllRef.JoystickObj.GetComponent<Image>().raycastTarget);

		lm.buttonPressed();
		Assert.All(AllRef.ButtonsInner, button => Assert.True(button.activeSelf));
		// The inner buttons hide again within 1.5 s.
		Play(1.5f);
		Assert.All(AllRef.ButtonsInner, button => Assert.False(button.activeSelf));
	}
}
