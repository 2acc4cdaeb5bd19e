using UnityEngine;

namespace LanleBex{
	/// <summary>
	/// A 3D sound that removes itself once played.
	/// </summary>
	public class AudioObject : MonoBehaviour {

		public void PlaySound(AudioClip clip, float destructTime)
		{
			AudioSource source = GetComponent<AudioSource>();
			source.clip = clip;
			source.Play();
			Destroy(gameObject, destructTime);
		}
	}
}
