/*
 * Drives the quest flow through the scene's UI and objects. A giver's quest is shown on the info
 * page and accepted through the accept button. Kills, pickups or area visits then advance it, and
 * turning it in pays experience, currency and an item. Each test starts from a freshly opened
 * scene, and Accept, Kill and Held are the shared shortcuts: Accept sets a quest on the button and
 * clicks it, Kill zeroes the bandit's health, and Held finds a quest by name in the player's list.
 * Giver icons are checked after each change to show whether a quest is on offer, underway or ready
 * to turn in.
 */
using Invector;
using Invector.ItemManager;
using LanleBex;
using UnityEngine;
using Xunit;

public class QuestTests : SceneTest
{
	public QuestTests() { lm.HideInstruction(); }

	/// <summary>
	/// Matches by QuestName and returns null once the quest has left the player's active list,
	/// which is how a turned-in or dropped quest is detected.
	/// </summary>
	DirtyQuest Held(QuestData quest) { return PlayersQuests.Instance.Quests.Find(q => q.QuestName == quest.QuestName); }

	/// <summary>
	/// Setting health to zero is enough to run the bandit's death path; the kill-quest progress
	/// checks that follow depend on it.
	/// </summary>
	void Kill() { s.Bandit.GetComponent<vCharacter>().currentHealth = 0; }

	/// <summary>
	/// Returns the same quest so a call can be nested, as when a new kill quest is accepted and
	/// added to a list in one expression.
	/// </summary>
	QuestData Accept(QuestData quest)
	{
		s.Accept.quest = quest;
		s.Accept.OnClick();
		return quest;
	}

	[Fact]
	public void GiverRegistersAndSelectQuestFillsTheGiversAndThePlayersPage()
	{
		Assert.Contains(s.Giver, RPGPackforMeleeCombatEnvoirment.Instance.EnviormentQuestGivers);
		s.QuestButton.OnClick();
		Assert.Equal("Bandit Hunt", s.InfoPage.QuestName.text);
		Assert.Equal("Defeat the bandit.", s.InfoPage.QuestDescription.text);
		Assert.Equal("100", s.InfoPage.RewardExp.text);
		Assert.Equal("50", s.InfoPage.RewardCurrency.text);
		Assert.Equal("Kills 0/1", s.InfoPage.Progression.text);
		Assert.Equal("Accept", s.Accept.Label.text);
		Assert.Same(s.KillQuest.RewardItem.icon, s.InfoPage.RewardItem.sprite);
		// With no reward item, the page falls back to its Lock sprite.
		s.KillQuest.RewardItem = null;
		s.QuestButton.OnClick();
		Assert.Same(s.InfoPage.Lock, s.InfoPage.RewardItem.sprite);

		// Once the page belongs to the player, the reward currency is left blank until the quest
		// is held and then shown with a prefix.
		s.InfoPage.Owner = QuestInfoPage.QuestInfoPageOwener.Player;
		s.InfoPage.RewardCurrency.text = "";
		s.QuestButton.OnClick();
		Assert.Equal("", s.InfoPage.RewardCurrency.text);
		Accept(s.KillQuest);
		Kill();
		s.QuestButton.OnClick();
		Assert.Equal("Reward Currency: 50", s.InfoPage.RewardCurrency.text);
		Assert.Equal("Kills 1/1", s.InfoPage.Progression.text);
		Assert.Same(s.KillQuest, s.InfoPage.dropQuest.quest);
	}

	[Fact]
	public void AcceptAndTurnInAQuestForItsRewards()
	{
		s.QuestButton.OnClick();
		s.Accept.OnClick();
		Assert.Equal(QuestProgression.Progression.InProgress, Held(s.KillQuest).Progression);
		// While a quest is underway the accept button is hidden; it comes back labelled Complete
		// once the goal is met.
		Assert.False(s.Accept.gameObject.activeSelf);
		Kill();
		s.QuestButton.OnClick();
		Assert.True(s.Accept.gameObject.activeSelf);
		Assert.Equal("Complete", s.Accept.Label.text);
		s.Accept.OnClick();
		// Turning in removes the quest from the active list and records it once among completed
		// quests.
		Assert.Null(Held(s.KillQuest));
		Assert.Single(PlayersQuests.Instance.CompletedQuests);
		Assert.Equal(50, PlayersQuests.Instance.Currency);
		// 100 reward experience is enough to lift the level to 2.
		Assert.Equal(2, PlayerLevel.Instance.Level);
		Assert.Contains(s.KillQuest.RewardItem, vItemManager.instance.inventory.items);
		Assert.False(s.Accept.gameObject.activeSelf);
		// A second click after turning in pays nothing: currency stays 50 and there is still one
		// completed quest.
		s.Accept.OnClick();
		Assert.Equal(50, PlayersQuests.Instance.Currency);
		Assert.Single(PlayersQuests.Instance.CompletedQuests);
	}

	[Fact]
	public void DropAQuest()
	{
		// Lets the giver's icon settle before it is read.
		Play(0.2f);
		Accept(s.KillQuest);
		Assert.Equal("", s.Icon.text);
		s.InfoPage.dropQuest.quest = s.KillQuest;
		s.InfoPage.dropQuest.OnClick();
		Assert.Empty(PlayersQuests.Instance.Quests);
		Assert.Equal("!", s.Icon.text);
	}

	[Fact]
	public void CollectQuestShowsItsItemAndCompletesFromTheInventoryAmount()
	{
		vItem herb = new vItem { name = "Herb", id = 3 };
		QuestData quest = new QuestData { QuestName = "Herbs", NeededToAchive = 3, questType = QuestType._Quest.Collect, CollectItem = herb };
		GameObject item = LevelScene.Make("HerbItem", null, true, -30, 30);
		// The collider starts disabled so the test can see that accepting the quest enables it.
		item.AddComponent<CapsuleCollider>().enabled = false;
		QuestCollect collect = item.AddComponent<QuestCollect>();
		collect.Quest = quest;
		collect.QuestItemParticals = LevelScene.Make("Particles", item, false);
		Play(0.1f);
		Accept(quest);
		Assert.True(collect.QuestItemParticals.activeSelf && item.GetComponent<CapsuleCollider>().enabled);

		// Progress is read from the inventory amount of the matching item id, not counted per
		// pickup: an amount of 2 gives Total 2, and raising it to 3 completes the quest.
		vItemManager.instance.inventory.items.Add(new vItem { id = 3, amount = 2 });
		collect.OnCollect();
		Assert.Equal(2, Held(quest).Total);
		Assert.Equal(QuestProgression.Progression.InProgress, Held(quest).Progression);
		Assert.Equal("Acquired: Herb 2/3", s.HudText.text);
		vItemManager.instance.inventory.items[0].amount = 3;
		collect.OnCollect();
		Assert.Equal(QuestProgression.Progression.Completed, Held(quest).Progression);
		Assert.Equal("Quest Completed: Herbs", s.HudText.text);
		// Once complete, the pickup is taken out of the environment's quest objects.
		Assert.DoesNotContain(item, RPGPackforMeleeCombatEnvoirment.Instance.EnviormentQuestObjects);
		// The HUD message is cleared within 3.1 seconds.
		Play(3.1f);
		Assert.Equal("", s.HudText.text);
	}

	[Fact]
	public void KillQuestCountsEachDeathAndCollectQuestsDropTheirItem()
	{
		QuestData herbs = new QuestData { QuestName = "Herbs", NeededToAchive = 3, questType = QuestType._Quest.Collect,
			CollectItem = new vItem { dropObject = Engine.Prefab(LevelScene.Make("HerbDrop")) } };
		// The tag lets the spawned drop be found in the scene afterwards.
		herbs.CollectItem.dropObject.tag = "Drop";
		herbs.CollectItem.dropObject.AddComponent<CapsuleCollider>().enabled = false;
		QuestKill kill = s.Bandit.GetComponent<QuestKill>();
		// A drop chance of 1 makes the drop certain, so exactly one tagged drop appears within 1.5
		// units of the bandit.
		kill.collectQuests.Add(new QuestKill.CollectQuests { quest = herbs, dropChance = 1 });
		kill.AudioObject3D = Engine.Prefab(LevelScene.Make("Sound"));
		kill.AudioObject3D.AddComponent<AudioSource>();
		kill.AudioObject3D.AddComponent<AudioObject>();
		kill.RewardSound = new AudioClip();
		Accept(s.KillQuest);
		Accept(herbs);
		kill.OnDeath();
		Assert.Equal(QuestProgression.Progression.Completed, Held(s.KillQuest).Progression);
		Assert.Equal("Quest Completed: Bandit Hunt", s.HudText.text);
		GameObject drop = Assert.Single(GameObject.FindGameObjectsWithTag("Drop"));
		Assert.True(drop.GetComponent<CapsuleCollider>().enabled);
		Assert.True(Vector3.Distance(drop.transform.position, s.Bandit.transform.position) <= 1.5f);
		Assert.True(Object.FindObjectOfType<AudioObject>().GetComponent<AudioSource>().isPlaying);

		// A second death with drop chance 0 spawns nothing new. The completed bandit quest stays
		// at Total 1, while the newly added kill quest still completes.
		kill.collectQuests[0].dropChance = 0;
		s.Icon.gameObject.SetActive(false);
		kill.KillQuests.Add(Accept(new QuestData { QuestName = "Rival", NeededToAchive = 1, questType = QuestType._Quest.Kills }));
		kill.OnDeath();
		Assert.Single(GameObject.FindGameObjectsWithTag("Drop"));
		Assert.Equal(1, Held(s.KillQuest).Total);
		Assert.Equal(QuestProgression.Progression.Completed, Held(kill.KillQuests[1]).Progression);
		// The reward sound object removes itself within 2.1 seconds.
		Play(2.1f);
		Assert.Null(Object.FindObjectOfType<AudioObject>());
	}

	[Fact]
	public void ExploreAreaCountsOnce()
	{
		QuestData quest = new QuestData { QuestName = "Scout", NeededToAchive = 2, questType = QuestType._Quest.Explore };
		GameObject area = LevelScene.Make("Area", null, true, -30, -30);
		area.AddComponent<SphereCollider>().isTrigger = true;
		QuestExplore explore = area.AddComponent<QuestExplore>();
		explore.Quest = quest;
		explore.QuestLocationParticals = LevelScene.Make("Particles", area, false);
		// Standing in the area before accepting does not count, so the player must leave and
		// re-enter afterwards.
		Walk(-30, -30);
		Accept(quest);
		Assert.True(explore.QuestLocationParticals.activeSelf);
		Walk(0, -5);
		Walk(-30, -30);
		Assert.Equal(1, Held(quest).Total);
		Assert.Equal("Scout Area Explored: 1 / 2", s.HudText.text);
		Assert.False(explore.QuestLocationParticals.activeSelf);
		// A repeat visit leaves Total at 1, because each area counts once.
		Walk(0, -5);
		Walk(-30, -30);
		Assert.Equal(1, Held(quest).Total);
	}

	[Fact]
	public void GiverIconShowsWhatTheQuestsNeed()
	{
		Play(0.2f);
		// The giver shows ! while a quest is on offer, nothing while it is underway, and ? when it
		// can be turned in.
		Assert.Equal("!", s.Icon.text);
		Accept(s.KillQuest);
		Assert.Equal("", s.Icon.text);
		Kill();
		Assert.Equal("?", s.Icon.text);
		s.Accept.OnClick();
		Assert.Equal("", s.Icon.text);
		// Adding a quest does not change the icon by itself; RefreshNpcIcons has to be called.
		s.Giver.GetComponent<QuestGiver>().Database.Quests.Add(new QuestData { QuestName = "Scout" });
		PlayersQuests.Instance.RefreshNpcIcons();
		Assert.Equal("!", s.Icon.text);
	}

	[Fact]
	public void QuestsAboveThePlayersLevelGiveNoMarkUntilTheLevelRises()
	{
		// A required level of 2 hides the mark. 99 experience is not enough, and one more point
		// raises the level and brings the mark back.
		s.KillQuest.RequiredLevel = 2;
		Play(0.2f);
		Assert.Equal("", s.Icon.text);
		PlayerLevel.Instance.AddExp(99);
		Assert.Equal("", s.Icon.text);
		PlayerLevel.Instance.AddExp(1);
		Assert.Equal("!", s.Icon.text);
	}
}
