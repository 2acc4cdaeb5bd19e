using UnityEngine;

namespace LanleBex{
	/// <summary>
	/// The player's page button that gives a quest up.
	/// </summary>
	public class DropQuest : MonoBehaviour {

		public QuestData quest;

		public void OnClick()
		{
			PlayersQuests.Instance.Quests.RemoveAll(delegate (DirtyQuest playerQuest) { return playerQuest.QuestName == quest.QuestName; });
			PlayersQuests.Instance.RefreshNpcIcons();
		}
	}
}
