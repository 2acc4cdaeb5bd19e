// Stand-in for the minimap asset: the map follows its target, and an item's icon can be taken off it.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
	public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
	/// <summary>Takes the object's icon off the map: the item is gone from its object.</summary>
	public void DestroyItem(bool inmediate) { Destroy(this); }
}
