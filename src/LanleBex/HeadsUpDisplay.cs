using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace LanleBex{
	/// <summary>
	/// Shows the quest messages on screen for a while.
	/// </summary>
	public class HeadsUpDisplay : MonoBehaviour {

		public static HeadsUpDisplay Instance;

		public Text AchivementText;

		void Awake () {
			Instance = this;
		}

		public void FadeAchivementText(string text, float delay, float duration)
		{
			StartCoroutine(Fade(text, delay, duration));
		}

		IEnumerator Fade(string text, float delay, float duration)
		{
			if (delay > 0) yield return new WaitForSeconds(delay);
			AchivementText.text = text;
			yield return new WaitForSeconds(duration);
			// A later message stays up for its own time.
			if (AchivementText.text == text) AchivementText.text = string.Empty;
		}
	}
}
