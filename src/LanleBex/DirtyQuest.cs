using Invector.ItemManager;

namespace LanleBex{
	/// <summary>
	/// The player's own live copy of a quest, made when it is accepted; the QuestData asset stays
	/// untouched.
	/// </summary>
	public class DirtyQuest {

		public string QuestName;
		public string QuestDescription;
		public int Exp;
		public int Currency;
		public int NeededToAchive;
		public int Total;
		public vItem CollectItem;
		public vItem RewardItem;
		public QuestType._Quest questType;
		public QuestProgression.Progression Progression;

		public DirtyQuest(QuestData quest)
		{
			QuestName = quest.QuestName;
			QuestDescription = quest.QuestDescription;
			Exp = quest.Exp;
			Currency = quest.Currency;
			NeededToAchive = quest.NeededToAchive;
			Total = quest.Total;
			CollectItem = quest.CollectItem;
			RewardItem = quest.RewardItem;
			questType = quest.questType;
			Progression = QuestProgression.Progression.InProgress;
		}
	}
}
