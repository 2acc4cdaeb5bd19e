/*
 * Asset holding one quest's definition: name, description, rewards, level gate, target count,
 * items and type. NPC menus read it as a template, while live progress comes from the player's
 * quest entry with the same QuestName, so names need to be unique.
 */
using Invector.ItemManager;
using UnityEngine;

namespace LanleBex{
	[CreateAssetMenu(fileName = "Quest Data", menuName = "Rpg/QuestData", order = 1)]
	public class QuestData : ScriptableObject
	{
		[HideInInspector]
		public vItemListData itemListData;

		[HideInInspector]
		public string QuestName;

		[HideInInspector]
		public string QuestDescription;

		[HideInInspector]
		public int Exp;

		[HideInInspector]
		public int Currency;

		[HideInInspector]
		public int NeededToAchive;

		[HideInInspector]
		public int RequiredLevel;

		[HideInInspector]
		public int Total;

		[HideInInspector]
		public vItem CollectItem;

		[HideInInspector]
		public vItem RewardItem;

		[HideInInspector]
		public QuestType._Quest questType;

		[HideInInspector]
		public QuestProgression.Progression Progression;

		[HideInInspector]
		public bool inEdition;

		[HideInInspector]
		public bool inEditionType;

		[HideInInspector]
		public bool inEditionItem1;
	}
}
