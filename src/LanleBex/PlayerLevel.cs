using UnityEngine;

namespace LanleBex{
	/// <summary>
	/// The player's level: every ExpPerLevel of quest experience raises it by one.
	/// </summary>
	public class PlayerLevel : MonoBehaviour {

		public delegate void RefreshNpcIcon();

		public static event RefreshNpcIcon OnRefreshNpcIcon;

		public static PlayerLevel Instance;

		public int Level = 1;
		public int Exp;
		public int ExpPerLevel = 100;

		void Awake () {
			Instance = this;
		}

		public void AddExp(int exp)
		{
			Exp += exp;
			while (Exp >= ExpPerLevel * Level)
			{
				Level++;
				// Quests of a higher RequiredLevel may now be offered.
				if (OnRefreshNpcIcon != null) OnRefreshNpcIcon();
			}
		}
	}
}
