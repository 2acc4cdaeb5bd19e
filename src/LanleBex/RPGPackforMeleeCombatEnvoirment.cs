using System.Collections.Generic;
using UnityEngine;

namespace LanleBex{
	/// <summary>
	/// The scene's register of quest givers, collectable quest objects and explore areas.
	/// </summary>
	public class RPGPackforMeleeCombatEnvoirment : MonoBehaviour {

		public static RPGPackforMeleeCombatEnvoirment Instance;

		public List<GameObject> EnviormentQuestGivers = new List<GameObject>();
		public List<GameObject> EnviormentQuestObjects = new List<GameObject>();
		public List<GameObject> EnviormentQuestLoctions = new List<GameObject>();

		void Awake () {
			Instance = this;
		}
	}
}
