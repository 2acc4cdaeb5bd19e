using UnityEngine;

namespace DraraTix_Developer
{
	/// <summary>
	/// Base of the scene's single managers: Instance is the scene's T, found on first use and found
	/// again once that object is destroyed.
	/// </summary>
	public class SingletonPattern<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<T>();
				}
				return instance;
			}
		}
	}
}
