using UnityEngine;

namespace LanleBex{
	/// <summary>
	/// A button of a quest list: shows its quest on the info page.
	/// </summary>
	public class SelectQuest : MonoBehaviour {

		public delegate void RefreshInfo();

		public static event RefreshInfo OnRefreshInfo;

		public QuestData quest;
		public QuestInfoPage InfoPage;

		public void OnClick()
		{
			InfoPage.quest = quest;
			if (OnRefreshInfo != null) OnRefreshInfo();
		}
	}
}
