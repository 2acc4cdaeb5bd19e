using Invector.ItemManager;
using UnityEngine;
using UnityEngine.UI;

namespace LanleBex{
	/// <summary>
	/// The info page's button: accepts a quest the player has not taken, or turns in a completed one.
	/// </summary>
	public class AcceptComplete : MonoBehaviour {

		public static event QuestCollect.RefreshQuestItems OnRefreshQuestItems;

		public static event QuestExplore.RefreshQuestExploreAreas OnRefreshQuestExploreAreas;

		public QuestData quest;
		public Text Label;

		/// <summary>
		/// "Accept" for a quest not taken, "Complete" for a completed one; hidden while in progress or
		/// once turned in.
		/// </summary>
		public void RefreshAcceptComplete()
		{
			DirtyQuest _quest = PlayersQuests.Instance.Quests.Find(delegate (DirtyQuest playerQuest) { return playerQuest.QuestName == quest.QuestName; });
			bool turnedIn = PlayersQuests.Instance.CompletedQuests.Exists(delegate (DirtyQuest playerQuest) { return playerQuest.QuestName == quest.QuestName; });
			bool accept = _quest == null && !turnedIn;
			bool complete = _quest != null && _quest.Progression == QuestProgression.Progression.Completed;
			if (accept) Label.text = "Accept";
			else if (complete) Label.text = "Complete";
			gameObject.SetActive(accept || complete);
		}

		public void OnClick()
		{
			DirtyQuest _quest = PlayersQuests.Instance.Quests.Find(delegate (DirtyQuest playerQuest) { return playerQuest.QuestName == quest.QuestName; });
			if (_quest == null)
			{
				PlayersQuests.Instance.Quests.Add(new DirtyQuest(quest));
			}
			else if (_quest.Progression == QuestProgression.Progression.Completed)
			{
				PlayerLevel.Instance.AddExp(_quest.Exp);
				PlayersQuests.Instance.Currency += _quest.Currency;
				if (_quest.RewardItem != null) vItemManager.instance.inventory.items.Add(_quest.RewardItem);
				PlayersQuests.Instance.Quests.Remove(_quest);
				PlayersQuests.Instance.CompletedQuests.Add(_quest);
			}
			if (OnRefreshQuestItems != null) OnRefreshQuestItems();
			if (OnRefreshQuestExploreAreas != null) OnRefreshQuestExploreAreas();
			PlayersQuests.Instance.RefreshNpcIcons();
			RefreshAcceptComplete();
		}
	}
}
