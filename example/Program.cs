/*
 * Plays level 1 once from start to finish and prints, prefixed with "> ", what the game shows at
 * each stage. It reads the instruction, hides it and plays 3 seconds. It accepts the bandit quest
 * and kills the bandit, then walks the player toward the gunman until the gunman attacks and lands
 * a hit. Finally it punches, prints the level result and score, turns in the quest and tries to
 * buy the remove-ads product.
 */
using System;
using Invector;
using Invector.CharacterController;
using UnityEngine;

/// <summary>
/// The start: the engine's and the player's part. It opens the level scene in the engine stand-in
/// and plays level 1 as a player would, printing what the game shows.
/// </summary>
public static class Program
{
	static LevelScene scene;

	static void Show(string line) { Console.WriteLine("> " + line); }

	static string Quest()
	{
		return "quest: " + scene.InfoPage.Progression.text + ", giver's icon \"" + scene.Icon.text + "\"";
	}

	public static void Main()
	{
		// A fixed seed makes each run take the same random choices.
		UnityEngine.Random.InitState(1);
		LevelScene.Open();
		scene = LevelScene.Current;
		Show("instruction: " + scene.InstructionText.text);
		scene.Manager.HideInstruction();
		LevelScene.Play(3);
		Show("timer: " + scene.Manager.Game_Elements.Timer_txt.text);

		scene.QuestButton.OnClick();
		Show("giver offers \"" + scene.InfoPage.QuestName.text + "\": " + scene.InfoPage.QuestDescription.text + " button: " + scene.Accept.Label.text);
		scene.Accept.OnClick();
		scene.QuestButton.OnClick();
		Show(Quest());

		// Setting health to 0 makes vCharacter fire onDead, which it does only once.
		scene.Bandit.GetComponent<vCharacter>().currentHealth = 0;
		LevelScene.Play(0.5f);
		scene.QuestButton.OnClick();
		Show(Quest() + ", HUD \"" + scene.HudText.text + "\"");

		vThirdPersonController player = scene.Player.GetComponent<vThirdPersonController>();
		string last = null;
		// Loops until both hold: the gunman is in Attack and the player's health has dropped from
		// its starting 100.
		while (scene.Patrol.AIState != Patrol.State.Attack || player.currentHealth == 100)
		{
			Vector3 way = scene.Gunman.transform.position - scene.Player.transform.position;
			// Moves the player one unit toward the gunman per half second while farther than 8
			// units, which stops it inside the attack range of 10.
			if (way.magnitude > 8) scene.Player.transform.position += way.normalized;
			LevelScene.Play(0.5f);
			string line = "gunman " + scene.Patrol.AIState + ", player's health " + player.currentHealth;
			// Prints only changed lines, so repeated states show once.
			if (line != last) Show(last = line);
		}

		scene.Manager.Punch();
		LevelScene.Play(1.6f);
		Show("stomp: gunman " + scene.Gunman.GetComponent<Animator>().state + ", objectives left " + scene.Manager.Objectives);
		LevelScene.Play(2);
		Show("result: " + (scene.LevelComplete.activeSelf ? "level complete" : scene.LevelFailed.activeSelf ? "level failed" : "none"));
		Show("score " + scene.LeaderBoardScore.text + ", unlocked level " + Preferences.Instance.Level);

		// The quest is now completed, so this click turns it in and grants its experience,
		// currency and reward item.
		scene.Accept.OnClick();
		Show(Quest() + ", currency " + scene.InfoPage.RewardCurrency.text + " earned " + LanleBex.PlayersQuests.Instance.Currency + ", player level " + LanleBex.PlayerLevel.Instance.Level);

		PurchaseController.Instance.BuyProduct(0);
		Show("remove ads bought: " + (Preferences.Instance.RemoveAds == 1 ? "yes" : "no, the store refused"));
	}
}
