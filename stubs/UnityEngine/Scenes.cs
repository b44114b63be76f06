// Stand-in for Unity's SceneManagement: Scene and SceneManager (engine not available here).
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		readonly string sceneName;

		internal Scene(string name) { sceneName = name; }

		public string name { get { return sceneName ?? ""; } }
	}

	public static partial class SceneManager
	{
		internal static string active = "";
		internal static string pending;

		public static Scene GetActiveScene() { return new Scene(active); }

		// Switches at the end of the frame, as Unity does.
		public static void LoadScene(string sceneName) { pending = sceneName; }
	}
}
