using System.Collections.Generic;
using UnityEngine;

namespace LanleBex{
	/// <summary>
	/// The quests the player holds, those turned in, and the currency they earned.
	/// </summary>
	public class PlayersQuests : MonoBehaviour {

		public delegate void RefreshNpcIcon();

		public static event RefreshNpcIcon OnRefreshNpcIcon;

		public static PlayersQuests Instance;

		public List<DirtyQuest> Quests = new List<DirtyQuest>();
		public List<DirtyQuest> CompletedQuests = new List<DirtyQuest>();
		public int Currency;

		void Awake () {
			Instance = this;
		}

		/// <summary>
		/// Raised whenever a quest is accepted, turned in or dropped.
		/// </summary>
		public void RefreshNpcIcons()
		{
			if (OnRefreshNpcIcon != null) OnRefreshNpcIcon();
		}
	}
}
