/*
 * Defines the quest states Unknown, InProgress and Completed that the quest scripts compare
 * against.
 */
using UnityEngine;
using Invector.ItemManager;

namespace LanleBex{ 
	public class QuestProgression {

		public QuestProgression.Progression questProgression;

		public enum Progression
		{
			Unknown,
			InProgress,
			Completed
		}
	}
}
