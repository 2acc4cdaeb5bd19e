/*
 * Marks an area for an explore quest and registers it in the environment's location list. When a
 * collider tagged Player enters while the matching player quest is in progress, it adds one to
 * that quest's Total, hides its particles and stops counting. Reaching NeededToAchive marks the
 * quest completed and raises the NPC-icon event. If registered locations remain, it then raises
 * the area-refresh event, which every enabled area handles to show or hide its particles.
 */
using LanleBex;
using System.Collections.Generic;
using UnityEngine;

namespace LanleBex {
	public class QuestExplore : MonoBehaviour {

		public delegate void RefreshNpcIcon();

		public static event RefreshNpcIcon OnRefreshNpcIcon;

		public delegate void RefreshQuestExploreAreas();

		public static event RefreshQuestExploreAreas OnRefreshQuestExploreAreas;

		public QuestData Quest;
		public GameObject QuestLocationParticals;
		/// <summary>
		/// Once true, this area never counts again and RefreshLocations no longer touches its
		/// particles.
		/// </summary>
		bool TriggerUsed;
		// Use this for initialization
		void Start () {
			RPGPackforMeleeCombatEnvoirment.Instance.EnviormentQuestLoctions.Add(this.gameObject);
			
		}
		void OnEnable()
		{
			QuestExplore.OnRefreshQuestExploreAreas += RefreshLocations;
			AcceptComplete.OnRefreshQuestExploreAreas += RefreshLocations;
		}
		
		void OnDisable()
		{
			QuestExplore.OnRefreshQuestExploreAreas -= RefreshLocations;
			AcceptComplete.OnRefreshQuestExploreAreas -= RefreshLocations;
		}

		
		void RefreshLocations()
		{
			DirtyQuest _quest = PlayersQuests.Instance.Quests.Find(delegate (DirtyQuest playerQuest) { return playerQuest.QuestName == Quest.QuestName; });
			if (_quest != null && _quest.Progression == QuestProgression.Progression.Completed && !TriggerUsed)
			{
				QuestLocationParticals.SetActive(false);
			}
			if(_quest != null && _quest.Progression == QuestProgression.Progression.InProgress && !TriggerUsed)
			{
				QuestLocationParticals.SetActive(true);
			}
		}

		void OnTriggerEnter(Collider col)
		{
			if (col.tag == "Player" && !TriggerUsed) {
				DirtyQuest _quest = PlayersQuests.Instance.Quests.Find(delegate (DirtyQuest playerQuest) { return playerQuest.QuestName == Quest.QuestName; });
				if (_quest != null && _quest.Progression == QuestProgression.Progression.InProgress) {
					// Each area adds exactly one, so with NeededToAchive 3 the third distinct area
					// entered completes the quest.
					_quest.Total++;
					RPGPackforMeleeCombatEnvoirment.Instance.EnviormentQuestLoctions.Remove (this.gameObject);
					if (_quest.questType == QuestType._Quest.Explore) HeadsUpDisplay.Instance.FadeAchivementText (_quest.QuestName + " Area Explored: " + _quest.Total + " / " + _quest.NeededToAchive, 0f, 3f);
					if (_quest.Total >= _quest.NeededToAchive) {
						_quest.Progression = QuestProgression.Progression.Completed;
						HeadsUpDisplay.Instance.FadeAchivementText ("Quest Completed: " + _quest.QuestName, 0f, 3f);
						if (OnRefreshNpcIcon != null) OnRefreshNpcIcon();
						if (RPGPackforMeleeCombatEnvoirment.Instance.EnviormentQuestLoctions.Count > 0) OnRefreshQuestExploreAreas ();
					}
					QuestLocationParticals.SetActive (false);
					TriggerUsed = true;
				}
			}
		}
	}
}
