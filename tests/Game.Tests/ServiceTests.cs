using System;
using System.IO;
using System.Linq;
using System.Threading;
using NendUnityPlugin.AD;
using UnityEngine;
using Xunit;

public class ServiceTests
{
	public ServiceTests()
	{
		Host.Reset();
		AdInterstitial.IsExclusion = false;
	}

	static void Until(Func<bool> done)
	{
		for (int i = 0; i < 1000 && !done(); i++) {
			Host.Step();
			Thread.Sleep(5);
		}
	}

	static T Make<T>() where T : Component { return new GameObject(typeof(T).Name).AddComponent<T>(); }

	// The boot scene's interstitial singleton with its nend child and settings.
	static GameInterstatial Ads(string enable = "adon")
	{
		PlayerPrefs.SetString("adenable", enable);
		GameObject go = Host.Create("GameInterstatial", null, typeof(GameInterstatial));
		Host.Create("Nend", go, typeof(NendAdInterstitial)).SetActive(true);
		GameInterstatial ad = go.GetComponent<GameInterstatial>();
		Host.SetField(ad, "setting", new AdSetting());
		go.SetActive(true);
		Host.Step(2);
		return ad;
	}

	// Full-screen ads shown (nend and Unity Ads) when the game resumes.
	static int Resume()
	{
		int n = Host.Log.Count;
		Host.Pause(false);
		Host.Step();
		return Host.Log.Skip(n).Count(l => l.StartsWith("nend: Show") || l.StartsWith("UnityAds: Show"));
	}

	// J48: mode lists give the flags; a resume shows each network once, the exclusion flag skips one, stage 0 none but its sound comes back.
	[Fact]
	public void Ads_ResumeShowsFullScreenAd()
	{
		PlayerPrefs.SetString("interstitialmode", "nend,unityads");
		PlayerPrefs.SetString("world_interstitialmode", "admob");
		GameInterstatial ad = Ads();
		Assert.Equal(AdInterstitialType.Nend | AdInterstitialType.UnityAds, ad.InterstitialType);
		Assert.Same(ad, Singleton<AdInterstitial>.Instance);
		GameManager gm = Make<GameManager>();
		Assert.Equal(2, Resume());
		AdInterstitial.IsExclusion = true;
		Assert.Equal(1, Resume());
		Assert.False(AdInterstitial.IsExclusion);
		Host.SetField(gm, "stage_num", 0);
		Make<AudioController>();
		Host.Pause(true);
		Assert.True(AudioController.Paused);
		Assert.Equal(0, Resume());
		Assert.False(AudioController.Paused);

		Host.Reset();
		Application.systemLanguage = (SystemLanguage)10;
		PlayerPrefs.SetString("interstitialmode", "nend");
		PlayerPrefs.SetString("world_interstitialmode", "unityads,admob");
		Assert.Equal(AdInterstitialType.UnityAds | AdInterstitialType.Admob, Ads().InterstitialType);
	}

	// J48: with ads off the fallback network is still set up (nend in Japanese, AdMob outside) and a resume shows nothing.
	[Fact]
	public void Ads_OffSetsUpFallback()
	{
		Assert.Equal(AdInterstitialType.Nend, Ads("adoff").InterstitialType);
		Assert.Contains(Host.Log, l => l.StartsWith("nend: Load"));
		Make<GameManager>();
		Assert.Equal(0, Resume());

		Host.Reset();
		Application.systemLanguage = (SystemLanguage)10;
		Assert.Equal(AdInterstitialType.Admob, Ads("adoff").InterstitialType);
		Assert.Contains("Admob: Init interstitial", Host.Log);
	}

	// J48: GameBanner keeps the slots shown; the clear screen shows the rectangle; its more-apps does nothing.
	[Fact]
	public void Banner_KeepsSlots()
	{
		GameBanner b = Make<GameBanner>();
		UI_Clear c = Make<UI_Clear>();
		c.btn_clear = Host.Create("BtnClear", null, typeof(Collider2D), typeof(TweenScale));
		c.joint = Host.Create("Joint");
		c.OnClear();
		Host.Run(1.4f);
		Assert.Empty(b.Shown);
		Host.Run(0.2f);
		Assert.Equal(new[] { "レクタングル" }, b.Shown);
		b.MoreAppShow();
		Assert.DoesNotContain(Host.Log, l => l.Contains("MoreApp"));
	}

	// J49: Twitter/LINE fetch the text for a field and open the intent URL; All shares a screenshot; no server opens nothing.
	[Fact]
	public void Social_SharesServerText()
	{
		var server = TestServer.Up();
		Ads();
		Social so = Make<Social>();
		Host.Step();
		int n = server.Requests.Count;
		so.Twitter(2);
		Until(() => Host.OpenedURLs.Count == 1);
		Assert.EndsWith("/twitter/str.php com=2", server.Requests[n]);
		Assert.Equal("https://twitter.com/intent/tweet?&text=Stuck+on+this+one%3f+https%3a%2f%2fapp.example%2freview", Host.OpenedURLs[0]);
		so.LINE(1);
		Until(() => Host.OpenedURLs.Count == 2);
		Assert.Equal("http://line.me/R/msg/text/?I+cleared+a+stage%21+https%3a%2f%2fapp.example%2freview", Host.OpenedURLs[1]);

		so = Make<Social>();
		Host.Step();
		so.OnSNS();
		Assert.True(AdInterstitial.IsExclusion);
		string share = "SocialConnector: Share text=Can you solve this one? https://app.example/review url= image=" + ScreenShot.SSFolderPath;
		Until(() => Host.Log.Contains(share));
		Assert.Contains(share, Host.Log);
		Assert.True(File.Exists(ScreenShot.SSFolderPath));

		TestServer.Down();
		so.LINE(1);
		n = Host.Log.Count;
		Until(() => Host.Log.Count > n);
		Host.Step(5);
		Assert.Equal(2, Host.OpenedURLs.Count);
	}

	// J50: store URL with ReviewFin, mailto with the escaped subject, more-apps URL; sound and exclusion flag.
	[Fact]
	public void Review_OpensPages()
	{
		PlayerPrefs.SetString("reviewurl", "https://app.example/review");
		Ads();
		Review r = Make<Review>();
		Host.Step();
		AudioController.Played.Clear();
		r.PreReview();
		Assert.Equal(1, PlayerPrefs.GetInt("ReviewFin"));
		Assert.True(AdInterstitial.IsExclusion);
		AdInterstitial.IsExclusion = false;
		r.PreReport();
		Assert.True(AdInterstitial.IsExclusion);
		AdInterstitial.IsExclusion = false;
		r.PreAsobi();
		Assert.True(AdInterstitial.IsExclusion);
		Assert.Equal(new[] { "https://app.example/review",
			"mailto:bugreport@mail.example?subject=Move%ef%bc%9a%e4%b8%8d%e5%85%b7%e5%90%88%e5%a0%b1%e5%91%8aver103",
			"http://apps.example/more" }, Host.OpenedURLs);
		Assert.Equal(new[] { "btn_menu", "btn_menu" }, AudioController.Played);

		Host.Reset();
		AdInterstitial.IsExclusion = false;
		Ads("adoff");
		r = Make<Review>();
		Host.Step();
		r.PreReview();
		Assert.False(AdInterstitial.IsExclusion);
		Assert.Equal("http://store.example/app", Host.OpenedURLs[0]);
	}

	// J51: a PNG scaled to 600 high (an odd width), saved by full path or plain name, loaded as texture and sprite, listed, deleted one and all; the share image downloaded once, not saved when the download fails.
	[Fact]
	public void ScreenShot_SaveLoadListDelete()
	{
		var server = TestServer.Up();
		string path = ScreenShot.SSFolderPath, dir = Path.GetDirectoryName(path);
		Host.SetScreen(750, 1334, 326);
		Make<Social>().StartCoroutine(ScreenShot.ITakeScreenShot("shot.png", 600));
		Host.Step(3);
		Assert.True(File.Exists(Path.Combine(dir, "shot.png")));
		Make<Social>().StartCoroutine(ScreenShot.ITakeScreenShot(path, 600));
		Host.Step(3);
		Assert.Equal(337, ScreenShot.LoadScreenShot("shot.png", 600).width);
		Texture2D tex = ScreenShot.LoadScreenShot(path, 1, 1);
		Assert.Equal(new[] { 337, 600 }, new[] { tex.width, tex.height });
		Assert.Equal("スクショ", tex.name);
		Sprite sp = ScreenShot.LoadScreenShotToSprite(path, 600);
		Assert.Equal("Screenshot", sp.name);
		Assert.Equal(600, sp.texture.height);

		File.WriteAllBytes(Path.Combine(dir, "b.png"), new byte[1]);
		File.WriteAllBytes(Path.Combine(dir, ".DS_Store"), new byte[1]);
		Assert.Equal(new[] { "shot.png", "Screenshot.png", "b.png" }, ScreenShot.GetFileNames());
		ScreenShot.DeleteScreenShot(path);
		Assert.Equal(new[] { "shot.png", "b.png" }, ScreenShot.GetFileNames());
		Assert.Null(ScreenShot.LoadScreenShotToSprite(path, 480));
		ScreenShot.DeleteScreenShot();
		Assert.False(ScreenShot.IsFile);

		TestServer.Down();
		Social runner = Make<Social>();
		int n = Host.Log.Count;
		runner.StartCoroutine(ScreenShot.IDLShareImg(path));
		Until(() => Host.Log.Skip(n).Any(l => l.StartsWith("DLShareImgPath")));
		Assert.False(File.Exists(path));
		server = TestServer.Up();
		n = server.Requests.Count;
		runner.StartCoroutine(ScreenShot.IDLShareImg(path));
		Until(() => File.Exists(path));
		Assert.Equal(1, ScreenShot.LoadScreenShot(path, 480).width);
		runner.StartCoroutine(ScreenShot.IDLShareImg(path));
		Host.Step(5);
		Assert.Single(server.Requests.Skip(n), l => l.EndsWith("share/share_ss.png"));
	}

	// J52: typed values round-trip, defaults only for missing keys, deletes, ints held with the offset.
	[Fact]
	public void Session_StoresTypedValues()
	{
		Session.AllDelete();
		Session.SetInt("i", int.MaxValue);
		Session.SetFloat("f", 1.5f);
		Session.SetString("s", "x");
		Session.SetBoolean("b", true);
		Assert.Equal(int.MaxValue, Session.GetInt("i"));
		Assert.Equal(1.5f, Session.GetFloat("f"));
		Assert.Equal("x", Session.GetString("s"));
		Assert.True(Session.GetBoolean("b"));
		Assert.Equal(new object[] { 5, 2f, "d", true }, new object[] { Session.GetInt("i2", 5), Session.GetFloat("f2", 2f), Session.GetString("s2", "d"), Session.GetBoolean("b2", true) });
		Assert.Equal(new object[] { 5, "x", false }, new object[] { Session.GetInt("i2", 9), Session.GetString("s", "d"), Session.GetBoolean("b3", false) });
		Session.ShowTable();
		Assert.Contains("i -> " + unchecked(int.MaxValue + 912915757), Host.Log.Last());
		Session.Delete("s");
		Assert.Null(Session.GetString("s"));
		Session.AllDelete();
		Assert.Equal(0, Session.GetInt("i"));
		Assert.False(Session.GetBoolean("b"));
	}
}
