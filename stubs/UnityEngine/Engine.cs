// A plain stand-in for the Unity engine, not the engine itself: the host (example/) sets the
// frame's keys and time here and loads the scene that Application.LoadLevel asks for.
namespace UnityEngine
{
	public enum KeyCode
	{
		Space,
		Alpha1,
		Alpha2,
		Alpha3,
		Alpha4
	}

	public static class Input
	{
		/// <summary>
		/// The key the host presses down on this frame, and the one it lets go; null for none.
		/// </summary>
		public static KeyCode? KeyDown, KeyUp;

		public static bool GetKeyDown(KeyCode key)
		{
			return KeyDown == key;
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return KeyUp == key;
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}
	}

	public static class Resources
	{
		/// <summary>
		/// The game's recordings are not here: each load gives a blank placeholder named after its
		/// path.
		/// </summary>
		public static T Load<T>(string path) where T : Object, new()
		{
			return new T { name = path };
		}
	}

	public static class Application
	{
		/// <summary>
		/// The scene that LoadLevel asked for, which the host loads after the frame; null for none.
		/// </summary>
		public static string LevelToLoad;

		/// <summary>
		/// Ends the current scene's objects.
		/// </summary>
		public static void LoadLevel(string name)
		{
			foreach (var obj in GameObject.Scene)
				obj.SetActive(false);
			GameObject.Scene.Clear();
			LevelToLoad = name;
		}
	}
}
