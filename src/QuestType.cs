/*
 * Declares the quest kinds Kills, Collect and Explore, in the global namespace.
 */
using UnityEngine;

public class QuestType
{
	[HideInInspector]
	public enum _Quest { Kills, Collect, Explore}
	public _Quest Type;
}
