/*
 * Turns a world object into a pickup for a collect quest. It registers itself in the environment's
 * quest-object list, and shows its particles and collider only while the player's matching quest
 * is in progress. When collected, it sets the quest's count from the inventory. Quests are matched
 * by QuestName, so the first player entry with that name is used. Completing a quest raises the
 * static NPC-icon event. While registered pickups remain, it also raises the static item-refresh
 * event, which every enabled pickup handles through RefreshItems.
 */
using Invector.ItemManager;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace LanleBex{
	public class QuestCollect : MonoBehaviour {

		public delegate void RefreshNpcIcon();

		public static event RefreshNpcIcon OnRefreshNpcIcon;

		public delegate void RefreshQuestItems();

		public static event RefreshQuestItems OnRefreshQuestItems;

		public GameObject QuestItemParticals;
		public QuestData Quest;
		/// <summary>
		/// Set once this pickup has counted; after that, RefreshItems leaves its particles and
		/// collider alone.
		/// </summary>
		bool Used;
		CapsuleCollider Collider;
		void Start () {

			RPGPackforMeleeCombatEnvoirment.Instance.EnviormentQuestObjects.Add(this.gameObject);
			Collider = GetComponent<CapsuleCollider>(); 
		}

		void OnEnable()
		{
			QuestCollect.OnRefreshQuestItems += RefreshItems;
			AcceptComplete.OnRefreshQuestItems += RefreshItems;
		}

		void OnDisable()
		{
			QuestCollect.OnRefreshQuestItems -= RefreshItems;
			AcceptComplete.OnRefreshQuestItems -= RefreshItems;
		}

		/// <summary>
		/// Hides the pickup when its quest is completed and shows it again while the quest is in
		/// progress; an Unknown state or a quest the player does not hold changes nothing.
		/// </summary>
		void RefreshItems()
		{
			DirtyQuest _quest = PlayersQuests.Instance.Quests.Find(delegate (DirtyQuest playerQuest) { return playerQuest.QuestName == Quest.QuestName; });
			if (_quest != null && _quest.Progression == QuestProgression.Progression.Completed && !Used)
			{
				QuestItemParticals.SetActive(false);
				Collider.enabled = false;
			}
			if(_quest != null && _quest.Progression == QuestProgression.Progression.InProgress && !Used)
			{
				QuestItemParticals.SetActive(true);
				Collider.enabled = true;
			}
		}


		public void OnCollect()
		{
			DirtyQuest _quest = PlayersQuests.Instance.Quests.Find(delegate (DirtyQuest playerQuest) { return playerQuest.QuestName == Quest.QuestName; });
			if (_quest != null && _quest.Progression == QuestProgression.Progression.InProgress)
			{

				// The count is read from the inventory rather than incremented, so the collect
				// item must already be in the inventory when this runs; an inventory holding 3
				// with NeededToAchive 5 shows 3/5.
				vItem inventoryItem = vItemManager.instance.inventory.items.Find(delegate (vItem _item) { return _item.id == Quest.CollectItem.id; });
				if (inventoryItem == null){Debug.LogError("Warning Cant find quest item, Check the vItemListData and quest to see if it exists");} 
				if (inventoryItem != null)
				{
					_quest.Total = inventoryItem.amount;
					Used = true;
					RPGPackforMeleeCombatEnvoirment.Instance.EnviormentQuestObjects.Remove(this.gameObject);
					if (_quest.questType == QuestType._Quest.Collect) HeadsUpDisplay.Instance.FadeAchivementText("Acquired: " + _quest.CollectItem.name + " " + _quest.Total + "/" + _quest.NeededToAchive, 0f, 3f);
					if(_quest.Total >= _quest.NeededToAchive)
					{
						_quest.Progression = QuestProgression.Progression.Completed;
						HeadsUpDisplay.Instance.FadeAchivementText("Quest Completed: " + _quest.QuestName, 0f, 3f);
						if (OnRefreshNpcIcon != null) OnRefreshNpcIcon();
						if (RPGPackforMeleeCombatEnvoirment.Instance.EnviormentQuestObjects.Count > 0) OnRefreshQuestItems();
					}
				}
			}
		}
	
	}
}
