/*
 * Fills a quest detail panel whenever SelectQuest raises its refresh event, using the quest
 * already assigned to this page. An NPC-owned page shows the quest asset with the player's
 * progress if the quest is held, and hands the quest to the accept/complete control. A
 * player-owned page shows the player's own quest entry and hands the quest to the drop control.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LanleBex{
	public class QuestInfoPage : MonoBehaviour {
		public enum QuestInfoPageOwener { Player, Npc }
		public QuestInfoPageOwener Owner;
		public Text QuestName, QuestDescription, RewardExp, RewardCurrency, Progression;
		public Image RewardItem;
		public Sprite Lock;
		public NpcQuestMenu NpcQuestMenu;

		public AcceptComplete accpetComplete;
		public DropQuest dropQuest;

		public QuestData quest;
		

		void OnEnable()
		{
			SelectQuest.OnRefreshInfo += RefreshInfo;
		}

		void OnDisable()
		{
			SelectQuest.OnRefreshInfo -= RefreshInfo;
		}


		void RefreshInfo()
		{

			if (Owner == QuestInfoPageOwener.Npc) {
				DirtyQuest _quest = PlayersQuests.Instance.Quests.Find (delegate (DirtyQuest playerQuest) { return playerQuest.QuestName == quest.QuestName; });
				// Progress shows the player's Total when the quest is held, otherwise the asset's
				// own Total, for example "Kills 2/5".
				if (_quest != null) Progression.text = quest.questType + " " + _quest.Total + "/" + quest.NeededToAchive.ToString ();
				else Progression.text = quest.questType + " " + quest.Total + "/" + quest.NeededToAchive.ToString ();
				accpetComplete.quest = quest;
				accpetComplete.RefreshAcceptComplete ();
				QuestName.text = quest.QuestName;
				QuestDescription.text = quest.QuestDescription;
				RewardCurrency.text = quest.Currency.ToString ();
				RewardExp.text = quest.Exp.ToString ();
				if (quest.RewardItem != null) {
					RewardItem.sprite = quest.RewardItem.icon;
					RewardItem.color = new Color (255f, 255f, 255f, 255f);
				}
				if (quest.RewardItem == null) {
					RewardItem.sprite = Lock;
					// The lock is faded to an alpha of 85 out of 255.
					RewardItem.color = new Color (255f, 255f, 255f, 85f / 255f);
				}
			}
			if (Owner == QuestInfoPageOwener.Player) {
				DirtyQuest _quest = PlayersQuests.Instance.Quests.Find(delegate (DirtyQuest playerQuest) { return playerQuest.QuestName == quest.QuestName; });
				// A player page whose quest is no longer held keeps its previous contents.
				if(_quest != null)
				{ 
					dropQuest.quest = quest;
					QuestName.text = _quest.QuestName;
					QuestDescription.text = _quest.QuestDescription;
					// Player pages prefix the reward labels with text, while NPC pages show bare
					// numbers.
					RewardCurrency.text = "Reward Currency: " +_quest.Currency.ToString();
					RewardExp.text = "Reward Exp: " +_quest.Exp.ToString();
					Progression.text = _quest.questType + " " + _quest.Total + "/" + _quest.NeededToAchive.ToString();
					if(_quest.RewardItem != null)
					{ 
						RewardItem.sprite = _quest.RewardItem.icon;
						RewardItem.color = new Color(255f,255f,255f,255f);
					}
					if (_quest.RewardItem == null)
					{
						RewardItem.sprite = Lock;
						RewardItem.color = new Color(255f, 255f, 255f, 85f / 255f);
					}
				}
				
				
			}
		}


	}
}
