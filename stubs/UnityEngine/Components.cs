// A plain stand-in for the Unity engine, not the engine itself: only the members that the game's
// scripts and the start in example/ call. It draws nothing and plays no sound.
namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 right = new Vector3(1f, 0f, 0f);
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
	}

	public class Collider : Component
	{
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class GUITexture : Behaviour
	{
		public Color color = Color.white;
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// Writes each clip it plays to the console, in place of speakers.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void PlayOneShot(AudioClip oneShot)
		{
			System.Console.WriteLine("[sound] {0}", oneShot.name);
		}

		public void PlayDelayed(float delay)
		{
			if (clip != null)
				System.Console.WriteLine("[sound] {0}, after {1:F1} s", clip.name, delay);
		}
	}
}
