/*
 * Shows a billboard marker over an NPC that sums up its quests for the player. It tallies the
 * giver's level-eligible quests by state and writes "?", "!" or nothing. The tally runs once
 * shortly after Start and again whenever any of the subscribed refresh events fires.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LanleBex{
	public class QuestIcons : MonoBehaviour {

		
		/// <summary>
		/// Per-run tallies; they are zeroed at the end of each RefreshIcons, so counts never carry
		/// over between runs.
		/// </summary>
		int Completed, inProgress, Unknown, TurnedIn;
		public QuestGiver Npc;
		public Text Icon;
		void Start () {

			Icon.text = string.Empty;
			// The first tally is delayed by 0.1 seconds instead of running inside Start.
			Invoke("RefreshIcons", 0.1f);
		}
		
		void OnEnable()
		{
			QuestCollect.OnRefreshNpcIcon += RefreshIcons;
			QuestKill.OnRefreshNpcIcon += RefreshIcons;
			PlayersQuests.OnRefreshNpcIcon += RefreshIcons;
			QuestExplore.OnRefreshNpcIcon += RefreshIcons;
			PlayerLevel.OnRefreshNpcIcon += RefreshIcons;
		}
		
		void OnDisable()
		{
			QuestCollect.OnRefreshNpcIcon -= RefreshIcons;
			QuestKill.OnRefreshNpcIcon -= RefreshIcons;
			PlayersQuests.OnRefreshNpcIcon -= RefreshIcons;
			QuestExplore.OnRefreshNpcIcon -= RefreshIcons;
			PlayerLevel.OnRefreshNpcIcon -= RefreshIcons;
		}
		
		
		void Update () {
			SpriteBehaviour();
		}

		void SpriteBehaviour()
		{
			// Turns the marker to face the main camera each frame, skipped while no camera is
			// tagged MainCamera.
			if(Camera.main != null) this.transform.LookAt(Camera.main.transform.position, Vector3.up);
		}

		void RefreshIcons()
		{
			
			for (int i = 0; i < Npc.Database.Quests.Count; i++)
			{
				if (PlayerLevel.Instance.Level >= Npc.Database.Quests[i].RequiredLevel)
				{
					DirtyQuest _quest = PlayersQuests.Instance.Quests.Find(delegate (DirtyQuest playerQuest) { return playerQuest.QuestName == Npc.Database.Quests[i].QuestName; });
					DirtyQuest _completedQuest = PlayersQuests.Instance.CompletedQuests.Find(delegate (DirtyQuest playerQuest) { return playerQuest.QuestName == Npc.Database.Quests[i].QuestName; });
					if (_completedQuest != null) TurnedIn++;
					// A quest neither held nor handed in counts as Unknown.
					if (_quest == null && _completedQuest == null)
					{
						Unknown++;
					}
					else if (_quest != null)
					{
						if(_quest.Progression == QuestProgression.Progression.InProgress)
						{
							inProgress++;
						}
						else if(_quest.Progression == QuestProgression.Progression.Completed)
						{
							Completed++;
						}
					}
				}
			}
			// Example: 1 completed, 2 in progress and 0 unknown gives "?" because Completed
			// exceeds Unknown. With every tally at zero, no branch runs and the previous text
			// stays.
			if(Completed > inProgress || Completed > Unknown)
			{
				Icon.text = "?";
			}
			else if (Unknown > 0)
			{
				Icon.text = "!";
			}
			else if (inProgress > 0 || TurnedIn > 0)
			{
				Icon.text = string.Empty;
			}
			inProgress = 0;
			Completed = 0;
			Unknown = 0;
			TurnedIn = 0;


		}
	}
}
