/*
 * Asset listing the quests one giver offers; QuestIcons scans it in list order to pick the giver's
 * marker.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanleBex{
	[CreateAssetMenu(fileName = "Quest Database", menuName = "Rpg/QuestDatabase", order = 1)]
	public class QuestDatabase : ScriptableObject
	{
		public List<QuestData> Quests = new List<QuestData>();
	}
}
