/*
 * Hooks an enemy's death into quests: OnDeath may drop collect-quest items and counts kills for
 * the kill quests the player holds. Each listed quest is matched to the player's quest by
 * QuestName, and a finished kill quest raises the NPC-icon event so markers update.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace LanleBex{
	public class QuestKill : MonoBehaviour {

		public delegate void RefreshNpcIcon();

		public static event RefreshNpcIcon OnRefreshNpcIcon;

		public GameObject AudioObject3D;
		public AudioClip RewardSound;
		public float AudioDestructTime = 2;
		public List<QuestData> KillQuests = new List<QuestData>();
		public List<CollectQuests> collectQuests = new List<CollectQuests>();

		[System.Serializable]
		public class CollectQuests
		{
			public QuestData quest;
			[Range(0f,1f)]
			public float dropChance;
		}

		public void OnDeath()
		{
			if(collectQuests.Count > 0)
			{
				for(int i = 0; i < collectQuests.Count; i++)
				{
					DirtyQuest _quest = PlayersQuests.Instance.Quests.Find(delegate (DirtyQuest playerQuest) { return playerQuest.QuestName == collectQuests[i].quest.QuestName; });
					// Drops roll for any held Collect quest, whatever its progression; a
					// dropChance of 0.25 drops when the roll is below 0.25.
					if(_quest != null && _quest.questType == QuestType._Quest.Collect)
					{
						if(Random.Range(0f,1f) < collectQuests[i].dropChance)
						{
							// The integer overload of Random.Range excludes its maximum, so each
							// offset is -1 or 0 on that axis.
							float _random1 = Random.Range(-1, 1);
							float _random2 = Random.Range(-1, 1);
							GameObject clone = Instantiate(collectQuests[i].quest.CollectItem.dropObject,transform.position + new Vector3(_random1,0f,_random2),transform.rotation);
							// Whichever of the capsule, sphere and box colliders the dropped
							// object has are switched on.
							if(clone.GetComponent<CapsuleCollider>() != null)
							{
								clone.GetComponent<CapsuleCollider>().enabled = true;
							}
							if (clone.GetComponent<SphereCollider>() != null)
							{
								clone.GetComponent<SphereCollider>().enabled = true;
							}
							if (clone.GetComponent<BoxCollider>() != null)
							{
								clone.GetComponent<BoxCollider>().enabled = true;
							}

							if(AudioObject3D != null && RewardSound != null)
							{
								GameObject _3DAudio = Instantiate(AudioObject3D, clone.transform.position, clone.transform.rotation);
								_3DAudio.GetComponent<AudioObject>().PlaySound(RewardSound,AudioDestructTime);
							}
						}
					}
				}
			}
			for(int i = 0; i < KillQuests.Count; i++)
			{
				DirtyQuest _quest = PlayersQuests.Instance.Quests.Find(delegate (DirtyQuest playerQuest) { return playerQuest.QuestName == KillQuests[i].QuestName; });
				// Only in-progress kill quests count, one per death for each listed quest; with
				// NeededToAchive 5, the fifth death completes it.
				if (_quest != null && _quest.Progression == QuestProgression.Progression.InProgress && _quest.questType == QuestType._Quest.Kills)
				{
					_quest.Total++;
					if(_quest.questType == QuestType._Quest.Kills) HeadsUpDisplay.Instance.FadeAchivementText( "Killed: " + _quest.QuestName + " " + _quest.Total + "/" + " " + _quest.NeededToAchive, 0f, 3f);
					if (_quest.Total >= _quest.NeededToAchive)
					{
						_quest.Progression = QuestProgression.Progression.Completed;
						HeadsUpDisplay.Instance.FadeAchivementText("Quest Completed: " + _quest.QuestName, 0f, 3f);
						if (OnRefreshNpcIcon != null) OnRefreshNpcIcon();
					}
					
				}
			}
		}
	}
}
