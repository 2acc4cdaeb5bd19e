using UnityEngine;

namespace LanleBex{
	/// <summary>
	/// The giver's quest menu; the info page only holds it.
	/// </summary>
	public class NpcQuestMenu : MonoBehaviour {
	}
}
