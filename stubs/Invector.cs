// Stand-in for Invector's third-person controller and inventory (namespaces Invector,
// Invector.CharacterController, Invector.ItemManager): health with its dead event, the HUD's damage
// flash and the inventory's item list, nothing of the controller itself.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Invector
{
	public class vCharacter : MonoBehaviour
	{
		public UnityEvent<GameObject> onDead = new UnityEvent<GameObject>();
		float health = 100;
		bool dead;

		/// <summary>onDead fires once, when the health falls to 0 or below.</summary>
		public float currentHealth
		{
			get { return health; }
			set
			{
				health = value;
				if (health <= 0 && !dead)
				{
					dead = true;
					onDead.Invoke(gameObject);
				}
			}
		}
	}
}

namespace Invector.CharacterController
{
	public class vThirdPersonController : Invector.vCharacter { }

	public class vHUDController : MonoBehaviour
	{
		public static vHUDController instance;
		public Image damageImage;
		public bool damaged;

		void Awake() { instance = this; }
	}
}

namespace Invector.ItemManager
{
	public class vItem : ScriptableObject
	{
		public int id, amount;
		public Sprite icon;
		public GameObject dropObject;
	}

	public class vItemListData : ScriptableObject { }

	public class vInventory
	{
		public List<vItem> items = new List<vItem>();
	}

	public class vItemManager : MonoBehaviour
	{
		public static vItemManager instance;
		public vInventory inventory = new vInventory();

		void Awake() { instance = this; }
	}
}
