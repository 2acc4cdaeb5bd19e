/*
 * Gives an NPC its quest database and registers it in the environment's giver list on Start.
 */
using UnityEngine;

namespace LanleBex{
	public class QuestGiver : MonoBehaviour {

		public QuestDatabase Database;
		// Use this for initialization
		void Start () {

			RPGPackforMeleeCombatEnvoirment.Instance.EnviormentQuestGivers.Add(this.gameObject);
		}
		
	}
}
