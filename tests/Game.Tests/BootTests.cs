using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests
{
	const string Main = "http://game-server.example/move/", Fallback = "http://203.0.113.10/move/", Settings = "GET /move/init_and.php?version=103";
	static GameServer.Server server;

	public BootTests()
	{
		Launch();
	}

	// A new launch: the engine reset, and src's static hosts (made once a process) alive again with the first base URL.
	internal static void Launch()
	{
		server = TestServer.Up();
		Host.Reset();
		typeof(ServerExamination).GetProperty("BaseURL").SetValue(null, Main);
		foreach (var host in new[] { typeof(ServerExamination).GetField("mMonoBehaviour", BindingFlags.NonPublic | BindingFlags.Static), typeof(InstallCheck).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static) }.Select(f => (Component)f.GetValue(null)).Where(c => !c)) {
			host.gameObject.destroyed = false;
			host.gameObject.components.ForEach(c => c.destroyed = false);
			Engine.objects.Add(host.gameObject);
		}
	}

	static string[] Boot()
	{
		int from = server.Requests.Count;
		Scenes.Boot();
		// A frame of real time a game frame, as on a device, so the code's 5 s timeouts are real seconds.
		for (int i = 0; i < 2000 && SceneManager.GetActiveScene().name != "Title"; i++) {
			Host.Step();
			Thread.Sleep(16);
		}
		return server.Requests.Skip(from).ToArray();
	}

	static string[] LoadXml()
	{
		int from = server.Requests.Count;
		Host.Create("LoadXml", null, typeof(XML.LoadXml)).SetActive(true);
		return server.Requests.Skip(from).ToArray();
	}

	// J1: settings request, install check with the stored encrypted cookie (kept for the next launch), then Title.
	[Fact]
	public void BootChecksServerAndInstallThenLoadsTitle()
	{
		var got = Boot();
		string cookie = PlayerPrefs.GetString("クッキー");
		Assert.Matches("^[0-9a-f]{32,}$", cookie);
		Assert.Equal(2, got.Count(r => r == Settings));
		Assert.Contains("POST /move/installcheck.php aid=YOUR_APP_ID&os=android&unique_id=" + cookie, got);
		Assert.Equal(Main, ServerExamination.BaseURL);
		Assert.Equal("yes", PlayerPrefs.GetString("passing_servercheck"));
		Assert.Equal("Title", SceneManager.GetActiveScene().name);

		Launch();
		PlayerPrefs.SetString("クッキー", cookie);
		Assert.Contains("POST /move/installcheck.php aid=YOUR_APP_ID&os=android&unique_id=" + cookie, Boot());
	}

	// J1: with no server the base URL switches to the fallback and boot still reaches Title.
	[Fact]
	public void BootWithoutServerSwitchesToFallback()
	{
		TestServer.Down();
		try {
			Boot();
		} finally {
			TestServer.Up();
		}
		Assert.Equal(Fallback, ServerExamination.BaseURL);
		Assert.Equal("yes", PlayerPrefs.GetString("passing_servercheck"));
		Assert.Equal("Title", SceneManager.GetActiveScene().name);
	}

	// J2: the server's values land in PlayerPrefs; no new download within a minute, one after it.
	[Fact]
	public void LoadXmlStoresServerSettingsOncePerMinute()
	{
		PlayerPrefs.SetInt("first_point", 0);
		PlayerPrefs.SetString("interstitialmode", "none");
		Assert.Equal(new[] { Settings }, LoadXml());
		Assert.Equal(new[] { 15, 3, 15, 100 }, new[] { "first_point", "use_point", "add_point", "tool_top" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal("nend", PlayerPrefs.GetString("interstitialmode"));
		Assert.Equal("unityads", PlayerPrefs.GetString("world_interstitialmode"));
		Assert.Equal("false", PlayerPrefs.GetString("actbannershow"));
		Assert.Equal(1.4f, PlayerPrefs.GetFloat("fade_min", 0));

		Assert.Empty(LoadXml());
		PlayerPrefs.SetString("getSettingXmlTime", DateTime.Now.AddMinutes(-2).ToString());
		Assert.Equal(new[] { Settings }, LoadXml());
	}

	// J2: with no server the defaults are stored.
	[Fact]
	public void LoadXmlWithoutServerStoresDefaults()
	{
		TestServer.Down();
		try {
			LoadXml();
		} finally {
			TestServer.Up();
		}
		Assert.Equal(new[] { 15, 3, 15, 100, 80 }, new[] { "first_point", "use_point", "add_point", "tool_top", "tool_bottom_ipad" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal(new[] { "nend", "nend" }, new[] { "top_bannermode", "bottom_bannermode" }.Select(k => PlayerPrefs.GetString(k)));
		Assert.Equal("nend", PlayerPrefs.GetString("interstitialmode"));
		Assert.False(PlayerPrefs.HasKey("world_interstitialmode"));
	}
}
