// Stand-in for the rest of the Unity engine that the scripts call (UnityEngine, UnityEngine.UI,
// UnityEngine.Events, UnityEngine.SceneManagement, UnityEngine.SocialPlatforms): animator, sound and
// effects that only record what they were told, UI fields, settings that the host sets, scene loads.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class AudioClip : Object { }

	/// <summary>Keeps its parameters; a trigger reads as a true bool. Play records the state.</summary>
	public class Animator : Behaviour
	{
		Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		public string state;

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetTrigger(string name) { parameters[name] = true; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out bool value) && value; }
		public void Play(string stateName) { state = stateName; }
	}

	/// <summary>Plays nothing: it marks itself playing and keeps the clip it was last given.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void PlayOneShot(AudioClip oneShot) { clip = oneShot; isPlaying = true; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return Engine.Components<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	/// <summary>platform and internetReachability are set by the host.</summary>
	public static class Application
	{
		public static RuntimePlatform platform;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int loadedLevel { get { return Engine.scene; } }
		public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
	}

	public enum KeyCode { Escape }

	/// <summary>The host puts the keys that are held in held.</summary>
	public static class Input
	{
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Social
	{
		public static ISocialPlatform Active;
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
	}

	public class PropertyAttribute : Attribute
	{
		public int order { get; set; }
	}

	public class HeaderAttribute : PropertyAttribute
	{
		public HeaderAttribute(string header) { }
	}

	public class RangeAttribute : PropertyAttribute
	{
		public RangeAttribute(float min, float max) { }
	}

	public class HideInInspector : Attribute { }

	public class CreateAssetMenuAttribute : Attribute
	{
		public string fileName { get; set; }
		public string menuName { get; set; }
		public int order { get; set; }
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Loads at the end of the step: all but the objects kept by DontDestroyOnLoad go, and the
	/// scene that the host registered in Engine.Scenes for that build index is built again.</summary>
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { Engine.nextScene = sceneBuildIndex; }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		UnityAction calls;
		public void AddListener(UnityAction call) { calls += call; }
		public void Invoke() { if (calls != null) calls(); }
	}

	public class UnityEvent<T0>
	{
		UnityAction<T0> calls;
		public void AddListener(UnityAction<T0> call) { calls += call; }
		public void Invoke(T0 arg0) { if (calls != null) calls(arg0); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}
