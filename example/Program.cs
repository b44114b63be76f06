using System;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: boots the game as the engine would, builds the Title scene when it loads and prints what the game did.
public static class Program
{
	public static int Main()
	{
		TitleManager title = null;
		SceneManager.sceneLoaded += (scene, mode) => {
			Console.WriteLine("scene loaded: " + scene.name);
			if (scene.name == "Title") title = Scenes.Title();
		};
		Host.SetScene("Boot");
		Scenes.Boot();
		// Up to 30 s of real time; WWW runs on background tasks.
		for (int i = 0; i < 1875 && title == null; i++) {
			Host.Step();
			Thread.Sleep(16);
		}
		if (title == null) {
			Console.WriteLine("Title not reached; scene: " + SceneManager.GetActiveScene().name);
			return 1;
		}
		Host.Step();
		Console.WriteLine("settings stored: interstitialmode=" + PlayerPrefs.GetString("interstitialmode") + " actbannershow=" + PlayerPrefs.GetString("actbannershow")
			+ " tool_top=" + PlayerPrefs.GetInt("tool_top") + " first_point=" + PlayerPrefs.GetInt("first_point") + " use_point=" + PlayerPrefs.GetInt("use_point") + " add_point=" + PlayerPrefs.GetInt("add_point"));
		Console.WriteLine("passing_servercheck = " + PlayerPrefs.GetString("passing_servercheck"));
		Console.WriteLine("scene: " + SceneManager.GetActiveScene().name + ", stages: " + title.stagecnt.text + ", points: " + title.point.point_label.text);
		return 0;
	}
}
